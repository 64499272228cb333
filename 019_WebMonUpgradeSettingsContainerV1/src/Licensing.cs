/*
 * Data contract holding only the license key string, which SettingsContainer writes to
 * Licensing.xml.
 */
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV11 {
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class Licensing {

        [DataMember]
        public string LicenseKey {get; set;}
    }
}
