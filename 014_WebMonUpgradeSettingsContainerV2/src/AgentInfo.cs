/*
 * Holds one agent's ID, IP address, last request time, version, build and outdated flag as a data
 * contract under the shared service namespace, and gives a one-line text form of them.
 */
using System;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    [DataContractAttribute(Namespace = Constants.ServiceNamespace)]
    public class AgentInfo
    {
        [DataMemberAttribute]
        public string ID;

        [DataMemberAttribute]
        public string IP;

        [DataMemberAttribute]
        public DateTime LastRequest;

        [DataMemberAttribute]
        public int Version;

        [DataMemberAttribute]
        public int Build;

        [DataMemberAttribute]
        public bool Outdated;

        /// <summary>
        /// Prints every field as "Name: value" pairs joined by commas; a null ID or IP prints as
        /// empty text, and LastRequest uses the current culture's default date format.
        /// </summary>
        public override string ToString()
        {
            return string.Format("ID: {0}, IP: {1}, LastRequest: {2}, Version: {3}, Build: {4}, Outdated: {5}", this.ID, this.IP, this.LastRequest, this.Version, this.Build, this.Outdated);
        }
    }
}
