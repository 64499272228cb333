/*
 * Declares the enumerations used by the serialized settings, rules and reports. All but ReportType
 * are marked as data contracts in one shared XML namespace. Every member carries
 * EnumMemberAttribute with no explicit value, so the serialized text is the member's own
 * identifier. Renaming a member therefore changes what is written and what stored data can still
 * be read back. Three enums (ActionType, DaysOfTheWeek, MonthsOfTheYear) are bit flags whose
 * members combine; the rest hold one value at a time with fixed integer codes.
 */
namespace WebMon.Upgrade.SettingsContainerV2016 {
    
    
    /// <summary>
    /// Flag set of outcome kinds in which each member is one distinct bit, so several can be
    /// combined, e.g. Blocked | Warned = 2 | 8 = 10, and tested with a bitwise AND or HasFlag. None
    /// is 0 and so never passes a bit test.
    /// </summary>
    [System.Flags()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://www.landetro.com/WebMonitor/Services/")]
    public enum ActionType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        None = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Allowed = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Blocked = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Limited = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Warned = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WarnedAndContinue = 16,
        
        /// <summary>
        /// All and AllBlocked are bits of their own (32 and 64) rather than unions of the lower
        /// members, so a value of All does not test positive for Allowed or Blocked.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        All = 32,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AllBlocked = 64,
    }

    
    /// <summary>
    /// The numeric codes 0 to 2 and the member names are what gets stored, so both must stay
    /// unchanged for existing settings to load; WindowsAuthentification (0) is the default.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://www.landetro.com/WebMonitor/Services/")]
    public enum AuthentificationType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WindowsAuthentification = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SQLServerAuthentification = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FirebirdAuthentification = 2,
    }
    
    /// <summary>
    /// Single-choice value, not flags: NoConstraints (0) is the default, and no member has value 3,
    /// so DownloadOnly | UploadOnly has no member name to serialize under.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://www.landetro.com/WebMonitor/Services/")]
    public enum BandwidthConstraints : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NoConstraints = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DownloadOnly = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UploadOnly = 2,
    }
    
    /// <summary>
    /// Holds only the unit code in ascending size, with no conversion factor; a default-initialized
    /// field means KB.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://www.landetro.com/WebMonitor/Services/")]
    public enum BandwithDataUnits : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        KB = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MB = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GB = 2,
    }

    
    /// <summary>
    /// All is 0 here, so a default value selects both kinds; it is a separate code, not a bitwise
    /// combination of Applications (1) and WebSites (2).
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://www.landetro.com/WebMonitor/Services/")]
    public enum DataType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        All = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Applications = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WebSites = 2,
    }
    
    /// <summary>
    /// Firebird is 0, so an unset DatabaseType field reads as Firebird rather than as no selection.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://www.landetro.com/WebMonitor/Services/")]
    public enum DatabaseType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Firebird = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MsSql = 1,
    }
    
    /// <summary>
    /// Custom is 0, so an unset range counts as custom; the other members name relative periods,
    /// and the enum stores no actual start or end dates.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://www.landetro.com/WebMonitor/Services/")]
    public enum DateRangeType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Custom = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Today = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Yesterday = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ThisWeek = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LastWeek = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ThisMonth = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LastMonth = 6,
    }
    
    /// <summary>
    /// Flag set with one bit per day starting at Sunday = 1, so any subset of days fits in the low
    /// seven bits of a short, e.g. Monday | Friday = 2 | 32 = 34. No member has value 0, so an
    /// empty or default value names no day.
    /// </summary>
    [System.Flags()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://www.landetro.com/WebMonitor/Services/")]
    public enum DaysOfTheWeek : short {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Sunday = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Monday = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Tuesday = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Wednesday = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Thursday = 16,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Friday = 32,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Saturday = 64,
        
        /// <summary>
        /// AllDays is the union of the seven day bits, 1+2+4+8+16+32+64 = 127, so (value &amp;
        /// AllDays) == AllDays holds only when every day is set.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AllDays = 127,
    }
    
    /// <summary>
    /// Numbering starts at 1 and no member has value 0, so a default-initialized EngineType field
    /// holds a value that matches no member.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://www.landetro.com/WebMonitor/Services/")]
    public enum EngineType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ThreatTrack = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AntiPhishing = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Kaspersky = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        VIPRE = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BitDefender = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Categorization = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PatchFiles = 7,
    }

    
    /// <summary>
    /// Holds a single outcome, unlike the flag set ActionType: Warn is 3, which is not Allow |
    /// Block here, and None (0) is the default.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://www.landetro.com/WebMonitor/Services/")]
    public enum FinalAction : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        None = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Allow = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Block = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Warn = 3,
    }
    
    /// <summary>
    /// Interval units are ordered from shortest to longest with codes 0 to 4, so Minute is the
    /// default and numeric comparisons follow the order of length.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://www.landetro.com/WebMonitor/Services/")]
    public enum HitsTimeInterval : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Minute = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Hour = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Day = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Week = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Month = 4,
    }
    
    /// <summary>
    /// All is 0 and stands for both directions; Download and Upload share codes 1 and 2 with
    /// DownloadOnly and UploadOnly in BandwidthConstraints, but the types are distinct and need an
    /// explicit cast to convert.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://www.landetro.com/WebMonitor/Services/")]
    public enum InetDirection : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        All = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Download = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Upload = 2,
    }

    
    /// <summary>
    /// Codes 0 to 5, with Hits as the default. Download and Upload also exist in InetDirection but
    /// with other codes (3 and 4 here, 1 and 2 there), so casting between the two enums by value
    /// maps them to the wrong members.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://www.landetro.com/WebMonitor/Services/")]
    public enum Metric : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Hits = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BlockedHits = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Bandwidth = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Download = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Upload = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SurfTime = 5,
    }
    
    /// <summary>
    /// Flag set with one bit per month, from January = 1 up to December = 2048 (2 to the 11th),
    /// which fits in a short, e.g. March | June = 4 | 32 = 36. No member has value 0.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://www.landetro.com/WebMonitor/Services/")]
    [System.Flags()]
    public enum MonthsOfTheYear : short {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        January = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        February = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        March = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        April = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        May = 16,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        June = 32,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        July = 64,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        August = 128,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        September = 256,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        October = 512,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        November = 1024,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        December = 2048,
        
        /// <summary>
        /// AllMonths is the union of all twelve month bits, 2 to the 12th minus 1 = 4095, well
        /// under the short maximum of 32767.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AllMonths = 4095,
    }

    
    /// <summary>
    /// Filter is 0, so a policy whose type is left unset is treated as a filter policy.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://www.landetro.com/WebMonitor/Services/")]
    public enum PolicyType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Filter = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Security = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Download = 2,
    }
    
    /// <summary>
    /// None is 0, so proxy authentication stays off when the value is left unset.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://www.landetro.com/WebMonitor/Services/")]
    public enum ProxyAuthenticationType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        None = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Basic = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Integrated = 2,
    }

    
    /// <summary>
    /// None (0) is the default and means no output format is chosen; each other code names exactly
    /// one format.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://www.landetro.com/WebMonitor/Services/")]
    public enum ReportRenderFormat : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        None = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Excel = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PDF = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Word = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Image = 4,
    }
    
    /// <summary>
    /// Codes 0 to 2, with Bandwidth (0) as the default value.
    /// </summary>
    public enum ReportType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Bandwidth = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Activity = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Security = 2,
    }
    
    /// <summary>
    /// Holds one behavior per rule, with Regular (0) as the default; TemporaryAllow (4) is a value
    /// of its own, not a combination of AlwaysAllow (2) with anything.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://www.landetro.com/WebMonitor/Services/")]
    public enum RuleBehavior : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Regular = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Default = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AlwaysAllow = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AlwaysBlock = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TemporaryAllow = 4,
    }
    
    /// <summary>
    /// No (0) means no schedule and is the default; the codes 1 to 5 go from a single run up to
    /// yearly repetition.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://www.landetro.com/WebMonitor/Services/")]
    public enum ScheduledRunType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        No = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RunOnce = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Daily = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Weekly = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Monthly = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Yearly = 5,
    }

}
