/*
 * Declares the enumerations that the settings container's serialized data uses: sort keys and
 * direction, schedule and interval kinds, policy types and actions, languages, report formats,
 * proxy and WPAD options, user entity kinds and streaming media kinds, plus one callback delegate.
 * Every enum except ReportType carries a DataContract attribute with the same XML namespace, and
 * each member is marked EnumMember. The data contract serializer therefore writes these members by
 * name. Renaming or removing a member affects stored or exchanged data, while the numbers matter
 * for casts, comparisons and flag arithmetic.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    /// <summary>
    /// Members have no explicit values, so each one's number is its position counted from zero: ID
    /// is 0, Name is 1 and LastRequest is 41. Inserting a member in the middle shifts every later
    /// number, which changes the meaning of any integer that was stored or cast.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum SortColumns
    {
        [EnumMember]
        ID,
        [EnumMember]
        Name,
        [EnumMember]
        Time,
        [EnumMember]
        User,
        [EnumMember]
        IP,
        [EnumMember]
        Bandwidth,
        [EnumMember]
        Downloaded,
        [EnumMember]
        Uploaded,
        [EnumMember]
        SurfTime,
        [EnumMember]
        HitsCount,
        [EnumMember]
        UsersCount,
        [EnumMember]
        BlockedHitsCount,
        [EnumMember]
        SitesAccessedCount,
        [EnumMember]
        Policy,
        [EnumMember]
        PoliciesCount,
        [EnumMember]
        PolicyType,
        [EnumMember]
        BasicPolicyType,
        [EnumMember]
        PolicyTypeFiltered,
        [EnumMember]
        PolicyTypeSecurity,
        [EnumMember]
        PolicyTypeDownload,
        [EnumMember]
        PolicyAction,
        [EnumMember]
        PolicyActionBlocked,
        [EnumMember]
        PolicyActionLimited,
        [EnumMember]
        PolicyActionWarned,
        [EnumMember]
        InfectedCount,
        [EnumMember]
        MaliciousCount,
        [EnumMember]
        PhishingCount,
        [EnumMember]
        ReputationIndex,
        [EnumMember]
        FullUrl,
        [EnumMember]
        URL,
        [EnumMember]
        Datastamp,
        [EnumMember]
        Quarantined,
        [EnumMember]
        Security,
        [EnumMember]
        Filter,
        [EnumMember]
        Download,
        [EnumMember]
        VirusName,
        [EnumMember]
        StartTime,
        [EnumMember]
        ThresholdType,
        [EnumMember]
        CurrentThresholdValue,
        [EnumMember]
        ThresholdValue,
        [EnumMember]
        Version,
        [EnumMember]
        LastRequest
    }

    /// <summary>
    /// SortDefault is 0, so a field of this type that is never assigned holds SortDefault rather
    /// than a direction.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum SortOrder
    {
        [EnumMember]
        SortDefault,
        [EnumMember]
        SortAscending,
        [EnumMember]
        SortDescending
    }

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum TimeIntervalType
    {
        [EnumMember]
        Hourly,
        [EnumMember]
        Daily,
        [EnumMember]
        Weekly
    }

    /// <summary>
    /// No is pinned to 0 so that a default value means no schedule; the rest count up from it, with
    /// RunOnce at 1 and Yearly at 5.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum ScheduledRunType
    {
        [EnumMember]
        No = 0,
        [EnumMember]
        RunOnce,
        [EnumMember]
        Daily,
        [EnumMember]
        Weekly,
        [EnumMember]
        Monthly,
        [EnumMember]
        Yearly
    }

    /// <summary>
    /// Each month owns one bit of a short, with January at bit 0 and December at bit 11, so a set
    /// of months is an OR of members: January | March is 1 + 4 = 5. AllMonths sets all twelve bits,
    /// giving 4095, which fits in a short. Zero selects no month and has no member name.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    [Flags]
    public enum MonthsOfTheYear : short
    {
        [EnumMember]
        January = 1,
        [EnumMember]
        February = 1 << 1,
        [EnumMember]
        March = 1 << 2,
        [EnumMember]
        April = 1 << 3,
        [EnumMember]
        May = 1 << 4,
        [EnumMember]
        June = 1 << 5,
        [EnumMember]
        July = 1 << 6,
        [EnumMember]
        August = 1 << 7,
        [EnumMember]
        September = 1 << 8,
        [EnumMember]
        October = 1 << 9,
        [EnumMember]
        November = 1 << 10,
        [EnumMember]
        December = 1 << 11,
        
        [EnumMember]
        AllMonths = January | February | March | April | May | June | July | August | September | October | November | December
    }

    /// <summary>
    /// Values 1, 2 and 4 let any mix of the three alert kinds share one int; all three together is
    /// 7.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    [Flags]
    public enum SecurityAlertType
    {
        [EnumMember]
        ThreatTrack = 1,
        [EnumMember]
        Antiphishing = 2,
        [EnumMember]
        Antivirus = 4
    }

    /// <summary>
    /// Allow is pinned to 0 and the rest follow, up to AccessRequest at 6. WebFilteringPolicyAction
    /// and RemoteFilteringPolicyAction reuse some of these names with different numbers, so the
    /// same action name does not have the same integer across the three enums.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum PolicyAction
    {
        [EnumMember]
        Allow = 0,
        [EnumMember]
        Block,
        [EnumMember]
        BlockAndQuarantine,
        [EnumMember]
        BlockAndDelete,
        [EnumMember]
        Warn,
        [EnumMember]
        WarnAndAllow,
        [EnumMember]
        AccessRequest
    }

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum PolicyType
    {
        [EnumMember]
        Filter = 0,
        [EnumMember]
        Security = 1,
        [EnumMember]
        Download = 2
    }

    /// <summary>
    /// Numbers rise as priority falls, from Hight at 0 to Low at 2, so a smaller value means a
    /// higher priority when values are compared numerically.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum PriorityType
    {
        [EnumMember]
        Hight = 0,
        [EnumMember]
        Medium = 1,
        [EnumMember]
        Low = 2
    }

    /// <summary>
    /// Explicit values from 0 to 13 pin each language's number, so reordering the lines does not
    /// change stored values, and a default value is English.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum SupportedLanguages
    {
        [EnumMember]
        English = 0,
        [EnumMember]
        SimplifiedChinese = 1,
        [EnumMember]
        TraditionalChinese = 2,
        [EnumMember]
        French = 3,
        [EnumMember]
        German = 4,
        [EnumMember]
        Italian = 5,
        [EnumMember]
        Russian = 6,
        [EnumMember]
        Spanish = 7,
        [EnumMember]
        Arabic = 8,
        [EnumMember]
        Dutch = 9,
        [EnumMember]
        Portugese = 10,
        [EnumMember]
        Polish = 11,
        [EnumMember]
        Turkish = 12,
       [EnumMember]
        Czech = 13
    }

    /// <summary>
    /// None is 0, so an unassigned format reads as None instead of a real output format.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum ReportRenderFormat
    {
        [EnumMember]
        None = 0,
        [EnumMember]
        Excel = 1,
        [EnumMember]
        PDF = 2,
        [EnumMember]
        Word = 3,
        [EnumMember]
        Image = 4
    }

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum ProxyAuthenticationType
    {
        [EnumMember]
        Basic = 0,
        [EnumMember]
        Integrated = 1
    }

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum WPADListeningType
    {
        [EnumMember]
        PublishIP = 0,
        [EnumMember]
        PublishHostName = 1
    }

    /// <summary>
    /// Implicit values are Allow 0, Warn 1, Quarantine 2 and Block 3. An integer cast of Block into
    /// PolicyAction gives BlockAndDelete, so converting between these enums has to go by name.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum WebFilteringPolicyAction
    {
        [EnumMember]
        Allow,
        [EnumMember]
        Warn,
        [EnumMember]
        Quarantine,
        [EnumMember]
        Block
    }

    /// <summary>
    /// Block is 1 and Warn is 2 here, which is the reverse of their order in
    /// WebFilteringPolicyAction.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum RemoteFilteringPolicyAction
    {
        [EnumMember]
        Allow = 0,
        [EnumMember]
        Block,
        [EnumMember]
        Warn
    }

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum UserEntityType
    {
        [EnumMember]
        User,
        [EnumMember]
        Group,
        [EnumMember]
        IPAddress
    }

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum StreamingMediaType
    {
        [EnumMember]
        StreamingCategories,
        [EnumMember]
        Applications,
        [EnumMember]
        Generic
    }

    /// <summary>
    /// Callback shape that takes a task id and an untyped object, which a handler must cast to
    /// whatever type the caller passed.
    /// </summary>
    public delegate void TriggerAction(int taskId, object obj);

    /// <summary>
    /// This is the only enum here without a DataContract attribute, so it is not placed in the XML
    /// namespace the others share; its values count from 0, with Bandwidth at 0 and Security at 2.
    /// </summary>
    public enum ReportType
    {
        [EnumMember]
        Bandwidth,
        [EnumMember]
        Activity,
        [EnumMember]
        Security
    }
}
