/*
 * Root record of the upgraded settings. SettingsData gathers the license key, agents, report
 * definitions and entries, authentication, engine update settings, database, logging,
 * notifications, retention periods, policies of each kind, antivirus state, proxy settings and
 * proxy auto-config content into one data contract. Only members marked [DataMember] are written.
 * ProxyPacContent is the one value that reaches the output indirectly, through a private
 * CDataWrapper property.
 */
namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using WebMon.Upgrade.Common;

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class SettingsData
    {
        /// <summary>
        /// With no Name given, each [DataMember] is written under its field name, so renaming any
        /// field here stops older stored values from being read into it.
        /// </summary>
        [DataMember]
        public string LicenseKey;

        [DataMember]
        public AgentListenerSettings AgentListenerSettings;
        [DataMember]
        public List<AgentInfo> AgentsInfoData;
        [DataMember]
        public List<ReportData> ReportSettings;
        [DataMember]
        public List<ReportEntry> CustomReportsEntries;
        /// <summary>
        /// The element name is AuthorizationSettings, taken from the field, while the type is
        /// AuthenticationSettings; stored data is matched by the field name.
        /// </summary>
        [DataMember]
        public AuthenticationSettings AuthorizationSettings;
        /// <summary>
        /// A list of key/value pairs, so the same engine key can appear more than once; nothing
        /// here checks for that.
        /// </summary>
        [DataMember]
        public List<KeyValuePair<EngineType, EngineAutoUpdateSettings>> AutoUpdateSettings;
        [DataMember]
        public DatabaseSettings DatabaseSettings;
        [DataMember]
        public LoggingOptions LoggingOptions;
        [DataMember]
        public NotificationsSettingsData NotificationsSettings;
        [DataMember]
        public int DataRetentionSettings;
        [DataMember]
        public int DetailedDataRetentionSettings;

        [DataMember]
        public string ProxyArrayIpAddress;
        [DataMember]
        public SupportedLanguages SupportedLanguagesSettings;
        [DataMember]
        public int TemporaryWhiteListHoursSettings;

        [DataMember]
        public AnonimizationSettings AnonimizationSettings;

        [DataMember]
        public bool IsWebCategorizationEnabled;

        [DataMember]
        public bool IsWebGradeOnlineLookupEnabled;

        [DataMember]
        public int RemoteFilteringFileVersion;

        [DataMember]
        public string IISExpressProcessInfo;

        [DataMember]
        public int DalUpdateStatus;

        [DataMember]
        public int FileScanningCacheSettings;

        [DataMember]
        public List<WebFilteringPolicyData> WebFilteringPoliciesSettings;

        [DataMember]
        public List<WebBrowsingPolicyData> WebBrowsingPoliciesSettings;

        [DataMember]
        public List<IMControlPolicyData> IMControlPoliciesSettings;

        [DataMember]
        public List<StreamingMediaPolicyData> StreamingMediaPoliciesSettings;

        [DataMember]
        public bool IsSafeSearchEnabled;

        [DataMember]
        public SearchTermsMonitoringSettings SearchTermsMonitoringSettings;

        [DataMember]
        public List<SecurityPolicyData> SecurityPoliciesSettings;

        [DataMember]
        public Dictionary<AntivirusEngine, bool> AntivirusEngineStateSettings;

        [DataMember]
        public KasperskyScanningEngineOptions KasperskyScanningEngineOptions;

        [DataMember]
        public bool IsAntiphishingEnabled;

        [DataMember]
        public bool IsThreatTrackEnabled;

        [DataMember]
        public PolicyViolationNotificationData MaliciousNotificationSettings;

        [DataMember]
        public List<DownloadPolicyData> DownloadPoliciesSettings;

        [DataMember]
        public BlacklistPolicyData BlacklistPolicySettings;

        [DataMember]
        public WhitelistPolicyData WhitelistPolicySettings;

        [DataMember]
        public List<RemoteFilteringPolicyData> RemoteFilteringPolicies;

        [DataMember]
        public List<ActionAlertSettings> ActionAlertSettings;

        [DataMember]
        public ProxySettingsData ProxySettings;
        [DataMember]
        public ProxyHttpsSettingsData ProxyHttpsSettings;
        [DataMember]
        public ProxyCacheSettingsData ProxyCacheSettings;

        [DataMember]
        public string ExternalInterface;

        /// <summary>
        /// Not a data member itself: it is written and read only through ProxyPacCData below, which
        /// stores it under the same name, ProxyPacContent.
        /// </summary>
        public string ProxyPacContent { get; set; }
        /// <summary>
        /// The casts go through conversion operators of CDataWrapper. With EmitDefaultValue false,
        /// the element is left out whenever the getter yields null. When that element is missing on
        /// reading, the setter is not called, so ProxyPacContent stays null.
        /// </summary>
        [DataMember(Name = "ProxyPacContent", EmitDefaultValue = false)]
        private CDataWrapper ProxyPacCData
        {
            get { return (CDataWrapper)ProxyPacContent; }
            set { ProxyPacContent = (string)value; }
        }
    }
}
