/*
 * Data contracts for directory users and groups, SQL Server instances and network devices. All of
 * them share one XML namespace, so XML written with these types carries that namespace and must be
 * read with the same one.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WebMon.Common.Data
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum NetworkEntityType
    {
        [EnumMember]
        User,

        [EnumMember]
        Group
    }

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class NetworkEntityData
    {
        [DataMember]
        public string Name;

        [DataMember]
        public string Sid;

        [DataMember]
        public string Email;

        /// <summary>
        /// Serialized by member name, as User or Group, because each value carries EnumMember.
        /// </summary>
        [DataMember]
        public NetworkEntityType Type;

        /// <summary>
        /// Set from the principal's context type by ConvertPrincipalToNetworkEntity in NetworkData.
        /// </summary>
        [DataMember]
        public bool IsLocal;

        /// <summary>
        /// Email and IsLocal are left out of the text.
        /// </summary>
        public override string ToString()
        {
            return string.Format(
                "Name: {0}, Sid: {1}, NetworkEntityType: {2}",
                this.Name,
                this.Sid,
                this.Type
                );
        }
    }

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class SqlServerData
    {
        [DataMember]
        public string ServerName;

        [DataMember]
        public string InstanceName;

        [DataMember]
        public string Version;

        public override string ToString()
        {
            return string.Format("ServerName: {0}, InstanceName: {1}, Version: {2}", ServerName, InstanceName, Version);
        }
    }

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class NetworkDevice
    {
        [DataMember]
        public string DeviceName;

        [DataMember]
        public string DeviceDescription;

        [DataMember]
        public IEnumerable<string> DeviceIps;

        /// <summary>
        /// DeviceIps is not included in the text.
        /// </summary>
        public override string ToString()
        {
            return string.Format("DeviceName: {0}, DeviceDescription: {1}", DeviceName, DeviceDescription);
        }
    }
}
