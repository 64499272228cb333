/*
 * Gathers every settings area of the proxy into one data contract, each area as its own member, so
 * a single DataContractSerializer pass reads or writes the whole configuration in the shared
 * namespace. Members missing from the data stay null, so each area must be checked before use. The
 * PAC text works differently. The public ProxyPacContent string has no DataMember and is read and
 * written only through the private ProxyPacCData property, which converts to and from CDataWrapper
 * under the element name ProxyPacContent. RemotePolicies holds RemoteRule items, which extend
 * GenericRule with source identities and a version.
 */
namespace WebMon.Upgrade.SettingsContainerV2015
{
    #region Namespaces

    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;
    using WebMon.Upgrade.Common;

    #endregion

    /// <summary>
    /// Class represents container for encapsulation of all settings, available in WebMonitor.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class SettingsData
    {
        /// <summary>
        /// Interface of the proxy subscription to profixy events.
        /// </summary>
        /// <remarks>Required to be filled out by the user in order to notify the proper
        /// proxy instance of any settings changes.</remarks>
        [DataMember]
        public string ExternalInterface { get; set; }

        /// <summary>
        /// Proxy settings data.
        /// </summary>
        [DataMember]
        public ProxySettingsData ProxySettingsData { get; set; }
        
        /// <summary>
        /// Proxy settings data.
        /// </summary>
        [DataMember]
        public ProxyHttpsSettingsData ProxyHttpsSettingsData { get; set; }

        /// <summary>
        /// Settings for caching on proxy
        /// </summary>
        [DataMember]
        public ProxyCacheSettingsData ProxyCacheSettingsData { get; set; }

        /// <summary>
        /// Defines, whether proxy response is recieved, based on the request from client or
        /// the initial application using IE API. In this case different filtering rules can be applied.
        /// 
        /// If settings are made for IE application - then there is no way to block those requests,
        /// due to the IIS limitation.
        /// </summary>
        [DataMember]
        public ProxyHiddenSettingsData ProxyHiddenSettingsData { get; set; }

        /// <summary>
        /// DataBase storage settings.
        /// </summary>
        [DataMember]
        public DatabaseSettings DatabaseSettings { get; set; }

        /// <summary>
        /// Licensing key settings.
        /// </summary>
        [DataMember]
        public Licensing Licensing { get; set; }

        /// <summary>
        /// Defines authorization settings for the users.
        /// </summary>
        [DataMember]
        public AuthorizationSettingsData AuthorizationSettings { get; set; }

        /// <summary>
        /// Defines scripting settings for activity log.
        /// </summary>
        [DataMember]
        public ActivityLogging ActivityLogging { get; set; }
        
        /// <summary>
        /// Defines miscellaneous settings for system configuration.
        /// </summary>
        [DataMember]
        public Miscellaneous Miscellaneous { get; set; }

        /// <summary>
        /// Defines security engines, used for checking internet content.
        /// </summary>
        [DataMember]
        public SecurityEnginesSettings SecurityEnginesSettings { get; set; }

        /// <summary>
        /// Defines application auto-update settings.
        /// </summary>
        [DataMember]
        public AutoUpdateSettings AutoUpdateSettings { get; set; }

        /// <summary>
        /// Defines search terms settings.
        /// </summary>
        [DataMember]
        public SearchTermsSettingsData SearchTermsSettingsData { get; set; }

        /// <summary>
        /// Defines notification settings.
        /// </summary>
        [DataMember]
        public NotificationsSettingsData NotificationsSettingsData { get; set; }

        /// <summary>
        /// List of available policies.
        /// </summary>
        [DataMember]
        public IEnumerable<Rule> Policies { get; set; }

        /// <summary>
        /// List of available remote policies.
        /// </summary>
        [DataMember]
        public IEnumerable<RemoteRule> RemotePolicies { get; set; }

        /// <summary>
        /// List of custom report jobs.
        /// </summary>
        [DataMember]
        public List<ReportData> ReportsSettings { get; set; }

        /// <summary>
        /// List of saved custom reports.
        /// </summary>
        [DataMember]
        public ReportsEntries CustomReportEntries { get; set; }

        /// <summary>
        /// Network agents settings.
        /// </summary>
        [DataMember]
        public AgentListenerSettings AgentListenerSettings { get; set; }

        /// <summary>
        /// Information about custom file types.
        /// </summary>
        [DataMember]
        public FileTypesList CustomFileTypes { get; set; }

        /// <summary>
        /// Agents status data
        /// </summary>
        [DataMember]
        public AgentsInfoData AgentsInfoData { get; set; }

        /// <summary>
        /// PAC file content used for content delivery.
        /// </summary>
        public string ProxyPacContent { get; set; }

        /// <summary>
        /// Serializer will not serialize this field, because it is handled with in a separate file
        /// and we are only using it for backwards compatibility reasons.
        /// 
        /// See http://msdn.microsoft.com/en-us/library/system.runtime.serialization.datamemberattribute.emitdefaultvalue.aspx
        /// </summary>
        [DataMember(Name = "ProxyPacContent", EmitDefaultValue = false)]
        private CDataWrapper ProxyPacCData
        {
            // Runs when the serializer writes. The current ProxyPacContent string goes through
            // CDataWrapper's explicit conversion each time, so this property stores nothing itself
            // and ProxyPacContent keeps the only copy of the text. Because EmitDefaultValue is
            // false, a null result leaves the ProxyPacContent element out of the output.
            get { return (CDataWrapper)ProxyPacContent; }
            // Runs when the serializer reads the ProxyPacContent element. The wrapper is converted
            // back to a string and stored, so code reading ProxyPacContent after deserialization
            // sees the element's text. When the element is absent, this setter is never called and
            // ProxyPacContent stays null.
            set { ProxyPacContent = (string)value; }
        }
    }
}
