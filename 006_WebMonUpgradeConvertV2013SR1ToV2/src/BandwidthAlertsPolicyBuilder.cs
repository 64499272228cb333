/*
 * Turns old-format bandwidth alert settings into new-format allow rules that carry a bandwidth
 * threshold, category and file-type filters, an alert action and, optionally, a log action.
 * Callers pass alerts one at a time to AddSourceAlertData, which runs the Set* steps in a fixed
 * order on a fresh Rule and appends it to BandwidthAlertRules. The threshold comes from one byte
 * counter, chosen with download ahead of upload ahead of total. That counter is scaled to bytes
 * and then expressed in the largest unit that divides it evenly. Rule priorities come from the
 * static counter on BasePolicyBuilder, which the other builders also advance.
 */
using System.Collections.Generic;
using System.Linq;
using WebMon.Upgrade.SettingsContainerV2013SR1;
using WebMon.Upgrade.SettingsContainerV2015;
using ActionAlertSettings = WebMon.Upgrade.SettingsContainerV2013SR1.ActionAlertSettings;
using AlertBandwidth = WebMon.Upgrade.SettingsContainerV2013SR1.AlertBandwidth;
using Category = WebMon.Upgrade.SettingsContainerV2015.Category;
using DestinationFilter = WebMon.Upgrade.SettingsContainerV2015.DestinationFilter;
using ExecutableAction = WebMon.Upgrade.SettingsContainerV2015.ExecutableAction;
using FileTypeFilter = WebMon.Upgrade.SettingsContainerV2015.FileTypeFilter;
using FinalAction = WebMon.Upgrade.SettingsContainerV2015.FinalAction;
using Rule = WebMon.Upgrade.SettingsContainerV2015.Rule;
using RuleInfo = WebMon.Upgrade.SettingsContainerV2015.RuleInfo;
using SingleFileTypeFilter = WebMon.Upgrade.SettingsContainerV2015.SingleFileTypeFilter;
using TimeIntervalType = WebMon.Upgrade.SettingsContainerV2015.TimeIntervalType;
using AlertAction = WebMon.Upgrade.SettingsContainerV2015.AlertAction;
using LogAction = WebMon.Upgrade.SettingsContainerV2015.LogAction;
using HitsTimeInterval = WebMon.Upgrade.SettingsContainerV2015.HitsTimeInterval;

namespace WebMon.Upgrade.ConvertV2013SR1ToV2015
{
    /// <summary>
    /// Builds one rule per qualifying alert; BandwidthAlertRules and HasAnyRules are the results to
    /// read once all alerts have been added.
    /// </summary>
    public class BandwidthAlertsPolicyBuilder
    {
        /// <summary>
        /// Fixed for the builder's lifetime; SetLogAction reads it to decide whether every built
        /// rule also gets a LogAction.
        /// </summary>
        private bool isLoggingEnabled;

        public List<Rule> BandwidthAlertRules { get; private set; }
        /// <summary>
        /// Starts false and turns true once the first rule is added; alerts that are skipped leave
        /// it unchanged.
        /// </summary>
        public bool HasAnyRules { get; private set; }

        public BandwidthAlertsPolicyBuilder(bool isLoggingEnabled)
        {
            this.isLoggingEnabled = isLoggingEnabled;

            BandwidthAlertRules = new List<Rule>();

            HasAnyRules = false;
        }

        /// <summary>
        /// Alerts whose MonitoringType is None produce no rule at all. The steps below run in order
        /// on a new Rule, so the AlertAction lands in Actions before the optional LogAction.
        /// webmonPath is used only to look up category names.
        /// </summary>
        public void AddSourceAlertData(ActionAlertSettings alertData, string webmonPath)
        {
            if (alertData.MonitoringType == AlertMonitoringType.None)
            {
                return;
            }

            var rule = new Rule();

            rule.Action = FinalAction.Allow;

            SetRuleInfo(rule, alertData);

            SetLimitedCategories(rule, alertData, webmonPath);

            SetThreshold(rule, alertData);

            SetLimitedContentTypes(rule, alertData);

            SetNotificationsActions(rule, alertData);

            SetLogAction(rule, alertData);

            BandwidthAlertRules.Add(rule);

            HasAnyRules = true;
        }

        private void SetRuleInfo(Rule rule, ActionAlertSettings alertData)
        {
            // Each rule takes the current value of the shared static BasePolicyBuilder.Priority
            // and advances it, so priority follows the order in which rules are built across all
            // builders. LastModified is set to DateTime.MinValue, not the current time.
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
            // With no categories, Destination is left as it was, which is null on the new rule
            // from AddSourceAlertData, rather than an empty list.
            if (alertData.Categories.Count > 0)
            {
                if (rule.Destination == null)
                {
                    rule.Destination = new List<DestinationFilter>();
                }

                // Each call builds its own classifier from webmonPath.
                var categoryClassifier = new SiteCategoryClassifier(webmonPath);

                var destinations = from
                                       c in alertData.Categories
                                   select
                                       ToDestinationCategory(c, categoryClassifier);

                // Names the classifier cannot resolve become null and are dropped here, so a rule
                // can end up with fewer category filters than names. The query is deferred, so the
                // lookups run during this loop.
                foreach (var destination in destinations.Where(d => d != null))
                {
                    rule.Destination.Add(new WebCategoryFilter { Category = destination });
                }
            }
        }

        private void SetThreshold(Rule rule, ActionAlertSettings alertData)
        {
            // The ?? keeps any existing Threshold; on the new rule it is always built here.
            // Direction and value follow the same counter priority, so they describe the same
            // counter. Example: only BytesTotal = 1500 gives direction All and 1500 * 1024 =
            // 1536000 bytes. That is not a whole number of megabytes, so the threshold is 1500 KB.
            rule.Threshold = rule.Threshold ?? new BandwidthThreshold
            {
                Interval = ToTimeInterval(alertData.TimeIntervalType),
                Direction = GetTrafficDirection(alertData),
                ThresholdValue = GetThreshold(alertData.Bandwidth).Value,
                Units = GetThreshold(alertData.Bandwidth).BandwidthUnits
            };
        }

        private void SetLimitedContentTypes(Rule rule, ActionAlertSettings alertData)
        {
            // Each content type becomes a SingleFileTypeFilter that shares the rule's traffic
            // direction; with no content types, FileTypes is left unset.
            if (alertData.ContentTypes.Count > 0)
            {
                var direction = GetTrafficDirection(alertData);

                rule.FileTypes = new List<FileTypeFilter>();

                foreach (var fileType in alertData.ContentTypes)
                {
                    rule.FileTypes.Add(new SingleFileTypeFilter
                    {
                        Direction = direction,
                        FileTypeId = fileType.Id
                    });
                }
            }
        }

        /// <summary>
        /// Adds a single AlertAction whose HitsThreshold of 1 per Minute is fixed for every alert,
        /// since the bandwidth limit itself is held in rule.Threshold. The administrator message is
        /// empty when there are no email addresses.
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
                        HitsThreshold = 1,
                        TimeInterval = HitsTimeInterval.Minute
                    }
                });
        }

        /// <summary>
        /// Runs after SetNotificationsActions, so the ?? keeps that list and the LogAction follows
        /// the AlertAction.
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
        /// Returns Download when BytesDownloaded is positive, otherwise Upload when BytesUploaded
        /// is positive, and otherwise All. This order matches GetThresholdValueInBytes, so the
        /// direction names the counter whose value became the threshold.
        /// </summary>
        private InetDirection GetTrafficDirection(ActionAlertSettings alertData)
        {
            // "Download" has priority over "Upload"
            if (alertData.Bandwidth.BytesDownloaded != null && alertData.Bandwidth.BytesDownloaded.Value > 0)
            {
                return InetDirection.Download;
            }

            if (alertData.Bandwidth.BytesUploaded != null && alertData.Bandwidth.BytesUploaded.Value > 0)
            {
                return InetDirection.Upload;
            }

            if (alertData.Bandwidth.BytesTotal != null && alertData.Bandwidth.BytesTotal.Value > 0)
            {
                return InetDirection.All;
            }

            return InetDirection.All;
        }

        /// <summary>
        /// Returns the resource message only when at least one email address is present, so an
        /// alert with no recipients gets an empty administrator message.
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
        /// Derives both the number and the unit from one byte value, so the two stay matched.
        /// </summary>
        private ThresholdData GetThreshold(AlertBandwidth alertBandwidth)
        {
            var value = GetThresholdValueInBytes(alertBandwidth);

            return new ThresholdData { Value = NormalizeValue(value), BandwidthUnits = GetUnitsOfMeasure(value) };
        }

        /// <summary>
        /// Divides by the largest of GB, MB and KB that the value reaches, requiring an even
        /// division for GB and MB. GetThresholdValueInBytes always multiplies by 1024, so any
        /// non-zero input is a whole number of kilobytes and the KB division is exact. Example:
        /// 3145728 is not a multiple of 1073741824 but equals 3 * 1048576, giving 3. Zero returns
        /// 0.
        /// </summary>
        private long NormalizeValue(long value)
        {
            const int Gigabyte = 1024 * 1024 * 1024;
            const int Megabyte = 1024 * 1024;
            const int Kilobyte = 1024;

            if (value >= Gigabyte && value % Gigabyte == 0)
            {
                var normalizedValue = value / Gigabyte;

                return normalizedValue;
            }

            if (value >= Megabyte && value % Megabyte == 0)
            {
                var normalizedValue = value / Megabyte;

                return normalizedValue;
            }

            if (value >= Kilobyte)
            {
                var normalizedValue = value / Kilobyte;

                return normalizedValue;
            }

            return value;
        }

        /// <summary>
        /// The checks run from lowest to highest priority, so a later positive counter overwrites
        /// an earlier one. Null or non-positive counters are ignored, leaving 0 when none is set.
        /// </summary>
        private static long GetThresholdValueInBytes(AlertBandwidth alertBandwidth)
        {
            long value = 0;

            // "Total" has lowest priority
            if (alertBandwidth.BytesTotal != null && alertBandwidth.BytesTotal.Value > 0)
            {
                value = alertBandwidth.BytesTotal.Value;
            }

            // "Upload" has priority over "Total"
            if (alertBandwidth.BytesUploaded != null && alertBandwidth.BytesUploaded.Value > 0)
            {
                value = alertBandwidth.BytesUploaded.Value;
            }

            // "Download" has priority over "Upload"
            if (alertBandwidth.BytesDownloaded != null && alertBandwidth.BytesDownloaded.Value > 0)
            {
                value = alertBandwidth.BytesDownloaded.Value;
            }

            // Treats the chosen figure as kilobytes and scales it to bytes; 0 stays 0.
            return value * 1024;
        }

        /// <summary>
        /// Uses the same tests in the same order as NormalizeValue, so the unit matches the scaled
        /// number. A value below one kilobyte, which here can only be 0, also reports KB.
        /// </summary>
        private BandwithDataUnits GetUnitsOfMeasure(long value)
        {
            const int Gigabyte = 1024 * 1024 * 1024;
            const int Megabyte = 1024 * 1024;
            const int Kilobyte = 1024;

            if (value >= Gigabyte && value % Gigabyte == 0)
            {
                return BandwithDataUnits.GB;
            }

            if (value >= Megabyte && value % Megabyte == 0)
            {
                return BandwithDataUnits.MB;
            }

            if (value >= Kilobyte)
            {
                return BandwithDataUnits.KB;
            }

            return BandwithDataUnits.KB;
        }

        /// <summary>
        /// Maps each old interval to the new value of the same name; any other value falls back to
        /// Daily.
        /// </summary>
        private TimeIntervalType ToTimeInterval(SettingsContainerV2013SR1.TimeIntervalType timeIntervalType)
        {
            switch (timeIntervalType)
            {
                case SettingsContainerV2013SR1.TimeIntervalType.Daily:
                    return TimeIntervalType.Daily;

                case SettingsContainerV2013SR1.TimeIntervalType.Weekly:
                    return TimeIntervalType.Weekly;

                case SettingsContainerV2013SR1.TimeIntervalType.Hourly:
                    return TimeIntervalType.Hourly;

                default:
                    return TimeIntervalType.Daily;
            }
        }

        /// <summary>
        /// Copies BcValue, ID and Name of the looked-up category into a new-format Category.
        /// Unknown names give null, which the caller filters out.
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

        /// <summary>
        /// Carries a scaled threshold number together with its unit, both produced from the same
        /// byte value.
        /// </summary>
        private class ThresholdData
        {
            public long Value;
            public BandwithDataUnits BandwidthUnits;
        }
    }
}
