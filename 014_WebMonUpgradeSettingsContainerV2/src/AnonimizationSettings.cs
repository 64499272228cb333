/*
 * Data contract that carries an anonymization on/off flag together with two separate password
 * strings, all exchanged as serialized members.
 */
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class AnonimizationSettings
    {
        [DataMember]
        public bool Enabled;
        
        [DataMember]
        public string FirstPassword;
        
        [DataMember]
        public string SecondPassword;
    }
}
