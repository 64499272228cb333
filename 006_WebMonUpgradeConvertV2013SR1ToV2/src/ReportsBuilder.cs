/*
 * Converts 2013 SR1 report definitions and report entries into their 2015 form and drops any
 * report that has no 2015 counterpart. The constructor seeds the output list with a fixed
 * application-usage report. AddReport filters each old ReportData, records rejected ids in a
 * static list shared by all instances, and maps the remaining reports through
 * DataConvertionHelper, applying per-report filter adjustments. ConvertReportsEntries reads that
 * static removed-id list, so it must run after every AddReport call for the same settings;
 * otherwise entries for removed reports would be kept.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WebMon.Upgrade.Common;
using WebMon.Upgrade.SettingsContainerV2015;

namespace WebMon.Upgrade.ConvertV2013SR1ToV2015
{
    /// <summary>
    /// This class builds the report list depending on the fact if they exist in 2015 version.
    /// </summary>
    class ReportsBuilder
    {
        /// <summary>
        /// List of report Ids removed while doing upgrade.
        /// </summary>
        public static List<string> RemovedReports { get; private set; }

        /// <summary>
        /// List of reports in 2015 version.
        /// </summary>
        public List<ReportData> Reports { get; private set; }

        /// <summary>
        /// Default constructor of the ReportBuilder class.
        /// </summary>
        public ReportsBuilder()
        {
            // Reports belongs to this instance and starts empty each time a builder is created.
            Reports = new List<ReportData>();
            // RemovedReports is static and is only created when it is still null, so ids removed
            // through earlier instances stay in the list and keep filtering entries in later
            // ConvertReportsEntries calls; nothing in this class clears it.
            RemovedReports = RemovedReports ?? new List<string>();
            // The generated report is added before any converted report, so it is always the first
            // element of Reports.
            Reports.Add(GenerateNewApplicationUsageReport());
        }

        /// <summary>
        /// Adds the report data while checking if it exists in the 2015 version.
        /// </summary>
        /// <param name="reportData">Data of the report.</param>
        public void AddReport(SettingsContainerV2013SR1.ReportData reportData)
        {
            // The check also records the id of a rejected report in RemovedReports; a rejected
            // report is skipped without any error.
            if (ReportDataExistsInV2015(reportData))
            {
                // Most fields are copied or converted one to one, but IsFilterableByApplication is
                // derived from the report id rather than copied, version is forced to "1.0", and
                // the data filter gets per-report adjustments.
                var newReportData = new ReportData
                {
                    ActionType = DataConvertionHelper.ConvertReportsActionType(reportData.ActionType),
                    IsCloned = reportData.IsCloned,
                    IsFavorite = reportData.IsFavorite,
                    IsFilterableByContentType = reportData.IsFilterableByContentType,
                    IsFilterableByApplication = IsFilterableByApp(reportData.reportId),
                    RecordSetLimit = reportData.RecordSetLimit,
                    reportId = reportData.reportId,
                    reportTitle = reportData.reportTitle,
                    templateId = reportData.templateId,
                    version = "1.0",
                    Metric = DataConvertionHelper.ConvertReportMetric(reportData.Metric),
                    ReporterDataFilter = GetReportDataFilter(reportData),
                    ReporterSearchDataFilter = DataConvertionHelper.ConvertToReporterSearchDataFilter(reportData.ReporterSearchDataFilter),
                    ReportType = DataConvertionHelper.ConvertToReportType(reportData.ReportType),
                    ScheduledSettings = DataConvertionHelper.ConvertToScheduleSettings(reportData.ScheduledSettings),
                    SortInfo = (reportData.SortInfo != null) ? DataConvertionHelper.ConvertToSortInfo(reportData.SortInfo) : null
                };

                // Converted reports are appended in the order AddReport is called, after the
                // generated application-usage report.
                Reports.Add(newReportData);
            }
        }

        /// <summary>
        /// Converts the v2013SR1 version of ReportEntry to v2015 version.
        /// </summary>
        /// <param name="reportsEntries">List of reports to convert.</param>
        /// <returns>Converted list of reports.</returns>
        public ReportsEntries ConvertReportsEntries(List<SettingsContainerV2013SR1.ReportEntry> reportsEntries)
        {
            var newReporstEntries = new ReportsEntries
            {
                ReportsList = new List<WebMon.Upgrade.SettingsContainerV2015.ReportEntry>(),

                // Because report entries in 2015 version are overwritten by ReportData.version field its not
                // possible to replace this file without changing the version.
                Version = Converter.Version2015
            };

            // A null or empty input still returns a container with Version set and an empty
            // ReportsList, never null.
            if(!reportsEntries.IsNullOrEmpty())
            foreach (var e in reportsEntries)
            {
                // An entry is kept only if AddReport did not record its id as removed and its
                // template is not the dashboard template dropped in 2015.
                if (ReportEntryExistsInV2015(e))
                {
                    // Date range, report type and scheduled run type go through the helper
                    // converters; the remaining fields are copied unchanged.
                    newReporstEntries.ReportsList.Add(new WebMon.Upgrade.SettingsContainerV2015.ReportEntry
                    {
                        DateRange = DataConvertionHelper.ToDateRange(e.DateRange),
                        DateRangeType = DataConvertionHelper.ToDateRangeType(e.DateRangeType),
                        IsCloned = e.IsCloned,
                        IsFavorite = e.IsFavorite,
                        LastRun = e.LastRun,
                        reportId = e.reportId,
                        reportTitle = e.reportTitle,
                        ReportType = DataConvertionHelper.ConvertToReportType(e.ReportType),
                        templateId = e.templateId,
                        ScheduledRunType = DataConvertionHelper.ConvertToScheduledRunType(e.ScheduledRunType)
                    });
                }
            }

            return newReporstEntries;
        }

        /// <summary>
        /// Checks if report data exists in the 2015 version.
        /// </summary>
        /// <param name="reportData">Report to check.</param>
        /// <returns>True if report exists in the 2015 version.</returns>
        private bool ReportDataExistsInV2015(SettingsContainerV2013SR1.ReportData reportData)
        {
            // A report is dropped if it has any bandwidth constraint other than NoConstraints, or
            // if its template id is "DashboardActivityFilteredOnlyByType" in any letter case; for
            // example, "dashboardactivityfilteredonlybytype" also matches.
            if (reportData.BandwidthConstraints != SettingsContainerV2013SR1.BandwidthConstraints.NoConstraints ||
                string.Compare(reportData.templateId, "DashboardActivityFilteredOnlyByType", StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                // A report added twice can put its id in the list twice, which does not affect the
                // Contains lookup.
                RemovedReports.Add(reportData.reportId);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks if report entry exists in 2015 version.
        /// </summary>
        /// <param name="entry">Report entry to check.</param>
        /// <returns>True if report entry exists in 2015 version.</returns>
        private bool ReportEntryExistsInV2015(SettingsContainerV2013SR1.ReportEntry entry)
        {
            // The id lookup ignores case, so if "abc" was removed, an entry with id "ABC" is
            // dropped too. The template test is repeated here because an entry can be dropped even
            // when no matching report data went through AddReport.
            return !RemovedReports.Contains(entry.reportId, StringComparer.InvariantCultureIgnoreCase) &&
                string.Compare(entry.templateId, "DashboardActivityFilteredOnlyByType", StringComparison.InvariantCultureIgnoreCase) != 0;
        }

        /// <summary>
        /// Checks if report is filterable by application.
        /// </summary>
        /// <param name="reportId">Id of report.</param>
        /// <returns>True if report is fiterable by app.</returns>
        private bool IsFilterableByApp(string reportId)
        {
            // The reportId is compared case-insensitively against four fixed ids. Any other id
            // returns true, and so does a null id, because string.Compare with null is never zero
            // against a non-null string.
            if (string.Compare(reportId, "SearchActivity", StringComparison.InvariantCultureIgnoreCase) == 0 ||
                string.Compare(reportId, "SurfTime", StringComparison.InvariantCultureIgnoreCase) == 0 ||
                string.Compare(reportId, "79311DCF-5674-437D-A353-81966A728652", StringComparison.InvariantCultureIgnoreCase) == 0 ||
                string.Compare(reportId, "D9C46F1C-0676-4871-8BEC-2E6E37E4FBCB", StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                // Those reports are not fileterable by application even though application field may be set.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Gets the Report data filter from the report and converts it to 2015 version.
        /// </summary>
        /// <param name="reportData">Report to convert.</param>
        /// <returns>ReportDataFilter in 2015 version.</returns>
        private SettingsContainerV2015.ReporterDataFilter GetReportDataFilter(SettingsContainerV2013SR1.ReportData reportData)
        {
            // The filter is converted first and then changed in place, so the per-report settings
            // overwrite whatever values the conversion produced.
            var dataFilter = DataConvertionHelper.ConvertReporterDataFilter(reportData.ReporterDataFilter);
            // For the matching ids, MakeIndividualSettings writes to dataFilter and
            // dataFilter.Include, so both must be non-null after conversion.
            MakeIndividualSettings(dataFilter, reportData.reportId);
            return dataFilter;
        }

        /// <summary>
        /// Makes individual settings for specific reports.
        /// </summary>
        /// <param name="dataFilter">Report data filter to populate.</param>
        /// <param name="reportId">Unique ID of report.</param>
        private void MakeIndividualSettings (SettingsContainerV2015.ReporterDataFilter dataFilter, string reportId)
        {
            // The checks are separate if statements, but since the ids all differ, at most one
            // branch runs for a given report. Each matching branch sets DataType to WebSites and
            // replaces Include.FileTypeNames with a new list rather than adding to the existing
            // one.
            if (string.Compare(reportId, "1781C825-5F8E-4956-8D60-89EBBDED0E2B", StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                dataFilter.DataType = DataType.WebSites;
                dataFilter.Include.FileTypeNames = new List<string> { "Cab archives .cab", "Gzip archive .gz", "Java package .jar", "Zip", "RAR archive" };
            }
            if (string.Compare(reportId, "5C3DAE26-4B39-4F4E-947D-D656E9B97617", StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                dataFilter.DataType = DataType.WebSites;
                dataFilter.Include.FileTypeNames = new List<string> { "Executable", "Ms-package .msi" };
            }
            if (string.Compare(reportId, "965BDA9F-253D-4368-83C9-FBDC2D096F2C", StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                dataFilter.DataType = DataType.WebSites;
                dataFilter.Include.FileTypeNames = new List<string> { "Mp3 audio", "MPEG video" };
            }
            // This report only has its DataType changed, so any included file types from the
            // converted filter are kept.
            if (string.Compare(reportId, "DashboardSecurityAllSecurity", StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                dataFilter.DataType = DataType.WebSites;
            }
            if (string.Compare(reportId, "UserActivityLog", StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                dataFilter.DataType = DataType.WebSites;
                dataFilter.Include.FileTypeNames = new List<string> { "Html" };
            }
        }

        /// <summary>
        /// Builds the fixed "DetailedApplicationUsage" report that the constructor adds, with every
        /// field set explicitly rather than converted from 2013 data.
        /// </summary>
        private SettingsContainerV2015.ReportData GenerateNewApplicationUsageReport()
        {
            var report = new SettingsContainerV2015.ReportData();
      
            report.reportId = "DetailedApplicationUsage";
            report.reportTitle = "Detailed Application Usage";
            report.ReportType = ReportType.Activity;
            report.ActionType = ActionType.All;
            report.BandwidthConstraints = BandwidthConstraints.NoConstraints;
            report.IsCloned = false;
            report.IsFavorite = true;
            report.IsFilterableByApplication = true;
            report.IsFilterableByContentType = false;
            // Metric and, further down, ReporterSearchDataFilter are left null, so this report has
            // no metric and no search filter.
            report.Metric = null;
            report.RecordSetLimit = 1000;
            // The filter covers every data type over the last month, includes all actions,
            // excludes none, and sets no bandwidth constraint on either side.
            report.ReporterDataFilter = new SettingsContainerV2015.ReporterDataFilter
            {
                DataType = DataType.All,
                DateRangeType = DateRangeType.LastMonth,
                DateRange = new SettingsContainerV2015.DateRange(),
                Include = new SettingsContainerV2015.ReporterBasicDataFilter
                {
                    Action = ActionType.All,
                    BandwidthConstraints = BandwidthConstraints.NoConstraints
                },
                Exclude = new SettingsContainerV2015.ReporterBasicDataFilter
                {
                    Action = ActionType.None,
                    BandwidthConstraints = BandwidthConstraints.NoConstraints
                }
            };
            // Scheduling is disabled, yet three distributions (Word, Excel and PDF) are prepared,
            // each storing the literal token "%EXPORTPATH%" as its export path.
            report.ScheduledSettings = new SettingsContainerV2015.ScheduledSettings
            {
                enabled = false,
                ScheduleReportDistributions = new List<ScheduleReportDistribution>
                {
                    new ScheduleReportDistribution
                    {
                        SchedulerFormat = ReportRenderFormat.Word, exportPath = "%EXPORTPATH%" 
                    },
                    new ScheduleReportDistribution
                    {
                        SchedulerFormat = ReportRenderFormat.Excel, exportPath = "%EXPORTPATH%"
                    },
                    new ScheduleReportDistribution
                    {
                        SchedulerFormat = ReportRenderFormat.PDF, exportPath = "%EXPORTPATH%"
                    }
                }
            };
            // Rows are sorted by the bandwidth column in the default direction.
            report.SortInfo = new SettingsContainerV2015.SortInfo
            {
                SortColumn = SortColumns.Bandwidth,
                SortDirection = SortOrder.SortDefault
            };
            // templateId is the same string as reportId, and version matches the "1.0" that
            // AddReport gives to converted reports.
            report.templateId = "DetailedApplicationUsage";
            report.version = "1.0";
            report.ReporterSearchDataFilter = null;

            return report;
        }
    }

}
