/*
 * Data contracts for access rules: each AuthorizationRuleSettings holds two lists of Windows
 * accounts or groups, ApplyTo and ViewDataFor, and an AuthorizationAccess set of permission flags;
 * AuthorizationSettingsData holds the list of rules, an overall Enabled flag and a container
 * version.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV11
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class WindowsAccount
    {
        /// <summary>
        /// Windows account for login
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Index of user - that will be registered in WebMon's DB
        /// </summary>
        [DataMember]
        public string Sid { get; set; }

        /// <summary>
        /// Determine whether the SID is referring to a group
        /// </summary>
        [DataMember]
        public bool IsGroup { get; set; }
    }


    /// <summary>
    /// Seven independent flags, one per area; each is false unless set.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class AuthorizationAccess
    {
        [DataMember]
        public bool ViewDashboards { get; set; }

        [DataMember]
        public bool ViewRealTimeTraffic { get; set; }

        [DataMember]
        public bool ViewQuarantine { get; set; }

        [DataMember]
        public bool ViewReports { get; set; }

        [DataMember]
        public bool EditReports { get; set; }

        [DataMember]
        public bool ViewSettings { get; set; }

        [DataMember]
        public bool ViewQuotas { get; set; }
    }


    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class AuthorizationRuleSettings
    {
        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public bool Enabled { get; set; }

        /// <summary>
        /// Declared as IEnumerable, so any sequence of accounts can be assigned; null when none was
        /// set.
        /// </summary>
        [DataMember]
        public IEnumerable<WindowsAccount> ApplyTo { get; set; }

        [DataMember]
        public IEnumerable<WindowsAccount> ViewDataFor { get; set; }

        [DataMember]
        public AuthorizationAccess AuthorizationAccess { get; set; }
    }

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class AuthorizationSettingsData
    {
        /// <summary>
        /// Switch for the whole rule list, separate from the Enabled flag each rule carries.
        /// </summary>
        [DataMember]
        public bool Enabled { get; set; }

        [DataMember]
        public IEnumerable<AuthorizationRuleSettings> AuthorizationRulesList { get; set; }

        [DataMember]
        public int Version { get; set; }
    }
}
