/*
 * Tests the V2016 SR1 settings container on its own. It covers saving and reloading proxy settings
 * in a folder, loading a folder with no proxy files, the default report list built during save,
 * and loading a container file. NewFolder is also used by the step tests in this namespace for
 * their converted output.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using WebMon.Upgrade.Common;
using WebMon.Upgrade.SettingsContainerV2016SR1;
using Xunit;

namespace WebMon.Tests.V2016ToV2016SR1
{
    public class ContainerV2016SR1Tests
    {
        /// <summary>
        /// Internal so that StepV2016ToV2016SR1Tests can reuse it. The Data subfolder is created
        /// because the container's XML files such as ProxyConfig.xml are written there.
        /// </summary>
        internal static string NewFolder()
        {
            var path = Path.Combine(Path.GetTempPath(), "v2016sr1-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(path, "Data"));
            return path;
        }

        static ReportData Report(string id, bool cloned)
        {
            // Only the id and the clone flag matter to the report test; each report still gets an
            // empty ReporterDataFilter.
            return new ReportData { reportId = id, IsCloned = cloned, ReporterDataFilter = new ReporterDataFilter() };
        }

        [Fact]
        public void ProxyWithoutAuthenticationIsWrittenAsNoneAndReadBackDisabled()
        {
            var folder = NewFolder();
            var container = new SettingsContainer();
            // Authentication is disabled while the type is Basic. The file check below expects
            // None to be written, so the disabled flag overrides the stored type.
            container.Data.ProxySettingsData = new ProxySettingsData
            {
                ListenToAllInterfaces = true, AuthenticationEnabled = false, AuthenticationType = ProxyAuthenticationType.Basic,
                WPADType = WPADListeningType.PublishIP, ChainedProxyData = new ChainedProxyData()
            };
            container.Data.TransparentProxySettingsData = new TransparentProxySettingsData { AuthenticationType = ProxyAuthenticationType.None };
            container.SaveToPath(folder, SettingsOptions.AllSettings);
            // Reads the raw XML so the test checks what is on disk, not just what loads back.
            Assert.Contains("<AuthenticationType>None</AuthenticationType>", File.ReadAllText(Path.Combine(folder, "Data", "ProxyConfig.xml")));

            var loaded = new SettingsContainer();
            loaded.LoadFromPath(folder);
            // Loading turns the None type back into AuthenticationEnabled false, and the other
            // values set above survive the round trip.
            Assert.False(loaded.Data.ProxySettingsData.AuthenticationEnabled);
            Assert.True(loaded.Data.ProxySettingsData.ListenToAllInterfaces);
            Assert.Equal(WPADListeningType.PublishIP, loaded.Data.ProxySettingsData.WPADType);
            Assert.False(loaded.Data.ProxySettingsData.ChainedProxyData.Enabled);
            Assert.False(loaded.Data.TransparentProxySettingsData.AuthenticationEnabled);
        }

        [Fact]
        public void FolderWithoutProxyConfigOrPacLoadsNoProxySettings()
        {
            var loaded = new SettingsContainer();
            // The folder holds only an empty Data subfolder. The returned options leave out both
            // proxy flags, and the data stays null rather than defaulted.
            var options = loaded.LoadFromPath(NewFolder());
            Assert.False(options.HasFlag(SettingsOptions.GeneralProxySettings));
            Assert.False(options.HasFlag(SettingsOptions.ProxyPac));
            Assert.Null(loaded.Data.ProxySettingsData);
            Assert.Null(loaded.Data.ProxyPacContent);
        }

        [Fact]
        public void DefaultReportEntriesKeepUnclonedAndOriginalReportsOnly()
        {
            var container = new SettingsContainer();
            container.Data.ReportsSettings = new List<ReportData>
            {
                Report("mine", false), Report("copy", true), Report("1956aaef-5826-474a-a833-3089d441248c", true)
            };
            // Only ReportSettings are saved. The assertion reads ReportsDefaultEntries from the
            // same container afterwards, so saving fills that list in memory.
            container.SaveToPath(NewFolder(), SettingsOptions.ReportSettings);
            // The uncloned "mine" and the cloned report with this exact id are kept, while the
            // cloned "copy" is left out.
            Assert.Equal(new[] { "mine", "1956aaef-5826-474a-a833-3089d441248c" },
                container.Data.ReportsDefaultEntries.ReportsList.Select(e => e.reportId));
        }

        [Fact]
        public void ContainerFileLoadTakesVersionFromRegistry()
        {
            // Writing under LocalMachine needs write access to that hive, so this test fails
            // without it.
            using (var key = Registry.LocalMachine.CreateSubKey("SOFTWARE\\LANDETRO\\WebMonitor"))
            {
                key.SetValue("Build", "4321");
                key.SetValue("Version", "11.0");
            }
            var file = Path.Combine(NewFolder(), "settings.container");
            var container = new SettingsContainer();
            container.Data.Versioning = new Versioning { BuildNumber = 1, Version = "old" };
            container.SaveToContainerFile(file, SettingsOptions.AllSettings);

            var loaded = new SettingsContainer();
            // The load returns AllSettings, and Versioning comes from the registry values, with
            // "4321" read as 4321, not from the BuildNumber 1 and "old" that were saved.
            Assert.Equal(SettingsOptions.AllSettings, loaded.LoadFromContainerFile(file));
            Assert.Equal(4321, loaded.Data.Versioning.BuildNumber);
            Assert.Equal("11.0", loaded.Data.Versioning.Version);
        }
    }
}
