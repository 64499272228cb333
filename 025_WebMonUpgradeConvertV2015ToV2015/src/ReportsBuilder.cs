/*
 * Builds the default ReportData objects for the SR2 settings container. GenerateNewReport fills
 * the common fields with neutral values. Each public Create method calls it and then overrides
 * only the id, title, template id, favorite and filterability flags, data type, sort column and,
 * for some, the report type. Each call returns a new object with its own filter, schedule and sort
 * instances, so changing one report does not touch another. MakeIndividualSettings instead patches
 * an existing report in place, and only when its id matches one name.
 */
using System.Collections.Generic;
using WebMon.Upgrade.SettingsContainerV2015SR2;

namespace WebMon.Upgrade.ConvertV2015ToV2015SR2
{
   /// <summary>
   /// Provide functionality to generate each persistent report, settings
   /// </summary>
   internal class ReportsBuilder
   {
      /// <summary>
      /// Token written into every scheduled export path; nothing in this class replaces it with a
      /// real path.
      /// </summary>
      private const string ExportPathPlaceHolder = "%EXPORTPATH%";

      /// <summary>
      /// Generate a standard report
      /// </summary>
      private static ReportData GenerateNewReport()
      {
         // Fields not assigned below, such as ReportType, keep ReportData's own defaults; the
         // Activity and Security builders set ReportType explicitly.
         ReportData report = new ReportData();

         // Standard settings
         report.reportId = "NewReportID";    
         report.reportTitle = "New Report";
         report.ActionType = Upgrade.SettingsContainerV2015SR2.ActionType.All;
         report.BandwidthConstraints = BandwidthConstraints.NoConstraints;
         report.IsCloned = false;
         report.IsFavorite = false;
         report.IsFilterableByApplication = false;
         report.IsFilterableByContentType = false;
         report.Metric = null;
         // Record set limit of 1000 for every report built here; no Create method changes it.
         report.RecordSetLimit = 1000;

         // Include takes all actions with no bandwidth constraint and Exclude takes none, so the
         // default filter includes every action and excludes none. DateRange is a new instance
         // left at its own defaults under DateRangeType Custom.
         report.ReporterDataFilter = new ReporterDataFilter
         {
            DataType = DataType.All,
            DateRangeType = DateRangeType.Custom,
            DateRange = new DateRange(),
            Include = new ReporterBasicDataFilter
            {
               Action = Upgrade.SettingsContainerV2015SR2.ActionType.All,
               BandwidthConstraints = BandwidthConstraints.NoConstraints
            },
            Exclude = new ReporterBasicDataFilter
            {
               Action = Upgrade.SettingsContainerV2015SR2.ActionType.None,
               BandwidthConstraints = BandwidthConstraints.NoConstraints
            }
         };

         // Scheduling is off, yet three distributions (Image, Word and PDF) are prepared, each
         // carrying the placeholder export path.
         report.ScheduledSettings = new ScheduledSettings
         {
            enabled = false,
            ScheduleReportDistributions = new List<ScheduleReportDistribution>
            {
               new ScheduleReportDistribution
               {
                  SchedulerFormat = ReportRenderFormat.Image,
                  exportPath = ExportPathPlaceHolder
               },
               new ScheduleReportDistribution
               {
                  SchedulerFormat = ReportRenderFormat.Word,
                  exportPath = ExportPathPlaceHolder
               },
               new ScheduleReportDistribution
               {
                  SchedulerFormat = ReportRenderFormat.PDF,
                  exportPath = ExportPathPlaceHolder
               }
            }
         };

         // Sorted by hit count in descending order; the top-applications-by-bandwidth report is
         // the one builder that switches the column, to Bandwidth.
         report.SortInfo = new SortInfo
         {
            SortColumn = SortColumns.HitsCount,
            SortDirection = SortOrder.SortDescending
         };
         
         // Every Create method overwrites the placeholder id and template id; only the version
         // stays at 1.0 as set here.
         report.templateId = "TemplateID";
         report.version = "1.0";
         report.ReporterSearchDataFilter = null;

         return report;
      }

      /// <summary>
      /// Generate report for top application by bandwidht report
      /// </summary>
      public static ReportData CreateTopApplicationsByBandwidthReport()
      {
         // generate new report and set individual settings
         ReportData report = GenerateNewReport();
         // In each builder the id and the template id carry the same name; only the title is
         // worded differently.
         report.reportId = "TopApplicationsByBandwidth";
         report.reportTitle = "Top Applications by Bandwidth";
         report.templateId = "TopApplicationsByBandwidth";
         report.IsFavorite = true;
         report.IsFilterableByApplication = true;
         // Changes only this report's filter, because each GenerateNewReport call builds a new
         // ReporterDataFilter.
         report.ReporterDataFilter.DataType = DataType.Applications;
         report.SortInfo.SortColumn = SortColumns.Bandwidth;
         return report;
      }

      /// <summary>
      /// Generate dashboard bandwidth applications report
      /// </summary>
      public static ReportData CreateDashboardBandwidthApplicationsReport()
      {
         // generate new report and set individual settings
         ReportData report = GenerateNewReport();
         // This builder differs from the websites variant only in its names, its filterability by
         // application and its data type; neither bandwidth builder sets ReportType.
         report.IsFavorite = true;
         report.reportId = "DashboardBandwidthApplications";
         report.reportTitle = "Bandwidth - Applications";
         report.templateId = "DashboardBandwidthApplications";
         report.IsFilterableByApplication = true;
         report.ReporterDataFilter.DataType = DataType.Applications;
         // HitsCount is already the column set by GenerateNewReport, so this assignment keeps the
         // default.
         report.SortInfo.SortColumn = SortColumns.HitsCount;
         return report;
      }

      /// <summary>
      /// Generate dashboard bandwidth websites report
      /// </summary>
      public static ReportData CreateDashboardBandwidthWebsitesReport()
      {
         // generate new report and set individual settings
         ReportData report = GenerateNewReport();
         report.IsFavorite = true;
         report.reportId = "DashboardBandwidthWebsites";
         report.reportTitle = "Bandwidth - Websites";
         report.templateId = "DashboardBandwidthWebsites";
         report.IsFilterableByApplication = false;
         report.ReporterDataFilter.DataType = DataType.WebSites;
         report.SortInfo.SortColumn = SortColumns.HitsCount;
         return report;
      }

      /// <summary>
      /// Generate dashboard activity applications report
      /// </summary>
      public static ReportData CreateDashboardActivityApplicationsReport()
      {
         // generate new report and set individual settings
         ReportData report = GenerateNewReport();
         report.IsFavorite = true;
         report.reportId = "DashboardActivityApplications";
         report.reportTitle = "Activity - Applications";
         report.templateId = "DashboardActivityApplications";
         // The activity and security builders set ReportType here, while the bandwidth builders
         // leave it at ReportData's default.
         report.ReportType = ReportType.Activity;
         report.IsFilterableByApplication = true;
         report.ReporterDataFilter.DataType = DataType.Applications;
         report.SortInfo.SortColumn = SortColumns.HitsCount;
         return report;
      }

      /// <summary>
      /// Generate dashboard activity websites report
      /// </summary>
      public static ReportData CreateDashboardActivityWebsitesReport()
      {
         // generate new report and set individual settings
         ReportData report = GenerateNewReport();
         report.IsFavorite = true;
         report.reportId = "DashboardActivityWebsites";
         report.reportTitle = "Activity - Websites";
         report.templateId = "DashboardActivityWebsites";
         report.ReportType = ReportType.Activity;
         report.IsFilterableByApplication = false;
         report.ReporterDataFilter.DataType = DataType.WebSites;
         report.SortInfo.SortColumn = SortColumns.HitsCount;
         return report;
      }

      /// <summary>
      /// Generate dashboard security websites report
      /// </summary>
      public static ReportData CreateDashboardSecurityWebsitesReport()
      {
         // generate new report and set individual settings
         ReportData report = GenerateNewReport();
         report.IsFavorite = true;
         report.reportId = "DashboardSecurityWebsites";
         report.reportTitle = "Security - Websites";
         report.templateId = "DashboardSecurityWebsites";
         report.ReportType = ReportType.Security;
         report.IsFilterableByApplication = false;
         report.ReporterDataFilter.DataType = DataType.WebSites;
         report.SortInfo.SortColumn = SortColumns.HitsCount;
         return report;
      }

      /// <summary>
      /// Generate dashboard security applications report
      /// </summary>
      public static ReportData CreateDashboardSecurityApplicationsReport()
      {
         // generate new report and set individual settings
         ReportData report = GenerateNewReport();
         report.IsFavorite = true;
         report.reportId = "DashboardSecurityApplications";
         report.reportTitle = "Security - Applications";
         report.templateId = "DashboardSecurityApplications";
         report.ReportType = ReportType.Security;         
         report.IsFilterableByApplication = true;
         report.ReporterDataFilter.DataType = DataType.Applications;
         report.SortInfo.SortColumn = SortColumns.HitsCount;
         return report;
      }
      /// <summary>
      /// Generate individual patterns for dashboard security all security report
      /// </summary>
      public static void MakeIndividualSettings(Upgrade.SettingsContainerV2015SR2.ReportData report)
      {
         // The match ignores case and culture, so an id such as "dashboardsecurityallsecurity"
         // also qualifies, and any other id leaves the report unchanged. A null reportId compares
         // as non-zero and is skipped. A null report throws, and so does a matching report whose
         // ReporterDataFilter is null.
         if (string.Compare(report.reportId, "DashboardSecurityAllSecurity", System.StringComparison.InvariantCultureIgnoreCase) == 0)
         {
            // Widens the data type to All, replacing whatever value the stored report had.
            report.ReporterDataFilter.DataType = DataType.All;
         }
      }
   }
}
