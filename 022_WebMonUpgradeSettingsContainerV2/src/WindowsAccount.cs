using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2015
{
    /// <summary>
    /// A class describing the Windows account information.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class WindowsAccount
    {
        /// <summary>
        /// Gets or sets the account name.
        /// </summary>
        [DataMember(IsRequired = false)]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the account SID.
        /// </summary>
        [DataMember(IsRequired = false)]
        public string Sid { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the account SID is a group.
        /// </summary>
        [DataMember(IsRequired = false)]
        public bool IsGroup { get; set; }
    }
}
