/*
 * Dispatches each HTTP request from the listener. The parser checks the request and decodes it
 * into an operation code and payload, and the processor whose OperationCode metadata matches
 * handles the payload. A non-empty result is zlib-compressed and base64-encoded before being sent
 * as the response body. Errors map to status codes: a RequestProcessingException from the parser
 * or a processor gives 400, any other exception gives 500, and an HttpListenerException is only
 * logged.
 */
namespace WebMon.AgentListener.AgentHttpListener
{
    using System;
    using System.Collections.Generic;
    using System.Net;
    using System.ComponentModel.Composition;
    using System.Linq;
    using System.Text;
    using WebMon.Common.Interfaces;

    /// <summary>
    /// Handles requests received by the http listener.
    /// </summary>
    [Export(typeof(IAgentRequestHandler))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class AgentRequestHandler : IAgentRequestHandler
    {
        /// <summary>
        /// HTML page sent as the body of error responses; the placeholder takes the status text.
        /// </summary>
        private const string HttpErrorMessageTemplate = @"<!DOCTYPE html><html><head><title>Error</title></head><body>{0}</body></html>";

        private IAgentRequestParser agentRequestParser;
        private IZLibCompression zlibCompression;
        private IAesEncryption aesEncryption;

        private AgentListenerSettings settings;

        /// <summary>
        /// MEF fills this with every exported IAgentRequestProcessor. The Lazy wrapper creates a
        /// processor only when its Value is first read, and the metadata carries the operation code
        /// used to pick one.
        /// </summary>
        [ImportMany(typeof(IAgentRequestProcessor))]
        private IEnumerable<Lazy<IAgentRequestProcessor, IOperationCodeMetadata>> RequestProcessors
        {
            get;
            set;
        }

        [ImportingConstructor]
        public AgentRequestHandler(IAgentRequestParser agentRequestParser, IAgentListenerSettingsProvider settingsProvider, IZLibCompression zlibCompression, IAesEncryption aesEncryption)
        {
            this.agentRequestParser = agentRequestParser;
            this.settings = settingsProvider.GetSettings();
            this.aesEncryption = aesEncryption;
            this.zlibCompression = zlibCompression;
        }

        public void HandleRequest(HttpListenerContext listenerContext)
        {
            try
            {
                var requestData = this.agentRequestParser.ParseRequest(listenerContext);
                // If several processors share a code, the first one in import order is used.
                var operation = RequestProcessors.FirstOrDefault(processor => processor.Metadata.OperationCode == requestData.OperationCode);

                var responseBytes = new byte[] { };
                if (operation != null)
                {
                    var result = operation.Value.ProcessRequest(requestData.Data);
                    // A processor that returns an empty array, such as licensing for an outdated
                    // agent, gets an HTTP 200 with no body.
                    if (result.Length > 0)
                    {
                        responseBytes = this.PackServerData(result);
                    }
                }
                else
                {
                    // Thrown inside the try, so the catch below turns an unknown operation code
                    // into a 400 response.
                    throw new RequestProcessingException(string.Format("The operation code {0} is not supported.", requestData.OperationCode));
                }

                this.SendHttpOKResponse(listenerContext, responseBytes);
            }
            catch (HttpListenerException httpEx)
            {
                // The connection itself failed, so no response is attempted.
                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to send reply for request to {0}: {1}", listenerContext.Request.Url, httpEx);
            }
            catch (RequestProcessingException ex)
            {
                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "Invalid service request: " + ex);
                this.SendHttpBadRequestResponse(listenerContext);
            }
            catch (Exception ex)
            {
                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "Failed to process request to {0}: {1}", listenerContext.Request.Url, ex);
                this.SendHttpInternalServerErrorResponse(listenerContext);
            }
        }

        /// <summary>
        /// Compresses the data, then encodes it as base 64.
        /// </summary>
        /// <param name="data">This data to be packed</param>
        /// <returns>A byte array of the data</returns>
        private byte[] PackServerData(byte[] data)
        {
            var encodedData = (string) null;

            // Compression comes before encoding, the reverse of the order AgentRequestParser uses
            // to unpack request bodies.
            var compressedBuffer = this.zlibCompression.Compress(data);

            try
            {
                encodedData = Convert.ToBase64String(compressedBuffer);
            }
            catch (ArgumentNullException)
            {
                // A null compressed buffer becomes a RequestProcessingException, which
                // HandleRequest answers with 400.
                throw new RequestProcessingException("Failed to parse agent data, base 64 string is null");
            }
            catch (FormatException)
            {
                throw new RequestProcessingException("Failed to parse agent data, Base 64 string length is not 4 or is not an even multiple of 4");
            }

            // Base64 text contains only ASCII characters, so each character becomes one byte under
            // an ASCII-compatible default encoding.
            var responseData = Encoding.Default.GetBytes(encodedData);
            return responseData;
        }

        #region Request Handling

        private void SendHttpOKResponse(HttpListenerContext context, byte[] responseContent)
        {
            this.SendHttpResponse(context, HttpStatusCode.OK, responseContent);
        }

        private void SendHttpBadRequestResponse(HttpListenerContext context)
        {
            var responseContent = Encoding.UTF8.GetBytes(string.Format(HttpErrorMessageTemplate, "Bad Request"));
            this.SendHttpResponse(context, HttpStatusCode.BadRequest, responseContent);
        }

        private void SendHttpInternalServerErrorResponse(HttpListenerContext context)
        {
            var responseContent = Encoding.UTF8.GetBytes(string.Format(HttpErrorMessageTemplate, "Internal Server Error"));
            this.SendHttpResponse(context, HttpStatusCode.InternalServerError, responseContent);
        }

        private void SendHttpResponse(HttpListenerContext context, HttpStatusCode statusCode, byte[] responseContent)
        {
            try
            {
                // Disposing the response closes it, which sends the status, headers and any body
                // and ends the exchange.
                using (var response = context.Response)
                {
                    response.StatusCode = (int)statusCode;
                    response.Headers.Set("Server", "LANDETRO WebMonitor");
                    // With an empty body, no content length or type is set.
                    if (responseContent.Length > 0)
                    {
                        var output = response.OutputStream;
                        response.ContentLength64 = responseContent.Length;
                        // Successful replies carry the packed binary payload; error replies carry
                        // the HTML page.
                        response.ContentType = statusCode == HttpStatusCode.OK ? "application/octet-stream" : "text/html";
                        output.Write(responseContent, 0, responseContent.Length);
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure while sending is only logged, so an error raised here never reaches
                // HandleRequest's catches.
                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "SendHttpResponse has failed: {0}", ex);
            }
        }

        #endregion

        /// <summary>
        /// Converts a String to byte[].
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
