namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("WebMon.Upgrade.SettingsContainerV2013SR1.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string DbItemName_AlerterEnableSsl {
            get {
                return ResourceManager.GetString("DbItemName_AlerterEnableSsl", resourceCulture);
            }
        }
        
        internal static string DbItemName_AlerterFromEmail {
            get {
                return ResourceManager.GetString("DbItemName_AlerterFromEmail", resourceCulture);
            }
        }
        
        internal static string DbItemName_AlerterPassword {
            get {
                return ResourceManager.GetString("DbItemName_AlerterPassword", resourceCulture);
            }
        }
        
        internal static string DbItemName_AlerterRequiresAuthen {
            get {
                return ResourceManager.GetString("DbItemName_AlerterRequiresAuthen", resourceCulture);
            }
        }
        
        internal static string DbItemName_AlerterServerName {
            get {
                return ResourceManager.GetString("DbItemName_AlerterServerName", resourceCulture);
            }
        }
        
        internal static string DbItemName_AlerterServerPort {
            get {
                return ResourceManager.GetString("DbItemName_AlerterServerPort", resourceCulture);
            }
        }
        
        internal static string DbItemName_AlerterUsername {
            get {
                return ResourceManager.GetString("DbItemName_AlerterUsername", resourceCulture);
            }
        }
        
        internal static string DbItemName_AnonymizationFirstPassword {
            get {
                return ResourceManager.GetString("DbItemName_AnonymizationFirstPassword", resourceCulture);
            }
        }
        
        internal static string DbItemName_AnonymizationSecondPassword {
            get {
                return ResourceManager.GetString("DbItemName_AnonymizationSecondPassword", resourceCulture);
            }
        }
        
        internal static string DbItemName_AnonymizationStatus {
            get {
                return ResourceManager.GetString("DbItemName_AnonymizationStatus", resourceCulture);
            }
        }
        
        internal static string DbItemName_Antiphishing {
            get {
                return ResourceManager.GetString("DbItemName_Antiphishing", resourceCulture);
            }
        }
        
        internal static string DbItemName_Antiphishing_NotifyAdmins {
            get {
                return ResourceManager.GetString("DbItemName_Antiphishing_NotifyAdmins", resourceCulture);
            }
        }
        
        internal static string DbItemName_Antiphishing_NotifyUsers {
            get {
                return ResourceManager.GetString("DbItemName_Antiphishing_NotifyUsers", resourceCulture);
            }
        }
        
        internal static string DbItemName_AntiPHUpdatesCheckIntervalConfig {
            get {
                return ResourceManager.GetString("DbItemName_AntiPHUpdatesCheckIntervalConfig", resourceCulture);
            }
        }
        
        internal static string DbItemName_AntiPHUpdatesEnabledConfig {
            get {
                return ResourceManager.GetString("DbItemName_AntiPHUpdatesEnabledConfig", resourceCulture);
            }
        }
        
        internal static string DbItemName_AntiPHUpdatesNotifyConfig {
            get {
                return ResourceManager.GetString("DbItemName_AntiPHUpdatesNotifyConfig", resourceCulture);
            }
        }
        
        internal static string DbItemName_BitdefenderAntivirusId {
            get {
                return ResourceManager.GetString("DbItemName_BitdefenderAntivirusId", resourceCulture);
            }
        }
        
        internal static string DbItemName_BrightcloudUpdatesCheckIntervalConfig {
            get {
                return ResourceManager.GetString("DbItemName_BrightcloudUpdatesCheckIntervalConfig", resourceCulture);
            }
        }
        
        internal static string DbItemName_BrightcloudUpdatesEnabledConfig {
            get {
                return ResourceManager.GetString("DbItemName_BrightcloudUpdatesEnabledConfig", resourceCulture);
            }
        }
        
        internal static string DbItemName_BrightcloudUpdatesNotifyConfig {
            get {
                return ResourceManager.GetString("DbItemName_BrightcloudUpdatesNotifyConfig", resourceCulture);
            }
        }
        
        internal static string DbItemName_DalUpdateStatus {
            get {
                return ResourceManager.GetString("DbItemName_DalUpdateStatus", resourceCulture);
            }
        }
        
        internal static string DbItemName_DataRetention {
            get {
                return ResourceManager.GetString("DbItemName_DataRetention", resourceCulture);
            }
        }
        
        internal static string DbItemName_DetailedDataRetention {
            get {
                return ResourceManager.GetString("DbItemName_DetailedDataRetention", resourceCulture);
            }
        }
        
        internal static string DbItemName_EnforceSafeSearch {
            get {
                return ResourceManager.GetString("DbItemName_EnforceSafeSearch", resourceCulture);
            }
        }
        
        internal static string DbItemName_FileScanningCache {
            get {
                return ResourceManager.GetString("DbItemName_FileScanningCache", resourceCulture);
            }
        }
        
        internal static string DbItemName_IISExpressProcessInfo {
            get {
                return ResourceManager.GetString("DbItemName_IISExpressProcessInfo", resourceCulture);
            }
        }
        
        internal static string DbItemName_IMUpdatesCheckIntervalConfig {
            get {
                return ResourceManager.GetString("DbItemName_IMUpdatesCheckIntervalConfig", resourceCulture);
            }
        }
        
        internal static string DbItemName_IMUpdatesEnabledConfig {
            get {
                return ResourceManager.GetString("DbItemName_IMUpdatesEnabledConfig", resourceCulture);
            }
        }
        
        internal static string DbItemName_IMUpdatesNotifyConfig {
            get {
                return ResourceManager.GetString("DbItemName_IMUpdatesNotifyConfig", resourceCulture);
            }
        }
        
        internal static string DbItemName_KasperskyAntivirusId {
            get {
                return ResourceManager.GetString("DbItemName_KasperskyAntivirusId", resourceCulture);
            }
        }
        
        internal static string DbItemName_LicenseKey {
            get {
                return ResourceManager.GetString("DbItemName_LicenseKey", resourceCulture);
            }
        }
        
        internal static string DbItemName_ProxyArray {
            get {
                return ResourceManager.GetString("DbItemName_ProxyArray", resourceCulture);
            }
        }
        
        internal static string DbItemName_RemoteFilteringFileVersion {
            get {
                return ResourceManager.GetString("DbItemName_RemoteFilteringFileVersion", resourceCulture);
            }
        }
        
        internal static string DbItemName_SMUpdatesCheckIntervalConfig {
            get {
                return ResourceManager.GetString("DbItemName_SMUpdatesCheckIntervalConfig", resourceCulture);
            }
        }
        
        internal static string DbItemName_SMUpdatesEnabledConfig {
            get {
                return ResourceManager.GetString("DbItemName_SMUpdatesEnabledConfig", resourceCulture);
            }
        }
        
        internal static string DbItemName_SMUpdatesNotify {
            get {
                return ResourceManager.GetString("DbItemName_SMUpdatesNotify", resourceCulture);
            }
        }
        
        internal static string DbItemName_TemporaryWhiteListHours {
            get {
                return ResourceManager.GetString("DbItemName_TemporaryWhiteListHours", resourceCulture);
            }
        }
        
        internal static string DbItemName_ThreatTrack {
            get {
                return ResourceManager.GetString("DbItemName_ThreatTrack", resourceCulture);
            }
        }
        
        internal static string DbItemName_ThreatTrack_NotifyAdmins {
            get {
                return ResourceManager.GetString("DbItemName_ThreatTrack_NotifyAdmins", resourceCulture);
            }
        }
        
        internal static string DbItemName_ThreatTrack_NotifyUsers {
            get {
                return ResourceManager.GetString("DbItemName_ThreatTrack_NotifyUsers", resourceCulture);
            }
        }
        
        internal static string DbItemName_TTUpdatesCheckInterval {
            get {
                return ResourceManager.GetString("DbItemName_TTUpdatesCheckInterval", resourceCulture);
            }
        }
        
        internal static string DbItemName_TTUpdatesEnabled {
            get {
                return ResourceManager.GetString("DbItemName_TTUpdatesEnabled", resourceCulture);
            }
        }
        
        internal static string DbItemName_TTUpdatesNotify {
            get {
                return ResourceManager.GetString("DbItemName_TTUpdatesNotify", resourceCulture);
            }
        }
        
        internal static string DbItemName_UserPagesLanguage {
            get {
                return ResourceManager.GetString("DbItemName_UserPagesLanguage", resourceCulture);
            }
        }
        
        internal static string DbItemName_VipreAntivirusId {
            get {
                return ResourceManager.GetString("DbItemName_VipreAntivirusId", resourceCulture);
            }
        }
        
        internal static string DbItemName_WarningPageStatus {
            get {
                return ResourceManager.GetString("DbItemName_WarningPageStatus", resourceCulture);
            }
        }
        
        internal static string DbItemName_WebCategorizationStatus {
            get {
                return ResourceManager.GetString("DbItemName_WebCategorizationStatus", resourceCulture);
            }
        }
        
        internal static string DbItemName_WebGrade {
            get {
                return ResourceManager.GetString("DbItemName_WebGrade", resourceCulture);
            }
        }
        
        internal static string DbItemName_WebGradeOnlineLookup {
            get {
                return ResourceManager.GetString("DbItemName_WebGradeOnlineLookup", resourceCulture);
            }
        }
        
        internal static string EnabledString {
            get {
                return ResourceManager.GetString("EnabledString", resourceCulture);
            }
        }
        
        internal static string FileName_AgentListenerSettings {
            get {
                return ResourceManager.GetString("FileName_AgentListenerSettings", resourceCulture);
            }
        }
        
        internal static string FileName_AgentsInfoData {
            get {
                return ResourceManager.GetString("FileName_AgentsInfoData", resourceCulture);
            }
        }
        
        internal static string FileName_AlertsSettings {
            get {
                return ResourceManager.GetString("FileName_AlertsSettings", resourceCulture);
            }
        }
        
        internal static string FileName_AuthenticationSettings {
            get {
                return ResourceManager.GetString("FileName_AuthenticationSettings", resourceCulture);
            }
        }
        
        internal static string FileName_AutoupdateSettings {
            get {
                return ResourceManager.GetString("FileName_AutoupdateSettings", resourceCulture);
            }
        }
        
        internal static string FileName_ConfigurationDb {
            get {
                return ResourceManager.GetString("FileName_ConfigurationDb", resourceCulture);
            }
        }
        
        internal static string FileName_CustomReports {
            get {
                return ResourceManager.GetString("FileName_CustomReports", resourceCulture);
            }
        }
        
        internal static string FileName_DatabaseSettings {
            get {
                return ResourceManager.GetString("FileName_DatabaseSettings", resourceCulture);
            }
        }
        
        internal static string FileName_LoggingSettings {
            get {
                return ResourceManager.GetString("FileName_LoggingSettings", resourceCulture);
            }
        }
        
        internal static string FileName_ProxySettings {
            get {
                return ResourceManager.GetString("FileName_ProxySettings", resourceCulture);
            }
        }
        
        internal static string FileName_RemoteFilteringPolicies {
            get {
                return ResourceManager.GetString("FileName_RemoteFilteringPolicies", resourceCulture);
            }
        }
        
        internal static string FileName_SearchSettings {
            get {
                return ResourceManager.GetString("FileName_SearchSettings", resourceCulture);
            }
        }
        
        internal static string FileName_SiteCategoryGroups {
            get {
                return ResourceManager.GetString("FileName_SiteCategoryGroups", resourceCulture);
            }
        }
        
        internal static string FilePath_ProxyPac {
            get {
                return ResourceManager.GetString("FilePath_ProxyPac", resourceCulture);
            }
        }
        
        internal static string Malicious_Admin_NotificationMessage {
            get {
                return ResourceManager.GetString("Malicious_Admin_NotificationMessage", resourceCulture);
            }
        }
        
        internal static string Malicious_User_NotificationMessage {
            get {
                return ResourceManager.GetString("Malicious_User_NotificationMessage", resourceCulture);
            }
        }
    }
}
