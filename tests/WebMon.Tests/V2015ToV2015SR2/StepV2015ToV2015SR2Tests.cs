/*
 * Drives the upgrade step from V2015 to V2015SR2 end to end and checks the backup made on load.
 * V2015Folder saves a V2015 container with one item in each area, a second V2015 container loads
 * it, the converter maps it into a V2015SR2 container, and AssertConverted checks the result in
 * memory, after a folder save and reload, and after a container file save and load. NewFolder is
 * shared with the V2015SR2 container tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WebMon.Upgrade.Common;
using WebMon.Upgrade.ConvertV2015ToV2015SR2;
using Xunit;
using Old = WebMon.Upgrade.SettingsContainerV2015;
using New = WebMon.Upgrade.SettingsContainerV2015SR2;

namespace WebMon.Tests.V2015ToV2015SR2
{
    public class StepV2015ToV2015SR2Tests
    {
        /// <summary>
        /// Gives a new temp folder per call, named with a hex GUID, with the Data subfolder the
        /// containers use already created.
        /// </summary>
        internal static string NewFolder()
        {
            var path = Path.Combine(Path.GetTempPath(), "v2015-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(path, "Data"));
            return path;
        }

        /// <summary>
        /// Report ids the converted data is expected to hold besides r1, none of which the source
        /// has; they are listed in ordinal order because the assert compares them in sequence.
        /// </summary>
        static readonly string[] DashboardReports =
        {
            "DashboardActivityApplications", "DashboardActivityWebsites", "DashboardBandwidthApplications", "DashboardBandwidthWebsites",
            "DashboardSecurityApplications", "DashboardSecurityWebsites", "TopApplicationsByBandwidth"
        };

        // Writes a V2015 settings folder through the V2015 container and returns its path.
        static string V2015Folder()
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
            d.NotificationsSettingsData = new Old.NotificationsSettingsData
            {
                ServerName = "smtp.example", Port = 587, SmtpServiceName = Old.SmtpServiceName.Custom, RecipientsEmails = new List<string> { "admin@example.org" }
            };
            d.SearchTermsSettingsData = new Old.SearchTermsSettingsData
            {
                SafeSearchSettings = new Old.SafeSearchSettingsData { IsSafeSearchEnabled = true },
                SearchTermsMonitoringSettings = new Old.SearchTermsMonitoringSettings
                {
                    Enabled = true, ExcludedUsers = new List<Old.UserEntity> { new Old.UserEntity { EntityType = Old.UserEntityType.Group, Value = "staff" } }
                }
            };
            d.Policies = new List<Old.Rule>
            {
                new Old.Rule
                {
                    RuleInfo = new Old.RuleInfo { Id = Guid.NewGuid(), Name = "Block games", Priority = 5 }, Action = Old.FinalAction.Block,
                    Destination = new List<Old.DestinationFilter> { new Old.UrlDestinationFilter { Name = "games.example" } }
                }
            };
            d.ReportsSettings = new List<Old.ReportData>
            {
                new Old.ReportData
                {
                    // The domain filter set on this report is expected to move to the site ids of
                    // the converted report.
                    reportId = "r1", reportTitle = "Top sites", ActionType = Old.ActionType.Blocked | Old.ActionType.Warned,
                    ReporterDataFilter = new Old.ReporterDataFilter
                    {
                        DateRangeType = Old.DateRangeType.ThisWeek, DataType = Old.DataType.WebSites,
                        Include = new Old.ReporterBasicDataFilter { DomainIds = new List<string> { "news.example" } }
                    }
                }
            };
            d.CustomReportEntries = new Old.ReportsEntries { ReportsList = new List<Old.ReportEntry> { new Old.ReportEntry { reportId = "r1", reportTitle = "Top sites" } } };
            d.ProxyPacContent = "function FindProxyForURL(url, host) { return \"DIRECT\"; }";
            var folder = NewFolder();
            // Saves every section, so the load in the test can expect the general proxy, report
            // and policy sections all present.
            old.SaveToPath(folder, SettingsOptions.AllSettings);
            return folder;
        }

        /// <summary>
        /// Checks one value from each converted area, including the two changes this step is
        /// expected to make: report domain filters moved to site ids and the seven dashboard
        /// reports added.
        /// </summary>
        static void AssertConverted(New.SettingsData d)
        {
            Assert.Equal(8081, d.ProxySettingsData.Port);
            Assert.Equal(New.ProxyAuthenticationType.Integrated, d.ProxySettingsData.AuthenticationType);
            Assert.Equal("upstream", d.ProxySettingsData.ChainedProxyData.Name);
            Assert.Equal(new[] { "10.0.0.9" }, d.ProxySettingsData.IPsThatWillNotBeAuthenticated);
            Assert.Equal(New.DatabaseType.MsSql, d.DatabaseSettings.DatabaseType);
            Assert.Equal("db01", d.DatabaseSettings.SQLServerAddress);
            Assert.Equal("smtp.example", d.NotificationsSettingsData.ServerName);
            Assert.Equal(New.SmtpServiceName.Custom, d.NotificationsSettingsData.SmtpServiceName);
            Assert.Equal(new[] { "admin@example.org" }, d.NotificationsSettingsData.RecipientsEmails);
            Assert.True(d.SearchTermsSettingsData.SafeSearchSettings.IsSafeSearchEnabled);
            // GoogleSearchSettings is never set in the source, yet it must exist after conversion
            // with DisableEncryptedGoogleSearch false.
            Assert.False(d.SearchTermsSettingsData.GoogleSearchSettings.DisableEncryptedGoogleSearch);
            var excluded = d.SearchTermsSettingsData.SearchTermsMonitoringSettings.ExcludedUsers.Single();
            Assert.Equal(New.UserEntityType.Group, excluded.EntityType);
            Assert.Equal("staff", excluded.Value);

            var rule = d.Policies.Single();
            Assert.Equal("Block games", rule.RuleInfo.Name);
            Assert.Equal(New.FinalAction.Block, rule.Action);
            Assert.Equal("games.example", ((New.UrlDestinationFilter)rule.Destination.Single()).Name);

            // Ordinal order puts uppercase before lowercase, so r1 comes after
            // TopApplicationsByBandwidth and the expected sequence is the dashboard ids followed
            // by r1.
            Assert.Equal(DashboardReports.Concat(new[] { "r1" }), d.ReportsSettings.Select(r => r.reportId).OrderBy(id => id, StringComparer.Ordinal));
            var report = d.ReportsSettings.Single(r => r.reportId == "r1");
            Assert.Equal(New.ActionType.Blocked | New.ActionType.Warned, report.ActionType);
            Assert.Equal(New.DateRangeType.ThisWeek, report.ReporterDataFilter.DateRangeType);
            // The source DomainIds list is expected under SiteIds, leaving DomainIds empty.
            Assert.Equal(new[] { "news.example" }, report.ReporterDataFilter.Include.SiteIds);
            Assert.Empty(report.ReporterDataFilter.Include.DomainIds);
            Assert.Equal("Top sites", d.CustomReportEntries.ReportsList.Single().reportTitle);
        }

        [Fact]
        public void V2015FolderConvertsToV2015SR2AndRoundTrips()
        {
            var old = new Old.SettingsContainer();
            // HasFlag with the combined value needs the general proxy, report and policy sections
            // all loaded.
            Assert.True(old.LoadFromPath(V2015Folder()).HasFlag(SettingsOptions.GeneralProxySettings | SettingsOptions.ReportSettings | SettingsOptions.Policies));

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
            // All sections must come back from a file saved with AllSettings.
            Assert.Equal(SettingsOptions.AllSettings, fromFile.LoadFromContainerFile(file));
            AssertConverted(fromFile.Data);
        }

        [Fact]
        public void LoadBacksUpOverWhatAFailedBackupLeftBehind()
        {
            var folder = NewFolder();
            // Sets up what a failed backup could leave: a backup folder holding its own Data copy
            // with a stale Notes.xml, next to a live Notes.xml with different content.
            var left = Path.Combine(folder, "Data", "WebMon2015SettingsBackup", "Data");
            Directory.CreateDirectory(left);
            // An extra subfolder in Data gives the backup a directory to handle as well as files.
            Directory.CreateDirectory(Path.Combine(folder, "Data", "Alerting"));
            File.WriteAllText(Path.Combine(left, "Notes.xml"), "<old/>");
            File.WriteAllText(Path.Combine(folder, "Data", "Notes.xml"), "<new/>");

            new Old.SettingsContainer().LoadFromPath(folder);

            // Loading must not fail on the leftover folder and must still produce the zip.
            Assert.True(File.Exists(Path.Combine(folder, "Data", "WebMon2015SettingsBackup.zip")));
        }
    }
}
