using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV11
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class AnonymizationSettings
    {
        [DataMember]
        public bool Enabled;

        [DataMember]
        public string FirstPassword;

        [DataMember]
        public string SecondPassword;
    }
}
