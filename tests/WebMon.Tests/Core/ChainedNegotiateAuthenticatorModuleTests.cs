using System;
using System.Linq;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Activation;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using spnegoauth;
using WebMon.Common.Interfaces;
using WebMon.Core;
using WebMon.Tests.AgentListener;
using Xunit;

namespace WebMon.Tests.Core
{
    public class ChainedNegotiateAuthenticatorModuleTests
    {
        /// <summary>
        /// Runs in another AppDomain: activates the wrapper over ipc://WebMonChannel and calls it.
        /// </summary>
        public class IpcClient : MarshalByRefObject
        {
            public string ActivateAndCall()
            {
                // The client channel is registered in this short-lived domain only, and each check
                // creates a new domain, so the registration is never repeated within one domain.
                ChannelServices.RegisterChannel(new IpcClientChannel(), false);
                var wrapper = (ChainedNegotiateAuthenticatorWrapper)Activator.CreateInstance(typeof(ChainedNegotiateAuthenticatorWrapper),
                    null, new object[] { new UrlAttribute("ipc://WebMonChannel") });
                return RemotingServices.IsTransparentProxy(wrapper) + " " + wrapper.ToString();
            }
        }

        [Fact]
        public void ServiceStart_PublishesWrapperOverIpc_AndStopUnregistersChannel()
        {
            using (var host = new AgentListenerHost())
            {
                // Single fails the test unless the host exports exactly one module of this type.
                var module = host.Container.GetExportedValues<IServiceModule>().OfType<ChainedNegotiateAuthenticatorModule>().Single();
                module.Start();
                AssertWrapperPublishedThenStop(module);
                // After Stop, no IPC channel may remain registered in this domain; the client's
                // channel went away with its unloaded domain.
                Assert.DoesNotContain(ChannelServices.RegisteredChannels, c => c is IpcChannel);
            }
        }

        [Fact]
        public void ServiceStartAfterStop_PublishesWrapperAgain()
        {
            using (var host = new AgentListenerHost())
            {
                var module = host.Container.GetExportedValues<IServiceModule>().OfType<ChainedNegotiateAuthenticatorModule>().Single();
                module.Start();
                module.Stop();
                // This second Start must register the channel again after Stop released it.
                module.Start();
                AssertWrapperPublishedThenStop(module);
            }
        }

        /// <summary>Activates the wrapper over IPC from another domain, then stops the module.</summary>
        private static void AssertWrapperPublishedThenStop(ChainedNegotiateAuthenticatorModule module)
        {
            var domain = AppDomain.CreateDomain("ipc-client", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                var client = (IpcClient)domain.CreateInstanceAndUnwrap(typeof(IpcClient).Assembly.FullName, typeof(IpcClient).FullName);
                Assert.Equal("True " + typeof(ChainedNegotiateAuthenticatorWrapper).FullName, client.ActivateAndCall());
            }
            finally
            {
                module.Stop();
                AppDomain.Unload(domain);
            }
        }
    }
}
