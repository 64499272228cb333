using System;
using System.Collections.Generic;
using WebMon.Upgrade.SettingsContainerV2015SR3;

namespace WebMon.Upgrade.ConvertV2015SR2ToV2015SR3
{
    class ReportsBuilder
    {
        private const string ExportPathPlaceHolder = "%EXPORTPATH%";

        private static ReportData GenerateNewReport()
        {
            ReportData report = new ReportData();
            report.reportId = "NewReportID";
            report.reportTitle = "New Report";
            report.ActionType = ActionType.actAll;
            report.BandwidthConstraints = BandwidthConstraints.all;
            report.IsCloned = false;
            report.IsFavorite = false;
            report.IsFilterableByApplication = false;
            report.IsFilterableByContentType = false;
            report.Metric = null;
            report.RecordSetLimit = 1000;
            report.ReporterDataFilter = new ReporterDataFilter()
            {
                DataType = DataType.Category,
                DateRangeType = DateRangeType.Today,
                DateRange = new DateRange(),
                Include = new ReporterBasicDataFilter()
                {
                    Action = ActionType.actAll,
                    BandwidthConstraints = BandwidthConstraints.all
                },
                Exclude = new ReporterBasicDataFilter()
                {
                    Action = default(ActionType),
                    BandwidthConstraints = BandwidthConstraints.all
                }
            };
            report.ScheduledSettings = new ScheduledSettings()
            {
                enabled = false,
                ScheduleReportDistributions = new List<ScheduleReportDistribution>()
                {
                    new ScheduleReportDistribution()
                    {
                        SchedulerFormat = ReportRenderFormat.XLS,
                        exportPath = ExportPathPlaceHolder
                    },
                    new ScheduleReportDistribution()
                    {
                        SchedulerFormat = ReportRenderFormat.CSV,
                        exportPath = ExportPathPlaceHolder
                    },
                    new ScheduleReportDistribution()
                    {
                        SchedulerFormat = ReportRenderFormat.PDF,
                        exportPath = ExportPathPlaceHolder
                    }
                }
            };
            report.SortInfo = new SortInfo()
            {
                SortColumn = SortColumns.NumberHits,
                SortDirection = SortOrder.Descending
            };
            report.templateId = "TemplateID";
            report.version = "1.0";
            report.ReporterSearchDataFilter = null;

            return report;
        }

        public static ReportData CreateWebServicesAccessApplicationsReport()
        {
            ReportData report = GenerateNewReport();
            report.RecordSetLimit = 30;
            report.IsFavorite = true;
            report.reportId = "WebServicesAccessApplications";
            report.reportTitle = "Web Services Access - Applications";
            report.templateId = "WebServicesAccessApplications";
            report.ReportType = ReportType.Application;
            report.IsFilterableByApplication = true;
            report.ReporterDataFilter.Include = new ReporterBasicDataFilter();
            report.ReporterDataFilter.Include.Action = ActionType.actAll;
            report.ReporterDataFilter.Include.BandwidthConstraints = BandwidthConstraints.all;
            report.ReporterDataFilter.Include.AppCategoryIds = new List<string>();
            report.ReporterDataFilter.Include.AppCategoryIds.Add("Web Services");
            report.ReporterDataFilter.Include.AppCategoryIds.Add("Messaging");
            report.ReporterDataFilter.Include.AppCategoryIds.Add("Mail");
            report.ReporterDataFilter.Include.AppCategoryIds.Add("Social Networking");
            report.ReporterDataFilter.Include.AppCategoryIds.Add("File Transfer");
            report.ReporterDataFilter.Include.AppCategoryIds.Add("Streaming Media");
            report.ReporterDataFilter.Include.AppCategoryIds.Add("Collaboration");
            report.ReporterDataFilter.Include.AppCategoryIds.Add("VPN and Tunneling");
            report.ReporterDataFilter.DataType = DataType.Application;
            report.SortInfo.SortColumn = SortColumns.NumberKeystrokes;
            return report;
        }

        public static ReportData CreateWebServicesAccessWebsitesReport()
        {
            ReportData report = GenerateNewReport();
            report.RecordSetLimit = 30;
            report.IsFavorite = true;
            report.reportId = "WebServicesAccessWebsites";
            report.reportTitle = "Web Services Access - Websites";
            report.templateId = "WebServicesAccessWebsites";
            report.ReportType = ReportType.Application;
            report.IsFilterableByApplication = false;
            report.ReporterDataFilter.Include = new ReporterBasicDataFilter();
            report.ReporterDataFilter.Include.Action = ActionType.actAll;
            report.ReporterDataFilter.Include.BandwidthConstraints = BandwidthConstraints.all;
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
            report.ReporterDataFilter.DataType = DataType.Site;
            report.SortInfo.SortColumn = SortColumns.NumberKeystrokes;
            return report;
        }
    }
}
