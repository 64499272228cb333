/*
 * Converts a saved settings tree from the V2016 container types into the matching V2016SR1
 * container types, one settings area at a time. Each public Convert method takes one top-level
 * V2016 settings object and builds a new SR1 object. Nested objects go through To helpers, and
 * enum values go through switch-based mappers further down. Most converters return null for null
 * input. Subclass-dispatching helpers return null for subtypes they do not list. Enum mappers
 * throw ArgumentOutOfRangeException for unlisted values, which aborts the whole enclosing
 * conversion. The class keeps no state of its own, so calls can be made in any order; some target
 * fields are filled with fixed defaults rather than source data.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using WebMon.Upgrade.Common;
using WebMon.Upgrade.SettingsContainerV2016;
using WebMon.Upgrade.SettingsContainerV2016SR1;

using Category = WebMon.Upgrade.SettingsContainerV2016.Category;
using DecomposedUrlFilter = WebMon.Upgrade.SettingsContainerV2016.DecomposedUrlFilter;
using GroupFilter = WebMon.Upgrade.SettingsContainerV2016.GroupFilter;
using IPAddressFilter = WebMon.Upgrade.SettingsContainerV2016.IPAddressFilter;
using MultipleWebCategoriesFilter = WebMon.Upgrade.SettingsContainerV2016.MultipleWebCategoriesFilter;
using ReputationIndexFilter = WebMon.Upgrade.SettingsContainerV2016.ReputationIndexFilter;
using SchedulerExpiryFilter = WebMon.Upgrade.SettingsContainerV2016.SchedulerExpiryFilter;
using UrlDestinationFilter = WebMon.Upgrade.SettingsContainerV2016.UrlDestinationFilter;
using UserFilter = WebMon.Upgrade.SettingsContainerV2016.UserFilter;
using WebCategoryFilter = WebMon.Upgrade.SettingsContainerV2016.WebCategoryFilter;
using ApplicationCategoryFilter = WebMon.Upgrade.SettingsContainerV2016.ApplicationCategoryFilter;
using ApplicationFilter = WebMon.Upgrade.SettingsContainerV2016.ApplicationFilter;
using MaliciousWebsitesFilter = WebMon.Upgrade.SettingsContainerV2016.MaliciousWebsitesFilter;

using Application = WebMon.Upgrade.SettingsContainerV2016.Application;

using LicenseExceptionAction = WebMon.Upgrade.SettingsContainerV2016.LicenseExceptionAction;
using QueryUpdateAction = WebMon.Upgrade.SettingsContainerV2016.QueryUpdateAction;
using BandwidthThreshold = WebMon.Upgrade.SettingsContainerV2016.BandwidthThreshold;
using SurfTimeThreshold = WebMon.Upgrade.SettingsContainerV2016.SurfTimeThreshold;
using AgentInfo = WebMon.Upgrade.SettingsContainerV2016.AgentInfo;
using AuthorizationAccess = WebMon.Upgrade.SettingsContainerV2016.AuthorizationAccess;
using AuthorizationRuleSettings = WebMon.Upgrade.SettingsContainerV2016.AuthorizationRuleSettings;
using AuthorizationSettingsData = WebMon.Upgrade.SettingsContainerV2016.AuthorizationSettingsData;
using AutoUpdateSettings = WebMon.Upgrade.SettingsContainerV2016.AutoUpdateSettings;
using AutoUpdateEngineData = WebMon.Upgrade.SettingsContainerV2016.AutoUpdateEngineData;
using UpdateStatus = WebMon.Upgrade.SettingsContainerV2016.UpdateStatus;
using EngineType = WebMon.Upgrade.SettingsContainerV2016.EngineType;
using CACertificateInformation = WebMon.Upgrade.SettingsContainerV2016.CACertificateInformation;
using ChainedProxyData = WebMon.Upgrade.SettingsContainerV2016.ChainedProxyData;
using CustomTimeTrigger = WebMon.Upgrade.SettingsContainerV2016.CustomTimeTrigger;
using DailyTrigger = WebMon.Upgrade.SettingsContainerV2016.DailyTrigger;
using DatabaseSettings = WebMon.Upgrade.SettingsContainerV2016.DatabaseSettings;
using EngineSettings = WebMon.Upgrade.SettingsContainerV2016.EngineSettings;
using FileType = WebMon.Upgrade.SettingsContainerV2016.FileType;
using AgentListenerSettings = WebMon.Upgrade.SettingsContainerV2016.AgentListenerSettings;
using Miscellaneous = WebMon.Upgrade.SettingsContainerV2016.Miscellaneous;
using ActivityLogging = WebMon.Upgrade.SettingsContainerV2016.ActivityLogging;
using Licensing = WebMon.Upgrade.SettingsContainerV2016.Licensing;
using MonthlyTrigger = WebMon.Upgrade.SettingsContainerV2016.MonthlyTrigger;
using NetworkConfiguration = WebMon.Upgrade.SettingsContainerV2016.ProxyConfig.NetworkConfiguration;
using NotificationsSettingsData = WebMon.Upgrade.SettingsContainerV2016.NotificationsSettingsData;
using ProxyCacheSettingsData = WebMon.Upgrade.SettingsContainerV2016.ProxyCacheSettingsData;
using ProxyHiddenSettingsData = WebMon.Upgrade.SettingsContainerV2016.ProxyHiddenSettingsData;
using ProxyHttpsSettingsData = WebMon.Upgrade.SettingsContainerV2016.ProxyHttpsSettingsData;
using ProxySettingsData = WebMon.Upgrade.SettingsContainerV2016.ProxySettingsData;
using Rule = WebMon.Upgrade.SettingsContainerV2016.Rule;
using RemoteRule = WebMon.Upgrade.SettingsContainerV2016.RemoteRule;
using RuleInfo = WebMon.Upgrade.SettingsContainerV2016.RuleInfo;
using DestinationFilter = WebMon.Upgrade.SettingsContainerV2016.DestinationFilter;
using SecurityEnginesSettings = WebMon.Upgrade.SettingsContainerV2016.SecurityEnginesSettings;
using SearchTermsSettingsData = WebMon.Upgrade.SettingsContainerV2016.SearchTermsSettingsData;
using SchedulerFilter = WebMon.Upgrade.SettingsContainerV2016.SchedulerFilter;
using SortInfo = WebMon.Upgrade.SettingsContainerV2016.SortInfo;
using TimeInterval = WebMon.Upgrade.SettingsContainerV2016.TimeInterval;
using Trigger = WebMon.Upgrade.SettingsContainerV2016.Trigger;
using UserEntity = WebMon.Upgrade.SettingsContainerV2016.UserEntity;
using WeeklyTrigger = WebMon.Upgrade.SettingsContainerV2016.WeeklyTrigger;
using WindowsAccount = WebMon.Upgrade.SettingsContainerV2016.WindowsAccount;
using WindowsIdentityFilter = WebMon.Upgrade.SettingsContainerV2016.WindowsIdentityFilter;
using SourceFilter = WebMon.Upgrade.SettingsContainerV2016.SourceFilter;
using FileTypeFilter = WebMon.Upgrade.SettingsContainerV2016.FileTypeFilter;
using SingleFileTypeFilter = WebMon.Upgrade.SettingsContainerV2016.SingleFileTypeFilter;
using FileTypeCategoryFilter = WebMon.Upgrade.SettingsContainerV2016.FileTypeCategoryFilter;
using AVScanning = WebMon.Upgrade.SettingsContainerV2016.AVScanning;
using ReportData = WebMon.Upgrade.SettingsContainerV2016.ReportData;
using ReporterDataFilter = WebMon.Upgrade.SettingsContainerV2016.ReporterDataFilter;
using ReporterSearchDataFilter = WebMon.Upgrade.SettingsContainerV2016.ReporterSearchDataFilter;
using ReporterBasicSearchDataFilter = WebMon.Upgrade.SettingsContainerV2016.ReporterBasicSearchDataFilter;
using LogAction = WebMon.Upgrade.SettingsContainerV2016.LogAction;
using AlertAction = WebMon.Upgrade.SettingsContainerV2016.AlertAction;
using InfoModalFlags = WebMon.Upgrade.SettingsContainerV2016.InfoModalFlags;
using FileTypesList = WebMon.Upgrade.SettingsContainerV2016.FileTypesList;
using DeclaredMimeTypes = WebMon.Upgrade.SettingsContainerV2016.DeclaredMimeTypes;
using DetectedMimeTypes = WebMon.Upgrade.SettingsContainerV2016.DetectedMimeTypes;
using Extensions = WebMon.Upgrade.SettingsContainerV2016.Extensions;
using ReporterBasicDataFilter = WebMon.Upgrade.SettingsContainerV2016.ReporterBasicDataFilter;
using ScheduledSettings = WebMon.Upgrade.SettingsContainerV2016.ScheduledSettings;
using ScheduleReportDistribution = WebMon.Upgrade.SettingsContainerV2016.ScheduleReportDistribution;
using ReportEntry = WebMon.Upgrade.SettingsContainerV2016.ReportEntry;
using ReportsEntries = WebMon.Upgrade.SettingsContainerV2016.ReportsEntries;
using DateRange = WebMon.Upgrade.SettingsContainerV2016.DateRange;
using DomainsList = WebMon.Upgrade.SettingsContainerV2016.DomainsList;
using PathsList = WebMon.Upgrade.SettingsContainerV2016.PathsList;
using QueriesList = WebMon.Upgrade.SettingsContainerV2016.QueriesList;
using SchemesList = WebMon.Upgrade.SettingsContainerV2016.SchemesList;
using DateRangeType = WebMon.Upgrade.SettingsContainerV2016.DateRangeType;
using ReportType = WebMon.Upgrade.SettingsContainerV2016.ReportType;
using DataType = WebMon.Upgrade.SettingsContainerV2016.DataType;
using BandwidthConstraints = WebMon.Upgrade.SettingsContainerV2016.BandwidthConstraints;
using Metric = WebMon.Upgrade.SettingsContainerV2016.Metric;
using SecurityType = WebMon.Upgrade.SettingsContainerV2016.SecurityType;
using PolicyType = WebMon.Upgrade.SettingsContainerV2016.PolicyType;
using ReportRenderFormat = WebMon.Upgrade.SettingsContainerV2016.ReportRenderFormat;
using SortColumns = WebMon.Upgrade.SettingsContainerV2016.SortColumns;
using ScheduledRunType = WebMon.Upgrade.SettingsContainerV2016.ScheduledRunType;
using DatabaseType = WebMon.Upgrade.SettingsContainerV2016.DatabaseType;
using AuthentificationType = WebMon.Upgrade.SettingsContainerV2016.AuthentificationType;
using SmtpServiceName = WebMon.Upgrade.SettingsContainerV2016.SmtpServiceName;
using FinalAction = WebMon.Upgrade.SettingsContainerV2016.FinalAction;
using HitsTimeInterval = WebMon.Upgrade.SettingsContainerV2016.HitsTimeInterval;
using RuleBehavior = WebMon.Upgrade.SettingsContainerV2016.RuleBehavior;
using InetDirection = WebMon.Upgrade.SettingsContainerV2016.InetDirection;
using TimeIntervalType = WebMon.Upgrade.SettingsContainerV2016.TimeIntervalType;
using BandwithDataUnits = WebMon.Upgrade.SettingsContainerV2016.BandwithDataUnits;
using SurfTimeUnits = WebMon.Upgrade.SettingsContainerV2016.SurfTimeUnits;
using ProxyAuthenticationType = WebMon.Upgrade.SettingsContainerV2016.ProxyAuthenticationType;

namespace WebMon.Upgrade.ConvertV2016ToV2016SR1
{
	/// <summary>
	/// Stateless set of converters. Callers pick the Convert method for the settings area they are
	/// migrating and get back a freshly built SR1 object; nothing is cached between calls. Three
	/// null conventions appear, and the target code may depend on which one is used. Some
	/// collections stay null when the source is null. Some become an empty list. Some are copied
	/// element by element with Select, which keeps null results from the element converters as null
	/// entries.
	/// </summary>
	internal static class DataConversionHelper
	{
		/// <summary>
		/// Builds an SR1 report definition from a V2016 one. Enum-typed members go through the
		/// switch mappers, so an unknown ReportType, BandwidthConstraints or Metric value throws
		/// instead of producing a partial report. The nested filters, schedule and sort info are
		/// converted by their own helpers and may each come back null when absent in the source.
		/// </summary>
		public static WebMon.Upgrade.SettingsContainerV2016SR1.ReportData ConvertReportData(ReportData source)
		{
			if (source == null)
			{
				return null;
			}

			// Metric is nullable. A missing metric stays null, and only a present value is passed
			// to ToMetric, which would throw on an unlisted name. ActionType is converted by a
			// numeric cast, not by name, so its integer value carries over unchanged without any
			// check.
			var target = new WebMon.Upgrade.SettingsContainerV2016SR1.ReportData
			{
				ReportType = ToReportType(source.ReportType),
				reportId = source.reportId,
				reportTitle = source.reportTitle,
				IsCloned = source.IsCloned,
				IsFavorite = source.IsFavorite,
				IsFilterableByApplication = source.IsFilterableByApplication,
				IsFilterableByContentType = source.IsFilterableByContentType,
				ActionType = (WebMon.Upgrade.SettingsContainerV2016SR1.ActionType)source.ActionType,
				BandwidthConstraints = ToBandwidthConstraints(source.BandwidthConstraints),
				Metric = source.Metric.HasValue ? ToMetric(source.Metric.Value) : (WebMon.Upgrade.SettingsContainerV2016SR1.Metric?) null,
				templateId = source.templateId,
				RecordSetLimit = source.RecordSetLimit,
				ReporterDataFilter = ToReportDataFilter(source.ReporterDataFilter),
				ReporterSearchDataFilter = ToReporterSearchDataFilter(source.ReporterSearchDataFilter),
				ScheduledSettings = ToScheduledSettings(source.ScheduledSettings),
				SortInfo = ToSortInfo(source.SortInfo),
				version = source.version
			};

			// Runs only after every converted field has been assigned to target, so
			// MakeIndividualSettings sees the finished SR1 object rather than a half-filled one.
			// The same instance is then returned.
			ReportsBuilder.MakeIndividualSettings(target);

			return target;
		}

		/// <summary>
		/// Converts the list of report entries. A null ReportsList stays null rather than becoming
		/// empty. Each entry goes through ToReportEntry, and any null entry in the source stays
		/// null in the result at the same position.
		/// </summary>
		public static WebMon.Upgrade.SettingsContainerV2016SR1.ReportsEntries ConvertReportEntries(ReportsEntries source)
		{
			if (source == null)
			{
				return null;
			}

			return new WebMon.Upgrade.SettingsContainerV2016SR1.ReportsEntries
			{
				ReportsList = source.ReportsList != null ? source.ReportsList.Select(entry =>
				{
					return ToReportEntry(entry);
				}).ToList() : null,
				Version = source.Version
			};
		}

		/// <summary>
		/// Copies one report entry's identity and date settings. LastRun is always set to null,
		/// whatever the source held. ReportType, DateRangeType and ScheduledRunType are mapped by
		/// name and throw on values their switches do not list.
		/// </summary>
		public static WebMon.Upgrade.SettingsContainerV2016SR1.ReportEntry ToReportEntry(ReportEntry source)
		{
			if (source == null)
			{
				return null;
			}

			return new WebMon.Upgrade.SettingsContainerV2016SR1.ReportEntry
			{
				reportId = source.reportId,
				reportTitle = source.reportTitle,
				ReportType = ToReportType(source.ReportType),
				templateId = source.templateId,
				IsCloned = source.IsCloned,
				IsFavorite = source.IsFavorite,
				DateRange = ToDateRange(source.DateRange),
				DateRangeType = ToDateRangeType(source.DateRangeType),
				LastRun = null,
				ScheduledRunType = ToScheduledRunType(source.ScheduledRunType)
			};
		}

		/// <summary>
		/// Converts the data filter of a report. The Include and Exclude halves are converted
		/// separately by ToReportBasicDataFilter, so either can be null independently. NameFilter
		/// is copied as-is.
		/// </summary>
		public static WebMon.Upgrade.SettingsContainerV2016SR1.ReporterDataFilter ToReportDataFilter(ReporterDataFilter source)
		{
			if (source == null)
			{
				return null;
			}

			return new WebMon.Upgrade.SettingsContainerV2016SR1.ReporterDataFilter
			{
				DataType = ToDataType(source.DataType),
				DateRangeType = ToDateRangeType(source.DateRangeType),
				DateRange = ToDateRange(source.DateRange),
				Include = ToReportBasicDataFilter(source.Include),
				Exclude = ToReportBasicDataFilter(source.Exclude),
				NameFilter = source.NameFilter
			};
		}

		/// <summary>
		/// Copies the start and end of a report date range unchanged. It does not check that Start
		/// precedes End.
		/// </summary>
		public static WebMon.Upgrade.SettingsContainerV2016SR1.DateRange ToDateRange(DateRange source)
		{
			if (source == null)
			{
				return null;
			}

			return new WebMon.Upgrade.SettingsContainerV2016SR1.DateRange
			{
				Start = source.Start,
				End = source.End
			};
		}

		/// <summary>
		/// Converts one include or exclude half of a report data filter. Every id list in the
		/// result is non-null: a null source list becomes an empty list, and a present one is
		/// copied into a new List. Adding to the result therefore never touches the source.
		/// </summary>
		public static WebMon.Upgrade.SettingsContainerV2016SR1.ReporterBasicDataFilter ToReportBasicDataFilter(ReporterBasicDataFilter source)
		{
			if (source == null)
			{
				return null;
			}

			// The source DomainIds are written to the target's SiteIds, and the target's DomainIds
			// always starts as an empty list. For example, a source with DomainIds ["d1","d2"]
			// yields SiteIds ["d1","d2"] and DomainIds []. SecurityType and PolicyType are
			// nullable, and only present values pass through their throwing mappers.
			var target = new WebMon.Upgrade.SettingsContainerV2016SR1.ReporterBasicDataFilter
			{
				Action = (WebMon.Upgrade.SettingsContainerV2016SR1.ActionType)source.Action,
				BandwidthConstraints = ToBandwidthConstraints(source.BandwidthConstraints),
				SecurityType = source.SecurityType.HasValue
					? ToSecurityType(source.SecurityType.Value)
					: (WebMon.Upgrade.SettingsContainerV2016SR1.SecurityType?)null,
				UserIds = source.UserIds == null ? new List<string>() : new List<string>(source.UserIds),
				SiteIds = source.DomainIds == null ? new List<string>() : new List<string>(source.DomainIds),
				WebCategoryIds = source.WebCategoryIds == null ? new List<string>() : new List<string>(source.WebCategoryIds),
				DomainIds = new List<string>(),
				ApplicationIds = source.ApplicationIds == null ? new List<string>() : new List<string>(source.ApplicationIds),
				AppCategoryIds = source.AppCategoryIds == null ? new List<string>() : new List<string>(source.AppCategoryIds),
				Groups = source.Groups == null ? new List<string>() : new List<string>(source.Groups),
				PolicyIds = source.PolicyIds == null ? new List<string>() : new List<string>(source.PolicyIds),
				PolicyType = source.PolicyType.HasValue ? ToPolicyType(source.PolicyType.Value) : (WebMon.Upgrade.SettingsContainerV2016SR1.PolicyType?) null,
				FileTypeNames = source.FileTypeNames == null ? new List<string>() : new List<string>(source.FileTypeNames)
			};

			return target;
		}

		/// <summary>
		/// Converts a file type list by mapping each entry through ToFileType. Only the outer
		/// object is null-checked. FileTypeList itself is passed straight to Select.
		/// </summary>
		internal static WebMon.Upgrade.SettingsContainerV2016SR1.FileTypesList ToFileTypesList(FileTypesList source)
		{
			if (source == null)
			{
				return null;
			}

			return new WebMon.Upgrade.SettingsContainerV2016SR1.FileTypesList
			{
				FileTypeList = source.FileTypeList.Select(fileType => 
				{
					return ToFileType(fileType);
				}).ToList()
			};
		}

		/// <summary>
		/// Converts the search-term report filter. It mirrors ToReportDataFilter: the date range
		/// and range type are mapped, and Include and Exclude are converted independently. It also
		/// carries the ShouldMatchNameFilterExactly flag.
		/// </summary>
		internal static WebMon.Upgrade.SettingsContainerV2016SR1.ReporterSearchDataFilter ToReporterSearchDataFilter(ReporterSearchDataFilter source)
		{
			if (source == null)
			{
				return null;
			}

			return new WebMon.Upgrade.SettingsContainerV2016SR1.ReporterSearchDataFilter
			{
				DateRange = ToDateRange(source.DateRange),
				DateRangeType = ToDateRangeType(source.DateRangeType),
				Exclude = ToReporterBasicSearchDataFilter(source.Exclude),
				Include = ToReporterBasicSearchDataFilter(source.Include),
				NameFilter = source.NameFilter,
				ShouldMatchNameFilterExactly = source.ShouldMatchNameFilterExactly
			};
		}

		internal static WebMon.Upgrade.SettingsContainerV2016SR1.ReporterBasicSearchDataFilter ToReporterBasicSearchDataFilter(ReporterBasicSearchDataFilter source)
		{
			if (source == null)
			{
				return null;
			}

			// The four id members are assigned directly from the source. These lists are not
			// rebuilt, unlike the id lists in ToReportBasicDataFilter, and nulls are kept as null.
			return new WebMon.Upgrade.SettingsContainerV2016SR1.ReporterBasicSearchDataFilter
			{
				EngineIDs = source.EngineIDs,
				Groups = source.Groups,
				SearchTermIDs = source.SearchTermIDs,
				UserIDs = source.UserIDs
			};
		}
		/// <summary>
		/// Converts a report schedule. The generic Trigger and all four specific trigger kinds are
		/// converted side by side, so any combination of them, including none, survives as it was.
		/// Distributions keep null as null and are otherwise mapped one by one.
		/// </summary>
		public static WebMon.Upgrade.SettingsContainerV2016SR1.ScheduledSettings ToScheduledSettings(ScheduledSettings source)
		{
			if (source == null)
			{
				return null;
			}

			return new WebMon.Upgrade.SettingsContainerV2016SR1.ScheduledSettings
			{
				enabled = source.enabled,
				RepeatEnds = source.RepeatEnds,
				Trigger = ToTrigger(source.Trigger),
				CustomTimeTrigger = ToCustomTimeTrigger(source.CustomTimeTrigger),
				DailyTrigger = ToDailyTrigger(source.DailyTrigger),
				WeeklyTrigger = ToWeeklyTrigger(source.WeeklyTrigger),
				MonthlyTrigger = ToMonthlyTrigger(source.MonthlyTrigger),
				ScheduleReportDistributions = source.ScheduleReportDistributions != null ? source.ScheduleReportDistributions.Select(distr =>
				{
					return ToScheduleReportDistribution(distr);
				}).ToList() : null
			};
		}

		/// <summary>
		/// Copies the base trigger's start and expiry times.
		/// </summary>
		internal static WebMon.Upgrade.SettingsContainerV2016SR1.Trigger ToTrigger(Trigger source)
		{
			if (source == null)
			{
				return null;
			}

			return new WebMon.Upgrade.SettingsContainerV2016SR1.Trigger
			{
				RunAt = source.RunAt,
				ExpireAt = source.ExpireAt
			};
		}

		/// <summary>
		/// Copies a custom-interval trigger, including its RunEvery period, alongside the shared
		/// RunAt and ExpireAt.
		/// </summary>
		internal static WebMon.Upgrade.SettingsContainerV2016SR1.CustomTimeTrigger ToCustomTimeTrigger(WebMon.Upgrade.SettingsContainerV2016.CustomTimeTrigger source)
		{
			if (source == null)
			{
				return null;
			}

			return new WebMon.Upgrade.SettingsContainerV2016SR1.CustomTimeTrigger
			{
				RunAt = source.RunAt,
				ExpireAt = source.ExpireAt,
				RunEvery = source.RunEvery
			};
		}

		/// <summary>
		/// Copies a daily trigger and its DaysInterval count unchanged.
		/// </summary>
		internal static WebMon.Upgrade.SettingsContainerV2016SR1.DailyTrigger ToDailyTrigger(WebMon.Upgrade.SettingsContainerV2016.DailyTrigger source)
		{ 
			if (source == null)
			{
				return null;
			}

			return new WebMon.Upgrade.SettingsContainerV2016SR1.DailyTrigger
			{
				RunAt = source.RunAt,
				ExpireAt = source.ExpireAt,
				DaysInterval = source.DaysInterval
			};
		}

		internal static WebMon.Upgrade.SettingsContainerV2016SR1.WeeklyTrigger ToWeeklyTrigger(WebMon.Upgrade.SettingsContainerV2016.WeeklyTrigger source)
		{
			if (source == null)
			{
				return null;
			}

			// DaysOfWeek is converted by a numeric cast to the SR1 DaysOfTheWeek enum, so the
			// stored integer value is kept exactly. No name check is made here, unlike the switch
			// mappers.
			return new WebMon.Upgrade.SettingsContainerV2016SR1.WeeklyTrigger
			{
				RunAt = source.RunAt,
				ExpireAt = source.ExpireAt,
				DaysOfWeek = (WebMon.Upgrade.SettingsContainerV2016SR1.DaysOfTheWeek)source.DaysOfWeek,
				WeeksInterval = source.WeeksInterval
			};
		}

		internal static WebMon.Upgrade.SettingsContainerV2016SR1.MonthlyTrigger ToMonthlyTrigger(WebMon.Upgrade.SettingsContainerV2016.MonthlyTrigger source)
		{
			if (source == null)
			{
				return null;
			}

			// MonthsOfYear is converted by a numeric cast in the same way as DaysOfWeek in the
			// weekly trigger. DayOfMonth is copied as a plain value.
			return new WebMon.Upgrade.SettingsContainerV2016SR1.MonthlyTrigger
			{
				RunAt = source.RunAt,
				ExpireAt = source.ExpireAt,
				DayOfMonth = source.DayOfMonth,
				MonthsOfYear = (WebMon.Upgrade.SettingsContainerV2016SR1.MonthsOfTheYear)source.MonthsOfYear
			};
		}

		/// <summary>
		/// Converts one distribution target of a scheduled report. A null recipient list becomes an
		/// empty list, and a present one is copied into a new list. The render format is mapped by
		/// name and throws on unlisted values.
		/// </summary>
		public static WebMon.Upgrade.SettingsContainerV2016SR1.ScheduleReportDistribution ToScheduleReportDistribution(ScheduleReportDistribution source)
		{
			if (source == null)
			{
				return null;
			}

			return new WebMon.Upgrade.SettingsContainerV2016SR1.ScheduleReportDistribution
			{
				enabled = source.enabled,
				emailRecepients = source.emailRecepients == null ? new List<string>() : new List<string>(source.emailRecepients),
				exportPath = source.exportPath,
				SchedulerFormat = ToReportRenderFormat(source.SchedulerFormat)
			};
		}

		/// <summary>
		/// Converts the authorization settings, including every rule in AuthorizationRulesList
		/// through ToAuthorizationRuleSettings. The list is read without a null check, and rule
		/// order is kept.
		/// </summary>
		public static WebMon.Upgrade.SettingsContainerV2016SR1.AuthorizationSettingsData ConvertAuthorizationSettings(AuthorizationSettingsData source)
		{
			if (source == null)
			{
				return null;
			}

			return new WebMon.Upgrade.SettingsContainerV2016SR1.AuthorizationSettingsData
			{
				Enabled = source.Enabled,
				Version = source.Version,
				AuthorizationRulesList = source.AuthorizationRulesList.Select(ar =>
				{
					return ToAuthorizationRuleSettings(ar);

				}).ToList()
			};
		}

		/// <summary>
		/// Converts one authorization rule. ApplyTo and ViewDataFor are each mapped through
		/// ToWindowsAccount when present and left null when absent. AuthorizationAccess is
		/// converted separately and may be null.
		/// </summary>
		private static WebMon.Upgrade.SettingsContainerV2016SR1.AuthorizationRuleSettings ToAuthorizationRuleSettings(AuthorizationRuleSettings source)
		{
			if (source == null)
			{
				return null;
			}

			return new WebMon.Upgrade.SettingsContainerV2016SR1.AuthorizationRuleSettings
			{
				Id = source.Id,
				Name = source.Name,
				Enabled = source.Enabled,
				AuthorizationAccess = ToAuthorizationAccess(source.AuthorizationAccess),
				ApplyTo = source.ApplyTo != null ? source.ApplyTo.Select(at =>
				{
					return ToWindowsAccount(at);

				}).ToList() : null,
				ViewDataFor = source.ViewDataFor != null ? source.ViewDataFor.Select(vd =>
				{
					return ToWindowsAccount(vd);

				}).ToList() : null
			};
		}

		/// <summary>
		/// Copies the seven permission flags one to one. No flag is added or defaulted here.
		/// </summary>
		public static WebMon.Upgrade.SettingsContainerV2016SR1.AuthorizationAccess ToAuthorizationAccess(AuthorizationAccess source)
		{
			if (source == null)
			{
				return null;
			}

			return new WebMon.Upgrade.SettingsContainerV2016SR1.AuthorizationAccess
			{
				EditReports = source.EditReports,
				ViewDashboards = source.ViewDashboards,
				ViewQuotas = source.ViewQuotas,
				ViewRealTimeTraffic = source.ViewRealTimeTraffic,
				ViewReports = source.ViewReports,
				ViewSettings= source.ViewSettings,
				ViewQuarantine = source.ViewQuarantine
			};
		}

		/// <summary>
		/// Copies a Windows account's SID, name and group flag.
		/// </summary>
		public static WebMon.Upgrade.SettingsContainerV2016SR1.WindowsAccount ToWindowsAccount(WindowsAccount source)
		{
			if (source == null)
			{
				return null;
			}

			return new WebMon.Upgrade.SettingsContainerV2016SR1.WindowsAccount
			{
				Sid = source.Sid,
				Name = source.Name,
				IsGroup = source.IsGroup
			};
		}

		/// <summary>
		/// Converts auto-update settings. The notification flags and version are copied, and each
		/// engine entry goes through ToAutoupdateEngineData. A null Engines list stays null.
		/// </summary>
		public static WebMon.Upgrade.SettingsContainerV2016SR1.AutoUpdateSettings ConvertAutoupdateSettings(AutoUpdateSettings source)
		{
			if (source == null)
			{
				return null;
			}

			return new WebMon.Upgrade.SettingsContainerV2016SR1.AutoUpdateSettings
			{
				NotifySuccessfulAppliedPatches = source.NotifySuccessfulAppliedPatches,
				NotifySuccessfulUpdatesForSecEngines = source.NotifySuccessfulUpdatesForSecEngines,
				NotifySuccessfulUpdatesForWebgrade = source.NotifySuccessfulUpdatesForWebgrade,
				Version = source.Version,
				Engines = source.Engines != null ? source.Engines.Select(engine =>
				{
					return ToAutoupdateEngineData(engine);

				}).ToList() : null
			};
		}

		/// <summary>
		/// Converts one engine's update record. The source EngineType is handed unconverted to
		/// ToUpdateStatus, because that method switches on the V2016 enum. ToEngineType throws for
		/// engine kinds it does not list, and that exception stops the whole auto-update
		/// conversion.
		/// </summary>
		public static WebMon.Upgrade.SettingsContainerV2016SR1.AutoUpdateEngineData ToAutoupdateEngineData(AutoUpdateEngineData source)
		{
			if (source == null)
			{
				return null;
			}

			return new WebMon.Upgrade.SettingsContainerV2016SR1.AutoUpdateEngineData
			{
				EngineType = ToEngineType(source.EngineType),
				EngineSettings = ToEngineSettings(source.EngineSettings),
				UpdateStatus = ToUpdateStatus(source.EngineType, source.UpdateStatus)
			};
		}

		/// <summary>
		/// Copies the engine's schedule values. DayOfTheWeek is converted by a numeric cast rather
		/// than by name.
		/// </summary>
		public static WebMon.Upgrade.SettingsContainerV2016SR1.EngineSettings ToEngineSettings(EngineSettings source)
		{
			if (source == null)
			{
				return null;
			}

			return new WebMon.Upgrade.SettingsContainerV2016SR1.EngineSettings
			{
				Enabled = source.Enabled,
				CheckInterval = source.CheckInterval,
				RunAt = source.RunAt,
				WeeksInterval = source.WeeksInterval,
				DayOfTheWeek = (WebMon.Upgrade.SettingsContainerV2016SR1.DaysOfTheWeek)source.DayOfTheWeek
			};
		}

		/// <summary>
		/// Builds the SR1 update status for an engine. The result starts with StatusMessage
		/// DownloadNotStarted for every engine. Only some engine types also carry over their
		/// last-updated time and version. A null source yields null.
		/// </summary>
		public static WebMon.Upgrade.SettingsContainerV2016SR1.UpdateStatus ToUpdateStatus(EngineType engineType, UpdateStatus source)
		{
			WebMon.Upgrade.SettingsContainerV2016SR1.UpdateStatus target = null;

			if (source == null)
			{
				return target;
			}

			target = new WebMon.Upgrade.SettingsContainerV2016SR1.UpdateStatus
			{
				StatusMessage = WebMon.Upgrade.SettingsContainerV2016SR1.StatusMessage.DownloadNotStarted
			};

			// Only ThreatTrack, Categorization, AntiPhishing and VIPRE keep their history. For
			// example, a VIPRE status with LastUpdated T and LastServerEngineVersion V becomes
			// LastUpdated T and LastLocalEngineVersion V. A BitDefender, Kaspersky or PatchFiles
			// status keeps only DownloadNotStarted.
			switch (engineType)
			{
				case EngineType.ThreatTrack:
				case EngineType.Categorization:
				case EngineType.AntiPhishing:
				case EngineType.VIPRE:
					target.LastUpdated = source.LastUpdated;
					// The source's server-side version is stored as the target's local version. No
					// SR1 field is filled from a local version in the source.
					target.LastLocalEngineVersion = source.LastServerEngineVersion;
					break;
			}

			return target;
		}

		/// <summary>
		/// Converts a report's sort settings. Both the column and the direction go through throwing
		/// name-based mappers.
		/// </summary>
		public static WebMon.Upgrade.SettingsContainerV2016SR1.SortInfo ToSortInfo(SortInfo source)
		{
			if (source == null)
			{
				return null;
			}

			return new WebMon.Upgrade.SettingsContainerV2016SR1.SortInfo
			{
				SortColumn = ToSortColumns(source.SortColumn),
				SortDirection = ToSortOrder(source.SortDirection),
			};
		}

		/// <summary>
		/// Copies the database connection settings, including user name and password, as stored.
		/// The authentication type and database type are mapped by name and throw on unlisted
		/// values.
		/// </summary>
		public static WebMon.Upgrade.SettingsContainerV2016SR1.DatabaseSettings ConvertDatabaseSettings(DatabaseSettings source)
		{
			if (source == null)
			{
				return null;
			}

			return new WebMon.Upgrade.SettingsContainerV2016SR1.DatabaseSettings
			{
				SQLServerAddress = source.SQLServerAddress,
				DatabaseName = source.DatabaseName,
				EmbededDatabasePath = source.EmbededDatabasePath,
				AuthentificationType = ToAuthenticationType(source.AuthentificationType),
				DatabaseType = ToDatabaseType(source.DatabaseType),
				UserName = source.UserName,
				Password = source.Password,
				Version = source.Version
			};
		}

		/// <summary>
		/// Copies SMTP notification settings. RecipientsEmails is copied into a new list when
		/// present and left null when absent. The service name goes through ToSmtpServerName, which
		/// only accepts the four listed providers.
		/// </summary>
		public static WebMon.Upgrade.SettingsContainerV2016SR1.NotificationsSettingsData ConvertNotificationsSettings(NotificationsSettingsData source)
		{
			if (source == null)
			{
				return null;
			}

			return new WebMon.Upgrade.SettingsContainerV2016SR1.NotificationsSettingsData
			{
				ServerName = source.ServerName,
				SmtpServiceName = ToSmtpServerName(source.SmtpServiceName),
				Port = source.Port,
				EnableSsl = source.EnableSsl,
				RequiresAuthentication = source.RequiresAuthentication,
				RecipientsEmails = source.RecipientsEmails != null ? new List<string>(source.RecipientsEmails) : null,
				FromEmailAddress = source.FromEmailAddress,
				Username = source.Username,
				Password = source.Password,
				Version = source.Version
			};
		}

		/// <summary>
		/// Copies the five carried-over miscellaneous values. The remaining SR1 fields are set to
		/// fixed values regardless of the source.
		/// </summary>
		public static WebMon.Upgrade.SettingsContainerV2016SR1.Miscellaneous ConvertMiscellaneousSettings(Miscellaneous source)
		{
			if (source == null)
			{
				return null;
			}

			// ApprovalNotificationsEnabled is set to the string "true".
			// ShowLicenseOverviewStatisticsAsDefault is false, ShowDownloadStatusForBrowsersOnly
			// is true, and Version is written as 2 instead of being copied from the source.
			return new WebMon.Upgrade.SettingsContainerV2016SR1.Miscellaneous
			{
				DalUpdateStatus = source.DalUpdateStatus,
				IISExpressProcessInformation = source.IISExpressProcessInformation,
				GeneralDownloadCacheHours = source.GeneralDownloadCacheHours,
				UserWindowLanguage = source.UserWindowLanguage,
				RemoteFilteringFileVersion = source.RemoteFilteringFileVersion,
				ApprovalNotificationsEnabled = "true",
				ShowLicenseOverviewStatisticsAsDefault = false,
				ShowDownloadStatusForBrowsersOnly = true,
				Version = 2
			};
		}

		/// <summary>
		/// Copies the activity-logging retention periods, anonymization status and both stored
		/// passwords unchanged.
		/// </summary>
		public static WebMon.Upgrade.SettingsContainerV2016SR1.ActivityLogging ConvertActivityLoggingSettings(ActivityLogging source)
		{
			if (source == null)
			{
				return null;
			}

			return new WebMon.Upgrade.SettingsContainerV2016SR1.ActivityLogging
			{
				AnonymizationStatus = source.AnonymizationStatus,
				ActivityDataRetentionDays = source.ActivityDataRetentionDays,
				EventLogDataRetentionDays = source.EventLogDataRetentionDays,
				PasswordOne = source.PasswordOne,
				PasswordTwo = source.PasswordTwo,
				Version = source.Version
			};
		}

		/// <summary>
		/// Carries over only the license key. No other licensing member is set on the target.
		/// </summary>
		public static WebMon.Upgrade.SettingsContainerV2016SR1.Licensing ConvertLicensing(Licensing source)
		{
			if (source == null)
			{
				return null;
			}

			return new WebMon.Upgrade.SettingsContainerV2016SR1.Licensing
			{
				LicenseKey = source.LicenseKey
			};
		}

		/// <summary>
		/// Converts one filtering rule with all its parts: actions, source and destination filters,
		/// file type filters, antivirus settings, schedules and threshold. Each list keeps null as
		/// null and is otherwise mapped element by element. Elements whose subtype a helper does
		/// not recognise become null entries.
		/// </summary>
		public static WebMon.Upgrade.SettingsContainerV2016SR1.Rule ConvertRule(Rule source)
		{
			if (source == null)
			{
				return null;
			}

			// Logs the rule name before conversion starts, so if a later enum mapper throws, the
			// log shows which rule was being converted. This line reads RuleInfo before the
			// null-tolerant ToRuleInfo call further down.
			Logger.Write("ConvertRule: {0}", source.RuleInfo.Name);

			// AccessApprovalEnabled is derived from the rule's behaviour rather than copied. A
			// rule with Behavior AlwaysAllow gets true. Regular, AlwaysBlock, TemporaryAllow and
			// Default all give false.
			var target = new WebMon.Upgrade.SettingsContainerV2016SR1.Rule
			{
				Action = ToFinalAction(source.Action),
				Actions = source.Actions != null ? source.Actions.Select(action =>
				{
					return ToExecutableAction(action);
				}).ToList() : null,
				RuleInfo = ToRuleInfo(source.RuleInfo),
				Source = source.Source != null ? source.Source.Select(s =>
				{
					return ToSourceFilter(s);
				}).ToList() : null,
				Destination = source.Destination != null ? source.Destination.Select(d =>
				{
					return ToDestinationFilter(d);
				}).ToList() : null,
				FileTypes = source.FileTypes != null ? source.FileTypes.Select(filter =>
				{
					return ToFileTypeFilter(filter);
				}).ToList() : null,
				AVFilters = ToAvScanning(source.AVFilters),
				Schedules = source.Schedules != null ? source.Schedules.Select(schedule =>
				{
					return ToSchedulerFilter(schedule);
				}).ToList() : null,
				AccessApprovalEnabled = source.RuleInfo.Behavior == WebMon.Upgrade.SettingsContainerV2016.RuleBehavior.AlwaysAllow ? true : false,
				Threshold = ToThreshold(source.Threshold),
				Version = source.Version
			};

			return target;
		}

		/// <summary>
		/// Converts a remote rule. It is a smaller shape than a normal rule: it has no actions,
		/// file types, antivirus settings or threshold. Its source entries are Windows identities
		/// converted with ToWindowsIdentityFilter rather than the subclass dispatch in
		/// ToSourceFilter.
		/// </summary>
		public static WebMon.Upgrade.SettingsContainerV2016SR1.RemoteRule ConvertRemoteRule(RemoteRule source)
		{
			if (source == null)
			{
				return null;
			}

			var target = new WebMon.Upgrade.SettingsContainerV2016SR1.RemoteRule
			{
				Action = ToFinalAction(source.Action),
				RuleInfo = ToRuleInfo(source.RuleInfo),
				Source = source.Source != null ? source.Source.Select(s =>
				{
					return ToWindowsIdentityFilter(s);
				}).ToList() : null,
				Destination = source.Destination != null ? source.Destination.Select(d =>
				{
					return ToDestinationFilter(d);
				}).ToList() : null,
				Schedules = source.Schedules != null ? source.Schedules.Select(schedule =>
				{
					return ToSchedulerFilter(schedule);
				}).ToList() : null,
				Version = source.Version
			};

			return target;
		}

		/// <summary>
		/// Converts the general proxy settings. The transparent-proxy members of the same source
		/// object are handled separately by ConvertTransparentProxySettingsData. The network
		/// configuration and WPAD type go through mappers that throw on unlisted values.
		/// </summary>
		public static WebMon.Upgrade.SettingsContainerV2016SR1.ProxySettingsData ConvertProxySettingsData(ProxySettingsData source)
		{
			if (source == null)
			{
				return null;
			}

			// Both authentication-exception lists always come out non-null: null becomes empty,
			// and a present list is copied. NetMask is not read from the source; every converted
			// proxy gets the fixed mask 255.255.255.0.
			return new WebMon.Upgrade.SettingsContainerV2016SR1.ProxySettingsData
			{
				AuthenticationCacheInactiveUsersRemovalSec = source.AuthenticationCacheInactiveUsersRemovalSec,
				AuthenticationEnabled = source.AuthenticationEnabled,
				AuthenticationType = ToProxyAuthenticationType(source.AuthenticationType),
				ChainedProxyData = ToChainedProxyData(source.ChainedProxyData),
				HostsThatWillNotBeAuthenticated = source.HostsThatWillNotBeAuthenticated != null ? new List<string>(source.HostsThatWillNotBeAuthenticated) : new List<string>(),
				Interface = source.Interface,
				IPsThatWillNotBeAuthenticated = source.IPsThatWillNotBeAuthenticated != null ? new List<string>(source.IPsThatWillNotBeAuthenticated) : new List<string>(),
				ListenToAllInterfaces = source.ListenToAllInterfaces,
				NetMask = "255.255.255.0",
				NetworkConfiguration = ConvertNetworkConfiguration(source.NetworkConfiguration),
				Port = source.Port,
				UseWPADService = source.UseWPADService,
				WPADType = ToWPADListeningType(source.WPADType),
			};
		}

		/// <summary>
		/// Maps the proxy's network mode by name. Only SimpleProxy and GatewayMode are accepted.
		/// </summary>
		private static WebMon.Upgrade.SettingsContainerV2016SR1.ProxyConfig.NetworkConfiguration ConvertNetworkConfiguration(NetworkConfiguration networkConfiguration)
		{
			switch (networkConfiguration)
			{
				case NetworkConfiguration.SimpleProxy:
					return WebMon.Upgrade.SettingsContainerV2016SR1.ProxyConfig.NetworkConfiguration.SimpleProxy;
				case NetworkConfiguration.GatewayMode:
					return WebMon.Upgrade.SettingsContainerV2016SR1.ProxyConfig.NetworkConfiguration.GatewayMode;
				// Any other value throws, and the exception propagates out of
				// ConvertProxySettingsData, so no proxy settings object is produced.
				default:
					throw new ArgumentOutOfRangeException(string.Format("unknown network configuration type: {0}", networkConfiguration));
			}
		}

		/// <summary>
		/// Builds the SR1 transparent-proxy settings from the transparent members of the same V2016
		/// ProxySettingsData that ConvertProxySettingsData uses. One source object therefore feeds
		/// two separate targets.
		/// </summary>
		public static WebMon.Upgrade.SettingsContainerV2016SR1.TransparentProxySettingsData ConvertTransparentProxySettingsData(ProxySettingsData source)
		{
			if (source == null)
			{
				return null;
			}

			// AuthenticationEnabled is derived from the transparent authentication type rather
			// than stored. Basic or Integrated gives true, and None gives false. The excepted IP
			// lists are assigned directly, not rebuilt.
			return new WebMon.Upgrade.SettingsContainerV2016SR1.TransparentProxySettingsData
			{
				AuthenticationEnabled = source.TransparentAuthenticationType != WebMon.Upgrade.SettingsContainerV2016.ProxyAuthenticationType.None,
				AuthenticationExceptedIPs = source.TransparentAuthenticationExceptedIPs,
				AuthenticationType = ToProxyAuthenticationType(source.TransparentAuthenticationType),
				Enabled = source.IsTransparentProxyActive,
				InheritGeneralProxyAuthSettings = source.InheritGeneralProxyAuthSettings,
				TransparentProxyExceptedClientIPs = source.TransparentProxyExceptedClientIPs,
				TransparentProxyPort = source.TransparentProxyPort
			};
		}

		/// <summary>
		/// Copies the proxy cache settings. The whitelist is copied into a new list when present
		/// and stays null when absent.
		/// </summary>
		public static WebMon.Upgrade.SettingsContainerV2016SR1.ProxyCacheSettingsData ConvertProxyCacheSettings(ProxyCacheSettingsData source)
		{
			if (source == null)
			{
				return null;
			}

			return new WebMon.Upgrade.SettingsContainerV2016SR1.ProxyCacheSettingsData
			{
				CacheWhiteList = source.CacheWhiteList != null ? new List<string>(source.CacheWhiteList) : null,
				Enabled = source.Enabled,
				Path = source.Path,
				MaxSizeKb = source.MaxSizeKb
			};
		}

		/// <summary>
		/// Copies the HTTPS inspection settings. Each exception list is copied into a new list or
		/// left null, and the CA certificate goes through ToCACertificateInformation.
		/// SslProtocolForRemoteServers is copied unchanged.
		/// </summary>
		public static WebMon.Upgrade.SettingsContainerV2016SR1.ProxyHttpsSettingsData ConvertProxyHttpsSettings(ProxyHttpsSettingsData source)
		{
			if (source == null)
			{
				return null;
			}

			return new WebMon.Upgrade.SettingsContainerV2016SR1.ProxyHttpsSettingsData
			{
				InspectionEnabled = source.InspectionEnabled,
				CACertificate = ToCACertificateInformation(source.CACertificate),
				DisplayWarning = source.DisplayWarning,
				IPsExcepted = source.IPsExcepted != null ? new List<string>(source.IPsExcepted) : null,
				UsersExcepted = source.UsersExcepted != null ? new List<string>(source.UsersExcepted) : null,
				DomainsExcepted = source.DomainsExcepted != null ? new List<string>(source.DomainsExcepted) : null,
				BlockExpiredCertificates = source.BlockExpiredCertificates,
				BlockNotYetValidCertificates = source.BlockNotYetValidCertificates,
				CheckForCertificateRevocation = source.CheckForCertificateRevocation,
				ExpiredCertExtendedValidityDays = source.ExpiredCertExtendedValidityDays,
				SslProtocolForRemoteServers =  source.SslProtocolForRemoteServers
			};
		}

		/// <summary>
		/// Carries over only the SetProxyHTTPHeaders flag.
		/// </summary>
		public static WebMon.Upgrade.SettingsContainerV2016SR1.ProxyHiddenSettingsData ConvertProxyHiddenSettings(ProxyHiddenSettingsData source)
		{
			if (source == null)
			{
				return null;
			}

			return new WebMon.Upgrade.SettingsContainerV2016SR1.ProxyHiddenSettingsData
			{
				SetProxyHTTPHeaders = source.SetProxyHTTPHeaders
			};
		}

		/// <summary>
		/// Builds the search-term settings. All three nested settings objects are always created,
		/// even when the source lacks the matching section.
		/// </summary>
		public static WebMon.Upgrade.SettingsContainerV2016SR1.SearchTermsSettingsData ConvertSearchTermsSettings(SearchTermsSettingsData source)
		{
			if (source == null)
			{
				return null;
			}

			// DisableEncryptedGoogleSearch is fixed to false. A missing safe-search or monitoring
			// section gives false for its enabled flag. ExcludedUsers is null when either the
			// monitoring section or its list is missing; otherwise each user goes through
			// ToUserEntity.
			return new WebMon.Upgrade.SettingsContainerV2016SR1.SearchTermsSettingsData
			{
				GoogleSearchSettings = new WebMon.Upgrade.SettingsContainerV2016SR1.GoogleEncryptedSearchSettings
				{
					DisableEncryptedGoogleSearch = false,
				},
				SafeSearchSettings = new WebMon.Upgrade.SettingsContainerV2016SR1.SafeSearchSettingsData
				{
					IsSafeSearchEnabled = source.SafeSearchSettings != null ? source.SafeSearchSettings.IsSafeSearchEnabled : false
				},
				SearchTermsMonitoringSettings = new WebMon.Upgrade.SettingsContainerV2016SR1.SearchTermsMonitoringSettings
				{
					Enabled = source.SearchTermsMonitoringSettings != null ? source.SearchTermsMonitoringSettings.Enabled : false,
					ExcludedUsers = source.SearchTermsMonitoringSettings != null && source.SearchTermsMonitoringSettings.ExcludedUsers != null
					                ? source.SearchTermsMonitoringSettings.ExcludedUsers.Select(user => { return ToUserEntity(user); }).ToList() : null
				},
				Version = source.Version
			};
		}

		/// <summary>
		/// Copies the top-level engine switches. The Kaspersky and WebGrade settings objects are
		/// always built on the target. If the source lacks a section, every flag in it defaults to
		/// false, which leaves that engine disabled after the upgrade.
		/// </summary>
		public static WebMon.Upgrade.SettingsContainerV2016SR1.SecurityEnginesSettings ConvertSecurityEnginesSettings(SecurityEnginesSettings source)
		{
			if (source == null)
			{
				return null;
			}

			return new WebMon.Upgrade.SettingsContainerV2016SR1.SecurityEnginesSettings
			{
				IsBitDefenderEnabled = source.IsBitDefenderEnabled,
				IsVipreEnabled = source.IsVipreEnabled,
				IsAntiPhishingEnabled = source.IsAntiPhishingEnabled,
				IsThreatTrackEnabled = source.IsThreatTrackEnabled,
				KasperskySettings = new WebMon.Upgrade.SettingsContainerV2016SR1.KasperskySettings
				{
					IsKasperskyEnabled = source.KasperskySettings != null ? source.KasperskySettings.IsKasperskyEnabled : false,
					BlockSuspicious = source.KasperskySettings != null ? source.KasperskySettings.BlockSuspicious : false,
					BlockCorrupted = source.KasperskySettings != null ? source.KasperskySettings.BlockCorrupted : false,
					BlockPasswordProtected = source.KasperskySettings != null ? source.KasperskySettings.BlockPasswordProtected : false
				},
				WebGradeSettings = new WebMon.Upgrade.SettingsContainerV2016SR1.WebGradeSettings
				{
					IsWebGradeEnabled = source.WebGradeSettings != null ? source.WebGradeSettings.IsWebGradeEnabled : false,
					IsOnlineLookupEnabled = source.WebGradeSettings != null ? source.WebGradeSettings.IsOnlineLookupEnabled : false
				},
		       
				Version = source.Version
			};
		}

		/// <summary>
		/// Copies the agent listener's network, buffer and log limits, and its encryption key,
		/// unchanged.
		/// </summary>
		public static WebMon.Upgrade.SettingsContainerV2016SR1.AgentListenerSettings ConvertAgentListenerSettings(AgentListenerSettings source)
		{
			if (source == null)
			{
				return null;
			}

			return new WebMon.Upgrade.SettingsContainerV2016SR1.AgentListenerSettings
			{
				AgentLogsFolder = source.AgentLogsFolder,
				BufferSize = source.BufferSize,
				HttpListenerPort = source.HttpListenerPort,
				IPAddress = source.IPAddress,
				MaxAgentLogsStored = source.MaxAgentLogsStored,
				MaxClientConnections = source.MaxClientConnections,
				MaxMessageLength = source.MaxMessageLength,
				Port = source.Port,
				EncryptionKey = source.EncryptionKey,
				Version = source.Version
			};
		}

		/// <summary>
		/// Converts the stored agent list. A null list stays null, and each agent is copied through
		/// ToAgentInfo.
		/// </summary>
		public static WebMon.Upgrade.SettingsContainerV2016SR1.AgentsInfoData ConvertAgentsInfoData(WebMon.Upgrade.SettingsContainerV2016.AgentsInfoData source)
		{
			if (source == null)
			{
				return null;
			}

			return new WebMon.Upgrade.SettingsContainerV2016SR1.AgentsInfoData
			{
				AgentsInfo = source.AgentsInfo != null ? source.AgentsInfo.Select(agent =>
				{
					return ToAgentInfo(agent);
				}).ToList() : null,
				Version = source.Version,
			};
		}

		/// <summary>
		/// Copies the UI notice flags. Unlike the other converters, this one has no null check on
		/// source. ShowManagePoliciesTutorial is always set to true, and every other flag keeps its
		/// source value.
		/// </summary>
		public static WebMon.Upgrade.SettingsContainerV2016SR1.InfoModalFlags ConvertInfoModalFlags(InfoModalFlags source)
		{
			return new WebMon.Upgrade.SettingsContainerV2016SR1.InfoModalFlags
			{
				ShowCreatePolicyTutorial = source.ShowCreatePolicyTutorial,
				ShowEditPolicyTutorial = source.ShowEditPolicyTutorial,
				ShowManagePoliciesTutorial = true,
				ShowWarningForBlacklist = source.ShowWarningForBlacklist,
				ShowWarningForDefaultPolicy = source.ShowWarningForDefaultPolicy,
				ShowWarningForProxyAuthOff = source.ShowWarningForProxyAuthOff,
				ShowWarningForWhitelist = source.ShowWarningForWhitelist,
				HideDisabledPolicies = source.HideDisabledPolicies,
				Version = source.Version
			};
		}

		#region Conversion Helpers

		/// <summary>
		/// Converts a rule action by checking its runtime subtype: log, query update, alert or
		/// license exception. The first matching check builds the SR1 counterpart.
		/// </summary>
		public static WebMon.Upgrade.SettingsContainerV2016SR1.ExecutableAction ToExecutableAction(WebMon.Upgrade.SettingsContainerV2016.ExecutableAction source)
		{
			if (source == null)
			{
				return null;
			}

			// A log action carries only its LogFullUrl flag.
			if (source is LogAction)
			{
				return new WebMon.Upgrade.SettingsContainerV2016SR1.LogAction
				{
					LogFullUrl = (source as LogAction).LogFullUrl
				};
			}

			// A query-update action copies its parameter name and value.
			if (source is QueryUpdateAction)
			{
				var qua = (source as QueryUpdateAction);

				return new WebMon.Upgrade.SettingsContainerV2016SR1.QueryUpdateAction
				{
					ParameterName = qua.ParameterName,
					ParameterValue = qua.ParameterValue
				};
			}

			// An alert action copies its threshold, messages and notification flag. The
			// administrator e-mail list is copied or stays null, and the time interval is mapped
			// by name, throwing on unlisted values.
			if(source is AlertAction)
			{
                var aa = (source as AlertAction);

                return new WebMon.Upgrade.SettingsContainerV2016SR1.AlertAction
                {
                    HitsThreshold = aa.HitsThreshold,
                    SendNotificationCenterAlert = aa.SendNotificationCenterAlert,
                    AdministratorMessage = aa.AdministratorMessage,
                    AdministratorsEmails = aa.AdministratorsEmails != null ? new List<string>(aa.AdministratorsEmails) : null,
                    BreacherMessage = aa.BreacherMessage,
                    TimeInterval = ToHitsTimeInterval(aa.TimeInterval)
                };
            }

			// A license-exception action has no data to copy, so a new empty instance is returned.
			if(source is WebMon.Upgrade.SettingsContainerV2016.LicenseExceptionAction)
			{
				return new WebMon.Upgrade.SettingsContainerV2016SR1.LicenseExceptionAction();
			}
			
			// Any other action subtype gives null, which ConvertRule keeps as a null entry in its
			// Actions list.
			return null;
		}

		/// <summary>
		/// Copies rule metadata, including priority and last-modified time. Behavior goes through
		/// ToRuleBehaviour, which throws on unlisted values.
		/// </summary>
		public static WebMon.Upgrade.SettingsContainerV2016SR1.RuleInfo ToRuleInfo(RuleInfo source)
		{
			if (source == null)
			{
				return null;
			}

			return new WebMon.Upgrade.SettingsContainerV2016SR1.RuleInfo
			{
				Behavior = ToRuleBehaviour(source.Behavior),
				Id = source.Id,
				Name = source.Name,
				Description = source.Description,
				IsEnabled = source.IsEnabled,
				LastModified = source.LastModified,
				Priority = source.Priority
			};
		}

		/// <summary>
		/// Converts a rule's source condition by runtime subtype: user, IP address, group or
		/// scheduler expiry. An unlisted subtype yields null.
		/// </summary>
		public static WebMon.Upgrade.SettingsContainerV2016SR1.SourceFilter ToSourceFilter(SourceFilter source)
		{
			if (source == null)
			{
				return null;
			}

			if (source is UserFilter)
			{
				var sf = (source as UserFilter);

				return new WebMon.Upgrade.SettingsContainerV2016SR1.UserFilter
				{
					Sid = sf.Sid,
					Name = sf.Name,
					IsExcluded = sf.IsExcluded
				};
			}

			// IP address filters always come out with IsExcluded false. The source is not read for
			// that flag, unlike the user and group branches, which copy it.
			if (source is IPAddressFilter)
			{
				var ipsf = (source as IPAddressFilter);

				return new WebMon.Upgrade.SettingsContainerV2016SR1.IPAddressFilter
				{
					AddressOrRange = ipsf.AddressOrRange,
					IsExcluded = false
				};
			}

			if (source is GroupFilter)
			{
				var gf = (source as GroupFilter);

				return new WebMon.Upgrade.SettingsContainerV2016SR1.GroupFilter
				{
					Sid = gf.Sid,
					Name = gf.Name,
					IsExcluded = gf.IsExcluded
				};
			}

			// A scheduler-expiry entry keeps only its expiry time.
			if (source is SchedulerExpiryFilter)
			{
				var sef = (source as SchedulerExpiryFilter);

				return new WebMon.Upgrade.SettingsContainerV2016SR1.SchedulerExpiryFilter
				{
					ExpireDateTime = sef.ExpireDateTime
				};
			}

			return null;
		}

		/// <summary>
		/// Converts a rule's destination condition by runtime subtype. Eight subtypes are listed,
		/// each rebuilt with its own fields. Any other subtype becomes null in the destination
		/// list.
		/// </summary>
		public static WebMon.Upgrade.SettingsContainerV2016SR1.DestinationFilter ToDestinationFilter(DestinationFilter source)
		{
			if (source == null)
			{
				return null;
			}

			if (source is UrlDestinationFilter)
			{
				var udf = (source as UrlDestinationFilter);

				return new WebMon.Upgrade.SettingsContainerV2016SR1.UrlDestinationFilter
				{
					Name = udf.Name,
					IsExcluded = udf.IsExcluded
				};
			}

			// A single web category filter converts its category through ToCategory, which also
			// converts the category's type.
			if (source is WebCategoryFilter)
			{
				var wcf = (source as WebCategoryFilter);

				return new WebMon.Upgrade.SettingsContainerV2016SR1.WebCategoryFilter
				{
					Category = ToCategory(wcf.Category)
				};
			}

			// A multi-category filter maps each category in order. A null category list stays
			// null.
			if (source is MultipleWebCategoriesFilter)
			{
				var mwcf = (source as MultipleWebCategoriesFilter);

				return new WebMon.Upgrade.SettingsContainerV2016SR1.MultipleWebCategoriesFilter
				{
					Categories = mwcf.Categories != null ? mwcf.Categories.Select(categ =>
					{
						return ToCategory(categ);

					}).ToList() : null
				};
			}

			// A reputation filter copies its Start and End bounds as given.
			if (source is ReputationIndexFilter)
			{
				var rif = (source as ReputationIndexFilter);
				return new WebMon.Upgrade.SettingsContainerV2016SR1.ReputationIndexFilter
				{
					Start = rif.Start,
					End = rif.End
				};
			}

			// An application filter rebuilds the application through ToApplication, so the target
			// gets that method's fixed index, reference and flags.
			if (source is ApplicationFilter)
			{
				var app = (source as ApplicationFilter);

				return new WebMon.Upgrade.SettingsContainerV2016SR1.ApplicationFilter
				{
					ApplicationData = ToApplication(app.ApplicationData),
					IsExcluded = app.IsExcluded
				};
			}

			if (source is ApplicationCategoryFilter)
			{
				var appCategory = (source as ApplicationCategoryFilter);

				return new WebMon.Upgrade.SettingsContainerV2016SR1.ApplicationCategoryFilter
				{
					Name = appCategory.Name
				};
			}

			if (source is MaliciousWebsitesFilter)
			{
				var maliciousWebsitesFilter = (source as MaliciousWebsitesFilter);

				return new WebMon.Upgrade.SettingsContainerV2016SR1.MaliciousWebsitesFilter
				{
					IsEnabled = maliciousWebsitesFilter.IsEnabled
				};
			}

			// A decomposed URL filter converts its four part lists separately. Each may be null on
			// its own.
			if (source is DecomposedUrlFilter)
			{
				var decomposedUrlFilter = (source as DecomposedUrlFilter);

				return new WebMon.Upgrade.SettingsContainerV2016SR1.DecomposedUrlFilter
				{
					Domains = ToDomainsList(decomposedUrlFilter.Domains),
					Paths = ToPathsList(decomposedUrlFilter.Paths),
					Queries = ToQueriesList(decomposedUrlFilter.Queries),
					Schemes = ToSchemesList(decomposedUrlFilter.Schemes)
				};
			}

			return null;
		}

		/// <summary>
		/// Copies a web category's ID, BcValue and name, and converts its type object.
		/// </summary>
		public static WebMon.Upgrade.SettingsContainerV2016SR1.Category ToCategory(Category source)
		{
			if (source == null)
			{
				return null;
			}

			return new WebMon.Upgrade.SettingsContainerV2016SR1.Category
			{
				ID = source.ID,
			    BcValue = source.BcValue,
				Name = source.Name,
				Type = ToCategoryType(source.Type)
			};
		}

		/// <summary>
		/// Copies a category type's ID and name. A null type stays null.
		/// </summary>
		internal static WebMon.Upgrade.SettingsContainerV2016SR1.CategoryType ToCategoryType(WebMon.Upgrade.SettingsContainerV2016.CategoryType source)
		{
			if (source == null)
			{
				return null;
			}

			return new WebMon.Upgrade.SettingsContainerV2016SR1.CategoryType
			{
				ID = source.ID,
				Name = source.Name
			};
		}

		/// <summary>
		/// Copies an application's descriptive fields and scores.
		/// </summary>
		public static WebMon.Upgrade.SettingsContainerV2016SR1.Application ToApplication(Application source)
		{
			if (source == null)
			{
				return null;
			}

			// Index, Reference and SoftwareFlags are not read from the source. Every converted
			// application gets 0, an empty string and 0 for them.
			return new WebMon.Upgrade.SettingsContainerV2016SR1.Application
			{
				GUIDString = source.GUIDString,
				Index = 0,
				Name = source.Name,
				Category = source.Category,
				Description = source.Description,
				PluginName = source.PluginName,
				ProductivityIndex = source.ProductivityIndex,
				Risk = source.Risk,
				Reference = "",
				SoftwareFlags = 0
			};
		}
		 
		/// <summary>
		/// Rebuilds the domain list by adding each source string in order. The same pattern is
		/// repeated for paths, queries and schemes below.
		/// </summary>
		public static WebMon.Upgrade.SettingsContainerV2016SR1.DomainsList ToDomainsList(DomainsList source)
		{
			if (source == null)
			{
				return null;
			}
			var target = new WebMon.Upgrade.SettingsContainerV2016SR1.DomainsList();
			foreach (string str in source)
			{
				target.Add(str);
			}
			return target;
		}

		public static WebMon.Upgrade.SettingsContainerV2016SR1.PathsList ToPathsList(PathsList source)
		{
			if (source == null)
			{
				return null;
			}
			var target = new WebMon.Upgrade.SettingsContainerV2016SR1.PathsList();
			foreach (string str in source)
			{
				target.Add(str);
			}
			return target;
		}

		public static WebMon.Upgrade.SettingsContainerV2016SR1.QueriesList ToQueriesList(QueriesList source)
		{
			if (source == null)
			{
				return null;
			}
			var target = new WebMon.Upgrade.SettingsContainerV2016SR1.QueriesList();
			foreach (string str in source)
			{
				target.Add(str);
			}
			return target;
		}

		public static WebMon.Upgrade.SettingsContainerV2016SR1.SchemesList ToSchemesList(SchemesList source)
		{
			if (source == null)
			{
				return null;
			}
			var target = new WebMon.Upgrade.SettingsContainerV2016SR1.SchemesList();
			foreach (string str in source)
			{
				target.Add(str);
			}
			return target;
		}

		/// <summary>
		/// Converts a file type condition by runtime subtype. Both branches convert the shared
		/// Direction through ToInetDirection, then copy their own id.
		/// </summary>
		public static WebMon.Upgrade.SettingsContainerV2016SR1.FileTypeFilter ToFileTypeFilter(FileTypeFilter source)
		{
			if(source == null)
			{
				return null;
			}

			// A single-file-type filter keeps its FileTypeId.
			if(source is SingleFileTypeFilter)
			{
                var sftf = new WebMon.Upgrade.SettingsContainerV2016SR1.SingleFileTypeFilter();
				sftf.Direction = ToInetDirection(source.Direction);
                sftf.FileTypeId = (source as SingleFileTypeFilter).FileTypeId;

			    return sftf;
			}

		    // A file-type-category filter keeps its FileTypeCategoryId.
		    if (source is FileTypeCategoryFilter)
		    {
                var ftcf = new WebMon.Upgrade.SettingsContainerV2016SR1.FileTypeCategoryFilter();
                ftcf.Direction = ToInetDirection(source.Direction);
                ftcf.FileTypeCategoryId = (source as FileTypeCategoryFilter).FileTypeCategoryId;

                return ftcf;
            }

			// Any other subtype gives null, which ConvertRule keeps as a null entry in FileTypes.
			return null;
		}

		/// <summary>
		/// Copies the rule's antivirus switches one to one.
		/// </summary>
		public static WebMon.Upgrade.SettingsContainerV2016SR1.AVScanning ToAvScanning(AVScanning source)
		{
			if (source == null)
			{
				return null;
			}

			return new WebMon.Upgrade.SettingsContainerV2016SR1.AVScanning
			{
				IsAVScanningEnabled = source.IsAVScanningEnabled,
				ShouldUseDownloadWindow = source.ShouldUseDownloadWindow,
				ShouldUseBitdefender = source.ShouldUseBitdefender,
				ShouldUseKaspersky = source.ShouldUseKaspersky,
				ShouldUseVIPRE = source.ShouldUseVIPRE
			};
		}

		/// <summary>
		/// Converts a weekly time window. The day list is copied into a new List of DayOfWeek or
		/// stays null, and the time range goes through ToTimeInterval.
		/// </summary>
		public static WebMon.Upgrade.SettingsContainerV2016SR1.SchedulerFilter ToSchedulerFilter(SchedulerFilter source)
		{
			if (source == null)
			{
				return null;
			}

			return new WebMon.Upgrade.SettingsContainerV2016SR1.SchedulerFilter
			{
				TimeRange = ToTimeInterval(source.TimeRange),
				Days = source.Days != null ? new List<DayOfWeek>(source.Days) : null,
			};
		}

		/// <summary>
		/// Copies the start and end of a time window unchanged.
		/// </summary>
		internal static WebMon.Upgrade.SettingsContainerV2016SR1.TimeInterval ToTimeInterval(TimeInterval source)
		{
			if (source == null)
			{
				return null;
			}

			return new WebMon.Upgrade.SettingsContainerV2016SR1.TimeInterval
			{
				Start = source.Start,
				End = source.End
			};
		}

		/// <summary>
		/// Converts a rule's quota threshold by runtime subtype. Bandwidth thresholds keep
		/// direction and data units. Surf-time thresholds have no direction and use time units. Any
		/// other subtype gives null.
		/// </summary>
		public static WebMon.Upgrade.SettingsContainerV2016SR1.Threshold ToThreshold(WebMon.Upgrade.SettingsContainerV2016.Threshold source)
		{
			if (source == null)
			{
				return null;
			}

			// For a bandwidth threshold, the direction, interval and units are each mapped by
			// name. ThresholdValue is copied as a number, so its meaning still depends on the
			// converted Units.
			if (source is BandwidthThreshold)
			{
				var bt = (source as BandwidthThreshold);

				return new WebMon.Upgrade.SettingsContainerV2016SR1.BandwidthThreshold
				{
					Direction = ToInetDirection(bt.Direction),
					Interval = ToTimeIntervalType(bt.Interval),
					ThresholdValue = bt.ThresholdValue,
					Units = ToBandwidthDataUnits(bt.Units)
				};
			}

			// For a surf-time threshold, the value is likewise read together with Units, which
			// here is Minutes or Hours.
			if (source is SurfTimeThreshold)
			{
				var st = (source as SurfTimeThreshold);

				return new WebMon.Upgrade.SettingsContainerV2016SR1.SurfTimeThreshold
				{
					Interval = ToTimeIntervalType(st.Interval),
					ThresholdValue = st.ThresholdValue,
					Units = ToSurfTimeUnits(st.Units)
				};
			}

			return null;
		}

		/// <summary>
		/// Copies a remote rule's identity entry, including its exclusion flag.
		/// </summary>
		public static WebMon.Upgrade.SettingsContainerV2016SR1.WindowsIdentityFilter ToWindowsIdentityFilter(WindowsIdentityFilter source)
		{
			if (source == null)
			{
				return null;
			}

			return new WebMon.Upgrade.SettingsContainerV2016SR1.WindowsIdentityFilter
			{
				Sid = source.Sid,
				Name = source.Name,
				IsExcluded = source.IsExcluded
			};
		}

		/// <summary>
		/// Copies the upstream proxy settings, including alternative credentials, as stored.
		/// </summary>
		public static WebMon.Upgrade.SettingsContainerV2016SR1.ChainedProxyData ToChainedProxyData(ChainedProxyData source)
		{
			if (source == null)
			{
				return null;
			}

			return new WebMon.Upgrade.SettingsContainerV2016SR1.ChainedProxyData
			{
				Enabled = source.Enabled,
				Name = source.Name,
				Port = source.Port,
				UseAlternativeCredentials = source.UseAlternativeCredentials,
				Username = source.Username,
				Password = source.Password
			};
		}

		/// <summary>
		/// Copies the stored CA certificate fields, including the raw certificate, without parsing
		/// or validating them.
		/// </summary>
		public static WebMon.Upgrade.SettingsContainerV2016SR1.CACertificateInformation ToCACertificateInformation(CACertificateInformation source)
		{
			if (source == null)
			{
				return null;
			}

			return new WebMon.Upgrade.SettingsContainerV2016SR1.CACertificateInformation
			{
				IssuerName = source.IssuerName,
				EffectiveDate = source.EffectiveDate,
				ExpirationDateString = source.ExpirationDateString,
				RawCACertificate = source.RawCACertificate
			};
		}

		/// <summary>
		/// Converts one excluded search-monitoring entity. The entity type is mapped by name, and
		/// the value is copied.
		/// </summary>
		public static WebMon.Upgrade.SettingsContainerV2016SR1.UserEntity ToUserEntity(WebMon.Upgrade.SettingsContainerV2016.UserEntity source)
		{
			if (source == null)
			{
				return null;
			}

			return new WebMon.Upgrade.SettingsContainerV2016SR1.UserEntity
			{
				EntityType = ToUserEntityType(source.EntityType), 
				Value = source.Value
			};
		}

		/// <summary>
		/// Copies one agent record. The IP list is copied into a new list or left null.
		/// </summary>
		public static WebMon.Upgrade.SettingsContainerV2016SR1.AgentInfo ToAgentInfo(AgentInfo source)
		{
			if (source == null)
			{
				return null;
			}

			return new WebMon.Upgrade.SettingsContainerV2016SR1.AgentInfo
			{
				ID = source.ID,
				IPs = source.IPs != null ? new List<string>(source.IPs) : null,
				Build = source.Build,
				Hostname = source.Hostname,
				LastRequest = source.LastRequest,
				Outdated = source.Outdated,
				Version = source.Version
			};
		}

		#endregion


		/// <summary>
		/// Maps a report date range type by name. This and the mappers below convert only the
		/// values they list. Any other value, such as an out-of-range integer, throws
		/// ArgumentOutOfRangeException rather than guessing a target value.
		/// </summary>
		public static WebMon.Upgrade.SettingsContainerV2016SR1.DateRangeType ToDateRangeType(DateRangeType dateRangeType)
		{
			switch(dateRangeType)
			{
				case DateRangeType.LastMonth:
					return WebMon.Upgrade.SettingsContainerV2016SR1.DateRangeType.LastMonth;
				case DateRangeType.ThisMonth:
					return WebMon.Upgrade.SettingsContainerV2016SR1.DateRangeType.ThisMonth;
				case DateRangeType.ThisWeek:
					return WebMon.Upgrade.SettingsContainerV2016SR1.DateRangeType.ThisWeek;
				case DateRangeType.Today:
					return WebMon.Upgrade.SettingsContainerV2016SR1.DateRangeType.Today;
				case DateRangeType.LastWeek:
					return WebMon.Upgrade.SettingsContainerV2016SR1.DateRangeType.LastWeek;
				case DateRangeType.Yesterday:
					return WebMon.Upgrade.SettingsContainerV2016SR1.DateRangeType.Yesterday;
				case DateRangeType.Custom:
					return WebMon.Upgrade.SettingsContainerV2016SR1.DateRangeType.Custom;
				default:
					throw new ArgumentOutOfRangeException("DateRangeType is not supported: " + dateRangeType);
			}
		}

		/// <summary>
		/// Accepts only Activity, Bandwidth and Security report types.
		/// </summary>
		public static WebMon.Upgrade.SettingsContainerV2016SR1.ReportType ToReportType(ReportType reportType)
		{
			switch(reportType)
			{
				case ReportType.Activity:
					return WebMon.Upgrade.SettingsContainerV2016SR1.ReportType.Activity;
				case ReportType.Bandwidth:
					return WebMon.Upgrade.SettingsContainerV2016SR1.ReportType.Bandwidth;
				case ReportType.Security:
					return WebMon.Upgrade.SettingsContainerV2016SR1.ReportType.Security;
				default:
					throw new ArgumentOutOfRangeException("ReportType is not supported: " + reportType);
			}
		}

		/// <summary>
		/// Maps the report data scope. WebSites, All and Applications are the accepted values.
		/// </summary>
		public static WebMon.Upgrade.SettingsContainerV2016SR1.DataType ToDataType(DataType dataType)
		{
			switch(dataType)
			{
				case DataType.WebSites:
					return WebMon.Upgrade.SettingsContainerV2016SR1.DataType.WebSites;
				case DataType.All:
					return WebMon.Upgrade.SettingsContainerV2016SR1.DataType.All;
				case DataType.Applications:
					return WebMon.Upgrade.SettingsContainerV2016SR1.DataType.Applications;
				default:
					throw new ArgumentOutOfRangeException("DataType is not supported: " + dataType);
			}
		}

		/// <summary>
		/// Maps which traffic direction a report counts. The three listed constraints are accepted.
		/// </summary>
		public static WebMon.Upgrade.SettingsContainerV2016SR1.BandwidthConstraints ToBandwidthConstraints(BandwidthConstraints constraint)
		{
			switch(constraint)
			{
				case BandwidthConstraints.DownloadOnly:
					return WebMon.Upgrade.SettingsContainerV2016SR1.BandwidthConstraints.DownloadOnly;
				case BandwidthConstraints.UploadOnly:
					return WebMon.Upgrade.SettingsContainerV2016SR1.BandwidthConstraints.UploadOnly;
				case BandwidthConstraints.NoConstraints:
					return WebMon.Upgrade.SettingsContainerV2016SR1.BandwidthConstraints.NoConstraints;
                default:
					throw new ArgumentOutOfRangeException("BandwidthConstraints is not supported: " + constraint);
			}
		}

		/// <summary>
		/// Maps a report metric. This mapper is reached from ConvertReportData only when a metric
		/// is present.
		/// </summary>
		public static WebMon.Upgrade.SettingsContainerV2016SR1.Metric ToMetric(Metric metric)
		{
			switch(metric)
			{
				case Metric.Download:
					return WebMon.Upgrade.SettingsContainerV2016SR1.Metric.Download;
				case Metric.Bandwidth:
					return WebMon.Upgrade.SettingsContainerV2016SR1.Metric.Bandwidth;
				case Metric.Hits:
					return WebMon.Upgrade.SettingsContainerV2016SR1.Metric.Hits;
				case Metric.BlockedHits:
					return WebMon.Upgrade.SettingsContainerV2016SR1.Metric.BlockedHits;
				case Metric.SurfTime:
					return WebMon.Upgrade.SettingsContainerV2016SR1.Metric.SurfTime;
				case Metric.Upload:
					return WebMon.Upgrade.SettingsContainerV2016SR1.Metric.Upload;
				default:
					throw new ArgumentOutOfRangeException("Metric is not supported: " + metric);
			}
		}

		/// <summary>
		/// Maps a report's security type. Only Malicious and Infected are accepted.
		/// </summary>
		public static WebMon.Upgrade.SettingsContainerV2016SR1.SecurityType ToSecurityType(SecurityType securityType)
		{
			switch(securityType)
			{
				case SecurityType.Malicious:
					return WebMon.Upgrade.SettingsContainerV2016SR1.SecurityType.Malicious;
				case SecurityType.Infected:
					return WebMon.Upgrade.SettingsContainerV2016SR1.SecurityType.Infected;
				default:
					throw new ArgumentOutOfRangeException("SecurityType is not supported: " + securityType);
			}
		}

		/// <summary>
		/// Maps the policy kind used by report filters. Only Filter, Security and Download are
		/// accepted.
		/// </summary>
		public static WebMon.Upgrade.SettingsContainerV2016SR1.PolicyType ToPolicyType(PolicyType policyType)
		{
			switch(policyType)
			{
				case PolicyType.Filter:
					return WebMon.Upgrade.SettingsContainerV2016SR1.PolicyType.Filter;
				case PolicyType.Security:
					return WebMon.Upgrade.SettingsContainerV2016SR1.PolicyType.Security;
				case PolicyType.Download:
					return WebMon.Upgrade.SettingsContainerV2016SR1.PolicyType.Download;
				default:
					throw new ArgumentOutOfRangeException("PolicyType is not supported: " + policyType);
			}
		}

		/// <summary>
		/// Maps a scheduled report's output format. None is accepted here as its own value.
		/// </summary>
		public static WebMon.Upgrade.SettingsContainerV2016SR1.ReportRenderFormat ToReportRenderFormat(ReportRenderFormat format)
		{
			switch(format)
			{
				case ReportRenderFormat.Word:
					return WebMon.Upgrade.SettingsContainerV2016SR1.ReportRenderFormat.Word;
				case ReportRenderFormat.Excel:
					return WebMon.Upgrade.SettingsContainerV2016SR1.ReportRenderFormat.Excel;
				case ReportRenderFormat.PDF:
					return WebMon.Upgrade.SettingsContainerV2016SR1.ReportRenderFormat.PDF;
				case ReportRenderFormat.None:
					return WebMon.Upgrade.SettingsContainerV2016SR1.ReportRenderFormat.None;
				case ReportRenderFormat.Image:
					return WebMon.Upgrade.SettingsContainerV2016SR1.ReportRenderFormat.Image;
				default:
					throw new ArgumentOutOfRangeException("ReportRenderFormat is not supported: " + format);
			}
		}

		/// <summary>
		/// Maps a report sort column by name, one case per column the V2016 enum offers here. Any
		/// column not listed throws and stops the conversion of the report holding it.
		/// </summary>
		public static WebMon.Upgrade.SettingsContainerV2016SR1.SortColumns ToSortColumns(SortColumns column)
		{
			switch(column)
			{
				case SortColumns.Datastamp:
					return WebMon.Upgrade.SettingsContainerV2016SR1.SortColumns.Datastamp;
				case SortColumns.URL:
					return WebMon.Upgrade.SettingsContainerV2016SR1.SortColumns.URL;
				case SortColumns.Downloaded:
					return WebMon.Upgrade.SettingsContainerV2016SR1.SortColumns.Downloaded;
				case SortColumns.Download:
					return WebMon.Upgrade.SettingsContainerV2016SR1.SortColumns.Download;
				case SortColumns.ThresholdValue:
					return WebMon.Upgrade.SettingsContainerV2016SR1.SortColumns.ThresholdValue;
				case SortColumns.Filter:
					return WebMon.Upgrade.SettingsContainerV2016SR1.SortColumns.Filter;
				case SortColumns.LastRequest:
					return WebMon.Upgrade.SettingsContainerV2016SR1.SortColumns.LastRequest;
				case SortColumns.Policy:
					return WebMon.Upgrade.SettingsContainerV2016SR1.SortColumns.Policy;
				case SortColumns.HitsCount:
					return WebMon.Upgrade.SettingsContainerV2016SR1.SortColumns.HitsCount;
				case SortColumns.CurrentThresholdValue:
					return WebMon.Upgrade.SettingsContainerV2016SR1.SortColumns.CurrentThresholdValue;
				case SortColumns.PolicyAction:
					return WebMon.Upgrade.SettingsContainerV2016SR1.SortColumns.PolicyAction;
				case SortColumns.Name:
					return WebMon.Upgrade.SettingsContainerV2016SR1.SortColumns.Name;
				case SortColumns.ReputationIndex:
					return WebMon.Upgrade.SettingsContainerV2016SR1.SortColumns.ReputationIndex;
				case SortColumns.VirusName:
					return WebMon.Upgrade.SettingsContainerV2016SR1.SortColumns.VirusName;
				case SortColumns.StartTime:
					return WebMon.Upgrade.SettingsContainerV2016SR1.SortColumns.StartTime;
				case SortColumns.SurfTime:
					return WebMon.Upgrade.SettingsContainerV2016SR1.SortColumns.SurfTime;
				case SortColumns.Time:
					return WebMon.Upgrade.SettingsContainerV2016SR1.SortColumns.Time;
				case SortColumns.BlockedHitsCount:
					return WebMon.Upgrade.SettingsContainerV2016SR1.SortColumns.BlockedHitsCount;
				case SortColumns.ID:
					return WebMon.Upgrade.SettingsContainerV2016SR1.SortColumns.ID;
				case SortColumns.Uploaded:
					return WebMon.Upgrade.SettingsContainerV2016SR1.SortColumns.Uploaded;
				case SortColumns.Quarantined:
					return WebMon.Upgrade.SettingsContainerV2016SR1.SortColumns.Quarantined;
				case SortColumns.FullUrl:
					return WebMon.Upgrade.SettingsContainerV2016SR1.SortColumns.FullUrl;
				case SortColumns.Metadata:
					return WebMon.Upgrade.SettingsContainerV2016SR1.SortColumns.Metadata;
				case SortColumns.User:
					return WebMon.Upgrade.SettingsContainerV2016SR1.SortColumns.User;
				case SortColumns.SitesAccessedCount:
					return WebMon.Upgrade.SettingsContainerV2016SR1.SortColumns.SitesAccessedCount;
				case SortColumns.PoliciesCount:
					return WebMon.Upgrade.SettingsContainerV2016SR1.SortColumns.PoliciesCount;
				case SortColumns.Bandwidth:
					return WebMon.Upgrade.SettingsContainerV2016SR1.SortColumns.Bandwidth;
				case SortColumns.CategoryList:
					return WebMon.Upgrade.SettingsContainerV2016SR1.SortColumns.CategoryList;
				case SortColumns.UsersCount:
					return WebMon.Upgrade.SettingsContainerV2016SR1.SortColumns.UsersCount;
				case SortColumns.IP:
					return WebMon.Upgrade.SettingsContainerV2016SR1.SortColumns.IP;
				case SortColumns.Security:
					return WebMon.Upgrade.SettingsContainerV2016SR1.SortColumns.Security;
				case SortColumns.ThresholdType:
					return WebMon.Upgrade.SettingsContainerV2016SR1.SortColumns.ThresholdType;
				case SortColumns.ComputerName:
					return WebMon.Upgrade.SettingsContainerV2016SR1.SortColumns.ComputerName;
				case SortColumns.Message:
					return WebMon.Upgrade.SettingsContainerV2016SR1.SortColumns.Message;
                case SortColumns.Version:
					return WebMon.Upgrade.SettingsContainerV2016SR1.SortColumns.Version;
				default:
					throw new ArgumentOutOfRangeException("SortColumns is not supported: " + column);
			}
		}
        /// <summary>
        /// Maps sort direction, including SortDefault as a separate value.
        /// </summary>
        internal static WebMon.Upgrade.SettingsContainerV2016SR1.SortOrder ToSortOrder(WebMon.Upgrade.SettingsContainerV2016.SortOrder order)
        {
            switch (order)
            {
                case WebMon.Upgrade.SettingsContainerV2016.SortOrder.SortAscending:
                    return WebMon.Upgrade.SettingsContainerV2016SR1.SortOrder.SortAscending;
                case WebMon.Upgrade.SettingsContainerV2016.SortOrder.SortDescending:
                    return WebMon.Upgrade.SettingsContainerV2016SR1.SortOrder.SortDescending;
                case WebMon.Upgrade.SettingsContainerV2016.SortOrder.SortDefault:
                    return WebMon.Upgrade.SettingsContainerV2016SR1.SortOrder.SortDefault;
                default:
                    throw new ArgumentOutOfRangeException("SortOrder is not supported: " + order);
            }
        }

		/// <summary>
		/// Maps how often a scheduled report runs. No, RunOnce and the four periodic choices are
		/// accepted.
		/// </summary>
		internal static WebMon.Upgrade.SettingsContainerV2016SR1.ScheduledRunType ToScheduledRunType(ScheduledRunType type)
		{
			switch(type)
			{
				case ScheduledRunType.RunOnce:
					return WebMon.Upgrade.SettingsContainerV2016SR1.ScheduledRunType.RunOnce;
				case ScheduledRunType.Daily:
					return WebMon.Upgrade.SettingsContainerV2016SR1.ScheduledRunType.Daily;
				case ScheduledRunType.Weekly:
					return WebMon.Upgrade.SettingsContainerV2016SR1.ScheduledRunType.Weekly;
				case ScheduledRunType.No:
					return WebMon.Upgrade.SettingsContainerV2016SR1.ScheduledRunType.No;
				case ScheduledRunType.Monthly:
					return WebMon.Upgrade.SettingsContainerV2016SR1.ScheduledRunType.Monthly;
				case ScheduledRunType.Yearly:
					return WebMon.Upgrade.SettingsContainerV2016SR1.ScheduledRunType.Yearly;
				default:
					throw new ArgumentOutOfRangeException("ScheduledRunType is not supported: " + type);
			}
		}

		/// <summary>
		/// Maps engine kinds for auto-update records. PatchFiles is accepted here, but
		/// ToUpdateStatus copies no update history for it.
		/// </summary>
		internal static WebMon.Upgrade.SettingsContainerV2016SR1.EngineType ToEngineType(EngineType type)
		{
			switch(type)
			{
				case EngineType.BitDefender:
					return WebMon.Upgrade.SettingsContainerV2016SR1.EngineType.BitDefender;
				case EngineType.Categorization:
					return WebMon.Upgrade.SettingsContainerV2016SR1.EngineType.Categorization;
				case EngineType.Kaspersky:
					return WebMon.Upgrade.SettingsContainerV2016SR1.EngineType.Kaspersky;
				case EngineType.AntiPhishing:
					return WebMon.Upgrade.SettingsContainerV2016SR1.EngineType.AntiPhishing;
				case EngineType.ThreatTrack:
					return WebMon.Upgrade.SettingsContainerV2016SR1.EngineType.ThreatTrack;
				case EngineType.VIPRE:
					return WebMon.Upgrade.SettingsContainerV2016SR1.EngineType.VIPRE;
			    case EngineType.PatchFiles:
			        return WebMon.Upgrade.SettingsContainerV2016SR1.EngineType.PatchFiles;
				default:
					throw new ArgumentOutOfRangeException("EngineType is not supported: " + type);
			}
		}

		/// <summary>
		/// Only MsSql and Firebird databases are accepted.
		/// </summary>
		internal static WebMon.Upgrade.SettingsContainerV2016SR1.DatabaseType ToDatabaseType(DatabaseType type)
		{
			switch(type)
			{
				case DatabaseType.MsSql:
					return WebMon.Upgrade.SettingsContainerV2016SR1.DatabaseType.MsSql;
				case DatabaseType.Firebird:
					return WebMon.Upgrade.SettingsContainerV2016SR1.DatabaseType.Firebird;
				default:
					throw new ArgumentOutOfRangeException("DatabseType is not supported: " + type);
			}
		}

		/// <summary>
		/// Maps how the database connection authenticates. The three listed schemes are accepted.
		/// </summary>
		internal static WebMon.Upgrade.SettingsContainerV2016SR1.AuthentificationType ToAuthenticationType(AuthentificationType type)
		{
			switch(type)
			{
				case AuthentificationType.WindowsAuthentification:
					return WebMon.Upgrade.SettingsContainerV2016SR1.AuthentificationType.WindowsAuthentification;
				case AuthentificationType.FirebirdAuthentification:
					return WebMon.Upgrade.SettingsContainerV2016SR1.AuthentificationType.FirebirdAuthentification;
				case AuthentificationType.SQLServerAuthentification:
					return WebMon.Upgrade.SettingsContainerV2016SR1.AuthentificationType.SQLServerAuthentification;
				default:
					throw new ArgumentOutOfRangeException("AuthenticationType is not supported: " + type);
			}
		}

		/// <summary>
		/// Maps the mail provider preset. Custom covers any server that is not one of the three
		/// named presets.
		/// </summary>
		internal static WebMon.Upgrade.SettingsContainerV2016SR1.SmtpServiceName ToSmtpServerName(SmtpServiceName name)
		{
			switch(name)
			{
				case SmtpServiceName.Google:
					return WebMon.Upgrade.SettingsContainerV2016SR1.SmtpServiceName.Google;
				case SmtpServiceName.Custom:
					return WebMon.Upgrade.SettingsContainerV2016SR1.SmtpServiceName.Custom;
				case SmtpServiceName.Hotmail:
					return WebMon.Upgrade.SettingsContainerV2016SR1.SmtpServiceName.Hotmail;
				case SmtpServiceName.Yahoo:
					return WebMon.Upgrade.SettingsContainerV2016SR1.SmtpServiceName.Yahoo;
				default:
					throw new ArgumentOutOfRangeException("SmtpServerName is not supported: " + name);
			}
		}

		/// <summary>
		/// Maps a rule's final verdict, including None.
		/// </summary>
		internal static WebMon.Upgrade.SettingsContainerV2016SR1.FinalAction ToFinalAction(FinalAction action)
		{
			switch(action)
			{
				case FinalAction.Allow:
					return WebMon.Upgrade.SettingsContainerV2016SR1.FinalAction.Allow;
				case FinalAction.Block:
					return WebMon.Upgrade.SettingsContainerV2016SR1.FinalAction.Block;
				case FinalAction.Warn:
					return WebMon.Upgrade.SettingsContainerV2016SR1.FinalAction.Warn;
				case FinalAction.None:
					return WebMon.Upgrade.SettingsContainerV2016SR1.FinalAction.None;
				default:
					throw new ArgumentOutOfRangeException("FinalAction is not supported: " + action);
			}
		}

		/// <summary>
		/// Maps the window over which alert hits are counted, from Minute up to Month.
		/// </summary>
		internal static WebMon.Upgrade.SettingsContainerV2016SR1.HitsTimeInterval ToHitsTimeInterval(HitsTimeInterval interval)
		{
			switch(interval)
			{
				case HitsTimeInterval.Day:
					return WebMon.Upgrade.SettingsContainerV2016SR1.HitsTimeInterval.Day;
				case HitsTimeInterval.Hour:
					return WebMon.Upgrade.SettingsContainerV2016SR1.HitsTimeInterval.Hour;
				case HitsTimeInterval.Month:
					return WebMon.Upgrade.SettingsContainerV2016SR1.HitsTimeInterval.Month;
				case HitsTimeInterval.Week:
					return WebMon.Upgrade.SettingsContainerV2016SR1.HitsTimeInterval.Week;
				case HitsTimeInterval.Minute:
					return WebMon.Upgrade.SettingsContainerV2016SR1.HitsTimeInterval.Minute;
				default:
					throw new ArgumentOutOfRangeException("HitsTimeInterval is not supported: " + interval);
			}
		}

		/// <summary>
		/// Maps rule behaviour. ConvertRule compares the unmapped V2016 value with AlwaysAllow
		/// separately to set AccessApprovalEnabled.
		/// </summary>
		internal static WebMon.Upgrade.SettingsContainerV2016SR1.RuleBehavior ToRuleBehaviour(RuleBehavior behaviour)
		{
			switch(behaviour)
			{
				case RuleBehavior.AlwaysAllow:
					return WebMon.Upgrade.SettingsContainerV2016SR1.RuleBehavior.AlwaysAllow;
				case RuleBehavior.AlwaysBlock:
					return WebMon.Upgrade.SettingsContainerV2016SR1.RuleBehavior.AlwaysBlock;
				case RuleBehavior.Regular:
					return WebMon.Upgrade.SettingsContainerV2016SR1.RuleBehavior.Regular;
				case RuleBehavior.TemporaryAllow:
					return WebMon.Upgrade.SettingsContainerV2016SR1.RuleBehavior.TemporaryAllow;
				case RuleBehavior.Default:
					return WebMon.Upgrade.SettingsContainerV2016SR1.RuleBehavior.Default;
				default:
					throw new ArgumentOutOfRangeException("RuleBehaviour is not supported: " + behaviour);
			}
		}

		/// <summary>
		/// Maps traffic direction for file type filters and bandwidth thresholds.
		/// </summary>
		internal static WebMon.Upgrade.SettingsContainerV2016SR1.InetDirection ToInetDirection(InetDirection direction)
		{
			switch (direction)
			{
				case InetDirection.All:
					return WebMon.Upgrade.SettingsContainerV2016SR1.InetDirection.All;
				case InetDirection.Download:
					return WebMon.Upgrade.SettingsContainerV2016SR1.InetDirection.Download;
				case InetDirection.Upload:
					return WebMon.Upgrade.SettingsContainerV2016SR1.InetDirection.Upload;
				default:
					throw new ArgumentOutOfRangeException("InetDirection is not supported: " + direction);
			}
		}

		/// <summary>
		/// Maps the period over which a threshold is measured.
		/// </summary>
		internal static WebMon.Upgrade.SettingsContainerV2016SR1.TimeIntervalType ToTimeIntervalType(TimeIntervalType type)
		{
			switch(type)
			{
				case TimeIntervalType.Daily:
					return WebMon.Upgrade.SettingsContainerV2016SR1.TimeIntervalType.Daily;
				case TimeIntervalType.Hourly:
					return WebMon.Upgrade.SettingsContainerV2016SR1.TimeIntervalType.Hourly;
				case TimeIntervalType.Monthly:
					return WebMon.Upgrade.SettingsContainerV2016SR1.TimeIntervalType.Monthly;
				case TimeIntervalType.Weekly:
					return WebMon.Upgrade.SettingsContainerV2016SR1.TimeIntervalType.Weekly;
				default:
					throw new ArgumentOutOfRangeException("TimeIntervalType is not supported: " + type);
			}
		}

		/// <summary>
		/// Maps bandwidth units. Only KB, MB and GB are accepted.
		/// </summary>
		internal static WebMon.Upgrade.SettingsContainerV2016SR1.BandwithDataUnits ToBandwidthDataUnits(BandwithDataUnits unit)
		{
			switch(unit)
			{
				case BandwithDataUnits.GB:
					return WebMon.Upgrade.SettingsContainerV2016SR1.BandwithDataUnits.GB;
				case BandwithDataUnits.KB:
					return WebMon.Upgrade.SettingsContainerV2016SR1.BandwithDataUnits.KB;
				case BandwithDataUnits.MB:
					return WebMon.Upgrade.SettingsContainerV2016SR1.BandwithDataUnits.MB;
				default:
					throw new ArgumentOutOfRangeException("BandwidthDataUnits is not supported: " + unit);
			}
		}

		/// <summary>
		/// Maps surf-time units. Only Minutes and Hours are accepted.
		/// </summary>
		internal static WebMon.Upgrade.SettingsContainerV2016SR1.SurfTimeUnits ToSurfTimeUnits(SurfTimeUnits unit)
		{
			switch(unit)
			{
				case WebMon.Upgrade.SettingsContainerV2016.SurfTimeUnits.Minutes:
					return WebMon.Upgrade.SettingsContainerV2016SR1.SurfTimeUnits.Minutes;
				case WebMon.Upgrade.SettingsContainerV2016.SurfTimeUnits.Hours:
					return WebMon.Upgrade.SettingsContainerV2016SR1.SurfTimeUnits.Hours;
				default:
					throw new ArgumentOutOfRangeException("SurfTimeUnits is not supported: " + unit);
			}
		}

		/// <summary>
		/// Maps proxy authentication for both the general and the transparent proxy settings. None
		/// is a valid value, not an error.
		/// </summary>
		internal static WebMon.Upgrade.SettingsContainerV2016SR1.ProxyAuthenticationType ToProxyAuthenticationType(ProxyAuthenticationType type)
		{
			switch (type)
			{
				case WebMon.Upgrade.SettingsContainerV2016.ProxyAuthenticationType.Basic:
					return WebMon.Upgrade.SettingsContainerV2016SR1.ProxyAuthenticationType.Basic;
				case WebMon.Upgrade.SettingsContainerV2016.ProxyAuthenticationType.Integrated:
					return WebMon.Upgrade.SettingsContainerV2016SR1.ProxyAuthenticationType.Integrated;
				case WebMon.Upgrade.SettingsContainerV2016.ProxyAuthenticationType.None:
					return WebMon.Upgrade.SettingsContainerV2016SR1.ProxyAuthenticationType.None;
				default:
					throw new ArgumentOutOfRangeException("ProxyAuthenticationType is not supported: " + type);
			}
		}

		/// <summary>
		/// Maps how WPAD is published, either by IP or by host name.
		/// </summary>
		internal static WebMon.Upgrade.SettingsContainerV2016SR1.WPADListeningType ToWPADListeningType(WebMon.Upgrade.SettingsContainerV2016.WPADListeningType type)
		{
			switch(type)
			{
				case WebMon.Upgrade.SettingsContainerV2016.WPADListeningType.PublishIP:
					return WebMon.Upgrade.SettingsContainerV2016SR1.WPADListeningType.PublishIP;
				case WebMon.Upgrade.SettingsContainerV2016.WPADListeningType.PublishHostName:
					return WebMon.Upgrade.SettingsContainerV2016SR1.WPADListeningType.PublishHostName;
				default:
					throw new ArgumentOutOfRangeException("WPADListeningType is not supported: " + type);
			}
		}

		/// <summary>
		/// Maps the kind of entity excluded from search-term monitoring: a user, a group, or an IP
		/// address or range.
		/// </summary>
		internal static WebMon.Upgrade.SettingsContainerV2016SR1.UserEntityType ToUserEntityType(WebMon.Upgrade.SettingsContainerV2016.UserEntityType type)
		{
			switch(type)
			{
				case WebMon.Upgrade.SettingsContainerV2016.UserEntityType.User:
					return WebMon.Upgrade.SettingsContainerV2016SR1.UserEntityType.User;
				case WebMon.Upgrade.SettingsContainerV2016.UserEntityType.IpOrIpRange:
					return WebMon.Upgrade.SettingsContainerV2016SR1.UserEntityType.IpOrIpRange;
				case WebMon.Upgrade.SettingsContainerV2016.UserEntityType.Group:
					return WebMon.Upgrade.SettingsContainerV2016SR1.UserEntityType.Group;
				default:
					throw new ArgumentOutOfRangeException("UserEntityType is not supported: " + type);
			}
		}

		/// <summary>
		/// Converts one file type definition. The declared MIME types and extensions go through the
		/// generic string-collection copier, and detected MIME types through their own converter,
		/// because each of those entries carries an IsFinal flag as well as a string.
		/// </summary>
		internal static WebMon.Upgrade.SettingsContainerV2016SR1.FileType ToFileType(FileType source)
		{
			if (source == null)
			{
				return null;
			}

			return new WebMon.Upgrade.SettingsContainerV2016SR1.FileType
			{
				DeclaredMimeTypes = ToStringCollectionChild<WebMon.Upgrade.SettingsContainerV2016SR1.DeclaredMimeTypes, DeclaredMimeTypes>(source.DeclaredMimeTypes),
				Description = source.Description,
				DetectedMimeTypes = ToDetectedMimeTypes(source.DetectedMimeTypes),
				Extensions = ToStringCollectionChild<WebMon.Upgrade.SettingsContainerV2016SR1.Extensions, Extensions>(source.Extensions),
				ID = source.ID,
				MimeTypeReported = source.MimeTypeReported,
				Name = source.Name
			};
		}

		/// <summary>
		/// Rebuilds the detected MIME list. Each source element becomes a new SR1 DetectedMimeType
		/// with the same IsFinal and Mime values, in the same order.
		/// </summary>
		internal static WebMon.Upgrade.SettingsContainerV2016SR1.DetectedMimeTypes ToDetectedMimeTypes(DetectedMimeTypes source)
		{
			if (source == null)
			{
				return null;
			}

			var retVal = new WebMon.Upgrade.SettingsContainerV2016SR1.DetectedMimeTypes();
			foreach (var element in source)
			{
				retVal.Add(new WebMon.Upgrade.SettingsContainerV2016SR1.DetectedMimeType
				{
					IsFinal = element.IsFinal,
					Mime = element.Mime
				});
			}

			return retVal;
		}

		/// <summary>
		/// Copies any string collection into a new collection of another string-collection type,
		/// keeping order and duplicates. For example, a source holding "a", "b", "a" gives a new D
		/// holding "a", "b", "a". D must have a parameterless constructor so a fresh instance can
		/// be created.
		/// </summary>
		internal static D ToStringCollectionChild<D, S>(S source)
			where D : Collection<string>, new()
			where S : Collection<string>
		{
			if (source == null)
			{
				return null;
			}

			// A new target instance is created on every call, so the result never shares storage
			// with the source collection.
			D target = new D();
			foreach (var element in source)
			{
				target.Add(element);
			}

			return target;
		}
	}
}
