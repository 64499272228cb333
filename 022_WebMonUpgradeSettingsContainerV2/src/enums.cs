/*
 * Enumerations used by the upgrade settings types, with XML documentation warnings turned off
 * around them. Most are marked DataContract in one shared namespace, with EnumMember on every
 * value, so the data contract serializer reads and writes them by member name. Renaming a member
 * therefore changes the stored form, and a file holding a name that no member has fails to
 * deserialize. AgentListenerType and FilterByUserType carry no data contract attributes.
 */
#pragma warning disable 1591

namespace WebMon.Upgrade.SettingsContainerV2015
{
    using System.Runtime.Serialization;

    /// <summary>
    /// A flags enum: values are single bits so they can be combined, for example Allowed | Blocked
    /// = 3.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    [System.Flags]
    public enum ActionType
    {
        [EnumMember]
        None = 0,
        [EnumMember]
        Allowed = 1,
        [EnumMember]
        Blocked = 2,
        /// <summary>
        /// Derived from Blocked by shifting: Blocked is 2, so Limited is 4 and Warned is 8.
        /// </summary>
        [EnumMember]
        Limited = Blocked << 1, //4
        [EnumMember]
        Warned = Blocked << 2, //8
        [EnumMember]
        WarnedAndContinue = Blocked << 3,
        /// <summary>
        /// Continuing the shifts, WarnedAndContinue is 16, All is 32 and AllBlocked is 64, so All
        /// is its own bit rather than a union of the others.
        /// </summary>
        [EnumMember]
        All = Blocked << 4,
        [EnumMember]
        AllBlocked = Blocked << 5
    }

	/// <summary>
	/// Not marked for data contract serialization, unlike most enums here.
	/// </summary>
	public enum AgentListenerType
	{
		LocalServer = 0,
		RelayServer = 1
	}

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum AntivirusEngine
    {
        [EnumMember]
        BitDefender = 0,
        [EnumMember]
        Kaspersky = 1,
        [EnumMember]
        Vipre = 2
    }

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum ApplicationControlAction
    {
        [EnumMember]
        Allow = 0,
        [EnumMember]
        Block = 1
    }

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum AuthentificationType
    {
        [EnumMember]
        WindowsAuthentification = 0,
        [EnumMember]
        SQLServerAuthentification = 1,
        [EnumMember]
        FirebirdAuthentification = 2
    }

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum BandwidthConstraints
    {
        [EnumMember]
        NoConstraints = 0,
        [EnumMember]
        DownloadOnly = 1,
        [EnumMember]
        UploadOnly = 2
    }

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum BandwithDataUnits
   {
        [EnumMember]
        KB = 0,
        [EnumMember]
        MB = 1,
        [EnumMember]
        GB = 2
    }

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum DataType
    {
        [EnumMember]
        All = 0,
        [EnumMember]
        Applications = 1,
        [EnumMember]
        WebSites = 2
    }

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum DatabaseType
    {
        [EnumMember]
        Firebird = 0,
        [EnumMember]
        MsSql = 1
    }

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum DateRangeType
    {
        [EnumMember]
        Custom = 0,
        [EnumMember]
        Today = 1,
        [EnumMember]
        Yesterday = 2,
        [EnumMember]
        ThisWeek = 3,
        [EnumMember]
        LastWeek = 4,
        [EnumMember]
        ThisMonth = 5,
        [EnumMember]
        LastMonth = 6
    }

    /// <summary>
    /// Stored as a 16-bit short; each day is one bit, Sunday lowest.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    [System.Flags]
    public enum DaysOfTheWeek : short
    {
        [EnumMember]
        Sunday = 0x01,
        [EnumMember]
        Monday = 0x02,
        [EnumMember]
        Tuesday = 0x04,
        [EnumMember]
        Wednesday = 0x08,
        [EnumMember]
        Thursday = 0x10,
        [EnumMember]
        Friday = 0x20,
        [EnumMember]
        Saturday = 0x40,
        /// <summary>
        /// The seven day bits combined give 0x7F, or 127; a value such as Monday | Friday is 0x22.
        /// </summary>
        [EnumMember]
        AllDays = Sunday | Monday | Tuesday | Wednesday | Thursday | Friday | Saturday
    }

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum EngineType
    {
        /// <summary>
        /// Numbering starts at 1, so the default value 0 matches no named member.
        /// </summary>
        [EnumMember]
        BitDefender = 1,
        [EnumMember]
        AntiPhishing = 2,
        [EnumMember]
        Kaspersky = 3,
        [EnumMember]
        Vipre = 4,
        [EnumMember]
        ThreatTrack = 5,
        [EnumMember]
        Categorization = 6,
        [EnumMember]
        PatchFiles = 7
    }

    /// <summary>
    /// Also lacks DataContract, so it is not written by name by the data contract serializer.
    /// </summary>
    public enum FilterByUserType
    {
        None = 0,
        ExcludeOnly = 1,
        AllowOnly = 2
    }

    /// <summary>
    /// Unlike ActionType this is not a flags enum: values are sequential and meant to be used one
    /// at a time.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum FinalAction
    {
        [EnumMember]
        None = 0,
        [EnumMember]
        Allow = 1,
        [EnumMember]
        Block = 2,
        [EnumMember]
        Warn = 3,
    }

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum HitsTimeInterval
   {
        [EnumMember]
        Minute = 0,
        [EnumMember]
        Hour = 1,
        [EnumMember]
        Day = 2,
        [EnumMember]
        Week = 3,
        [EnumMember]
        Month = 4,
    }

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum InetDirection
   {
        [EnumMember]
        All = 0,
        [EnumMember]
        Download = 1,
        [EnumMember]
        Upload = 2
    }

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum IpAddressType
    {
        [EnumMember]
        Ipv4 = 0,
        [EnumMember]
        Ipv6 = 1
    }
}

#pragma warning restore 1591
