/*
 * Turns old-format streaming-media policies into one new-format blocking rule per policy. The rule
 * is built on top of BasePolicyBuilder. For each Block entry, AddSourcePolicy collects the apps,
 * app category and web category that DataConvertionHelper maps from the entry Id. AddDerivedRule
 * then turns those collections into a rule. It creates the rule through the base class's
 * AddBasePolicy and fills Destination in a fixed order: apps, app categories, web categories,
 * included websites, excluded websites. The policy is kept in a field, so every helper works on
 * the policy passed in last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WebMon.Upgrade.Common;

namespace WebMon.Upgrade.ConvertV2013SR1ToV2015
{
    using v2013Sr1 = WebMon.Upgrade.SettingsContainerV2013SR1;
    using v2015 = WebMon.Upgrade.SettingsContainerV2015;
    public class SMPoliciesBuilder : BasePolicyBuilder
    {
        protected v2013Sr1.StreamingMediaPolicyData policyData;
        string webmonPath;
        v2013Sr1.SiteCategoryClassifier categoryClassifier;

        public SMPoliciesBuilder(bool isLoggingEnabled, string webmonPath) : base(isLoggingEnabled)
        {
            this.webmonPath = webmonPath;
            categoryClassifier = new v2013Sr1.SiteCategoryClassifier(webmonPath);
        }

        /// <summary>
        /// Entries whose action is not Block add nothing; category results are de-duplicated
        /// through the AddBlocked* helpers, while apps are appended as returned.
        /// </summary>
        public virtual void AddSourcePolicy(v2013Sr1.StreamingMediaPolicyData policyData)
        {
            this.policyData = policyData;
            List<v2015.ApplicationFilter> blockedApps = new List<v2015.ApplicationFilter>();
            List<v2015.ApplicationCategoryFilter> blockedCategories = new List<v2015.ApplicationCategoryFilter>();
            List<v2015.WebCategoryFilter> blockedWebCategories = new List<v2015.WebCategoryFilter>();
            foreach (v2013Sr1.StreamingMediaPolicyEntity entity in policyData.EntityPolicyList)
            {
                if (entity.PolicyAction == v2013Sr1.PolicyAction.Block)
                {
                    blockedApps.AddRange(DataConvertionHelper.ConvertToApps(entity.Id, webmonPath));
                    AddBlockedCategory(blockedCategories, DataConvertionHelper.ConvertToAppCategory(entity.Id));
                    AddBlockedWebCategory(blockedWebCategories, DataConvertionHelper.ConvertToWebCategory(entity.Id));
                }
            }

            AddDerivedRule(blockedApps, blockedCategories, blockedWebCategories);
        }

        protected void AddDerivedRule(List<v2015.ApplicationFilter> blockedApps, 
            List<v2015.ApplicationCategoryFilter> blockedCategories,
            List<v2015.WebCategoryFilter> blockedWebCategories)
        {
            // Web categories alone do not produce a rule; at least one app or app category is
            // required, otherwise the collected web categories are discarded.
            if (blockedApps.Any() || blockedCategories.Any())
            {
                v2015.Rule rule = AddBasePolicy(policyData);
                rule.Action = v2015.FinalAction.Block;
                rule.Destination = new List<v2015.DestinationFilter>();
                // Schedule is converted from the same stored policy, so AddSourcePolicy must set
                // policyData before calling this.
                rule.Schedules = DataConvertionHelper.ConvertSchedule(policyData.Schedule);

                SetBlockedApps(blockedApps, rule);
                SetBlockedAppCategories(blockedCategories, rule);
                SetBlockedWebCategories(blockedWebCategories, rule);

                SetIncludedWebsites(rule);
                SetExcludedWebsites(rule);
            }
        }

        private void SetBlockedApps(List<v2015.ApplicationFilter> blockedApps, v2015.Rule rule)
        {
            if (blockedApps.Any())
            {
                rule.Destination.AddRange(blockedApps);
            }
        }

        private void SetBlockedAppCategories(List<v2015.ApplicationCategoryFilter> blockedCategories, v2015.Rule rule)
        {
            if (blockedCategories.Any())
            {
                rule.Destination.AddRange(blockedCategories);
            }
        }

        private void SetBlockedWebCategories(List<v2015.WebCategoryFilter> blockedCategories, v2015.Rule rule)
        {
            if (blockedCategories.Any())
            {
                rule.Destination.AddRange(blockedCategories);
            }
        }

        private void SetExcludedWebsites(v2015.Rule rule)
        {
            // Unlike the remote builder, an empty list is skipped here too, not only null.
            if (!policyData.ExcludedWebsites.IsNullOrEmpty())
            {
                rule.Destination.AddRange(DataConvertionHelper.ConvertWebsitesFilter(policyData.ExcludedWebsites, true));
            }
        }

        private void SetIncludedWebsites(v2015.Rule rule)
        {
            if (!policyData.IncludedWebsites.IsNullOrEmpty())
            {
                rule.Destination.AddRange(DataConvertionHelper.ConvertWebsitesFilter(policyData.IncludedWebsites, false));
            }
        }

        /// <summary>
        /// Null results are ignored, and names are compared ignoring case: if "Video" is already
        /// listed, a later "video" or "Video" is skipped, so the first one wins.
        /// </summary>
        protected void AddBlockedCategory(List<v2015.ApplicationCategoryFilter> blockedCategories, v2015.ApplicationCategoryFilter category)
        {
            if (category != null)
            {
                if (blockedCategories.Find(cat => string.Compare(cat.Name, category.Name, StringComparison.InvariantCultureIgnoreCase) == 0) == null)
                {
                    blockedCategories.Add(category);
                }
            }
        }

        /// <summary>
        /// Compares by the wrapped Category's Name, so both the listed filters and the new one need
        /// a non-null Category.
        /// </summary>
        protected void AddBlockedWebCategory(List<v2015.WebCategoryFilter> blockedCategories, v2015.WebCategoryFilter category)
        {
            if (category != null)
            {
                if (blockedCategories.Find(cat => string.Compare(cat.Category.Name, category.Category.Name, StringComparison.InvariantCultureIgnoreCase) == 0) == null)
                {
                    blockedCategories.Add(category);
                }
            }
        }
    }
}
