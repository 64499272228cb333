/*
 * Data contract holding only the license key string.
 */
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2016SR1 {
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class Licensing {

        [DataMember]
        public string LicenseKey {get; set;}
    }
}
