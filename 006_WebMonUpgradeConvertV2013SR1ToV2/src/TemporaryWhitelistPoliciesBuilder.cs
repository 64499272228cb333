/*
 * Builds one new-format allow rule per temporary whitelist entry and appends each to
 * TempWhitelistRules. AddSourcePolicy creates a fresh rule in the public TempWhitelistRule field
 * and then runs its Set* steps on it. Those steps add the granted site, then the user, a log
 * action when logging is enabled, and an expiry filter.
 */
using System;
using System.Collections.Generic;
using WebMon.Upgrade.Common;

namespace WebMon.Upgrade.ConvertV2013SR1ToV2015
{
    using v2013Sr1 = WebMon.Upgrade.SettingsContainerV2013SR1;
    using v2015 = WebMon.Upgrade.SettingsContainerV2015;
    class TemporaryWhitelistPoliciesBuilder
    {
        /// <summary>
        /// With URL "example.com" the rule is named "Temporary access for example.com".
        /// </summary>
        private const string PolicyNameFormat = "Temporary access for {0}";

        v2013Sr1.TemporaryWhitelistData policyData;
        bool isLoggingEnabled;

        public List<v2015.Rule> TempWhitelistRules { get; private set; }

        public v2015.Rule TempWhitelistRule;

        public TemporaryWhitelistPoliciesBuilder(bool isLoggingEnabled)
        {
            this.isLoggingEnabled = isLoggingEnabled;
            TempWhitelistRules = new List<v2015.Rule>();
        }

        public void AddSourcePolicy(v2013Sr1.TemporaryWhitelistData policyData)
        {
            this.policyData = policyData;
            TempWhitelistRule = new v2015.Rule();
            // Source is created here because both SetAccessGrantedUser and
            // SetSchedulerExpiryFilter append to it rather than create it.
            TempWhitelistRule.Source = new List<v2015.SourceFilter>();
            TempWhitelistRule.Action = v2015.FinalAction.Allow;

            SetRuleInfo();
            SetWhitelistedSite();
            SetAccessGrantedUser();
            AddLogActionForRule();
            SetSchedulerExpiryFilter();
            TempWhitelistRules.Add(TempWhitelistRule);
        }

        private void SetRuleInfo()
        {
            TempWhitelistRule.RuleInfo = new v2015.RuleInfo()
            {
                Id = Guid.NewGuid(),
                Name = string.Format(PolicyNameFormat, policyData.Data.URL),
                IsEnabled = true,
                LastModified = DateTime.Now,
                Priority = BasePolicyBuilder.Priority++
            };
            TempWhitelistRule.Version = Converter.Version2015;
        }

        private void SetWhitelistedSite()
        {
            TempWhitelistRule.Destination = new List<v2015.DestinationFilter>();
            TempWhitelistRule.Destination.AddRange(DataConvertionHelper.ConvertWebsitesFilter(new List<string> { policyData.Data.URL }, false));
        }

        private void AddLogActionForRule()
        {
            if (isLoggingEnabled)
            {
                TempWhitelistRule.Actions = TempWhitelistRule.Actions ?? new List<v2015.ExecutableAction>();
                TempWhitelistRule.Actions.Add(new v2015.LogAction { LogFullUrl = false });
            }
        }

        private void SetAccessGrantedUser()
        {
            TempWhitelistRule.Source.AddRange(DataConvertionHelper.ConvertUsers(new List<v2013Sr1.UserEntity> { policyData.User }));
        }

        private void SetSchedulerExpiryFilter()
        {
            // The entry's end time becomes a source filter, so the rule's source holds the user
            // followed by the expiry.
            TempWhitelistRule.Source.Add(new v2015.SchedulerExpiryFilter { ExpireDateTime = policyData.Data.EndTime });
        }
    }
}
