/*
 * Answers an agent's request for filtering rules. It reads the agent's current rules version from
 * a protobuf message, records the agent's last request time, and compares that version with the
 * remote filtering policy version from the policy settings. The reply always carries the server's
 * version. It carries the policy file content only when the two versions differ.
 */
namespace WebMon.AgentListener.AgentHttpListener
{
    using System.ComponentModel.Composition;
    using System;
    using WebMon.Common.Interfaces;
    using WebMon.Common.Data;
    using System.IO;
    using ProtoBuf;

    [Export(typeof(IAgentRequestProcessor))]
    [OperationCode(OperationCode = (int)OperationCodes.AgentRules)]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class AgentRulesRequestProcessor : IAgentRequestProcessor
    {
        private IPolicySettings policySettings;
        private IAgentsInfoManager agentsInfoManager;

        [ImportingConstructor]
        public AgentRulesRequestProcessor(IPolicySettings policySettings, IAgentsInfoManager infoManager)
        {
            this.policySettings = policySettings;
            this.agentsInfoManager = infoManager;
        }

        public byte[] ProcessRequest(byte[] requestData)
        {
            if (requestData == null)
            {
                throw new RequestProcessingException("The AgentRulesRequest operationData is invalid: null");
            }

            var agentRulesRequestMessage = new AgentRulesRequestMessage();
            using (var memStream = new MemoryStream(requestData, 0, requestData.Length))
            {
                agentRulesRequestMessage = Serializer.Deserialize<AgentRulesRequestMessage>(memStream);
            }

            // A version of 0 or below is rejected with 400, before the agent's last request time
            // is updated.
            if (agentRulesRequestMessage.RulesVersion <= 0)
            {
                throw new RequestProcessingException("The AgentRulesRequest operation data is invalid. Agent rules version is less than or equal to 0.");
            }

            this.agentsInfoManager.UpdateAgentLastRequestInfo(agentRulesRequestMessage.AgentID, DateTime.Now);

            var policyVersionAndData = this.policySettings.GetRemoteFilteringPolicyVersionAndData();

            Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Information, 0,
                "received get rules request from agent: {0}, with version: {1}, preparing response with version {2}",
                agentRulesRequestMessage.AgentID,
                agentRulesRequestMessage.RulesVersion,
                policyVersionAndData.Version);

            var response = new AgentRulesResponseMessage
            {
                RulesVersion = policyVersionAndData.Version
            };

            // Any difference, higher or lower, triggers a full send. Agent version 4 against
            // server version 5 gets the content; 5 against 5 gets only the version number.
            if (agentRulesRequestMessage.RulesVersion != policyVersionAndData.Version)
            {
                response.RulesFileContent = policyVersionAndData.FileContent;
            }

            byte[] responseData = null;
            using (MemoryStream memStream = new MemoryStream())
            {
                Serializer.Serialize(memStream, response);
                responseData = memStream.ToArray();
            }

            return responseData;
        }
    }
}
