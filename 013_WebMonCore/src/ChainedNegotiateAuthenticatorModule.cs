/*
 * Hosts a local inter-process remoting endpoint so other processes on the machine can create
 * ChainedNegotiateAuthenticatorWrapper objects. Start builds an IPC channel on a named port, opens
 * it to the Everyone group, registers it and allows client activation of the wrapper type. Stop
 * unregisters that channel. Both steps write a warning to the log and rethrow on any failure.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;

using System.ComponentModel.Composition;
using System.Security.Principal;

using WebMon.Common;
using WebMon.Common.Interfaces;

using spnegoauth;

namespace WebMon.Core
{
    [Export(typeof(IServiceModule))]
    [PartCreationPolicy(CreationPolicy.Shared)] 
    public class ChainedNegotiateAuthenticatorModule : IServiceModule
    {
        /// <summary>
        /// This field is static, so every instance shares one channel. Start and Stop therefore act
        /// on the same registration.
        /// </summary>
        protected static IpcChannel remoteChannel;

        public void Start()
        {
            using (var scope = new ActivityTracerScope(Log.Trace, "Starting ChainedNegotiateAuthenticatorModule"))
            {
                try
                {

                    // While a channel exists, repeated Start calls do nothing; only Stop clears
                    // the field.
                    if (remoteChannel == null)
                    {
                        IDictionary channelProps = new Hashtable();
                        channelProps["portName"] = "WebMonChannel";
                        // "secure" = "false" makes the channel unsecured (the IsSecured setter is missing on Mono)
                        channelProps["secure"] = "false";
                        // Explicit authorize "everyone" because group names are localized
                        var everyone = new SecurityIdentifier("S-1-1-0"); 
                        // Translating the well-known SID gives the name this machine uses for
                        // Everyone, which authorizedGroup takes as a string.
                        var everyoneAccount = (NTAccount)everyone.Translate(typeof(NTAccount));
                        channelProps["authorizedGroup"] = everyoneAccount.Value;

                        remoteChannel = new IpcChannel(channelProps, null, null);
                        ChannelServices.RegisterChannel(remoteChannel, false);

                        // Stop does not undo this registration, so the check stops a Stop then
                        // Start cycle from registering the type a second time.
                        if (!RemotingConfiguration.IsActivationAllowed(typeof(ChainedNegotiateAuthenticatorWrapper)))
                        {
                            RemotingConfiguration.RegisterActivatedServiceType(typeof(ChainedNegotiateAuthenticatorWrapper));
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to start ChainedNegotiateAuthenticatorModule {0}", ex);
                    throw;
                }
            } 
        }

        public void Stop()
        {
            using (var scope = new ActivityTracerScope(Log.Trace, "Stopping ChainedNegotiateAuthenticatorModule"))
            {
                try
                {
                    if (remoteChannel != null)
                    {
                        ChannelServices.UnregisterChannel(remoteChannel);
                        // Clearing the field lets a later Start build and register a new channel.
                        remoteChannel = null;
                    }
                }
                catch (Exception ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to stop ChainedNegotiateAuthenticatorModule {0}", ex);
                    throw;
                }

            }

        }
    }
}
