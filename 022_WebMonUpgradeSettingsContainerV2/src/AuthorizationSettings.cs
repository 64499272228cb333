using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2015
{
    /// <summary>
    /// A class that describes the information about the authorization account.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class AuthorizationAccess
    {
        /// <summary>
        /// Gets or sets a value indicating whether the user has a permission to view the dashboards.
        /// </summary>
        [DataMember(IsRequired = false)]
        public bool ViewDashboards { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the user has a permission to view the real time traffic.
        /// </summary>
        [DataMember(IsRequired = false)]
        public bool ViewRealTimeTraffic { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the user has a permission to view the quarantine.
        /// </summary>
        [DataMember(IsRequired = false)]
        public bool ViewQuarantine { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the user has a permission to view the reports.
        /// </summary>
        [DataMember(IsRequired = false)]
        public bool ViewReports { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the user has a permission to edit the reports.
        /// </summary>
        [DataMember(IsRequired = false)]
        public bool EditReports { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the user has a permission to view the settings.
        /// </summary>
        [DataMember(IsRequired = false)]
        public bool ViewSettings { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the user has a permission to view the quotas.
        /// </summary>
        [DataMember(IsRequired = false)]
        public bool ViewQuotas { get; set; }
    }

    /// <summary>
    /// A class that describes the information about the authorization rule settings.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class AuthorizationRuleSettings
    {
        /// <summary>
        /// Gets or sets authorization rule identifier.
        /// </summary>
        [DataMember(IsRequired = false)]
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the name of the authorization rule.
        /// </summary>
        [DataMember(IsRequired = false)]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the authorization rule is enabled or disabled.
        /// </summary>
        [DataMember(IsRequired = false)]
        public bool Enabled { get; set; }

        /// <summary>
        /// Gets or sets the information about the accounts to which the authorization rule is applied. 
        /// </summary>
        [DataMember(IsRequired = false)]
        public IEnumerable<WindowsAccount> ApplyTo { get; set; }

        /// <summary>
        /// Gets or sets the information about the accounts that can be monitored.
        /// </summary>
        [DataMember(IsRequired = false)]
        public IEnumerable<WindowsAccount> ViewDataFor { get; set; }

        /// <summary>
        /// Gets or sets the information about the access to the settings and pages.
        /// </summary>
        [DataMember(IsRequired = false)]
        public AuthorizationAccess AuthorizationAccess { get; set; }
    }

    /// <summary>
    /// A class that describes the information about the authorization settings.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class AuthorizationSettingsData
    {
        /// <summary>
        /// Gets or sets a value indicating whether the authorization feature is enabled or disabled.
        /// </summary>
        [DataMember(IsRequired = false)]
        public bool Enabled { get; set; }

        /// <summary>
        /// Gets or sets the list of authorization rule settings.
        /// </summary>
        [DataMember(IsRequired = false)]
        public IEnumerable<AuthorizationRuleSettings> AuthorizationRulesList { get; set; }

        /// <summary>
        /// Gets or sets the version of the authorization settings.
        /// </summary>
        [DataMember]
        public int Version { get; set; }
    }
}
