/*
 * Drives the upgrade step from V2015SR3 to V2016 end to end. SR3Folder saves a V2015SR3 container
 * with one item in each area, a second V2015SR3 container loads it, and the converter maps it into
 * a V2016 container. Values flattens the converted data into one text line per area; the test pins
 * that text against a literal, then expects the same text after a folder save and reload and after
 * a container file save and load.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WebMon.Upgrade.Common;
using WebMon.Upgrade.ConvertV2015SR3ToV2016;
using Xunit;
using Old = WebMon.Upgrade.SettingsContainerV2015SR3;
using New = WebMon.Upgrade.SettingsContainerV2016;

namespace WebMon.Tests.V2015SR3ToV2016
{
    public class StepV2015SR3ToV2016Tests
    {
        /// <summary>
        /// Gives a unique temp folder per call, named with a hex GUID, with its Data subfolder
        /// already created; the V2016 converter and container tests use it as well.
        /// </summary>
        internal static string NewFolder()
        {
            var path = Path.Combine(Path.GetTempPath(), "v2015sr3-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(path, "Data"));
            return path;
        }

        // Writes a V2015SR3 settings folder through the V2015SR3 container and returns its path.
        static string SR3Folder()
        {
            var old = new Old.SettingsContainer();
            var d = old.Data;
            d.ProxySettingsData = new Old.ProxySettingsData
            {
                Interface = "10.0.0.5", Port = 8081, AuthenticationEnabled = true, AuthenticationType = Old.ProxyAuthenticationType.Integrated,
                WPADType = Old.WPADListeningType.PublishHostName, IPsThatWillNotBeAuthenticated = new List<string> { "10.0.0.8" },
                ChainedProxyData = new Old.ChainedProxyData { Enabled = true, Name = "upstream", Port = 3128 }
            };
            d.Policies = new List<Old.Rule>
            {
                new Old.Rule
                {
                    // AlwaysAllow behaviour with a Block action, priority 3 and an alert with a
                    // 5-hit threshold per hour are all read back in the expected rule and action
                    // lines.
                    Action = Old.FinalAction.Block,
                    RuleInfo = new Old.RuleInfo { Id = Guid.NewGuid(), Name = "Block games", Priority = 3, Behavior = Old.RuleBehavior.AlwaysAllow, IsEnabled = true },
                    Source = new List<Old.SourceFilter> { new Old.IPAddressFilter { AddressOrRange = "10.0.0.0/24" } },
                    Destination = new List<Old.DestinationFilter> { new Old.WebCategoryFilter { Category = new Old.Category { ID = 7, Name = "Games" } } },
                    Actions = new List<Old.ExecutableAction> { new Old.AlertAction { HitsThreshold = 5, TimeInterval = Old.HitsTimeInterval.Hour } }
                }
            };
            d.ReportsSettings = new List<Old.ReportData>
            {
                new Old.ReportData
                {
                    // Security report type, this-week range, web sites data and a descending hit
                    // count sort all show up in the expected report line.
                    reportId = "r1", reportTitle = "Top users", ReportType = Old.ReportType.Security,
                    ReporterDataFilter = new Old.ReporterDataFilter { DateRangeType = Old.DateRangeType.ThisWeek, DataType = Old.DataType.WebSites },
                    SortInfo = new Old.SortInfo { SortColumn = Old.SortColumns.HitsCount, SortDirection = Old.SortOrder.SortDescending }
                }
            };
            d.CustomReportEntries = new Old.ReportsEntries { ReportsList = new List<Old.ReportEntry> { new Old.ReportEntry { reportId = "r1", reportTitle = "Top users" } } };
            d.SecurityEnginesSettings = new Old.SecurityEnginesSettings { IsVipreEnabled = true, KasperskySettings = new Old.KasperskySettings { BlockCorrupted = true } };
            // Only the last server engine version is set on the update status; the converted
            // engine is expected to show DownloadNotStarted.
            d.AutoUpdateSettings = new Old.AutoUpdateSettings
            {
                Engines = new List<Old.AutoUpdateEngineData>
                {
                    new Old.AutoUpdateEngineData { EngineType = Old.EngineType.BitDefender, UpdateStatus = new Old.UpdateStatus { LastServerEngineVersion = 42 } }
                }
            };
            // The excluded user is typed IPAddress here and is expected as IpOrIpRange after
            // conversion.
            d.SearchTermsSettingsData = new Old.SearchTermsSettingsData
            {
                SearchTermsMonitoringSettings = new Old.SearchTermsMonitoringSettings
                {
                    Enabled = true, ExcludedUsers = new List<Old.UserEntity> { new Old.UserEntity { EntityType = Old.UserEntityType.IPAddress, Value = "10.0.0.9" } }
                }
            };
            // Agent info is expected back whole: id, host name and relay flag.
            d.AgentsInfoData = new Old.AgentsInfoData { AgentsInfo = new List<Old.AgentInfo> { new Old.AgentInfo { ID = "a1", Hostname = "pc1", IsRelayAgent = true } } };
            var folder = NewFolder();
            old.SaveToPath(folder, SettingsOptions.AllSettings);
            return folder;
        }

        // The values this step carries, one line each, to compare the converted, folder and file forms.
        static string Values(New.SettingsData d)
        {
            var p = d.ProxySettingsData;
            // Each Single call throws unless there is exactly one item, so Values also fails when
            // a list gains or loses entries.
            var rule = d.Policies.Single();
            var report = d.ReportsSettings.Single();
            var engine = d.AutoUpdateSettings.Engines.Single();
            var excluded = d.SearchTermsSettingsData.SearchTermsMonitoringSettings.ExcludedUsers.Single();
            var agent = d.AgentsInfoData.AgentsInfo.Single();
            // Interpolated enums print their names and booleans print True or False, so each line
            // reads like the expected literal below; comparing one string shows every differing
            // area at once.
            return string.Join("\n",
                $"proxy {p.Interface}:{p.Port} {p.AuthenticationEnabled} {p.AuthenticationType} {p.WPADType} {string.Join(",", p.IPsThatWillNotBeAuthenticated)} {p.ChainedProxyData.Name}:{p.ChainedProxyData.Port}",
                $"transparent {p.IsTransparentProxyActive} {p.TransparentProxyPort} {p.InheritGeneralProxyAuthSettings} {p.TransparentAuthenticationType}",
                $"rule {rule.RuleInfo.Name} {rule.RuleInfo.Priority} {rule.RuleInfo.Behavior} {rule.Action} {rule.AccessApprovalEnabled}",
                $"filters {((New.IPAddressFilter)rule.Source.Single()).AddressOrRange} {((New.WebCategoryFilter)rule.Destination.Single()).Category.Name}",
                $"action {((New.AlertAction)rule.Actions.Single()).HitsThreshold} {((New.AlertAction)rule.Actions.Single()).TimeInterval}",
                $"report {report.reportTitle} {report.ReportType} {report.ReporterDataFilter.DateRangeType} {report.ReporterDataFilter.DataType} {report.SortInfo.SortColumn} {report.SortInfo.SortDirection}",
                $"entries {d.CustomReportEntries.ReportsList.Single().reportTitle}",
                $"engines {d.SecurityEnginesSettings.IsVipreEnabled} {d.SecurityEnginesSettings.KasperskySettings.BlockCorrupted} {engine.EngineType} {engine.UpdateStatus.StatusMessage}",
                $"search {d.SearchTermsSettingsData.SearchTermsMonitoringSettings.Enabled} {excluded.EntityType} {excluded.Value}",
                $"agent {agent.ID} {agent.Hostname} {agent.IsRelayAgent}");
        }

        [Fact]
        public void SR3FolderConvertsToV2016AndRoundTripsThroughFolderAndFile()
        {
            var old = new Old.SettingsContainer();
            // HasFlag with the combined value is true only if the proxy, report and policy
            // sections all loaded.
            Assert.True(old.LoadFromPath(SR3Folder()).HasFlag(SettingsOptions.ProxySettings | SettingsOptions.ReportSettings | SettingsOptions.Policies));

            var converted = new New.SettingsContainer();
            // The new container already reports V2016 before any data is converted into it.
            Assert.Equal(SettingsVersion.V2016, converted.Version);
            new Converter("unused").Convert(old, converted);
            // This text becomes the reference for the folder and file forms below.
            var expected = Values(converted.Data);
            // Some expected values were never set in the source: the transparent proxy line with
            // port 8082, access approval True and the DownloadNotStarted status come from the
            // conversion, not from SR3Folder.
            Assert.Equal(string.Join("\n",
                "proxy 10.0.0.5:8081 True Integrated PublishHostName 10.0.0.8 upstream:3128",
                "transparent False 8082 True None",
                "rule Block games 3 AlwaysAllow Block True",
                "filters 10.0.0.0/24 Games",
                "action 5 Hour",
                "report Top users Security ThisWeek WebSites HitsCount SortDescending",
                "entries Top users",
                "engines True True BitDefender DownloadNotStarted",
                "search True IpOrIpRange 10.0.0.9",
                "agent a1 pc1 True"), expected);

            var folder = NewFolder();
            converted.SaveToPath(folder, SettingsOptions.AllSettings);
            var fromFolder = new New.SettingsContainer();
            fromFolder.LoadFromPath(folder);
            // The folder form must print the same text as the in-memory conversion.
            Assert.Equal(expected, Values(fromFolder.Data));

            var file = Path.Combine(folder, "container.xml");
            converted.SaveToContainerFile(file, SettingsOptions.AllSettings);
            var fromFile = new New.SettingsContainer();
            // LoadFromContainerFile returns the sections it read; all must come back from a file
            // saved with AllSettings.
            Assert.Equal(SettingsOptions.AllSettings, fromFile.LoadFromContainerFile(file));
            Assert.Equal(expected, Values(fromFile.Data));
        }
    }
}
