using System.Runtime.Serialization;
using System.Collections.Generic;

namespace WebMon.Upgrade.SettingsContainerV2015
{
    /// <summary>
    /// The rule to use for filtering. This objects contains all filters in a rule.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class Rule : GenericRule
    {
        /// <summary>
        /// Source data.
        /// </summary>
        [DataMember(Order = 0)]
        public List<SourceFilter> Source { get; set; }

        /// <summary>
        /// MIMEtype data.
        /// </summary>
        [DataMember(Order = 1)]
        public List<FileTypeFilter> FileTypes { get; set; }

        /// <summary>
        /// AVScanning data.
        /// </summary>
        [DataMember(Order = 2)]
        public AVScanning AVFilters { get; set; }

        /// <summary>
        /// Threshold data.
        /// </summary>
        [DataMember(Order = 3)]
        public Threshold Threshold { get; set; }

        /// <summary>
        /// The rule's version.
        /// </summary>
        [DataMember(Order = 4)]
        public long Version { get; set; }

        /// <summary>
        /// Actions that should be performed when the rule creation conditions are met
        /// </summary>
        [DataMember(Order = 5)]
        public List<ExecutableAction> Actions { get; set; }
    }
}
