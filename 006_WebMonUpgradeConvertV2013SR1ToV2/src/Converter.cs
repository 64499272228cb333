/*
 * Converts a settings container in the 2013 SR1 format into the 2015 format, and separately
 * deletes files in the install folder that the new format does not use. Convert checks both
 * containers, then runs one section conversion after another against the same destination data.
 * Most sections catch and log their own exceptions, so a failing section lets the others run.
 * Policy sections hand rule building to builder classes and append the results to the shared
 * destination.Policies sequence, so the call order in Convert fixes the order of rules there, with
 * the default rule appended last. The destination path given to the constructor is passed on to
 * the IM, streaming media and alert builders.
 */
namespace WebMon.Upgrade.ConvertV2013SR1ToV2015
{
    using Common;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using V2013 = WebMon.Upgrade.SettingsContainerV2013SR1;
    using V2015 = WebMon.Upgrade.SettingsContainerV2015;

    /// <summary>
    /// Targets SettingsVersion.V2015 through the base constructor and keeps only the destination
    /// path as instance state, so Convert and CleanupFinalFolder do not depend on each other's
    /// results.
    /// </summary>
    public class Converter : SettingsConverterBase
    {
        /// <summary>
        /// Written into the Version field of the converted AgentsInfoData and AgentListenerSettings
        /// objects; being static readonly, every instance stamps the same number.
        /// </summary>
        public static readonly int Version2015 = 1;
        /// <summary>
        /// Set once in the constructor and never changed; read only by the IM, streaming media,
        /// monitoring alert and bandwidth alert conversions, which hand it to their builders.
        /// </summary>
        private string destinationPath;

        /// <summary>
        /// The path is stored as given, with no checks, and is only forwarded to builders later.
        /// </summary>
        public Converter(string destinationPath) : base(SettingsVersion.V2015)
        {
            this.destinationPath = destinationPath;
        }

        /// <summary>
        /// Both arguments must be, or derive from, the versioned container types; otherwise an
        /// ApplicationException is thrown before anything is written. Section conversions that
        /// catch their own errors only log them. An exception from a step with no handler of its
        /// own, such as the general settings or the gateway copy, reaches the catch below, is
        /// logged and rethrown, and every later step is skipped.
        /// </summary>
        public override void Convert(SettingsContainerBase oldContainer, SettingsContainerBase newContainer)
        {
            try
            {
                // The type checks come first, so the `as` casts below cannot yield null because of
                // a wrong type.
                if (!(oldContainer is V2013.SettingsContainer))
                {
                    throw new ApplicationException("Should provide appropriate object as input to combine");
                }

                if (!(newContainer is V2015.SettingsContainer))
                {
                    throw new ApplicationException("Should provide appropriate object as output to combine");
                }

                // The conversion fills the existing destination Data object in place rather than
                // replacing it on the container.
                V2013.SettingsData source = (oldContainer as V2013.SettingsContainer).Data;
                V2015.SettingsData destination = (newContainer as V2015.SettingsContainer).Data;

                Logger.Write(" *** Start CONVERTING settings *** ");
                ConvertReportSettings(source, destination);
                ConvertGeneralSettings(source, destination);
                // From here the call order sets the order of entries in destination.Policies: the
                // always-blocked rule, the always-allowed rule, the temporary allowed rules, the
                // malicious scanning rule, then web filtering, web browsing, IM, streaming media,
                // download, security and alert rules. Remote filtering rules go to the separate
                // RemotePolicies sequence.
                ConvertAlwaysBlockedSettings(source, destination);
                ConvertAlwaysAllowedSettings(source, destination);
                ConvertTemporaryAllowedSettings(source, destination);
                ConvertMaliciousScanningSettings(source, destination);
                ConvertInternetPoliciesSettings(source, destination);
                ConvertDownloadPoliciesSettings(source, destination);
                ConvertSecurityPoliciesSettings(source, destination);
                ConvertRemoteFilteringPoliciesSettings(source, destination);
                ConvertAlertSettings(source, destination);
                ConvertProxySettings(source, destination);
                ConvertSearchSettings(source, destination);
                ConvertSecurityEnginesSettings(source, destination);
                ConvertAgentListenerSettings(source, destination);
                ConvertAgentsInfoData(source, destination);
                // Called after every other policy conversion, so when its creation succeeds the
                // default rule is the last entry in destination.Policies.
                CreateDefaultPolicy(destination);
                // Runs after all policy conversions, so it reads the static
                // CustomFileTypes.FileTypesList in whatever state those steps leave it.
                ConvertCustomFileTypes(destination);
                ConvertProxyPacData(source, destination);
                Logger.Write(" **** End CONVERTING settings *** ");
            }
            catch (Exception ex)
            {
                Logger.Write("Settings conversion failed: {0}", ex);
                // `throw;` rethrows the same exception with its original stack trace after
                // logging, so the caller still sees the failure.
                throw;
            }
        }

        /// <summary>
        /// Does nothing when the source has no agent list. Otherwise it replaces
        /// destination.AgentsInfoData with a new object whose list holds one entry per source
        /// agent, in source order.
        /// </summary>
        public void ConvertAgentsInfoData(V2013.SettingsData source, V2015.SettingsData destination)
        {
            try
            {
                if (source.AgentsInfoData != null)
                {
                    Logger.Write("Converting AgentsInfoData");
                    destination.AgentsInfoData = new V2015.AgentsInfoData { Version = Version2015, AgentsInfo = new List<V2015.AgentInfo>() };
                    foreach (var alertsData in source.AgentsInfoData)
                    {
                        destination.AgentsInfoData.AgentsInfo.Add(new V2015.AgentInfo
                                                                       {
                                                                           Build = alertsData.Build,
                                                                           ID = alertsData.ID,
                                                                           IPs = new List<string>() {alertsData.IP},
                                                                           Outdated = alertsData.Outdated,
                                                                           LastRequest = alertsData.LastRequest,
                                                                           Version = alertsData.Version,
                                                                           IsRelayAgent = false,
                                                                           Hostname = alertsData.IP
                                                                       });
                    }
                    Logger.Write("AgentsInfoData were converted successfully");
                }
            }
            catch (Exception ex)
            {
                // The new object is assigned before the loop, so an exception partway through
                // leaves destination.AgentsInfoData holding only the agents added so far, while
                // the failure is just logged.
                Logger.Write("Failed to convert AgentsInfoData: {0}", ex);
            }
        }

        /// <summary>
        /// Copies the listener settings field by field when present. HttpListenerPort and
        /// MaxAgentLogsStored are not read from the source but set to fixed values; the other
        /// fields come from the source unchanged.
        /// </summary>
        public void ConvertAgentListenerSettings(V2013.SettingsData source, V2015.SettingsData destination)
        {
            try
            {
                if (source.AgentListenerSettings != null)
                {
                    Logger.Write("Converting AgentListenerSettings");
                    var sourceData = source.AgentListenerSettings;
                    destination.AgentListenerSettings = new V2015.AgentListenerSettings
                                                            {
                                                                AgentLogsFolder = sourceData.AgentLogsFolder,
                                                                BufferSize = sourceData.BufferSize,
                                                                HttpListenerPort = 5996,
                                                                IPAddress = sourceData.IPAddress,
                                                                MaxAgentLogsStored = 3000,
                                                                MaxClientConnections = sourceData.MaxClientConnections,
                                                                MaxMessageLength = sourceData.MaxMessageLength,
                                                                Port = sourceData.Port,
                                                                Version = Version2015
                                                            };
                    Logger.Write("AgentListenerSettings were converted successfully");
                }
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to convert AgentListenerSettings: {0}", ex);
            }
        }

        /// <summary>
        /// Runs the three removals in this order. Each has its own try/catch, so a failure in one
        /// is logged and the next still runs, and files that do not exist are skipped by the
        /// File.Exists checks.
        /// </summary>
        public override void CleanupFinalFolder(string webmonPath)
        {
            Logger.Write("Start cleanup folder");
            RemoveConfigurationDb(webmonPath);
            RemoveOldReports(webmonPath);
            RemoveOtherUnusedFiles(webmonPath);
            Logger.Write("Cleanup folder completed");
        }

        /// <summary>
        /// Deletes the listed names from the Data subfolder of webmonPath, for example
        /// webmonPath\Data\LoggingSettings.xml. The try wraps the whole loop, so the first delete
        /// that throws stops the remaining names from being tried.
        /// </summary>
        private void RemoveOtherUnusedFiles(string webmonPath)
        {
            try
            {
                var filesToDelete = new List<string>()
                                        {
                                            "RemoteFilteringPoliciesData.gz",
                                            "AuthenticationSettings.xml",
                                            "LoggingSettings.xml",
                                            "RemoteFilteringPoliciesData",
                                            "SearchTermsMonitoringSettings.xml",
                                            "ReportsHistory.xml"
                                        };
                foreach (string file in filesToDelete)
                {
                    // Path.Combine inserts separators only where needed, so webmonPath works
                    // whether or not it ends with a separator.
                    var path = Path.Combine(webmonPath, "Data", file);
                    if (File.Exists(path))
                    {
                        File.Delete(path);
                        Logger.Write("The file was removed {0}", path);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to deleted file: {0}", ex);
            }
        }

        private void RemoveConfigurationDb(string webmonPath)
        {
            try
            {
                // The relative part is written with backslashes, so the result assumes Windows
                // separators: webmonPath\Interface\App_data\configuration.db.
                var configurationPath = Path.Combine(webmonPath, "Interface\\App_data\\configuration.db");
                if (File.Exists(configurationPath))
                {
                    File.Delete(configurationPath);
                    Logger.Write("The configuration db file was removed {0}", configurationPath);
                }
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to delete configuration db file: {0}", ex);
            }
        }

        /// <summary>
        /// Builds each file name from the format "Report_{0}.xml" and the names in the static
        /// ReportsBuilder.RemovedReports; a name "X" maps to webmonPath\Data\Report_X.xml. As with
        /// the other file list, one throwing delete ends the loop.
        /// </summary>
        private void RemoveOldReports(string webmonPath)
        {
            try
            {
                var reportFileName = "Report_{0}.xml";
                foreach (string reportName in ReportsBuilder.RemovedReports)
                {
                    var path = Path.Combine(webmonPath, "Data", string.Format(reportFileName, reportName));
                    if (File.Exists(path))
                    {
                        File.Delete(path);
                        Logger.Write("The report was deleted {0}", path);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to delete report: {0}", ex);
            }
        }

        /// <summary>
        /// Skipped entirely when source.ReportSettings is null, and in that case
        /// CustomReportEntries is not converted either. Every source report goes through one
        /// ReportsBuilder, whose Reports then replace destination.ReportsSettings rather than being
        /// added to it.
        /// </summary>
        public void ConvertReportSettings(V2013.SettingsData source, V2015.SettingsData destination)
        {
            try
            {
                if (source.ReportSettings != null)
                {
                    Logger.Write("Converting ReportSettings");
                    var reportsBuilder = new ReportsBuilder();
                    foreach (var reportData in source.ReportSettings)
                    {
                        reportsBuilder.AddReport(reportData);
                    }
                    destination.ReportsSettings = new List<V2015.ReportData>();
                    destination.ReportsSettings.AddRange(reportsBuilder.Reports);
                    // The same builder that collected the reports converts the custom entries, and
                    // it does so after all AddReport calls.
                    destination.CustomReportEntries = reportsBuilder.ConvertReportsEntries(source.CustomReportsEntries);
                    Logger.Write("ReportsSettings were converted successfully");
                }
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to convert ReportSettings: {0}", ex);
            }
        }

        /// <summary>
        /// Has no try/catch, so an exception from any helper call propagates to Convert, which logs
        /// it, rethrows and skips every later section. Each destination property is overwritten,
        /// not merged. Miscellaneous and ActivityLogging are built from the whole source object
        /// rather than one sub-section.
        /// </summary>
        public void ConvertGeneralSettings(V2013.SettingsData source, V2015.SettingsData destination)
        {
            destination.AuthorizationSettings = DataConvertionHelper.ConvertAuthorizationSettings(source.AuthorizationSettings);
            destination.AutoUpdateSettings = DataConvertionHelper.ConvertAutoupdateSettings(source.AutoUpdateSettings);
            destination.DatabaseSettings = DataConvertionHelper.ConvertDatabaseSettings(source.DatabaseSettings);
            destination.NotificationsSettingsData = DataConvertionHelper.ConvertNotificationsSettings(source.NotificationsSettings);
            destination.Miscellaneous = DataConvertionHelper.ConvertMiscellaneousSettings(source);
            destination.ActivityLogging = DataConvertionHelper.ConvertActivityLoggingSettings(source);
            // The license key is copied unchanged into a new Licensing object.
            destination.Licensing = new V2015.Licensing { LicenseKey = source.LicenseKey };
        }

        /// <summary>
        /// Unlike most sections there is no null check on a source property: the helper receives
        /// the whole source, and whatever it returns is assigned.
        /// </summary>
        public void ConvertSecurityEnginesSettings(V2013.SettingsData source, V2015.SettingsData destination)
        {
            try
            {
                Logger.Write("Converting SecurityEnginesSettings");
                destination.SecurityEnginesSettings = DataConvertionHelper.ConvertSecurityEnginesSettings(source);
                Logger.Write("SecurityEnginesSettings were converted successfully");
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to convert SecurityEnginesSettings: {0}", ex);
            }
        }

        /// <summary>
        /// Same pattern as the security engines conversion: the whole source goes in, the result is
        /// assigned directly, and a failure is only logged.
        /// </summary>
        public void ConvertSearchSettings(V2013.SettingsData source, V2015.SettingsData destination)
        {
            try
            {
                Logger.Write("Converting SearchSettings");
                destination.SearchTermsSettingsData =
                    DataConvertionHelper.ConvertSearchTermsSettings(source);
                Logger.Write("SearchSettings were converted successfully");
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to convert SearchSettings: {0}", ex);
            }
        }

        /// <summary>
        /// Runs four conversions that each catch their own errors, so, for example, a failing IM
        /// conversion does not stop streaming media rules from being added. Their rules are
        /// appended in call order.
        /// </summary>
        public void ConvertInternetPoliciesSettings(V2013.SettingsData source, V2015.SettingsData destination)
        {
            ConvertWebFilteringPolicies(source, destination);
            ConvertWebBrowsingPolicies(source, destination);
            ConvertIMPolicies(source, destination);
            ConvertSMPolicies(source, destination);
        }

        /// <summary>
        /// Each policy builder here is constructed with one flag, true only when
        /// source.LoggingOptions.Status is Enabled. If LoggingOptions is null, reading Status
        /// throws inside the try and the section is logged as failed.
        /// </summary>
        private void ConvertWebFilteringPolicies(V2013.SettingsData source, V2015.SettingsData destination)
        {
            try
            {
                if (source.WebFilteringPoliciesSettings != null)
                {
                    Logger.Write("Converting WebFilteringPoliciesSettings");
                    var webFilterPoliciesBuilder =
                        new WebFilterPoliciesBuilder(source.LoggingOptions.Status == V2013.LoggingStatus.Enabled);
                    // All source policies go into one builder, and its rules are appended as a
                    // batch after the loop, so an exception partway through adds none of this
                    // section's rules.
                    foreach (var sourcePolicy in source.WebFilteringPoliciesSettings)
                    {
                        webFilterPoliciesBuilder.AddSourcePolicy(sourcePolicy);
                    }
                    AddConvertedRules(destination, webFilterPoliciesBuilder);
                    Logger.Write("WebFilteringPoliciesSettings were converted successfully");
                }
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to convert WebFilteringPoliciesSettings: {0}", ex);
            }
        }

        /// <summary>
        /// Same flow as the web filtering conversion, using the web browsing source list and
        /// builder.
        /// </summary>
        private void ConvertWebBrowsingPolicies(V2013.SettingsData source, V2015.SettingsData destination)
        {
            try
            {
                if (source.WebBrowsingPoliciesSettings != null)
                {
                    Logger.Write("Converting WebBrowsingPoliciesSettings");
                    var webBrowsingPoliciesBuilder =
                        new WebBrowsingPoliciesBuilder(source.LoggingOptions.Status == V2013.LoggingStatus.Enabled);
                    foreach (var sourcePolicy in source.WebBrowsingPoliciesSettings)
                    {
                        webBrowsingPoliciesBuilder.AddSourcePolicy(sourcePolicy);
                    }
                    AddConvertedRules(destination, webBrowsingPoliciesBuilder);
                    Logger.Write("WebBrowsingPoliciesSettings were converted successfully");
                }
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to convert WebBrowsingPoliciesSettings: {0}", ex);
            }
        }

        /// <summary>
        /// Virtual, so a subclass can replace it. Here the destination path goes to each
        /// AddSourcePolicy call, whereas the streaming media builder receives it once in its
        /// constructor.
        /// </summary>
        protected virtual void ConvertIMPolicies(V2013.SettingsData source, V2015.SettingsData destination)
        {
            try
            {
                if (source.IMControlPoliciesSettings != null)
                {
                    Logger.Write("Converting IMControlPoliciesSettings");
                    var imPoliciesBuilder = new IMPoliciesBuilder(source.LoggingOptions.Status == V2013.LoggingStatus.Enabled);
                    foreach (var sourcePolicy in source.IMControlPoliciesSettings)
                    {
                        imPoliciesBuilder.AddSourcePolicy(sourcePolicy, destinationPath);
                    }
                    AddConvertedRules(destination, imPoliciesBuilder);
                    Logger.Write("IMControlPoliciesSettings were converted successfully");
                }
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to convert IMControlPoliciesSettings: {0}", ex);
            }
        }

        /// <summary>
        /// Virtual like the IM conversion. destinationPath is given to the builder constructor, and
        /// AddSourcePolicy takes only the policy.
        /// </summary>
        protected virtual void ConvertSMPolicies(V2013.SettingsData source, V2015.SettingsData destination)
        {
            try
            {
                if (source.StreamingMediaPoliciesSettings != null)
                {
                    Logger.Write("Converting StreamingMediaPoliciesSettings");
                    var smPoliciesBuilder =
                        new SMPoliciesBuilder(source.LoggingOptions.Status == V2013.LoggingStatus.Enabled, destinationPath);
                    foreach (var sourcePolicy in source.StreamingMediaPoliciesSettings)
                    {
                        smPoliciesBuilder.AddSourcePolicy(sourcePolicy);
                    }
                    AddConvertedRules(destination, smPoliciesBuilder);
                    Logger.Write("StreamingMediaPoliciesSettings were converted successfully");
                }
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to convert StreamingMediaPoliciesSettings: {0}", ex);
            }
        }

        /// <summary>
        /// Same builder pattern as the internet policy sections; rules reach destination.Policies
        /// only through AddConvertedRules, after the whole source list has been added.
        /// </summary>
        public void ConvertSecurityPoliciesSettings(V2013.SettingsData source, V2015.SettingsData destination)
        {
            try
            {
                if (source.SecurityPoliciesSettings != null)
                {
                    Logger.Write("Converting SecurityPoliciesSettings");
                    var securityPoliciesBuilder =
                        new SecurityPoliciesBuilder(source.LoggingOptions.Status == V2013.LoggingStatus.Enabled);
                    foreach (var sourcePolicy in source.SecurityPoliciesSettings)
                    {
                        securityPoliciesBuilder.AddSourcePolicy(sourcePolicy);
                    }
                    this.AddConvertedRules(destination, securityPoliciesBuilder);
                    Logger.Write("SecurityPoliciesSettings were converted successfully");
                }
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to convert SecurityPoliciesSettings: {0}", ex);
            }
        }

        /// <summary>
        /// Follows the security policy flow with the download policy list and builder; nothing is
        /// appended if the loop throws.
        /// </summary>
        public void ConvertDownloadPoliciesSettings(V2013.SettingsData source, V2015.SettingsData destination)
        {
            try
            {
                if (source.DownloadPoliciesSettings != null)
                {
                    Logger.Write("Converting DownloadPoliciesSettings");
                    var downloadControlPoliciesBuilder =
                        new DownloadControlPoliciesBuilder(source.LoggingOptions.Status == V2013.LoggingStatus.Enabled);
                    foreach (var sourcePolicy in source.DownloadPoliciesSettings)
                    {
                        downloadControlPoliciesBuilder.AddSourcePolicy(sourcePolicy);
                    }
                    this.AddConvertedRules(destination, downloadControlPoliciesBuilder);
                    Logger.Write("DownloadPoliciesSettings were converted successfully");
                }
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to convert DownloadPoliciesSettings: {0}", ex);
            }
        }

        /// <summary>
        /// The blacklist is a single source object, not a list, so exactly one rule, the builder's
        /// BlacklistRule, is appended. The `??` line turns a null Policies into an empty list so
        /// Concat has a sequence to extend.
        /// </summary>
        public void ConvertAlwaysBlockedSettings(V2013.SettingsData source, V2015.SettingsData destination)
        {
            try
            {
                if (source.BlacklistPolicySettings != null)
                {
                    Logger.Write("Converting BlacklistPolicySettings");
                    var blacklistPolicyBuilder =
                        new BlacklistPolicyBuilder(source.LoggingOptions.Status == V2013.LoggingStatus.Enabled);
                    blacklistPolicyBuilder.AddSourcePolicy(source.BlacklistPolicySettings);
                    destination.Policies = destination.Policies ?? new List<V2015.Rule>();
                    // Concat does not change the existing sequence; it returns a new one. That is
                    // why Policies is reassigned after each append and is why one-element lists
                    // wrap single rules.
                    destination.Policies = destination.Policies.Concat(new List<V2015.Rule>() { blacklistPolicyBuilder.BlacklistRule });
                    Logger.Write("BlacklistPolicySettings were converted successfully");
                }
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to convert BlacklistPolicySettings: {0}", ex);
            }
        }

        /// <summary>
        /// Mirrors the blacklist conversion and appends the single WhitelistRule.
        /// </summary>
        public void ConvertAlwaysAllowedSettings(V2013.SettingsData source, V2015.SettingsData destination)
        {
            try
            {
                if (source.WhitelistPolicySettings != null)
                {
                    Logger.Write("Converting WhitelistPolicySettings");
                    var whitelistPolicyBuilder =
                        new WhitelistPolicyBuilder(source.LoggingOptions.Status == V2013.LoggingStatus.Enabled);
                    whitelistPolicyBuilder.AddSourcePolicy(source.WhitelistPolicySettings);
                    destination.Policies = destination.Policies ?? new List<V2015.Rule>();
                    destination.Policies = destination.Policies.Concat(new List<V2015.Rule>() { whitelistPolicyBuilder.WhitelistRule });
                    Logger.Write("WhitelistPolicySettings were converted successfully");
                }
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to convert WhitelistPolicySettings: {0}", ex);
            }
        }

        /// <summary>
        /// Needs both the whitelist object and its TemporaryData. Each temporary entry goes to one
        /// builder, whose TempWhitelistRules are appended together. It runs even when the
        /// always-allowed conversion failed, because that failure is caught inside its own method.
        /// </summary>
        public void ConvertTemporaryAllowedSettings(V2013.SettingsData source, V2015.SettingsData destination)
        {
            try
            {
                if (source.WhitelistPolicySettings != null && source.WhitelistPolicySettings.TemporaryData != null)
                {
                    Logger.Write("Converting TemporaryWhitelistPolicies");
                    var temporaryWhitelistPoliciesBuilder =
                        new TemporaryWhitelistPoliciesBuilder(source.LoggingOptions.Status == V2013.LoggingStatus.Enabled);
                    foreach (var sourcePolicy in source.WhitelistPolicySettings.TemporaryData)
                    {
                        temporaryWhitelistPoliciesBuilder.AddSourcePolicy(sourcePolicy);
                    }
                    destination.Policies = destination.Policies ?? new List<V2015.Rule>();
                    destination.Policies = destination.Policies.Concat(temporaryWhitelistPoliciesBuilder.TempWhitelistRules);
                    Logger.Write("TemporaryWhitelistPolicies were converted successfully");
                }
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to convert TemporaryWhitelistPolicies: {0}", ex);
            }
        }

        /// <summary>
        /// Remote filtering rules go to destination.RemotePolicies, a sequence separate from
        /// Policies, with the same null-to-empty-list step before Concat. This builder takes no
        /// logging flag.
        /// </summary>
        public void ConvertRemoteFilteringPoliciesSettings(V2013.SettingsData source, V2015.SettingsData destination)
        {
            try
            {
                if (source.RemoteFilteringPolicies != null)
                {
                    Logger.Write("Converting RemoteFilteringPolicies");
                    var remotePoliciesBuilder = new RemotePoliciesBuilder();
                    foreach (var sourcePolicy in source.RemoteFilteringPolicies)
                    {
                        remotePoliciesBuilder.AddSourcePolicy(sourcePolicy);
                    }
                    destination.RemotePolicies = destination.RemotePolicies ?? new List<V2015.RemoteRule>();
                    destination.RemotePolicies = destination.RemotePolicies.Concat(remotePoliciesBuilder.RemoteRules);
                    Logger.Write("RemoteFilteringPolicies were converter successfully");
                }
            }
            catch (Exception ex)
            {

                Logger.Write("Failed to convert RemoteFilteringPolicies: {0}", ex);
            }
        }

        /// <summary>
        /// A null ActionAlertSettings skips all alert conversions. The monitoring and bandwidth
        /// steps each filter the same source list by AlertType and catch their own errors.
        /// </summary>
        public void ConvertAlertSettings(V2013.SettingsData source, V2015.SettingsData destination)
        {
            if (source.ActionAlertSettings != null)
            {
                ConvertMonitoringAlerts(source, destination);
                ConvertBandwidthAlerts(source, destination);
                ConvertSecurityAlerts(source);
            }
        }

        /// <summary>
        /// Count() enumerates the filtered sequence and the foreach enumerates it again, so the
        /// filter runs twice. When no alert has the monitoring type, nothing is built or logged.
        /// Rules are appended only if the builder reports HasAnyRules, so matching alerts may still
        /// add nothing.
        /// </summary>
        private void ConvertMonitoringAlerts(V2013.SettingsData source, V2015.SettingsData destination)
        {
            try
            {
                var monitoringAlerts = GetMonitoringAlerts(source.ActionAlertSettings);
                if (monitoringAlerts.Count() != 0)
                {
                    Logger.Write("Converting MonitoringAlerts");
                    MonitoringAlertsPoliciesBuilder monitoringAlertsPoliciesBuilder =
                        new MonitoringAlertsPoliciesBuilder(source.LoggingOptions.Status == V2013.LoggingStatus.Enabled);
                    foreach (var alertsData in monitoringAlerts)
                    {
                        monitoringAlertsPoliciesBuilder.AddSourceAlertData(alertsData, destinationPath);
                    }
                    if (monitoringAlertsPoliciesBuilder.HasAnyRules)
                    {
                        destination.Policies = destination.Policies ?? new List<V2015.Rule>();
                        destination.Policies = destination.Policies.Concat(monitoringAlertsPoliciesBuilder.MonitoringAlertRules);
                    }
                    Logger.Write("MonitoringAlerts were converted successfully");
                }
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to convert MonitoringAlerts: {0}", ex);
            }
        }

        /// <summary>
        /// Same flow as the monitoring alerts, over the three bandwidth alert types, with rules
        /// taken from BandwidthAlertRules.
        /// </summary>
        private void ConvertBandwidthAlerts(V2013.SettingsData source, V2015.SettingsData destination)
        {
            try
            {
                var bandwidthAlerts = GetBandwidthAlerts(source.ActionAlertSettings);
                if (bandwidthAlerts.Count() != 0)
                {
                    Logger.Write("Converting BandwidthAlerts");
                    BandwidthAlertsPolicyBuilder bandwidthAlertsPoliciesBuilder =
                        new BandwidthAlertsPolicyBuilder(source.LoggingOptions.Status == V2013.LoggingStatus.Enabled);
                    foreach (var alertsData in bandwidthAlerts)
                    {
                        bandwidthAlertsPoliciesBuilder.AddSourceAlertData(alertsData, destinationPath);
                    }
                    if (bandwidthAlertsPoliciesBuilder.HasAnyRules)
                    {
                        destination.Policies = destination.Policies ?? new List<V2015.Rule>();
                        destination.Policies = destination.Policies.Concat(bandwidthAlertsPoliciesBuilder.BandwidthAlertRules);
                    }
                    Logger.Write("BandwidthAlerts were converted successfully");
                } 
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to convert BandwidthAlerts: {0}", ex);
            }
        }

        private static void ConvertSecurityAlerts(V2013.SettingsData source)
        {
            try
            {
                var securityAlerts = GetSecurityAlerts(source.ActionAlertSettings);
                securityAlerts.Count();
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to convert BandwidthAlerts: {0}", ex);
            }
        }

        /// <summary>
        /// Where is deferred, so the filter runs each time the result is enumerated, against the
        /// source list as it stands then.
        /// </summary>
        private static IEnumerable<V2013.ActionAlertSettings> GetMonitoringAlerts(IEnumerable<V2013.ActionAlertSettings> alertsSettings)
        {
            return alertsSettings.Where(alert => IsMonitoringAlert(alert));
        }

        /// <summary>
        /// Only AccessedCategoriesAlertSettings counts as a monitoring alert.
        /// </summary>
        private static bool IsMonitoringAlert(V2013.ActionAlertSettings alert)
        {
            return alert.AlertType == V2013.ActionAlertType.AccessedCategoriesAlertSettings;
        }

        private static IEnumerable<V2013.ActionAlertSettings> GetBandwidthAlerts(IEnumerable<V2013.ActionAlertSettings> alertsSettings)
        {
            return alertsSettings.Where(alert => IsBandwidthAlert(alert));
        }

        /// <summary>
        /// Any of three types counts as bandwidth; for example, a BandwithContentTypesAlertSettings
        /// alert goes to the bandwidth builder, not the monitoring one. Alerts matching neither
        /// this nor the monitoring predicate reach neither builder.
        /// </summary>
        private static bool IsBandwidthAlert(V2013.ActionAlertSettings alert)
        {
            return alert.AlertType == V2013.ActionAlertType.BandwithCategoriesAlertSettings ||
                   alert.AlertType == V2013.ActionAlertType.BandwithContentTypesAlertSettings ||
                   alert.AlertType == V2013.ActionAlertType.BandwithAlertSettings;
        }

        private static IEnumerable<V2013.ActionAlertSettings> GetSecurityAlerts(IEnumerable<V2013.ActionAlertSettings> alertsSettings)
        {
            return alertsSettings.Where(alert => IsSecurityAlert(alert));
        }

        private static bool IsSecurityAlert(V2013.ActionAlertSettings alert)
        {
            return alert.AlertType == V2013.ActionAlertType.SecurityAlertSettings;
        }

        /// <summary>
        /// Runs four proxy-related conversions in order. The first three catch their own errors;
        /// the gateway copy has no handler.
        /// </summary>
        public void ConvertProxySettings(V2013.SettingsData source, V2015.SettingsData destination)
        {
            ConvertGeneralProxySettings(source, destination);
            ConvertHttpsProxySettings(source, destination);
            ConvertProxyCacheSettings(source, destination);
            ConvertGatewaySettings(source, destination);
        }

        /// <summary>
        /// A direct assignment with no null check, so a null source value simply becomes null in
        /// the destination.
        /// </summary>
        private static void ConvertGatewaySettings(V2013.SettingsData source, V2015.SettingsData destination)
        {
            destination.ExternalInterface = source.ExternalInterface;
        }

        /// <summary>
        /// A new cache object is assigned before the fields are copied, so when the source section
        /// exists the destination always gets fresh data rather than edits to an older object.
        /// </summary>
        private static void ConvertProxyCacheSettings(V2013.SettingsData source, V2015.SettingsData destination)
        {
            try
            {
                if (source.ProxyCacheSettings != null)
                {
                    Logger.Write("Converting ProxyCacheSettings");
                    destination.ProxyCacheSettingsData = new V2015.ProxyCacheSettingsData();
                    var sourceData = source.ProxyCacheSettings;
                    var destinationData = destination.ProxyCacheSettingsData;
                    destinationData.Enabled = sourceData.Enabled;
                    // Minimum cache size is 100 MBytes
                    destinationData.MaxSizeKb = sourceData.MaxSizeKb < 102400 ? 102400 : sourceData.MaxSizeKb;
                    destinationData.Path = sourceData.Path;
                    Logger.Write("ProxyCacheSettings were converted successfully");
                }
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to convert ProxyCacheSettings: {0}", ex);
            }
        }

        /// <summary>
        /// The destination object and its nested CACertificate are created up front so the field
        /// copies below have somewhere to write. The object is assigned to destination before
        /// copying, so an exception midway, such as a null source CACertificate, leaves a partly
        /// filled object in place while the failure is only logged.
        /// </summary>
        private static void ConvertHttpsProxySettings(V2013.SettingsData source, V2015.SettingsData destination)
        {
            try
            {
                if (source.ProxyHttpsSettings != null)
                {
                    Logger.Write("Converting ProxyHttpsSettings");
                    destination.ProxyHttpsSettingsData = new V2015.ProxyHttpsSettingsData() { CACertificate = new V2015.CACertificateInformation() };
                    var sourceData = source.ProxyHttpsSettings;
                    var destinationData = destination.ProxyHttpsSettingsData;
                    destinationData.InspectionEnabled = sourceData.InspectionEnabled;
                    destinationData.BlockExpiredCertificates = sourceData.BlockExpiredCertificates;
                    destinationData.ExpiredCertExtendedValidityDays = sourceData.ExpiredCertExtendedValidityDays;
                    destinationData.BlockNotYetValidCertificates = sourceData.BlockNotYetValidCertificates;
                    destinationData.CheckForCertificateRevocation = sourceData.CheckForCertificateRevocation;
                    destinationData.DisplayWarning = sourceData.DisplayWarning;
                    destinationData.DomainsExcepted = sourceData.DomainsExcepted;
                    destinationData.UsersExcepted = sourceData.UsersExcepted;
                    destinationData.IPsExcepted = sourceData.IPsExcepted;
                    destinationData.CACertificate.IssuerName = sourceData.CACertificate.IssuerName;
                    destinationData.CACertificate.EffectiveDate = sourceData.CACertificate.EffectiveDate;
                    destinationData.CACertificate.ExpirationDateString = sourceData.CACertificate.ExpirationDateString;
                    destinationData.CACertificate.RawCACertificate = sourceData.CACertificate.RawCACertificate;
                    destinationData.SslProtocolForRemoteServers = sourceData.SslProtocolForRemoteServers;
                    Logger.Write("ProxyHttpsSettings were converted successfully");
                }
            }   
            catch (Exception ex)
            {
                Logger.Write("Failed to convert ProxyHttpsSettings: {0}", ex);
            }
        }

        /// <summary>
        /// Follows the HTTPS pattern: ChainedProxyData is created with the parent, and a null
        /// source ChainedProxyData throws after the earlier fields are already set. WPAD and
        /// authentication types go through helper mappings; the rest, including the chained proxy
        /// credentials, are copied as they are.
        /// </summary>
        private static void ConvertGeneralProxySettings(V2013.SettingsData source, V2015.SettingsData destination)
        {
            try
            {
                if (source.ProxySettings != null)
                {
                    Logger.Write("Converting ProxySettings");
                    destination.ProxySettingsData = new V2015.ProxySettingsData() { ChainedProxyData = new V2015.ChainedProxyData() };
                    var sourceData = source.ProxySettings;
                    var destinationData = destination.ProxySettingsData;
                    destinationData.Interface = sourceData.Interface;
                    destinationData.Port = sourceData.Port;
                    destinationData.ListenToAllInterfaces = sourceData.ListenToAllInterfaces;
                    destinationData.UseWPADService = sourceData.UseWPADService;
                    destinationData.WPADType = DataConvertionHelper.ConvertWPADListeningType(sourceData.WPADType);
                    destinationData.AuthenticationEnabled = sourceData.AuthenticationEnabled;
                    destinationData.AuthenticationType = DataConvertionHelper.ConvertProxyAuthenticationType(sourceData.AuthenticationType);
                    destinationData.IPsThatWillNotBeAuthenticated = sourceData.IPsThatWillNotBeAuthenticated;
                    destinationData.ChainedProxyData.Enabled = sourceData.ChainedProxyData.Enabled;
                    destinationData.ChainedProxyData.Name = sourceData.ChainedProxyData.Name;
                    destinationData.ChainedProxyData.Port = sourceData.ChainedProxyData.Port;
                    destinationData.ChainedProxyData.UseAlternativeCredentials = sourceData.ChainedProxyData.UseAlternativeCredentials;
                    destinationData.ChainedProxyData.Username = sourceData.ChainedProxyData.Username;
                    destinationData.ChainedProxyData.Password = sourceData.ChainedProxyData.Password;
                    Logger.Write("ProxySettings were successfully converted");
                }
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to convert ProxySettings: {0}", ex);
            }
        }

        /// <summary>
        /// Calls GetConvertedPolicies once and appends only when it yields at least one rule. An
        /// empty result therefore leaves a null Policies as null rather than creating an empty
        /// list.
        /// </summary>
        protected void AddConvertedRules(V2015.SettingsData destination, BasePolicyBuilder builder)
        {
            var rules = builder.GetConvertedPolicies();
            if (rules.Any())
            {
                destination.Policies = destination.Policies ?? new List<V2015.Rule>();
                destination.Policies = destination.Policies.Concat(rules);
            }
        }

        /// <summary>
        /// Creates one rule when either anti-phishing or ThreatTrack is enabled; when both are off,
        /// no malicious scanning rule is added. Besides the logging flag, the builder's only input
        /// is the notification settings.
        /// </summary>
        public void ConvertMaliciousScanningSettings(V2013.SettingsData source, V2015.SettingsData destination)
        {
            try
            {
                if (source.IsAntiphishingEnabled || source.IsThreatTrackEnabled)
                {
                    Logger.Write("Creating MaliciousScanningRule");
                    var maliciousScanningPolicyBuilder = new MaliciousScanningPolicyBuilder(source.LoggingOptions.Status == V2013.LoggingStatus.Enabled);
                    maliciousScanningPolicyBuilder.CreateMaliciousScanningRule(source.MaliciousNotificationSettings);
                    destination.Policies = destination.Policies ?? new List<V2015.Rule>();
                    destination.Policies = destination.Policies.Concat(new List<V2015.Rule>() { maliciousScanningPolicyBuilder.MaliciousScanningRule });
                    Logger.Write("MaliciousScanningRule was successfully created");
                }
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to create MaliciousScanningRule: {0}", ex);
            }
        }

        /// <summary>
        /// Takes nothing from the source. The rule comes entirely from DefaultRuleCreator and,
        /// because of the call order in Convert, is appended after everything else.
        /// </summary>
        private void CreateDefaultPolicy(V2015.SettingsData destination)
        {
            try
            {
                Logger.Write("Creating DefaultRule");
                var defaultRuleCreator = new DefaultRuleCreator();
                defaultRuleCreator.CreateDefaultRule();
                destination.Policies = destination.Policies ?? new List<V2015.Rule>();
                destination.Policies = destination.Policies.Concat(new List<V2015.Rule>() { defaultRuleCreator.DefaultRule });
                Logger.Write("DefaultRule was created successfully");
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to create DefaultRule: {0}", ex);
            }
        }

        /// <summary>
        /// Sets destination.CustomFileTypes only when the static list has entries. The new List
        /// copies the current entries, so later changes to the static list do not alter the
        /// destination.
        /// </summary>
        private void ConvertCustomFileTypes(V2015.SettingsData destination)
        {
            try
            {
                if (CustomFileTypes.FileTypesList.Any())
                {
                    destination.CustomFileTypes = new V2015.FileTypesList()
                                                      {
                                                          FileTypeList =
                                                              new List<V2015.FileType>(CustomFileTypes.FileTypesList)
                                                      };
                }
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to convert CustomFileTypes: {0}", ex);
            }
        }

        /// <summary>
        /// Carries over only non-null PAC content, assigned directly with no change; a null source
        /// leaves destination.ProxyPacContent as it was.
        /// </summary>
        public void ConvertProxyPacData(V2013.SettingsData source, V2015.SettingsData destination)
        {
            try
            {
                if (source.ProxyPacContent != null)
                {
                    Logger.Write("Converting ProxyPacData");
                    destination.ProxyPacContent = source.ProxyPacContent;
                    Logger.Write("ProxyPacData were converted successfully");
                }
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to convert ProxyPacData: {0}", ex);
            }
        }
    }
}
