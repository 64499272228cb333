using System;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2015
{
    /// <summary>
    /// A descendant of this class is used to describe filters on various source types.
    /// </summary>
    [KnownType(typeof(SchedulerExpiryFilter))]
    [KnownType(typeof(GroupFilter))]
    [KnownType(typeof(IPAddressFilter))]
    [KnownType(typeof(UserFilter))]
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class SourceFilter
    {
    }

    /// <summary>
    /// A class describing a Scheduler Expiration filter.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class SchedulerExpiryFilter : SourceFilter
    {
        /// <summary>
        /// Gets or sets the expire date time.
        /// </summary>
        [DataMember(Order = 0)]
        public DateTime ExpireDateTime;
    }

    /// <summary>
    /// A class representing a Windows identity used as a source filter.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class WindowsIdentityFilter : SourceFilter
    {
        /// <summary>
        /// Gets or sets the SID.
        /// </summary>
        [DataMember(Order = 0)]
        public string Sid { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        [DataMember(Order = 1)]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the windows identity used as a source filter is excluded.
        /// </summary>
        [DataMember(Order = 2)]
        public bool IsExcluded { get; set; }
    }

    /// <summary>
    /// A class representing a Windows user identity used as a source filter.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class UserFilter : WindowsIdentityFilter
    {
    }

    /// <summary>
    /// A class representing a Windows group used as a source filter.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class GroupFilter : WindowsIdentityFilter
    {
    }

    /// <summary>
    /// A class describing an IP address filter.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class IPAddressFilter : SourceFilter
    {
        /// <summary>
        /// Gets or sets the IP address.
        /// </summary>
        [DataMember]
        public string AddressOrRange { get; set; }
    }
}
