/*
 * Reads a WebMon installation's saved settings files, mostly XML under its Data folder, into a
 * shared SettingsData for the upgrade. Each public Load method covers one group, calls one private
 * loader per file, and ORs together the SettingsOptions flag of each file that loaded, so the
 * caller learns which parts succeeded. Every loader catches and logs its own exceptions and
 * returns None, so one broken file does not stop the rest and leaves its property as it was. The
 * groups write separate properties of target, which must be non-null, except that
 * LoadAdvancedSettings also runs the general group.
 */
namespace WebMon.Upgrade.SettingsContainerV11
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    using WebMon.Upgrade.Common;
    using WebMon.Upgrade.SettingsContainerV11.ProxyConfig;

    /// <summary>
    /// Every member is static and holds no state; all results go into the SettingsData passed in.
    /// </summary>
    public class SettingsLoader
    {
        #region Reports Settings

        /// <summary>
        /// Builds ReportsSettings from the report files and CustomReportEntries from Reports.xml,
        /// returning ReportSettings only when every one of them parsed.
        /// </summary>
        public static SettingsOptions LoadReportSettings(string webmonPath, SettingsData target)
        {
            Logger.Write("Start loading reports settings");
            try
            {
                var reportsDataPath = Path.Combine(webmonPath, "Data");
                // The filter tests the full path that EnumerateFiles returns, not just the file
                // name, and it is case-sensitive. Only the top level of Data is searched, and each
                // match is parsed as a ReportData.
                var reportSettingsFiles = Directory.EnumerateFiles(reportsDataPath).Where(fn => fn.Contains("Report_"));
                // The list is replaced before any file is read. If a later file throws, target
                // keeps the reports added so far and CustomReportEntries is left unchanged while
                // None is returned.
                target.ReportsSettings = new List<ReportData>();
                // The loader is built with the data-contract namespaces of WebMon.Common and of
                // this container, so report XML written against the first can be read into the
                // ReportData type here.
                var customNamespaceXmlLoader = new CustomNamespaceXmlLoader<ReportData>(
                    "http://schemas.datacontract.org/2004/07/WebMon.Common",
                    "http://schemas.datacontract.org/2004/07/WebMon.Upgrade.SettingsContainerV11");
                foreach (var filePath in reportSettingsFiles)
                {
                    target.ReportsSettings.Add(customNamespaceXmlLoader.GetObject(filePath));
                }

                // An exception from Reports.xml is caught below and turns the whole call into
                // None, even though ReportsSettings is already filled by then.
                target.CustomReportEntries = LoadReportsEntries(Path.Combine(reportsDataPath, "Reports.xml"));
                Logger.Write("Reports settings were loaded successfully");
                return SettingsOptions.ReportSettings;
            }
            catch (Exception e)
            {
                Logger.Write("Failed to load reports settings: {0}", e);
                return SettingsOptions.None;
            }
        }

        /// <summary>
        /// Creates a fresh loader on each call, using the same namespace pair as the report files.
        /// </summary>
        private static ReportsEntries LoadReportsEntries(string pathToFile)
        {
            var customNamespaceXmlLoader = new CustomNamespaceXmlLoader<ReportsEntries>(
                    "http://schemas.datacontract.org/2004/07/WebMon.Common",
                    "http://schemas.datacontract.org/2004/07/WebMon.Upgrade.SettingsContainerV11");
            return customNamespaceXmlLoader.GetObject(pathToFile);
        }

        #endregion Reports Settings

        #region General

        /// <summary>
        /// Example: if only ActivityLoggingSettings.xml fails, the result is AuthorizationSettings
        /// | MiscellaneousSettings, and ActivityLogging keeps its previous value.
        /// </summary>
        public static SettingsOptions LoadGeneralSettings(string webmonPath, SettingsData target)
        {
            var settingsLoaded = SettingsOptions.None;

            settingsLoaded |= LoadAuthorizationSettings(webmonPath, target);
            settingsLoaded |= LoadActivityLoggingSettings(webmonPath, target);
            settingsLoaded |= LoadMiscellaneousSettings(webmonPath, target);
            // Contributes no flag. A licence failure is only logged, so the returned value does
            // not show whether Licensing was set.
            LoadLicenseKey(webmonPath, target);

            return settingsLoaded;
        }

        private static SettingsOptions LoadAuthorizationSettings(string webmonPath, SettingsData target)
        {
            try
            {
                Logger.Write("Loading AuthorizationSettings");

                var serializer = new DataContractSerializerUtility<AuthorizationSettingsData>();
                var path = Path.Combine(webmonPath, "Data", "AuthorizationSettings.xml");
                // The assignment happens only after Deserialize returns, so on failure the
                // property keeps what it held before.
                target.AuthorizationSettings = serializer.Deserialize(path);
                
                Logger.Write("AuthorizationSettings were loaded successfully");
                return SettingsOptions.AuthorizationSettings;
            }
            catch (Exception e)
            {
                Logger.Write("Failed to load AuthorizationSettings: {0}", e);
                return SettingsOptions.None;
            }
        }

        /// <summary>
        /// Reads ActivityLoggingSettings.xml into the ActivityLogging property.
        /// </summary>
        private static SettingsOptions LoadActivityLoggingSettings(string webmonPath, SettingsData target)
        {
            try
            {
                Logger.Write("Loading ActivityLoggingSettings");

                var serializer = new DataContractSerializerUtility<ActivityLogging>();
                var path = Path.Combine(webmonPath, "Data", "ActivityLoggingSettings.xml");
                target.ActivityLogging = serializer.Deserialize(path);
                
                Logger.Write("ActivityLoggingSettings were loaded successfully");
                return SettingsOptions.ActivityLoggingSettings;
            }
            catch (Exception e)
            {
                Logger.Write("Failed to load ActivityLoggingSettings: {0}", e);
                return SettingsOptions.None;
            }
        }

        /// <summary>
        /// Reads MiscellaneousSettings.xml into Miscellaneous.
        /// </summary>
        private static SettingsOptions LoadMiscellaneousSettings(string webmonPath, SettingsData target)
        {
            try
            {
                Logger.Write("Loading MiscellaneousSettings");

                var serializer = new DataContractSerializerUtility<Miscellaneous>();
                var path = Path.Combine(webmonPath, "Data", "MiscellaneousSettings.xml");
                target.Miscellaneous = serializer.Deserialize(path);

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
        /// Follows the same steps as the flagged loaders but returns nothing. It runs from both
        /// LoadGeneralSettings and LoadAdvancedSettings, so Licensing is read twice when the
        /// advanced group loads.
        /// </summary>
        private static void LoadLicenseKey(string webmonPath, SettingsData target)
        {
            try
            {
                Logger.Write("Loading License Key");

                var serializer = new DataContractSerializerUtility<Licensing>();
                var path = Path.Combine(webmonPath, "Data", "Licensing.xml");
                target.Licensing = serializer.Deserialize(path);

                Logger.Write("LicenseKey was loaded successfully");
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to load LicenseKey: {0}", ex);
            }
        }

        #endregion General

        #region Core

        /// <summary>
        /// Loads proxy settings first, then database settings, and each failure drops only its own
        /// flag. Example: with no ProxyConfig.xml, the result is DatabaseSettings alone.
        /// </summary>
        public static SettingsOptions LoadCoreSettings(string webmonPath, SettingsData target)
        {
            var settingsLoaded = SettingsOptions.None;

            settingsLoaded |= LoadProxySettings(webmonPath, target);
            settingsLoaded |= LoadDatabaseSettings(webmonPath, target);
            
            return settingsLoaded;
        }

        /// <summary>
        /// Unlike the other loaders, this reads one file into five property groups through
        /// SetProxyData.
        /// </summary>
        private static SettingsOptions LoadProxySettings(string webmonPath, SettingsData target)
        {
            try
            {
                Logger.Write("Loading Proxy Settings");
                var path = Path.Combine(webmonPath, "Data", "ProxyConfig.xml");
                // A missing ProxyConfig.xml returns None without an exception, leaving all five
                // proxy-related properties untouched.
                if (!File.Exists(path))
                {
                    Logger.Write("Proxy Settings file not found, possible cause: TMG edition.");
                    return SettingsOptions.None;
                }

                // Uses the general Serializer helper with a runtime type rather than the
                // data-contract utility. A result of any other type fails the cast and is caught
                // below.
                var config = (ProxyConfiguration)Serializer.DeserializeObject(path, typeof(ProxyConfiguration));
                // The proxy groups on target are replaced only after the file has parsed.
                SetProxyData(config, target);

                Logger.Write("Proxy Settings were loaded successfully");
                return SettingsOptions.ProxySettings;
            }
            catch (Exception e)
            {
                Logger.Write("Failed to load Proxy Settings: {0}", e);
                return SettingsOptions.None;
            }
        }

        /// <summary>
        /// Reads DatabaseSettings.xml into DatabaseSettings.
        /// </summary>
        private static SettingsOptions LoadDatabaseSettings(string webmonPath, SettingsData target)
        {
            try
            {
                Logger.Write("Loading Database Settings");

                var serializer = new DataContractSerializerUtility<DatabaseSettings>();
                var path = Path.Combine(webmonPath, "Data", "DatabaseSettings.xml");
                target.DatabaseSettings = serializer.Deserialize(path);

                Logger.Write("Database Settings were loaded successfully");
                return SettingsOptions.DatabaseSettings;
            }
            catch (Exception e)
            {
                Logger.Write("Failed to load Database Settings: {0}", e);
                return SettingsOptions.None;
            }
        }

        #endregion Core
        #region Advanced

        /// <summary>
        /// Runs the general group first, so its flags are part of this result. Example: if
        /// everything loads except SecurityEnginesSettings.xml, every flag from the general group
        /// and this group is set except SecurityEnginesSettings.
        /// </summary>
        public static SettingsOptions LoadAdvancedSettings(string webmonPath, SettingsData target)
        {
            var settingsLoaded = SettingsOptions.None;

            settingsLoaded |= LoadGeneralSettings(webmonPath, target);
            settingsLoaded |= LoadAutoUpdateSettings(webmonPath, target);
            settingsLoaded |= LoadSecuritySettings(webmonPath, target);
            settingsLoaded |= LoadNotificationSettings(webmonPath, target);
            settingsLoaded |= LoadSearchesSettings(webmonPath, target);
            settingsLoaded |= LoadAgentListenerSettings(webmonPath, target);
            settingsLoaded |= LoadAgentInfoSettings(webmonPath, target);
            // The licence and info-flag loaders add no flags, so their outcome shows only in the
            // log.
            LoadLicenseKey(webmonPath, target);
            LoadInfoModalFlags(webmonPath, target);

            return settingsLoaded;
        }

        /// <summary>
        /// Reads AutoUpdateSettings.xml into AutoUpdateSettings.
        /// </summary>
        private static SettingsOptions LoadAutoUpdateSettings(string webmonPath, SettingsData target)
        {
            try
            {
                Logger.Write("Loading AutoUpdate Settings");

                var serializer = new DataContractSerializerUtility<AutoUpdateSettings>();
                var path = Path.Combine(webmonPath, "Data", "AutoUpdateSettings.xml");
                target.AutoUpdateSettings = serializer.Deserialize(path);
                
                Logger.Write("AutoUpdate Settings were loaded successfully");
                return SettingsOptions.AutoUpdateSettings;
            }
            catch (Exception e)
            {
                Logger.Write("Failed to load AutoUpdate Settings: {0}", e);
                return SettingsOptions.None;
            }
        }

        /// <summary>
        /// Reads SecurityEnginesSettings.xml into SecurityEnginesSettings.
        /// </summary>
        private static SettingsOptions LoadSecuritySettings(string webmonPath, SettingsData target)
        {
            try
            {
                Logger.Write("Loading Security Settings");

                var serializer = new DataContractSerializerUtility<SecurityEnginesSettings>();
                var path = Path.Combine(webmonPath, "Data", "SecurityEnginesSettings.xml");
                target.SecurityEnginesSettings = serializer.Deserialize(path);
                
                Logger.Write("Security Settings were loaded successfully");
                return SettingsOptions.SecurityEnginesSettings;
            }
            catch (Exception e)
            {
                Logger.Write("Failed to load Security Settings: {0}", e);
                return SettingsOptions.None;
            }
        }

        /// <summary>
        /// The file name NotificationsSettingsData.xml matches the property name here.
        /// </summary>
        private static SettingsOptions LoadNotificationSettings(string webmonPath, SettingsData target)
        {
            try
            {
                Logger.Write("Loading Notification Settings");

                var serializer = new DataContractSerializerUtility<NotificationsSettingsData>();
                var path = Path.Combine(webmonPath, "Data", "NotificationsSettingsData.xml");
                target.NotificationsSettingsData = serializer.Deserialize(path);
                
                Logger.Write("Notification Settings were loaded successfully");
                return SettingsOptions.NotificationsSettings;
            }
            catch (Exception e)
            {
                Logger.Write("Failed to load Notification Settings: {0}", e);
                return SettingsOptions.None;
            }
        }

        private static SettingsOptions LoadSearchesSettings(string webmonPath, SettingsData target)
        {
            try
            {
                Logger.Write("Loading Searches Settings");

                var serializer = new DataContractSerializerUtility<SearchTermsSettingsData>();
                // The file name differs from the property: search terms come from
                // SearchSettingsData.xml.
                var path = Path.Combine(webmonPath, "Data", "SearchSettingsData.xml");
                target.SearchTermsSettingsData = serializer.Deserialize(path);

                Logger.Write("Searches Settings were loaded successfully");
                return SettingsOptions.SearchTermsSettings;
            }
            catch (Exception e)
            {
                Logger.Write("Failed to load Searches Settings: {0}", e);
                return SettingsOptions.None;
            }
        }

        /// <summary>
        /// Reads AgentListenerSettings.xml into AgentListenerSettings.
        /// </summary>
        private static SettingsOptions LoadAgentListenerSettings(string webmonPath, SettingsData target)
        {
            try
            {
                Logger.Write("Loading AgentListener Settings");

                var serializer = new DataContractSerializerUtility<AgentListenerSettings>();
                var path = Path.Combine(webmonPath, "Data", "AgentListenerSettings.xml");
                target.AgentListenerSettings = serializer.Deserialize(path);

                Logger.Write("AgentListener Settings were loaded successfully");
                return SettingsOptions.AgentListenerSettings;
            }
            catch (Exception e)
            {
                Logger.Write("Failed to load AgentListener Settings: {0}", e);
                return SettingsOptions.None;
            }
        }

        /// <summary>
        /// Reads AgentsInfoData.xml and reports it under the AgentsInfoData flag.
        /// </summary>
        private static SettingsOptions LoadAgentInfoSettings(string webmonPath, SettingsData target)
        {
            try
            {
                Logger.Write("Loading AgentInfo Settings");

                var serializer = new DataContractSerializerUtility<AgentsInfoData>();
                var path = Path.Combine(webmonPath, "Data", "AgentsInfoData.xml");
                target.AgentsInfoData = serializer.Deserialize(path);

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
        /// Treats InfoModalFlags.xml as optional and adds no flag to the group result.
        /// </summary>
        private static void LoadInfoModalFlags(string webmonPath, SettingsData target)
        {
            var path = Path.Combine(webmonPath, "Data", "InfoModalFlags.xml");
            // The existence check sits outside the try, so a missing file is logged as an ordinary
            // skip rather than a failure, and InfoModalFlags keeps its prior value.
            if (!File.Exists(path))
            {
                Logger.Write("InfoModalFlags does not exists. Nothing to load");
                return;
            }

            try
            {
                Logger.Write("Loading InfoModalFlags Settings");

                var serializer = new DataContractSerializerUtility<InfoModalFlags>();
                target.InfoModalFlags = serializer.Deserialize(path);
                
                Logger.Write("InfoModalFlags Settings were loaded successfully");
            }
            catch (Exception e)
            {
                Logger.Write("Failed to load InfoModalFlags Settings: {0}", e);
            }
        }

        #endregion Advanced
        #region Policies

        /// <summary>
        /// Deserializes FilterRules.xml as List&lt;Rule&gt; and stores it in the IEnumerable
        /// Policies property.
        /// </summary>
        public static SettingsOptions LoadPoliciesSettings(string webmonPath, SettingsData target)
        {
            try
            {
                Logger.Write("Loading Policies Settings");

                var serializer = new DataContractSerializerUtility<List<Rule>>();
                var path = Path.Combine(webmonPath, "Data", "FilterRules.xml");
                target.Policies = serializer.Deserialize(path);

                Logger.Write("Policies Settings were loaded successfully");
                return SettingsOptions.Policies;
            }
            catch (Exception e)
            {
                Logger.Write("Failed to load Policies Settings: {0}", e);
                return SettingsOptions.None;
            }
        }

        /// <summary>
        /// Remote rules come from RemoteRules.xml and are deserialized with
        /// IEnumerable&lt;RemoteRule&gt; as the declared type.
        /// </summary>
        public static SettingsOptions LoadRemotePoliciesSettings(string webmonPath, SettingsData target)
        {
            try
            {
                Logger.Write("Loading RemotePolicies Settings");

                var serializer = new DataContractSerializerUtility<IEnumerable<RemoteRule>>();
                var path = Path.Combine(webmonPath, "Data", "RemoteRules.xml");
                target.RemotePolicies = serializer.Deserialize(path);

                Logger.Write("RemotePolicies Settings were loaded successfully");
                return SettingsOptions.RemotePolicies;
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to load RemotePolicies Settings: {0}", ex);
                return SettingsOptions.None;
            }
        }

        #endregion Policies
        #region Content Control Lists

        /// <summary>
        /// CustomFileTypes.xml is optional. Its absence is logged and still returns the Policies
        /// flag, and only an exception returns None.
        /// </summary>
        public static SettingsOptions LoadCustomFileTypes(string webmonPath, SettingsData target)
        {
            try
            {
                Logger.Write("Loading CustomFileTypes");

                // The serializer is created before the existence check, so it is built even when
                // there is no file to read.
                var serializer = new DataContractSerializerUtility<FileTypesList>();
                var path = Path.Combine(webmonPath, "Data", "CustomFileTypes.xml");
                if (File.Exists(path))
                {
                    target.CustomFileTypes = serializer.Deserialize(path);
                    Logger.Write("CustomFileTypes were loaded successfully");
                }
                else
                {
                    Logger.Write("CustomFileTypes doesn't exist. CustomFileTypes is not loaded.");
                }

                return SettingsOptions.Policies;
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to load CustomFileTypes: {0}", ex);
                return SettingsOptions.None;
            }
        }

        /// <summary>
        /// Reads proxypac.pac from the installation root, not from Data, as raw text into
        /// ProxyPacContent. Absence returns None without an exception.
        /// </summary>
        public static SettingsOptions LoadProxyPac(string webmonPath, SettingsData target)
        {
            try
            {
                Logger.Write("Loading Proxypac.pac");

                var filepath = Path.Combine(webmonPath, "proxypac.pac");
                if (!File.Exists(filepath))
                {
                    Logger.Write("Proxypac was not found, possible cause: TMG edition.");
                    return SettingsOptions.None;
                }

                // A StreamReader with no encoding argument detects a byte-order mark and otherwise
                // reads UTF-8. The using block closes the file before the success log.
                using (var sr = new StreamReader(filepath))
                {
                    target.ProxyPacContent = sr.ReadToEnd();
                }
                
                Logger.Write("Proxypac loaded successfully");
                return SettingsOptions.ProxyPac;
            }
            catch (Exception e)
            {
                // Unlike the other loaders, this logs only the exception message, without the
                // exception type or stack trace.
                Logger.Write("Failed to load ProxyPac: {0}", e.Message);
                return SettingsOptions.None;
            }
        }

        #endregion
        #region Private Methods

        /// <summary>
        /// Maps the flat ProxyConfiguration onto five new objects, one for each proxy property
        /// group of target. Each object is created fresh, so earlier values for these groups are
        /// discarded, and any member not copied here keeps its type default.
        /// </summary>
        private static void SetProxyData(ProxyConfiguration config, SettingsData target)
        {
            target.ProxySettingsData = new ProxySettingsData();

            var proxyData = target.ProxySettingsData;

            if (string.Compare(config.ProxyInterface, "0.0.0.0") == 0)
            {
                proxyData.ListenToAllInterfaces = true;
            }
            else
            {
                proxyData.Interface = config.ProxyInterface;
            }

            proxyData.Port = config.PortNumber;  
            proxyData.UseWPADService = config.UseWPADService;      
                    
            // Only the exact text None disables authentication, and AuthenticationType then keeps
            // its default. Example: Basic gives enabled with Basic, while NTLM, lower-case none or
            // null all give enabled with Integrated through GetAuthenticationType.
            if (string.Compare(config.AuthenticationType, "None") == 0)
            {
                proxyData.AuthenticationEnabled = false;
            }
            else
            {
                proxyData.AuthenticationEnabled = true;
                proxyData.AuthenticationType = GetAuthenticationType(config.AuthenticationType);
            }

            proxyData.IPsThatWillNotBeAuthenticated = config.IPsThatWillNotBeAuthenticated;
            proxyData.HostsThatWillNotBeAuthenticated = config.HostsThatWillNotBeAuthenticated;
            
            // False selects PublishHostName, and any other value selects PublishIP.
            proxyData.WPADType = config.UseProxyAsIP == false ? WPADListeningType.PublishHostName : WPADListeningType.PublishIP;
            
            // A null or empty chained proxy name disables chaining and is stored as an empty
            // string, while the port is copied either way. Alternative credentials count as used
            // whenever a user name is present, and the password is carried over in its stored
            // encrypted form.
            proxyData.ChainedProxyData = new ChainedProxyData
            {
                Enabled = !string.IsNullOrEmpty(config.ChainedProxyName),
                Name = string.IsNullOrEmpty(config.ChainedProxyName) ? string.Empty : config.ChainedProxyName,
                Port = config.ChainedProxyPort,
                UseAlternativeCredentials = !string.IsNullOrEmpty(config.ChainedProxyUserName),
                Username = config.ChainedProxyUserName,
                Password = config.ChainedProxyEncryptedPassword
            };

            proxyData.NetworkConfiguration = config.NetworkConfiguration;
            proxyData.NetMask = config.NetMask;
            proxyData.AuthenticationCacheInactiveUsersRemovalSec = config.AuthenticationCacheInactiveUsersRemovalSec;

            target.TransparentProxySettingsData = new TransparentProxySettingsData();
            var transparentSettingsData = target.TransparentProxySettingsData;

            // Uses the same None rule as the main proxy, but AuthenticationType is set in every
            // case. For None this yields ProxyAuthenticationType.None, and a null type gives
            // enabled with Integrated.
            transparentSettingsData.AuthenticationEnabled = string.Compare(config.TransparentAuthenticationType, "None") == 0 ? false : true;
            transparentSettingsData.InheritGeneralProxyAuthSettings = config.InheritGeneralProxyAuthSettings;
            transparentSettingsData.Enabled = config.IsTransparentProxyActive;
            transparentSettingsData.AuthenticationExceptedIPs = config.TransparentAuthenticationExceptedIPs;
            transparentSettingsData.AuthenticationType = GetAuthenticationType(config.TransparentAuthenticationType);
            transparentSettingsData.TransparentProxyExceptedClientIPs = config.TransparentProxyExceptedClientIPs;
            transparentSettingsData.TransparentProxyPort = config.TransparentProxyPort;

            target.ProxyHttpsSettingsData = new ProxyHttpsSettingsData();
            var httpsProxyData = target.ProxyHttpsSettingsData;

            httpsProxyData.InspectionEnabled = config.EnableHTTPSInspection;
            httpsProxyData.BlockExpiredCertificates = config.BlockExpiredCertificates;
            httpsProxyData.ExpiredCertExtendedValidityDays = config.ExpiredCertExtendedValidityDays;
            httpsProxyData.BlockNotYetValidCertificates = config.BlockNotYetValidCertificates;
            httpsProxyData.CheckForCertificateRevocation = config.CheckForCertificateRevocation;
            httpsProxyData.DisplayWarning = config.DisplayHttpsWarning;
            httpsProxyData.DomainsExcepted = config.DomainsExceptedFromHTTPSInspection;
            httpsProxyData.UsersExcepted = config.UsersExceptedFromHTTPSInspection;
            httpsProxyData.IPsExcepted = config.UserIPsExceptedFromHTTPSInspection;
            // Only the raw certificate is copied into a new CACertificateInformation, and its
            // other members keep their defaults.
            httpsProxyData.CACertificate = new CACertificateInformation
            {
                RawCACertificate = config.RawCACertificate
            };
            httpsProxyData.SslProtocolForRemoteServers = config.SslProtocolForRemoteServers;

            // Cache settings are copied one to one, with the size staying in kilobytes.
            target.ProxyCacheSettingsData = new ProxyCacheSettingsData();
            var proxyCacheSettingsData = target.ProxyCacheSettingsData;

            proxyCacheSettingsData.Enabled = config.IsCacheActive;
            proxyCacheSettingsData.Path = config.ProxyCachePath;
            proxyCacheSettingsData.MaxSizeKb = config.MaxCacheSizeKb;
            proxyCacheSettingsData.CacheWhiteList = config.CacheWhiteList;

            // The hidden group receives only the proxy HTTP header flag.
            target.ProxyHiddenSettingsData = new ProxyHiddenSettingsData();
            target.ProxyHiddenSettingsData.SetProxyHTTPHeaders = config.SetProxyHTTPHeaders;
        }

        /// <summary>
        /// Matches the stored text case-sensitively. None and Basic map to their own values, and
        /// every other string, including null or empty, falls through to Integrated.
        /// </summary>
        private static ProxyAuthenticationType GetAuthenticationType(string authentication)
        {
            if (string.Compare("None", authentication) == 0)
            {
                return ProxyAuthenticationType.None;
            }

            if (string.Compare("Basic", authentication) == 0)
            {
                return ProxyAuthenticationType.Basic;
            }

            return ProxyAuthenticationType.Integrated;
        }

        #endregion Private Methods
    }
}
