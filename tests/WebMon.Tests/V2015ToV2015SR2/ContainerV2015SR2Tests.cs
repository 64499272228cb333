/*
 * Tests the V2015SR2 container on its own: how it writes and reads back proxy settings that listen
 * on all interfaces without authentication, and the zip backup it makes of the Data folder on
 * load, read here with SharpZipLib.
 */
using System.IO;
using System.Linq;
using System.Security.Authentication;
using ICSharpCode.SharpZipLib.Zip;
using WebMon.Upgrade.Common;
using WebMon.Upgrade.SettingsContainerV2015SR2;
using Xunit;

namespace WebMon.Tests.V2015ToV2015SR2
{
    public class ContainerV2015SR2Tests
    {
        [Fact]
        public void ProxyOnAllInterfacesWithoutAuthenticationIsWrittenAsProxyConfigAndReadBack()
        {
            var folder = StepV2015ToV2015SR2Tests.NewFolder();
            var container = new SettingsContainer();
            container.Data.ProxySettingsData = new ProxySettingsData
            {
                Interface = "10.0.0.5", ListenToAllInterfaces = true, AuthenticationEnabled = false, WPADType = WPADListeningType.PublishHostName,
                IPsThatWillNotBeAuthenticated = new string[0], ChainedProxyData = new ChainedProxyData()
            };
            // The HTTPS settings are saved with no SSL protocols and are expected back as
            // SslProtocols.Default.
            container.Data.ProxyHttpsSettingsData = new ProxyHttpsSettingsData { CACertificate = new CACertificateInformation(), SslProtocolForRemoteServers = SslProtocols.None };
            container.SaveToPath(folder, SettingsOptions.AllSettings);
            var xml = File.ReadAllText(Path.Combine(folder, "Data", "ProxyConfig.xml"));
            // With ListenToAllInterfaces set, the file holds the any-interface address rather than
            // the configured one, and disabled authentication is written as type None.
            Assert.Contains("<ProxyInterface>0.0.0.0</ProxyInterface>", xml);
            Assert.Contains("<AuthenticationType>None</AuthenticationType>", xml);

            var loaded = new SettingsContainer();
            loaded.LoadFromPath(folder);
            Assert.True(loaded.Data.ProxySettingsData.ListenToAllInterfaces);
            Assert.False(loaded.Data.ProxySettingsData.AuthenticationEnabled);
            Assert.Equal(WPADListeningType.PublishHostName, loaded.Data.ProxySettingsData.WPADType);
            Assert.False(loaded.Data.ProxySettingsData.ChainedProxyData.Enabled);
            Assert.Equal(SslProtocols.Default, loaded.Data.ProxyHttpsSettingsData.SslProtocolForRemoteServers);
        }

        [Fact]
        public void LoadZipsTheDataFolderWithoutDatabaseFiles()
        {
            var folder = StepV2015ToV2015SR2Tests.NewFolder();
            File.WriteAllText(Path.Combine(folder, "Data", "FilterRules.xml"), "<rules/>");
            // A database file sits beside the rules file so the test can check the backup leaves
            // it out.
            File.WriteAllText(Path.Combine(folder, "Data", "WEBMON.FDB"), "db");

            new SettingsContainer().LoadFromPath(folder);

            var backup = Path.Combine(folder, "Data", "WebMon2015SR2SettingsBackup");
            // The working backup folder must be gone once its zip exists.
            Assert.False(Directory.Exists(backup));
            using (var zip = new ZipFile(backup + ".zip"))
            {
                // The sequence must match exactly: a single entry named with its Data folder
                // prefix, so the database file must be absent.
                Assert.Equal(new[] { "Data/FilterRules.xml" }, zip.Cast<ZipEntry>().Select(e => e.Name));
            }
        }
    }
}
