/*
 * Checks that an external interface set on a container survives a save of only the general proxy
 * section and a reload, and that the reloaded proxy settings then report gateway mode although the
 * test never sets that mode.
 */
using WebMon.Upgrade.Common;
using WebMon.Upgrade.SettingsContainerV2015SR3;
using Xunit;

namespace WebMon.Tests.V2015SR2ToV2015SR3
{
    public class ContainerV2015SR3Tests
    {
        [Fact]
        public void GatewayExternalInterfaceIsReadBackAsGatewayMode()
        {
            var folder = StepV2015SR2ToV2015SR3Tests.NewFolder();
            var container = new SettingsContainer();
            container.Data.ExternalInterface = "1.0.0.0";
            container.Data.ProxySettingsData = new ProxySettingsData { Port = 8080, IPsThatWillNotBeAuthenticated = new string[0], ChainedProxyData = new ChainedProxyData() };
            // Only this section is written, so the external interface has to travel with it to be
            // read back.
            container.SaveToPath(folder, SettingsOptions.GeneralProxySettings);

            var loaded = new SettingsContainer();
            loaded.LoadFromPath(folder);
            Assert.Equal("1.0.0.0", loaded.Data.ExternalInterface);
            Assert.Equal(NetworkConfiguration.GatewayMode, loaded.Data.ProxySettingsData.NetworkConfiguration);
        }
    }
}
