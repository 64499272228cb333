using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2015SR2
{
    /// <summary>
    /// Data passed between client and server for the AnonymizationSettings
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class AnonymizationData
    {
        /// <summary>
        /// Anonymization enabled flag
        /// </summary>
        [DataMember]
        public bool Enable;
        /// <summary>
        /// First anonymization password
        /// </summary>
        [DataMember]
        public string FirstPassword;
        /// <summary>
        /// Second anonymization password
        /// </summary>
        [DataMember]
        public string SecondPassword;
    }
}
