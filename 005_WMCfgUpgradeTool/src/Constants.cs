using System;
using System.Collections.Generic;
using System.Linq;

namespace WMCfgUpgradeTool
{
    public class Constants
    {
        #region Public constants

        public const int CurrentAgentsInfoDataVersion = 1;
        public const string DataContractNamespace = "http://www.landetro.com/WebMonitor/Services/";
        public const int dbUnknownVersion = -1;

        #endregion

        public const string licenseFilePath = @"Data\Licensing.xml";
    }

    /// <summary>
    /// Data contract for JSON serialization
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace = Constants.DataContractNamespace)]
    public class AgentsInfoData
    {
        /// <summary>
        /// Caching & agent info data version
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Version;
        /// <summary>
        /// info for each agent that is installed
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public List<AgentInfo> AgentsInfo;
    }

    /// <summary>
    /// Data contract for JSON serialization
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace = Constants.DataContractNamespace)]
    public class AgentInfo
    {
        /// <summary>
        /// the service ID of the agent
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ID;
        /// <summary>
        /// a collection of IPs that map to the network adapters on the agent machine
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public List<string> IPs;
        /// <summary>
        /// when was this agent last contacted
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public DateTime LastRequest;
        /// <summary>
        /// the Agent Common version reported by this agent
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Version;
        /// <summary>
        /// the build version reported by that agent
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Build;
        /// <summary>
        /// if this agent is outdated, then this will be true
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Outdated;
        /// <summary>
        /// machine name of this agent
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string HostName;
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace= Constants.DataContractNamespace)]
    public class Licensing
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LicenseKey { get; set; }
    }

    /// <summary>
    /// This class exists solely to upgrade the Agents_Info.xml file from version 2013 to 2014 version of WebMon.
    /// </summary>
    public class AgentsInfoDataUpgrader
    {
        /// <summary>
        /// Converts a single 2013 agent node into an AgentInfo record.
        /// </summary>
        public static AgentInfo UpgradeFrom2013(System.Xml.Linq.XElement node)
        {
            return new AgentInfo
                   {
                       ID = node.LocalNameElement("ID").Value,
                       Build = int.Parse(node.LocalNameElement("Build").Value),
                       LastRequest = DateTime.Parse(node.LocalNameElement("LastRequest").Value),
                       Version = int.Parse(node.LocalNameElement("Version").Value),
                       Outdated = bool.Parse(node.LocalNameElement("Outdated").Value),
                       HostName = string.Empty,
                       IPs = new List<string>{node.LocalNameElement("IP").Value}
                   };
        }
    }
}
