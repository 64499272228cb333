/*
 * Answers the socket connectivity test with a fixed ASCII text, ignoring the message, the start
 * index and the remote endpoint. Its reply matches that of the HTTP
 * ConnectivityTestRequestProcessor.
 */
namespace WebMon.AgentListener.AgentSocketListener
{
    using System.ComponentModel.Composition;
    using System.Net;
    using System.Text;
    using WebMon.Common.Interfaces;

    [OperationCode(OperationCode = (int)OperationCodes.ConnectivityTest)]
    [Export(typeof(IAgentOperationProcessor))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class ConnectivityTestOpProcessor : IAgentOperationProcessor
    {
        public byte[] ProcessOperation(byte[] operationData, int operationDataStartIndex, IPEndPoint remoteEndPoint)
        {
            var testResponse = "test response message";
            var testResponseBytes = Encoding.ASCII.GetBytes(testResponse);
            return testResponseBytes;
        }
    }
}
