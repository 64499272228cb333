using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV11
{
    [DataContract(Namespace = "http://www.vendor.example/WebMonitor/Services/")]
    public class EmailAttachment
    {
        [DataMember]
        public string Name = null;

        [DataMember]
        public byte[] Body = null;
    }
}
