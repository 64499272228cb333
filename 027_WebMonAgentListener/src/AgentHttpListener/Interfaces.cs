/*
 * Defines the HTTP-side contracts: handling a listener context, parsing it into request info, and
 * mapping request bytes to response bytes.
 */
using System.Net;

namespace WebMon.AgentListener.AgentHttpListener
{
	public interface IAgentRequestHandler
	{
		void HandleRequest(HttpListenerContext context);
	}

	public interface IAgentRequestParser
	{
		AgentRequestInfo ParseRequest(HttpListenerContext requestString);
	}

	public interface IAgentRequestProcessor
	{
		byte[] ProcessRequest(byte[] requestData);
	}
}
