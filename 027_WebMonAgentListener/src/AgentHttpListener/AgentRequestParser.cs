/*
 * Turns an incoming HTTP request into an AgentRequestInfo. It rejects any request whose User-Agent
 * header lacks the agent's fixed identifying string. It reads the integer operation code from the
 * operationCode query parameter, then base64-decodes and zlib-decompresses the body. Each
 * rejection is a RequestProcessingException, which AgentRequestHandler answers with HTTP 400.
 */
namespace WebMon.AgentListener.AgentHttpListener
{
    using System;
    using System.Net;
    using System.IO;
    using System.Text;
    using System.ComponentModel.Composition;
    using System.Linq;
    using WebMon.Common.Interfaces;

    /// <summary>
    /// Parses HTTP requests received by the http listener.
    /// </summary>
    [Export(typeof(IAgentRequestParser))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class AgentRequestParser : IAgentRequestParser
    {
        private AgentListenerSettings settings;
        private IAesEncryption aesEncryption;
        private IZLibCompression zlibCompression;

        /// <summary>
        /// The ImportingConstructor attribute lets composition build the part through this
        /// constructor even though it is private.
        /// </summary>
        [ImportingConstructor]
        private AgentRequestParser(IAgentListenerSettingsProvider settingsProvider, IAesEncryption aesEncryption, IZLibCompression zlibCompression)
        {
            this.settings = settingsProvider.GetSettings();
            this.aesEncryption = aesEncryption;
            this.zlibCompression = zlibCompression;
        }

        public AgentRequestInfo ParseRequest(HttpListenerContext listenerContext)
        {
            var userAgent = listenerContext.Request.Headers["User-Agent"];
            // The match is a case-insensitive substring search, so extra text around the
            // identifying string is accepted.
            if (userAgent == null || userAgent.IndexOf("LANDETRO WebMonitor Agent", StringComparison.InvariantCultureIgnoreCase) == -1)
            {
                throw new RequestProcessingException("Failed to parse request. Not authenticated user.");
            }

            var result = new AgentRequestInfo();
            int operationCode;
            // A missing parameter reads as null and fails TryParse, as do values such as "abc" or
            // numbers beyond the Int32 range.
            if (!int.TryParse(listenerContext.Request.QueryString["operationCode"], out operationCode))
            {
                // Uses the formatting overload, so the {0} placeholder is filled with the raw
                // query value.
                throw new RequestProcessingException("Failed to parse operation code {0}", listenerContext.Request.QueryString["operationCode"]);
            }

            result.OperationCode = operationCode;
            result.Data = this.UnpackServerData(listenerContext.Request.InputStream);
            
            return result;
        }

        /// <summary>
        /// Parses the agent request data.
        /// 1. Read from the stream
        /// 2. Decode
        /// 3. Decompress
        /// 4. Return the raw data
        /// </summary>
        /// <param name="dataStream">Stream to read from</param>
        /// <returns>The raw data sent by the agent, or null if the stream is empty</returns>
        private byte[] UnpackServerData(Stream dataStream)
        {
            // The body is read as text because it arrives base64-encoded.
            var streamReader = new StreamReader(dataStream);
            var data = streamReader.ReadToEnd();
            // An empty body yields null Data, and processors that need a payload then reject the
            // request.
            if (data.Length == 0)
            {
                return null;
            }

            byte[] decodedData = null;
            try
            {
                decodedData = Convert.FromBase64String(data);
            }
            catch (ArgumentNullException)
            {
                throw new RequestProcessingException("Base 64 string is null.");
            }
            catch (FormatException)
            {
                throw new RequestProcessingException("Base 64 string length is not 4 or is not an even multiple of 4.");
            }

            // Decompression comes after decoding, reversing AgentRequestHandler.PackServerData.
            var decompressedBuffer = this.zlibCompression.Decompress(decodedData);
            return decompressedBuffer;
        }

        /// <summary>
        /// Converts a string to byte[].
        /// </summary>
        /// <param name="data">The String.</param>
        /// <returns>A byte[].</returns>
        private static byte[] StringToByteArray(string data)
        {
            var encoding = new UTF8Encoding();
            return encoding.GetBytes(data);
        }
    }
}
