/*
 * Runs the whole V2016 to V2016 SR1 step. A V2016 container writes a settings folder and the V2016
 * container loads it back. Converter turns it into an SR1 container, whose data is then saved to a
 * folder and to a container file and reloaded from each. AssertConverted holds the expected SR1
 * values and runs on the converted data and on both reloads, so every value must survive
 * conversion and both SR1 storage formats.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WebMon.Upgrade.Common;
using Xunit;
using Old = WebMon.Upgrade.SettingsContainerV2016;
using New = WebMon.Upgrade.SettingsContainerV2016SR1;

namespace WebMon.Tests.V2016ToV2016SR1
{
    public class StepV2016ToV2016SR1Tests
    {
        /// <summary>
        /// This id marks the "Licence exception" rule, which the expected output keeps at priority
        /// 50 while the other regular rules are renumbered.
        /// </summary>
        static readonly Guid LicenseException = new Guid("7445A679-C3DD-45FE-8BDF-A5C694AFA139");

        static Old.Rule Rule(string name, int priority, Old.RuleBehavior behavior, Guid? id = null)
        {
            // Without an explicit id each rule gets a random Guid.
            return new Old.Rule { RuleInfo = new Old.RuleInfo { Id = id ?? Guid.NewGuid(), Name = name, Priority = priority, Behavior = behavior } };
        }

        // Writes a V2016 settings folder through the V2016 container and returns its path.
        static string V2016Folder()
        {
            var old = new Old.SettingsContainer();
            var d = old.Data;
            // In V2016 the transparent proxy values sit on the proxy data. AssertConverted expects
            // them on the separate TransparentProxySettingsData, with the Basic type turning
            // AuthenticationEnabled on.
            d.ProxySettingsData = new Old.ProxySettingsData
            {
                Interface = "10.0.0.5", Port = 8081, AuthenticationEnabled = true, AuthenticationType = Old.ProxyAuthenticationType.Integrated,
                NetworkConfiguration = Old.ProxyConfig.NetworkConfiguration.GatewayMode,
                ChainedProxyData = new Old.ChainedProxyData { Enabled = true, Name = "upstream", Port = 3128 },
                IsTransparentProxyActive = true, TransparentProxyPort = 8090, TransparentAuthenticationType = Old.ProxyAuthenticationType.Basic,
                TransparentProxyExceptedClientIPs = new List<string> { "10.0.0.9" }
            };
            d.ProxyHttpsSettingsData = new Old.ProxyHttpsSettingsData { InspectionEnabled = true, CACertificate = new Old.CACertificateInformation() };
            d.Policies = new List<Old.Rule>
            {
                Rule("Licence exception", 50, Old.RuleBehavior.Regular, LicenseException),
                Rule("Block games", 5, Old.RuleBehavior.Regular),
                Rule("Approved", 9, Old.RuleBehavior.TemporaryAllow),
                Rule("Default", 100, Old.RuleBehavior.Default)
            };
            d.ReportsSettings = new List<Old.ReportData>
            {
                new Old.ReportData { reportId = "r1", reportTitle = "Top users", ReporterDataFilter = new Old.ReporterDataFilter { DateRangeType = Old.DateRangeType.ThisWeek } }
            };
            d.CustomReportEntries = new Old.ReportsEntries { ReportsList = new List<Old.ReportEntry> { new Old.ReportEntry { reportId = "r1", reportTitle = "Top users" } } };
            d.ProxyPacContent = "function FindProxyForURL(url, host) { return \"DIRECT\"; }";
            var folder = ContainerV2016SR1Tests.NewFolder();
            old.SaveToPath(folder, SettingsOptions.AllSettings);
            return folder;
        }

        static void AssertConverted(New.SettingsData d)
        {
            Assert.Equal(8081, d.ProxySettingsData.Port);
            Assert.Equal("upstream", d.ProxySettingsData.ChainedProxyData.Name);
            Assert.Equal(New.ProxyConfig.NetworkConfiguration.GatewayMode, d.ProxySettingsData.NetworkConfiguration);
            Assert.True(d.TransparentProxySettingsData.Enabled);
            Assert.True(d.TransparentProxySettingsData.AuthenticationEnabled);
            Assert.Equal(8090, d.TransparentProxySettingsData.TransparentProxyPort);
            Assert.Equal(New.ProxyAuthenticationType.Basic, d.TransparentProxySettingsData.AuthenticationType);
            Assert.Equal(new[] { "10.0.0.9" }, d.TransparentProxySettingsData.TransparentProxyExceptedClientIPs);
            // The TemporaryAllow rule "Approved" (old 9) comes before the regular "Block games"
            // (old 5), and they are renumbered 1 and 2. The licence exception keeps 50 and Default
            // keeps 100.
            Assert.Equal(new[] { "Approved:1", "Block games:2", "Licence exception:50", "Default:100" },
                d.Policies.Select(r => r.RuleInfo.Name + ":" + r.RuleInfo.Priority));
            Assert.Equal(New.DateRangeType.ThisWeek, d.ReportsSettings.Single().ReporterDataFilter.DateRangeType);
            Assert.Equal("Top users", d.CustomReportEntries.ReportsList.Single().reportTitle);
        }

        [Fact]
        public void V2016FolderConvertsToV2016SR1AndRoundTrips()
        {
            var old = new Old.SettingsContainer();
            // HasFlag with a combined value is true only when all three flags are set.
            Assert.True(old.LoadFromPath(V2016Folder()).HasFlag(SettingsOptions.ProxySettings | SettingsOptions.ReportSettings | SettingsOptions.Policies));

            var converted = new New.SettingsContainer();
            new WebMon.Upgrade.ConvertV2016ToV2016SR1.Converter("unused").Convert(old, converted);
            AssertConverted(converted.Data);

            var folder = ContainerV2016SR1Tests.NewFolder();
            converted.SaveToPath(folder, SettingsOptions.AllSettings);
            // The expected SR1 layout puts the XML files under Data, one Report_ file per report
            // id, and the PAC file at the folder root.
            foreach (var name in new[] { "Data/ProxyConfig.xml", "Data/Report_r1.xml", "Data/Reports.xml", "Data/FilterRules.xml", "proxypac.pac" })
            {
                Assert.True(File.Exists(Path.Combine(folder, name)), name);
            }
            // The report file must carry the data contract namespace that DataContractSerializer
            // derives from the WebMon.Common CLR namespace.
            Assert.Contains("schemas.datacontract.org/2004/07/WebMon.Common", File.ReadAllText(Path.Combine(folder, "Data", "Report_r1.xml")));
            var reloaded = new New.SettingsContainer();
            reloaded.LoadFromPath(folder);
            AssertConverted(reloaded.Data);
            // The PAC text is compared with the V2016 original here because AssertConverted does
            // not check it.
            Assert.Equal(old.Data.ProxyPacContent, reloaded.Data.ProxyPacContent);

            var file = Path.Combine(folder, "settings.container");
            // The container file is written into the same folder, next to the files saved above.
            converted.SaveToContainerFile(file, SettingsOptions.AllSettings);
            var fromFile = new New.SettingsContainer();
            fromFile.LoadFromContainerFile(file);
            AssertConverted(fromFile.Data);
        }
    }
}
