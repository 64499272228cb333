/*
 * Converts old monitoring alert settings into new-format allow rules, limited to the alert's
 * categories, whose alert action triggers after a hit count within a time interval. As in the
 * bandwidth builder, each AddSourceAlertData call runs fixed steps on a new Rule and appends it to
 * MonitoringAlertRules. Here, though, every alert yields a rule, and there is no byte threshold or
 * file-type filter. The hit count is the first positive value among the blocked, accessed and
 * warned-and-proceeded counts. Priorities come from the shared static counter on
 * BasePolicyBuilder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WebMon.Upgrade.SettingsContainerV2013SR1;
using WebMon.Upgrade.SettingsContainerV2015;
using ActionAlertSettings = WebMon.Upgrade.SettingsContainerV2013SR1.ActionAlertSettings;
using Category = WebMon.Upgrade.SettingsContainerV2015.Category;
using DestinationFilter = WebMon.Upgrade.SettingsContainerV2015.DestinationFilter;
using ExecutableAction = WebMon.Upgrade.SettingsContainerV2015.ExecutableAction;
using FinalAction = WebMon.Upgrade.SettingsContainerV2015.FinalAction;
using Rule = WebMon.Upgrade.SettingsContainerV2015.Rule;
using RuleInfo = WebMon.Upgrade.SettingsContainerV2015.RuleInfo;
using TimeIntervalType = WebMon.Upgrade.SettingsContainerV2015.TimeIntervalType;
using AlertAction = WebMon.Upgrade.SettingsContainerV2015.AlertAction;
using LogAction = WebMon.Upgrade.SettingsContainerV2015.LogAction;
using HitsTimeInterval = WebMon.Upgrade.SettingsContainerV2015.HitsTimeInterval;

namespace WebMon.Upgrade.ConvertV2013SR1ToV2015
{
    public class MonitoringAlertsPoliciesBuilder
    {
        /// <summary>
        /// Fixed for the builder's lifetime; it decides whether every rule gets a LogAction.
        /// </summary>
        private bool isLoggingEnabled;

        public List<Rule> MonitoringAlertRules { get; private set; }
        /// <summary>
        /// Turns true once any alert has been added and never goes back to false.
        /// </summary>
        public bool HasAnyRules { get; private set; }

        public MonitoringAlertsPoliciesBuilder(bool isLoggingEnabled)
        {
            this.isLoggingEnabled = isLoggingEnabled;

            MonitoringAlertRules = new List<Rule>();

            HasAnyRules = false;
        }

        /// <summary>
        /// There is no MonitoringType check, so every alert produces a rule. The AlertAction is
        /// added before the optional LogAction.
        /// </summary>
        public void AddSourceAlertData(ActionAlertSettings alertData, string webmonPath)
        {
            var rule = new Rule();

            rule.Action = FinalAction.Allow;

            SetRuleInfo(rule, alertData);

            SetLimitedCategories(rule, alertData, webmonPath);

            SetNotificationsActions(rule, alertData);

            SetLogAction(rule, alertData);

            MonitoringAlertRules.Add(rule);

            HasAnyRules = true;
        }

        private void SetRuleInfo(Rule rule, ActionAlertSettings alertData)
        {
            // Takes the current shared priority and advances it; LastModified is set to
            // DateTime.MinValue.
            rule.RuleInfo = new RuleInfo
            {
                Id = System.Guid.NewGuid(),
                Name = alertData.Name,
                Description = string.Empty,
                IsEnabled = alertData.Enabled,
                LastModified = System.DateTime.MinValue,
                Priority = BasePolicyBuilder.Priority++
            };

            rule.Version = Converter.Version2015;
        }

        private void SetLimitedCategories(Rule rule, ActionAlertSettings alertData, string webmonPath)
        {
            // Unlike the bandwidth builder, Destination is always set here, so an alert with no
            // resolvable categories gets an empty list rather than null.
            if (rule.Destination == null)
            {
                rule.Destination = new List<DestinationFilter>();
            }

            var categoryClassifier = new SiteCategoryClassifier(webmonPath);

            var destinations = from
                c in alertData.Categories
                   select
                    ToDestinationCategory(c, categoryClassifier);

            // Unresolved names map to null and are dropped; the deferred query performs its
            // lookups during this loop.
            foreach (var destination in destinations.Where(d => d != null))
            {
                rule.Destination.Add(new WebCategoryFilter { Category = destination });
            }
        }

        /// <summary>
        /// The hit count comes from GetThresholdValue cast from long to int, and the interval from
        /// ToHitsTimeInterval.
        /// </summary>
        private void SetNotificationsActions(Rule rule, ActionAlertSettings alertData)
        {
            rule.Actions = rule.Actions ?? new List<ExecutableAction>();

            rule.Actions.AddRange(
                new List<ExecutableAction>
                {
                    new AlertAction
                    {
                        AdministratorMessage = CreateAdministratorMessage(alertData),
                        AdministratorsEmails = alertData.AlertEmailAddresses,
                        BreacherMessage = alertData.AlertUserMessage,
                        SendNotificationCenterAlert = true,
                        HitsThreshold = (int)GetThresholdValue(alertData),
                        TimeInterval = ToHitsTimeInterval(alertData.TimeIntervalType)
                    }
                });
        }

        /// <summary>
        /// Runs after SetNotificationsActions, so the LogAction follows the AlertAction in the same
        /// list.
        /// </summary>
        private void SetLogAction(Rule rule, ActionAlertSettings alertData)
        {
            if (isLoggingEnabled)
            {
                rule.Actions = rule.Actions ?? new List<ExecutableAction>();

                rule.Actions.Add(new LogAction { LogFullUrl = false });
            }
        }

        /// <summary>
        /// Takes the first positive value in the order blocked, accessed, warned-and-proceeded.
        /// Example: BlockedCount null, AccessedCount 5 and WarnedAndProceededAnywayCount 3 give 5.
        /// When no count is positive, the result is 1.
        /// </summary>
        private long GetThresholdValue(ActionAlertSettings alertData)
        {
            if (alertData.BlockedCount != null && alertData.BlockedCount.Value > 0)
            {
                return alertData.BlockedCount.Value;
            }

            if (alertData.AccessedCount != null && alertData.AccessedCount.Value > 0)
            {
                return alertData.AccessedCount.Value;
            }

            if (alertData.WarnedAndProceededAnywayCount != null && alertData.WarnedAndProceededAnywayCount.Value > 0)
            {
                return alertData.WarnedAndProceededAnywayCount.Value;
            }

            return 1;
        }

        /// <summary>
        /// Returns the resource message only when at least one email address is present; otherwise
        /// the result is empty.
        /// </summary>
        private string CreateAdministratorMessage(ActionAlertSettings alertData)
        {
            if (!alertData.AlertEmailAddresses.Any())
            {
                return string.Empty;
            }

            return Resources.BandwidthAlertAdministratorMessage;
        }

        /// <summary>
        /// Any value other than the three listed falls back to Minute.
        /// </summary>
        private HitsTimeInterval ToHitsTimeInterval(SettingsContainerV2013SR1.TimeIntervalType timeIntervalType)
        {
            switch (timeIntervalType)
            {
                case SettingsContainerV2013SR1.TimeIntervalType.Daily:
                    return HitsTimeInterval.Minute;

                case SettingsContainerV2013SR1.TimeIntervalType.Weekly:
                    return HitsTimeInterval.Hour;

                case SettingsContainerV2013SR1.TimeIntervalType.Hourly:
                    return HitsTimeInterval.Day;

                default:
                    return HitsTimeInterval.Minute;
            }
        }

        /// <summary>
        /// Copies BcValue, ID and Name of the looked-up category into a new-format Category.
        /// Unknown names give null, which SetLimitedCategories filters out.
        /// </summary>
        private Category ToDestinationCategory(string categoryName, SiteCategoryClassifier categoryClassifier)
        {
            var category = categoryClassifier.GetCategoryByName(categoryName);

            if (category != null)
            {
                return new Category
                {
                    BcValue = category.BcValue,
                    ID = category.ID,
                    Name = category.Name,
                };
            }

            return null;
        }
    }
}
