/*
 * Download quota for browsing policies: a numeric Value measured in BrowsingPolicyDataUnits and
 * counted over a BrowsingPolicyTimePeriod.
 */
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class BrowsingPolicyDownloadData
    {
        [DataMember]
        public long Value;
        [DataMember]
        public BrowsingPolicyDataUnits Units;
        [DataMember]
        public BrowsingPolicyTimePeriod Period;
    }
}
