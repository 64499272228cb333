/*
 * Temporary URL entry valid until EndTime, used as the payload of TemporaryWhitelistData.
 */
using System;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class TemporaryPolicyData
    {
        [DataMember]
        public DateTime EndTime;
        [DataMember]
        public string URL;
    }
}
