/*
 * Tests conversion of a V2013SR1 install to V2015 settings. Each test builds a fresh
 * InstallFolder2013 in a using block, changes database rows, files or the loaded old container,
 * and checks the converted rules. Convert loads and converts in one step. Other tests load into a
 * V2013.SettingsContainer themselves so they can change the loaded data before calling Converter.
 * Rules are found by RuleInfo.Name, which is built from the policy and alert names that
 * InstallFolder2013 writes.
 */
using System.Collections.Generic;
using System.DirectoryServices.AccountManagement;
using System.IO;
using System.Linq;
using WebMon.Upgrade.Common;
using WebMon.Upgrade.ConvertV2013SR1ToV2015;
using Xunit;
using V2013 = WebMon.Upgrade.SettingsContainerV2013SR1;
using V2015 = WebMon.Upgrade.SettingsContainerV2015;

namespace WebMon.Tests.V2013SR1ToV2015
{
    public class RulesTests
    {
        /// <summary>
        /// Loads folder.Root into a new V2013 container and returns the SettingsOptions flags from
        /// that load through loaded. It then runs Converter over the same root into a fresh V2015
        /// container. The old container is returned as well, so a test can check what the loader
        /// kept or left out.
        /// </summary>
        private static V2015.SettingsContainer Convert(InstallFolder2013 folder, out V2013.SettingsContainer oldContainer, out SettingsOptions loaded)
        {
            oldContainer = new V2013.SettingsContainer();
            loaded = oldContainer.LoadFromPath(folder.Root);
            var newContainer = new V2015.SettingsContainer();
            new Converter(folder.Root).Convert(oldContainer, newContainer);
            return newContainer;
        }

        /// <summary>
        /// Single throws when no rule or more than one rule has the name, so a missing or
        /// duplicated rule fails the test here.
        /// </summary>
        private static V2015.Rule Rule(V2015.SettingsContainer container, string name)
        {
            return container.Data.Policies.Single(r => r.RuleInfo.Name == name);
        }

        [Fact]
        public void WarnedCategoriesGetARuleOfTheirOwn()
        {
            using (var folder = new InstallFolder2013())
            {
                // Gambling's action becomes 4. The test expects a separate rule, named after the
                // policy plus " - warn", with FinalAction.Warn and Gambling as its only
                // destination.
                folder.Exec("UPDATE tb_WebFilteringPoliciesCategories SET action = 4 WHERE category = 'Gambling'");
                V2013.SettingsContainer old; SettingsOptions loaded;
                var converted = Convert(folder, out old, out loaded);

                var warn = Rule(converted, "Filtering - warn");
                Assert.Equal(V2015.FinalAction.Warn, warn.Action);
                Assert.Equal("Gambling", Assert.IsType<V2015.WebCategoryFilter>(warn.Destination.Single()).Category.Name);
            }
        }

        /// <summary>
        /// Joins the category names of WebCategoryFilter destinations in sorted order and ignores
        /// other filter kinds, so assertions do not depend on order. For example, Gambling and
        /// Adult Content give "Adult Content,Gambling".
        /// </summary>
        private static string Categories(IEnumerable<V2015.DestinationFilter> destination)
        {
            return string.Join(",", destination.OfType<V2015.WebCategoryFilter>().Select(c => c.Category.Name).OrderBy(n => n));
        }

        [Fact]
        public void CategoriesGoToTheRuleOfTheirActionAndDomainGroupsStaySources()
        {
            using (var folder = new InstallFolder2013())
            {
                const string id = "11111111-0000-0000-0000-000000000001";
                // Adds Adult Content with action 3 beside Gambling's action 2; both are expected
                // in the "Filtering - block" rule.
                folder.Insert("tb_WebFilteringPoliciesCategories", "parent_id, category, action, priority", id, "Adult Content", 3, 1);
                var group = folder.Group + "@corp";
                // Creates the group in the domain context "corp" and renames the policy's group
                // entry to name@corp. The block rule must keep it as a GroupFilter with that full
                // name.
                new GroupPrincipal(new PrincipalContext(ContextType.Domain, "corp")) { SamAccountName = folder.Group }.Save();
                folder.Exec("UPDATE tb_WebFilteringPoliciesUsers SET name = @p0 WHERE item_type = 'group'", group);
                var old = new V2013.SettingsContainer();
                old.LoadFromPath(folder.Root);
                // A remote policy is added after loading. It has three entities that pair Block,
                // Warn and Allow with Gambling, Adult Content and Unavailable by index.
                old.Data.RemoteFilteringPolicies = new List<V2013.RemoteFilteringPolicyData> { new V2013.RemoteFilteringPolicyData
                {
                    Name = "Remote", WebGradeReputation = new V2013.WebGradeReputationData(), EntityPolicyList = new[] { V2013.RemoteFilteringPolicyAction.Block,
                        V2013.RemoteFilteringPolicyAction.Warn, V2013.RemoteFilteringPolicyAction.Allow }.Select((a, i) =>
                        new V2013.RemoteFilteringPolicyEntity { PolicyAction = a, Value = new V2013.Category { Name = new[] { "Gambling", "Adult Content", "Unavailable" }[i] } }).ToList()
                } };
                var converted = new V2015.SettingsContainer();
                new Converter(folder.Root).Convert(old, converted);

                var block = Rule(converted, "Filtering - block");
                Assert.Equal("Adult Content,Gambling", Categories(block.Destination));
                Assert.Contains(block.Source, s => s is V2015.GroupFilter && ((V2015.GroupFilter)s).Name == group);
                // Maps each remote rule whose name starts with "Remote" to its sorted categories.
                // The expected dictionary has exactly two entries, Block with Gambling and Warn
                // with Adult Content, so no other remote rule with that prefix may appear.
                var remote = converted.Data.RemotePolicies.Where(r => r.RuleInfo.Name.StartsWith("Remote")).ToDictionary(r => r.RuleInfo.Name, r => Categories(r.Destination));
                Assert.Equal(new Dictionary<string, string> { { "Remote - Block", "Gambling" }, { "Remote - Warn", "Adult Content" } }, remote);
            }
        }

        [Fact]
        public void ReportFileTypesAndAllUsersHourlyAlertsAreConverted()
        {
            using (var folder = new InstallFolder2013())
            {
                var old = new V2013.SettingsContainer();
                old.LoadFromPath(folder.Root);
                // A null exclude list must not stop conversion, and the include list keeps "html"
                // from InstallFolder2013.
                old.Data.ReportSettings.Single().ReporterDataFilter.Exclude.FileTypeIds = null;
                var alert = old.Data.ActionAlertSettings.Single(a => a.AlertType == V2013.ActionAlertType.BandwithAlertSettings);
                // The bandwidth alert is switched to all users and hourly; the converted rule must
                // keep Hourly as its threshold interval.
                alert.MonitoringType = V2013.AlertMonitoringType.AllUsers;
                alert.TimeIntervalType = V2013.TimeIntervalType.Hourly;
                var converted = new V2015.SettingsContainer();
                new Converter(folder.Root).Convert(old, converted);

                Assert.Equal(new[] { "Html" }, converted.Data.ReportsSettings.Single(r => r.reportId == "TopSites").ReporterDataFilter.Include.FileTypeNames);
                Assert.Equal(V2015.TimeIntervalType.Hourly, Rule(converted, "BandwithAlertSettings alert").Threshold.Interval);
            }
        }

        [Fact]
        public void BandwidthAlertOf1500KilobytesKeepsItsValueAndLeavesAnUnknownCategoryOut()
        {
            using (var folder = new InstallFolder2013())
            {
                var old = new V2013.SettingsContainer();
                old.LoadFromPath(folder.Root);
                var alert = old.Data.ActionAlertSettings.Single(a => a.AlertType == V2013.ActionAlertType.BandwithAlertSettings);
                // After BytesDownloaded is set to 1500, the converted threshold is expected to
                // hold 1500 with KB units. The added unknown category is dropped, leaving only
                // Gambling.
                alert.Bandwidth.BytesDownloaded = 1500;
                alert.Categories.Add("No such category");
                var converted = new V2015.SettingsContainer();
                new Converter(folder.Root).Convert(old, converted);

                var bandwidth = Rule(converted, "BandwithAlertSettings alert");
                Assert.Equal(1500, ((V2015.BandwidthThreshold)bandwidth.Threshold).ThresholdValue);
                Assert.Equal(V2015.BandwithDataUnits.KB, ((V2015.BandwidthThreshold)bandwidth.Threshold).Units);
                Assert.Equal("Gambling", Categories(bandwidth.Destination));
            }
        }

        [Fact]
        public void UnknownDownloadActionCodeLeavesDownloadPoliciesOut()
        {
            using (var folder = new InstallFolder2013())
            {
                // With every content type action set to 1, the loader leaves
                // DownloadPoliciesSettings null. The Downloads rule is then absent, while
                // Messaging still appears among the converted policies.
                folder.Exec("UPDATE tb_DownloadControlPoliciesContentTypes SET action = 1");
                V2013.SettingsContainer old; SettingsOptions loaded;
                var converted = Convert(folder, out old, out loaded);

                Assert.Null(old.Data.DownloadPoliciesSettings);
                Assert.DoesNotContain(converted.Data.Policies, r => r.RuleInfo.Name == "Downloads");
                Assert.Contains(converted.Data.Policies, r => r.RuleInfo.Name == "Messaging");
            }
        }

        [Fact]
        public void OverrideRuleWithTheAnyCategoryKeepsTheFilteringPolicy()
        {
            using (var folder = new InstallFolder2013())
            {
                // Adds a row whose category text joins "any" and Gambling, with action 2 and
                // priority 2; the "Filtering - block" rule must still be produced.
                folder.Insert("tb_WebFilteringPoliciesCategories", "parent_id, category, action, priority", "11111111-0000-0000-0000-000000000001", "any AND Gambling", 2, 2);
                V2013.SettingsContainer old; SettingsOptions loaded;
                var converted = Convert(folder, out old, out loaded);

                Assert.Contains(converted.Data.Policies, r => r.RuleInfo.Name == "Filtering - block");
            }
        }

        /// <summary>
        /// Each case sets a byte limit and a minute limit, with -1 for the unused one, plus a
        /// weekly period. 10 * 1024 * 1024 bytes is expected as 10 MB, 120 minutes as 2 Hours, and
        /// 90 minutes as 90 Minutes. Units and value are read from whichever threshold type the
        /// rule carries.
        /// </summary>
        [Theory]
        [InlineData(10 * 1024 * 1024, -1, "MB", 10)]
        [InlineData(-1, 120, "Hours", 2)]
        [InlineData(-1, 90, "Minutes", 90)]
        public void BrowsingLimitsKeepTheirUnits(long bytes, int minutes, string units, double value)
        {
            using (var folder = new InstallFolder2013())
            {
                folder.Exec("UPDATE tb_BrowsingPolicies SET bw_threshold = @p0, time_threshold = @p1, period = 'week'", bytes, minutes);
                V2013.SettingsContainer old; SettingsOptions loaded;
                var threshold = Rule(Convert(folder, out old, out loaded), "Browsing").Threshold;

                Assert.Equal(V2015.TimeIntervalType.Weekly, threshold.Interval);
                var bandwidth = threshold as V2015.BandwidthThreshold;
                var surfTime = threshold as V2015.SurfTimeThreshold;
                Assert.Equal(units, bandwidth != null ? bandwidth.Units.ToString() : surfTime.Units.ToString());
                Assert.Equal(value, bandwidth != null ? bandwidth.ThresholdValue : surfTime.ThresholdValue);
            }
        }

        [Fact]
        public void PolicyUserMissingFromTheDirectoryGetsNoUserFilter()
        {
            using (var folder = new InstallFolder2013())
            {
                // Adds a user with no local account to the Scanning policy. The existing user
                // still gets a UserFilter; the unknown name gets none.
                folder.Insert("tb_VirusScanningPoliciesUsers", "parent_id, name, item_type", "55555555-0000-0000-0000-000000000005", "nobody-here", "user");
                V2013.SettingsContainer old; SettingsOptions loaded;
                var source = Convert(folder, out old, out loaded).Data.Policies.First(r => r.RuleInfo.Name == "Scanning").Source;

                Assert.Contains(source, s => s is V2015.UserFilter && ((V2015.UserFilter)s).Name == folder.User);
                Assert.DoesNotContain(source, s => s is V2015.UserFilter && ((V2015.UserFilter)s).Name == "nobody-here");
            }
        }

        /// <summary>
        /// Deleting a file must clear only its own flag from the load result, while Policies, read
        /// from the database, stays set.
        /// </summary>
        [Theory]
        [InlineData(@"Interface/App_Data/ProxyConfig.xml", SettingsOptions.ProxySettings)]
        [InlineData(@"Data/Reports.xml", SettingsOptions.ReportSettings)]
        [InlineData(@"Data/DatabaseSettings.xml", SettingsOptions.DatabaseSettings)]
        public void MissingSettingsFileLeavesItsOptionOut(string file, SettingsOptions option)
        {
            using (var folder = new InstallFolder2013())
            {
                File.Delete(Path.Combine(folder.Root, file));
                // No conversion runs here; only the flags returned by LoadFromPath are checked.
                var loaded = new V2013.SettingsContainer().LoadFromPath(folder.Root);

                Assert.False(loaded.HasFlag(option));
                Assert.True(loaded.HasFlag(SettingsOptions.Policies));
            }
        }

        [Fact]
        public void WithoutProxyConfigTheProxyArrayComesFromTheDatabase()
        {
            using (var folder = new InstallFolder2013())
            {
                // With ProxyConfig.xml gone, the Proxy_Array row inserted into Config is expected
                // to fill ProxyArrayIpAddress.
                File.Delete(Path.Combine(folder.Root, "Interface", "App_Data", "ProxyConfig.xml"));
                folder.Insert("Config", "Item, Value", "Proxy_Array", "10.0.0.7");
                var container = new V2013.SettingsContainer();
                container.LoadFromPath(folder.Root);

                Assert.Equal("10.0.0.7", container.Data.ProxyArrayIpAddress);
            }
        }
    }
}
