/*
 * Builds the single new-format "Whitelist" allow rule from an old whitelist policy. It sets the
 * rule info, then the websites and the users, and adds a log action when logging is enabled.
 */
using System;
using System.Collections.Generic;
using WebMon.Upgrade.Common;

namespace WebMon.Upgrade.ConvertV2013SR1ToV2015
{
    using v2013Sr1 = WebMon.Upgrade.SettingsContainerV2013SR1;
    using v2015 = WebMon.Upgrade.SettingsContainerV2015;
    class WhitelistPolicyBuilder
    {
        private v2013Sr1.WhitelistPolicyData policyData;
        bool isLoggingEnabled;

        public v2015.Rule WhitelistRule { get; private set; }

        public WhitelistPolicyBuilder(bool isLoggingEnabled)
        {
            this.isLoggingEnabled = isLoggingEnabled;
            // The rule is created once and reused: a further AddSourcePolicy call overwrites
            // RuleInfo and takes a new priority number. It keeps any earlier Actions, so another
            // LogAction is added.
            WhitelistRule = new v2015.Rule();
        }

        public void AddSourcePolicy(v2013Sr1.WhitelistPolicyData policyData)
        {
            this.policyData = policyData;
            WhitelistRule.Action = v2015.FinalAction.Allow;

            SetRuleInfo();
            SetWhitelistedSites();
            SetWhitelistedUsers();
            AddLogActionForRule();
        }

        private void SetRuleInfo()
        {
            WhitelistRule.RuleInfo = new v2015.RuleInfo()
            {
                Id = new Guid("71a7c8ad-b911-4704-aebc-fae57b78903a"),
                Name = "Whitelist",
                IsEnabled = true,
                LastModified = DateTime.Now,
                
                Priority = BasePolicyBuilder.Priority++,
                Behavior = v2015.RuleBehavior.AlwaysAllow
            };
            WhitelistRule.Version = Converter.Version2015;
        }

        private void SetWhitelistedSites()
        {
            // With no websites Destination is left unset, not given an empty list; Source in
            // SetWhitelistedUsers behaves the same way.
            if (!policyData.Websites.IsNullOrEmpty())
            {
                WhitelistRule.Destination = new List<v2015.DestinationFilter>();
                WhitelistRule.Destination.AddRange(DataConvertionHelper.ConvertWebsitesFilter(policyData.Websites, false));
            }
        }

        private void AddLogActionForRule()
        {
            if (isLoggingEnabled)
            {
                WhitelistRule.Actions = WhitelistRule.Actions ?? new List<v2015.ExecutableAction>();
                WhitelistRule.Actions.Add(new v2015.LogAction { LogFullUrl = false });
            }
        }

        private void SetWhitelistedUsers()
        {
            if (!policyData.Users.IsNullOrEmpty())
            {
                WhitelistRule.Source = new List<v2015.SourceFilter>();
                WhitelistRule.Source.AddRange(DataConvertionHelper.ConvertUsers(policyData.Users));
            }
        }
    }
}
