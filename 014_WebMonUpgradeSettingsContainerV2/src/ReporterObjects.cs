/*
 * Report data filter used by ReportData: ReporterDataFilter sets a date range and a name filter
 * plus an Include and an Exclude ReporterBasicDataFilter. Each of those lists user, category,
 * domain, site, policy and file-type ids and adds an action, a policy type and bandwidth
 * constraints.
 */
namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [Serializable]
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class ReporterDataFilter
    {
        [DataMember] public DateRange DateRange;
        [DataMember] public DateRangeType DateRangeType;
        [DataMember] public ReporterBasicDataFilter Include;
        [DataMember] public ReporterBasicDataFilter Exclude;
        [DataMember] public string NameFilter;
    }

    [Serializable]
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class ReporterBasicDataFilter
    {
        [DataMember] public IList<string> UserIds;
        [DataMember] public IList<string> CategoryIds;
        [DataMember] public IList<string> DomainIds;
        [DataMember] public IList<string> SiteIds;
        [DataMember] public IList<string> PolicyIds;
        [DataMember] public ActionType Action;
        [DataMember] public PolicyType? PolicyType;
        [DataMember] public BandwidthConstraints BandwidthConstraints;
        /// <summary>
        /// [OptionalField] on this and the next two members lets older data without them still
        /// load; they then stay null.
        /// </summary>
        [OptionalField] [DataMember] public IList<string> FileTypeIds;
        [OptionalField][DataMember] public IList<string> Groups;
        [OptionalField][DataMember] public BasicPolicyType? BasicPolicyType;
    }
}
