using System;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.Common
{
    /// <summary>
    /// Defines a container where all the settings' options are specified.
    /// </summary>
    [Flags]
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum SettingsOptions
    {
        [EnumMember]
        None = 0x0,
        [EnumMember]
        /// <summary>
        /// The general proxy settings.
        /// </summary>
        GeneralProxySettings = 0x1,
        [EnumMember]
        /// <summary>
        /// HTTPS settings.
        /// </summary>
        HTTPSSettings = 0x2,
        [EnumMember]
        /// <summary>
        /// Database settings.
        /// </summary>
        DatabaseSettings = 0x4,
        [EnumMember]
        /// <summary>
        /// The agent listener settings.
        /// </summary>
        AgentListenerSettings = 0x8,
        [EnumMember]
        /// <summary>
        /// The authorization settings.
        /// </summary>
        AuthorizationSettings = 0x10,
        [EnumMember]
        /// <summary>
        /// The activity logging settings.
        /// </summary>
        ActivityLoggingSettings = 0x20,
        [EnumMember]
        /// <summary>
        /// The miscellaneous settings.
        /// </summary>
        MiscellaneousSettings = 0x40,
        [EnumMember]
        /// <summary>
        /// The security engines settings.
        /// </summary>
        SecurityEnginesSettings = 0x80,
        [EnumMember]
        /// <summary>
        /// The automatic update settings.
        /// </summary>
        AutoUpdateSettings = 0x100,
        [EnumMember]
        /// <summary>
        /// Searching terms settings.
        /// </summary>
        SearchTermsSettings = 0x200,
        [EnumMember]
        /// <summary>
        /// The notifications settings.
        /// </summary>
        NotificationsSettings = 0x400,
        [EnumMember]
        /// <summary>
        /// The proxy cache settings.
        /// </summary>
        ProxyCacheSettings = 0x800,
        [EnumMember]
        /// <summary>
        /// The policies.
        /// </summary>
        Policies = 0x1000,
        [EnumMember]
        /// <summary>
        /// The remote policies.
        /// </summary>
        RemotePolicies = 0x2000,
        [EnumMember]
        /// <summary>
        /// The reports settings.
        /// </summary>
        ReportSettings = 0x4000,
        [EnumMember]
        /// <summary>
        /// The agents info data.
        /// </summary>
        AgentsInfoData = 0x8000,
        [EnumMember]
        /// <summary>
        /// Licensing
        /// </summary>
        Licensing = 0x10000,
        [EnumMember]
        /// <summary>
        /// Proxy PAC file
        /// </summary>
        ProxyPac = 0x20000,
        [EnumMember]
        /// <summary>
        /// The proxy hidden options
        /// </summary>
        ProxyHidden = 0x40000,

        [EnumMember]
        /// <summary>
        /// Proxy Settings (without policies)
        /// </summary>
        ProxySettings = GeneralProxySettings | HTTPSSettings | ProxyCacheSettings | ProxyHidden,

        [EnumMember]
        // All settings are returned
        AllSettings = 0x0FFFFFFF,
    }

    /// <summary>
    /// Defines all the available settings version
    /// </summary>
    public enum SettingsVersion
    {
        /// <summary>
        /// Null value for all settings
        /// </summary>
        NotAvailable = 0,
        /// <summary>
        /// The 2013 service release 1
        /// </summary>
        V2013SR1,
        /// <summary>
        /// The version 2015
        /// </summary>
        V2015,
        /// <summary>
        /// The version 2015 service release, 2
        /// </summary>
        V2015SR2,
        /// <summary>
        /// The version 2015 service release 3
        /// </summary>
        V2015SR3,
        /// <summary>
        /// The version 2016
        /// </summary>
        V2016,
        /// <summary>
        /// The version 2016 service release, 1
        /// </summary>
        V2016SR1,
        /// <summary>
        /// The version 1.1
        /// </summary>
        V11,
    }
}
