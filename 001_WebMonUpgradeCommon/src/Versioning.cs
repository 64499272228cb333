/*
 * Data contract for a build number and a version string. Order makes BuildNumber come before
 * Version in the XML.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace WebMon.Upgrade.Common
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class Versioning
    {
        [DataMember(Order = 1)]
        public int BuildNumber { get; set; }

        [DataMember(Order = 2)]
        public string Version { get; set; }
    }
}
