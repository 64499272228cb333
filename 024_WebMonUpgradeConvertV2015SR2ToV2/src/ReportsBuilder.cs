/*
 * Builds ReportData objects for two predefined reports in the V2015SR3 settings format. A private
 * template method fills every field with defaults: a 1000-record limit, today's date range, no
 * bandwidth constraints, scheduling disabled with Excel, Image and PDF distributions, and sorting
 * by hit count descending. Each public factory calls that template, then overwrites the id, title,
 * template id, report type, favorite flag and record limit, and swaps in an include filter holding
 * a category list. Each call creates a new ReportData, so changing one returned report does not
 * affect another.
 */
using System;
using System.Collections.Generic;
using WebMon.Upgrade.SettingsContainerV2015SR3;

namespace WebMon.Upgrade.ConvertV2015SR2ToV2015SR3
{
    class ReportsBuilder
    {
        /// <summary>
        /// Stored unchanged as the export path of each default scheduled distribution; nothing in
        /// this class substitutes a real path for it.
        /// </summary>
        private const string ExportPathPlaceHolder = "%EXPORTPATH%";

        /// <summary>
        /// Shared starting point for the factories, which override only what differs. ReportType is
        /// not assigned here, so it keeps ReportData's own default until a factory sets it.
        /// </summary>
        private static ReportData GenerateNewReport()
        {
            ReportData report = new ReportData();
            report.reportId = "NewReportID";
            report.reportTitle = "New Report";
            report.ActionType = ActionType.All;
            report.BandwidthConstraints = BandwidthConstraints.NoConstraints;
            report.IsCloned = false;
            report.IsFavorite = false;
            report.IsFilterableByApplication = false;
            report.IsFilterableByContentType = false;
            report.Metric = null;
            report.RecordSetLimit = 1000;
            // Include admits all actions, while Exclude uses default(ActionType), the enum's zero
            // value.
            report.ReporterDataFilter = new ReporterDataFilter()
            {
                DataType = DataType.All,
                DateRangeType = DateRangeType.Today,
                DateRange = new DateRange(),
                Include = new ReporterBasicDataFilter()
                {
                    Action = ActionType.All,
                    BandwidthConstraints = BandwidthConstraints.NoConstraints
                },
                Exclude = new ReporterBasicDataFilter()
                {
                    Action = default(ActionType),
                    BandwidthConstraints = BandwidthConstraints.NoConstraints
                }
            };
            // Scheduling is off, yet three distributions are already present, one for each render
            // format.
            report.ScheduledSettings = new ScheduledSettings()
            {
                enabled = false,
                ScheduleReportDistributions = new List<ScheduleReportDistribution>()
                {
                    new ScheduleReportDistribution()
                    {
                        SchedulerFormat = ReportRenderFormat.Excel,
                        exportPath = ExportPathPlaceHolder
                    },
                    new ScheduleReportDistribution()
                    {
                        SchedulerFormat = ReportRenderFormat.Image,
                        exportPath = ExportPathPlaceHolder
                    },
                    new ScheduleReportDistribution()
                    {
                        SchedulerFormat = ReportRenderFormat.PDF,
                        exportPath = ExportPathPlaceHolder
                    }
                }
            };
            // Default ordering: most hits first.
            report.SortInfo = new SortInfo()
            {
                SortColumn = SortColumns.HitsCount,
                SortDirection = SortOrder.SortDescending
            };
            // Placeholder id and version; both public factories replace the template id with their
            // own.
            report.templateId = "TemplateID";
            report.version = "1.0";
            report.ReporterSearchDataFilter = null;

            return report;
        }

        /// <summary>
        /// Activity report over application traffic, restricted to eight application categories and
        /// shown as a favorite.
        /// </summary>
        public static ReportData CreateWebServicesAccessApplicationsReport()
        {
            ReportData report = GenerateNewReport();
            // Lowers the template's 1000-record limit to 30.
            report.RecordSetLimit = 30;
            report.IsFavorite = true;
            report.reportId = "WebServicesAccessApplications";
            report.reportTitle = "Web Services Access - Applications";
            report.templateId = "WebServicesAccessApplications";
            report.ReportType = ReportType.Activity;
            report.IsFilterableByApplication = true;
            // Replaces the include filter built by the template with a new one, so anything set
            // there is discarded; action and bandwidth are then set back to the same values the
            // template used.
            report.ReporterDataFilter.Include = new ReporterBasicDataFilter();
            report.ReporterDataFilter.Include.Action = ActionType.All;
            report.ReporterDataFilter.Include.BandwidthConstraints = BandwidthConstraints.NoConstraints;
            report.ReporterDataFilter.Include.AppCategoryIds = new List<string>();
            // Categories are added by name and kept in insertion order.
            report.ReporterDataFilter.Include.AppCategoryIds.Add("Web Services");
            report.ReporterDataFilter.Include.AppCategoryIds.Add("Messaging");
            report.ReporterDataFilter.Include.AppCategoryIds.Add("Mail");
            report.ReporterDataFilter.Include.AppCategoryIds.Add("Social Networking");
            report.ReporterDataFilter.Include.AppCategoryIds.Add("File Transfer");
            report.ReporterDataFilter.Include.AppCategoryIds.Add("Streaming Media");
            report.ReporterDataFilter.Include.AppCategoryIds.Add("Collaboration");
            report.ReporterDataFilter.Include.AppCategoryIds.Add("VPN and Tunneling");
            // Switches the data type from the template's All to Applications, matching the
            // application category filter above.
            report.ReporterDataFilter.DataType = DataType.Applications;
            // Sets the same column the template already chose; the descending direction is left
            // unchanged.
            report.SortInfo.SortColumn = SortColumns.HitsCount;
            return report;
        }

        /// <summary>
        /// Websites counterpart of the report above: same limit, favorite flag and activity type,
        /// but it filters by web categories and is not filterable by application.
        /// </summary>
        public static ReportData CreateWebServicesAccessWebsitesReport()
        {
            ReportData report = GenerateNewReport();
            report.RecordSetLimit = 30;
            report.IsFavorite = true;
            report.reportId = "WebServicesAccessWebsites";
            report.reportTitle = "Web Services Access - Websites";
            report.templateId = "WebServicesAccessWebsites";
            report.ReportType = ReportType.Activity;
            report.IsFilterableByApplication = false;
            // As in the applications report, this discards the template's include filter and
            // rebuilds it with the same action and bandwidth values.
            report.ReporterDataFilter.Include = new ReporterBasicDataFilter();
            report.ReporterDataFilter.Include.Action = ActionType.All;
            report.ReporterDataFilter.Include.BandwidthConstraints = BandwidthConstraints.NoConstraints;
            // Thirteen web categories are added by name, in the order listed.
            report.ReporterDataFilter.Include.WebCategoryIds = new List<string>();
            report.ReporterDataFilter.Include.WebCategoryIds.Add("Computer and Internet Info");
            report.ReporterDataFilter.Include.WebCategoryIds.Add("Web Hosting");
            report.ReporterDataFilter.Include.WebCategoryIds.Add("Online Greeting cards");
            report.ReporterDataFilter.Include.WebCategoryIds.Add("Online Personal Storage");
            report.ReporterDataFilter.Include.WebCategoryIds.Add("Social Network");
            report.ReporterDataFilter.Include.WebCategoryIds.Add("Dating");
            report.ReporterDataFilter.Include.WebCategoryIds.Add("Web based Email");
            report.ReporterDataFilter.Include.WebCategoryIds.Add("Streaming Media");
            report.ReporterDataFilter.Include.WebCategoryIds.Add("P2P");
            report.ReporterDataFilter.Include.WebCategoryIds.Add("Job Search");
            report.ReporterDataFilter.Include.WebCategoryIds.Add("Internet Portals");
            report.ReporterDataFilter.Include.WebCategoryIds.Add("CDNs");
            report.ReporterDataFilter.Include.WebCategoryIds.Add("Search Engines");
            // Switches the data type from All to WebSites, matching the web category filter above.
            report.ReporterDataFilter.DataType = DataType.WebSites;
            report.SortInfo.SortColumn = SortColumns.HitsCount;
            return report;
        }
    }
}
