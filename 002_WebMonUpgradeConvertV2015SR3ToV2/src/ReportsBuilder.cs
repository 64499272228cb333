/*
 * Builds the default report definitions used by the 2016 settings container. GenerateNewReport
 * fills a ReportData with generic baseline values. Each public Create method starts from that
 * baseline and overrides the id, title, template, favorite and filter flags, data type and sort
 * column, and for the activity and security reports the ReportType. Every call returns a new
 * object, so callers can change one report without affecting another. MakeIndividualSettings works
 * separately: it adjusts a report that already exists, chosen by its id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WebMon.Upgrade.SettingsContainerV2016;

namespace WebMon.Upgrade.ConvertV2015SR3ToV2016
{
	class ReportsBuilder
	{

		/// <summary>
		/// Every scheduled distribution of a new report gets this marker text as its export path
		/// instead of a real directory.
		/// </summary>
		const string ExportPathPlaceHolder = "%EXPORTPATH%";

		/// <summary>
		/// Baseline for all the builders. Its id, title and templateId are generic and callers are
		/// expected to overwrite them. ReportType is not assigned here, so reports whose builder
		/// does not set it keep whatever value ReportData starts with.
		/// </summary>
		static private ReportData GenerateNewReport()
		{
			var report = new ReportData();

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
			// Include and Exclude are separate filter objects, so a change to one leaves the other
			// as it was.
			report.ReporterDataFilter = new ReporterDataFilter()
			{
				DataType = DataType.All,
				DateRangeType = DateRangeType.LastWeek,
				DateRange = new DateRange(),
				Include = new ReporterBasicDataFilter
				{
					Action = ActionType.All,
					BandwidthConstraints = BandwidthConstraints.NoConstraints
				},
				Exclude = new ReporterBasicDataFilter
				{
					Action = ActionType.None,
					BandwidthConstraints = BandwidthConstraints.NoConstraints
				}
			};

			// Scheduling starts disabled, but three distributions (Excel, PDF, Word) are already
			// filled in, each pointing at the placeholder path.
			report.ScheduledSettings = new ScheduledSettings
			{
				enabled = false,
				ScheduleReportDistributions = new List<ScheduleReportDistribution> {
					new ScheduleReportDistribution
					{
						SchedulerFormat = ReportRenderFormat.Excel,
						exportPath = ExportPathPlaceHolder
					},
					new ScheduleReportDistribution
					{
						SchedulerFormat = ReportRenderFormat.PDF,
						exportPath = ExportPathPlaceHolder
					},
					new ScheduleReportDistribution
					{
						SchedulerFormat = ReportRenderFormat.Word,
						exportPath = ExportPathPlaceHolder
					}
				}
			};

			// Each report gets its own SortInfo, so the builders can change SortColumn without
			// touching any other report.
			report.SortInfo = new SortInfo
			{
				SortColumn = SortColumns.Bandwidth,
				SortDirection = SortOrder.SortAscending
			};
			report.templateId = "TemplateID";
			report.version = "1.0";
			report.ReporterSearchDataFilter = null;

			return report;
		}

		/// <summary>
		/// Differs from the dashboard reports because it sorts by Name instead of Bandwidth, and it
		/// leaves ReportType unset.
		/// </summary>
		static public ReportData CreateTopApplicationsByBandwidthReport()
		{
			var report = GenerateNewReport();

			report.reportId = "TopApplicationsByBandwidth";
			report.reportTitle = "Top Applications by Bandwidth";
			report.templateId = "TopApplicationsByBandwidth";
			report.IsFavorite = true;
			report.IsFilterableByApplication = true;
			report.ReporterDataFilter.DataType = DataType.Applications;
			report.SortInfo.SortColumn = SortColumns.Name;

			return report;
		}
		/// <summary>
		/// The bandwidth pair differs only in data type and application filtering. The websites
		/// variant sets IsFilterableByApplication to false explicitly, which matches the baseline
		/// value.
		/// </summary>
		static public ReportData CreateDashboardBandwidthApplicationsReport()
		{
			var report = GenerateNewReport();

			report.IsFavorite = true;
			report.reportId = "DashboardBandwidthApplications";
			report.reportTitle = "Bandwidth - Applications";
			report.templateId = "DashboardBandwidthApplications";

			report.IsFilterableByApplication = true;
			report.ReporterDataFilter.DataType = DataType.Applications;
			report.SortInfo.SortColumn = SortColumns.Bandwidth;

			return report;
		}
		static public ReportData CreateDashboardBandwidthWebsitesReport()
		{
			var report = GenerateNewReport();

			report.IsFavorite = true;
			report.reportId = "DashboardBandwidthWebsites";
			report.reportTitle = "Bandwidth - Websites";
			report.templateId = "DashboardBandwidthWebsites";

			report.IsFilterableByApplication = false;
			report.ReporterDataFilter.DataType = DataType.WebSites;
			report.SortInfo.SortColumn = SortColumns.Bandwidth;

			return report;
		}

		/// <summary>
		/// The activity pair sets ReportType.Activity but still sorts by bandwidth, as the baseline
		/// does.
		/// </summary>
		static public ReportData CreateDashboardActivityApplicationsReport()
		{
			var report = GenerateNewReport();

			report.IsFavorite = true;
			report.reportId = "DashboardActivityApplications";
			report.reportTitle = "Activity - Applications";
			report.templateId = "DashboardActivityApplications";
			report.ReportType = ReportType.Activity;

			report.IsFilterableByApplication = true;
			report.ReporterDataFilter.DataType = DataType.Applications;
			report.SortInfo.SortColumn = SortColumns.Bandwidth;

			return report;
		}

		static public ReportData CreateDashboardActivityWebsitesReport()
		{
			var report = GenerateNewReport();

			report.IsFavorite = true;
			report.reportId = "DashboardActivityWebsites";
			report.reportTitle = "Activity - Websites";
			report.templateId = "DashboardActivityWebsites";
			report.ReportType = ReportType.Activity;

			report.IsFilterableByApplication = false;
			report.ReporterDataFilter.DataType = DataType.WebSites;
			report.SortInfo.SortColumn = SortColumns.Bandwidth;

			return report;
		}
		/// <summary>
		/// The security pair sets ReportType.Security. As in the other pairs, only the Applications
		/// variant can be filtered by application.
		/// </summary>
		static public ReportData CreateDashboardSecurityWebsitesReport()
		{
			var report = GenerateNewReport();

			report.IsFavorite = true;
			report.reportId = "DashboardSecurityWebsites";
			report.reportTitle = "Security - Websites";
			report.templateId = "DashboardSecurityWebsites";
			report.ReportType = ReportType.Security;

			report.IsFilterableByApplication = false;
			report.ReporterDataFilter.DataType = DataType.WebSites;
			report.SortInfo.SortColumn = SortColumns.Bandwidth;

			return report;
		}

		static public ReportData CreateDashboardSecurityApplicationsReport()
		{
			var report = GenerateNewReport();

			report.IsFavorite = true;
			report.reportId = "DashboardSecurityApplications";
			report.reportTitle = "Security - Applications";
			report.templateId = "DashboardSecurityApplications";
			report.ReportType = ReportType.Security;

			report.IsFilterableByApplication = true;
			report.ReporterDataFilter.DataType = DataType.Applications;
			report.SortInfo.SortColumn = SortColumns.Bandwidth;

			return report;
		}

		/// <summary>
		/// Changes a report in place, and only when its id matches "DashboardSecurityAllSecurity"
		/// ignoring case. For example, "dashboardsecurityallsecurity" matches and gets
		/// DataType.All, while any other id leaves the report untouched. A null reportId compares
		/// as unequal, so nothing changes. A null report, or a matching report with a null
		/// ReporterDataFilter, throws. None of the builders in this class produce this id.
		/// </summary>
		static public void MakeIndividualSettings(WebMon.Upgrade.SettingsContainerV2016.ReportData report)
		{
			if (String.Compare(report.reportId, "DashboardSecurityAllSecurity", StringComparison.InvariantCultureIgnoreCase) == 0)
			{
				report.ReporterDataFilter.DataType = DataType.All;
			}
		}
	}
}
