/*
 * Adds no members to GenericRule; it only gives routing rules their own data contract type.
 */
using System.Net.NetworkInformation;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2016
{


    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class RoutingRule : GenericRule
    {

    }
}
