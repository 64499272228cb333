/*
 * Carries one email attachment as a file name and raw byte content, both null until set.
 */
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2016SR1
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class EmailAttachment
    {
        [DataMember]
        public string Name = null;

        [DataMember]
        public byte[] Body = null;
    }
}
