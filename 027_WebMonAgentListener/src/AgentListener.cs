/*
 * Service module that starts and stops both agent endpoints, the socket listener and the HTTP
 * listener, together with the stored agent info they update. Start loads agent info, initialises
 * and starts the socket listener, then starts the HTTP listener. Any failure there is logged and
 * rethrown so the host sees it. Stop runs in reverse: it stops the socket listener, then the HTTP
 * listener, and saves agent info last.
 */
namespace WebMon.AgentListener
{
    using System;
    using System.ComponentModel.Composition;
    using AgentSocketListener;
    using Common;
    using Common.Interfaces;
    using System.Diagnostics;

    [Export(typeof(IServiceModule))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class AgentListener : IServiceModule
    {
        #region Properties
        private ISocketListener agentSocketListener { get; set; }

        private IAgentHttpListener agentHttpListener { get; set; }

        private IAgentsInfoManager agentsInfoManager { get; set; }
        #endregion

        #region Constructors
        [ImportingConstructor]
        public AgentListener(ISocketListener socketListener, IAgentHttpListener httpListener, IAgentsInfoManager agentsInfoManager)
        {
            this.agentSocketListener = socketListener;
            this.agentHttpListener = httpListener;
            this.agentsInfoManager = agentsInfoManager;
        }
        #endregion

        #region Methods

        public void Start()
        {
            using (var activityTrace = new ActivityTracerScope(Log.Trace, "Starting agent listener"))
            {
                // Loaded before either listener starts, so the first requests that update agent
                // info act on the stored data.
                agentsInfoManager.LoadAgentsInfo();

                Log.Trace.TraceInformation("Starting agent listener ...");

                try
                {
                    this.agentSocketListener.Init();
                    this.agentSocketListener.StartListening();

                    this.agentHttpListener.StartListening();
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(TraceEventType.Error, 0, "Failed to start agent listener module: " + e);
                    // A bare throw keeps the original stack trace for the caller.
                    throw;
                }
            }
        }

        public void Stop()
        {
            using (var activityTrace = new ActivityTracerScope(Log.Trace, "Stopping agent listener"))
            {
                this.agentSocketListener.StopListening();

                this.agentHttpListener.StopListening();

                Log.Trace.TraceInformation("Agent listener stopped.");

                // Saved only after both listeners have been told to stop.
                agentsInfoManager.SaveAgentsInfo();
            }
        }

        #endregion
    }
}
