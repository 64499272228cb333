/*
 * Builds one 2015 rule that blocks destinations matched by an enabled malicious-websites filter.
 * The constructor creates an empty rule, and CreateMaliciousScanningRule fills it using the next
 * value of the shared BasePolicyBuilder.Priority. Calling it again overwrites the same rule with a
 * new ID and priority. The actions get the converted notification when there is one, and a log
 * action when logging is enabled.
 */
using System;
using System.Collections.Generic;

namespace WebMon.Upgrade.ConvertV2013SR1ToV2015
{
    using v2013Sr1 = WebMon.Upgrade.SettingsContainerV2013SR1;
    using v2015 = WebMon.Upgrade.SettingsContainerV2015;

    /// <summary>
    /// Builds the one rule that blocks malicious websites (what anti-phishing and ThreatTrack did
    /// in 2013), with the malicious-site notifications of the old settings.
    /// </summary>
    class MaliciousScanningPolicyBuilder
    {
        bool isLoggingEnabled;

        /// <summary>
        /// Not null from construction, but empty until CreateMaliciousScanningRule runs.
        /// </summary>
        public v2015.Rule MaliciousScanningRule { get; private set; }

        public MaliciousScanningPolicyBuilder(bool isLoggingEnabled)
        {
            this.isLoggingEnabled = isLoggingEnabled;
            MaliciousScanningRule = new v2015.Rule();
        }

        public void CreateMaliciousScanningRule(v2013Sr1.PolicyViolationNotificationData notificationData)
        {
            MaliciousScanningRule.Action = v2015.FinalAction.Block;
            MaliciousScanningRule.RuleInfo = new v2015.RuleInfo
            {
                Id = Guid.NewGuid(),
                Name = "Malicious websites",
                IsEnabled = true,
                LastModified = DateTime.Now,
                Priority = BasePolicyBuilder.Priority++
            };
            MaliciousScanningRule.Version = Converter.Version2015;
            MaliciousScanningRule.Destination = new List<v2015.DestinationFilter> { new v2015.MaliciousWebsitesFilter { IsEnabled = true } };
            // A new list is made on each call, so actions from an earlier call are dropped.
            MaliciousScanningRule.Actions = new List<v2015.ExecutableAction>();

            if (notificationData != null)
            {
                var notification = DataConvertionHelper.ConvertPolicyViolationNotification(notificationData);
                // The helper may return null, and that adds no notification.
                if (notification != null)
                {
                    MaliciousScanningRule.Actions.Add(notification);
                }
            }

            if (isLoggingEnabled)
            {
                MaliciousScanningRule.Actions.Add(new v2015.LogAction { LogFullUrl = false });
            }
        }
    }
}
