/*
 * Moves one settings version between two forms: the separate settings files under an install path,
 * and a single XML container file holding a SettingsData. LoadFromPath first zips a backup of the
 * data folder, then has SettingsLoader fill a fresh SettingsData and ORs together the
 * SettingsOptions that each loader reports. SaveToPath records the path in a field and runs one
 * saver per settings group. Most savers write only when their option flag is set and their data is
 * non-null. Every saver catches and logs its own errors, so one failure does not skip the others.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using WebMon.Upgrade.Common;

namespace WebMon.Upgrade.SettingsContainerV2015SR3
{
    public class SettingsContainer : SettingsContainerBase
    {
        /// <summary>
        /// Set only by SaveToPath and read by every private saver, so the savers must run after
        /// SaveToPath assigns it. LoadFromPath's parameter of the same name leaves this field
        /// untouched.
        /// </summary>
        private string webmonPath;

        /// <summary>
        /// Replaced wholesale by each load. The private setter means only the constructor and the
        /// two load methods assign it.
        /// </summary>
        public SettingsData Data { get; private set; }

        public SettingsContainer()
            : base(SettingsVersion.V2015SR3)
        {
            // Starting empty means SaveToPath before any load skips every group, since all members
            // are null, and SaveToContainerFile writes an empty container.
            Data = new SettingsData();
        }

        #region LOADING SETTINGS

        /// <summary>
        /// Returns the union of the flags the loaders report. For example, if only the core and
        /// policy loaders report flags, the result holds just those bits. Every loader gets the
        /// same path and Data, in this fixed order.
        /// </summary>
        public override SettingsOptions LoadFromPath(string webmonPath)
        {
            Logger.Write(" *** Start LOADING settings *** ");
            // A fresh object keeps values from an earlier load from mixing into this one.
            Data = new SettingsData();
            var result = SettingsOptions.None;

            // The backup runs before any loader and swallows its own errors, so a failed backup is
            // only logged and loading still proceeds.
            BackupSettingsFiles(webmonPath);
            
            result |= SettingsLoader.LoadCoreSettings(webmonPath, Data);
            result |= SettingsLoader.LoadGeneralSettings(webmonPath, Data);
            result |= SettingsLoader.LoadAdvancedSettings(webmonPath, Data);
            result |= SettingsLoader.LoadPoliciesSettings(webmonPath, Data);
            result |= SettingsLoader.LoadRemotePoliciesSettings(webmonPath, Data);
            result |= SettingsLoader.LoadReportSettings(webmonPath, Data);
            result |= SettingsLoader.LoadCustomFileTypes(webmonPath, Data);
            result |= SettingsLoader.LoadProxyPac(webmonPath, Data);

            Logger.Write(" *** End LOADING settings *** ");
            return result;
        }

        #endregion

        #region SAVING SETTINGS

        /// <summary>
        /// Returns nothing, so callers learn of failures only from the log. saveOptions picks the
        /// groups to write, but custom file types and info modal flags are written whenever
        /// present, whatever the options.
        /// </summary>
        public override void SaveToPath(string webmonPath, SettingsOptions saveOptions)
        {
            this.webmonPath = webmonPath;
            Logger.Write(" **** Start SAVING settings *** ");

            SaveCoreSettings(saveOptions);
            SaveAdvancedSettings(saveOptions);
            SavePolicies(saveOptions);
            SaveRemotePolicies(saveOptions);
            SaveReportsSettings(saveOptions);
            SaveCustomFileTypes();
            SaveProxyPac(saveOptions);
            
            Logger.Write(" *** End SAVING settings *** ");
        }
        #endregion

        #region LOAD/SAVE xml container
        /// <summary>
        /// Always reports AllSettings, whichever members the file actually contained.
        /// Deserialization errors are not caught here and reach the caller.
        /// </summary>
        public override SettingsOptions LoadFromContainerFile(string filePath)
        {
            Data = (SettingsData)Serializer.DeserializeObjectDataContract(filePath, typeof(SettingsData));
            return SettingsOptions.AllSettings;
        }

        /// <summary>
        /// saveOptions is not consulted: the whole SettingsData, with every data member, goes into
        /// the one file.
        /// </summary>
        public override void SaveToContainerFile(string filePath, SettingsOptions saveOptions)
        {
            // Data is non-null after the constructor and after LoadFromPath, so this guard matters
            // only if LoadFromContainerFile stored a null.
            if (Data != null)
            {
                Serializer.SerializeObjectDataContract(Data, filePath);
            }
        }
        #endregion

        #region Backup

        /// <summary>
        /// Copies the data folder into a backup folder nested inside it, zips that folder, then
        /// deletes the uncompressed copy. If any step throws, the remaining steps are skipped, only
        /// the exception message is logged, and the caller is not told.
        /// </summary>
        private void BackupSettingsFiles(string webmonPath)
        {
            Logger.Write("Backup Files is starting");
            try
            {
                var backupDirPath = Path.Combine(webmonPath, Resources.Folder_Data, Resources.BackupSettingsName);
                // CreateDirectory does nothing when the folder already exists.
                Directory.CreateDirectory(backupDirPath);

                var sourcePath = Path.Combine(webmonPath, Resources.Folder_Data);
                // The copy goes into a subfolder named like the data folder, so the archive keeps
                // the same relative layout as the install.
                var destPath = Path.Combine(backupDirPath, Resources.Folder_Data);

                Utils.BackupFolder(sourcePath, destPath, ShouldBackupFile);
                // If compression throws, DeleteFolder is skipped and the uncompressed copy stays
                // on disk.
                Utils.CompressFolder(backupDirPath);
                Utils.DeleteFolder(backupDirPath);

                Logger.Write("Backup files is completed");
            }
            catch (Exception exc)
            {
                Logger.Write("Failed to backup all the files and folders: {0}", exc.Message);
            }
        }

        /// <summary>
        /// Filter passed to Utils.BackupFolder, where true means the file is copied. The comparison
        /// is case-insensitive and looks only at the last extension: "web.FDB" is skipped,
        /// "web.fdb.bak" (extension ".bak") is copied, and any name ending in "SettingsBackup.zip"
        /// is skipped.
        /// </summary>
        private bool ShouldBackupFile(string fileName)
        {
            return string.Compare(Path.GetExtension(fileName), ".fdb", StringComparison.InvariantCultureIgnoreCase) != 0 &&
                    !fileName.EndsWith("SettingsBackup.zip", StringComparison.InvariantCultureIgnoreCase);
        }
        #endregion

        #region CoreSettings
        /// <summary>
        /// Proxy first, then database. Both catch their own exceptions, so this outer catch sees
        /// only errors thrown while logging.
        /// </summary>
        private void SaveCoreSettings(SettingsOptions options)
        {
            Logger.Write("Start saving CoreSettings");
            try
            {
                SaveProxySettings(options);
                SaveDatabaseSettings(options);
                Logger.Write("CoreSettings were saved successfully");
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to save CoreSettings: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Builds a fresh ProxyConfiguration rather than editing the existing file, so the written
        /// file holds the sections chosen here and whatever defaults a new ProxyConfiguration has.
        /// For example, options with only HTTPSSettings set and non-null HTTPS data write a file
        /// whose other sections keep those defaults.
        /// </summary>
        private void SaveProxySettings(SettingsOptions options)
        {
            Logger.Write("Saving ProxySettings");
            try
            {
                var obj = new ProxyConfiguration();
                var save = false;
                // This helper receives all of Data, while the other sections pass only their own
                // part.
                if (options.HasFlag(SettingsOptions.GeneralProxySettings) && Data.ProxySettingsData != null)
                {
                    Utils.SetProxySettingsData(obj, Data);
                    save = true;
                }
                if (options.HasFlag(SettingsOptions.HTTPSSettings) && Data.ProxyHttpsSettingsData != null)
                {
                    Utils.SetProxyHttpsSettings(obj, Data.ProxyHttpsSettingsData);
                    save = true;
                }
                if (options.HasFlag(SettingsOptions.ProxyCacheSettings) && Data.ProxyCacheSettingsData != null)
                {    
                    Utils.SetProxyCacheSettings(obj, Data.ProxyCacheSettingsData);
                    save = true;
                }
                if (options.HasFlag(SettingsOptions.ProxyHidden) && Data.ProxyHiddenSettingsData != null)
                {
                    // From the hidden-proxy group, only the SetProxyHTTPHeaders value is carried
                    // over.
                    obj.SetProxyHTTPHeaders = Data.ProxyHiddenSettingsData.SetProxyHTTPHeaders;
                    save = true;
                }

                // The file is left untouched when no selected section had data.
                if (save)
                {
                    var filePath = Path.Combine(webmonPath, Resources.FilePath_ProxyConfiguration);
                    // Uses Serializer.SerializeObject rather than the
                    // DataContractSerializerUtility used by the other savers, so this file's
                    // format follows that helper.
                    Serializer.SerializeObject(obj, filePath);
                }
                // Logged even when nothing was written because save stayed false.
                Logger.Write("ProxySettings were saved successfully");
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to save ProxySettings: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Same shape as the other single-file savers. A cleared flag or a null DatabaseSettings
        /// means no write and no log line. Errors log the full exception, whereas the proxy and
        /// backup paths log only its message.
        /// </summary>
        private void SaveDatabaseSettings(SettingsOptions options)
        {
            try
            {
                if (options.HasFlag(SettingsOptions.DatabaseSettings) && Data.DatabaseSettings != null)
                {
                    Logger.Write("Saving DatabaseSettings");
                    var utility = new DataContractSerializerUtility<DatabaseSettings>();
                    var filePath = Path.Combine(webmonPath, Resources.FilePath_DatabaseSettings);
                    utility.Serialize(Data.DatabaseSettings, filePath);
                    Logger.Write("DatabaseSettings were saved successfully");
                }
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to save DatabaseSettings: {0}", ex);
            }
        }
        #endregion

        #region SaveAdvancedSettings 
        /// <summary>
        /// Runs six groups in sequence. Each catches its own errors, so one failing group does not
        /// stop the later ones.
        /// </summary>
        private void SaveAdvancedSettings(SettingsOptions options)
        {
            SaveGeneralSettings(options);
            SaveSecurityAndUpdatesSettings(options);
            SaveNotificationSettings(options);
            SaveSearchesSettings(options);
            SaveAgentListenerSettings(options);
            SaveAgentsInfoData(options);
        }

        /// <summary>
        /// Runs last in the advanced group and is gated by the AgentsInfoData option.
        /// </summary>
        private void SaveAgentsInfoData(SettingsOptions options)
        {
            try
            {
                if (options.HasFlag(SettingsOptions.AgentsInfoData) && Data.AgentsInfoData != null)
                {
                    Logger.Write("Saving AgentsInfoData");
                    var utility = new DataContractSerializerUtility<AgentsInfoData>();
                    var filePath = Path.Combine(webmonPath, Resources.FilePath_AgentsInfoData);
                    utility.Serialize(Data.AgentsInfoData, filePath);
                    Logger.Write("AgentsInfoData were saved successfully");
                }
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to save AgentsInfoData: {0}", ex);
            }
        }

        /// <summary>
        /// Writes the agent listener file only when the AgentListenerSettings option is set and the
        /// data is present.
        /// </summary>
        private void SaveAgentListenerSettings(SettingsOptions options)
        {
            try
            {
                if (options.HasFlag(SettingsOptions.AgentListenerSettings) && Data.AgentListenerSettings != null)
                {
                    Logger.Write("Saving AgentListenerSettings");
                    var utility = new DataContractSerializerUtility<AgentListenerSettings>();
                    var filePath = Path.Combine(webmonPath, Resources.FilePath_AgentListenerSettings);
                    utility.Serialize(Data.AgentListenerSettings, filePath);
                    Logger.Write("AgentListenerSettings were saved successfully");
                }
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to save AgentListenerSettings: {0}", ex);
            }
        }



        #region GeneralSettings

        /// <summary>
        /// SaveInfoModalFlags runs here with the general group, although it ignores the options it
        /// receives.
        /// </summary>
        private void SaveGeneralSettings(SettingsOptions options)
        {
            SaveAuthorizationSetting(options);
            SaveActivityLoggingSettings(options);
            SaveMiscellaneousSettings(options);
            SaveLicenseKey(options);
            SaveInfoModalFlags(options);
        }

        /// <summary>
        /// The license data is written through DataContractSerializerUtility, like the other
        /// general settings, under the Licensing option.
        /// </summary>
        private void SaveLicenseKey(SettingsOptions options)
        {
            try
            {
                if (options.HasFlag(SettingsOptions.Licensing) && Data.Licensing != null)
                {
                    Logger.Write("Saving License Key");
                    var utility = new DataContractSerializerUtility<Licensing>();
                    var filePath = Path.Combine(webmonPath, Resources.FilePath_LicenseKey);
                    utility.Serialize(Data.Licensing, filePath);
                    Logger.Write("LicenseKey was saved successfully");
                }
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to save LicenseKey: {0}", ex);
            }
        }

        /// <summary>
        /// Gated by the MiscellaneousSettings option. A null Data.Miscellaneous skips the write
        /// silently.
        /// </summary>
        private void SaveMiscellaneousSettings(SettingsOptions options)
        {
            try
            {
                if (options.HasFlag(SettingsOptions.MiscellaneousSettings) && Data.Miscellaneous != null)
                {
                    Logger.Write("Saving MiscellaneousSettings");
                    var utility = new DataContractSerializerUtility<Miscellaneous>();
                    var filePath = Path.Combine(webmonPath, Resources.FilePath_Miscellaneous);
                    utility.Serialize(Data.Miscellaneous, filePath);
                    Logger.Write("MiscellaneousSettings were saved successfully");
                }
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to save MiscellaneousSettings: {0}", ex);
            }
        }

        /// <summary>
        /// Gated by the ActivityLoggingSettings option. A null Data.ActivityLogging skips the write
        /// silently.
        /// </summary>
        private void SaveActivityLoggingSettings(SettingsOptions options)
        {
            try
            {
                if (options.HasFlag(SettingsOptions.ActivityLoggingSettings) && Data.ActivityLogging != null)
                {
                    Logger.Write("Saving ActivityLoggingSettings");
                    var utility = new DataContractSerializerUtility<ActivityLogging>();
                    var filePath = Path.Combine(webmonPath, Resources.FilePath_ActivityLogging);
                    utility.Serialize(Data.ActivityLogging, filePath);
                    Logger.Write("ActivityLoggingSettings were saved successfully");
                }
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to save ActivityLoggingSettings: {0}", ex);
            }
        }

        /// <summary>
        /// Gated by the AuthorizationSettings option. The file is written from an
        /// AuthorizationSettingsData contract.
        /// </summary>
        private void SaveAuthorizationSetting(SettingsOptions options)
        {
            try
            {
                if (options.HasFlag(SettingsOptions.AuthorizationSettings) && Data.AuthorizationSettings != null)
                {
                    Logger.Write("Saving AuthorizationSettings");
                    var utility = new DataContractSerializerUtility<AuthorizationSettingsData>();
                    var filePath = Path.Combine(webmonPath, Resources.FilePath_AuthorizationSettings);
                    utility.Serialize(Data.AuthorizationSettings, filePath);
                    Logger.Write("AuthorizationSettings were saved successfully");
                }
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to save AuthorizationSettings: {0}", ex);
            }
        }

        #endregion

        #region SecurityAndUpdatesSettings

        /// <summary>
        /// Auto-update settings are written before the security engine settings. The two files are
        /// independent, and each has its own catch.
        /// </summary>
        private void SaveSecurityAndUpdatesSettings(SettingsOptions options)
        {
            SaveAutoUpdateSettings(options);
            SaveSecurityEnginesSettings(options);
        }
       
        /// <summary>
        /// Writes the SecurityEnginesSettings contract, whose member Order fixes the element order
        /// in the file.
        /// </summary>
        private void SaveSecurityEnginesSettings(SettingsOptions options)
        {
            try
            {
                if (options.HasFlag(SettingsOptions.SecurityEnginesSettings) && Data.SecurityEnginesSettings != null)
                {
                    Logger.Write("Saving SecurityEnginesSettings");
                    var utility = new DataContractSerializerUtility<SecurityEnginesSettings>();
                    var filePath = Path.Combine(webmonPath, Resources.FilePath_SecurityEnginesSettings);
                    utility.Serialize(Data.SecurityEnginesSettings, filePath);
                    Logger.Write("SecurityEnginesSettings were saved successfully");
                }
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to save SecurityEnginesSettings: {0}", ex);
            }
        }

        /// <summary>
        /// Gated by the AutoUpdateSettings option and by non-null data.
        /// </summary>
        private void SaveAutoUpdateSettings(SettingsOptions options)
        {
            try
            {
                if (options.HasFlag(SettingsOptions.AutoUpdateSettings) && Data.AutoUpdateSettings != null)
                {
                    Logger.Write("Saving AutoUpdateSettings");
                    var utility = new DataContractSerializerUtility<AutoUpdateSettings>();
                    var filePath = Path.Combine(webmonPath, Resources.FilePath_AutoUpdateSettings);
                    utility.Serialize(Data.AutoUpdateSettings, filePath);
                    Logger.Write("AutoUpdateSettings were saved successfully");
                }
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to save AutoUpdateSettings: {0}", ex);
            }
        }

        #endregion

        #region NotificationSettings

        /// <summary>
        /// Gated by the NotificationsSettings option. The data goes to the notification settings
        /// file.
        /// </summary>
        private void SaveNotificationSettings(SettingsOptions options)
        {
            try
            {
                if (options.HasFlag(SettingsOptions.NotificationsSettings) && Data.NotificationsSettingsData != null)
                {
                    Logger.Write("Saving NotificationsSettings");
                    var utility = new DataContractSerializerUtility<NotificationsSettingsData>();
                    var filePath = Path.Combine(webmonPath, Resources.FilePath_NotificationSettingsData);
                    utility.Serialize(Data.NotificationsSettingsData, filePath);
                    Logger.Write("NotificationsSettings were saved successfully");
                }
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to save NotificationsSettings: {0}", ex);
            }
        }

        #endregion

        #region SearchesSettings

        /// <summary>
        /// The SearchTermsSettings option gates this, and the data goes to the search settings
        /// file.
        /// </summary>
        private void SaveSearchesSettings(SettingsOptions options)
        {
            try
            {
                if (options.HasFlag(SettingsOptions.SearchTermsSettings) && Data.SearchTermsSettingsData != null)
                {
                    Logger.Write("Saving SearchTermsSettings");
                    var utility = new DataContractSerializerUtility<SearchTermsSettingsData>();
                    var filePath = Path.Combine(webmonPath, Resources.FilePath_SearchSettingsData);
                    utility.Serialize(Data.SearchTermsSettingsData, filePath);
                    Logger.Write("SearchTermsSettings were saved successfully");
                }
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to save SearchTermsSettings: {0}", ex);
            }
        }

        #endregion
        #endregion

        /// <summary>
        /// ToList runs the sequence once into a concrete list before serialization, so a deferred
        /// query held in Policies is evaluated at this point.
        /// </summary>
        private void SavePolicies(SettingsOptions options)
        {
            try
            {
                if (options.HasFlag(SettingsOptions.Policies) && Data.Policies != null)
                {
                    Logger.Write("Saving Policies");
                    var utility = new DataContractSerializerUtility<IEnumerable<Rule>>();
                    var filePath = Path.Combine(webmonPath, Resources.FilePath_FilterRules);
                    utility.Serialize(Data.Policies.ToList(), filePath);
                    Logger.Write("Policies were saved successfully");
                }
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to save Policies: {0}", ex);
            }
        }

        /// <summary>
        /// Same steps as SavePolicies, for remote rules: gated by the RemotePolicies option and
        /// written to the remote rules file.
        /// </summary>
        private void SaveRemotePolicies(SettingsOptions options)
        {
            try
            {
                if (options.HasFlag(SettingsOptions.RemotePolicies) && Data.RemotePolicies != null)
                {
                    Logger.Write("Saving RemotePolicies");
                    var utility = new DataContractSerializerUtility<IEnumerable<RemoteRule>>();
                    var filePath = Path.Combine(webmonPath, Resources.FilePath_RemoteRules);
                    utility.Serialize(Data.RemotePolicies.ToList(), filePath);
                    Logger.Write("RemotePolicies were saved successfully");
                }
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to save RemotePolicies: {0}", ex);
            }
        }

        /// <summary>
        /// Has no options parameter, so custom file types are written on every SaveToPath whenever
        /// Data.CustomFileTypes is non-null.
        /// </summary>
        private void SaveCustomFileTypes()
        {
            try
            {
                if (Data.CustomFileTypes != null)
                {
                    Logger.Write("Saving CustomFileTypes");
                    var utility = new DataContractSerializerUtility<FileTypesList>();
                    var filePath = Path.Combine(webmonPath, Resources.FilePath_CustomFileTypes);
                    utility.Serialize(Data.CustomFileTypes, filePath);
                    Logger.Write("CustomFileTypes were saved successfully");
                }
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to save CustomFileTypes: {0}", ex);
            }
        }

        /// <summary>
        /// Writes one file per report plus the entries file, all under the ReportSettings option
        /// and inside one try block. If any report fails, the remaining reports and the entries
        /// file are skipped, and only the exception message is logged.
        /// </summary>
        private void SaveReportsSettings(SettingsOptions options)
        {
            try
            {
                if (options.HasFlag(SettingsOptions.ReportSettings) && Data.ReportsSettings != null)
                {
                    Logger.Write("Saving ReportsSettings");
                    var utility = new DataContractSerializerUtility<ReportData>();
                    foreach (var report in Data.ReportsSettings)
                    {
                        // The file name comes from reportId, in the folder literally named Data.
                        // For example, reportId "42" gives Report_42.xml, a null id gives
                        // Report_.xml, and two reports with the same id write the same file, the
                        // later one winning.
                        var fileName = string.Format("Report_{0}.xml", report.reportId);
                        var filePath = Path.Combine(webmonPath, "Data", fileName);                        
                        utility.Serialize(report, filePath);
                        // ReportData has no DataContract attribute, so its XML namespace is the
                        // default one that DataContractSerializer derives from this CLR namespace.
                        // Rewriting it gives the file the namespace derived for WebMon.Common
                        // instead.
                        ModifyNamespace(filePath, "http://schemas.datacontract.org/2004/07/WebMon.Common");
                    }

                    // CustomReportEntries is passed without a null check. SaveReportEntries has no
                    // try block, so its errors land in this method's catch.
                    SaveReportEntries(Data.CustomReportEntries, Resources.FilePath_CustomReportEntries);

                    Logger.Write("ReportsSettings were saved successfully");
                }
            }
            catch (Exception exc)
            {
                Logger.Write("Failed to save ReportSettings: {0}", exc.Message);
            }
        }

        private void SaveReportEntries(ReportsEntries reportsEntries, string fileName)
        {
            var reportEntriesPath = Path.Combine(webmonPath, fileName);
            var utility = new DataContractSerializerUtility<ReportsEntries>();
            utility.Serialize(reportsEntries, reportEntriesPath);
            ModifyNamespace(reportEntriesPath, "http://schemas.datacontract.org/2004/07/WebMon.Common");
        }

        /// <summary>
        /// Replaces the data contract namespace derived from
        /// WebMon.Upgrade.SettingsContainerV2015SR3 with newNamespace in the XML file at path.
        /// </summary>
        private void ModifyNamespace(string path, string newNamespace)
        {
            CustomNamespaceXml.ModifyNamespace(path, "http://schemas.datacontract.org/2004/07/WebMon.Upgrade.SettingsContainerV2015SR3", newNamespace);
        }
        
        /// <summary>
        /// Skipped when the option is cleared or the content is null or empty.
        /// </summary>
        private void SaveProxyPac(SettingsOptions options)
        {
            try
            {
                if (options.HasFlag(SettingsOptions.ProxyPac) && !string.IsNullOrEmpty(Data.ProxyPacContent))
                {
                    Logger.Write("Saving ProxyPac");
                    var filePath = Path.Combine(webmonPath, Resources.FilePath_ProxyPac);
                    // The StreamWriter(string) constructor overwrites any existing file and writes
                    // UTF-8 without a byte order mark. Each \n becomes \r\n, so "a\nb" is saved as
                    // "a\r\nb".
                    using (var file = new StreamWriter(filePath))
                    {
                        //diff tools don't find diff if line endings are different
                        file.Write(Data.ProxyPacContent.Replace("\n", "\r\n"));
                    }
                    Logger.Write("ProxyPac were saved successfully");
                }
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to save ProxyPac: {0}", ex.Message);
            }
        }

        /// <summary>
        /// options is not consulted: the flags are written whenever Data.InfoModalFlags is
        /// non-null.
        /// </summary>
        private void SaveInfoModalFlags(SettingsOptions options)
        {
            try
            {
                if (Data.InfoModalFlags != null)
                {
                    Logger.Write("Saving InfoModalFlags");
                    var utility = new DataContractSerializerUtility<InfoModalFlags>();
                    var filePath = Path.Combine(webmonPath, Resources.FilePath_InfoModalFlags);
                    utility.Serialize(Data.InfoModalFlags, filePath);
                    Logger.Write("InfoModalFlags were saved successfully");
                }
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to save InfoModalFlags: {0}", ex);
            }
        }
    }

    /// <summary>
    /// Root object of the container file. SaveToContainerFile writes all of its data members and
    /// LoadFromContainerFile reads them back, while SaveToPath splits them into separate files. No
    /// member sets Order, so DataContractSerializer writes them in alphabetical order.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class SettingsData
    {
        [DataMember]
        public string ExternalInterface { get; set; }

        [DataMember]
        public ProxySettingsData ProxySettingsData { get; set; }

        [DataMember]
        public ProxyHttpsSettingsData ProxyHttpsSettingsData { get; set; }

        [DataMember]
        public ProxyCacheSettingsData ProxyCacheSettingsData { get; set; }

        [DataMember]
        public ProxyHiddenSettingsData ProxyHiddenSettingsData { get; set; }

        [DataMember]
        public DatabaseSettings DatabaseSettings { get; set; }

        [DataMember]
        public Licensing Licensing { get; set; }

        [DataMember]
        public AuthorizationSettingsData AuthorizationSettings { get; set; }

        [DataMember]
        public ActivityLogging ActivityLogging { get; set; }

        [DataMember]
        public Miscellaneous Miscellaneous { get; set; }

        [DataMember]
        public SecurityEnginesSettings SecurityEnginesSettings { get; set; }

        [DataMember]
        public AutoUpdateSettings AutoUpdateSettings { get; set; }

        [DataMember]
        public SearchTermsSettingsData SearchTermsSettingsData { get; set; }

        [DataMember]
        public NotificationsSettingsData NotificationsSettingsData { get; set; }

        [DataMember]
        public IEnumerable<Rule> Policies { get; set; }

        [DataMember]
        public IEnumerable<RemoteRule> RemotePolicies { get; set; }

        /// <summary>
        /// In SaveToPath, each item becomes its own Report_{reportId}.xml file.
        /// </summary>
        [DataMember]
        public List<ReportData> ReportsSettings { get; set; }

        /// <summary>
        /// SaveToPath writes this only along with ReportsSettings, so it is skipped whenever
        /// ReportsSettings is null or the ReportSettings option is cleared.
        /// </summary>
        [DataMember]
        public ReportsEntries CustomReportEntries { get; set; }

        [DataMember]
        public AgentListenerSettings AgentListenerSettings { get; set; }

        [DataMember]
        public FileTypesList CustomFileTypes { get; set; }

        [DataMember]
        public AgentsInfoData AgentsInfoData { get; set; }

        /// <summary>
        /// Has no DataMember: the container file carries this text through ProxyPacCData, under the
        /// element name ProxyPacContent.
        /// </summary>
        public string ProxyPacContent { get; set; }

        /// <summary>
        /// DataContractSerializer can serialize this private member. It converts to and from string
        /// through CDataWrapper's implicit conversions, and EmitDefaultValue = false omits the
        /// element whenever the value is its type's default.
        /// </summary>
        [DataMember(Name = "ProxyPacContent", EmitDefaultValue = false)]
        private CDataWrapper ProxyPacCData
        {
            get { return ProxyPacContent; }
            set { ProxyPacContent = value; }
        }

        /// <summary>
        /// SaveToPath writes this regardless of the selected options, whenever it is non-null.
        /// </summary>
        [DataMember]
        public InfoModalFlags InfoModalFlags { get; set; }
    }
}
