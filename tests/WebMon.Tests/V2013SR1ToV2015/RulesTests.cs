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
        private static V2015.SettingsContainer Convert(InstallFolder2013 folder, out V2013.SettingsContainer oldContainer, out SettingsOptions loaded)
        {
            oldContainer = new V2013.SettingsContainer();
            loaded = oldContainer.LoadFromPath(folder.Root);
            var newContainer = new V2015.SettingsContainer();
            new Converter(folder.Root).Convert(oldContainer, newContainer);
            return newContainer;
        }

        private static V2015.Rule Rule(V2015.SettingsContainer container, string name)
        {
            return container.Data.Policies.Single(r => r.RuleInfo.Name == name);
        }

        [Fact]
        public void WarnedCategoriesGetARuleOfTheirOwn()
        {
            using (var folder = new InstallFolder2013())
            {
                folder.Exec("UPDATE tb_WebFilteringPoliciesCategories SET action = 4 WHERE category = 'Gambling'");
                V2013.SettingsContainer old; SettingsOptions loaded;
                var converted = Convert(folder, out old, out loaded);

                var warn = Rule(converted, "Filtering - warn");
                Assert.Equal(V2015.FinalAction.Warn, warn.Action);
                Assert.Equal("Gambling", Assert.IsType<V2015.WebCategoryFilter>(warn.Destination.Single()).Category.Name);
            }
        }

        [Fact]
        public void UnknownDownloadActionCodeLeavesDownloadPoliciesOut()
        {
            using (var folder = new InstallFolder2013())
            {
                folder.Exec("UPDATE tb_DownloadControlPoliciesContentTypes SET action = 1");
                V2013.SettingsContainer old; SettingsOptions loaded;
                var converted = Convert(folder, out old, out loaded);

                Assert.Null(old.Data.DownloadPoliciesSettings);
                Assert.DoesNotContain(converted.Data.Policies, r => r.RuleInfo.Name == "Downloads");
                Assert.Contains(converted.Data.Policies, r => r.RuleInfo.Name == "Messaging");
            }
        }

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
                folder.Insert("tb_VirusScanningPoliciesUsers", "parent_id, name, item_type", "55555555-0000-0000-0000-000000000005", "nobody-here", "user");
                V2013.SettingsContainer old; SettingsOptions loaded;
                var source = Convert(folder, out old, out loaded).Data.Policies.First(r => r.RuleInfo.Name == "Scanning").Source;

                Assert.Contains(source, s => s is V2015.UserFilter && ((V2015.UserFilter)s).Name == folder.User);
                Assert.DoesNotContain(source, s => s is V2015.UserFilter && ((V2015.UserFilter)s).Name == "nobody-here");
            }
        }

        [Theory]
        [InlineData(@"Interface/App_Data/ProxyConfig.xml", SettingsOptions.ProxySettings)]
        [InlineData(@"Data/Reports.xml", SettingsOptions.ReportSettings)]
        [InlineData(@"Data/DatabaseSettings.xml", SettingsOptions.DatabaseSettings)]
        public void MissingSettingsFileLeavesItsOptionOut(string file, SettingsOptions option)
        {
            using (var folder = new InstallFolder2013())
            {
                File.Delete(Path.Combine(folder.Root, file));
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
                File.Delete(Path.Combine(folder.Root, "Interface", "App_Data", "ProxyConfig.xml"));
                folder.Insert("Config", "Item, Value", "Proxy_Array", "10.0.0.7");
                var container = new V2013.SettingsContainer();
                container.LoadFromPath(folder.Root);

                Assert.Equal("10.0.0.7", container.Data.ProxyArrayIpAddress);
            }
        }
    }
}
