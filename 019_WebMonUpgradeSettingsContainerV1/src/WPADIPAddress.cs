using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV11
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class WPADIPAddress
    {
        [DataMember]
        public string Name;

        [DataMember]
        public WPADIPAddressType WPADIPAddressType;
    }
}
