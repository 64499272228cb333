/*
 * Hosts the HTTP side of the agent listener. It builds an HttpListener whose prefixes come from
 * the listener settings, accepts requests on a long-running background task, and passes each
 * context to the injected request handler. StartListening must run before StopListening, because
 * the listener object is only created on the first start. A later start reuses that object with
 * the same prefixes. Stop ends the accept loop by making IsListening false, and Dispose closes the
 * listener for good.
 */
namespace WebMon.AgentListener.AgentHttpListener
{
    using System;
    using System.ComponentModel.Composition;
    using System.Net;
    using System.Threading.Tasks;
    using Common;
    using Common.Interfaces;

    [Export(typeof(IAgentHttpListener))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class AgentHttpListener : IAgentHttpListener, IDisposable
    {
        /// <summary>
        /// The placeholders are host then port. The trailing slash is kept because HttpListener
        /// prefixes have to end with one.
        /// </summary>
        private const string uriPrefixToListenToFormat = "http://{0}:{1}/AgentListener/";
        private HttpListener agentListener;
        private IAgentRequestHandler requestHandler;
        private IAgentListenerSettingsProvider settingsProvider;

        [ImportingConstructor]
        public AgentHttpListener(IAgentListenerSettingsProvider settingsProvider, IAgentRequestHandler requestHandler)
        {
            this.settingsProvider = settingsProvider;
            this.requestHandler = requestHandler;
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Close releases the listener. Dispose(false) does nothing.
            if (disposing && this.agentListener != null)
            {
                this.agentListener.Close();
            }
        }

        /// <summary>
        /// The listener is built only once. After StopListening, a new call restarts the same
        /// HttpListener rather than reading the settings again.
        /// </summary>
        public void StartListening()
        {
            if (this.agentListener == null)
            {
                this.CreateAgentListener();
            }

            using (new ActivityTracerScope(Log.Trace, "HttpAgentListener started listening"))
            {
                this.agentListener.Start();
                // The accept loop gets its own long-running task so that it does not hold a
                // thread-pool thread while it blocks between requests.
                Task.Factory.StartNew(this.ListenForRequests, TaskCreationOptions.LongRunning);
            }
        }

        public void StopListening()
        {
            using (new ActivityTracerScope(Log.Trace, "HttpAgentListener stopped listening"))
            {
                // Stop, unlike Close, leaves the listener able to start again. The accept loop and
                // HandleRequest see IsListening turn false and quit.
                this.agentListener.Stop();
            }
        }

        /// <summary>
        ///  Creates a new http listener based on the agent listener settings.
        /// </summary>
        /// <exception cref="System.Exception">HTTP listener is not supported</exception>
        private void CreateAgentListener()
        {
            using (new ActivityTracerScope(Log.Trace, "Create agent http listener"))
            {
                if (!HttpListener.IsSupported)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "HTTP Listener not supported!");
                    throw new Exception("HttpListener is not supported on the current operating system");
                }

                this.agentListener = new HttpListener();
                var settings = this.settingsProvider.GetSettings();
                foreach (var IP in settings.IPAddresses)
                {
                    var address = IP.Equals(IPAddress.Any.ToString()) ? "+" : IP;
                    var uriPrefix = string.Format(uriPrefixToListenToFormat, address, settings.HttpListenerPort);
                    this.agentListener.Prefixes.Add(uriPrefix);
                }
            }
        }

        private void ListenForRequests()
        {
            while (this.agentListener.IsListening)
            {
                try
                {
                    var result = this.agentListener.BeginGetContext(new AsyncCallback(this.HandleRequest), null);
                    // Blocks until this accept completes, so only one accept is pending at a time.
                    // Stopping the listener also completes it, and the loop condition then ends
                    // the task.
                    result.AsyncWaitHandle.WaitOne();
                }
                catch (HttpListenerException)
                {
                    // A failed accept is logged, and the loop checks IsListening again instead of
                    // ending the task.
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Information, 0, "Failed to start listening for agent requests. Possible cause: service is stopping.");
                }
            }
        }

        private void HandleRequest(IAsyncResult result)
        {
            // After Stop the pending accept still completes, so the callback returns here without
            // calling EndGetContext.
            if (!this.agentListener.IsListening)
            {
                // The Listener was stopped
                return;
            }

            try
            {
                var context = this.agentListener.EndGetContext(result);
                this.requestHandler.HandleRequest(context);
            }
            catch (HttpListenerException)
            {
                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Information, 0, "Failed to process an incoming agent request. Possible cause: service is stopping.");
            }
            catch (Exception ex)
            {
                // Every failure is logged here so that nothing escapes into the listener's
                // callback thread.
                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "Failed to process an incoming agent request: " + ex);
            }
        }
    }
}
