using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using WebMon.Upgrade.SettingsContainerV11.ProxyConfig;

namespace WebMon.Upgrade.SettingsContainerV11
{

    /// <summary>
    /// Security threat type
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum SecurityType
    {
        /// <summary>
        /// Malicious threat
        /// </summary>
        [EnumMember]
        Malicious = 0,

        /// <summary>
        /// Infected threat
        /// </summary>
        [EnumMember]
        Infected = 1,
    }

    /// <summary>
    /// Smtp server names
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum SmtpServiceName
    {
        /// <summary>
        /// Google service
        /// </summary>
        [EnumMember]
        Google = 0,

        /// <summary>
        /// Yahoo service
        /// </summary>
        [EnumMember]
        Yahoo = 1,

        /// <summary>
        /// Hotmail service
        /// </summary>
        [EnumMember]
        Hotmail = 2,
        
        /// <summary>
        /// Custom service
        /// </summary>
        [EnumMember]
        Custom = 3,
    }

    /// <summary>
    /// Sorting columns
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum SortColumns
    {
        /// <summary>
        /// Log entry id
        /// </summary>
        [EnumMember]
        ID = 0,

        /// <summary>
        /// User/Group name
        /// </summary>
        [EnumMember]
        Name = 1,

        /// <summary>
        /// Timestamp
        /// </summary>
        [EnumMember]
        Time = 2,

        /// <summary>
        /// Logged user IP
        /// </summary>
        [EnumMember]
        User = 3,
        
        /// <summary>
        /// Client IP
        /// </summary>
        [EnumMember]
        IP = 4,
        
        /// <summary>
        /// Log entry size in KB
        /// </summary>
        [EnumMember]
        Bandwidth = 5,
        
        /// <summary>
        /// Bandwidth downloaded
        /// </summary>
        [EnumMember]
        Downloaded = 6,
        
        /// <summary>
        /// Bandwidth uploaded
        /// </summary>
        [EnumMember]
        Uploaded = 7,
        
        /// <summary>
        /// Surf time
        /// </summary>
        [EnumMember]
        SurfTime = 8,
        
        /// <summary>
        /// Number of hits
        /// </summary>
        [EnumMember]
        HitsCount = 9,

        /// <summary>
        /// Number of users
        /// </summary>
        [EnumMember]
        UsersCount = 10,
        
        /// <summary>
        /// Number of blocked hits
        /// </summary>
        [EnumMember]
        BlockedHitsCount = 11,
        
        /// <summary>
        /// Number of sites accessed
        /// </summary>
        [EnumMember]
        SitesAccessedCount = 12,
        
        /// <summary>
        /// Policy type
        /// </summary>
        [EnumMember]
        Policy = 13,
        
        /// <summary>
        /// Number of policy hits
        /// </summary>
        [EnumMember]
        PoliciesCount = 14,
        
        /// <summary>
        /// Policy action
        /// </summary>
        [EnumMember]
        PolicyAction = 15,

        /// <summary>
        /// Policy - Blocked
        /// </summary>
        [EnumMember]
        PolicyActionBlocked = 16,
        
        /// <summary>
        /// Policy - Limited
        /// </summary>
        [EnumMember]
        PolicyActionLimited = 17,
        
        /// <summary>
        /// Policy - Warned
        /// </summary>
        [EnumMember]
        PolicyActionWarned = 18,
        
        /// <summary>
        /// Number of infected hits
        /// </summary>
        [EnumMember]
        InfectedCount = 19,
        
        /// <summary>
        /// Number of maliciuos hits
        /// </summary>
        [EnumMember]
        MaliciousCount = 20,
        
        /// <summary>
        /// Reputation index of the message
        /// </summary>
        [EnumMember]
        ReputationIndex = 21,
        
        /// <summary>
        /// URL (with category tag)
        /// </summary>
        [EnumMember]
        FullUrl = 22,
        
        /// <summary>
        /// Hit URL (without category tag)
        /// </summary>
        [EnumMember]
        URL = 23,
        
        /// <summary>
        /// Timestamp
        /// </summary>
        [EnumMember]
        Datastamp = 24,
        
        /// <summary>
        /// Item status
        /// </summary>
        [EnumMember]
        Quarantined = 25,
        
        /// <summary>
        /// Threat type
        /// </summary>
        [EnumMember]
        Security = 26,
        
        /// <summary>
        /// Filter
        /// </summary>
        [EnumMember]
        Filter = 27,

        /// <summary>
        /// Downloaded File
        /// </summary>
        [EnumMember]
        Download = 28,

        /// <summary>
        /// Virus name
        /// </summary>
        [EnumMember]
        VirusName = 29,

        /// <summary>
        /// Start time
        /// </summary>
        [EnumMember]
        StartTime = 30,

        /// <summary>
        /// Threshold type
        /// </summary>
        [EnumMember]
        ThresholdType = 31,

        /// <summary>
        /// Current threshold value
        /// </summary>
        [EnumMember]
        CurrentThresholdValue = 32,

        /// <summary>
        /// Maximum threshold
        /// </summary>
        [EnumMember]
        ThresholdValue = 33,

        /// <summary>
        /// Version
        /// </summary>
        [EnumMember]
        Version = 34,

        /// <summary>
        /// Last request
        /// </summary>
        [EnumMember]
        LastRequest = 35,

        /// <summary>
        /// Number of out dated agents
        /// </summary>
        [EnumMember]
        NrOfOutDatedAgents = 36,

        /// <summary>
        /// Remote host
        /// </summary>
        [EnumMember]
        Hostname = 37,

        /// <summary>
        /// Number of up to date agents
        /// </summary>
        [EnumMember]
        NrOfUpToDateAgents = 38,

        /// <summary>
        /// Build number
        /// </summary>
        [EnumMember]
        Build = 39,

        /// <summary>
        /// Computer name
        /// </summary>
        [EnumMember]
        ComputerName = 40,

        /// <summary>
        /// Metadata
        /// </summary>
        [EnumMember]
        Metadata = 41,

        /// <summary>
        /// The alert type: user download exceeded threshold, computer download exceeded threshold 
        /// </summary>
        [EnumMember]
        AlertType = 42,
        
        /// <summary>
        /// Alert message
        /// </summary>
        [EnumMember]
        Message = 43,

        /// <summary>
        /// Category List
        /// </summary>
        [EnumMember]
        CategoryList = 44
    }

    /// <summary>
    /// Sort order
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum SortOrder
    {
        /// <summary>
        /// Default sort
        /// </summary>
        [EnumMember]
        SortDefault = 0,

        /// <summary>
        /// Ascending
        /// </summary>
        [EnumMember]
        SortAscending = 1,

        /// <summary>
        /// Descending
        /// </summary>
        [EnumMember]
        SortDescending = 2
    }

    /// <summary>
    /// Status message
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]    
    public enum StatusMessage
    {
        /// <summary>
        /// Download in progress
        /// </summary>
        [EnumMember]
        DownloadInProgress = 0,
        
        /// <summary>
        /// Download finished
        /// </summary>
        [EnumMember]
        DownloadFinished = 1,
        
        /// <summary>
        /// Download failed (used by updater)
        /// </summary>
        [EnumMember]
        DownloadFailed = 2,
        
        /// <summary>
        /// Download cancelled (used by updater)
        /// </summary>
        [EnumMember]
        DownloadCanceled = 3,
        
        /// <summary>
        /// Update not found (used by updater)
        /// </summary>
        [EnumMember]
        DownloadNotStarted = 4,
        
        /// <summary>
        /// Patch is being applied (used by updater)
        /// </summary>
        [EnumMember]
        ApplyingPatch = 5,

        /// <summary>
        /// Protection Agent is up to date
        /// </summary>
        [EnumMember]
        UpToDate =6
    }

    /// <summary>
    /// Delegate used for string conditions
    /// </summary>
    /// <param name="s">Processed string</param>
    /// <returns>True if string match condition</returns>
    public delegate bool StringConditionDelegate(String s);

    /// <summary>
    /// Surf time units
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum SurfTimeUnits
    {
        /// <summary>
        /// Time unit in minutes
        /// </summary>
        [EnumMember]
        Minutes = 0,
        
        /// <summary>
        /// Time unit in hours
        /// </summary>
        [EnumMember]
        Hours = 1
    }

    /// <summary>
    /// Time interval type
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum TimeIntervalType
    {
        /// <summary>
        /// Hourly based (24 hours)
        /// </summary>
        [EnumMember]
        Hourly = 0,
        
        /// <summary>
        /// Daily based (7 days)
        /// </summary>
        [EnumMember]
        Daily = 1,
        
        /// <summary>
        /// Weekly based (4 weeks)
        /// </summary>
        [EnumMember]
        Weekly = 2,
        
        /// <summary>
        /// Monthly based (12 months)
        /// </summary>
        [EnumMember]
        Monthly = 3
    }

    /// <summary>
    /// User entity type
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum UserEntityType
    {
        /// <summary>
        /// User
        /// </summary>
        [EnumMember]
        User = 0,

        /// <summary>
        /// User Group
        /// </summary>
        [EnumMember]
        Group = 1, 

        /// <summary>
        /// Single IP address or IP address range
        /// </summary>
        [EnumMember]
        IpOrIpRange = 2
    }

    /// <summary>
    /// WPAD Listening Type 
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum WPADListeningType
    {
        /// <summary>
        /// Listening Type:Publish IP address
        /// </summary>
        [EnumMember]
        PublishIP = 0,
        /// <summary>
        /// Listening Type:Publish Hostname
        /// </summary>
        [EnumMember]
        PublishHostName = 1
    }

}
