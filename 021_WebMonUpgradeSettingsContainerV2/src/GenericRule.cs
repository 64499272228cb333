using System.Runtime.Serialization;
using System.Collections.Generic;
using System;

namespace WebMon.Upgrade.SettingsContainerV2015SR2
{
    /// <summary>
    /// The generic rule in SmartFilter.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/"), KnownType(typeof(Rule)), KnownType(typeof(RemoteRule))]
    public abstract class GenericRule
    {
        /// <summary>
        /// RuleInfo
        /// </summary>
        [DataMember(Order = 0)]
        public RuleInfo RuleInfo { get; set; }

        /// <summary>
        /// Destination data.
        /// </summary>
        [DataMember(Order = 1)]
        public List<DestinationFilter> Destination { get; set; }

        /// <summary>
        /// Final action to take for requests matching the criteria.
        /// </summary>
        [DataMember(Order = 2)]
        public FinalAction Action { get; set; }

        /// <summary>
        /// AccessControl schedules.
        /// </summary>
        [DataMember(Order = 3)]
        public List<SchedulerFilter> Schedules { get; set; }
    }
}
