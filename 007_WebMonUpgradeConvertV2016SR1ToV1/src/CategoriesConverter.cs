/*
 * Rewrites web category references from the older settings into the categories known to the
 * mapping and classifier loaded from a destination path. Initialize must run first, because every
 * conversion reads the two static fields it sets. Report filters go through the string overload
 * and end up holding category names. Destination filters go through ToCategory, then
 * ToNetStarCategory, then the Category overload, which can split one source category into several.
 * RemoveDuplicates is a separate public pass that drops repeated BcValues across a whole filter
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WebMon.Upgrade.Common;
using WebMon.Upgrade.SettingsContainerV11;
using CategorySourceV11 = WebMon.Upgrade.SettingsContainerV11.Category;
using CategoryType = WebMon.Upgrade.SettingsContainerV11.CategoryType;
using CategoryTypeSourceV11 = WebMon.Upgrade.SettingsContainerV11.CategoryType;
using CategoryTypeSourceV2016SR1 = WebMon.Upgrade.SettingsContainerV2016SR1.CategoryType;
using CategorySourceV2016SR1 = WebMon.Upgrade.SettingsContainerV2016SR1.Category;

namespace WebMon.Upgrade.ConvertV2016SR1ToV11
{
    static class CategoriesConverter
    {                
        /// <summary>
        /// Shared by every caller in the process and indexed both by string id and by BcValue; the
        /// code treats a null result as no mapping.
        /// </summary>
        private static SiteCategoryMapping categoriesMapping;
        /// <summary>
        /// Resolves a target id to its category; a null result means the id is unknown, and that id
        /// is skipped.
        /// </summary>
        private static SiteCategoryClassifier categoriesClassifier;

        /// <summary>
        /// Rewrites the Include and Exclude id lists of a report filter in place; a null report, a
        /// null filter or a missing side is left untouched.
        /// </summary>
        internal static void ConvertCategories(ReportData report)
        {
            if (report == null || report.ReporterDataFilter == null)
            {
                return;
            }

            if (report.ReporterDataFilter.Exclude != null)
            {
                report.ReporterDataFilter.Exclude.WebCategoryIds = ConvertCategories(report.ReporterDataFilter.Exclude.WebCategoryIds);
            }

            if (report.ReporterDataFilter.Include != null)
            {
                report.ReporterDataFilter.Include.WebCategoryIds = ConvertCategories(report.ReporterDataFilter.Include.WebCategoryIds);
            }
        }


        /// <summary>
        /// Converts a list of categories to another categories list using the conversion file
        /// </summary>
        /// <param name="categoryList">BCWs that needs to be converted</param>
        /// <returns>List of converted categories</returns>
        private static IList<string> ConvertCategories(IList<string> categoryList)
        {
            // Null and empty lists are returned as the same instance, not as a new list.
            if ((categoryList == null) || (categoryList.Count == 0))
            {
                return categoryList;
            }

            List<string> categoryIds = new List<string>();
            CategoryMapping mapping;
            CategorySourceV11 category;
            foreach (var categoryId in categoryList)
            {
                mapping = categoriesMapping[categoryId];
                if (mapping == null)
                {
                    // ignore null categories
                    continue;
                }

                // One source id may map to several target ids, so the result can be longer than
                // the input, and no duplicates are removed here.
                foreach (var netStarId in mapping.NetStarIds)
                {
                    category = categoriesClassifier.GetCategoryById(netStarId);
                    if (category != null)
                    {
                        // The name, not the id, is stored, so after conversion the lists hold
                        // category names; an id mapping to two known targets adds two names.
                        categoryIds.Add(category.Name);
                    }
                }
            }

            return categoryIds;
        }

        /// <summary>
        /// A null source filter yields null, not an empty list.
        /// </summary>
        public static List<DestinationFilter> ConvertCategoryDestinationFilters(WebMon.Upgrade.SettingsContainerV2016SR1.DestinationFilter categoryFilter)
        {
            if (categoryFilter == null)
            {
                return null;
            }
            return ToCategoryDestinationFilter(categoryFilter);
        }

        /// <summary>
        /// A single-category filter can become several single filters, while a multiple filter
        /// always yields exactly one entry; any other filter type yields an empty list and is
        /// dropped.
        /// </summary>
        private static List<DestinationFilter> ToCategoryDestinationFilter(WebMon.Upgrade.SettingsContainerV2016SR1.DestinationFilter sourceFilter)
        {
            var netstarDestinationFilters = new List<DestinationFilter>();
            if (sourceFilter is WebMon.Upgrade.SettingsContainerV2016SR1.WebCategoryFilter)
            {
                var webCategoryFilter = sourceFilter as WebMon.Upgrade.SettingsContainerV2016SR1.WebCategoryFilter;
                netstarDestinationFilters.AddRange(ToNetStarCategory(new WebCategoryFilter()
                {
                   Category = ToCategory(webCategoryFilter.Category),
                }));
            }

            if (sourceFilter is WebMon.Upgrade.SettingsContainerV2016SR1.MultipleWebCategoriesFilter)
            {
                var multipleCategoriesFilter = sourceFilter as WebMon.Upgrade.SettingsContainerV2016SR1.MultipleWebCategoriesFilter;
                // A null Categories list stays null, so that filter passes through unconverted.
                netstarDestinationFilters.Add(ToNetStarCategory(new MultipleWebCategoriesFilter
                {
                    Categories = multipleCategoriesFilter.Categories == null
                    ? null
                    : multipleCategoriesFilter.Categories.Select(categ => ToCategory(categ)).ToList(),                   
                }));
            }

            return netstarDestinationFilters;
        }

        /// <summary>
        /// Keeps the first occurrence of each BcValue across all category filters in list order and
        /// passes other filter types through; for example [single 5, multiple {5,7}, single 7]
        /// becomes [single 5, multiple {7}].
        /// </summary>
        public static List<DestinationFilter> RemoveDuplicates(List<DestinationFilter> destinationFilters)
        {
            if ((destinationFilters == null) || (destinationFilters.Count == 0))
            {
                return destinationFilters;
            }

            var includedBcValues = new HashSet<int>();
            var newDestinationFilters = new List<DestinationFilter>();
            foreach (var destinationFilter in destinationFilters)
            {
                // if not a category, then we add it
                if (!(destinationFilter is WebCategoryFilter) &&
                    !(destinationFilter is MultipleWebCategoriesFilter))
                {
                    newDestinationFilters.Add(destinationFilter);
                    continue;
                }

                // handle web category filter
                if (destinationFilter is WebCategoryFilter)
                {
                    var webCategory = destinationFilter as WebCategoryFilter;
                    if (webCategory.Category == null)
                    {
                        // nothing to do, we just skip this one
                        continue;
                    }

                    if (!includedBcValues.Contains(webCategory.Category.BcValue))
                    {
                        // just add it                                                            
                        newDestinationFilters.Add(destinationFilter);
                        includedBcValues.Add(webCategory.Category.BcValue);
                    }
                }
                else
                {
                    // handle filter with multiple categories
                    var multipleCategories = destinationFilter as MultipleWebCategoriesFilter;
                    // A multiple filter with a null Categories list is dropped, as is one whose
                    // categories were all seen before.
                    if (multipleCategories.Categories != null)
                    {
                        var categories = new List<Category>();
                        foreach (var category in multipleCategories.Categories)
                        {
                            if (includedBcValues.Contains(category.BcValue))
                            {
                                // already added - skip it
                                continue;
                            }

                            includedBcValues.Add(category.BcValue);
                            categories.Add(category);
                        }

                        if (categories.Count != 0)
                        {
                            // The original filter object is changed in place, so the caller's list
                            // element also loses its duplicates.
                            multipleCategories.Categories = categories;
                            newDestinationFilters.Add(multipleCategories);
                        }
                    }
                }
            }

            return newDestinationFilters;
        }

        /// <summary>
        /// A null filter or a null category is wrapped as is, so the result may hold that same
        /// object; otherwise each converted category becomes its own single filter, and a category
        /// with no usable mapping makes the filter vanish.
        /// </summary>
        private static IEnumerable<DestinationFilter> ToNetStarCategory(WebCategoryFilter webCategoryFilter)
        {
            if ((webCategoryFilter == null) || (webCategoryFilter.Category == null))
            {
                return new WebCategoryFilter[] {webCategoryFilter};
            }

            List<Category> netStarCategories = ConvertCategories(new Category[] { webCategoryFilter.Category });
            return netStarCategories.Select(convertedCategory => new WebCategoryFilter
            {
                Category = convertedCategory
            }).Cast<DestinationFilter>().ToList();
        }

        private static DestinationFilter ToNetStarCategory(MultipleWebCategoriesFilter multipleWebCategoriesFilter)
        {
            if ((multipleWebCategoriesFilter == null) || (multipleWebCategoriesFilter.Categories == null))
            {
                return multipleWebCategoriesFilter;
            }

            List<Category> netstarCategories = ConvertCategories(multipleWebCategoriesFilter.Categories);
            // Zero or one result collapses to a single filter; with zero results its Category is
            // null, which RemoveDuplicates drops.
            if (netstarCategories.Count <= 1)
            {
                return new WebCategoryFilter { Category = netstarCategories.FirstOrDefault() };
            }

            // we have more then one category, need to use multiple categories filter
            multipleWebCategoriesFilter.Categories = netstarCategories;
            // The incoming object is reused with its list replaced.
            return multipleWebCategoriesFilter;
        }

        /// <summary>
        /// Maps each category by BcValue to its target ids. The first target id rewrites the source
        /// object itself (BcValue and Name), and each further id adds a new category copying ID and
        /// Type; for example BcValue 12 mapped to [40, 41] turns that object into BcValue 40 and
        /// adds a copy with BcValue 41.
        /// </summary>
        private static List<Category> ConvertCategories(IEnumerable<Category> categoriesToConvert)
        {
            var netstarCategories = new List<Category>();
            foreach (var categorySourceV11 in categoriesToConvert)
            {
                var mapping = categoriesMapping[categorySourceV11.BcValue];
                if ((mapping == null) || (mapping.NetStarIds == null) ||
                    (!mapping.NetStarIds.Any()))
                {                
                    continue;
                }

                var ids = mapping.NetStarIds.ToList();
                for (int i = 0; i < ids.Count; i++)
                {
                    // Deduplicates across the whole input, so two sources that map to the same id
                    // produce one category.
                    if (netstarCategories.Any(x => (x.BcValue == ids[i])))
                    {
                        continue;
                    }

                    var categorySource = categoriesClassifier.GetCategoryById(ids[i]);
                    if (categorySource == null)
                    {
                        continue;
                    }
                    // If the first id was skipped as a duplicate or as unknown, the source object
                    // is not added and only copies appear.
                    if (i == 0)
                    {                                                                       
                        categorySourceV11.BcValue = ids[i];
                        categorySourceV11.Name = categorySource.Name;
                        netstarCategories.Add(categorySourceV11);
                    }
                    else
                    {
                        netstarCategories.Add(new CategorySourceV11
                        {
                            BcValue = ids[i],
                            ID = categorySourceV11.ID,
                            Name = categorySource.Name,
                            Type = categorySourceV11.Type
                        });
                    }
                }
            }

            return netstarCategories;
        }

        /// <summary>
        /// Copies field by field into a new object and converts Type through ToCategoryType.
        /// </summary>
        public static CategorySourceV11 ToCategory(CategorySourceV2016SR1 source)
        {            
            if (source == null)
            {
                return null;
            }
            return new CategorySourceV11
            {
                ID = source.ID,
                BcValue = source.BcValue,
                Name = source.Name,
                Type = ToCategoryType(source.Type),
            };
        }

        internal static CategoryType ToCategoryType(CategoryTypeSourceV2016SR1 source)
        {
            if (source == null)
            {
                return null;
            }
            return new CategoryTypeSourceV11
            {
                ID = source.ID,
                Name = source.Name,
            };
        }

        /// <summary>
        /// Calling this again replaces the static state for every later call, including calls made
        /// through other Converter instances.
        /// </summary>
        public static void Initialize(string destinationPath)
        {
            categoriesMapping = new SiteCategoryMapping(destinationPath);
            categoriesClassifier = new SiteCategoryClassifier(destinationPath);
        }
    }
}
