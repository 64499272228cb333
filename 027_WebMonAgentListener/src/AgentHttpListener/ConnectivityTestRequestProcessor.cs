/*
 * Answers the HTTP connectivity test with a fixed ASCII text whatever the request body, even a
 * null one. Because the text is non-empty, AgentRequestHandler compresses and base64-encodes it
 * before sending.
 */
namespace WebMon.AgentListener.AgentHttpListener
{
    using System.ComponentModel.Composition;
    using WebMon.Common.Interfaces;
    using System.Text;

    [Export(typeof(IAgentRequestProcessor))]
    [OperationCode(OperationCode = (int)OperationCodes.ConnectivityTest)]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class ConnectivityTestRequestProcessor : IAgentRequestProcessor
    {
        public byte[] ProcessRequest(byte[] requestData)
        {
            var testResponse = "test response message";
            var testResponseBytes = Encoding.ASCII.GetBytes(testResponse);
            return testResponseBytes;
        }
    }
}
