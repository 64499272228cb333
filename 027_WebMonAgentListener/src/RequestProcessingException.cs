/*
 * Exception for invalid agent requests. AgentRequestHandler answers it with HTTP 400, while other
 * exceptions give 500.
 */
namespace WebMon.AgentListener
{
    using System;

    [Serializable]
    public class RequestProcessingException : Exception
    {
        public RequestProcessingException()
        { }

        public RequestProcessingException(string message) : base(message)
        { }

        /// <summary>
        /// Formats the message with String.Format, so ("code {0}", "abc") gives "code abc".
        /// </summary>
        public RequestProcessingException(string message, params object[] args) : base(String.Format(message, args))
        { }

        public RequestProcessingException(string message, Exception innerException) : base(message, innerException)
        { }
    }
}
