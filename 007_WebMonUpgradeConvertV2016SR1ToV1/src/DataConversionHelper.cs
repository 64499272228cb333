/*
 * Builds the V11 settings objects from their V2016SR1 counterparts, one settings area at a time:
 * reports, authorization, auto-update, database, notifications, miscellaneous, activity logging,
 * licensing, rules, proxy, search terms, security engines and agents. Each public entry point
 * returns null for a null input. Otherwise it creates a new V11 object, copies the plain values
 * and hands each nested object to a matching To… helper, so the conversion walks the source graph
 * from the top down. Enum values go through explicit switch maps that throw
 * ArgumentOutOfRangeException for an unmapped member, while a few enums are converted by a plain
 * numeric cast. Category destination filters and report categories are handed to
 * CategoriesConverter, and some target fields get fixed defaults instead of source values.
 */
namespace WebMon.Upgrade.ConvertV2016SR1ToV11
{
  using System;
  using System.Collections.Generic;
  using System.Linq;

  using WebMon.Upgrade.Common;
  using WebMon.Upgrade.SettingsContainerV11;

  using SettingsV2016SR1 = WebMon.Upgrade.SettingsContainerV2016SR1;

  /// <summary>
  /// Holds no fields and keeps no state between calls, so every method depends only on its argument
  /// and the methods can be called independently and in any order.
  /// </summary>
  internal static class DataConversionHelper
  {
    #region ReportData

    /// <summary>
    /// Converts instance of <see cref="SettingsV2016SR1.ReportData"/> to <see cref="ReportData"/>.
    /// </summary>
    public static ReportData ConvertReportData(SettingsV2016SR1.ReportData source)
    {
      // A missing report stays missing, so callers that convert a collection of reports receive
      // null entries back where the source had them.
      if (source == null)
      {
        return null;
      }

      // ActionType is converted by numeric cast, so any underlying value passes through unchecked.
      // ReportType, BandwidthConstraints and Metric go through switch maps that throw on an
      // unmapped member, which aborts the whole report. Metric keeps its nullability: a null
      // source Metric stays null and only a present value is mapped.
      var target = new ReportData
      {
        ReportType = DataConversionHelper.ToReportType(source.ReportType),
        reportId = source.reportId,
        reportTitle = source.reportTitle,
        IsCloned = source.IsCloned,
        IsFavorite = source.IsFavorite,
        IsFilterableByApplication = source.IsFilterableByApplication,
        IsFilterableByContentType = source.IsFilterableByContentType,
        ActionType = (ActionType)source.ActionType,
        BandwidthConstraints = DataConversionHelper.ToBandwidthConstraints(source.BandwidthConstraints),
        Metric = source.Metric == null ? (Metric?)null : DataConversionHelper.ToMetric(source.Metric.Value),
        templateId = source.templateId,
        RecordSetLimit = source.RecordSetLimit,
        ReporterDataFilter = ToReportDataFilter(source.ReporterDataFilter),
        ReporterSearchDataFilter = ToReporterSearchDataFilter(source.ReporterSearchDataFilter),
        ScheduledSettings = ToScheduledSettings(source.ScheduledSettings),
        SortInfo = ToSortInfo(source.SortInfo),
        version = source.version
      };

      // Runs only after every property above has been assigned, so CategoriesConverter receives
      // the fully converted V11 report, and any changes it makes to the object are part of what
      // this method returns.
      CategoriesConverter.ConvertCategories(target);
      return target;
    }

    /// <summary>
    /// Converts instance of <see cref="SettingsV2016SR1.ReportsEntries"/> to <see cref="ReportsEntries"/>.
    /// </summary>
    public static ReportsEntries ConvertReportEntries(SettingsV2016SR1.ReportsEntries source)
    {
      // A null entries container converts to null rather than to an empty container.
      if (source == null)
      {
        return null;
      }

      // A null ReportsList stays null, while a present list becomes a new list with one converted
      // entry per source entry in the same order, so null items map to null items.
      return new ReportsEntries
            {
              ReportsList = source.ReportsList != null ? source.ReportsList.Select(entry => ToReportEntry(entry)).ToList() : null,
              Version = source.Version
            };
    }

    /// <summary>
    /// Converts instance of <see cref="SettingsV2016SR1.ReportEntry"/> to <see cref="ReportEntry"/>
    /// </summary>
    public static ReportEntry ToReportEntry(SettingsV2016SR1.ReportEntry source)
    {
      if (source == null)
      {
        return null;
      }

      // LastRun is never carried over and always starts as null on the converted entry.
      // DateRangeType and ScheduledRunType both go through throwing switch maps, so one entry with
      // an unmapped value aborts the conversion of the entire entries list that contains it.
      return new ReportEntry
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
    /// Converts instance of <see cref="SettingsV2016SR1.ReporterDataFilter"/> to <see cref="ReporterDataFilter"/>.
    /// </summary>
    public static ReporterDataFilter ToReportDataFilter(SettingsV2016SR1.ReporterDataFilter source)
    {
      if (source == null)
      {
        return null;
      }

      // Include and Exclude are converted separately by the same helper, so either side can be
      // null on its own. DataType and DateRangeType throw for unmapped values, while NameFilter is
      // copied unchanged.
      return new ReporterDataFilter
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
    /// Converts instance of <see cref="SettingsV2016SR1.DateRange"/> to <see cref="DateRange"/>.
    /// </summary>
    public static DateRange ToDateRange(SettingsV2016SR1.DateRange source)
    {
      // A null range converts to null, leaving the owning filter without a date range instead of
      // with an empty one.
      if (source == null)
      {
        return null;
      }

      // Start and End are copied exactly as stored; nothing here checks that Start comes before
      // End or that either is set.
      return new DateRange
      {
        Start = source.Start,
        End = source.End
      };
    }

    /// <summary>
    /// Converts instance of <see cref="SettingsV2016SR1.ReporterBasicDataFilter"/> to <see cref="ReporterBasicDataFilter"/>.
    /// </summary>
    public static ReporterBasicDataFilter ToReportBasicDataFilter(SettingsV2016SR1.ReporterBasicDataFilter source)
    {
      if (source == null)
      {
        return null;
      }

      // Every list here is copied into a new List<string>, and a null source list becomes an empty
      // list rather than null, so consumers can enumerate the results without null checks. For
      // example, UserIds null gives an empty list, while ["u1","u2"] gives a separate list with
      // the same two items. The source DomainIds feeds SiteIds, and the target DomainIds always
      // starts empty. SecurityType and PolicyType keep their nullability and only present values
      // are mapped; Action is a numeric cast.
      return new ReporterBasicDataFilter
      {
        Action = (ActionType)source.Action,
        BandwidthConstraints = DataConversionHelper.ToBandwidthConstraints(source.BandwidthConstraints),
        SecurityType = source.SecurityType == null ? (SecurityType?)null : DataConversionHelper.ToSecurityType(source.SecurityType.Value),
        UserIds = source.UserIds == null ? new System.Collections.Generic.List<string>() : new System.Collections.Generic.List<string>(source.UserIds),
        SiteIds = source.DomainIds == null ? new System.Collections.Generic.List<string>() : new System.Collections.Generic.List<string>(source.DomainIds),
        WebCategoryIds = source.WebCategoryIds == null ? new System.Collections.Generic.List<string>() : new System.Collections.Generic.List<string>(source.WebCategoryIds),
        DomainIds = new List<string>(),
        ApplicationIds = source.ApplicationIds == null ? new System.Collections.Generic.List<string>() : new System.Collections.Generic.List<string>(source.ApplicationIds),
        AppCategoryIds = source.AppCategoryIds == null ? new System.Collections.Generic.List<string>() : new System.Collections.Generic.List<string>(source.AppCategoryIds),
        Groups = source.Groups == null ? new System.Collections.Generic.List<string>() : new System.Collections.Generic.List<string>(source.Groups),
        PolicyIds = source.PolicyIds == null ? new System.Collections.Generic.List<string>() : new System.Collections.Generic.List<string>(source.PolicyIds),
        PolicyType = source.PolicyType == null ? (PolicyType?)null : DataConversionHelper.ToPolicyType(source.PolicyType.Value),
        FileTypeNames = source.FileTypeNames == null ? new System.Collections.Generic.List<string>() : new System.Collections.Generic.List<string>(source.FileTypeNames)
      };
    }

    internal static FileTypesList ToFileTypesList(SettingsV2016SR1.FileTypesList source)
    {
      // Only the container itself is checked for null here before FileTypeList is projected.
      if (source == null)
      {
        return null;
      }

      // Each file type is mapped through ToFileType, keeping the source order; a null item becomes
      // a null item.
      return new FileTypesList
      {
        FileTypeList = source.FileTypeList.Select(fileType => DataConversionHelper.ToFileType(fileType)).ToList()
      };
    }

    /// <summary>
    /// Converts instance of <see cref="SettingsV2016SR1.ReporterSearchDataFilter"/> to <see cref="ReporterSearchDataFilter"/>.
    /// </summary>
    internal static ReporterSearchDataFilter ToReporterSearchDataFilter(SettingsV2016SR1.ReporterSearchDataFilter source)
    {
      // A missing search filter converts to null, which ConvertReportData stores as is.
      if (source == null)
      {
        return null;
      }

      // Exclude and Include use the same basic search filter helper independently, so one may be
      // null while the other is set; the date range is converted through the same helpers as the
      // report data filter.
      return new ReporterSearchDataFilter
      {
        DateRange = ToDateRange(source.DateRange),
        DateRangeType = ToDateRangeType(source.DateRangeType),
        Exclude = ToReporterBasicSearchDataFilter(source.Exclude),
        Include = ToReporterBasicSearchDataFilter(source.Include),
        NameFilter = source.NameFilter,
        ShouldMatchNameFilterExactly = source.ShouldMatchNameFilterExactly
      };
    }

    /// <summary>
    /// Converts instance of <see cref="SettingsV2016SR1.ReporterBasicSearchDataFilter"/> to <see cref="ReporterBasicSearchDataFilter"/>.
    /// </summary>
    internal static ReporterBasicSearchDataFilter ToReporterBasicSearchDataFilter(SettingsV2016SR1.ReporterBasicSearchDataFilter source)
    {
      if (source == null)
      {
        return null;
      }

      // Unlike ToReportBasicDataFilter, the four ID collections are assigned directly instead of
      // being copied into new lists, so the target holds the same collection objects as the source
      // and null collections stay null.
      return new ReporterBasicSearchDataFilter
             {
               EngineIDs = source.EngineIDs,
               Groups = source.Groups,
               SearchTermIDs = source.SearchTermIDs,
               UserIDs = source.UserIDs
             };
    }

    #region Scheduled settings

    /// <summary>
    /// Converts instance of <see cref="SettingsV2016SR1.ScheduledSettings"/> to <see cref="ScheduledSettings"/>.
    /// </summary>
    public static ScheduledSettings ToScheduledSettings(SettingsV2016SR1.ScheduledSettings source)
    {
      // A report without scheduling converts to null, and ConvertReportData stores that null
      // unchanged.
      if (source == null)
      {
        return null;
      }

      // Each trigger kind is converted independently, so any combination of them may be present or
      // null. RepeatEnds and enabled are copied as is. A null distributions list stays null;
      // otherwise every distribution is converted in order.
      return new ScheduledSettings
      {
        enabled = source.enabled,
        RepeatEnds = source.RepeatEnds,
        Trigger = ToTrigger(source.Trigger),
        CustomTimeTrigger = ToCustomTimeTrigger(source.CustomTimeTrigger),
        DailyTrigger = ToDailyTrigger(source.DailyTrigger),
        WeeklyTrigger = ToWeeklyTrigger(source.WeeklyTrigger),
        MonthlyTrigger = ToMonthlyTrigger(source.MonthlyTrigger),
        ScheduleReportDistributions = source.ScheduleReportDistributions != null ? source.ScheduleReportDistributions.Select(distr => ToScheduleReportDistribution(distr)).ToList() : null
      };
    }

    /// <summary>
    /// Converts instance of <see cref="SettingsV2016SR1.Trigger"/> to <see cref="Trigger"/>.
    /// </summary>
    internal static Trigger ToTrigger(SettingsV2016SR1.Trigger source)
    {
      // A missing trigger becomes null rather than a trigger with default times.
      if (source == null)
      {
        return null;
      }

      // The base trigger only carries its start and expiry times, which are copied unchanged.
      return new Trigger
      {
        RunAt = source.RunAt,
        ExpireAt = source.ExpireAt
      };
    }

    /// <summary>
    /// Converts instance of <see cref="SettingsV2016SR1.CustomTimeTrigger"/> to <see cref="CustomTimeTrigger"/>.
    /// </summary>
    internal static CustomTimeTrigger ToCustomTimeTrigger(SettingsV2016SR1.CustomTimeTrigger source)
    {
      if (source == null)
      {
        return null;
      }

      // RunEvery is copied as stored, with no check of its range.
      return new CustomTimeTrigger
      {
        RunAt = source.RunAt,
        ExpireAt = source.ExpireAt,
        RunEvery = source.RunEvery
      };
    }

    /// <summary>
    /// Converts instance of <see cref="SettingsV2016SR1.DailyTrigger"/> to <see cref="DailyTrigger"/>.
    /// </summary>
    internal static DailyTrigger ToDailyTrigger(SettingsV2016SR1.DailyTrigger source)
    {
      if (source == null)
      {
        return null;
      }

      // DaysInterval is copied unchanged; a zero or negative interval is not rejected here.
      return new DailyTrigger
      {
        RunAt = source.RunAt,
        ExpireAt = source.ExpireAt,
        DaysInterval = source.DaysInterval
      };
    }

    /// <summary>
    /// Converts instance of <see cref="SettingsV2016SR1.WeeklyTrigger"/> to <see cref="WeeklyTrigger"/>.
    /// </summary>
    internal static WeeklyTrigger ToWeeklyTrigger(SettingsV2016SR1.WeeklyTrigger source)
    {
      if (source == null)
      {
        return null;
      }

      // DaysOfWeek is converted by numeric cast into DaysOfTheWeek, so whatever combination of
      // values the source holds passes through unchecked, and WeeksInterval is copied without
      // validation.
      return new WeeklyTrigger
      {
        RunAt = source.RunAt,
        ExpireAt = source.ExpireAt,
        DaysOfWeek = (DaysOfTheWeek)source.DaysOfWeek,
        WeeksInterval = source.WeeksInterval
      };
    }

    /// <summary>
    /// Converts instance of <see cref="SettingsV2016SR1.MonthlyTrigger"/> to <see cref="MonthlyTrigger"/>.
    /// </summary>
    internal static MonthlyTrigger ToMonthlyTrigger(SettingsV2016SR1.MonthlyTrigger source)
    {
      if (source == null)
      {
        return null;
      }

      // DayOfMonth is copied without range checks and MonthsOfYear is cast numerically into
      // MonthsOfTheYear, so the month selection keeps its underlying value exactly.
      return new MonthlyTrigger
      {
        RunAt = source.RunAt,
        ExpireAt = source.ExpireAt,
        DayOfMonth = source.DayOfMonth,
        MonthsOfYear = (MonthsOfTheYear)source.MonthsOfYear
      };
    }

    /// <summary>
    /// Converts instance of <see cref="SettingsV2016SR1.ScheduleReportDistribution"/> to <see cref="ScheduleReportDistribution"/>.
    /// </summary>
    public static ScheduleReportDistribution ToScheduleReportDistribution(SettingsV2016SR1.ScheduleReportDistribution source)
    {
      // A null distribution stays null inside the converted distributions list.
      if (source == null)
      {
        return null;
      }

      // A null recipient list becomes an empty list, and a present one is copied into a new list.
      // SchedulerFormat goes through a switch map that throws for an unmapped render format, which
      // aborts the conversion of the whole schedule.
      return new ScheduleReportDistribution
             {
               enabled = source.enabled,
               emailRecepients = source.emailRecepients == null ? new List<string>() : new List<string>(source.emailRecepients),
               exportPath = source.exportPath,
               SchedulerFormat = ToReportRenderFormat(source.SchedulerFormat)
             };
    }

    #endregion

    /// <summary>
    /// Converts instance of <see cref="SettingsV2016SR1.AuthorizationSettingsData"/>
    /// to <see cref="AuthorizationSettingsData"/>
    /// </summary>
    public static AuthorizationSettingsData ConvertAuthorizationSettings(SettingsV2016SR1.AuthorizationSettingsData source)
    {
      // Returns null for a null source. Otherwise Enabled and Version are copied and every rule is
      // converted through ToAuthorizationRuleSettings in the source order.
      return source == null
              ? null
              : new AuthorizationSettingsData
                {
                  Enabled = source.Enabled,
                  Version = source.Version,
                  AuthorizationRulesList = source.AuthorizationRulesList.Select(ar => DataConversionHelper.ToAuthorizationRuleSettings(ar)).ToList()
                };
    }

    private static AuthorizationRuleSettings ToAuthorizationRuleSettings(SettingsV2016SR1.AuthorizationRuleSettings source)
    {
      // ApplyTo and ViewDataFor each keep null as null; present lists are rebuilt one account at a
      // time through ToWindowsAccount, so a null account inside a list stays null.
      return source == null
              ? null
              : new AuthorizationRuleSettings
                {
                  Id = source.Id,
                  Name = source.Name,
                  Enabled = source.Enabled,
                  AuthorizationAccess = ToAuthorizationAccess(source.AuthorizationAccess),
                  ApplyTo = source.ApplyTo == null ? null : source.ApplyTo.Select(at => ToWindowsAccount(at)).ToList(),
                  ViewDataFor = source.ViewDataFor == null ? null : source.ViewDataFor.Select(vd => ToWindowsAccount(vd)).ToList()
                };
    }

    /// <summary>
    /// Converts instance of <see cref="SettingsV2016SR1.AuthorizationAccess"/>
    /// to <see cref="AuthorizationAccess"/>
    /// </summary>
    public static AuthorizationAccess ToAuthorizationAccess(SettingsV2016SR1.AuthorizationAccess source)
    {
      // Each permission flag is copied one to one; no permission is added, removed or derived from
      // another.
      return source == null
              ? null
              : new AuthorizationAccess
                {
                  EditReports = source.EditReports,
                  ViewDashboards = source.ViewDashboards,
                  ViewQuotas = source.ViewQuotas,
                  ViewRealTimeTraffic = source.ViewRealTimeTraffic,
                  ViewReports = source.ViewReports,
                  ViewSettings = source.ViewSettings,
                  ViewQuarantine = source.ViewQuarantine,
                };
    }

    /// <summary>
    /// Converts instance of <see cref="SettingsV2016SR1.WindowsAccount"/>
    /// to <see cref="WindowsAccount"/>
    /// </summary>
    public static WindowsAccount ToWindowsAccount(SettingsV2016SR1.WindowsAccount source)
    {
      // The SID, name and group flag are copied unchanged, so account identity survives the
      // upgrade exactly as stored.
      return source == null
              ? null
              : new WindowsAccount
                {
                  Sid = source.Sid,
                  Name = source.Name,
                  IsGroup = source.IsGroup
                };
    }

    /// <summary>
    /// Converts instance of <see cref="SettingsV2016SR1.AutoUpdateSettings"/>
    /// to instance of <see cref="AutoUpdateSettings"/>
    /// </summary>
    public static AutoUpdateSettings ConvertAutoupdateSettings(SettingsV2016SR1.AutoUpdateSettings source)
    {
      // The three notification flags and Version are copied. A null Engines list stays null;
      // otherwise each engine entry is converted in order through ToAutoupdateEngineData.
      return source == null
              ? null
              : new AutoUpdateSettings
                {
                  NotifySuccessfulAppliedPatches = source.NotifySuccessfulAppliedPatches,
                  NotifySuccessfulUpdatesForSecEngines = source.NotifySuccessfulUpdatesForSecEngines,
                  NotifySuccessfulUpdatesForWebgrade = source.NotifySuccessfulUpdatesForWebgrade,
                  Version = source.Version,
                  Engines = source.Engines != null ? source.Engines.Select(engine => DataConversionHelper.ToAutoupdateEngineData(engine)).ToList() : null
                };
    }

    /// <summary>
    /// Converts instance of <see cref="SettingsV2016SR1.AutoUpdateEngineData"/>
    /// to <see cref="AutoUpdateEngineData"/>
    /// </summary>
    public static AutoUpdateEngineData ToAutoupdateEngineData(SettingsV2016SR1.AutoUpdateEngineData source)
    {
      // EngineType is mapped through ToEngineType, where VIPRE becomes BitDefender, but
      // UpdateStatus receives the unconverted source EngineType. So for a VIPRE entry the
      // converted type reads BitDefender while the status conversion still sees VIPRE and takes
      // the branch for that value.
      return source == null
              ? null
              : new AutoUpdateEngineData
                {
                  EngineType = ToEngineType(source.EngineType),
                  EngineSettings = ToEngineSettings(source.EngineSettings),
                  UpdateStatus = ToUpdateStatus(source.EngineType, source.UpdateStatus)
                };
    }

    /// <summary>
    /// Converts instance of <see cref="SettingsV2016SR1.EngineSettings"/>
    /// to <see cref="EngineSettings"/>
    /// </summary>
    public static EngineSettings ToEngineSettings(SettingsV2016SR1.EngineSettings source)
    {
      // DayOfTheWeek is cast numerically into DaysOfTheWeek, so its underlying value is kept
      // exactly; the other schedule fields are copied unchanged.
      return source == null
              ? null
              : new EngineSettings
                {
                  Enabled = source.Enabled,
                  CheckInterval = source.CheckInterval,
                  RunAt = source.RunAt,
                  WeeksInterval = source.WeeksInterval,
                  DayOfTheWeek = (DaysOfTheWeek)source.DayOfTheWeek
                };
    }

    /// <summary>
    /// Converts instance of <see cref="SettingsV2016SR1.UpdateStatus"/>
    /// to <see cref="UpdateStatus"/>
    /// </summary>
    public static UpdateStatus ToUpdateStatus(SettingsV2016SR1.EngineType engineType, SettingsV2016SR1.UpdateStatus source)
    {
      // Starts as null so that a null source status yields null without building an object.
      UpdateStatus target = null;
      if (source == null)
      {
        return target;
      }

      // Every converted status begins with StatusMessage set to DownloadNotStarted, whatever
      // message the source held.
      target = new UpdateStatus
               {
                 StatusMessage = StatusMessage.DownloadNotStarted
               };

      // The engine type selects whether the timing data is carried over. The three stacked case
      // labels share one body, which C# allows because the earlier sections are empty. For
      // example, Categorization copies LastUpdated and fills LastLocalEngineVersion from
      // LastServerEngineVersion, while ThreatTrack falls to default and keeps only the fixed
      // StatusMessage, leaving both fields at their default values.
      switch (engineType)
      {
        case SettingsV2016SR1.EngineType.BitDefender:
          //// no break

        case SettingsV2016SR1.EngineType.PatchFiles:
          //// no break

        case SettingsV2016SR1.EngineType.Categorization:
          target.LastUpdated = source.LastUpdated;
          target.LastLocalEngineVersion = source.LastServerEngineVersion;
          break;

        default:
          break;
      }

      return target;
    }

    /// <summary>
    /// Converts instance of <see cref="SettingsV2016SR1.SortInfo"/> to <see cref="SortInfo"/>.
    /// </summary>
    public static SortInfo ToSortInfo(SettingsV2016SR1.SortInfo source)
    {
      // SortColumn and SortDirection both use throwing switch maps, so an unmapped column or order
      // aborts the conversion of the report that owns this sort info.
      return source == null
              ? null
              : new SortInfo
                {
                  SortColumn = ToSortColumns(source.SortColumn),
                  SortDirection = ToSortOrder(source.SortDirection)
                };
    }

    /// <summary>
    /// Converts instance of <see cref="SettingsV2016SR1.DatabaseSettings"/> to <see cref="DatabaseSettings"/>.
    /// </summary>
    public static SettingsContainerV11.DatabaseSettings ConvertDatabaseSettings(SettingsV2016SR1.DatabaseSettings source)
    {
      // Connection values, including UserName and Password, are copied exactly as stored.
      // AuthentificationType and DatabaseType are mapped by switch and throw for any value outside
      // the listed members.
      return source == null
              ? null
              : new SettingsContainerV11.DatabaseSettings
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
    /// Converts instance of <see cref="SettingsV2016SR1.NotificationsSettingsData"/> to <see cref="NotificationsSettingsData"/>.
    /// </summary>
    public static NotificationsSettingsData ConvertNotificationsSettings(SettingsV2016SR1.NotificationsSettingsData source)
    {
      // SmtpServiceName is mapped by switch and throws for an unlisted provider. A null
      // RecipientsEmails list stays null, while a present list is copied into a new list;
      // credentials and the port are copied unchanged.
      return source == null
              ? null
              : new NotificationsSettingsData
                {
                  ServerName = source.ServerName,
                  SmtpServiceName = ToSmtpServerName(source.SmtpServiceName),
                  Port = source.Port,
                  EnableSsl = source.EnableSsl,
                  RequiresAuthentication = source.RequiresAuthentication,
                  RecipientsEmails = source.RecipientsEmails != null ? new System.Collections.Generic.List<string>(source.RecipientsEmails) : null,
                  FromEmailAddress = source.FromEmailAddress,
                  Username = source.Username,
                  Password = source.Password,
                  Version = source.Version
                };
    }

    /// <summary>
    /// Converts instance of <see cref="SettingsV2016SR1.Miscellaneous"/> to <see cref="Miscellaneous"/>.
    /// </summary>
    public static Miscellaneous ConvertMiscellaneousSettings(SettingsV2016SR1.Miscellaneous source)
    {
      // Only the first five values come from the source. The remaining four, including Version,
      // are fixed: ApprovalNotificationsEnabled is set to the string "true", the two display flags
      // get fixed booleans, and Version is always 2 whatever the source version was.
      return source == null
              ? null
              : new Miscellaneous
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
    /// Converts instance of <see cref="SettingsV2016SR1.ActivityLogging"/> to <see cref="ActivityLogging"/>.
    /// </summary>
    public static ActivityLogging ConvertActivityLoggingSettings(SettingsV2016SR1.ActivityLogging source)
    {
      // Retention days and both password fields are copied unchanged, with no range check on the
      // day counts.
      return source == null
              ? null
              : new ActivityLogging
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
    /// Converts instance of <see cref="SettingsV2016SR1.Licensing"/> to <see cref="Licensing"/>.
    /// </summary>
    public static Licensing ConvertLicensing(SettingsV2016SR1.Licensing source)
    {
      // Only the license key is carried over; nothing else on the source licensing object reaches
      // the target.
      return source == null
              ? null
              : new Licensing
                {
                  LicenseKey = source.LicenseKey
                };
    }

    /// <summary>
    /// Converts instance of <see cref="SettingsV2016SR1.Rule"/> to <see cref="Rule"/>.
    /// </summary>
    public static Rule ConvertRule(SettingsV2016SR1.Rule source)
    {
      // A null rule converts to null; every other path below builds a new Rule.
      if (source == null)
      {
        return null;
      }

      // Logs the rule name before any conversion starts, so a failure in a later helper follows
      // this log line for the same rule.
      Logger.Write("ConvertRule: {0}", source.RuleInfo.Name);

      // Destinations are converted before the object initializer, through the category-aware
      // helper, which may expand one category filter into several target filters and returns null
      // for an empty list.
      List<DestinationFilter> destinations = ToDestinationFilters(source.Destination);

      // AccessApprovalEnabled is derived from the source behavior rather than copied: a rule whose
      // Behavior is AlwaysAllow gets true, and Regular, Default, AlwaysBlock and TemporaryAllow
      // all get false. Null Actions, Source, FileTypes and Schedules stay null; present lists are
      // converted item by item, and unrecognized subtypes become null items.
      var target = new Rule
      {
        Action = ToFinalAction(source.Action),
        Actions = source.Actions != null ? source.Actions.Select(action => DataConversionHelper.ToExecutableAction(action)).ToList() : null,
        RuleInfo = ToRuleInfo(source.RuleInfo),
        Source = source.Source != null ? source.Source.Select(s => ToSourceFilter(s)).ToList() : null,
        Destination = destinations,
        FileTypes = source.FileTypes != null ? source.FileTypes.Select(filter => ToFileTypeFilter(filter)).ToList() : null,
        AVFilters = ToAvScanning(source.AVFilters),
        Schedules = source.Schedules != null ? source.Schedules.Select(schedule => DataConversionHelper.ToSchedulerFilter(schedule)).ToList() : null,
        AccessApprovalEnabled = source.RuleInfo.Behavior == SettingsV2016SR1.RuleBehavior.AlwaysAllow,
        Threshold = ToThreshold(source.Threshold),
        Version = source.Version
      };

      return target;
    }

    /// <summary>
    /// Converts instance of <see cref="SettingsV2016SR1.RemoteRule"/> to <see cref="RemoteRule"/>.
    /// </summary>
    public static RemoteRule ConvertRemoteRule(SettingsV2016SR1.RemoteRule source)
    {
      // A null remote rule converts to null.
      if (source == null)
      {
        return null;
      }

      // Uses the same category-aware destination conversion as ConvertRule, so an empty source
      // destination list also comes back as null here.
      List<DestinationFilter> destinations = ToDestinationFilters(source.Destination);

      // A remote rule carries fewer parts than a Rule: its Source list holds Windows identity
      // filters, and there are no actions, file types, AV filters, threshold or access approval
      // flag to convert.
      var target = new RemoteRule
      {
        Action = ToFinalAction(source.Action),
        RuleInfo = ToRuleInfo(source.RuleInfo),
        Source = source.Source != null ? source.Source.Select(s => ToWindowsIdentityFilter(s)).ToList() : null,
        Destination = destinations,
        Schedules = source.Schedules != null ? source.Schedules.Select(schedule => DataConversionHelper.ToSchedulerFilter(schedule)).ToList() : null,
        Version = source.Version
      };

      return target;
    }

    /// <summary>
    /// Converts list of destination filters, and performs category conversions declared in XmlModelMapping as well.
    /// There can be listed more than once, e.g. in both parent and child category.
    /// </summary>
    /// <param name="sourceDestination">
    /// Source destinations.
    /// </param>
    private static List<DestinationFilter> ToDestinationFilters(List<SettingsV2016SR1.DestinationFilter> sourceDestination)
    {
      // Both a null list and an empty list produce null, not an empty list, so a rule that had
      // zero destinations ends up with a null Destination.
      if (sourceDestination == null || sourceDestination.Count == 0)
      {
        return null;
      }

      // Collects the converted filters; its count can exceed the source count because category
      // filters may expand.
      var targetDestinations = new List<DestinationFilter>();

      // The source order is kept: each filter's results are appended before moving on to the next
      // one.
      foreach (var sourceFilter in sourceDestination)
      {
        // Single and multiple web category filters are handed to CategoriesConverter, which
        // returns a sequence that is appended as a whole. Every other subtype maps to exactly one
        // entry through ToDestinationFilter, and a subtype that method does not recognize adds a
        // null entry.
        if (sourceFilter is SettingsV2016SR1.WebCategoryFilter || sourceFilter is SettingsV2016SR1.MultipleWebCategoriesFilter)
        {
          //// processing categories
          targetDestinations.AddRange(CategoriesConverter.ConvertCategoryDestinationFilters(sourceFilter));
        }
        else
        {
          //// regular destination filters
          targetDestinations.Add(ToDestinationFilter(sourceFilter));
        }
      }

      // The combined list is replaced by the result of CategoriesConverter.RemoveDuplicates, since
      // the same category can arrive more than once, for example from both a parent and a child
      // category in the source.
      targetDestinations = CategoriesConverter.RemoveDuplicates(targetDestinations);
      return targetDestinations;
    }

    /// <summary>
    /// Converts instance of <see cref="SettingsV2016SR1.ProxySettingsData"/> to <see cref="ProxySettingsData"/>.
    /// </summary>
    public static ProxySettingsData ConvertProxySettingsData(SettingsV2016SR1.ProxySettingsData source)
    {
      // The two exception lists are copied into new lists, and a null source list becomes an empty
      // list. NetMask is not read from the source; it is always set to the fixed value shown.
      // NetworkConfiguration throws for any value other than SimpleProxy or GatewayMode.
      return source == null
                ? null
                : new ProxySettingsData
                  {
                    AuthenticationCacheInactiveUsersRemovalSec = source.AuthenticationCacheInactiveUsersRemovalSec,
                    AuthenticationEnabled = source.AuthenticationEnabled,
                    AuthenticationType = ToProxyAuthenticationType(source.AuthenticationType),
                    ChainedProxyData = ToChainedProxyData(source.ChainedProxyData),
                    HostsThatWillNotBeAuthenticated =
                      source.HostsThatWillNotBeAuthenticated != null
                              ? new System.Collections.Generic.List<string>(source.HostsThatWillNotBeAuthenticated)
                              : new System.Collections.Generic.List<string>(),
                    Interface = source.Interface,
                    IPsThatWillNotBeAuthenticated = source.IPsThatWillNotBeAuthenticated != null ? new System.Collections.Generic.List<string>(source.IPsThatWillNotBeAuthenticated) : new System.Collections.Generic.List<string>(),
                    ListenToAllInterfaces = source.ListenToAllInterfaces,
                    NetMask = "255.255.255.0",
                    NetworkConfiguration = ConvertNetworkConfiguration(source.NetworkConfiguration),
                    Port = source.Port,
                    UseWPADService = source.UseWPADService,
                    WPADType = ToWPADListeningType(source.WPADType)
                  };
    }

    private static WebMon.Upgrade.SettingsContainerV11.ProxyConfig.NetworkConfiguration ConvertNetworkConfiguration(SettingsV2016SR1.ProxyConfig.NetworkConfiguration networkConfiguration)
    {
      // Maps by member name rather than by numeric cast, so the two enums need not share
      // underlying values.
      switch (networkConfiguration)
      {
        case SettingsV2016SR1.ProxyConfig.NetworkConfiguration.SimpleProxy:
          return SettingsContainerV11.ProxyConfig.NetworkConfiguration.SimpleProxy;
        case SettingsV2016SR1.ProxyConfig.NetworkConfiguration.GatewayMode:
          return SettingsContainerV11.ProxyConfig.NetworkConfiguration.GatewayMode;
        default:
          // Any configuration other than the two handled above aborts the proxy settings
          // conversion with an exception naming the unknown value.
          throw new System.ArgumentOutOfRangeException(string.Format("unknown network configuration type: {0}", networkConfiguration));
      }
    }

    /// <summary>
    /// Converts instance of <see cref="SettingsV2016SR1.TransparentProxySettingsData"/> to <see cref="TransparentProxySettingsData"/>.
    /// </summary>
    public static TransparentProxySettingsData ConvertTransparentProxySettingsData(SettingsV2016SR1.TransparentProxySettingsData source)
    {
      // The two IP collections are assigned directly, not copied, so the target holds the source
      // collection objects; AuthenticationType goes through the throwing proxy authentication map.
      return source == null
                ? null
                : new TransparentProxySettingsData
                  {
                    AuthenticationEnabled = source.AuthenticationEnabled,
                    AuthenticationExceptedIPs = source.AuthenticationExceptedIPs,
                    AuthenticationType = ToProxyAuthenticationType(source.AuthenticationType),
                    Enabled = source.Enabled,
                    InheritGeneralProxyAuthSettings = source.InheritGeneralProxyAuthSettings,
                    TransparentProxyExceptedClientIPs = source.TransparentProxyExceptedClientIPs,
                    TransparentProxyPort = source.TransparentProxyPort
                  };
    }

    /// <summary>
    /// Converts instance of <see cref="SettingsV2016SR1.ProxyCacheSettingsData"/> to <see cref="ProxyCacheSettingsData"/>.
    /// </summary>
    public static ProxyCacheSettingsData ConvertProxyCacheSettings(SettingsV2016SR1.ProxyCacheSettingsData source)
    {
      // A null CacheWhiteList stays null here, unlike the proxy exception lists, which become
      // empty; a present whitelist is copied into a new list.
      return source == null
                ? null
                : new ProxyCacheSettingsData
                  {
                    CacheWhiteList =
                      source.CacheWhiteList != null
                              ? new System.Collections.Generic.List<string>(source.CacheWhiteList)
                              : null,
                    Enabled = source.Enabled,
                    Path = source.Path,
                    MaxSizeKb = source.MaxSizeKb
                  };
    }

    /// <summary>
    /// Converts instance of <see cref="SettingsV2016SR1.ProxyHttpsSettingsData"/> to <see cref="ProxyHttpsSettingsData"/>.
    /// </summary>
    public static ProxyHttpsSettingsData ConvertProxyHttpsSettings(SettingsV2016SR1.ProxyHttpsSettingsData source)
    {
      // Each of the three exception lists keeps null as null and is otherwise copied into a new
      // list. Certificate details go through ToCACertificateInformation, and the validity and
      // revocation options are copied unchanged.
      return source == null
                ? null
                : new ProxyHttpsSettingsData
                  {
                    InspectionEnabled = source.InspectionEnabled,
                    CACertificate = ToCACertificateInformation(source.CACertificate),
                    DisplayWarning = source.DisplayWarning,
                    IPsExcepted = source.IPsExcepted != null ? new System.Collections.Generic.List<string>(source.IPsExcepted) : null,
                    UsersExcepted = source.UsersExcepted != null ? new System.Collections.Generic.List<string>(source.UsersExcepted) : null,
                    DomainsExcepted = source.DomainsExcepted != null ? new System.Collections.Generic.List<string>(source.DomainsExcepted) : null,
                    BlockExpiredCertificates = source.BlockExpiredCertificates,
                    BlockNotYetValidCertificates = source.BlockNotYetValidCertificates,
                    CheckForCertificateRevocation = source.CheckForCertificateRevocation,
                    ExpiredCertExtendedValidityDays = source.ExpiredCertExtendedValidityDays,
                    SslProtocolForRemoteServers = source.SslProtocolForRemoteServers
                  };
    }

    /// <summary>
    /// Converts instance of <see cref="SettingsV2016SR1.ProxyHiddenSettingsData"/> to <see cref="ProxyHiddenSettingsData"/>.
    /// </summary>
    public static ProxyHiddenSettingsData ConvertProxyHiddenSettings(SettingsV2016SR1.ProxyHiddenSettingsData source)
    {
      // Only SetProxyHTTPHeaders is carried over.
      return source == null
                ? null
                : new ProxyHiddenSettingsData
                  {
                    SetProxyHTTPHeaders = source.SetProxyHTTPHeaders
                  };
    }

    /// <summary>
    /// Converts instance of <see cref="SettingsV2016SR1.SearchTermsSettingsData"/> to <see cref="SearchTermsSettingsData"/>.
    /// </summary>
    public static SearchTermsSettingsData ConvertSearchTermsSettings(SettingsV2016SR1.SearchTermsSettingsData source)
    {
      // The encrypted search settings are always created with DisableEncryptedGoogleSearch false
      // and read nothing from the source. A missing safe search or monitoring section gives false
      // for its enabled flag, and ExcludedUsers is null when either the section or its list is
      // missing; otherwise each user goes through ToUserEntity.
      return source == null ? null : new SearchTermsSettingsData
      {
        GoogleSearchSettings = new GoogleEncryptedSearchSettings { DisableEncryptedGoogleSearch = false },
        SafeSearchSettings = new SafeSearchSettingsData { IsSafeSearchEnabled = source.SafeSearchSettings == null ? false : source.SafeSearchSettings.IsSafeSearchEnabled },
        SearchTermsMonitoringSettings = new SearchTermsMonitoringSettings
        {
          Enabled = source.SearchTermsMonitoringSettings == null ? false : source.SearchTermsMonitoringSettings.Enabled,
          ExcludedUsers = source.SearchTermsMonitoringSettings == null
              || source.SearchTermsMonitoringSettings.ExcludedUsers == null
              ? null
              : source.SearchTermsMonitoringSettings.ExcludedUsers.Select(user => ToUserEntity(user)).ToList()
        },
        Version = source.Version
      };
    }

    public static SecurityEnginesSettings ConvertSecurityEnginesSettings(SettingsV2016SR1.SecurityEnginesSettings source)
    {
      // Both nested settings objects are always created, even when the source lacks them; in that
      // case every Kaspersky flag and both WebGrade flags become false. For example, a null
      // KasperskySettings gives IsKasperskyEnabled, BlockSuspicious, BlockCorrupted and
      // BlockPasswordProtected all false.
      return source == null
                ? null
                : new SecurityEnginesSettings
                  {
                    IsBitDefenderEnabled = source.IsBitDefenderEnabled,
                    IsAntiPhishingEnabled = source.IsAntiPhishingEnabled,
                    IsThreatTrackEnabled = source.IsThreatTrackEnabled,
                    KasperskySettings = new KasperskySettings
                                        {
                                          IsKasperskyEnabled = source.KasperskySettings == null ? false : source.KasperskySettings.IsKasperskyEnabled,
                                          BlockSuspicious = source.KasperskySettings == null ? false : source.KasperskySettings.BlockSuspicious,
                                          BlockCorrupted = source.KasperskySettings == null ? false : source.KasperskySettings.BlockCorrupted,
                                          BlockPasswordProtected = source.KasperskySettings == null ? false : source.KasperskySettings.BlockPasswordProtected
                                        },
                    WebGradeSettings = new WebGradeSettings
                                       {
                                         IsWebGradeEnabled = source.WebGradeSettings == null ? false : source.WebGradeSettings.IsWebGradeEnabled,
                                         IsOnlineLookupEnabled = source.WebGradeSettings == null ? false : source.WebGradeSettings.IsOnlineLookupEnabled
                                       },
                    Version = source.Version
                  };
    }

    /// <summary>
    /// Converts instance of <see cref="SettingsV2016SR1.AgentListenerSettings"/> to <see cref="AgentListenerSettings"/>.
    /// </summary>
    public static WebMon.Upgrade.SettingsContainerV11.AgentListenerSettings ConvertAgentListenerSettings(SettingsV2016SR1.AgentListenerSettings source)
    {
      // Ports, limits, folder and EncryptionKey are copied exactly as stored, with no validation
      // of ranges or formats.
      return source == null
                ? null
                : new SettingsContainerV11.AgentListenerSettings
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
    /// Converts instance of <see cref="SettingsV2016SR1.AgentsInfoData"/> to <see cref="AgentsInfoData"/>.
    /// </summary>
    public static AgentsInfoData ConvertAgentsInfoData(SettingsV2016SR1.AgentsInfoData source)
    {
      // A null AgentsInfo list stays null; otherwise each agent is converted in order through
      // ToAgentInfo.
      return source == null
                ? null
                : new AgentsInfoData
                  {
                    AgentsInfo = source.AgentsInfo != null ? source.AgentsInfo.Select(agent => ToAgentInfo(agent)).ToList() : null,
                    Version = source.Version
                  };
    }

    /// <summary>
    /// Converts instance of <see cref="SettingsV2016SR1.InfoModalFlags"/> to <see cref="InfoModalFlags"/>.
    /// </summary>
    public static InfoModalFlags ConvertInfoModalFlags(SettingsV2016SR1.InfoModalFlags source)
    {
      // A null flags object converts to null.
      if (source == null)
      {
        return null;
      }

      // Each tutorial and warning flag, HideDisabledPolicies and Version are copied one to one.
      var target = new InfoModalFlags
      {
        ShowCreatePolicyTutorial = source.ShowCreatePolicyTutorial,
        ShowEditPolicyTutorial = source.ShowEditPolicyTutorial,
        ShowManagePoliciesTutorial = source.ShowManagePoliciesTutorial,
        ShowWarningForBlacklist = source.ShowWarningForBlacklist,
        ShowWarningForDefaultPolicy = source.ShowWarningForDefaultPolicy,
        ShowWarningForProxyAuthOff = source.ShowWarningForProxyAuthOff,
        ShowWarningForWhitelist = source.ShowWarningForWhitelist,
        HideDisabledPolicies = source.HideDisabledPolicies,
        Version = source.Version
      };

      return target;
    }

    /// <summary>
    /// Converts instance of <see cref="SettingsV2016SR1.ExecutableAction"/> to <see cref="ExecutableAction"/>.
    /// </summary>
    public static ExecutableAction ToExecutableAction(SettingsV2016SR1.ExecutableAction source)
    {
      // Dispatches on the runtime subtype; a null action stays null.
      if (source == null)
      {
        return null;
      }
      else if (source is SettingsV2016SR1.LogAction)
      {
        // Only LogFullUrl is carried over for a log action.
        return new WebMon.Upgrade.SettingsContainerV11.LogAction
                {
                  LogFullUrl = (source as SettingsV2016SR1.LogAction).LogFullUrl
                };
      }
      else if (source is SettingsV2016SR1.QueryUpdateAction)
      {
        var input = source as SettingsV2016SR1.QueryUpdateAction;

        // The parameter name and value are copied unchanged.
        return new SettingsContainerV11.QueryUpdateAction
               {
                 ParameterName = input.ParameterName,
                 ParameterValue = input.ParameterValue
               };
      }
      else if (source is SettingsV2016SR1.AlertAction)
      {
        var input = source as SettingsV2016SR1.AlertAction;

        // A null AdministratorsEmails list stays null, while a present one is copied into a new
        // list. TimeInterval uses the throwing switch map, so an unmapped interval aborts the
        // conversion of the rule holding this action.
        return new SettingsContainerV11.AlertAction
               {
                 HitsThreshold = input.HitsThreshold,
                 SendNotificationCenterAlert = input.SendNotificationCenterAlert,
                 AdministratorMessage = input.AdministratorMessage,
                 AdministratorsEmails = input.AdministratorsEmails != null ? new System.Collections.Generic.List<string>(input.AdministratorsEmails) : null,
                 BreacherMessage = input.BreacherMessage,
                 TimeInterval = ToHitsTimeInterval(input.TimeInterval)
               };
      }
      else if (source is SettingsV2016SR1.LicenseExceptionAction)
      {
        // A license exception action has nothing to copy, so a fresh empty instance is returned.
        return new SettingsContainerV11.LicenseExceptionAction();
      }

      // An action whose subtype matches none of the checks above converts to null, which
      // ConvertRule then stores in its Actions list.
      return null;
    }

    /// <summary>
    /// Converts instance of <see cref="SettingsV2016SR1.RuleInfo"/> to <see cref="RuleInfo"/>.
    /// </summary>
    public static RuleInfo ToRuleInfo(SettingsV2016SR1.RuleInfo source)
    {
      // Behavior goes through ToRuleBehaviour and throws for an unlisted value; Id, Name,
      // Description, IsEnabled, LastModified and Priority are copied unchanged.
      return source == null
              ? null
              : new RuleInfo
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
    /// Converts instance of <see cref="SettingsV2016SR1.SourceFilter"/> to <see cref="SourceFilter"/>.
    /// </summary>
    public static SourceFilter ToSourceFilter(SettingsV2016SR1.SourceFilter source)
    {
      // A null source filter stays null in the converted Source list.
      if (source == null)
      {
        return null;
      }

      // Users, IP addresses, groups and expiry filters are recognized by runtime type, checked in
      // that order.
      if (source is SettingsV2016SR1.UserFilter)
      {
        var input = source as SettingsV2016SR1.UserFilter;

        // The SID, name and exclusion flag are copied unchanged.
        return new SettingsContainerV11.UserFilter
        {
          Sid = input.Sid,
          Name = input.Name,
          IsExcluded = input.IsExcluded
        };
      }
      else if (source is SettingsV2016SR1.IPAddressFilter)
      {
        // For addresses only AddressOrRange is read; the converted filter's IsExcluded is always
        // false, whatever the source object holds.
        var input = source as SettingsV2016SR1.IPAddressFilter;

        //// Exclusion has been implemented only with 2017 R4, but it seems that some older builds possibly included it.
        return new SettingsContainerV11.IPAddressFilter
               {
                 AddressOrRange = input.AddressOrRange,
                 IsExcluded = false
               };
      }
      else if (source is SettingsV2016SR1.GroupFilter)
      {
        var input = source as SettingsV2016SR1.GroupFilter;

        // Groups keep their SID, name and exclusion flag.
        return new SettingsContainerV11.GroupFilter
               {
                 Sid = input.Sid,
                 Name = input.Name,
                 IsExcluded = input.IsExcluded
               };
      }
      else if (source is SettingsV2016SR1.SchedulerExpiryFilter)
      {
        var input = source as SettingsV2016SR1.SchedulerExpiryFilter;

        // Only the expiry moment is carried over.
        return new SettingsContainerV11.SchedulerExpiryFilter { ExpireDateTime = input.ExpireDateTime };
      }

      // Any other subtype converts to null.
      return null;
    }

    /// <summary>
    /// Converts instance of <see cref="SettingsV2016SR1.DestinationFilter"/> to <see cref="DestinationFilter"/>.
    /// </summary>
    public static DestinationFilter ToDestinationFilter(SettingsV2016SR1.DestinationFilter source)
    {
      // A null destination stays null; ToDestinationFilters never passes web category filters
      // here, since they go to CategoriesConverter instead.
      if (source == null)
      {
        return null;
      }

      if (source is SettingsV2016SR1.UrlDestinationFilter)
      {
        var input = source as SettingsV2016SR1.UrlDestinationFilter;

        // The URL filter keeps its name and exclusion flag.
        return new SettingsContainerV11.UrlDestinationFilter
               {
                 Name = input.Name,
                 IsExcluded = input.IsExcluded
               };
      }
      else if (source is SettingsV2016SR1.ReputationIndexFilter)
      {
        // The reputation index filter has no direct V11 counterpart built here; its conversion is
        // handed entirely to ReputationIndexFilterConverter and its result is returned as is.
        var input = source as SettingsV2016SR1.ReputationIndexFilter;

        //// ReputationIndex is obsolete since product version 14.x (2015 R5)
        return ReputationIndexFilterConverter.Convert(input);
      }
      else if (source is SettingsV2016SR1.ApplicationFilter)
      {
        var input = source as SettingsV2016SR1.ApplicationFilter;

        // The application data is rebuilt through ToApplication, which fills some fields with
        // fixed defaults.
        return new SettingsContainerV11.ApplicationFilter
               {
                 ApplicationData = ToApplication(input.ApplicationData),
                 IsExcluded = input.IsExcluded
               };
      }
      else if (source is SettingsV2016SR1.ApplicationCategoryFilter)
      {
        var input = source as SettingsV2016SR1.ApplicationCategoryFilter;

        // Only Name is set on the converted application category filter.
        return new SettingsContainerV11.ApplicationCategoryFilter
               {
                 Name = input.Name
               };
      }
      else if (source is SettingsV2016SR1.MaliciousWebsitesFilter)
      {
        var input = source as SettingsV2016SR1.MaliciousWebsitesFilter;
        // The enabled flag is the only value carried over.
        return new SettingsContainerV11.MaliciousWebsitesFilter
               {
                 IsEnabled = input.IsEnabled
               };
      }
      else if (source is SettingsV2016SR1.DecomposedUrlFilter)
      {
        var input = source as SettingsV2016SR1.DecomposedUrlFilter;
        // Each of the four URL parts is copied through its own list helper, and each keeps null as
        // null.
        return new SettingsContainerV11.DecomposedUrlFilter
               {
                 Domains = DataConversionHelper.ToDomainsList(input.Domains),
                 Paths = DataConversionHelper.ToPathsList(input.Paths),
                 Queries = DataConversionHelper.ToQueriesList(input.Queries),
                 Schemes = DataConversionHelper.ToSchemesList(input.Schemes)
               };
      }

      // A subtype not matched above converts to null; ToDestinationFilters appends that null to
      // its result.
      return null;
    }

    /// <summary>
    /// Converts instance of <see cref="SettingsV2016SR1.Application"/> to <see cref="SettingsContainerV11.Application"/>.
    /// </summary>
    public static SettingsContainerV11.Application ToApplication(SettingsV2016SR1.Application source)
    {
      // Index, Reference and SoftwareFlags are not read from the source and are always set to the
      // fixed values shown, while the identifying and descriptive fields are copied.
      return source == null
               ? null
               : new SettingsContainerV11.Application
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
    /// Converts instance of <see cref="SettingsV2016SR1.DomainsList"/> to <see cref="SettingsContainerV11.DomainsList"/>.
    /// </summary>
    public static SettingsContainerV11.DomainsList ToDomainsList(SettingsV2016SR1.DomainsList source)
    {
      // A null list stays null, so DecomposedUrlFilter can distinguish a missing part from an
      // empty one.
      if (source == null)
      {
        return null;
      }

      // Builds a new V11 list and adds every string in source order, so duplicates and empty
      // entries are kept as they are.
      SettingsContainerV11.DomainsList target = new SettingsContainerV11.DomainsList();
      foreach (string item in source)
      {
        target.Add(item);
      }

      return target;
    }

    /// <summary>
    /// Converts instance of <see cref="SettingsV2016SR1.PathsList"/> to <see cref="SettingsContainerV11.PathsList"/>.
    /// </summary>
    public static SettingsContainerV11.PathsList ToPathsList(SettingsV2016SR1.PathsList source)
    {
      // A null paths list converts to null.
      if (source == null)
      {
        return null;
      }

      // Copies every path string in order into a new V11 list.
      SettingsContainerV11.PathsList target = new SettingsContainerV11.PathsList();
      foreach (string item in source)
      {
        target.Add(item);
      }

      return target;
    }

    /// <summary>
    /// Converts instance of <see cref="SettingsV2016SR1.QueriesList"/> to <see cref="SettingsContainerV11.QueriesList"/>.
    /// </summary>
    public static SettingsContainerV11.QueriesList ToQueriesList(SettingsV2016SR1.QueriesList source)
    {
      // A null queries list converts to null.
      if (source == null)
      {
        return null;
      }

      // Copies every query string in order into a new V11 list.
      SettingsContainerV11.QueriesList target = new SettingsContainerV11.QueriesList();
      foreach (string item in source)
      {
        target.Add(item);
      }

      return target;
    }

    /// <summary>
    /// Converts instance of <see cref="SettingsV2016SR1.SchemesList"/> to <see cref="SettingsContainerV11.SchemesList"/>.
    /// </summary>
    public static SettingsContainerV11.SchemesList ToSchemesList(SettingsV2016SR1.SchemesList source)
    {
      // A null schemes list converts to null.
      if (source == null)
      {
        return null;
      }

      // Copies every scheme string in order into a new V11 list.
      SettingsContainerV11.SchemesList target = new SettingsContainerV11.SchemesList();
      foreach (string item in source)
      {
        target.Add(item);
      }

      return target;
    }

    /// <summary>
    /// Converts instance of <see cref="SettingsV2016SR1.FileTypeFilter"/> to <see cref="FileTypeFilter"/>.
    /// </summary>
    public static FileTypeFilter ToFileTypeFilter(SettingsV2016SR1.FileTypeFilter source)
    {
      // A null file type filter stays null in the rule's FileTypes list.
      if (source == null)
      {
        return null;
      }

      if (source is SettingsV2016SR1.SingleFileTypeFilter)
      {
        // Direction comes from the base filter through the throwing direction map, and only
        // FileTypeId is read from the single-type subtype.
        return new SingleFileTypeFilter
               {
                 Direction = ToInetDirection(source.Direction),
                 FileTypeId = (source as SettingsV2016SR1.SingleFileTypeFilter).FileTypeId
               };
      }
      else if (source is SettingsV2016SR1.FileTypeCategoryFilter)
      {
        // Uses the same direction mapping and copies FileTypeCategoryId.
        return new FileTypeCategoryFilter
               {
                 Direction = ToInetDirection(source.Direction),
                 FileTypeCategoryId = (source as SettingsV2016SR1.FileTypeCategoryFilter).FileTypeCategoryId
               };
      }

      // An unrecognized file type filter subtype converts to null.
      return null;
    }

    /// <summary>
    /// Converts instance of <see cref="SettingsV2016SR1.AVScanning"/> to <see cref="AVScanning"/>.
    /// </summary>
    public static AVScanning ToAvScanning(SettingsV2016SR1.AVScanning source)
    {
      // VIPRE is folded into Bitdefender: the target flag is true when either source flag is set.
      // For example, ShouldUseBitdefender false and ShouldUseVIPRE true gives ShouldUseBitdefender
      // true.
      return source == null
               ? null
               : new AVScanning
               {
                 IsAVScanningEnabled = source.IsAVScanningEnabled,
                 ShouldUseDownloadWindow = source.ShouldUseDownloadWindow,
                 ShouldUseBitdefender = source.ShouldUseBitdefender || source.ShouldUseVIPRE,
                 ShouldUseKaspersky = source.ShouldUseKaspersky
               };
    }

    /// <summary>
    /// Converts instance of <see cref="SettingsV2016SR1.SchedulerFilter"/> to <see cref="SchedulerFilter"/>.
    /// </summary>
    public static SchedulerFilter ToSchedulerFilter(SettingsV2016SR1.SchedulerFilter source)
    {
      // Days are System.DayOfWeek values in both versions, so they are copied into a new list
      // without mapping; a null Days list stays null.
      return source == null
              ? null
              : new SchedulerFilter
                {
                  TimeRange = ToTimeInterval(source.TimeRange),
                  Days = source.Days != null ? new List<DayOfWeek>(source.Days) : null
                };
    }

    /// <summary>
    /// Converts instance of <see cref="SettingsV2016SR1.TimeInterval"/> to <see cref="TimeInterval"/>.
    /// </summary>
    internal static TimeInterval ToTimeInterval(SettingsV2016SR1.TimeInterval source)
    {
      // Start and End are copied unchanged, with no ordering check.
      return source == null
              ? null
              : new TimeInterval
              {
                Start = source.Start,
                End = source.End
              };
    }

    /// <summary>
    /// Converts instance of <see cref="SettingsV2016SR1.Threshold"/> to <see cref="Threshold"/>.
    /// </summary>
    public static Threshold ToThreshold(SettingsV2016SR1.Threshold source)
    {
      // A null threshold converts to null.
      if (source == null)
      {
        return null;
      }

      if (source is SettingsV2016SR1.BandwidthThreshold)
      {
        var input = source as SettingsV2016SR1.BandwidthThreshold;
        // The direction, interval and units each go through throwing switch maps, so an unmapped
        // value aborts the rule conversion; ThresholdValue is copied unchanged.
        return new WebMon.Upgrade.SettingsContainerV11.BandwidthThreshold
               {
                 Direction = ToInetDirection(input.Direction),
                 Interval = ToTimeIntervalType(input.Interval),
                 ThresholdValue = input.ThresholdValue,
                 Units = ToBandwidthDataUnits(input.Units)
               };
      }
      else if (source is SettingsV2016SR1.SurfTimeThreshold)
      {
        var input = source as SettingsV2016SR1.SurfTimeThreshold;
        // The surf time threshold has no direction; its interval and units use throwing maps and
        // its value is copied unchanged.
        return new WebMon.Upgrade.SettingsContainerV11.SurfTimeThreshold
               {
                 Interval = ToTimeIntervalType(input.Interval),
                 ThresholdValue = input.ThresholdValue,
                 Units = ToSurfTimeUnits(input.Units)
               };
      }

      // Any other threshold subtype converts to null.
      return null;
    }

    /// <summary>
    /// Converts instance of <see cref="SettingsV2016SR1.WindowsIdentityFilter"/> to <see cref="WindowsIdentityFilter"/>.
    /// </summary>
    public static WindowsIdentityFilter ToWindowsIdentityFilter(SettingsV2016SR1.WindowsIdentityFilter source)
    {
      // The identity's SID, name and exclusion flag are copied unchanged.
      return source == null
              ? null
              : new WindowsIdentityFilter
                {
                  Sid = source.Sid,
                  Name = source.Name,
                  IsExcluded = source.IsExcluded
                };
    }

    /// <summary>
    /// Converts instance of <see cref="SettingsV2016SR1.ChainedProxyData" /> to <see cref="ChainedProxyData" />.
    /// </summary>
    public static ChainedProxyData ToChainedProxyData(SettingsV2016SR1.ChainedProxyData source)
    {
      // The upstream proxy credentials are copied exactly as stored.
      return source == null
        ? null
        : new ChainedProxyData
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
    /// Converts instance of <see cref="SettingsV2016SR1.CACertificateInformation" /> to <see cref="CACertificateInformation" />.
    /// </summary>
    public static CACertificateInformation ToCACertificateInformation(SettingsV2016SR1.CACertificateInformation source)
    {
      // The certificate fields, including RawCACertificate and the expiration string, are carried
      // over as they are without being parsed.
      return source == null
                ? null
                : new CACertificateInformation
                  {
                    IssuerName = source.IssuerName,
                    EffectiveDate = source.EffectiveDate,
                    ExpirationDateString = source.ExpirationDateString,
                    RawCACertificate = source.RawCACertificate
                  };
    }

    /// <summary>
    /// Converts instance of <see cref="SettingsV2016SR1.UserEntity"/> to <see cref="UserEntity"/>.
    /// </summary>
    public static UserEntity ToUserEntity(SettingsV2016SR1.UserEntity source)
    {
      // EntityType uses the throwing switch map, so only User, Group and IpOrIpRange entities
      // convert.
      return source == null
                ? null
                : new UserEntity
                  {
                    EntityType = ToUserEntityType(source.EntityType),
                    Value = source.Value
                  };
    }

    /// <summary>
    /// Converts instance of <see cref="SettingsV2016SR1.AgentInfo" /> to <see cref="AgentInfo" />.
    /// </summary>
    public static AgentInfo ToAgentInfo(SettingsV2016SR1.AgentInfo source)
    {
      // A null IPs list stays null and a present one is copied into a new list; the other agent
      // fields are copied unchanged.
      return source == null
                ? null
                : new AgentInfo
                  {
                    ID = source.ID,
                    IPs = source.IPs != null ? new System.Collections.Generic.List<string>(source.IPs) : null,
                    Build = source.Build,
                    Hostname = source.Hostname,
                    LastRequest = source.LastRequest,
                    Outdated = source.Outdated,
                    Version = source.Version
                  };
    }
    #endregion

    #region Enum conversion

    /// <summary>
    /// Each enum map below works by member name, not by numeric cast, so the V11 enums need not
    /// share underlying values with V2016SR1. Any source value without a case, such as a number
    /// cast into the enum, throws ArgumentOutOfRangeException.
    /// </summary>
    public static DateRangeType ToDateRangeType(SettingsV2016SR1.DateRangeType dateRangeType)
    {
      switch (dateRangeType)
      {
        case SettingsV2016SR1.DateRangeType.Custom:
          return DateRangeType.Custom;
        case SettingsV2016SR1.DateRangeType.Today:
          return DateRangeType.Today;
        case SettingsV2016SR1.DateRangeType.ThisMonth:
          return DateRangeType.ThisMonth;
        case SettingsV2016SR1.DateRangeType.Yesterday:
          return DateRangeType.Yesterday;
        case SettingsV2016SR1.DateRangeType.LastMonth:
          return DateRangeType.LastMonth;
        case SettingsV2016SR1.DateRangeType.ThisWeek:
          return DateRangeType.ThisWeek;
        case SettingsV2016SR1.DateRangeType.LastWeek:
          return DateRangeType.LastWeek;
        default:
          throw new System.ArgumentOutOfRangeException("DateRangeType is not supported: " + dateRangeType);
      }
    }

    /// <summary>
    /// Only Bandwidth, Activity and Security reports are mapped; a report of any other type makes
    /// ConvertReportData and ToReportEntry throw.
    /// </summary>
    public static ReportType ToReportType(SettingsV2016SR1.ReportType reportType)
    {
      switch (reportType)
      {
        case SettingsV2016SR1.ReportType.Bandwidth:
          return ReportType.Bandwidth;
        case SettingsV2016SR1.ReportType.Activity:
          return ReportType.Activity;
        case SettingsV2016SR1.ReportType.Security:
          return ReportType.Security;
        default:
          throw new System.ArgumentOutOfRangeException("ReportType is not supported: " + reportType);
      }
    }

    /// <summary>
    /// All, Applications and WebSites are the only accepted data types.
    /// </summary>
    public static DataType ToDataType(SettingsV2016SR1.DataType dataType)
    {
      switch (dataType)
      {
        case SettingsV2016SR1.DataType.All:
          return DataType.All;
        case SettingsV2016SR1.DataType.Applications:
          return DataType.Applications;
        case SettingsV2016SR1.DataType.WebSites:
          return DataType.WebSites;
        default:
          throw new System.ArgumentOutOfRangeException("DataType is not supported: " + dataType);
      }
    }

    /// <summary>
    /// Used by both reports and basic data filters; all three constraint values map to members of
    /// the same name.
    /// </summary>
    public static BandwidthConstraints ToBandwidthConstraints(SettingsV2016SR1.BandwidthConstraints constraint)
    {
      switch (constraint)
      {
        case SettingsV2016SR1.BandwidthConstraints.NoConstraints:
          return BandwidthConstraints.NoConstraints;
        case SettingsV2016SR1.BandwidthConstraints.DownloadOnly:
          return BandwidthConstraints.DownloadOnly;
        case SettingsV2016SR1.BandwidthConstraints.UploadOnly:
          return BandwidthConstraints.UploadOnly;
        default:
          throw new System.ArgumentOutOfRangeException("BandwidthConstraints is not supported: " + constraint);
      }
    }

    /// <summary>
    /// Called only for a Metric that is present, since ConvertReportData keeps a null metric as
    /// null.
    /// </summary>
    public static Metric ToMetric(SettingsV2016SR1.Metric metric)
    {
      switch (metric)
      {
        case SettingsV2016SR1.Metric.Hits:
          return Metric.Hits;
        case SettingsV2016SR1.Metric.Bandwidth:
          return Metric.Bandwidth;
        case SettingsV2016SR1.Metric.BlockedHits:
          return Metric.BlockedHits;
        case SettingsV2016SR1.Metric.Download:
          return Metric.Download;
        case SettingsV2016SR1.Metric.Upload:
          return Metric.Upload;
        case SettingsV2016SR1.Metric.SurfTime:
          return Metric.SurfTime;
        default:
          throw new System.ArgumentOutOfRangeException("Metric is not supported: " + metric);
      }
    }

    /// <summary>
    /// Only Malicious and Infected map; any other value throws.
    /// </summary>
    public static SecurityType ToSecurityType(SettingsV2016SR1.SecurityType securityType)
    {
      switch (securityType)
      {
        case SettingsV2016SR1.SecurityType.Malicious:
          return SecurityType.Malicious;
        case SettingsV2016SR1.SecurityType.Infected:
          return SecurityType.Infected;
        default:
          throw new System.ArgumentOutOfRangeException("SecurityType is not supported: " + securityType);
      }
    }

    /// <summary>
    /// Filter, Security and Download map to members of the same name.
    /// </summary>
    public static PolicyType ToPolicyType(SettingsV2016SR1.PolicyType policyType)
    {
      switch (policyType)
      {
        case SettingsV2016SR1.PolicyType.Filter:
          return PolicyType.Filter;
        case SettingsV2016SR1.PolicyType.Security:
          return PolicyType.Security;
        case SettingsV2016SR1.PolicyType.Download:
          return PolicyType.Download;
        default:
          throw new System.ArgumentOutOfRangeException("PolicyType is not supported: " + policyType);
      }
    }

    /// <summary>
    /// None is mapped like any other format rather than treated as missing.
    /// </summary>
    public static ReportRenderFormat ToReportRenderFormat(SettingsV2016SR1.ReportRenderFormat format)
    {
      switch (format)
      {
        case SettingsV2016SR1.ReportRenderFormat.None:
          return ReportRenderFormat.None;
        case SettingsV2016SR1.ReportRenderFormat.Word:
          return ReportRenderFormat.Word;
        case SettingsV2016SR1.ReportRenderFormat.PDF:
          return ReportRenderFormat.PDF;
        case SettingsV2016SR1.ReportRenderFormat.Excel:
          return ReportRenderFormat.Excel;
        case SettingsV2016SR1.ReportRenderFormat.Image:
          return ReportRenderFormat.Image;
        default:
          throw new System.ArgumentOutOfRangeException("ReportRenderFormat is not supported: " + format);
      }
    }

    /// <summary>
    /// Every listed column maps to the member of the same name in the V11 enum; a column missing
    /// from this list throws and aborts the owning report.
    /// </summary>
    public static SortColumns ToSortColumns(SettingsV2016SR1.SortColumns column)
    {
      switch (column)
      {
        case SettingsV2016SR1.SortColumns.IP:
          return SortColumns.IP;
        case SettingsV2016SR1.SortColumns.Time:
          return SortColumns.Time;
        case SettingsV2016SR1.SortColumns.Message:
          return SortColumns.Message;
        case SettingsV2016SR1.SortColumns.UsersCount:
          return SortColumns.UsersCount;
        case SettingsV2016SR1.SortColumns.BlockedHitsCount:
          return SortColumns.BlockedHitsCount;
        case SettingsV2016SR1.SortColumns.SitesAccessedCount:
          return SortColumns.SitesAccessedCount;
        case SettingsV2016SR1.SortColumns.ComputerName:
          return SortColumns.ComputerName;
        case SettingsV2016SR1.SortColumns.PoliciesCount:
          return SortColumns.PoliciesCount;
        case SettingsV2016SR1.SortColumns.PolicyActionBlocked:
          return SortColumns.PolicyActionBlocked;
        case SettingsV2016SR1.SortColumns.PolicyActionLimited:
          return SortColumns.PolicyActionLimited;
        case SettingsV2016SR1.SortColumns.ID:
          return SortColumns.ID;
        case SettingsV2016SR1.SortColumns.InfectedCount:
          return SortColumns.InfectedCount;
        case SettingsV2016SR1.SortColumns.Bandwidth:
          return SortColumns.Bandwidth;
        case SettingsV2016SR1.SortColumns.URL:
          return SortColumns.URL;
        case SettingsV2016SR1.SortColumns.User:
          return SortColumns.User;
        case SettingsV2016SR1.SortColumns.PolicyActionWarned:
          return SortColumns.PolicyActionWarned;
        case SettingsV2016SR1.SortColumns.MaliciousCount:
          return SortColumns.MaliciousCount;
        case SettingsV2016SR1.SortColumns.Datastamp:
          return SortColumns.Datastamp;
        case SettingsV2016SR1.SortColumns.Quarantined:
          return SortColumns.Quarantined;
        case SettingsV2016SR1.SortColumns.Security:
          return SortColumns.Security;
        case SettingsV2016SR1.SortColumns.Filter:
          return SortColumns.Filter;
        case SettingsV2016SR1.SortColumns.Downloaded:
          return SortColumns.Downloaded;
        case SettingsV2016SR1.SortColumns.Uploaded:
          return SortColumns.Uploaded;
        case SettingsV2016SR1.SortColumns.Download:
          return SortColumns.Download;
        case SettingsV2016SR1.SortColumns.VirusName:
          return SortColumns.VirusName;
        case SettingsV2016SR1.SortColumns.StartTime:
          return SortColumns.StartTime;
        case SettingsV2016SR1.SortColumns.ThresholdType:
          return SortColumns.ThresholdType;
        case SettingsV2016SR1.SortColumns.ReputationIndex:
          return SortColumns.ReputationIndex;
        case SettingsV2016SR1.SortColumns.CurrentThresholdValue:
          return SortColumns.CurrentThresholdValue;
        case SettingsV2016SR1.SortColumns.ThresholdValue:
          return SortColumns.ThresholdValue;
        case SettingsV2016SR1.SortColumns.CategoryList:
          return SortColumns.CategoryList;
        case SettingsV2016SR1.SortColumns.Version:
          return SortColumns.Version;
        case SettingsV2016SR1.SortColumns.LastRequest:
          return SortColumns.LastRequest;
        case SettingsV2016SR1.SortColumns.FullUrl:
          return SortColumns.FullUrl;
        case SettingsV2016SR1.SortColumns.Policy:
          return SortColumns.Policy;
        case SettingsV2016SR1.SortColumns.PolicyAction:
          return SortColumns.PolicyAction;
        case SettingsV2016SR1.SortColumns.NrOfOutDatedAgents:
          return SortColumns.NrOfOutDatedAgents;
        case SettingsV2016SR1.SortColumns.Hostname:
          return SortColumns.Hostname;
        case SettingsV2016SR1.SortColumns.Name:
          return SortColumns.Name;
        case SettingsV2016SR1.SortColumns.NrOfUpToDateAgents:
          return SortColumns.NrOfUpToDateAgents;
        case SettingsV2016SR1.SortColumns.HitsCount:
          return SortColumns.HitsCount;
        case SettingsV2016SR1.SortColumns.Build:
          return SortColumns.Build;
        case SettingsV2016SR1.SortColumns.Metadata:
          return SortColumns.Metadata;
        case SettingsV2016SR1.SortColumns.SurfTime:
          return SortColumns.SurfTime;
        case SettingsV2016SR1.SortColumns.AlertType:
          return SortColumns.AlertType;
        default:
          throw new System.ArgumentOutOfRangeException("SortColumns is not supported: " + column);
      }
    }

    /// <summary>
    /// Ascending, descending and the default order all map by name.
    /// </summary>
    internal static SortOrder ToSortOrder(SettingsV2016SR1.SortOrder order)
    {
      switch (order)
      {
        case SettingsV2016SR1.SortOrder.SortAscending:
          return SortOrder.SortAscending;
        case SettingsV2016SR1.SortOrder.SortDescending:
          return SortOrder.SortDescending;
        case SettingsV2016SR1.SortOrder.SortDefault:
          return SortOrder.SortDefault;
        default:
          throw new System.ArgumentOutOfRangeException("SortOrder is not supported: " + order);
      }
    }

    /// <summary>
    /// Maps the six run types by name; each report entry converts its own value.
    /// </summary>
    internal static ScheduledRunType ToScheduledRunType(SettingsV2016SR1.ScheduledRunType type)
    {
      switch (type)
      {
        case SettingsV2016SR1.ScheduledRunType.RunOnce:
          return ScheduledRunType.RunOnce;
        case SettingsV2016SR1.ScheduledRunType.No:
          return ScheduledRunType.No;
        case SettingsV2016SR1.ScheduledRunType.Daily:
          return ScheduledRunType.Daily;
        case SettingsV2016SR1.ScheduledRunType.Weekly:
          return ScheduledRunType.Weekly;
        case SettingsV2016SR1.ScheduledRunType.Monthly:
          return ScheduledRunType.Monthly;
        case SettingsV2016SR1.ScheduledRunType.Yearly:
          return ScheduledRunType.Yearly;
        default:
          throw new System.ArgumentOutOfRangeException("ScheduledRunType is not supported: " + type);
      }
    }

    /// <summary>
    /// VIPRE is the only member that changes name: it becomes BitDefender, matching how
    /// ToAvScanning merges the two engine flags. Every other engine keeps its name.
    /// </summary>
    internal static EngineType ToEngineType(SettingsV2016SR1.EngineType type)
    {
      switch (type)
      {
        case SettingsV2016SR1.EngineType.ThreatTrack:
          return EngineType.ThreatTrack;
        case SettingsV2016SR1.EngineType.AntiPhishing:
          return EngineType.AntiPhishing;
        case SettingsV2016SR1.EngineType.VIPRE:
          return EngineType.BitDefender;
        case SettingsV2016SR1.EngineType.BitDefender:
          return EngineType.BitDefender;
        case SettingsV2016SR1.EngineType.PatchFiles:
          return EngineType.PatchFiles;
        case SettingsV2016SR1.EngineType.Categorization:
          return EngineType.Categorization;
        case SettingsV2016SR1.EngineType.Kaspersky:
          return EngineType.Kaspersky;
        default:
          throw new System.ArgumentOutOfRangeException("EngineType is not supported: " + type);
      }
    }

    /// <summary>
    /// Only Firebird and MsSql databases are accepted.
    /// </summary>
    internal static DatabaseType ToDatabaseType(SettingsV2016SR1.DatabaseType type)
    {
      switch (type)
      {
        case SettingsV2016SR1.DatabaseType.Firebird:
          return DatabaseType.Firebird;
        case SettingsV2016SR1.DatabaseType.MsSql:
          return DatabaseType.MsSql;
        default:
          throw new System.ArgumentOutOfRangeException("DatabseType is not supported: " + type);
      }
    }

    /// <summary>
    /// The three authentication kinds map to members of the same spelling.
    /// </summary>
    internal static AuthentificationType ToAuthenticationType(SettingsV2016SR1.AuthentificationType type)
    {
      switch (type)
      {
        case SettingsV2016SR1.AuthentificationType.SQLServerAuthentification:
          return AuthentificationType.SQLServerAuthentification;
        case SettingsV2016SR1.AuthentificationType.WindowsAuthentification:
          return AuthentificationType.WindowsAuthentification;
        case SettingsV2016SR1.AuthentificationType.FirebirdAuthentification:
          return AuthentificationType.FirebirdAuthentification;
        default:
          throw new System.ArgumentOutOfRangeException("AuthenticationType is not supported: " + type);   
      }
    }

    /// <summary>
    /// Maps the custom option and the three named providers by name.
    /// </summary>
    internal static SmtpServiceName ToSmtpServerName(SettingsV2016SR1.SmtpServiceName name)
    {
      switch (name)
      {
        case SettingsV2016SR1.SmtpServiceName.Custom:
          return SmtpServiceName.Custom;
        case SettingsV2016SR1.SmtpServiceName.Yahoo:
          return SmtpServiceName.Yahoo;
        case SettingsV2016SR1.SmtpServiceName.Google:
          return SmtpServiceName.Google;
        case SettingsV2016SR1.SmtpServiceName.Hotmail:
          return SmtpServiceName.Hotmail;
        default:
          throw new System.ArgumentOutOfRangeException("SmtpServerName is not supported: " + name);   
      }
    }

    /// <summary>
    /// Allow, Block, Warn and None map directly; used for both local and remote rules.
    /// </summary>
    internal static FinalAction ToFinalAction(SettingsV2016SR1.FinalAction action)
    {
      switch (action)
      {
        case SettingsV2016SR1.FinalAction.Allow:
          return FinalAction.Allow;
        case SettingsV2016SR1.FinalAction.Block:
          return FinalAction.Block;
        case SettingsV2016SR1.FinalAction.Warn:
          return FinalAction.Warn;
        case SettingsV2016SR1.FinalAction.None:
          return FinalAction.None;
        default:
          throw new System.ArgumentOutOfRangeException("FinalAction is not supported: " + action);   
      }
    }

    /// <summary>
    /// Five interval sizes, from minute to month, are mapped for alert actions.
    /// </summary>
    internal static HitsTimeInterval ToHitsTimeInterval(SettingsV2016SR1.HitsTimeInterval interval)
    {
      switch (interval)
      {
        case SettingsV2016SR1.HitsTimeInterval.Minute:
          return HitsTimeInterval.Minute;
        case SettingsV2016SR1.HitsTimeInterval.Month:
          return HitsTimeInterval.Month;
        case SettingsV2016SR1.HitsTimeInterval.Day:
          return HitsTimeInterval.Day;
        case SettingsV2016SR1.HitsTimeInterval.Hour:
          return HitsTimeInterval.Hour;
        case SettingsV2016SR1.HitsTimeInterval.Week:
          return HitsTimeInterval.Week;
        default:
          throw new System.ArgumentOutOfRangeException("HitsTimeInterval is not supported: " + interval);   
      }
    }

    /// <summary>
    /// Also decides, through the source value, AccessApprovalEnabled in ConvertRule.
    /// </summary>
    internal static RuleBehavior ToRuleBehaviour(SettingsV2016SR1.RuleBehavior behaviour)
    {
      switch (behaviour)
      {
        case SettingsV2016SR1.RuleBehavior.Regular:
          return RuleBehavior.Regular;
        case SettingsV2016SR1.RuleBehavior.Default:
          return RuleBehavior.Default;
        case SettingsV2016SR1.RuleBehavior.AlwaysAllow:
          return RuleBehavior.AlwaysAllow;
        case SettingsV2016SR1.RuleBehavior.AlwaysBlock:
          return RuleBehavior.AlwaysBlock;
        case SettingsV2016SR1.RuleBehavior.TemporaryAllow:
          return RuleBehavior.TemporaryAllow;
        default:
          throw new System.ArgumentOutOfRangeException("RuleBehaviour is not supported: " + behaviour);   
      }
    }

    /// <summary>
    /// Shared by file type filters and bandwidth thresholds.
    /// </summary>
    internal static InetDirection ToInetDirection(SettingsV2016SR1.InetDirection direction)
    {
      switch (direction)
      {
        case SettingsV2016SR1.InetDirection.Download:
          return InetDirection.Download;
        case SettingsV2016SR1.InetDirection.Upload:
          return InetDirection.Upload;
        case SettingsV2016SR1.InetDirection.All:
          return InetDirection.All;
        default:
          throw new System.ArgumentOutOfRangeException("InetDirection is not supported: " + direction);   
      }
    }

    /// <summary>
    /// Hourly through monthly intervals map by name for both threshold kinds.
    /// </summary>
    internal static TimeIntervalType ToTimeIntervalType(SettingsV2016SR1.TimeIntervalType type)
    {
      switch (type)
      {
        case SettingsV2016SR1.TimeIntervalType.Hourly:
          return TimeIntervalType.Hourly;
        case SettingsV2016SR1.TimeIntervalType.Daily:
          return TimeIntervalType.Daily;
        case SettingsV2016SR1.TimeIntervalType.Weekly:
          return TimeIntervalType.Weekly;
        case SettingsV2016SR1.TimeIntervalType.Monthly:
          return TimeIntervalType.Monthly;
        default:
          throw new System.ArgumentOutOfRangeException("TimeIntervalType is not supported: " + type);   
      }
    }

    /// <summary>
    /// Only GB, KB and MB are mapped; no unit scaling happens, so ThresholdValue keeps its number
    /// and its unit.
    /// </summary>
    internal static BandwithDataUnits ToBandwidthDataUnits(SettingsV2016SR1.BandwithDataUnits unit)
    {
      switch (unit)
      {
        case SettingsV2016SR1.BandwithDataUnits.GB:
          return BandwithDataUnits.GB;
        case SettingsV2016SR1.BandwithDataUnits.KB:
          return BandwithDataUnits.KB;
        case SettingsV2016SR1.BandwithDataUnits.MB:
          return BandwithDataUnits.MB;
        default:
          throw new System.ArgumentOutOfRangeException("BandwidthDataUnits is not supported: " + unit);   
      }
    }

    /// <summary>
    /// Hours and minutes are the only surf time units; the value is not converted between them.
    /// </summary>
    internal static SurfTimeUnits ToSurfTimeUnits(SettingsV2016SR1.SurfTimeUnits unit)
    {
      switch (unit)
      {
        case SettingsV2016SR1.SurfTimeUnits.Hours:
          return SurfTimeUnits.Hours;
        case SettingsV2016SR1.SurfTimeUnits.Minutes:
          return SurfTimeUnits.Minutes;
        default:
          throw new System.ArgumentOutOfRangeException("SurfTimeUnits is not supported: " + unit);   
      }
    }

    /// <summary>
    /// Used by both the general and the transparent proxy settings.
    /// </summary>
    internal static ProxyAuthenticationType ToProxyAuthenticationType(SettingsV2016SR1.ProxyAuthenticationType type)
    {
      switch (type)
      {
        case SettingsV2016SR1.ProxyAuthenticationType.Integrated:
          return ProxyAuthenticationType.Integrated;
        case SettingsV2016SR1.ProxyAuthenticationType.None:
          return ProxyAuthenticationType.None;
        case SettingsV2016SR1.ProxyAuthenticationType.Basic:
          return ProxyAuthenticationType.Basic;
        default:
          throw new System.ArgumentOutOfRangeException("ProxyAuthenticationType is not supported: " + type);   
      }
    }

    /// <summary>
    /// Only the two publish modes map.
    /// </summary>
    internal static WPADListeningType ToWPADListeningType(SettingsV2016SR1.WPADListeningType type)
    {
      switch (type)
      {
        case SettingsV2016SR1.WPADListeningType.PublishHostName:
          return WPADListeningType.PublishHostName;
        case SettingsV2016SR1.WPADListeningType.PublishIP:
          return WPADListeningType.PublishIP;
        default:
          throw new System.ArgumentOutOfRangeException("WPADListeningType is not supported: " + type);   
      }
    }

    /// <summary>
    /// Used for search terms excluded users.
    /// </summary>
    internal static UserEntityType ToUserEntityType(SettingsV2016SR1.UserEntityType type)
    {
      switch (type)
      {
        case SettingsV2016SR1.UserEntityType.User:
          return UserEntityType.User;
        case SettingsV2016SR1.UserEntityType.Group:
          return UserEntityType.Group;
        case SettingsV2016SR1.UserEntityType.IpOrIpRange:
          return UserEntityType.IpOrIpRange;
        default:
          throw new System.ArgumentOutOfRangeException("UserEntityType is not supported: " + type);   
      }
    }

    internal static FileType ToFileType(SettingsV2016SR1.FileType source)
    {
      // A null file type stays null in the converted list.
      if (source == null)
      {
        return null;
      }

      // The two plain string collections go through the generic copier with explicit type
      // arguments, while detected MIME types need their own helper because their items are
      // objects, not strings.
      return new FileType
             {
               DeclaredMimeTypes = ToStringCollectionChild<DeclaredMimeTypes, SettingsV2016SR1.DeclaredMimeTypes>(source.DeclaredMimeTypes),
               Description = source.Description,
               DetectedMimeTypes = ToDetectedMimeTypes(source.DetectedMimeTypes),
               Extensions = ToStringCollectionChild<Extensions, SettingsV2016SR1.Extensions>(source.Extensions),
               ID = source.ID,
               MimeTypeReported = source.MimeTypeReported,
               Name = source.Name
             };
    }

    internal static DetectedMimeTypes ToDetectedMimeTypes(SettingsV2016SR1.DetectedMimeTypes source)
    {
      // A null collection converts to null.
      if (source == null)
      {
        return null;
      }

      // Each detected MIME entry is rebuilt as a new V11 item carrying IsFinal and Mime, in the
      // source order.
      var target = new DetectedMimeTypes();
      foreach (var item in source)
      {
        target.Add(new DetectedMimeType { IsFinal = item.IsFinal, Mime = item.Mime });
      }

      return target;
    }

    /// <summary>
    /// Converts instance of <see cref="SettingsV2016SR1.StringCollectionChild"/> to <see cref="StringCollectionChild"/>.
    /// </summary>
    internal static D ToStringCollectionChild<D, S>(S source)
      where D : System.Collections.ObjectModel.Collection<string>, new()
      where S : System.Collections.ObjectModel.Collection<string>
    {
      // A null source gives null. The new() constraint on D lets the method create the target
      // collection, and the Collection<string> constraints let both sides be enumerated and filled
      // as strings.
      if (source == null)
      {
        return null;
      }

      // Copies every string in order into a fresh D; for example, an Extensions collection holding
      // two strings yields a V11 Extensions collection holding the same two strings in the same
      // order.
      var target = new D();
      foreach (string item in source)
      {
        target.Add(item);
      }

      return target;
    }
    #endregion
  }
}
