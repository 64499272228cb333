/*
 * Holds one agent request's operation code and decoded body; the body is null when the request had
 * none.
 */
namespace WebMon.AgentListener.AgentHttpListener
{
    public class AgentRequestInfo
    {
        public int OperationCode { get; set; }

        public byte[] Data { get; set; }
    }
}
