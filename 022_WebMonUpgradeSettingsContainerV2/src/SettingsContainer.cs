/*
 * Migrates the V2015 settings layout. It reads every settings area from an installation folder
 * into one SettingsData object, can round-trip that object through a single data-contract
 * container file, and writes chosen areas back out as separate files. LoadFromPath first zips a
 * copy of the Data folder and its Alerting subfolder, then runs each loader and ORs together the
 * SettingsOptions flags they return. SaveToPath stores the target folder in a field that every
 * private save method reads, then runs the savers in a fixed sequence. Each saver checks its own
 * option flag and a non-null data section, and catches and logs its own exceptions, so one failing
 * area does not stop the rest. Report files are rewritten after serialization so their XML
 * namespace is the target's rather than this assembly's.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WebMon.Upgrade.SettingsContainerV2015.Properties;
using System.IO;
using WebMon.Upgrade.Common;
using ICSharpCode.SharpZipLib.Zip;
using System.Security.Authentication;

namespace WebMon.Upgrade.SettingsContainerV2015
{
    /// <summary>
    /// Contains settings.
    /// </summary>
    public class SettingsContainer : SettingsContainerBase
    {
        /// <summary>
        /// Gets the settings data.
        /// </summary>
        /// <value>
        /// The settings data.
        /// </value>
        public SettingsData Data { get; private set; }

        /// <summary>
        /// Target installation folder from which every private save method builds its file paths.
        /// It is set only at the start of SaveToPath and is null until then, so the save helpers
        /// depend on SaveToPath having run first.
        /// </summary>
        private string webmonPath;

        /// <summary>
        /// Initializes a new instance of the <see cref="SettingsContainer"/> class.
        /// </summary>
        public SettingsContainer() : base(SettingsVersion.V2015)
        {
            // Data starts as an empty SettingsData so it is non-null before any load; LoadFromPath
            // and LoadFromContainerFile replace it.
            Data = new SettingsData();
        }

        /// <summary>
        /// Loads <see cref="SettingsData"/> from the specified path.
        /// </summary>
        /// <param name="webmonPath">The folder path.</param>
        /// <returns>A result represent if old version settings loaded successfully..</returns>
        public override SettingsOptions LoadFromPath(string webmonPath)
        {
            Logger.Write(" *** Start LOADING settings *** ");
            // A fresh SettingsData is created on each load so sections from an earlier load do not
            // carry over into this one.
            Data = new SettingsData();
            // Collects the flags returned by each loader; starting at None means the result holds
            // only the areas some loader reported.
            SettingsOptions settingsOption = SettingsOptions.None;

            // The backup runs before any loader reads the folder and catches its own failures, so
            // loading goes ahead even when no backup could be made.
            BackupSettingsFiles(webmonPath);
            // Each loader fills its part of Data and returns flags. OR-ing them means that if one
            // loader returns flag A and another returns flag B, the result has both set, while a
            // loader returning None adds nothing.
            settingsOption |= SettingsLoader.LoadCoreSettings(webmonPath, Data);
            settingsOption |= SettingsLoader.LoadGeneralSettings(webmonPath, Data);
            settingsOption |= SettingsLoader.LoadAdvancedSettings(webmonPath, Data);
            settingsOption |= SettingsLoader.LoadPoliciesSettings(webmonPath, Data);
            settingsOption |= SettingsLoader.LoadRemotePoliciesSettings(webmonPath, Data);
            settingsOption |= SettingsLoader.LoadReportSettings(webmonPath, Data);
            settingsOption |= SettingsLoader.LoadCustomFileTypes(webmonPath, Data);
            settingsOption |= SettingsLoader.LoadProxyPac(webmonPath, Data);

            Logger.Write(" *** End LOADING settings *** ");
            return settingsOption;
        }

        /// <summary>
        /// Saves <see cref="SettingsData"/> to the specified path.
        /// </summary>
        /// <param name="webmonPath">The folder path.</param>
        /// <param name="options">The options.</param>
        public override void SaveToPath(string webmonPath, SettingsOptions options)
        {
            // Stored before any saver runs, because the private save methods read the folder from
            // this field rather than taking it as a parameter.
            this.webmonPath = webmonPath;
            Logger.Write(" **** Start SAVING settings *** ");

            // Each saver in this sequence has its own try/catch, so a failure in one area is
            // logged and the later areas are still saved.
            SaveCoreSettings(options);
            SaveAdvancedSettings(options);
            SavePolicies(options);
            SaveRemotePolicies(options);
            SaveReportsSettings(options);
            // Unlike the other savers this one takes no options, so custom file types are written
            // whenever Data holds them.
            SaveCustomFileTypes();
            SaveProxyPac(options);

            Logger.Write(" *** End SAVING settings *** ");
        }

        /// <summary>
        /// Loads the specified <see cref="SettingsData"/> from the file.
        /// </summary>
        /// <param name="filePath">The file's path.</param>
        /// <returns>A result represent if old version settings loaded successfully.</returns>
        public override SettingsOptions LoadFromContainerFile(string filePath)
        {
            // The whole SettingsData graph comes back from one data-contract file and replaces
            // Data. A deserialization exception is not caught here and reaches the caller.
            Data = (SettingsData)Serializer.DeserializeObjectDataContract(filePath, typeof(SettingsData));
            // Reports every area as loaded, whichever sections the file actually contained.
            return SettingsOptions.AllSettings;
        }

        #region Saving

        /// <summary>
        /// Saves <see cref="SettingsData"/> to the container file.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <param name="saveOptions">The save options.</param>
        public override void SaveToContainerFile(string filePath, SettingsOptions saveOptions)
        {
            // saveOptions is not consulted. When Data is set, every section it holds goes into the
            // one container file; when Data is null, nothing is written.
            if (Data != null)
            {
                Serializer.SerializeObjectDataContract(Data, filePath);
            }
        }

        #region CoreSettings

        /// <summary>
        /// Saves the core settings.
        /// </summary>
        /// <param name="options">The options.</param>
        private void SaveCoreSettings(SettingsOptions options)
        {
            Logger.Write("Start saving CoreSettings");
            try
            {
                // Proxy settings go first and database settings second. Both helpers catch their
                // own exceptions, so this outer handler only sees failures outside their try
                // blocks, such as in the opening log call of SaveProxySettings.
                SaveProxySettings(options);
                SaveDatabaseSettings(options);
                Logger.Write("CoreSettings were saved successfully");
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to save CoreSettings: {0}", ex);
            }
        }

        /// <summary>
        /// Saves the proxy settings.
        /// </summary>
        /// <param name="options">The options.</param>
        private void SaveProxySettings(SettingsOptions options)
        {
            Logger.Write("Saving ProxySettings");
            try
            {
                // Starts from a new ProxyConfiguration, so any field not set by a section below
                // keeps the type's own default rather than a value from an existing configuration
                // file.
                var proxyConfiguration = new ProxyConfiguration();
                // Records whether any section was applied; the file is written only if at least
                // one was.
                var hadChanges = false;

                // Each block needs both its option flag and a non-null data section. For example,
                // with only HTTPSSettings requested and HTTPS data present, only the HTTPS fields
                // are filled, and the written file carries defaults for interface, port, cache and
                // header settings.
                if (options.HasFlag(SettingsOptions.GeneralProxySettings) && Data.ProxySettingsData != null)
                {
                    SetProxySettingsData(proxyConfiguration);
                    hadChanges = true;
                }

                if (options.HasFlag(SettingsOptions.HTTPSSettings) && Data.ProxyHttpsSettingsData != null)
                {
                    SetProxyHttpsSettings(proxyConfiguration);
                    hadChanges = true;
                }

                if (options.HasFlag(SettingsOptions.ProxyCacheSettings) && Data.ProxyCacheSettingsData != null)
                {
                    SetProxyCacheSettings(proxyConfiguration);
                    hadChanges = true;
                }

                // The hidden section contributes only the header flag, copied directly without a
                // helper.
                if (options.HasFlag(SettingsOptions.ProxyHidden) && Data.ProxyHiddenSettingsData != null)
                {
                    proxyConfiguration.SetProxyHTTPHeaders = Data.ProxyHiddenSettingsData.SetProxyHTTPHeaders;
                    hadChanges = true;
                }

                // When no section was applied, nothing is written and any existing proxy
                // configuration file is left untouched.
                if (hadChanges)
                {
                    var filePath = Path.Combine(webmonPath, Settings.Default.NewProxyConfigurationFile);
                    // The file name comes from application settings and is joined to the stored
                    // folder. This file is written with Serializer.SerializeObject, not the
                    // data-contract utility used by the other savers.
                    Serializer.SerializeObject(proxyConfiguration, filePath);
                }
                Logger.Write("ProxySettings were saved successfully");
            }
            catch (Exception ex)
            {
                // Any exception thrown while filling the configuration lands here before the
                // serialize call, so a partly filled configuration is never written.
                Logger.Write("Failed to save ProxySettings: {0}", ex);
            }
        }

        /// <summary>
        /// Saves the database settings.
        /// </summary>
        /// <param name="options">The options.</param>
        private void SaveDatabaseSettings(SettingsOptions options)
        {
            try
            {
                // Same guard as the other single-section savers: nothing is written unless the
                // DatabaseSettings flag is set and the section is present, and a skipped save
                // leaves any existing file as it was.
                if (options.HasFlag(SettingsOptions.DatabaseSettings) && Data.DatabaseSettings != null)
                {
                    Logger.Write("Saving DatabaseSettings");
                    // A serializer typed to the section is created on each call, and the file name
                    // from application settings is joined to the stored folder.
                    var dbSerializer = new DataContractSerializerUtility<DatabaseSettings>();
                    string databaseFilePath = Path.Combine(webmonPath, Settings.Default.DatabaseSettingsFile);
                    dbSerializer.Serialize(Data.DatabaseSettings, databaseFilePath);
                    Logger.Write("DatabaseSettings were saved successfully");
                }
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to save DatabaseSettings: {0}", ex);
            }
        }

        /// <summary>
        /// Overrides <see cref="ProxyConfiguration"/> values with <see cref="SettingsData.ProxyCacheSettingsData"/> values. 
        /// </summary>
        /// <param name="proxyConfiguration">The proxy configuration.</param>
        private void SetProxyCacheSettings(ProxyConfiguration proxyConfiguration)
        {
            // Copies the cache enabled state, the maximum size in kilobytes and the cache folder
            // one-to-one.
            proxyConfiguration.IsCacheActive = Data.ProxyCacheSettingsData.Enabled;
            proxyConfiguration.MaxCacheSizeKb = Data.ProxyCacheSettingsData.MaxSizeKb;
            proxyConfiguration.ProxyCachePath = Data.ProxyCacheSettingsData.Path;
        }

        /// <summary>
        /// Overrides <see cref="ProxyConfiguration"/> values with <see cref="SettingsData.ProxyHttpsSettingsData"/> values. 
        /// </summary>
        /// <param name="proxyConfiguration">The proxy configuration.</param>
        private void SetProxyHttpsSettings(ProxyConfiguration proxyConfiguration)
        {
            proxyConfiguration.EnableHTTPSInspection = Data.ProxyHttpsSettingsData.InspectionEnabled;
            proxyConfiguration.BlockExpiredCertificates = Data.ProxyHttpsSettingsData.BlockExpiredCertificates;
            proxyConfiguration.ExpiredCertExtendedValidityDays = Data.ProxyHttpsSettingsData.ExpiredCertExtendedValidityDays;
            proxyConfiguration.BlockNotYetValidCertificates = Data.ProxyHttpsSettingsData.BlockNotYetValidCertificates;
            proxyConfiguration.CheckForCertificateRevocation = Data.ProxyHttpsSettingsData.CheckForCertificateRevocation;
            proxyConfiguration.DisplayHttpsWarning = Data.ProxyHttpsSettingsData.DisplayWarning;

            // Each exception list is copied into a new List only when present. A null list leaves
            // the configuration's own default in place instead of clearing it.
            if (Data.ProxyHttpsSettingsData.DomainsExcepted != null)
            {
                proxyConfiguration.DomainsExceptedFromHTTPSInspection = new List<string>(Data.ProxyHttpsSettingsData.DomainsExcepted);
            }

            if (Data.ProxyHttpsSettingsData.UsersExcepted != null)
            {
                proxyConfiguration.UsersExceptedFromHTTPSInspection = new List<string>(Data.ProxyHttpsSettingsData.UsersExcepted);
            }

            if (Data.ProxyHttpsSettingsData.IPsExcepted != null)
            {
                proxyConfiguration.UserIPsExceptedFromHTTPSInspection = new List<string>(Data.ProxyHttpsSettingsData.IPsExcepted);
            }

            // The certificate bytes replace the configuration's value only when present.
            if (Data.ProxyHttpsSettingsData.CACertificate.RawCACertificate != null)
            {
                proxyConfiguration.RawCACertificate = Data.ProxyHttpsSettingsData.CACertificate.RawCACertificate;
            }

            // SslProtocols.None is treated as not chosen and mapped to SslProtocols.Default. Any
            // other value, including combined flags, is passed through unchanged.
            if (Data.ProxyHttpsSettingsData.SslProtocolForRemoteServers == SslProtocols.None)
            {
                proxyConfiguration.SslProtocolForRemoteServers = SslProtocols.Default;
            }
            else
            {
                proxyConfiguration.SslProtocolForRemoteServers = Data.ProxyHttpsSettingsData.SslProtocolForRemoteServers;
            }
        }

        /// <summary>
        /// Overrides <see cref="ProxyConfiguration"/> values with <see cref="SettingsData"/> values. 
        /// </summary>
        /// <param name="proxyConfiguration">The proxy configuration.</param>
        private void SetProxySettingsData(ProxyConfiguration proxyConfiguration)
        {
            // ExternalInterface is taken from the top level of Data, not from ProxySettingsData.
            // It also decides the network mode chosen at the end of this method.
            proxyConfiguration.ExternalInterface = Data.ExternalInterface;
            // Listening on all interfaces is written as the wildcard address; otherwise the stored
            // interface string is used as it is.
            proxyConfiguration.ProxyInterface = Data.ProxySettingsData.ListenToAllInterfaces ? "0.0.0.0" : Data.ProxySettingsData.Interface;
            proxyConfiguration.PortNumber = Data.ProxySettingsData.Port;
            proxyConfiguration.UseWPADService = Data.ProxySettingsData.UseWPADService;
            // Authentication turned off gives the literal "None". When it is on, the enum is
            // mapped by GetAuthenticationType, so an unmapped type gives an empty string rather
            // than "None".
            proxyConfiguration.AuthenticationType = Data.ProxySettingsData.AuthenticationEnabled
                ? GetAuthenticationType(Data.ProxySettingsData.AuthenticationType)
                : "None";
            // ToList copies the sequence, so the configuration holds its own list.
            proxyConfiguration.IPsThatWillNotBeAuthenticated = Data.ProxySettingsData.IPsThatWillNotBeAuthenticated.ToList();
            // True only for the PublishIP listening type; every other WPAD type gives false.
            proxyConfiguration.UseProxyAsIP = Data.ProxySettingsData.WPADType == WPADListeningType.PublishIP;
            // A disabled chained proxy gives an empty name, yet the port on the next line is
            // copied either way.
            proxyConfiguration.ChainedProxyName = Data.ProxySettingsData.ChainedProxyData.Enabled
                ? Data.ProxySettingsData.ChainedProxyData.Name
                : string.Empty;
            proxyConfiguration.ChainedProxyPort = Data.ProxySettingsData.ChainedProxyData.Port;
            // The username is kept only when alternative credentials are on. The password below is
            // copied unchanged in every case.
            proxyConfiguration.ChainedProxyUserName = Data.ProxySettingsData.ChainedProxyData.UseAlternativeCredentials
                ? Data.ProxySettingsData.ChainedProxyData.Username
                : string.Empty;
            proxyConfiguration.ChainedProxyEncryptedPassword = Data.ProxySettingsData.ChainedProxyData.Password;

            // Reads back the value set on the first line of this method, so that assignment must
            // stay before this one.
            proxyConfiguration.NetworkConfiguration = GetNetworkConfiguration(proxyConfiguration.ExternalInterface);
        }

        /// <summary>
        /// Gets a <see cref="NetworkConfiguration"/> for the specified external interface.
        /// </summary>
        /// <param name="externalInterface">The external interface.</param>
        /// <returns>A <see cref="NetworkConfiguration"/> value.</returns>
        private NetworkConfiguration GetNetworkConfiguration(string externalInterface)
        {
            if (externalInterface == "0.0.0.0")
            {
                return NetworkConfiguration.SimpleProxy;
            }

            if (externalInterface == "1.0.0.0")
            {
                return NetworkConfiguration.GatewayMode;
            }

            return NetworkConfiguration.SimpleProxy;
        }

        /// <summary>
        /// Gets the authentication type for the specified <see cref="ProxyAuthenticationType"/>.
        /// </summary>
        /// <param name="type">The type of proxy authentication.</param>
        /// <returns>A string</returns>
        private string GetAuthenticationType(ProxyAuthenticationType type)
        {
            // Maps Basic to "Basic" and Integrated to "Negotiate". Any other enum value becomes an
            // empty string, which differs from the "None" used when authentication is off.
            switch (type)
            {
                case ProxyAuthenticationType.Basic: return "Basic";
                case ProxyAuthenticationType.Integrated: return "Negotiate";
                default: return string.Empty;
            }
        }
        #endregion

        #region AdvancedSettings

        /// <summary>
        /// Saves the advanced settings.
        /// </summary>
        /// <param name="options">The options.</param>
        private void SaveAdvancedSettings(SettingsOptions options)
        {
            // Runs the general, security-and-updates, notification, search, agent listener and
            // agent info savers in that order. Each leaf saver catches its own exceptions, so this
            // method needs no handler.
            SaveGeneralSettings(options);
            SaveSecurityAndUpdatesSettings(options);
            SaveNotificationSettings(options);
            SaveSearchesSettings(options);
            SaveAgentListenerSettings(options);
            SaveAgentsInfoData(options);
        }

        /// <summary>
        /// Saves the agents information data.
        /// </summary>
        /// <param name="options">The options.</param>
        private void SaveAgentsInfoData(SettingsOptions options)
        {
            try
            {
                if (options.HasFlag(SettingsOptions.AgentsInfoData) && Data.AgentsInfoData != null)
                {
                    Logger.Write("Saving AgentsInfoData");
                    var dbSerializer = new DataContractSerializerUtility<AgentsInfoData>();
                    // Despite the variable name, the path is the agents info file named in
                    // application settings.
                    string databaseFilePath = Path.Combine(webmonPath, Settings.Default.AgentsInfoDataFileName);
                    dbSerializer.Serialize(Data.AgentsInfoData, databaseFilePath);
                    Logger.Write("AgentsInfoData were saved successfully");
                }
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to save AgentsInfoData: {0}", ex);
            }
        }

        /// <summary>
        /// Saves the agent listener settings.
        /// </summary>
        /// <param name="options">The options.</param>
        private void SaveAgentListenerSettings(SettingsOptions options)
        {
            try
            {
                if (options.HasFlag(SettingsOptions.AgentListenerSettings) && Data.AgentListenerSettings != null)
                {
                    Logger.Write("Saving AgentListenerSettings");
                    var dbSerializer = new DataContractSerializerUtility<AgentListenerSettings>();
                    string databaseFilePath = Path.Combine(webmonPath, Settings.Default.AgentListenerSettingsFile);
                    dbSerializer.Serialize(Data.AgentListenerSettings, databaseFilePath);
                    Logger.Write("AgentListenerSettings were saved successfully");
                }
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to save AgentListenerSettings: {0}", ex);
            }
        }

        /// <summary>
        /// Saves the general settings.
        /// </summary>
        /// <param name="options">The options.</param>
        private void SaveGeneralSettings(SettingsOptions options)
        {
            // Authorization, activity logging, miscellaneous settings and the license key are
            // saved independently. A failure in one is logged by that saver, and the rest still
            // run.
            SaveAuthorizationSetting(options);
            SaveActivityLoggingSettings(options);
            SaveMiscellaneousSettings(options);
            SaveLicenseKey(options);
        }

        /// <summary>
        /// Saves the license key.
        /// </summary>
        /// <param name="options">The options.</param>
        private void SaveLicenseKey(SettingsOptions options)
        {
            try
            {
                // Uses the same flag-and-null guard. When Licensing is absent, the existing
                // license file is not touched.
                if (options.HasFlag(SettingsOptions.Licensing) && Data.Licensing != null)
                {
                    Logger.Write("Saving License Key");
                    var dbSerializer = new DataContractSerializerUtility<Licensing>();
                    string databaseFilePath = Path.Combine(webmonPath, Settings.Default.LicenseKeyFile);
                    dbSerializer.Serialize(Data.Licensing, databaseFilePath);
                    Logger.Write("LicenseKey was saved successfully");
                }
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to save LicenseKey: {0}", ex);
            }
        }

        /// <summary>
        /// Saves the miscellaneous settings.
        /// </summary>
        /// <param name="options">The options.</param>
        private void SaveMiscellaneousSettings(SettingsOptions options)
        {
            try
            {
                if (options.HasFlag(SettingsOptions.MiscellaneousSettings) && Data.Miscellaneous != null)
                {
                    Logger.Write("Saving MiscellaneousSettings");
                    var dbSerializer = new DataContractSerializerUtility<Miscellaneous>();
                    string databaseFilePath = Path.Combine(webmonPath, Settings.Default.MiscellaneousSettingsFile);
                    dbSerializer.Serialize(Data.Miscellaneous, databaseFilePath);
                    Logger.Write("MiscellaneousSettings were saved successfully");
                }
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to save MiscellaneousSettings: {0}", ex);
            }
        }

        /// <summary>
        /// Saves the activity logging settings.
        /// </summary>
        /// <param name="options">The options.</param>
        private void SaveActivityLoggingSettings(SettingsOptions options)
        {
            try
            {
                if (options.HasFlag(SettingsOptions.ActivityLoggingSettings) && Data.ActivityLogging != null)
                {
                    Logger.Write("Saving ActivityLoggingSettings");
                    var dbSerializer = new DataContractSerializerUtility<ActivityLogging>();
                    string databaseFilePath = Path.Combine(webmonPath, Settings.Default.ActivityLoggingFile);
                    dbSerializer.Serialize(Data.ActivityLogging, databaseFilePath);
                    Logger.Write("ActivityLoggingSettings were saved successfully");
                }
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to save ActivityLoggingSettings: {0}", ex);
            }
        }

        /// <summary>
        /// Saves the authorization setting.
        /// </summary>
        /// <param name="options">The options.</param>
        private void SaveAuthorizationSetting(SettingsOptions options)
        {
            try
            {
                if (options.HasFlag(SettingsOptions.AuthorizationSettings) && Data.AuthorizationSettings != null)
                {
                    Logger.Write("Saving AuthorizationSettings");
                    var dbSerializer = new DataContractSerializerUtility<AuthorizationSettingsData>();
                    string databaseFilePath = Path.Combine(webmonPath, Settings.Default.AuthorizationSettingsFile);
                    dbSerializer.Serialize(Data.AuthorizationSettings, databaseFilePath);
                    Logger.Write("AuthorizationSettings were saved successfully");
                }
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to save AuthorizationSettings: {0}", ex);
            }
        }

        /// <summary>
        /// Saves the security and updates settings.
        /// </summary>
        /// <param name="options">The options.</param>
        private void SaveSecurityAndUpdatesSettings(SettingsOptions options)
        {
            // Auto update settings are written before security engine settings. The two are
            // independent, each with its own flag and handler.
            SaveAutoUpdateSettings(options);
            SaveSecurityEnginesSettings(options);
        }

        /// <summary>
        /// Saves the security engines settings.
        /// </summary>
        /// <param name="options">The options.</param>
        private void SaveSecurityEnginesSettings(SettingsOptions options)
        {
            try
            {
                if (options.HasFlag(SettingsOptions.SecurityEnginesSettings) && Data.SecurityEnginesSettings != null)
                {
                    Logger.Write("Saving SecurityEnginesSettings");
                    var dbSerializer = new DataContractSerializerUtility<SecurityEnginesSettings>();
                    string databaseFilePath = Path.Combine(webmonPath, Settings.Default.SecurityEnginesSettingsFile);
                    dbSerializer.Serialize(Data.SecurityEnginesSettings, databaseFilePath);
                    Logger.Write("SecurityEnginesSettings were saved successfully");
                }
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to save SecurityEnginesSettings: {0}", ex);
            }
        }

        /// <summary>
        /// Saves the automatic update settings.
        /// </summary>
        /// <param name="options">The options.</param>
        private void SaveAutoUpdateSettings(SettingsOptions options)
        {
            try
            {
                if (options.HasFlag(SettingsOptions.AutoUpdateSettings) && Data.AutoUpdateSettings != null)
                {
                    Logger.Write("Saving AutoUpdateSettings");
                    var dbSerializer = new DataContractSerializerUtility<AutoUpdateSettings>();
                    string databaseFilePath = Path.Combine(webmonPath, Settings.Default.AutoUpdateSettingsFile);
                    dbSerializer.Serialize(Data.AutoUpdateSettings, databaseFilePath);
                    Logger.Write("AutoUpdateSettings were saved successfully");
                }
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to save AutoUpdateSettings: {0}", ex);
            }
        }

        /// <summary>
        /// Saves the notification settings.
        /// </summary>
        /// <param name="options">The options.</param>
        private void SaveNotificationSettings(SettingsOptions options)
        {
            try
            {
                if (options.HasFlag(SettingsOptions.NotificationsSettings) && Data.NotificationsSettingsData != null)
                {
                    Logger.Write("Saving NotificationsSettings");
                    var dbSerializer = new DataContractSerializerUtility<NotificationsSettingsData>();
                    string databaseFilePath = Path.Combine(webmonPath, Settings.Default.NotificationsSettingsDataFile);
                    dbSerializer.Serialize(Data.NotificationsSettingsData, databaseFilePath);
                    Logger.Write("NotificationsSettings were saved successfully");
                }
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to save NotificationsSettings: {0}", ex);
            }
        }

        /// <summary>
        /// Saves the search settings.
        /// </summary>
        /// <param name="options">The options.</param>
        private void SaveSearchesSettings(SettingsOptions options)
        {
            try
            {
                if (options.HasFlag(SettingsOptions.SearchTermsSettings) && Data.SearchTermsSettingsData != null)
                {
                    Logger.Write("Saving SearchTermsSettings");
                    var dbSerializer = new DataContractSerializerUtility<SearchTermsSettingsData>();
                    string databaseFilePath = Path.Combine(webmonPath, Settings.Default.SearchSettingsDataFile);
                    dbSerializer.Serialize(Data.SearchTermsSettingsData, databaseFilePath);
                    Logger.Write("SearchTermsSettings were saved successfully");
                }
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to save SearchTermsSettings: {0}", ex);
            }
        }
        #endregion

        /// <summary>
        /// Saves the policies.
        /// </summary>
        /// <param name="options">The options.</param>
        private void SavePolicies(SettingsOptions options)
        {
            try
            {
                if (options.HasFlag(SettingsOptions.Policies) && Data.Policies != null)
                {
                    Logger.Write("Saving Policies");
                    // The serializer is typed to IEnumerable<Rule>, while the argument is
                    // materialized with ToList. The sequence is therefore enumerated once, here,
                    // and any exception from enumerating it is caught below.
                    var dbSerializer = new DataContractSerializerUtility<IEnumerable<Rule>>();
                    string databaseFilePath = Path.Combine(webmonPath, Settings.Default.FilterRulesFile);
                    dbSerializer.Serialize(Data.Policies.ToList(), databaseFilePath);
                    Logger.Write("Policies were saved successfully");
                }
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to save Policies: {0}", ex);
            }
        }

        /// <summary>
        /// Saves the remote policies.
        /// </summary>
        /// <param name="options">The options.</param>
        private void SaveRemotePolicies(SettingsOptions options)
        {
            try
            {
                if (options.HasFlag(SettingsOptions.RemotePolicies) && Data.RemotePolicies != null)
                {
                    Logger.Write("Saving RemotePolicies");
                    // Remote rules follow the same pattern as local policies, with their own flag,
                    // element type and file name.
                    var dbSerializer = new DataContractSerializerUtility<IEnumerable<RemoteRule>>();
                    string databaseFilePath = Path.Combine(webmonPath, Settings.Default.RemoteRulesFile);
                    dbSerializer.Serialize(Data.RemotePolicies.ToList(), databaseFilePath);
                    Logger.Write("RemotePolicies were saved successfully");
                }
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to save RemotePolicies: {0}", ex);
            }
        }

        /// <summary>
        /// Saves the custom file types.
        /// </summary>
        private void SaveCustomFileTypes()
        {
            try
            {
                // The null check is the only guard. With no option flag involved, a present list
                // is written on every save.
                if (Data.CustomFileTypes != null)
                {
                    Logger.Write("Saving CustomFileTypes");
                    var dbSerializer = new DataContractSerializerUtility<FileTypesList>();
                    string databaseFilePath = Path.Combine(webmonPath, Settings.Default.CustomFileTypesFileName);
                    dbSerializer.Serialize(Data.CustomFileTypes, databaseFilePath);
                    Logger.Write("CustomFileTypes were saved successfully");
                }
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to save CustomFileTypes: {0}", ex);
            }
        }

        /// <summary>
        /// Saves the reports settings.
        /// </summary>
        /// <param name="options">The options.</param>
        private void SaveReportsSettings(SettingsOptions options)
        {
            try
            {
                // The ReportSettings flag governs both the per-report files and the custom report
                // entries file written after the loop.
                if (options.HasFlag(SettingsOptions.ReportSettings) && Data.ReportsSettings != null)
                {
                    Logger.Write("Saving ReportsSettings");
                    var dbSerializer = new DataContractSerializerUtility<ReportData>();
                    foreach (var reportData in Data.ReportsSettings)
                    {
                        // Each report gets its own file in the Data subfolder, named from its
                        // reportId. For example, reportId 12 gives Report_12.xml, and reports
                        // sharing an id map to the same path.
                        string fileName = string.Format("Report_{0}.xml", reportData.reportId);
                        string databaseFilePath = Path.Combine(webmonPath, "Data", fileName);
                        dbSerializer.Serialize(reportData, databaseFilePath);
                        // Runs after each file is written because the rewrite works on the saved
                        // XML. It replaces this assembly's data-contract namespace with the given
                        // one, so the file carries the target's namespace.
                        this.ModifyNamespace(databaseFilePath, "http://schemas.datacontract.org/2004/07/WebMon.Common");
                    }

                    // Custom report entries are saved inside the same try block. A failure on any
                    // report file skips them, and a failure here is logged as a report settings
                    // failure.
                    SaveReportEntries(Data.CustomReportEntries, Settings.Default.CustomReportEntriesFileName);

                    Logger.Write("ReportsSettings were saved successfully");
                }
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to save ReportSettings: {0}", ex);
            }
        }

        /// <summary>
        /// Saves the report entries.
        /// </summary>
        /// <param name="reportsEntries">The report entries.</param>
        /// <param name="fileName">Name of the file.</param>
        private void SaveReportEntries(ReportsEntries reportsEntries, string fileName)
        {
            // The name is joined to the folder root, not to the Data subfolder used for individual
            // report files.
            var filePath = Path.Combine(webmonPath, fileName);
            var serializer = new DataContractSerializerUtility<ReportsEntries>();
            serializer.Serialize(reportsEntries, filePath);
            // The same namespace rewrite as for report files, applied after serialization.
            this.ModifyNamespace(filePath, "http://schemas.datacontract.org/2004/07/WebMon.Common");
        }

        /// <summary>
        /// Saves the proxy pac content to the currently defined proxy-{port}.pac file.
        /// </summary>
        /// <param name="options">The options.</param>
        private void SaveProxyPac(SettingsOptions options)
        {
            try
            {
                // Needs both the ProxyPac flag and non-empty content. Null or empty content writes
                // nothing and leaves any existing PAC file in place.
                if (options.HasFlag(SettingsOptions.ProxyPac))
                {
                    if (!string.IsNullOrEmpty(Data.ProxyPacContent))
                    {
                        Logger.Write("Saving ProxyPac");

                        var filePath = Path.Combine(webmonPath, Resources.FilePath_ProxyPac);
                        // A StreamWriter opened on a path creates the file or overwrites an
                        // existing one, and the using block flushes and closes it.
                        using (var writer = new StreamWriter(filePath))
                        {
                            // Line feeds become carriage return plus line feed; for example "a\nb"
                            // is written as "a\r\nb".
                            writer.Write(Data.ProxyPacContent.Replace("\n", "\r\n"));
                        }

                        Logger.Write("ProxyPac were saved successfully");
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is logged here, while the other savers log the whole
                // exception.
                Logger.Write("Failed to save ProxyPac: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Modifies the namespace.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="newNamespace">The new namespace.</param>
        private void ModifyNamespace(string path, string newNamespace)
        {
            // Swaps the default data-contract namespace of types in
            // WebMon.Upgrade.SettingsContainerV2015 for the given namespace, inside the XML file
            // at path.
            CustomNamespaceXml.ModifyNamespace(
                path,
                "http://schemas.datacontract.org/2004/07/WebMon.Upgrade.SettingsContainerV2015",
                newNamespace);
        }
        #endregion

        #region Backup

        /// <summary>
        /// Backups the settings files.
        /// </summary>
        /// <param name="webmonPath">The folder path.</param>
        private void BackupSettingsFiles(string webmonPath)
        {
            Logger.Write("Backup Files is starting");
            try
            {
                // The staging folder sits inside Data. It is zipped to a sibling file,
                // WebMon2015SettingsBackup.zip, and then deleted.
                var backupFolderPath = Path.Combine(webmonPath, "Data", "WebMon2015SettingsBackup");
                // CreateDirectory does nothing if the folder already exists, so a folder left by
                // an earlier run is reused and its files are overwritten by the copies.
                Directory.CreateDirectory(backupFolderPath);

                // Data files are copied before Alerting files, and compression and deletion happen
                // only after both copies succeed. Either copy step rethrows on failure, which
                // skips the remaining steps and leaves the staging folder on disk.
                BackupDataFolderFiles(webmonPath, backupFolderPath);
                BackupAlertingFolderData(webmonPath, backupFolderPath);
                CompressFolder(backupFolderPath);
                DeleteFolder(backupFolderPath);

                Logger.Write("Backup files is completed");
            }
            catch (Exception ex)
            {
                // The failure is logged and swallowed, so LoadFromPath goes on loading without a
                // backup.
                Logger.Write("Failed to backup all the files and folders: {0}", ex);
            }
        }

        /// <summary>
        /// Backups the data folder files.
        /// </summary>
        /// <param name="webmonPath">The folder path.</param>
        /// <param name="backupFolderPath">The backup folder path.</param>
        private void BackupDataFolderFiles(string webmonPath, string backupFolderPath)
        {
            try
            {
                var dataFolderPath = Path.Combine(webmonPath, "Data");
                var destinationFolderPath = Path.Combine(backupFolderPath, "Data");
                Directory.CreateDirectory(destinationFolderPath);

                // Only files directly inside Data are listed, not subfolders. Files with the .fdb
                // extension are left out, compared case-insensitively, and so is any file ending
                // in SettingsBackup.zip. That second filter keeps the zip this backup produces out
                // of the next backup.
                var files = Directory.EnumerateFiles(dataFolderPath)
                    .Where(file => string.Compare(Path.GetExtension(file), ".fdb", StringComparison.InvariantCultureIgnoreCase) != 0)
                    .Where(file => !file.EndsWith("SettingsBackup.zip", StringComparison.InvariantCultureIgnoreCase))
                    .Select(file => new FileInfo(file));
                CopyFiles(files, destinationFolderPath);

                Logger.Write("Backup successfully completed for Data folder files");
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to backup data folder settings files: {0}", ex);
                // Rethrown so BackupSettingsFiles stops before compressing a partial backup.
                throw;
            }
        }

        /// <summary>
        /// Backups the alerting folder data.
        /// </summary>
        /// <param name="webmonPath">The folder path.</param>
        /// <param name="backupFolderPath">The backup folder path.</param>
        private void BackupAlertingFolderData(string webmonPath, string backupFolderPath)
        {
            try
            {
                // Alerting is a subfolder of Data, which the top-level listing above does not
                // include, so it is copied separately into the matching path under the staging
                // folder.
                var alertingFolderPath = Path.Combine(webmonPath, "Data", "Alerting");
                var destinationFolderPath = Path.Combine(backupFolderPath, "Data", "Alerting");
                Directory.CreateDirectory(destinationFolderPath);

                // If the Alerting folder does not exist, EnumerateFiles throws
                // DirectoryNotFoundException, which is logged and rethrown below, so no zip is
                // made.
                var files = Directory.EnumerateFiles(alertingFolderPath).Select(file => new FileInfo(file));
                CopyFiles(files, destinationFolderPath);

                Logger.Write("Backup successfully completed for Alerting folder files");
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to backup alerting folder files: {0}", ex);
                throw;
            }
        }

        /// <summary>
        /// Copies the files to the specified folder.
        /// </summary>
        /// <param name="files">The files.</param>
        /// <param name="destinationFolderPath">The destination folder path.</param>
        private void CopyFiles(IEnumerable<FileInfo> files, string destinationFolderPath)
        {
            foreach (var file in files)
            {
                // Only the file name is kept, so files land flat in the destination, and an
                // existing copy with the same name is overwritten.
                File.Copy(file.FullName, Path.Combine(destinationFolderPath, file.Name), true);
            }
        }

        /// <summary>
        /// Deletes the folder.
        /// </summary>
        /// <param name="folderPath">The folder path.</param>
        private void DeleteFolder(string folderPath)
        {
            try
            {
                // A recursive delete removes the staging copies once the zip exists. A failure is
                // only logged, so the zip is kept and the staging folder stays.
                Directory.Delete(folderPath, true);
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to delete the original backup folder: {0}", ex);
            }
        }

        /// <summary>
        /// Compresses the specified folder.
        /// </summary>
        /// <param name="folderPath">The folder path.</param>
        private void CompressFolder(string folderPath)
        {
            // AllDirectories picks up both the Data and Data\Alerting copies. The zip is a sibling
            // of this folder, so it is not among the listed files.
            var allFiles = Directory.EnumerateFiles(folderPath, "*.*", SearchOption.AllDirectories);

            // The zip path is the folder path plus ".zip", and File.Create replaces any earlier
            // file of that name.
            using (var zipStream = new ZipOutputStream(File.Create(folderPath + ".zip")))
            {
                // Level 9 is SharpZipLib's highest compression setting.
                zipStream.SetLevel(9);

                // Each file is streamed through this 4 KB buffer rather than read into memory
                // whole.
                byte[] buffer = new byte[4096];

                foreach (var file in allFiles)
                {
                    // Entry names are relative to the staging folder: the folder path and its
                    // trailing separator are cut off. A file at <folder>\Data\Alerting\x.xml is
                    // stored as Data\Alerting\x.xml, so the archive keeps the same tree.
                    var entry = new ZipEntry(file.Substring(folderPath.Length + 1));
                    // Each entry is stamped with the time of archiving, not the source file's
                    // modification time.
                    entry.DateTime = DateTime.Now;
                    zipStream.PutNextEntry(entry);

                    using (var stream = File.OpenRead(file))
                    {
                        int sourceBytes;
                        do
                        {
                            // Read returns 0 at end of file. That last pass writes nothing, and
                            // the loop then ends.
                            sourceBytes = stream.Read(buffer, 0, buffer.Length);
                            zipStream.Write(buffer, 0, sourceBytes);
                        } while (sourceBytes > 0);
                    }
                }
                // Finish writes the archive's central directory before the using block disposes
                // the stream.
                zipStream.Finish();
            }
        }
        #endregion
    }
}
