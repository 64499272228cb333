/*
 * Holds every group of upgraded WebMon settings as one data-contract object, so the whole set can
 * be serialized together. SettingsLoader fills its properties one file at a time, and a group
 * whose file did not load keeps whatever value it had before. The proxy PAC script is kept as a
 * plain string but is serialized through a private wrapper property under the same element name.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using WebMon.Upgrade.Common;

namespace WebMon.Upgrade.SettingsContainerV11
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class SettingsData
    {
        [DataMember]
        public ProxySettingsData ProxySettingsData { get; set; }
        [DataMember]
        public ProxyHttpsSettingsData ProxyHttpsSettingsData { get; set; }
        [DataMember]
        public ProxyCacheSettingsData ProxyCacheSettingsData { get; set; }
        [DataMember]
        public ProxyHiddenSettingsData ProxyHiddenSettingsData { get; set; }
        [DataMember]
        public TransparentProxySettingsData TransparentProxySettingsData { get; set; }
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
        public Versioning Versioning { get; set; }
        [DataMember]
        public SecurityEnginesSettings SecurityEnginesSettings { get; set; }
        [DataMember]
        public AutoUpdateSettings AutoUpdateSettings { get; set; }
        [DataMember]
        public SearchTermsSettingsData SearchTermsSettingsData { get; set; }
        [DataMember]
        public NotificationsSettingsData NotificationsSettingsData { get; set; }
        #region adv policies settings
        [DataMember]
        public IEnumerable<Rule> Policies { get; set; }
        #region remote policies
        [DataMember]
        public IEnumerable<RemoteRule> RemotePolicies { get; set; }
        #endregion
        #endregion

        #region reports settings
        /// <summary>
        /// SettingsLoader fills this from every Data file whose path contains Report_, replacing
        /// the whole list on each report load.
        /// </summary>
        [DataMember]
        public List<ReportData> ReportsSettings { get; set; }
        [DataMember]
        public ReportsEntries CustomReportEntries { get; set; }
        [DataMember]
        public ReportsEntries ReportsDefaultEntries { get; set; }
        #endregion
        [DataMember]
        public AgentListenerSettings AgentListenerSettings { get; set; }
        [DataMember]
        public FileTypesList CustomFileTypes { get; set; }
        [DataMember]
        public AgentsInfoData AgentsInfoData { get; set; }
        /// <summary>
        /// This is not a data member itself and reaches the serialized form only through
        /// ProxyPacCData below, so code that reads or sets the script uses this string.
        /// </summary>
        public string ProxyPacContent { get; set; }
        /// <summary>
        /// This takes the element name ProxyPacContent and relies on implicit conversions between
        /// string and CDataWrapper in both directions. With EmitDefaultValue false, the element is
        /// left out when the wrapper holds its default value.
        /// </summary>
        [DataMember(Name = "ProxyPacContent", EmitDefaultValue = false)]
        private CDataWrapper ProxyPacCData
        {
            get { return ProxyPacContent; }
            set { ProxyPacContent = value; }
        }

        [DataMember]
        public InfoModalFlags InfoModalFlags { get; set; }
    }
}
