/*
 * Defines the socket-side contracts: processors that turn received bytes and the sender's endpoint
 * into reply bytes, plus the start and stop lifecycle of a listener.
 */
using System.Net;
using System.Net.Sockets;

namespace WebMon.AgentListener.AgentSocketListener
{
    public interface IAgentMessageProcessor
    {
        byte[] ProcessMessage(byte[] messageData, IPEndPoint remoteEndPoint);
    }

    public interface IAgentOperationProcessor
    {
        /// <summary>
        /// operationDataStartIndex is the offset within messageData where the operation's own data
        /// begins.
        /// </summary>
        byte[] ProcessOperation(byte[] messageData, int operationDataStartIndex, IPEndPoint remoteEndPoint);
    }

	public interface ISocketListener
	{
        void Init();
        void StartListening();
        void StopListening();
	}
}
