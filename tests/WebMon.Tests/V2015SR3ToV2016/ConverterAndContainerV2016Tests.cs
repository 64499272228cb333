/*
 * Covers three V2016 behaviours apart from the full upgrade path: a report sorted by a column the
 * V2016 model lacks, saving a chosen subset of sections, and the zip backup made when a folder is
 * loaded. The last test opens that zip with SharpZipLib and lists its entries by file name.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ICSharpCode.SharpZipLib.Zip;
using WebMon.Upgrade.Common;
using WebMon.Upgrade.ConvertV2015SR3ToV2016;
using Xunit;
using Old = WebMon.Upgrade.SettingsContainerV2015SR3;
using New = WebMon.Upgrade.SettingsContainerV2016;

namespace WebMon.Tests.V2015SR3ToV2016
{
    public class ConverterAndContainerV2016Tests
    {
        [Fact]
        public void ReportWithColumnUnknownInV2016IsNotConvertedButOtherSectionsAre()
        {
            var source = new Old.SettingsContainer();
            source.Data.ReportsSettings = new List<Old.ReportData>
            {
                new Old.ReportData { reportId = "agents", SortInfo = new Old.SortInfo { SortColumn = Old.SortColumns.IsRelayAgent } }
            };
            source.Data.SecurityEnginesSettings = new Old.SecurityEnginesSettings { IsThreatTrackEnabled = true };
            var target = new New.SettingsContainer();
            new Converter("unused").Convert(source, target);
            // The whole report list comes out null, not just the one report, while the engine
            // setting from the same source is still converted.
            Assert.Null(target.Data.ReportsSettings);
            Assert.True(target.Data.SecurityEnginesSettings.IsThreatTrackEnabled);
        }

        [Fact]
        public void SaveWritesOnlyTheChosenSections()
        {
            var container = new New.SettingsContainer();
            // Proxy data is filled in too, so the missing ProxyConfig.xml shows the save followed
            // the options rather than skipping empty data.
            container.Data.ProxySettingsData = new New.ProxySettingsData { ChainedProxyData = new New.ChainedProxyData() };
            container.Data.Policies = new List<New.Rule> { new New.Rule { RuleInfo = new New.RuleInfo { Name = "r" } } };
            var folder = StepV2015SR3ToV2016Tests.NewFolder();
            container.SaveToPath(folder, SettingsOptions.Policies);
            Assert.True(File.Exists(Path.Combine(folder, "Data", "FilterRules.xml")));
            Assert.False(File.Exists(Path.Combine(folder, "Data", "ProxyConfig.xml")));
        }

        [Fact]
        public void LoadBacksUpTheDataFolderWithoutDatabaseFiles()
        {
            var folder = StepV2015SR3ToV2016Tests.NewFolder();
            File.WriteAllText(Path.Combine(folder, "Data", "MiscellaneousSettings.xml"), "<x/>");
            // A database file is placed beside a settings file so the test can tell that the
            // backup leaves it out.
            File.WriteAllText(Path.Combine(folder, "Data", "WEBMON.FDB"), "db");
            new New.SettingsContainer().LoadFromPath(folder);
            using (var zip = new ZipFile(Path.Combine(folder, "Data", "WebMon2016SettingsBackup.zip")))
            {
                // Entry names may carry a folder prefix, so only the file name part is compared.
                var names = zip.Cast<ZipEntry>().Select(e => Path.GetFileName(e.Name)).ToList();
                Assert.Contains("MiscellaneousSettings.xml", names);
                Assert.DoesNotContain("WEBMON.FDB", names);
            }
            Assert.False(Directory.Exists(Path.Combine(folder, "Data", "WebMon2016SettingsBackup")));
        }
    }
}
