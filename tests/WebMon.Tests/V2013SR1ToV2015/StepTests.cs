/*
 * Runs one whole upgrade of a 2013 install folder: the 2013 container loads the folder, the
 * converter maps it into a 2015 container, and that container saves back into the same root. The
 * test then checks the written XML files by substring, reloads them with a fresh 2015 container,
 * and finally round-trips the data through a single container file, so each stage reads what the
 * stage before it wrote.
 */
using System.IO;
using System.Linq;
using WebMon.Upgrade.Common;
using WebMon.Upgrade.ConvertV2013SR1ToV2015;
using Xunit;
using V2013 = WebMon.Upgrade.SettingsContainerV2013SR1;
using V2015 = WebMon.Upgrade.SettingsContainerV2015;

namespace WebMon.Tests.V2013SR1ToV2015
{
    public class StepTests
    {
        [Fact]
        public void InstallFolderIsLoadedConvertedAndSavedAsV2015()
        {
            // The using block disposes the folder fixture when the test ends, even after a failed
            // assert.
            using (var folder = new InstallFolder2013())
            {
                var oldContainer = new V2013.SettingsContainer();
                var loaded = oldContainer.LoadFromPath(folder.Root);
                var newContainer = new V2015.SettingsContainer();
                new Converter(folder.Root).Convert(oldContainer, newContainer);
                // Saves into the same root the 2013 data was read from, so the file checks and
                // reloads below see the 2015 output.
                newContainer.SaveToPath(folder.Root, SettingsOptions.AllSettings);

                // HasFlag with a combined value is true only when every bit is set, so all three
                // sections must have loaded.
                Assert.True(loaded.HasFlag(SettingsOptions.Policies | SettingsOptions.DatabaseSettings | SettingsOptions.ReportSettings));
                var data = Path.Combine(folder.Root, "Data");
                var rules = File.ReadAllText(Path.Combine(data, "FilterRules.xml"));
                // Contains on file text is a plain substring match, so this proves each name
                // appears somewhere in the rules XML, not where or how often.
                foreach (var name in new[] { "Filtering - block", "Browsing", "Downloads", "Messaging", "Scanning", "Blacklist", "Whitelist", "Default", "AccessedCategoriesAlertSettings alert", "BandwithAlertSettings alert", "bad.example.com", folder.User, folder.Group })
                {
                    Assert.Contains(name, rules);
                }
                Assert.Contains("8181", File.ReadAllText(Path.Combine(data, "ProxyConfig.xml")));
                Assert.Contains("upstream.example.org", File.ReadAllText(Path.Combine(data, "ProxyConfig.xml")));
                Assert.Contains("WebMonReports", File.ReadAllText(Path.Combine(data, "DatabaseSettings.xml")));
                Assert.Contains(InstallFolder2013.LicenseKey, File.ReadAllText(Path.Combine(data, "Licensing.xml")));
                Assert.Contains("smtp.example.org", File.ReadAllText(Path.Combine(data, "NotificationsSettingsData.xml")));
                Assert.Contains("Top sites", File.ReadAllText(Path.Combine(data, "Report_TopSites.xml")));
                Assert.True(File.Exists(Path.Combine(data, "WebMon2013SettingsBackup.zip")));

                var reloaded = new V2015.SettingsContainer();
                reloaded.LoadFromPath(folder.Root);
                // Names are compared in sequence, so the reload must also keep the policy order.
                Assert.Equal(newContainer.Data.Policies.Select(r => r.RuleInfo.Name), reloaded.Data.Policies.Select(r => r.RuleInfo.Name));
                Assert.Equal(8181, reloaded.Data.ProxySettingsData.Port);
                Assert.Equal(InstallFolder2013.LicenseKey, reloaded.Data.Licensing.LicenseKey);
                Assert.Contains(reloaded.Data.ReportsSettings, r => r.reportId == "TopSites");

                var containerFile = Path.Combine(folder.Root, "settings2015.xml");
                reloaded.SaveToContainerFile(containerFile, SettingsOptions.AllSettings);
                var fromFile = new V2015.SettingsContainer();
                fromFile.LoadFromContainerFile(containerFile);
                Assert.Equal(reloaded.Data.Policies.Count(), fromFile.Data.Policies.Count());
                Assert.Equal("WebMonReports", fromFile.Data.DatabaseSettings.DatabaseName);
            }
        }
    }
}
