using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2015SR2
{
    /// <summary>
    /// This object is used when sending the wpa.dat to a requester.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class WPADIPAddress
    {
        /// <summary>
        /// This object is used to store the name/IP that the WPAD dat will point to.
        /// It can be in the form of an IP or the name of the host
        /// The setting this is mapped to (WPADType Id "IP"/"hostname" ensures this is correctly formatted)
        /// </summary>
        [DataMember]
        public string Name;

        /// <summary>
        /// Contains the WPADIPAddressType (IP or Hostname)
        /// </summary>
        [DataMember]
        public WPADIPAddressType WPADIPAddressType;
    }
}
