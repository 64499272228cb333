/*
 * Converts the old blacklist policy into a single Block rule with a fixed Id. Listed websites
 * become destination filters, listed users become source filters, and a log action is added when
 * logging is enabled. AddSourcePolicy stores the data first because every later step reads it; the
 * finished rule is read back through BlacklistRule.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WebMon.Upgrade.SettingsContainerV2013SR1;
using WebMon.Upgrade.SettingsContainerV2015;

namespace WebMon.Upgrade.ConvertV2013SR1ToV2015
{
    class BlacklistPolicyBuilder 
    {
        private bool isLoggingEnabled;
        private BlacklistPolicyData policyData;

        public Rule BlacklistRule { get; private set; }

        public BlacklistPolicyBuilder(bool isLoggingEnabled)
        {
            this.isLoggingEnabled = isLoggingEnabled;

            this.BlacklistRule = new Rule();
        }

        public void AddSourcePolicy(BlacklistPolicyData policyData)
        {
            this.policyData = policyData;

            BlacklistRule.Action = FinalAction.Block;

            SetRuleInfo();

            SetAlwaysBlockedSites();

            SetBlacklistedUsers();

            AddLogActionForRule();
        }

        private void SetRuleInfo()
        {
            // The fixed Guid gives the blacklist rule the same Id on every conversion. The rule is
            // enabled only when it has at least one website or user, and it takes the next shared
            // priority.
            BlacklistRule.RuleInfo = new RuleInfo
            {
                Id = new Guid("a1b82b0a-cb99-46be-b7da-95b0170c4ad8"),
                Name = "Blacklist",
                IsEnabled = HasAnyFilters(),
                LastModified = DateTime.Now,
                Priority = BasePolicyBuilder.Priority++,
                Behavior = RuleBehavior.AlwaysBlock,
            };

            this.BlacklistRule.Version = Converter.Version2015;
        }

        /// <summary>
        /// Null and empty lists both count as having no filter.
        /// </summary>
        private bool HasAnyFilters()
        {
            if ((policyData.Websites != null && policyData.Websites.Any())
                || (policyData.Users != null && policyData.Users.Any()))
            {
                return true;
            }

            return false;
        }

        private void SetAlwaysBlockedSites()
        {
            // Without websites, Destination stays unset.
            if (policyData.Websites != null && policyData.Websites.Any())
            {
                BlacklistRule.Destination = new List<DestinationFilter>();

                BlacklistRule.Destination.AddRange(
                    DataConvertionHelper.ConvertWebsitesFilter(policyData.Websites, isExcluded: false));
            }
        }

        private void AddLogActionForRule()
        {
            if (isLoggingEnabled)
            {
                // The ?? reuses an existing Actions list, so each call appends another LogAction.
                BlacklistRule.Actions = BlacklistRule.Actions ?? new List<ExecutableAction>();

                BlacklistRule.Actions.Add(new LogAction { LogFullUrl = false });
            }
        }

        private void SetBlacklistedUsers()
        {
            // Without users, Source stays unset.
            if (policyData.Users != null && policyData.Users.Any())
            {
                BlacklistRule.Source = new List<SourceFilter>();

                BlacklistRule.Source.AddRange(DataConvertionHelper.ConvertUsers(policyData.Users));
            }
        }
    }
}
