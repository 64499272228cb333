namespace WebMon.Upgrade.SettingsContainerV2015
{
    #region Namespaces

        using System.Runtime.Serialization;
        using System.Collections.Generic;

    #endregion

    /// <summary>
    /// Holds RemoteRule information.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class RemoteRule : GenericRule
    {
        #region Properties

        /// <summary>
        /// Stored windows source identities.
        /// </summary>
        [DataMember]
        public List<WindowsIdentityFilter> Source { get; set; }

        /// <summary>
        /// Version of the rule. Used for compatibility.
        /// </summary>
        [DataMember]
        public long Version { get; set; }

        #endregion
    }
}
