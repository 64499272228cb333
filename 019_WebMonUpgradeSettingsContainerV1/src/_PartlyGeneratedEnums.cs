/*
 * Defines the enumerations that the settings types use for hit intervals, traffic direction,
 * metrics, months, policy kinds, proxy authentication, report output, rule behavior and
 * scheduling. All of them except ReportType carry a data contract in the shared services
 * namespace. Every member is marked EnumMember, so a data contract serializer writes and reads
 * these values by member name, not by number. Renaming a member changes the stored text, and older
 * text that uses the old name can no longer be read back. The explicit integer values matter where
 * code casts to or from int.
 */
namespace WebMon.Upgrade.SettingsContainerV11 {
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    
    /// <summary>
    /// Values rise with the length of the span, from 0 for Minute to 4 for Month, so a numeric
    /// comparison orders intervals by size.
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
    /// All is 0, the default of an enum field, so a field of this type that is never assigned holds
    /// All.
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
    /// Hits is 0, so a new or unassigned field of this type holds Hits.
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
    /// Each month owns one bit of a short, from January as 1 up to December as 2048, and a set of
    /// months is their bitwise OR. For example, January | March is 1 + 4 = 5. A value of 0 means no
    /// month and has no named member.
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
        /// 4095 has the twelve low bits set, so it equals the OR of all twelve months and fits well
        /// within the short range.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AllMonths = 4095,
    }
    
    
    
    /// <summary>
    /// Filter is 0, the value an unset field of this type holds.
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
    /// None is 0, so an unset field means no proxy authentication.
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
    /// None is 0 and sits apart from the four output formats, so an unset field holds None rather
    /// than a format.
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
    /// Unlike the other enums here, it has no DataContract attribute, so its contract name and
    /// namespace come from the serializer's defaults rather than the shared services namespace.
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
    /// Regular is 0, the value of an unset field. The other values mark the rule as a default, an
    /// always-allow, an always-block or a temporary allow.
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
    /// No is 0 and is what an unset field holds. The other values run from RunOnce up to Yearly in
    /// order of growing period.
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
