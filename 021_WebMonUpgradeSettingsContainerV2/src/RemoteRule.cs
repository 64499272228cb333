using System.Runtime.Serialization;
using System.Collections.Generic;

namespace WebMon.Upgrade.SettingsContainerV2015SR2
{
    /// <summary>
    /// Defines a remote filtering rule.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class RemoteRule : GenericRule
    {
        /// <summary>
        /// The source for the rule.
        /// </summary>
        [DataMember]
        public List<WindowsIdentityFilter> Source { get; set; }

        /// <summary>
        /// The version of the rule. This is used when editing rules to ensure automation clients that edit rules that someone didn't already include changes that break them.
        /// </summary>
        [DataMember]
        public long Version { get; set; }
    }
}
