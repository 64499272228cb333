/*
 * Report summary records for the upgraded settings: ReportEntry holds one report's identity,
 * title, type, flags, scheduling choice, date range and last run time, and ReportsEntries wraps a
 * list of them. SettingsData stores such entries in its CustomReportsEntries list.
 */
namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [Serializable]
    public class ReportEntry
    {
        [DataMember] public string reportId;
        [DataMember] public string templateId;
        [DataMember] public string reportTitle;
        [DataMember] public ReportType ReportType;
        [DataMember] public bool IsFavorite;
        [DataMember] public bool IsCloned;

        [DataMember] public ScheduledRunType ScheduledRunType;
        [DataMember] public DateRange DateRange;
        [DataMember] public DateRangeType DateRangeType;
        [DataMember] public DateTime? LastRun;
    }

    [Serializable]
    public class ReportsEntries
    {
        [DataMember] public List<ReportEntry> ReportsList;
    }
}
