/*
 * A data-contract set of permission flags, one boolean per area that can be viewed or edited.
 * Every flag is false in a freshly constructed instance until it is set.
 */
using System;
using System.Runtime.Serialization;



namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class AuthorizationAccess
    {
        [DataMember]
        public Boolean ViewDashboards { get; set; }

        [DataMember]
        public Boolean ViewRealTimeTraffic { get; set; }

        [DataMember]
        public Boolean ViewQuarantine { get; set; }

        [DataMember]
        public Boolean ViewReports { get; set; }

        [DataMember]
        public Boolean EditReports { get; set; }

        [DataMember]
        public Boolean ViewSettings { get; set; }

        [DataMember]
        public Boolean ViewQuotas { get; set; }
    }
}
