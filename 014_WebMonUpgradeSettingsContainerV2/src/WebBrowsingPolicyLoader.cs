/*
 * Loads web browsing policies from the SQLite configuration database into WebBrowsingPolicyData
 * objects. The constructor points the shared base loader at the browsing policy tables.
 * GetPolicyData fills the common fields through the base class, then adds excluded sites, limited
 * sites and categories, and a download or time threshold. Each of these is read by its own query
 * keyed on the policy id. Ids are compared with lower() on both sides, so stored ids match
 * whatever their letter case.
 */
namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    using System;
    using System.Collections.Generic;
    using System.Data.SQLite;
    using System.Linq;

    internal class WebBrowsingPolicyLoader : BasePolicyLoader
    {
        private const string typeSite = "Site";
        private const string typeCategory = "Category";
        /// <summary>
        /// The database names the unknown category differently from the category list that
        /// SiteCategoryClassifier consults. SetLimitedEntities therefore translates one name into
        /// the other before the lookup.
        /// </summary>
        private const string UnknownCategoryNameInDb = "unknown";
        private const string UnknownCategoryNameInXML = "Unavailable";

        /// <summary>
        /// Used for both steps of the conversion in SetThresholdFilter: bytes to kilobytes, then
        /// kilobytes to megabytes.
        /// </summary>
        private const int bytesInKb = 1024;
        private const int minsInHour = 60;

        public WebBrowsingPolicyLoader(string webmonPath) 
            : base(webmonPath)
        {
            // These fields are assigned after the base constructor has run. They therefore take
            // effect for later calls on this instance, not during base construction.
            basePolicyTableName = "tb_BrowsingPolicies";
            basePolicyUsersTableName = "tb_BrowsingPoliciesUsers";
            basePolicyNotificationsTableName = "tb_BrowsingPoliciesNotifications";
        }

        public List<WebBrowsingPolicyData> GetAllPolicies()
        {
            var policiesInfo = base.GetPolicies();

            // Each listed policy triggers its own GetPolicyData call, which runs three queries of
            // its own. The result keeps the order returned by GetPolicies.
            return policiesInfo.Select(policy => GetPolicyData(policy.ID)).ToList();
        }

        public WebBrowsingPolicyData GetPolicyData(Guid id)
        {
            WebBrowsingPolicyData policyData = new WebBrowsingPolicyData();

            // Must run first, so that policyData.ID is filled before the three setters below bind
            // it as @id.
            GetBasePolicyData(policyData, id);

            SetExcludedSites(policyData);
            SetLimitedEntities(policyData);
            SetThresholdFilter(policyData);
            
            return policyData;
        }

        private void SetThresholdFilter(WebBrowsingPolicyData policyData)
        {
            string queryFormat = @"SELECT bw_threshold, time_threshold, period
                    FROM tb_BrowsingPolicies
                    WHERE lower(id) = lower(@id)";

            // Only the first matching row is used, and when no row matches, no filter is set. A
            // period string other than day, week or month makes the converter throw.
            var thresohold = sqlHelper.ReadData(
                (dataReader) => {
                    return new ThresholdFilter()
                    {
                        BandwidthThreshold = Convert.ToInt64(dataReader["bw_threshold"]),
                        TimeThreshold = Convert.ToInt32(dataReader["time_threshold"]),
                        Period = ConversionMethods.ToBrowsingPolicyTimePeriod(dataReader["period"].ToString())
                    };
                },
                queryFormat,
                new SQLiteParameter("@id", policyData.ID.ToString())).FirstOrDefault();

            if (thresohold != null)
            {
                // A value of -1 marks an unset threshold, and the bandwidth threshold wins: when
                // it is set, the time threshold is ignored. The stored value is divided by 1024
                // into kilobytes, then promoted to megabytes when the kilobyte count is a whole
                // multiple of 1024. For example, 2097152 gives 2048 KB and then 2 MB, while
                // 1536000 gives 1500 KB and stays in KB.
                if (thresohold.BandwidthThreshold != -1)
                {
                    policyData.DownloadingFilter = new BrowsingPolicyDownloadData();
                    policyData.DownloadingFilter.Value = thresohold.BandwidthThreshold / WebBrowsingPolicyLoader.bytesInKb;
                    policyData.DownloadingFilter.Units = BrowsingPolicyDataUnits.KB;
                    policyData.DownloadingFilter.Period = thresohold.Period;

                    if (policyData.DownloadingFilter.Value % WebBrowsingPolicyLoader.bytesInKb == 0)
                    {
                        policyData.DownloadingFilter.Units = BrowsingPolicyDataUnits.MB;
                        policyData.DownloadingFilter.Value = policyData.DownloadingFilter.Value / WebBrowsingPolicyLoader.bytesInKb;
                    }
                }
                else if (thresohold.TimeThreshold != -1)
                {
                    // The time threshold stays in minutes unless it divides evenly by 60. For
                    // example, 120 becomes 2 hours, while 90 stays 90 minutes.
                    policyData.BrowsingFilter = new BrowsingPolicyFilterData();
                    policyData.BrowsingFilter.Value = thresohold.TimeThreshold;
                    policyData.BrowsingFilter.Units = BrowsingPolicyTimeUnits.Minutes;
                    policyData.BrowsingFilter.Period = thresohold.Period;

                    if (policyData.BrowsingFilter.Value % WebBrowsingPolicyLoader.minsInHour == 0)
                    {
                        policyData.BrowsingFilter.Units = BrowsingPolicyTimeUnits.Hours;
                        policyData.BrowsingFilter.Value = policyData.BrowsingFilter.Value / WebBrowsingPolicyLoader.minsInHour;
                    }
                }
            }
        }

        private void SetLimitedEntities(WebBrowsingPolicyData policyData)
        {
            string queryFormat = @"SELECT cat_url as name, type 
                FROM tb_BrowsingPoliciesCategories
                WHERE lower(parent_id) = lower(@id)";

            List<string> sites = new List<string>();
            List<Category> categories = new List<Category>();
            // Created on each call and used to turn stored category names into full Category
            // objects.
            SiteCategoryClassifier siteCategoryClassifier = new SiteCategoryClassifier(webmonPath);
            var limitedEntities = sqlHelper.ReadData(
                (dataReader) =>
                {
                    // A type value other than site or category, in any letter case, throws
                    // ArgumentOutOfRangeException and aborts the whole load.
                    return new LimitedEntity()
                    {
                        Type = ConversionMethods.ToLimitedEntityType(dataReader["type"].ToString()), 
                        Name = dataReader["name"].ToString()
                    };
                },
                queryFormat,
                new SQLiteParameter("@id", policyData.ID.ToString()));

            foreach (var limitedEntity in limitedEntities)
            {
                if (limitedEntity.Type == LimitedEntityType.Site)
                {
                    sites.Add(limitedEntity.Name);

                    continue;
                }

                if (limitedEntity.Type == LimitedEntityType.Category)
                {
                    var categoryName = limitedEntity.Name;

                    if (categoryName.Equals(UnknownCategoryNameInDb, StringComparison.InvariantCultureIgnoreCase))
                    {
                        categoryName = UnknownCategoryNameInXML;
                    }

                    // A name the classifier does not know is dropped, unless it is "any".
                    var category = siteCategoryClassifier.GetCategoryByName(categoryName);
                    if (category != null)
                    {
                        // Copies the classifier's category with a fresh CategoryType whose
                        // Categories list is left null.
                        categories.Add(
                            new Category()
                            {
                                ID = category.ID,
                                Name = category.Name,
                                Type = new CategoryType() 
                                { 
                                    ID = category.Type.ID, 
                                    Name = category.Type.Name, 
                                    Categories = null 
                                },
                                BcValue = category.BcValue
                            });
                    }

                    // This check is case-sensitive. Only the lowercase name "any" gets a name-only
                    // placeholder entry, which is added on top of any classifier match.
                    if (categoryName == "any")
                    {
                        categories.Add(new Category()
                        {
                            Name = "any"
                        });
                    }
                }
            }
            
            // Both lists are assigned even when empty, so callers get empty lists rather than
            // null.
            policyData.LimitedCategories = categories;
            policyData.LimitedSites = sites;
        }

        private void SetExcludedSites(WebBrowsingPolicyData policyData)
        {
            string queryFormat = @"SELECT url as name 
                FROM tb_BrowsingPoliciesExcludedSites
                WHERE lower(parent_id) = lower(@id)";

            var excludedSites = sqlHelper.ReadData(
                (dataReader) =>
                {
                    return dataReader["name"].ToString();
                },
                queryFormat,
                new SQLiteParameter("@id", policyData.ID.ToString()));

            // Becomes an empty list when the policy has no excluded sites.
            policyData.ExcludedWebsites = excludedSites;
        }
    }
}
