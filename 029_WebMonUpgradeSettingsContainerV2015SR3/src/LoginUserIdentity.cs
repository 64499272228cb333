using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2015SR3
{
    /// <summary>
    /// A class used for returning windows identity information.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class LoginUserIdentity
    {
        /// <summary>
        /// Gets or sets the user name.
        /// </summary>
        [DataMember(IsRequired = false)]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the user SID.
        /// </summary>
        [DataMember(IsRequired = false)]
        public string Sid { get; set; }

        /// <summary>
        /// Gets or sets the user IP.
        /// </summary>
        [DataMember(IsRequired = false)]
        public string IPAddress { get; set; }
    }
}
