using System.Net.NetworkInformation;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV11
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class RouteDestination
    {
        [DataMember(Order = 1)]
        public string Host { get; set; }

        [DataMember(Order = 2)]
        public short Port { get; set; }
    }

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class RoutingRule : GenericRule
    {
        [DataMember]
        public RouteDestination RouteDestination { get; set; }
    }
}
