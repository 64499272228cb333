/*
 * Turns one old-format remote filtering policy at a time into new-format remote rules, and
 * collects them in RemoteRules after a fixed "Default" allow rule that the constructor adds.
 * AddSourcePolicy sorts the policy's entries into block and warn categories. It then calls
 * AddDerivedRule once per non-empty group. AddDerivedRule builds each rule through GetBasicRule
 * and the Set* filter helpers, all of which read the policy stored in the policyData field.
 * Because of that, AddSourcePolicy must set the field before any of them runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WebMon.Upgrade.Common;

namespace WebMon.Upgrade.ConvertV2013SR1ToV2015
{
    using v2013Sr1 = WebMon.Upgrade.SettingsContainerV2013SR1;
    using v2015 = WebMon.Upgrade.SettingsContainerV2015;

    class RemotePoliciesBuilder
    {
        /// <summary>
        /// Static counter, so rule priorities keep rising across every instance of this builder in
        /// the process; it is separate from BasePolicyBuilder.Priority.
        /// </summary>
        static int Priority = 1;
        v2013Sr1.RemoteFilteringPolicyData policyData;

        public List<v2015.RemoteRule> RemoteRules { get; private set; }

        /// <summary>
        /// Every builder starts with the default rule, so RemoteRules is never empty.
        /// </summary>
        public RemotePoliciesBuilder()
        {
            RemoteRules = new List<v2015.RemoteRule>();
            CreateDefaultRule();
        }

        /// <summary>
        /// Conversion starts here.
        /// </summary>
        public void AddSourcePolicy(v2013Sr1.RemoteFilteringPolicyData policyData)
        {
            this.policyData = policyData;
            List<v2015.Category> blockedCategories = new List<v2015.Category>();
            List<v2015.Category> warnCategories = new List<v2015.Category>();

            // Entries with any action other than Block or Warn produce no category and are
            // dropped.
            foreach (v2013Sr1.RemoteFilteringPolicyEntity entity in policyData.EntityPolicyList)
            {
                if (entity.PolicyAction == v2013Sr1.RemoteFilteringPolicyAction.Block)
                {
                    blockedCategories.Add(DataConvertionHelper.ConvertCategory(entity.Value));
                }
                else if (entity.PolicyAction == v2013Sr1.RemoteFilteringPolicyAction.Warn)
                {
                    warnCategories.Add(DataConvertionHelper.ConvertCategory(entity.Value));
                }
            }

            // Block is handled before Warn, so it takes the lower priority number: a first policy
            // with both groups yields "Name - Block" at 1 and "Name - Warn" at 2.
            if (blockedCategories.Any())
            {
                AddDerivedRule(v2015.FinalAction.Block, blockedCategories);
            }
            if (warnCategories.Any())
            {
                AddDerivedRule(v2015.FinalAction.Warn, warnCategories);
            }
            // With no categories at all, a Block rule is still created when reputation blocking is
            // on or included websites exist; null categories are allowed because
            // SetCategoriesFilter checks IsNullOrEmpty.
            if (!blockedCategories.Any() && !warnCategories.Any() && HasReputationOrIncludedWebsites(policyData))
            {
                AddDerivedRule(v2015.FinalAction.Block, null);
            }
        }

        /// <summary>
        /// Destination filters are added in a fixed order: categories, reputation and included
        /// websites (both only for Block), then excluded websites for every action.
        /// </summary>
        private void AddDerivedRule(v2015.FinalAction action, List<v2015.Category> categories)
        {
            v2015.RemoteRule rule = GetBasicRule(action.ToString());
            rule.Action = action;
            rule.Schedules = DataConvertionHelper.ConvertSchedule(policyData.Schedule);
            rule.Destination = new List<v2015.DestinationFilter>();

            SetCategoriesFilter(categories, rule);
            SetReputationFilter(action, rule);
            SetIncludedWebsitesFilter(action, rule);
            SetExcludedWebsitesFilter(rule);
            SetRuleAppliesTo(rule);

            RemoteRules.Add(rule);
        }

        /// <summary>
        /// Has a fixed Id and Priority int.MaxValue, so it sorts after every derived rule; it is
        /// left without Destination or Source.
        /// </summary>
        public void CreateDefaultRule()
        {
            v2015.RemoteRule rule = new v2015.RemoteRule()
            {
                RuleInfo = new v2015.RuleInfo()
                {
                    Id = new Guid("F1D7A4EB-8147-49DA-9581-F24CD059236F"),
                    Behavior = v2015.RuleBehavior.Default,
                    Name = "Default",
                    Description = "This is the basic remote policy for LANDETRO WebMonitor",
                    IsEnabled = true,
                    Priority = int.MaxValue
                },
                Action = v2015.FinalAction.Allow
            };
            RemoteRules.Add(rule);
        }

        /// <summary>
        /// The rule name joins the source policy name and the action, for example "Kids - Block".
        /// Enabled state and description are copied from the source policy.
        /// </summary>
        private v2015.RemoteRule GetBasicRule(string nameExtension)
        {
            const string nameFormat = "{0} - {1}";
            v2015.RemoteRule remoteRule = new v2015.RemoteRule()
            {
                RuleInfo = new v2015.RuleInfo()
                {
                    Id = Guid.NewGuid(),
                    Name = string.Format(nameFormat, policyData.Name, nameExtension),
                    IsEnabled = policyData.IsActive,
                    Description = policyData.Description,
                    LastModified = DateTime.Now,
                    Priority = Priority++
                }
            };
            remoteRule.Version = Converter.Version2015;
            return remoteRule;
        }

        private void SetExcludedWebsitesFilter(v2015.RemoteRule rule)
        {
            if (policyData.ExcludedWebsites != null)
            {
                rule.Destination.AddRange(DataConvertionHelper.ConvertWebsitesFilter(policyData.ExcludedWebsites, true));
            }
        }

        private void SetIncludedWebsitesFilter(v2015.FinalAction action, v2015.RemoteRule rule)
        {
            if (action == v2015.FinalAction.Block && policyData.IncludedWebsites != null)
            {
                rule.Destination.AddRange(DataConvertionHelper.ConvertWebsitesFilter(policyData.IncludedWebsites, false));
            }
        }

        private void SetReputationFilter(v2015.FinalAction action, v2015.RemoteRule rule)
        {
            if (action == v2015.FinalAction.Block)
            {
                rule.Destination.Add(DataConvertionHelper.ConvertReputation(policyData.WebGradeReputation));
            }
        }

        private void SetCategoriesFilter(List<v2015.Category> categories, v2015.RemoteRule rule)
        {
            if (!categories.IsNullOrEmpty())
            {
                foreach (v2015.Category category in categories)
                {
                    rule.Destination.Add(new v2015.WebCategoryFilter { Category = category });
                }
            }
        }

        private void SetRuleAppliesTo(v2015.RemoteRule rule)
        {
            // Source stays unset for the source's default policy or when it has no users, so the
            // rule is not limited to particular users.
            if (policyData.Users != null && !policyData.IsDefault)
            {
                rule.Source = new List<v2015.WindowsIdentityFilter>();
                rule.Source.AddRange(DataConvertionHelper.ConvertRemoteUsers(policyData.Users));
            }
        }

        private bool HasReputationOrIncludedWebsites(v2013Sr1.RemoteFilteringPolicyData policyData)
        {
            return policyData.WebGradeReputation.EnableBlocking || !policyData.IncludedWebsites.IsNullOrEmpty();
        }
    }
}
