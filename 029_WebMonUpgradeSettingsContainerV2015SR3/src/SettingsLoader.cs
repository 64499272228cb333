/*
 * Reads an older WebMon install's settings files from disk into a single SettingsData object, one
 * category at a time. The public Load methods each take the install root and the shared target,
 * fill some of its properties, and return SettingsOptions flags for the categories that loaded;
 * the group methods OR their helpers' results together. Each category helper catches its own
 * exceptions and logs them, so one bad or missing file never stops the others. Proxy settings are
 * read as one flat ProxyConfiguration and then split by SetProxyData into separate proxy, HTTPS,
 * cache and hidden settings objects on the target.
 */
namespace WebMon.Upgrade.SettingsContainerV2015SR3
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    using WebMon.Upgrade.Common;

    /// <summary>
    /// Provides logic for loading configuration into target.
    /// </summary>
    internal static class SettingsLoader
    {
        /// <summary>
        /// Loads every report definition file from the install's Data folder, then the custom
        /// report entries file from the same folder. Returns ReportSettings only if all files load;
        /// the first failure returns None and skips the rest.
        /// </summary>
        public static SettingsOptions LoadReportSettings(string webmonPath, SettingsData target)
        {
            Logger.Write("Start loading reports settings");

            try
            {
                string path = Path.Combine(webmonPath, "Data");

                // EnumerateFiles yields full paths, so Contains tests the whole path, not only the
                // file name. The query is lazy and runs during the foreach below.
                IEnumerable<string> fileList = Directory.EnumerateFiles(path).Where(fn => fn.Contains("Report_"));
                // The list is replaced before any file is read. On a failure partway through, it
                // keeps the reports added so far even though None is returned.
                target.ReportsSettings = new List<ReportData>();

                // One loader serves every report file. It is given the WebMon.Common data contract
                // namespace and this assembly's namespace; how it uses them lives in
                // CustomNamespaceXmlLoader.
                var loader = new CustomNamespaceXmlLoader<ReportData>(
                    "http://schemas.datacontract.org/2004/07/WebMon.Common",
                    "http://schemas.datacontract.org/2004/07/WebMon.Upgrade.SettingsContainerV2015SR3");

                // Files are added in the order the file system enumerates them, and no sorting is
                // done. An exception from any single file leaves the loop and goes to the catch.
                foreach (string currentFile in fileList)
                {
                    target.ReportsSettings.Add(loader.GetObject(currentFile));
                }

                // This runs only after every report file loaded. If it throws, ReportsSettings
                // stays filled but CustomReportEntries keeps its previous value and the method
                // still returns None.
                string customReportsPath = Path.Combine(path, Resources.FileName_CustomReports);
                target.CustomReportEntries = LoadReportsEntries(customReportsPath);

                Logger.Write("Reports settings were loaded successfully");
                return SettingsOptions.ReportSettings;
            }
            catch (Exception ex)
            {
                // The whole exception is logged, stack trace included, and not rethrown, so
                // callers see only the None result.
                Logger.Write("Failed to load reports settings: {0}", ex);
                return SettingsOptions.None;
            }
        }

        /// <summary>
        /// Deserializes the custom reports file using the same two namespaces as the report files.
        /// Exceptions propagate to LoadReportSettings, which catches them.
        /// </summary>
        private static ReportsEntries LoadReportsEntries(string pathToFile)
        {
            var loader = new CustomNamespaceXmlLoader<ReportsEntries>(
                    "http://schemas.datacontract.org/2004/07/WebMon.Common",
                    "http://schemas.datacontract.org/2004/07/WebMon.Upgrade.SettingsContainerV2015SR3");
            return loader.GetObject(pathToFile);
        }

        /// <summary>
        /// Each helper is independent, so the result holds only the flags of those that succeeded.
        /// For example, if activity logging fails but the other two load, the result is
        /// AuthorizationSettings | MiscellaneousSettings.
        /// </summary>
        public static SettingsOptions LoadGeneralSettings(string webmonPath, SettingsData target)
        {
            // None is the starting value, so an all-failed run returns None.
            var loadedCategories = SettingsOptions.None;
            loadedCategories |= LoadAuthorizationSettings(webmonPath, target);
            loadedCategories |= LoadActivityLoggingSettings(webmonPath, target);
            loadedCategories |= LoadMiscellaneousSettings(webmonPath, target);

            // The license key adds no flag, so a failed license read does not change what this
            // method reports.
            LoadLicenseKey(webmonPath, target);
            return loadedCategories;
        }

        /// <summary>
        /// Deserializes the authorization settings file into the target. If deserialization throws,
        /// the assignment never happens and target.AuthorizationSettings keeps its earlier value.
        /// </summary>
        private static SettingsOptions LoadAuthorizationSettings(string webmonPath, SettingsData target)
        {
            try
            {
                Logger.Write("Loading AuthorizationSettings");
                var manager = new DataContractSerializerUtility<AuthorizationSettingsData>();
                string fullPath = Path.Combine(webmonPath, Resources.FilePath_AuthorizationSettings);

                // The right side is evaluated before the assignment, so the target is written only
                // if Deserialize returns.
                target.AuthorizationSettings = manager.Deserialize(fullPath);
                Logger.Write("AuthorizationSettings were loaded successfully");
                return SettingsOptions.AuthorizationSettings;
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to load AuthorizationSettings: {0}", ex);
                return SettingsOptions.None;
            }
        }

        /// <summary>
        /// Same pattern as the other helpers: one file, one target property, and one flag on
        /// success or None after a logged exception.
        /// </summary>
        private static SettingsOptions LoadActivityLoggingSettings(string webmonPath, SettingsData target)
        {
            try
            {
                Logger.Write("Loading ActivityLoggingSettings");
                var manager = new DataContractSerializerUtility<ActivityLogging>();
                string fullPath = Path.Combine(webmonPath, Resources.FilePath_ActivityLogging);

                target.ActivityLogging = manager.Deserialize(fullPath);
                Logger.Write("ActivityLoggingSettings were loaded successfully");
                return SettingsOptions.ActivityLoggingSettings;
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to load ActivityLoggingSettings: {0}", ex);
                return SettingsOptions.None;
            }
        }

        /// <summary>
        /// Reads the miscellaneous settings file into target.Miscellaneous. Failure is logged and
        /// returns None without touching the property.
        /// </summary>
        private static SettingsOptions LoadMiscellaneousSettings(string webmonPath, SettingsData target)
        {
            try
            {
                Logger.Write("Saving MiscellaneousSettings");
                var manager = new DataContractSerializerUtility<Miscellaneous>();
                string fullPath = Path.Combine(webmonPath, Resources.FilePath_Miscellaneous);

                target.Miscellaneous = manager.Deserialize(fullPath);
                Logger.Write("MiscellaneousSettings were loaded successfully");
                return SettingsOptions.MiscellaneousSettings;
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to load MiscellaneousSettings: {0}", ex);
                return SettingsOptions.None;
            }
        }

        /// <summary>
        /// Reads the license file into target.Licensing. It returns nothing, so callers cannot tell
        /// from the result whether it worked; only the log shows a failure.
        /// </summary>
        private static void LoadLicenseKey(string webmonPath, SettingsData target)
        {
            try
            {
                Logger.Write("Loading License Key");
                var manager = new DataContractSerializerUtility<Licensing>();
                string fullPath = Path.Combine(webmonPath, Resources.FilePath_LicenseKey);

                // On an exception, Licensing keeps whatever an earlier call stored.
                target.Licensing = manager.Deserialize(fullPath);
                Logger.Write("LicenseKey was loaded successfully");
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to load LicenseKey: {0}", ex);
            }
        }

        /// <summary>
        /// Loads proxy and then database settings. Neither depends on the other, and the result ORs
        /// whichever flags succeeded.
        /// </summary>
        public static SettingsOptions LoadCoreSettings(string webmonPath, SettingsData target)
        {
            var loadedCategories = SettingsOptions.None;
            loadedCategories |= LoadProxySettings(webmonPath, target);
            loadedCategories |= LoadDatabaseSettings(webmonPath, target);
            return loadedCategories;
        }

        /// <summary>
        /// Reads the proxy configuration through Serializer rather than
        /// DataContractSerializerUtility, then spreads it over several target properties via
        /// SetProxyData.
        /// </summary>
        private static SettingsOptions LoadProxySettings(string webmonPath, SettingsData target)
        {
            try
            {
                Logger.Write("Loading Proxy Settings");
                string fullPath = Path.Combine(webmonPath, Resources.FilePath_ProxyConfiguration);

                // DeserializeObject returns object, so the explicit cast throws
                // InvalidCastException if the file yields another type; that lands in the catch
                // below.
                ProxyConfiguration configuration =
                    (ProxyConfiguration)Serializer.DeserializeObject(fullPath, typeof(ProxyConfiguration));

                // If this throws partway, the target properties written so far stay set while the
                // method returns None.
                SetProxyData(configuration, target);

                Logger.Write("Proxy Settings were loaded successfully");
                return SettingsOptions.ProxySettings;
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to load Proxy Settings: {0}", ex);
                return SettingsOptions.None;
            }
        }

        /// <summary>
        /// Reads the database settings file into target.DatabaseSettings, returning
        /// DatabaseSettings on success and None after a logged failure.
        /// </summary>
        private static SettingsOptions LoadDatabaseSettings(string webmonPath, SettingsData target)
        {
            try
            {
                Logger.Write("Loading Database Settings");
                var manager = new DataContractSerializerUtility<DatabaseSettings>();
                string fullPath = Path.Combine(webmonPath, Resources.FilePath_DatabaseSettings);

                target.DatabaseSettings = manager.Deserialize(fullPath);
                Logger.Write("Database Settings were loaded successfully");
                return SettingsOptions.DatabaseSettings;
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to load Database Settings: {0}", ex);
                return SettingsOptions.None;
            }
        }

        /// <summary>
        /// Runs the general group and then six more category helpers. The result is the OR of all
        /// their flags, so any subset of categories can be reported as loaded.
        /// </summary>
        public static SettingsOptions LoadAdvancedSettings(string webmonPath, SettingsData target)
        {
            var loadedCategories = SettingsOptions.None;
            // This already calls LoadLicenseKey once, as part of the general group.
            loadedCategories |= LoadGeneralSettings(webmonPath, target);
            loadedCategories |= LoadAutoUpdateSettings(webmonPath, target);
            loadedCategories |= LoadSecuritySettings(webmonPath, target);
            loadedCategories |= LoadNotificationSettings(webmonPath, target);
            loadedCategories |= LoadSearchesSettings(webmonPath, target);
            loadedCategories |= LoadAgentListenerSettings(webmonPath, target);
            loadedCategories |= LoadAgentInfoSettings(webmonPath, target);

            // This is the second license read in this call. If it fails, Licensing keeps the value
            // from the first read inside LoadGeneralSettings.
            LoadLicenseKey(webmonPath, target);
            // The info modal flags add no flag to the result, so their absence or failure is
            // invisible to the caller.
            LoadInfoModalFlags(webmonPath, target);

            return loadedCategories;
        }

        /// <summary>
        /// Reads the auto update settings file into target.AutoUpdateSettings. On failure the
        /// property is left unchanged and None is returned.
        /// </summary>
        private static SettingsOptions LoadAutoUpdateSettings(string webmonPath, SettingsData target)
        {
            try
            {
                Logger.Write("Saving AutoUpdate Settings");
                var manager = new DataContractSerializerUtility<AutoUpdateSettings>();
                string fullPath = Path.Combine(webmonPath, Resources.FilePath_AutoUpdateSettings);

                target.AutoUpdateSettings = manager.Deserialize(fullPath);
                Logger.Write("AutoUpdate Settings were loaded successfully");
                return SettingsOptions.AutoUpdateSettings;
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to load AutoUpdate Settings: {0}", ex);
                return SettingsOptions.None;
            }
        }

        /// <summary>
        /// Reads the security engines file into target.SecurityEnginesSettings and reports the
        /// SecurityEnginesSettings flag on success.
        /// </summary>
        private static SettingsOptions LoadSecuritySettings(string webmonPath, SettingsData target)
        {
            try
            {
                Logger.Write("Saving Security Settings");
                var manager = new DataContractSerializerUtility<SecurityEnginesSettings>();
                string fullPath = Path.Combine(webmonPath, Resources.FilePath_SecurityEnginesSettings);

                target.SecurityEnginesSettings = manager.Deserialize(fullPath);
                Logger.Write("Security Settings were loaded successfully");
                return SettingsOptions.SecurityEnginesSettings;
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to load Security Settings: {0}", ex);
                return SettingsOptions.None;
            }
        }

        /// <summary>
        /// Reads the notification settings file into target.NotificationsSettingsData and reports
        /// the NotificationsSettings flag on success.
        /// </summary>
        private static SettingsOptions LoadNotificationSettings(string webmonPath, SettingsData target)
        {
            try
            {
                Logger.Write("Saving Notification Settings");
                var manager = new DataContractSerializerUtility<NotificationsSettingsData>();
                string fullPath = Path.Combine(webmonPath, Resources.FilePath_NotificationSettingsData);

                target.NotificationsSettingsData = manager.Deserialize(fullPath);
                Logger.Write("Notification Settings were loaded successfully");
                return SettingsOptions.NotificationsSettings;
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to load Notification Settings: {0}", ex);
                return SettingsOptions.None;
            }
        }

        /// <summary>
        /// Reads the search terms file into target.SearchTermsSettingsData and reports the
        /// SearchTermsSettings flag on success.
        /// </summary>
        private static SettingsOptions LoadSearchesSettings(string webmonPath, SettingsData target)
        {
            try
            {
                Logger.Write("Saving Searches Settings");
                var manager = new DataContractSerializerUtility<SearchTermsSettingsData>();
                string fullPath = Path.Combine(webmonPath, Resources.FilePath_SearchSettingsData);

                target.SearchTermsSettingsData = manager.Deserialize(fullPath);
                Logger.Write("Searches Settings were loaded successfully");
                return SettingsOptions.SearchTermsSettings;
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to load Searches Settings: {0}", ex);
                return SettingsOptions.None;
            }
        }

        /// <summary>
        /// Reads the agent listener file into target.AgentListenerSettings and reports the
        /// AgentListenerSettings flag on success.
        /// </summary>
        private static SettingsOptions LoadAgentListenerSettings(string webmonPath, SettingsData target)
        {
            try
            {
                Logger.Write("Saving AgentListener Settings");
                var manager = new DataContractSerializerUtility<AgentListenerSettings>();
                string fullPath = Path.Combine(webmonPath, Resources.FilePath_AgentListenerSettings);

                target.AgentListenerSettings = manager.Deserialize(fullPath);
                Logger.Write("AgentListener Settings were loaded successfully");
                return SettingsOptions.AgentListenerSettings;
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to load AgentListener Settings: {0}", ex);
                return SettingsOptions.None;
            }
        }

        /// <summary>
        /// Reads the agents info file into target.AgentsInfoData and reports the AgentsInfoData
        /// flag on success.
        /// </summary>
        private static SettingsOptions LoadAgentInfoSettings(string webmonPath, SettingsData target)
        {
            try
            {
                Logger.Write("Saving AgentInfo Settings");
                var manager = new DataContractSerializerUtility<AgentsInfoData>();
                string fullPath = Path.Combine(webmonPath, Resources.FilePath_AgentsInfoData);

                target.AgentsInfoData = manager.Deserialize(fullPath);
                Logger.Write("AgentInfo Settings were loaded successfully");
                return SettingsOptions.AgentsInfoData;
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to load AgentInfo Settings: {0}", ex);
                return SettingsOptions.None;
            }
        }

        /// <summary>
        /// Unlike the other helpers, this checks that the file exists first, so a missing file is
        /// logged as nothing to load, not as a failure.
        /// </summary>
        private static void LoadInfoModalFlags(string webmonPath, SettingsData target)
        {
            string fullPath = Path.Combine(webmonPath, Resources.FilePath_InfoModalFlags);

            // A file deleted between this check and the read still throws, and that exception is
            // caught below.
            if (!File.Exists(fullPath))
            {
                Logger.Write("InfoModalFlags does not exists. Nothing to load");
                return;
            }

            try
            {
                Logger.Write("Saving InfoModalFlags Settings");
                var manager = new DataContractSerializerUtility<InfoModalFlags>();

                target.InfoModalFlags = manager.Deserialize(fullPath);
                Logger.Write("InfoModalFlags Settings were loaded successfully");
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to load InfoModalFlags Settings: {0}", ex);
            }
        }

        /// <summary>
        /// Deserializes the filter rules file as a List of Rule into target.Policies, returning
        /// Policies on success.
        /// </summary>
        public static SettingsOptions LoadPoliciesSettings(string webmonPath, SettingsData target)
        {
            try
            {
                Logger.Write("Loading Policies Settings");
                var manager = new DataContractSerializerUtility<List<Rule>>();
                string fullPath = Path.Combine(webmonPath, Resources.FilePath_FilterRules);

                target.Policies = manager.Deserialize(fullPath);
                Logger.Write("Policies Settings were loaded successfully");
                return SettingsOptions.Policies;
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to load Policies Settings: {0}", ex);
                return SettingsOptions.None;
            }
        }

        /// <summary>
        /// Deserializes the remote rules file as IEnumerable of RemoteRule into
        /// target.RemotePolicies, returning RemotePolicies on success.
        /// </summary>
        public static SettingsOptions LoadRemotePoliciesSettings(string webmonPath, SettingsData target)
        {
            try
            {
                Logger.Write("Saving RemotePolicies Settings");
                var manager = new DataContractSerializerUtility<IEnumerable<RemoteRule>>();
                string fullPath = Path.Combine(webmonPath, Resources.FilePath_RemoteRules);

                target.RemotePolicies = manager.Deserialize(fullPath);
                Logger.Write("RemotePolicies Settings were loaded successfully");
                return SettingsOptions.RemotePolicies;
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to load RemotePolicies Settings: {0}", ex);
                return SettingsOptions.None;
            }
        }

        /// <summary>
        /// Reads the custom file types list into target.CustomFileTypes. Its success flag is
        /// Policies, so it cannot be told apart from LoadPoliciesSettings in the result.
        /// </summary>
        public static SettingsOptions LoadCustomFileTypes(string webmonPath, SettingsData target)
        {
            try
            {
                Logger.Write("Saving CustomFileTypes");
                var manager = new DataContractSerializerUtility<FileTypesList>();
                string fullPath = Path.Combine(webmonPath, Resources.FilePath_CustomFileTypes);

                target.CustomFileTypes = manager.Deserialize(fullPath);
                Logger.Write("CustomFileTypes were loaded successfully");
                return SettingsOptions.Policies;
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to load CustomFileTypes: {0}", ex);
                return SettingsOptions.None;
            }
        }

        /// <summary>
        /// Stores the PAC file's full text unparsed in target.ProxyPacContent.
        /// </summary>
        public static SettingsOptions LoadProxyPac(string webmonPath, SettingsData target)
        {
            try
            {
                Logger.Write("Loading Proxypac.pac");

                string fullPath = Path.Combine(webmonPath, Resources.FilePath_ProxyPac);
                // The using block closes the reader even when ReadToEnd throws.
                using (var stream = new StreamReader(fullPath))
                {
                    target.ProxyPacContent = stream.ReadToEnd();
                }

                Logger.Write("Proxypac were loaded successfully");
                return SettingsOptions.ProxyPac;
            }
            catch (Exception ex)
            {
                // Only the exception message is logged here, not the full exception as in the
                // other helpers.
                Logger.Write("Failed to load ProxyPac: {0}", ex.Message);
                return SettingsOptions.None;
            }
        }

        /// <summary>
        /// Copies the flat proxy configuration into four freshly created settings objects on the
        /// target. Each object replaces any earlier one, and fields not set here keep their type
        /// defaults.
        /// </summary>
        private static void SetProxyData(ProxyConfiguration config, SettingsData target)
        {
            target.ExternalInterface = config.ExternalInterface;

            target.ProxySettingsData = new ProxySettingsData();
            var proxySettings = target.ProxySettingsData;
            if (string.Compare(config.ProxyInterface, "0.0.0.0") == 0)
            {
                proxySettings.ListenToAllInterfaces = true;
            }
            else
            {
                proxySettings.Interface = config.ProxyInterface;
            }

            proxySettings.Port = config.PortNumber;
            proxySettings.NetworkConfiguration = config.NetworkConfiguration;
            proxySettings.UseWPADService = config.UseWPADService;

            // Only the exact string "None" disables authentication. A null or differently cased
            // value enables it and is mapped by GetAuthenticationType.
            if (string.Compare(config.AuthenticationType, "None") == 0)
            {
                proxySettings.AuthenticationEnabled = false;
            }
            else
            {
                proxySettings.AuthenticationEnabled = true;
                proxySettings.AuthenticationType = GetAuthenticationType(config.AuthenticationType);
            }

            proxySettings.IPsThatWillNotBeAuthenticated = config.IPsThatWillNotBeAuthenticated;

            // True publishes the IP and false publishes the host name; no third state exists.
            proxySettings.WPADType = config.UseProxyAsIP ? WPADListeningType.PublishIP : WPADListeningType.PublishHostName;

            // A null or empty ChainedProxyName disables chaining and stores an empty Name. A
            // non-empty user name turns on alternative credentials. The user name and encrypted
            // password are copied as they are, even when chaining is off.
            proxySettings.ChainedProxyData = new ChainedProxyData
            {
                Enabled = !string.IsNullOrEmpty(config.ChainedProxyName),
                Name = string.IsNullOrEmpty(config.ChainedProxyName) ? string.Empty : config.ChainedProxyName,
                Port = config.ChainedProxyPort,

                UseAlternativeCredentials = !string.IsNullOrEmpty(config.ChainedProxyUserName),
                Username = config.ChainedProxyUserName,
                Password = config.ChainedProxyEncryptedPassword,
            };

            target.ProxyHttpsSettingsData = new ProxyHttpsSettingsData();
            var httpsSettings = target.ProxyHttpsSettingsData;
            httpsSettings.InspectionEnabled = config.EnableHTTPSInspection;

            httpsSettings.BlockExpiredCertificates = config.BlockExpiredCertificates;
            httpsSettings.ExpiredCertExtendedValidityDays = config.ExpiredCertExtendedValidityDays;

            httpsSettings.BlockNotYetValidCertificates = config.BlockNotYetValidCertificates;
            httpsSettings.CheckForCertificateRevocation = config.CheckForCertificateRevocation;

            httpsSettings.DisplayWarning = config.DisplayHttpsWarning;

            httpsSettings.DomainsExcepted = config.DomainsExceptedFromHTTPSInspection;
            httpsSettings.UsersExcepted = config.UsersExceptedFromHTTPSInspection;
            httpsSettings.IPsExcepted = config.UserIPsExceptedFromHTTPSInspection;

            // Only the raw certificate is carried over; the rest of CACertificateInformation keeps
            // its defaults.
            httpsSettings.CACertificate = new CACertificateInformation { RawCACertificate = config.RawCACertificate };

            httpsSettings.SslProtocolForRemoteServers = config.SslProtocolForRemoteServers;

            // The cache size is copied unchanged, so it stays in kilobytes.
            target.ProxyCacheSettingsData = new ProxyCacheSettingsData();
            var cacheSettings = target.ProxyCacheSettingsData;
            cacheSettings.Enabled = config.IsCacheActive;
            cacheSettings.Path = config.ProxyCachePath;
            cacheSettings.MaxSizeKb = config.MaxCacheSizeKb;

            target.ProxyHiddenSettingsData = new ProxyHiddenSettingsData();
            target.ProxyHiddenSettingsData.SetProxyHTTPHeaders = config.SetProxyHTTPHeaders;
        }

        /// <summary>
        /// Maps an authentication name to the proxy enum. Only the exact, case-sensitive
        /// "Negotiate" gives Integrated; every other string, including null, gives Basic.
        /// </summary>
        private static ProxyAuthenticationType GetAuthenticationType(string authentication)
        {
            if (string.Compare("Negotiate", authentication) == 0)
            {
                return ProxyAuthenticationType.Integrated;
            }

            return ProxyAuthenticationType.Basic;
        }
    }
}
