/*
 * Answers an agent's licensing request. It reads the agent ID from a protobuf
 * LicenseRequestMessage, records the agent's last request time, and returns a protobuf
 * LicenseResponseMessage holding the configured license key. An agent that the agents info manager
 * reports as outdated receives an empty array instead. The request handler sends that as an HTTP
 * 200 with no body.
 */
namespace WebMon.AgentListener.AgentHttpListener
{
    using System.ComponentModel.Composition;
    using System;
    using WebMon.Common.Interfaces;
    using System.IO;
    using ProtoBuf;
    using WebMon.Common.Data;

    [Export(typeof(IAgentRequestProcessor))]
    [OperationCode(OperationCode = (int)OperationCodes.Licensing)]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class LicensingRequestProcessor : IAgentRequestProcessor
    {
        private IGeneralSettings generalSettings;
        private IAgentsInfoManager agentsInfoManager;

        [ImportingConstructor]
        public LicensingRequestProcessor(IGeneralSettings generalSettings, IAgentsInfoManager infoManager)
        {
            this.generalSettings = generalSettings;
            agentsInfoManager = infoManager;
        }

        public byte[] ProcessRequest(byte[] requestData)
        {
            // The key is read before the body is parsed, even when it will not be sent.
            var licenseKey = this.generalSettings.GetLicenseKey();

            var licenseRequestMessage = new LicenseRequestMessage();
            using (var memStream = new MemoryStream(requestData, 0, requestData.Length))
            {
                licenseRequestMessage = Serializer.Deserialize<LicenseRequestMessage>(memStream);
            }

            this.agentsInfoManager.UpdateAgentLastRequestInfo(licenseRequestMessage.AgentID, DateTime.Now);

            var bytes = new byte[] {};
            // The last request time is updated before this check, so outdated agents are still
            // recorded as having called.
            if (!agentsInfoManager.IsAgentOutdated(licenseRequestMessage.AgentID))
            {
                var response = new LicenseResponseMessage {LicenseKey = licenseKey};
                using (MemoryStream memStream = new MemoryStream())
                {
                    Serializer.Serialize(memStream, response);
                    bytes = memStream.ToArray();
                }
            }

            return bytes;
        }
    }
}
