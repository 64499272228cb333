/*
 * Checks that the V2016 to V2016 SR1 converter turns an active transparent proxy with
 * authentication type None into an enabled transparent proxy with authentication off, and that it
 * keeps the excepted IPs.
 */
using System.Collections.Generic;
using WebMon.Upgrade.ConvertV2016ToV2016SR1;
using Xunit;
using Old = WebMon.Upgrade.SettingsContainerV2016;
using New = WebMon.Upgrade.SettingsContainerV2016SR1;

namespace WebMon.Tests.V2016ToV2016SR1
{
    public class ConverterTests
    {
        [Fact]
        public void TransparentProxyWithoutAuthenticationConvertsDisabled()
        {
            var source = new Old.SettingsContainer();
            source.Data.ProxySettingsData = new Old.ProxySettingsData
            {
                IsTransparentProxyActive = true, TransparentAuthenticationType = Old.ProxyAuthenticationType.None,
                TransparentAuthenticationExceptedIPs = new List<string> { "10.0.0.7" }
            };
            var target = new New.SettingsContainer();
            new Converter("unused").Convert(source, target);
            // Enabled follows IsTransparentProxyActive, while AuthenticationEnabled follows the
            // None type.
            Assert.True(target.Data.TransparentProxySettingsData.Enabled);
            Assert.False(target.Data.TransparentProxySettingsData.AuthenticationEnabled);
            Assert.Equal(New.ProxyAuthenticationType.None, target.Data.TransparentProxySettingsData.AuthenticationType);
            // The IPs move from TransparentAuthenticationExceptedIPs on the old proxy data to
            // AuthenticationExceptedIPs on the new transparent proxy settings.
            Assert.Equal(new[] { "10.0.0.7" }, target.Data.TransparentProxySettingsData.AuthenticationExceptedIPs);
        }
    }
}
