/*
 * Handles the agent-info operation. It reads a protobuf AgentInfoRequestMessage from the decoded
 * request body and converts its numeric IP values to text. It then records build, version, host
 * name, addresses, the current local time and the agent ID with the agents info manager. It always
 * answers with an empty byte array, which the request handler sends as an HTTP 200 with no body.
 */
namespace WebMon.AgentListener.AgentHttpListener
{
    using System.ComponentModel.Composition;
    using System.Linq;
    using WebMon.Common.Data;
    using WebMon.Common.Interfaces;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;
    using System.Text;
    using ProtoBuf;

    [Export(typeof(IAgentRequestProcessor))]
    [OperationCode(OperationCode = (int)OperationCodes.AgentInfo)]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class AgentInfoRequestProcessor : IAgentRequestProcessor
    {
        private IAgentsInfoManager agentsInfoManager;
        private IAgentListenerSettingsProvider settingsProvider;

        [ImportingConstructor]
        public AgentInfoRequestProcessor(IAgentsInfoManager manager, IAgentListenerSettingsProvider settingsProvider)
        {
            this.agentsInfoManager = manager;
            this.settingsProvider = settingsProvider;
        }

        public Byte[] ProcessRequest(Byte[] requestData)
        {
            // A null body means the request had no content after parsing; the handler answers this
            // exception with 400.
            if (requestData == null)
            {
                throw new RequestProcessingException("The AgentSendWebRequests operationData is invalid: null");
            }

            var agentInfoRequestMessage = new AgentInfoRequestMessage();
            using (var memStream = new MemoryStream(requestData, 0, requestData.Length))
            {
                agentInfoRequestMessage = Serializer.Deserialize<AgentInfoRequestMessage>(memStream);
            }

            var IPs = new List<string>();
            if (agentInfoRequestMessage.IPs != null)
            {
                IPs = agentInfoRequestMessage.IPs
                    .Select(ip => new IPAddress(BitConverter.GetBytes(ip)).ToString())
                    .ToList();
            }

            // Parsing into a Guid and back makes the stored ID use the standard Guid text form. A
            // value that is not a Guid throws here.
            var agentId = new Guid(agentInfoRequestMessage.AgentID);
            this.agentsInfoManager.UpdateAgentInfo(
                new AgentInfo
                {
                    Build = agentInfoRequestMessage.AgentBuild,
                    Version = agentInfoRequestMessage.AgentVersion,
                    Hostname = agentInfoRequestMessage.Hostname, 
                    IPs = IPs,
                    LastRequest = DateTime.Now, 
                    ID = agentId.ToString()
                });

            var result = new Byte[] { };
            return result;
        }
    }
}
