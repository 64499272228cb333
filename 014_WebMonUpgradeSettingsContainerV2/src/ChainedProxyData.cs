/*
 * Settings for forwarding traffic through an upstream proxy: an enable switch, host name and port,
 * plus a flag and a username and password for alternative credentials.
 */
using System;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class ChainedProxyData
    {
        [DataMember]
        public Boolean Enabled;

        [DataMember]
        public String Name;

        /// <summary>
        /// This is an Int32 with no range check here, while valid TCP ports run from 0 to 65535.
        /// </summary>
        [DataMember]
        public Int32 Port;

        [DataMember]
        public Boolean UseAlternativeCredentials;

        [DataMember]
        public String Username;

        [DataMember]
        public String Password;
    }
}
