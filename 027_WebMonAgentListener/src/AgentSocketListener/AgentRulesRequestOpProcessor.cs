/*
 * Answers an agent's rules request (operation code 0). It decodes a protobuf request starting at
 * the given offset, rejects a rules version that is not positive, and records the agent in the
 * agents registry. It then replies with the server's current filtering policy version. The policy
 * file bytes are added only when the agent's version differs from the server's: agents reporting
 * version 0 get a copy of the XML in which every warn action becomes allow, and all others get the
 * stored bytes. The reply is returned as a protobuf-serialized byte array for the caller to frame
 * and send.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;
using ProtoBuf;
using WebMon.Common;
using WebMon.Common.Data;
using WebMon.Common.Interfaces;

namespace WebMon.AgentListener.AgentSocketListener
{
    /// <summary>
    /// MEF builds a new instance for every import, and the class carries operation code 0 as export
    /// metadata.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(IAgentOperationProcessor))]
    [OperationCode(OperationCode = (int)OperationCodes.AgentRules)]
    public class AgentRulesRequestOpProcessor : IAgentOperationProcessor
    {
        private IPolicySettings policySettings;
        private IAgentsInfoManager agentsInfo;

        /// <summary>
        /// An agent sends this request to the server to get agent rules.
        /// Rules are in XML file format.
        /// If the rules version sent by the agent differs from the server's rules version,
        /// the server returns the rules file content.
        /// The server also returns the rules version.
        /// </summary>
        [ImportingConstructor]
        public AgentRulesRequestOpProcessor(IPolicySettings policySettings, IAgentsInfoManager agentsInfo)
        {
            this.policySettings = policySettings;
            this.agentsInfo = agentsInfo;
        }

        /// <summary>
        /// Process the operation code- request from an agent to get the rules data. 
        /// </summary>
        /// <param name="operationData">Rule request data</param>
        /// <param name="operationDataStartIndex">The start index</param>
        /// <param name="remoteEndPoint">IP address and port of the agent</param>
        /// <returns>Result of the process as a byte array.</returns>
        public byte[] ProcessOperation(byte[] operationData, int operationDataStartIndex, IPEndPoint remoteEndPoint)
        {
            if (operationData == null)
            {
                throw new RequestProcessingException("The AgentRulesRequest operationData is invalid: null");
            }
            // An index equal to the length is accepted and leaves an empty span to deserialize. An
            // index outside 0..Length would make the MemoryStream constructor throw, so this check
            // raises the clearer error first.
            if (operationDataStartIndex < 0 || operationDataStartIndex > operationData.Length)
            {
                throw new RequestProcessingException(String.Format("The AgentRulesRequest operationDataStartIndex is invalid: {0}, operationData length: {1}", operationDataStartIndex, operationData.Length));
            }
            AgentResourceRequestMessage2013 request = null;
            // Deserialization using protobuf-net 
            using (MemoryStream ms = new MemoryStream(operationData, operationDataStartIndex, operationData.Length - operationDataStartIndex))
            {
                request = Serializer.Deserialize<AgentResourceRequestMessage2013>(ms);
            }
            // Checking request data validity. The rules file version must be greater than zero.
            if (request.ResourceVersion <= 0)
            {
                throw new RequestProcessingException("The AgentRulesRequest operation data is invalid. Agent rules version is less than or equal to 0.");
            }

            RemoteFilteringPolicyVersionAndData policy = policySettings.GetRemoteFilteringPolicyVersionAndData();
            // The server's version is always sent, so an agent whose version already matches gets
            // a reply with no file content.
            AgentRulesResponseMessage responseMessage = new AgentRulesResponseMessage() { RulesVersion = policy.Version };
            long receivedVersion = request.ResourceVersion;

            // Agent information
            UpdateAgentInfo(request, remoteEndPoint);

            // Example: an agent holding version 5 while the server has 7 gets the file, but an
            // agent already at 7 gets only the number.
            if (receivedVersion != policy.Version)
            {
                // Agents reporting AgentVersion 0 receive a rewritten copy of the rules rather
                // than the stored file.
                if (request.AgentVersion == 0)
                {
                    MemoryStream ms = new MemoryStream(policy.FileContent);
                    XDocument xdoc = XDocument.Load(ms);

                    // Only warn elements found at root/rule/actions are matched. Each is replaced
                    // by an empty allow element, so attributes or children of the warn element are
                    // not carried over.
                    IEnumerable<XElement> elements = xdoc.Root.Elements("rule").Elements("actions").Elements("warn").ToList();
                    foreach (XElement warnActionelement in elements)
                    {
                        warnActionelement.ReplaceWith(new XElement("allow"));
                    }
                    // The edited document's text is turned into bytes with UTF-8, the encoding of
                    // the stored policy bytes that the other branch passes through unchanged.
                    responseMessage.RulesFileContent = Encoding.UTF8.GetBytes(xdoc.ToString());
                }
                else
                {
                    // Agents that report a non-zero version get the stored policy bytes as they
                    // are.
                    responseMessage.RulesFileContent = policy.FileContent;
                }
            }

            byte[] data = null;
            // The response is serialized with protobuf-net into a new array, and RulesFileContent
            // stays unset when the versions matched.
            using (MemoryStream ms = new MemoryStream())
            {
                Serializer.Serialize(ms, responseMessage);
                data = ms.ToArray();
            }
            return data;

        }

        /// <summary>
        /// Saves info about an agent in AgentsInfo (AgentInfo)
        /// </summary>
        /// <param name="request">The request from the agent over TCP socket</param>
        /// <param name="remoteEndPoint">The IP address of the agent.</param>
        private void UpdateAgentInfo(AgentResourceRequestMessage2013 request, IPEndPoint remoteEndPoint)
        {
            // Each request overwrites the registry entry with a single IP taken from the
            // connection, an empty host name and the server's local time as LastRequest.
            AgentInfo agent = new AgentInfo()
            {
                ID = request.AgentID,
                IPs = new List<string>() { remoteEndPoint.Address.ToString() },
                Hostname = String.Empty,
                LastRequest = DateTime.Now,
                Version = request.AgentVersion,
                Build = request.AgentBuild
            };

            // Version-0 agents are recorded with a fixed version and build. Their ID is replaced
            // by the connection's IP address, so one entry is kept per address whatever ID they
            // sent.
            if (request.AgentVersion == 0)
            {
                // Recognize a web agent by checking if it sent the version and build.
                // The agent ID is actually the IP address of the agent computer.
                agent.Version = 2013;
                agent.Build = 20130314;
                agent.ID = agent.IPs[0];
            }

            agentsInfo.UpdateAgentInfo(agent);
        }
    }
}
