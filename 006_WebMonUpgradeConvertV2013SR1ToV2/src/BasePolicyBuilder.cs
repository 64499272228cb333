/*
 * Shared base for policy builders. AddBasePolicy turns one source policy into a Rule with info, an
 * optional log action, user filters and an optional notification action, then stores it in the
 * protected rules list that GetConvertedPolicies returns. The static Priority counter is also
 * advanced by the other builders, so priorities reflect the overall build order.
 */
using System;
using System.Collections.Generic;
using WebMon.Upgrade.SettingsContainerV2013SR1;
using WebMon.Upgrade.SettingsContainerV2015;

namespace WebMon.Upgrade.ConvertV2013SR1ToV2015
{
    public class BasePolicyBuilder
    {
        private bool logActivity = false;
        
        protected List<Rule> rules = new List<Rule>();

        /// <summary>
        /// Public and static, so it keeps its value across instances in the same process and is
        /// never reset here. Each new rule takes the current value, and the counter then
        /// increments.
        /// </summary>
        public static int Priority = 1;

        protected BasePolicyBuilder(bool activityLoggingEnabled)
        {
            logActivity = activityLoggingEnabled;
        }

        /// <summary>
        /// The log action is added before the notification action, so it comes first in Actions.
        /// The stored Rule itself is returned, so later changes to it show up in
        /// GetConvertedPolicies.
        /// </summary>
        protected Rule AddBasePolicy(BasePolicyData policy)
        {
            var rule = new Rule
            {
                RuleInfo = new RuleInfo
                {
                    Id = System.Guid.NewGuid(),
                    Name = policy.Name,
                    IsEnabled = policy.IsActive,
                    Description = policy.Description,
                    LastModified = DateTime.Now,
                    Priority = Priority++
                },
                Version = Converter.Version2015
            };

            AddLogActionForRule(rule);

            SetRuleAppliesTo(rule, policy);

            SetNotificationsAction(rule, policy);

            rules.Add(rule);

            return rule;
        }

        /// <summary>
        /// Returns the builder's own list, not a copy.
        /// </summary>
        public List<Rule> GetConvertedPolicies()
        {
            return rules;
        }

        private void AddLogActionForRule(Rule rule)
        {
            if (logActivity)
            {
                rule.Actions = rule.Actions ?? new List<ExecutableAction>();

                rule.Actions.Add(new LogAction {LogFullUrl = false});
            }
        }

        private void SetRuleAppliesTo(Rule rule, BasePolicyData sourcePolicyData)
        {
            // Default policies and policies with null users get no Source filter.
            if ((sourcePolicyData.Users != null) && !sourcePolicyData.IsDefault)
            {
                rule.Source = new List<SourceFilter>();

                rule.Source.AddRange(DataConvertionHelper.ConvertUsers(sourcePolicyData.Users));
            }
        }

        private void SetNotificationsAction(Rule rule, BasePolicyData sourcePolicyData)
        {
            // A null from the conversion helper adds nothing, but Actions may already have been
            // created as an empty list.
            if (ShouldAddNotificationsAction(sourcePolicyData.PolicyViolationNotification))
            {
                rule.Actions = rule.Actions ?? new List<ExecutableAction>();

                var notificationRule = DataConvertionHelper.ConvertPolicyViolationNotification(sourcePolicyData.PolicyViolationNotification);

                if (notificationRule != null)
                {
                    rule.Actions.Add(notificationRule);
                }
            }
        }

        /// <summary>
        /// True only when notification data exists and at least one of administrators or users is
        /// to be notified.
        /// </summary>
        private bool ShouldAddNotificationsAction(PolicyViolationNotificationData notificationData)
        {
            return notificationData != null
                   && (notificationData.NotifyAdministrators || notificationData.NotifyUsers);
        }
    }
}
