using System;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2015
{
    /// <summary>
    /// A class reporesenting rule information.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class RuleInfo
    {
        /// <summary>
        /// Gets or sets the rule identifier.
        /// </summary>
        [DataMember(Order = 0)]
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the rule name.
        /// </summary>
        [DataMember(Order = 1)]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the rule priority.
        /// </summary>
        [DataMember(Order = 2)]
        public int Priority { get; set; }

        /// <summary>
        /// Gets or sets the rule description.
        /// </summary>
        [DataMember(Order = 3)]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the rule is enabled or disabled.
        /// </summary>
        [DataMember(Order = 4)]
        public bool IsEnabled { get; set; }

        /// <summary>
        /// Gets or sets the rule behavior.
        /// </summary>
        [DataMember(Order = 5, EmitDefaultValue = true)]
        public RuleBehavior Behavior;

        /// <summary>
        /// Gets or sets the last modified.
        /// </summary>
        [DataMember(Order = 6)]
        public DateTime LastModified { get; set; }
    }
}
