using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2015SR2
{
    /// <summary>
    /// Defines anonymization settings to be used on objects that are passed remotely
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class AnonimizationSettings
    {
        /// <summary>
        /// The anonymization enabled flag
        /// </summary>
        [DataMember]
        public bool Enabled;

        /// <summary>
        /// Password used for the first round of passes
        /// </summary>
        [DataMember]
        public string FirstPassword;

        /// <summary>
        /// Password used for the second round of passes
        /// </summary>
        [DataMember]
        public string SecondPassword;
    }
}
