using System.Runtime.Serialization;
using System.Xml.Serialization;
using System;
namespace WebMon.Upgrade.SettingsContainerV2015SR3
{
    /// <summary>
    /// Info modal flags that determine if the information modal needs to be shown again in the web monitor
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class InfoModalFlags
    {
        /// <summary>
        /// Show create policy tutorial.
        /// </summary>
        [DataMember(Order = 1)]
        public bool ShowCreatePolicyTutorial { get; set; }

        /// <summary>
        /// Show edit policy tutorial.
        /// </summary>
        [DataMember(Order = 2)]
        public bool ShowEditPolicyTutorial { get; set; }

        /// <summary>
        /// Show warning if the default policy is edited.
        /// </summary>
        [DataMember(Order = 3)]
        public bool ShowWarningForDefaultPolicy { get; set; }

        /// <summary>
        /// Show warning when adding entities to whitelist.
        /// </summary>
        [DataMember(Order = 4)]
        public bool ShowWarningForWhitelist { get; set; }

        /// <summary>
        /// Show warning when adding entities to blacklist.
        /// </summary>
        [DataMember(Order = 5)]
        public bool ShowWarningForBlacklist { get; set; }

        /// <summary>
        /// Show warning when proxy authentication is turned off.
        /// </summary>
        [DataMember(Order = 6)]
        public bool ShowWarningForProxyAuthOff { get; set; }

        /// <summary>
        /// InfoModalFlags version.
        /// </summary>
        [DataMember(Order = 7)]
        public int Version { get; set; }

        [DataMember(Order = 8)]
        public bool HideDisabledPolicies { get; set; }
    }
}
