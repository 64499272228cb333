/*
 * Registers a socket processor for the licensing operation code. It returns an empty byte array
 * for every message, whatever the data, start index or endpoint.
 */
namespace WebMon.AgentListener.AgentSocketListener
{
    using System.ComponentModel.Composition;
    using System.Net;
    using WebMon.Common.Interfaces;

    [OperationCode(OperationCode = (int)OperationCodes.Licensing)]
    [Export(typeof(IAgentOperationProcessor))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class LicensingRequestOpProcessor : IAgentOperationProcessor
    {
        private IGeneralSettings generalSettings;

        [ImportingConstructor]
        public LicensingRequestOpProcessor(IGeneralSettings generalSettings)
        {
            this.generalSettings = generalSettings;
        }

        public byte[] ProcessOperation(byte[] messageData, int operationDataStartIndex, IPEndPoint remoteEndPoint)
        {
            var result = new byte[] { };
            return result;
        }
    }
}
