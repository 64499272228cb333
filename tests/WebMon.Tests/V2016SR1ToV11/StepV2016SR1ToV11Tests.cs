/*
 * Checks the V2016 SR1 to V11 conversion of filter rules, category filters, reputation ranges and
 * report filters. Each test builds an old container in code, runs it through Converter and asserts
 * on the new container. Converter is given a folder that holds copies of the two category XML
 * files from the test output directory, and the category names asserted below depend on how those
 * files map each old value. The round-trip test also saves the converted container to a folder and
 * to a single container file and reloads both, so each assertion has to hold for all three copies
 * of the data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WebMon.Upgrade.Common;
using WebMon.Upgrade.ConvertV2016SR1ToV11;
using Xunit;
using Old = WebMon.Upgrade.SettingsContainerV2016SR1;
using New = WebMon.Upgrade.SettingsContainerV11;

namespace WebMon.Tests.V2016SR1ToV11
{
    public class StepV2016SR1ToV11Tests
    {
        /// <summary>
        /// Rules named "licence" get this fixed id. The round-trip test expects that rule to keep
        /// its priority of 50 while the other non-default rules are renumbered.
        /// </summary>
        static readonly Guid LicenseException = new Guid("7445A679-C3DD-45FE-8BDF-A5C694AFA139");

        static string NewFolder()
        {
            // The folder name comes from a new Guid, so tests do not share a folder, and its Data
            // subfolder is created up front.
            var path = Path.Combine(Path.GetTempPath(), "v11-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(path, "Data"));
            return path;
        }

        // A destination folder holding the category files shipped with the V11 container.
        static string Destination()
        {
            var path = NewFolder();
            foreach (var name in new[] { "SiteCategoryGroups.xml", "SiteCategoryMapping.xml" })
            {
                // The files are read from the test's base directory, so they have to be present in
                // the build output; File.Copy throws if either one is missing.
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name), Path.Combine(path, name));
            }
            return path;
        }

        static Old.Category Cat(int bcValue)
        {
            // ID and BcValue get the same number. The assertions below expect 1 to become Malware,
            // 3 Adult Content, 4 Gambling and 5 Social Networking, and 998 and 999 to be dropped.
            return new Old.Category { ID = bcValue, BcValue = bcValue, Name = "old" + bcValue };
        }

        static Old.Rule Rule(string name, int priority, Old.RuleBehavior behavior, params Old.DestinationFilter[] destination)
        {
            return new Old.Rule
            {
                RuleInfo = new Old.RuleInfo { Id = name == "licence" ? LicenseException : Guid.NewGuid(), Name = name, Priority = priority, Behavior = behavior },
                Destination = destination.ToList()
            };
        }

        static New.SettingsContainer Convert(Old.SettingsContainer source)
        {
            var target = new New.SettingsContainer();
            // Every conversion makes a new Destination() folder, so each call copies the category
            // files again.
            new Converter(Destination()).Convert(source, target);
            return target;
        }

        /// <summary>
        /// Wraps the filters in one Regular rule at priority 1, converts it and returns that rule's
        /// new destination list; Single throws unless exactly one policy comes out.
        /// </summary>
        static List<New.DestinationFilter> ConvertDestination(params Old.DestinationFilter[] destination)
        {
            var source = new Old.SettingsContainer();
            source.Data.Policies = new List<Old.Rule> { Rule("p", 1, Old.RuleBehavior.Regular, destination) };
            return ((New.Rule)Convert(source).Data.Policies.Single()).Destination;
        }

        static IEnumerable<string> Names(IEnumerable<New.DestinationFilter> filters)
        {
            // Any filter that is not a WebCategoryFilter is cast to MultipleWebCategoriesFilter,
            // so a URL or reputation filter passed here throws InvalidCastException; callers must
            // filter those out first.
            return filters.SelectMany(f => f is New.WebCategoryFilter
                ? new[] { ((New.WebCategoryFilter)f).Category.Name }
                : ((New.MultipleWebCategoriesFilter)f).Categories.Select(c => c.Name));
        }

        [Fact]
        public void FolderConvertsToV11AndV11RoundTrips()
        {
            var source = NewFolder();
            var old = new Old.SettingsContainer();
            old.Data.Policies = new List<Old.Rule>
            {
                Rule("default", 90, Old.RuleBehavior.Default),
                Rule("categories", 7, Old.RuleBehavior.Regular,
                    new Old.WebCategoryFilter { Category = Cat(1) },
                    new Old.MultipleWebCategoriesFilter { Categories = new List<Old.Category> { Cat(3), Cat(5) } }),
                Rule("licence", 50, Old.RuleBehavior.Regular),
                Rule("reputation", 9, Old.RuleBehavior.TemporaryAllow, new Old.ReputationIndexFilter { Start = 25, End = 70 }),
            };
            // Report filters hold category names as strings, and the last assertion expects them
            // to pass through unchanged, while rule filters are remapped.
            var filter = new Old.ReporterBasicDataFilter { WebCategoryIds = new List<string> { "Adult Content", "Malware" } };
            old.Data.ReportsSettings = new List<Old.ReportData>
            {
                new Old.ReportData { reportId = "r1", reportTitle = "Top sites", ReporterDataFilter = new Old.ReporterDataFilter { Include = filter } }
            };
            old.SaveToPath(source, SettingsOptions.AllSettings);

            var loaded = new Old.SettingsContainer();
            // Conversion starts from what the V2016 SR1 container reads back from disk, not from
            // the objects built in memory.
            loaded.LoadFromPath(source);
            var converted = Convert(loaded);
            var folder = NewFolder();
            var file = Path.Combine(folder, "settings.xml");
            converted.SaveToPath(folder, SettingsOptions.AllSettings);
            converted.SaveToContainerFile(file, SettingsOptions.AllSettings);
            var fromFolder = new New.SettingsContainer();
            fromFolder.LoadFromPath(folder);
            var fromFile = new New.SettingsContainer();
            fromFile.LoadFromContainerFile(file);

            foreach (var data in new[] { converted.Data, fromFolder.Data, fromFile.Data })
            {
                var rules = data.Policies.Cast<New.Rule>().ToList();
                // The old priorities were default 90, categories 7, licence 50 and reputation 9.
                // The TemporaryAllow rule is expected first at 1 and the regular rule next at 2,
                // while licence keeps 50 and default keeps 90.
                Assert.Equal(new[] { "reputation", "categories", "licence", "default" }, rules.Select(r => r.RuleInfo.Name));
                Assert.Equal(new[] { 1, 2, 50, 90 }, rules.Select(r => r.RuleInfo.Priority));
                // Cat(1) and then Cat(3) and Cat(5) become these names, in the order of the old
                // filters.
                Assert.Equal(new[] { "Malware", "Adult Content", "Social Networking" }, Names(rules[1].Destination));
                var reputation = (New.ReputationIndexFilter)rules[0].Destination.Single();
                // The old range 25 to 70 widens to 21 to 80: 25 lies in the band that starts at
                // 21, and 70 lies in the band that ends at 80.
                Assert.Equal(21u, reputation.Start);
                Assert.Equal(80u, reputation.End);
                Assert.Equal(new[] { "Adult Content", "Malware" }, data.ReportsSettings.Single().ReporterDataFilter.Include.WebCategoryIds);
            }
            Assert.Equal(SettingsVersion.V11, converted.Version);
        }

        [Fact]
        public void CategoryWithoutMappingIsDropped()
        {
            var filters = ConvertDestination(
                new Old.WebCategoryFilter { Category = Cat(999) },
                new Old.MultipleWebCategoriesFilter { Categories = new List<Old.Category> { Cat(998), Cat(4) } });

            // Cat(999) and Cat(998) have no mapping and vanish. The multiple filter, left with
            // only Cat(4), becomes a single WebCategoryFilter for Gambling.
            Assert.Equal(new[] { "Gambling" }, Names(filters));
            Assert.IsType<New.WebCategoryFilter>(filters.Single());
        }

        [Fact]
        public void CategoriesAlreadyIncludedAreRemoved()
        {
            var filters = ConvertDestination(
                new Old.WebCategoryFilter { Category = Cat(3) },
                new Old.WebCategoryFilter { Category = Cat(3) },
                new Old.MultipleWebCategoriesFilter { Categories = new List<Old.Category> { Cat(1), Cat(3) } },
                new Old.MultipleWebCategoriesFilter { Categories = new List<Old.Category> { Cat(1), Cat(4) } },
                new Old.UrlDestinationFilter { Name = "example.com" });

            // The repeated Cat(3) and the second Cat(1) collapse to one entry each, kept in order
            // of first appearance. URL filters are excluded because Names would fail to cast them.
            Assert.Equal(new[] { "Adult Content", "Malware", "Gambling" }, Names(filters.Where(f => !(f is New.UrlDestinationFilter))));
            Assert.Equal("example.com", filters.OfType<New.UrlDestinationFilter>().Single().Name);
        }

        /// <summary>
        /// The cases imply bands of 0 to 20, 21 to 60, 61 to 80 and 81 to 100. For example, 20 to
        /// 21 straddles the first two bands and becomes 0 to 60, and a range wholly above 100 falls
        /// back to 0 to 100.
        /// </summary>
        [Theory]
        [InlineData(0u, 5u, 0u, 20u)]
        [InlineData(20u, 21u, 0u, 60u)]
        [InlineData(61u, 100u, 61u, 100u)]
        [InlineData(101u, 150u, 0u, 100u)]
        public void ReputationRangeWidensToItsBands(uint start, uint end, uint newStart, uint newEnd)
        {
            var filter = (New.ReputationIndexFilter)ConvertDestination(new Old.ReputationIndexFilter { Start = start, End = end }).Single();

            Assert.Equal(newStart, filter.Start);
            Assert.Equal(newEnd, filter.End);
        }
    }
}
