/*
 * Drives the upgrade step from V2015SR2 to V2015SR3 end to end. A V2015SR2 container fills one
 * value of each kind and saves it to a fresh temp folder; a second V2015SR2 container loads it,
 * the converter maps it into a V2015SR3 container, and AssertConverted checks the result three
 * times: in memory, after a folder save and reload, and after a save and load of a single
 * container file. NewFolder is also used by the other V2015SR3 test classes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WebMon.Upgrade.Common;
using WebMon.Upgrade.ConvertV2015SR2ToV2015SR3;
using Xunit;
using Old = WebMon.Upgrade.SettingsContainerV2015SR2;
using New = WebMon.Upgrade.SettingsContainerV2015SR3;

namespace WebMon.Tests.V2015SR2ToV2015SR3
{
    public class StepV2015SR2ToV2015SR3Tests
    {
        /// <summary>
        /// Each call gives a new folder under the temp path, named with a 32-digit hex GUID so
        /// tests do not share folders, with the Data subfolder the containers read and write
        /// already created.
        /// </summary>
        internal static string NewFolder()
        {
            var path = Path.Combine(Path.GetTempPath(), "v2015sr2-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(path, "Data"));
            return path;
        }

        // Writes a V2015SR2 settings folder through the V2015SR2 container and returns its path.
        static string V2015SR2Folder()
        {
            var old = new Old.SettingsContainer();
            var d = old.Data;
            d.ProxySettingsData = new Old.ProxySettingsData
            {
                Interface = "10.0.0.5", Port = 8081, AuthenticationEnabled = true, AuthenticationType = Old.ProxyAuthenticationType.Integrated,
                IPsThatWillNotBeAuthenticated = new List<string> { "10.0.0.9" },
                ChainedProxyData = new Old.ChainedProxyData { Enabled = true, Name = "upstream", Port = 3128 }
            };
            d.DatabaseSettings = new Old.DatabaseSettings { DatabaseType = Old.DatabaseType.MsSql, SQLServerAddress = "db01", DatabaseName = "webmon" };
            d.Policies = new List<Old.Rule>
            {
                new Old.Rule
                {
                    RuleInfo = new Old.RuleInfo { Id = Guid.NewGuid(), Name = "Block games", Priority = 5 }, Action = Old.FinalAction.Block,
                    Destination = new List<Old.DestinationFilter> { new Old.UrlDestinationFilter { Name = "games.example" } },
                    AVFilters = new Old.AVScanning { IsAVScanningEnabled = true }
                }
            };
            d.ReportsSettings = new List<Old.ReportData>
            {
                new Old.ReportData
                {
                    reportId = "r1", reportTitle = "Top users", ActionType = Old.ActionType.Blocked | Old.ActionType.Warned,
                    ReporterDataFilter = new Old.ReporterDataFilter { DateRangeType = Old.DateRangeType.ThisWeek, DataType = Old.DataType.WebSites },
                    SortInfo = new Old.SortInfo { SortColumn = Old.SortColumns.HitsCount, SortDirection = Old.SortOrder.SortAscending }
                }
            };
            d.CustomReportEntries = new Old.ReportsEntries { ReportsList = new List<Old.ReportEntry> { new Old.ReportEntry { reportId = "r1", reportTitle = "Top users" } } };
            // Version 3 and a false tutorial flag differ from the new-install defaults, so the
            // asserts below show these flags are carried over rather than reset.
            d.InfoModalFlags = new Old.InfoModalFlags { ShowCreatePolicyTutorial = false, ShowWarningForWhitelist = true, Version = 3 };
            // The failed download status is set so the asserts can show it is not carried over:
            // the converted engine is expected to report DownloadNotStarted.
            d.AutoUpdateSettings = new Old.AutoUpdateSettings { Engines = new List<Old.AutoUpdateEngineData> { new Old.AutoUpdateEngineData { EngineType = Old.EngineType.BitDefender, UpdateStatus = new Old.UpdateStatus { StatusMessage = Old.StatusMessage.DownloadFailed } } } };
            d.ProxyPacContent = "function FindProxyForURL(url, host) { return \"DIRECT\"; }";
            var folder = NewFolder();
            old.SaveToPath(folder, SettingsOptions.AllSettings);
            return folder;
        }

        static void AssertConverted(New.SettingsData d)
        {
            Assert.Equal(8081, d.ProxySettingsData.Port);
            Assert.Equal(New.ProxyAuthenticationType.Integrated, d.ProxySettingsData.AuthenticationType);
            Assert.Equal("upstream", d.ProxySettingsData.ChainedProxyData.Name);
            Assert.Equal(new[] { "10.0.0.9" }, d.ProxySettingsData.IPsThatWillNotBeAuthenticated);
            Assert.Equal(New.DatabaseType.MsSql, d.DatabaseSettings.DatabaseType);
            Assert.Equal("db01", d.DatabaseSettings.SQLServerAddress);

            var rule = d.Policies.Single();
            Assert.Equal("Block games", rule.RuleInfo.Name);
            Assert.Equal(New.FinalAction.Block, rule.Action);
            Assert.Equal("games.example", ((New.UrlDestinationFilter)rule.Destination.Single()).Name);
            Assert.True(rule.AVFilters.IsAVScanningEnabled);
            // Only scanning is enabled in the source, yet all three engine flags are expected to
            // be on after conversion.
            Assert.True(rule.AVFilters.ShouldUseBitdefender && rule.AVFilters.ShouldUseKaspersky && rule.AVFilters.ShouldUseVIPRE);

            // Besides r1 the converted list is expected to hold two WebServicesAccess reports the
            // source never had; ordinal order puts uppercase before lowercase, so r1 sorts last
            // and the expected array must keep that order for Assert.Equal.
            Assert.Equal(new[] { "WebServicesAccessApplications", "WebServicesAccessWebsites", "r1" }, d.ReportsSettings.Select(r => r.reportId).OrderBy(id => id, StringComparer.Ordinal));
            var report = d.ReportsSettings.Single(r => r.reportId == "r1");
            Assert.Equal(New.ActionType.Blocked | New.ActionType.Warned, report.ActionType);
            Assert.Equal(New.DateRangeType.ThisWeek, report.ReporterDataFilter.DateRangeType);
            Assert.Equal(New.SortColumns.HitsCount, report.SortInfo.SortColumn);
            Assert.Equal(New.SortOrder.SortAscending, report.SortInfo.SortDirection);
            Assert.Equal("Top users", d.CustomReportEntries.ReportsList.Single().reportTitle);

            Assert.False(d.InfoModalFlags.ShowCreatePolicyTutorial);
            Assert.True(d.InfoModalFlags.ShowWarningForWhitelist);
            // HideDisabledPolicies is never set in the source, so it is expected to come out true.
            Assert.True(d.InfoModalFlags.HideDisabledPolicies);
            Assert.Equal(3, d.InfoModalFlags.Version);
            Assert.Equal(New.StatusMessage.DownloadNotStarted, d.AutoUpdateSettings.Engines.Single().UpdateStatus.StatusMessage);
        }

        [Fact]
        public void V2015SR2FolderConvertsToV2015SR3AndRoundTrips()
        {
            var old = new Old.SettingsContainer();
            // HasFlag with the combined value needs all three sections to have loaded from the
            // folder.
            Assert.True(old.LoadFromPath(V2015SR2Folder()).HasFlag(SettingsOptions.ProxySettings | SettingsOptions.ReportSettings | SettingsOptions.Policies));

            var converted = new New.SettingsContainer();
            new Converter("unused").Convert(old, converted);
            AssertConverted(converted.Data);

            var folder = NewFolder();
            converted.SaveToPath(folder, SettingsOptions.AllSettings);
            var reloaded = new New.SettingsContainer();
            reloaded.LoadFromPath(folder);
            AssertConverted(reloaded.Data);
            // The PAC script is compared with the source text, since AssertConverted does not
            // check it.
            Assert.Equal(old.Data.ProxyPacContent, reloaded.Data.ProxyPacContent);

            var file = Path.Combine(folder, "settings.container");
            converted.SaveToContainerFile(file, SettingsOptions.AllSettings);
            var fromFile = new New.SettingsContainer();
            // LoadFromContainerFile returns the sections it read; all of them must come back from
            // a file saved with AllSettings.
            Assert.Equal(SettingsOptions.AllSettings, fromFile.LoadFromContainerFile(file));
            AssertConverted(fromFile.Data);
        }
    }
}
