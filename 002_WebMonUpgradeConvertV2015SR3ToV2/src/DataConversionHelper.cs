/*
 * Translates settings objects from the older V2015SR3 contract namespace into the matching V2016
 * contract types, with one converter per type. Top-level Convert* methods each handle a whole
 * settings section. They pass nested objects to To* helpers, which in turn call small switch-based
 * enum mappers. Every object converter returns null for a null input, and most build fresh target
 * objects and lists instead of reusing source containers. The enum mappers throw
 * ArgumentOutOfRangeException for any value they do not list, and nothing here catches it, so one
 * unknown value aborts the enclosing top-level conversion. Fields that have no source counterpart
 * are filled with fixed defaults.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using WebMon.Upgrade.Common;
using V2015SR3 = WebMon.Upgrade.SettingsContainerV2015SR3;
using V2016 = WebMon.Upgrade.SettingsContainerV2016;

namespace WebMon.Upgrade.ConvertV2015SR3ToV2016
{
    /// <summary>
    /// This class provides conversion methods that convert data contract classes from version SR3 to version 2016
    /// </summary>
    static class DataConversionHelper
    {
        /// <summary>
        /// Builds a complete V2016 report from an SR3 report. Nested filters, schedule settings and
        /// sort info each go through their own converter, and each of those passes null through
        /// unchanged. ActionType is cast numerically. ReportType, BandwidthConstraints and Metric
        /// go through switch mappers that throw on unlisted values.
        /// </summary>
        public static V2016.ReportData ConvertReportData(V2015SR3.ReportData source)
        {
            // A null report yields null, and MakeIndividualSettings is then never called.
            if (source == null)
                return null;

            // ActionType is converted by an enum cast, which keeps the underlying integer and does
            // no range check, so it never throws. The result matches the SR3 value only as far as
            // both enums share numbers. Metric is nullable: null stays null, and only a present
            // value is mapped, e.g. SR3 Hits becomes V2016 Hits.
            var newReport = new V2016.ReportData()
            {
                ReportType = ToReportType(source.ReportType),
                reportId = source.reportId,
                reportTitle = source.reportTitle,
                IsCloned = source.IsCloned,
                IsFavorite = source.IsFavorite,
                IsFilterableByApplication = source.IsFilterableByApplication,
                IsFilterableByContentType = source.IsFilterableByContentType,
                ActionType = (V2016.ActionType)source.ActionType,
                BandwidthConstraints = ToBandwidthConstraints(source.BandwidthConstraints),
                Metric = source.Metric != null ? ToMetric(source.Metric.Value) : default(V2016.Metric?),
                templateId = source.templateId,
                RecordSetLimit = source.RecordSetLimit,
                ReporterDataFilter = ToReportDataFilter(source.ReporterDataFilter),
                ReporterSearchDataFilter = ToReporterSearchDataFilter(source.ReporterSearchDataFilter),
                ScheduledSettings = ToScheduledSettings(source.ScheduledSettings),
                SortInfo = ToSortInfo(source.SortInfo),
                version = source.version,
            };

            // MakeIndividualSettings receives the report only after the object initializer has
            // assigned every field above. Whatever it does therefore works on already converted
            // filters, schedule and sort info.
            ReportsBuilder.MakeIndividualSettings(newReport);

            return newReport;
        }

        /// <summary>
        /// Converts the report index. The list is rebuilt entry by entry through ToReportEntry, a
        /// null list stays null, and Version is copied unchanged. Null entries inside the list come
        /// out as null entries in the same positions.
        /// </summary>
        public static V2016.ReportsEntries ConvertReportEntries(V2015SR3.ReportsEntries source)
        {
            if (source == null)
                return null;

            return new V2016.ReportsEntries()
            {
                ReportsList = source.ReportsList != null
                    ? source.ReportsList.Select(entry => ToReportEntry(entry)).ToList()
                    : null,
                Version = source.Version
            };
        }

        /// <summary>
        /// Maps one report index entry. LastRun is always set to null rather than carried over, so
        /// every converted entry starts with no recorded last run. DateRangeType and
        /// ScheduledRunType go through switch mappers and throw on values they do not list, which
        /// stops the whole ConvertReportEntries call.
        /// </summary>
        public static V2016.ReportEntry ToReportEntry(V2015SR3.ReportEntry source)
        {
            if (source == null)
                return null;

            return new V2016.ReportEntry()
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
        /// Converts the report data filter. Include and Exclude both go through
        /// ToReportBasicDataFilter, so a missing side stays null while a present side always gets
        /// non-null lists. NameFilter is copied as-is, and the data type, date range type and date
        /// range each use their own converter.
        /// </summary>
        public static V2016.ReporterDataFilter ToReportDataFilter(V2015SR3.ReporterDataFilter source)
        {
            if (source == null)
                return null;

            return new V2016.ReporterDataFilter()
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
        /// Copies Start and End into a new V2016 range. No ordering check is made, so an End before
        /// Start passes through unchanged.
        /// </summary>
        public static V2016.DateRange ToDateRange(V2015SR3.DateRange source)
        {
            if (source == null)
                return null;

            return new V2016.DateRange()
            {
                Start = source.Start,
                End = source.End
            };
        }

        /// <summary>
        /// Every list in the result is a new List&lt;string&gt;, and a null source list becomes an
        /// empty list rather than null, so readers of the V2016 filter can enumerate each list
        /// without null checks. Nullable SecurityType and PolicyType stay null when absent and
        /// otherwise go through mappers that throw on unknown values. Action is an unchecked
        /// numeric enum cast.
        /// </summary>
        public static V2016.ReporterBasicDataFilter ToReportBasicDataFilter(V2015SR3.ReporterBasicDataFilter source)
        {
            if (source == null)
                return null;

            return new V2016.ReporterBasicDataFilter()
            {
                Action = (V2016.ActionType)source.Action,
                BandwidthConstraints = ToBandwidthConstraints(source.BandwidthConstraints),
                SecurityType = source.SecurityType != null ? ToSecurityType(source.SecurityType.Value) : default(V2016.SecurityType?),
                UserIds = source.UserIds == null ? new List<string>() : new List<string>(source.UserIds),

                // V2015_SR3 DomainIds are mapped to V2016 SiteIds
                SiteIds = source.DomainIds == null ? new List<string>() : new List<string>(source.DomainIds),
                WebCategoryIds = source.WebCategoryIds == null ? new List<string>() : new List<string>(source.WebCategoryIds),

                // V2015_SR3 does not use DomainIds, so V2016 DomainIds are all assigned to empty string list
                DomainIds = new List<string>(),
                ApplicationIds = source.ApplicationIds == null ? new List<string>() : new List<string>(source.ApplicationIds),
                AppCategoryIds = source.AppCategoryIds == null ? new List<string>() : new List<string>(source.AppCategoryIds),
                Groups = source.Groups == null ? new List<string>() : new List<string>(source.Groups),


                PolicyIds = source.PolicyIds == null ? new List<string>() : new List<string>(source.PolicyIds),
                PolicyType = source.PolicyType != null ? ToPolicyType(source.PolicyType.Value) : default(V2016.PolicyType?),
                FileTypeNames = source.FileTypeNames == null ? new List<string>() : new List<string>(source.FileTypeNames)
            };
        }

        /// <summary>
        /// Rebuilds the file types list by converting each entry through ToFileType. FileTypeList
        /// itself is read without a null check, so a present list object with a null FileTypeList
        /// makes Select throw ArgumentNullException.
        /// </summary>
        internal static V2016.FileTypesList ToFileTypesList(V2015SR3.FileTypesList source)
        {
            if (source == null)
                return null;

            return new V2016.FileTypesList()
            {
                FileTypeList = source.FileTypeList.Select(fileType => ToFileType(fileType)).ToList()
            };
        }

        /// <summary>
        /// Converts the search-term report filter. Both Include and Exclude go through
        /// ToReporterBasicSearchDataFilter, and ShouldMatchNameFilterExactly is carried over so
        /// exact-name matching keeps its setting.
        /// </summary>
        internal static V2016.ReporterSearchDataFilter ToReporterSearchDataFilter(V2015SR3.ReporterSearchDataFilter source)
        {
            if (source == null)
                return null;

            return new V2016.ReporterSearchDataFilter()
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
        /// Unlike ToReportBasicDataFilter, the four ID collections are assigned as they are,
        /// without building new lists and without replacing null by an empty list, so a null source
        /// collection stays null here.
        /// </summary>
        internal static V2016.ReporterBasicSearchDataFilter ToReporterBasicSearchDataFilter(V2015SR3.ReporterBasicSearchDataFilter source)
        {
            if (source == null)
                return null;

            return new V2016.ReporterBasicSearchDataFilter()
            {
                EngineIDs = source.EngineIDs,
                Groups = source.Groups,
                SearchTermIDs = source.SearchTermIDs,
                UserIDs = source.UserIDs
            };

        }

        /// <summary>
        /// Converts schedule settings. Each trigger kind has its own converter, and each returns
        /// null for a missing trigger, so only the triggers present in SR3 appear in the result. A
        /// null distribution list stays null; otherwise every distribution is converted in order.
        /// </summary>
        public static V2016.ScheduledSettings ToScheduledSettings(V2015SR3.ScheduledSettings source)
        {
            if (source == null)
                return null;

            return new V2016.ScheduledSettings()
            {
                enabled = source.enabled,
                RepeatEnds = source.RepeatEnds,
                Trigger = ToTrigger(source.Trigger),
                CustomTimeTrigger = ToCustomTimeTrigger(source.CustomTimeTrigger),
                DailyTrigger = ToDailyTrigger(source.DailyTrigger),
                WeeklyTrigger = ToWeeklyTrigger(source.WeeklyTrigger),
                MonthlyTrigger = ToMonthlyTrigger(source.MonthlyTrigger),
                ScheduleReportDistributions = source.ScheduleReportDistributions != null
                    ? source.ScheduleReportDistributions.Select(distr => ToScheduleReportDistribution(distr)).ToList()
                    : null
            };
        }

        /// <summary>
        /// Copies only the base trigger values RunAt and ExpireAt. Values specific to the trigger
        /// kinds are handled by the dedicated converters below, since ScheduledSettings keeps each
        /// kind in its own property.
        /// </summary>
        internal static V2016.Trigger ToTrigger(V2015SR3.Trigger source)
        {
            if (source == null)
                return null;

            return new V2016.Trigger()
            {
                RunAt = source.RunAt,
                ExpireAt = source.ExpireAt
            };
        }

        /// <summary>
        /// Builds the V2016 custom-time trigger from the base RunAt and ExpireAt plus RunEvery. A
        /// field added to the SR3 base trigger would need adding here and in the three sibling
        /// trigger converters, because none of them reuses ToTrigger.
        /// </summary>
        internal static V2016.CustomTimeTrigger ToCustomTimeTrigger(V2015SR3.CustomTimeTrigger source)
        {
            if (source == null)
                return null;

            return new V2016.CustomTimeTrigger()
            {
                // V2015SR3.Trigger base values
                RunAt = source.RunAt,
                ExpireAt = source.ExpireAt,

                // V2015SR3.CustomTimeTrigger own values
                RunEvery = source.RunEvery
            };
        }

        /// <summary>
        /// Same pattern as the custom-time trigger, with DaysInterval as the own value, copied
        /// without a range check.
        /// </summary>
        internal static V2016.DailyTrigger ToDailyTrigger(V2015SR3.DailyTrigger source)
        {
            if (source == null)
                return null;

            return new V2016.DailyTrigger()
            {
                // V2015SR3.Trigger base values
                RunAt = source.RunAt,
                ExpireAt = source.ExpireAt,

                // V2015SR3.DailyTrigger own values
                DaysInterval = source.DaysInterval
            };
        }

        /// <summary>
        /// DaysOfWeek is converted with a numeric enum cast. Whatever integer the SR3 value holds,
        /// including a combination of members, is kept unchanged in the V2016 enum. WeeksInterval
        /// is copied directly.
        /// </summary>
        internal static V2016.WeeklyTrigger ToWeeklyTrigger(V2015SR3.WeeklyTrigger source)
        {
            if (source == null)
                return null;

            return new V2016.WeeklyTrigger()
            {
                // V2015SR3.Trigger base values
                RunAt = source.RunAt,
                ExpireAt = source.ExpireAt,

                // V2015SR3.WeeklyTrigger own values
                DaysOfWeek = (V2016.DaysOfTheWeek)source.DaysOfWeek,
                WeeksInterval = source.WeeksInterval
            };
        }

        /// <summary>
        /// MonthsOfYear uses the same unchecked numeric cast as DaysOfWeek, and DayOfMonth is
        /// copied without validation.
        /// </summary>
        internal static V2016.MonthlyTrigger ToMonthlyTrigger(V2015SR3.MonthlyTrigger source)
        {
            if (source == null)
                return null;

            return new V2016.MonthlyTrigger()
            {
                // V2015SR3.Trigger base values
                RunAt = source.RunAt,
                ExpireAt = source.ExpireAt,

                // V2015SR3.MonthlyTrigger own values
                DayOfMonth = source.DayOfMonth,
                MonthsOfYear = (V2016.MonthsOfTheYear)source.MonthsOfYear
            };
        }

        /// <summary>
        /// Converts one distribution target. A null recipient list becomes an empty list, and
        /// SchedulerFormat goes through ToReportRenderFormat, which throws for an unlisted format.
        /// </summary>
        public static V2016.ScheduleReportDistribution ToScheduleReportDistribution(V2015SR3.ScheduleReportDistribution source)
        {
            if (source == null)
                return null;

            return new V2016.ScheduleReportDistribution()
            {
                enabled = source.enabled,
                emailRecepients = source.emailRecepients == null ? new List<string>() : new List<string>(source.emailRecepients),
                exportPath = source.exportPath,
                SchedulerFormat = ToReportRenderFormat(source.SchedulerFormat)
            };
        }


        /// <summary>
        /// Converts the authorization section. The rule list is read without a null check, so a
        /// non-null section with a null AuthorizationRulesList makes Select throw
        /// ArgumentNullException. Null rules inside the list stay null.
        /// </summary>
        public static V2016.AuthorizationSettingsData ConvertAuthorizationSettings(V2015SR3.AuthorizationSettingsData source)
        {
            if (source == null)
                return null;

            return new V2016.AuthorizationSettingsData()
            {
                Enabled = source.Enabled,
                Version = source.Version,
                AuthorizationRulesList = source.AuthorizationRulesList.Select(ar => ToAuthorizationRuleSettings(ar)).ToList()
            };
        }

        /// <summary>
        /// Converts one authorization rule. ApplyTo and ViewDataFor stay null when absent;
        /// otherwise each account in them is rebuilt through ToWindowsAccount, keeping order.
        /// </summary>
        private static V2016.AuthorizationRuleSettings ToAuthorizationRuleSettings(V2015SR3.AuthorizationRuleSettings source)
        {
            if (source == null)
                return null;

            return new V2016.AuthorizationRuleSettings()
            {
                Id = source.Id,
                Name = source.Name,
                Enabled = source.Enabled,
                AuthorizationAccess = ToAuthorizationAccess(source.AuthorizationAccess),
                ApplyTo = source.ApplyTo != null ? source.ApplyTo.Select(at => ToWindowsAccount(at)).ToList() : null,
                ViewDataFor = source.ViewDataFor != null ? source.ViewDataFor.Select(vd => ToWindowsAccount(vd)).ToList() : null
            };
        }

        /// <summary>
        /// Copies the seven access flags one to one. A flag that exists in only one version is not
        /// carried over unless it is added here.
        /// </summary>
        public static V2016.AuthorizationAccess ToAuthorizationAccess(V2015SR3.AuthorizationAccess source)
        {
            if (source == null)
                return null;

            return new V2016.AuthorizationAccess()
            {
                EditReports = source.EditReports,
                ViewDashboards = source.ViewDashboards,
                ViewQuotas = source.ViewQuotas,
                ViewRealTimeTraffic = source.ViewRealTimeTraffic,
                ViewReports = source.ViewReports,
                ViewSettings = source.ViewSettings,
                ViewQuarantine = source.ViewQuarantine
            };
        }

        /// <summary>
        /// Copies Sid, Name and IsGroup. The Sid is neither looked up nor validated.
        /// </summary>
        public static V2016.WindowsAccount ToWindowsAccount(V2015SR3.WindowsAccount source)
        {
            if (source == null)
                return null;

            return new V2016.WindowsAccount()
            {
                Sid = source.Sid,
                Name = source.Name,
                IsGroup = source.IsGroup
            };
        }

        /// <summary>
        /// Converts auto-update settings. A null engine list stays null, and each engine goes
        /// through ToAutoupdateEngineData, whose engine-type mapper throws for unlisted types.
        /// </summary>
        public static V2016.AutoUpdateSettings ConvertAutoupdateSettings(V2015SR3.AutoUpdateSettings source)
        {
            if (source == null)
                return null;

            return new V2016.AutoUpdateSettings()
            {
                NotifySuccessfulAppliedPatches = source.NotifySuccessfulAppliedPatches,
                NotifySuccessfulUpdatesForSecEngines = source.NotifySuccessfulUpdatesForSecEngines,
                NotifySuccessfulUpdatesForWebgrade = source.NotifySuccessfulUpdatesForWebgrade,
                Version = source.Version,
                Engines = source.Engines != null ? source.Engines.Select(engine => ToAutoupdateEngineData(engine)).ToList() : null
            };
        }

        /// <summary>
        /// UpdateStatus is given the SR3 engine type as well as the status, because ToUpdateStatus
        /// decides by engine type which fields to carry over.
        /// </summary>
        public static V2016.AutoUpdateEngineData ToAutoupdateEngineData(V2015SR3.AutoUpdateEngineData source)
        {
            if (source == null)
                return null;

            return new V2016.AutoUpdateEngineData()
            {
                EngineType = ToEngineType(source.EngineType),
                EngineSettings = ToEngineSettings(source.EngineSettings),
                UpdateStatus = ToUpdateStatus(source.EngineType, source.UpdateStatus)
            };

        }

        /// <summary>
        /// DayOfTheWeek is an unchecked numeric enum cast; the remaining values are copied
        /// directly.
        /// </summary>
        public static V2016.EngineSettings ToEngineSettings(V2015SR3.EngineSettings source)
        {
            if (source == null)
                return null;

            return new V2016.EngineSettings()
            {
                Enabled = source.Enabled,
                CheckInterval = source.CheckInterval,
                RunAt = source.RunAt,
                WeeksInterval = source.WeeksInterval,
                DayOfTheWeek = (V2016.DaysOfTheWeek)source.DayOfTheWeek
            };
        }

        /// <summary>
        /// A null status gives null. Otherwise a fresh status always starts as DownloadNotStarted,
        /// and LastUpdated and the engine version are copied only for the four engine types listed
        /// in the switch. For any other type, such as AntiPhishing or PatchFiles, those two fields
        /// are left unset.
        /// </summary>
        public static V2016.UpdateStatus ToUpdateStatus(V2015SR3.EngineType engineType, V2015SR3.UpdateStatus source)
        {
            // Starts as null so the early return below hands back null for a missing status.
            V2016.UpdateStatus newUpdateStatus = null;

            if (source == null)
                return newUpdateStatus;

            // The message is DownloadNotStarted for every non-null source, whatever status SR3
            // recorded.
            newUpdateStatus = new V2016.UpdateStatus() { StatusMessage = V2016.StatusMessage.DownloadNotStarted };
            // Types without a case fall out of the switch and keep the bare DownloadNotStarted
            // status.
            switch (engineType)
            {
                case V2015SR3.EngineType.BitDefender:
                case V2015SR3.EngineType.Kaspersky:
                case V2015SR3.EngineType.VIPRE:
                case V2015SR3.EngineType.Categorization:
                    // LastUpdated keeps its SR3 value. The value SR3 stored as
                    // LastServerEngineVersion is placed in LastLocalEngineVersion of the new
                    // status.
                    newUpdateStatus.LastUpdated = source.LastUpdated;
                    newUpdateStatus.LastLocalEngineVersion = source.LastServerEngineVersion;
                    break;
            }
            return newUpdateStatus;
        }

        /// <summary>
        /// Maps the sort column and the direction; both go through switch mappers that throw on
        /// unlisted values.
        /// </summary>
        public static V2016.SortInfo ToSortInfo(V2015SR3.SortInfo source)
        {
            if (source == null)
                return null;

            return new V2016.SortInfo()
            {
                SortColumn = ToSortColumns(source.SortColumn),
                SortDirection = ToSortOrder(source.SortDirection)
            };
        }

        /// <summary>
        /// Copies database connection settings. Server address, names, path and credentials move
        /// over unchanged. The authentication type and database type go through mappers that throw
        /// on unlisted values, which would abort this section's conversion.
        /// </summary>
        public static V2016.DatabaseSettings ConvertDatabaseSettings(V2015SR3.DatabaseSettings source)
        {
            if (source == null)
                return null;

            return new V2016.DatabaseSettings()
            {
                SQLServerAddress = source.SQLServerAddress,
                DatabaseName = source.DatabaseName,
                EmbededDatabasePath = source.EmbededDatabasePath,
                AuthentificationType = ToAuthenticationType(source.AuthentificationType),
                DatabaseType = ToDatabaseType(source.DatabaseType),
                UserName = source.UserName,
                Password = source.Password,
                Version = source.Version,
            };
        }

        /// <summary>
        /// Converts notification settings. The recipient list is copied into a new list when
        /// present and left null when absent, and the service name goes through ToSmtpServerName.
        /// </summary>
        public static V2016.NotificationsSettingsData ConvertNotificationsSettings(V2015SR3.NotificationsSettingsData source)
        {
            if (source == null)
                return null;

            return new V2016.NotificationsSettingsData()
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
        /// Most fields are copied, but several are fixed. ApprovalNotificationsEnabled is the
        /// string "true", the two display flags get constant values, and Version is always 2
        /// instead of the source version. DalUpdateStatus is text in SR3 and an int in V2016.
        /// </summary>
        public static V2016.Miscellaneous ConvertMiscellaneousSettings(V2015SR3.Miscellaneous source)
        {
            if (source == null)
                return null;

            // int.Parse turns DalUpdateStatus text such as "3" into 3. A null value throws
            // ArgumentNullException and non-numeric text throws FormatException; neither is caught
            // here.
            return new V2016.Miscellaneous()
            {
                DalUpdateStatus = int.Parse(source.DalUpdateStatus),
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
        /// Copies activity logging settings, including both password values, without any
        /// transformation.
        /// </summary>
        public static V2016.ActivityLogging ConvertActivityLoggingSettings(V2015SR3.ActivityLogging source)
        {
            if (source == null)
                return null;

            return new V2016.ActivityLogging()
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
        /// Only the license key carries over.
        /// </summary>
        public static V2016.Licensing ConvertLicensing(V2015SR3.Licensing source)
        {
            if (source == null)
                return null;

            return new V2016.Licensing()
            {
                LicenseKey = source.LicenseKey
            };
        }

        /// <summary>
        /// Copies the tutorial and warning flags and the version unchanged.
        /// </summary>
        public static V2016.InfoModalFlags ConvertInfoModalFlags(V2015SR3.InfoModalFlags source)
        {
            if (source == null)
                return null;

            return new V2016.InfoModalFlags()
            {
                ShowCreatePolicyTutorial = source.ShowCreatePolicyTutorial,
                ShowEditPolicyTutorial = source.ShowEditPolicyTutorial,
                ShowWarningForDefaultPolicy = source.ShowWarningForDefaultPolicy,
                ShowWarningForWhitelist = source.ShowWarningForWhitelist,
                ShowWarningForBlacklist = source.ShowWarningForBlacklist,
                ShowWarningForProxyAuthOff = source.ShowWarningForProxyAuthOff,
                HideDisabledPolicies = source.HideDisabledPolicies,
                Version = source.Version
            };
        }

        /// <summary>
        /// Converts one rule with its actions, filters, schedules and threshold. Each list stays
        /// null when absent, and entries of an unrecognised subtype become null entries in the
        /// converted lists.
        /// </summary>
        public static V2016.Rule ConvertRule(V2015SR3.Rule source)
        {
            if (source == null)
                return null;

            // Logs the rule name before converting. RuleInfo is dereferenced here and again for
            // AccessApprovalEnabled, so a rule with null RuleInfo throws NullReferenceException at
            // this point.
            Logger.Write("ConvertRule: {0}", source.RuleInfo.Name);

            // AccessApprovalEnabled is derived rather than copied: it is true only when the SR3
            // behavior is AlwaysAllow. A Regular, Default or AlwaysBlock rule converts with it
            // false.
            return new V2016.Rule()
            {
                Action = ToFinalAction(source.Action),
                Actions = source.Actions != null ? source.Actions.Select(action => ToExecutableAction(action)).ToList() : null,
                RuleInfo = ToRuleInfo(source.RuleInfo),
                Source = source.Source != null ? source.Source.Select(s => ToSourceFilter(s)).ToList() : null,
                Destination = source.Destination != null ? source.Destination.Select(d => ToDestinationFilter(d)).ToList() : null,
                FileTypes = source.FileTypes != null ? source.FileTypes.Select(filter => ToFileTypeFilter(filter)).ToList() : null,
                AVFilters = ToAvScanning(source.AVFilters),
                Schedules = source.Schedules != null ? source.Schedules.Select(schedule => ToSchedulerFilter(schedule)).ToList() : null,
                AccessApprovalEnabled = source.RuleInfo.Behavior == V2015SR3.RuleBehavior.AlwaysAllow,
                Threshold = ToThreshold(source.Threshold),
                Version = source.Version
            };
        }

        /// <summary>
        /// Converts a remote rule. Its Source entries use ToWindowsIdentityFilter rather than
        /// ToSourceFilter, and it carries no actions, file types, scanning settings or threshold.
        /// </summary>
        public static V2016.RemoteRule ConvertRemoteRule(V2015SR3.RemoteRule source)
        {
            if (source == null)
                return null;

            return new V2016.RemoteRule()
            {
                Action = ToFinalAction(source.Action),
                RuleInfo = ToRuleInfo(source.RuleInfo),
                Source = source.Source != null ? source.Source.Select(s => ToWindowsIdentityFilter(s)).ToList() : null,
                Destination = source.Destination != null ? source.Destination.Select(d => ToDestinationFilter(d)).ToList() : null,
                Schedules = source.Schedules != null ? source.Schedules.Select(schedule => ToSchedulerFilter(schedule)).ToList() : null,
                Version = source.Version
            };
        }

        /// <summary>
        /// Carries the existing proxy settings over and fills every property that SR3 lacks with
        /// the fixed default marked inline. The IP list for unauthenticated clients becomes an
        /// empty list when SR3 has none. The authentication type, network configuration and WPAD
        /// type go through mappers that throw on unlisted values.
        /// </summary>
        public static V2016.ProxySettingsData ConvertProxySettingsData(V2015SR3.ProxySettingsData source)
        {
            if (source == null)
                return null;

            return new V2016.ProxySettingsData
            {
                AuthenticationCacheInactiveUsersRemovalSec = 150, // new in Webmon v2016
                AuthenticationEnabled = source.AuthenticationEnabled,
                AuthenticationType = ToProxyAuthenticationType(source.AuthenticationType),
                ChainedProxyData = ToChainedProxyData(source.ChainedProxyData),
                HostsThatWillNotBeAuthenticated = new List<string>(), // new in Webmon v2016
                InheritGeneralProxyAuthSettings = true, // new in Webmon v2016
                Interface = source.Interface,
                IPsThatWillNotBeAuthenticated = source.IPsThatWillNotBeAuthenticated != null ? new List<string>(source.IPsThatWillNotBeAuthenticated) : new List<string>(),
                IsTransparentProxyActive = false, // new in Webmon v2016
                ListenToAllInterfaces = source.ListenToAllInterfaces,
                NetMask = "255.255.255.0", // Webmon 2015 SR3 DOM does not contain this, but WebMon 2016 DOM does
                NetworkConfiguration = ConvertNetworkConfiguration(source.NetworkConfiguration),
                Port = source.Port,
                TransparentAuthenticationExceptedIPs = new List<string>(), // new in Webmon v2016
                TransparentAuthenticationType = V2016.ProxyAuthenticationType.None, // new in Webmon v2016
                TransparentProxyExceptedClientIPs = new List<string>(), // new in Webmon v2016
                TransparentProxyPort = 8082, // new in Webmon v2016
                UseWPADService = source.UseWPADService,
                WPADType = ToWPADListeningType(source.WPADType),
            };
        }

        /// <summary>
        /// Maps the two known network configurations by name. Any other value throws
        /// ArgumentOutOfRangeException, which aborts the whole proxy settings conversion.
        /// </summary>
        private static V2016.ProxyConfig.NetworkConfiguration ConvertNetworkConfiguration(V2015SR3.NetworkConfiguration networkConfiguration)
        {
            switch (networkConfiguration)
            {
                case V2015SR3.NetworkConfiguration.SimpleProxy:
                    return V2016.ProxyConfig.NetworkConfiguration.SimpleProxy;
                case V2015SR3.NetworkConfiguration.GatewayMode:
                    return V2016.ProxyConfig.NetworkConfiguration.GatewayMode;
                default:
                    throw new ArgumentOutOfRangeException(string.Format("unknown network configuration type: {0}", networkConfiguration));
            }
        }

        /// <summary>
        /// Copies the cache enabled flag, path and size limit unchanged.
        /// </summary>
        public static V2016.ProxyCacheSettingsData ConvertProxyCacheSettings(V2015SR3.ProxyCacheSettingsData source)
        {
            if (source == null)
                return null;

            return new V2016.ProxyCacheSettingsData()
            {
                Enabled = source.Enabled,
                Path = source.Path,
                MaxSizeKb = source.MaxSizeKb,
            };
        }
        /// <summary>
        /// Each exception list is copied into a new list when present and stays null when absent,
        /// unlike the report filters, which turn null into an empty list.
        /// </summary>
        public static V2016.ProxyHttpsSettingsData ConvertProxyHttpsSettings(V2015SR3.ProxyHttpsSettingsData source)
        {
            if (source == null)
                return null;

            return new V2016.ProxyHttpsSettingsData()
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
                SslProtocolForRemoteServers = source.SslProtocolForRemoteServers,
            };
        }
        /// <summary>
        /// Carries over the single hidden setting.
        /// </summary>
        public static V2016.ProxyHiddenSettingsData ConvertProxyHiddenSettings(V2015SR3.ProxyHiddenSettingsData source)
        {
            if (source == null)
                return null;

            return new V2016.ProxyHiddenSettingsData()
            {
                SetProxyHTTPHeaders = source.SetProxyHTTPHeaders,
            };
        }


        /// <summary>
        /// Always builds all three nested settings objects, even when SR3 lacks the matching
        /// section, so the result never has null children. Missing sections fall back to false, and
        /// the disable-encrypted-search flag is always false. ExcludedUsers is null unless both the
        /// monitoring section and its user list exist.
        /// </summary>
        public static V2016.SearchTermsSettingsData ConvertSearchTermsSettings(V2015SR3.SearchTermsSettingsData source)
        {
            if (source == null)
                return null;

            return new V2016.SearchTermsSettingsData()
            {
                GoogleSearchSettings = new V2016.GoogleEncryptedSearchSettings()
                {
                    DisableEncryptedGoogleSearch = false
                },

                SafeSearchSettings = new V2016.SafeSearchSettingsData()
                {
                    IsSafeSearchEnabled = source.SafeSearchSettings != null ? source.SafeSearchSettings.IsSafeSearchEnabled : false
                },

                SearchTermsMonitoringSettings = new V2016.SearchTermsMonitoringSettings()
                {
                    Enabled = source.SearchTermsMonitoringSettings != null ? source.SearchTermsMonitoringSettings.Enabled : false,
                    ExcludedUsers = source.SearchTermsMonitoringSettings != null && source.SearchTermsMonitoringSettings.ExcludedUsers != null
                        ? source.SearchTermsMonitoringSettings.ExcludedUsers.Select(user => ToUserEntity(user)).ToList()
                        : null
                },

                Version = source.Version
            };
        }

        /// <summary>
        /// Copies the top-level engine flags directly and always creates both nested settings
        /// objects. Each nested flag is false when its SR3 section is null, so a missing section
        /// reads as fully disabled.
        /// </summary>
        public static V2016.SecurityEnginesSettings ConvertSecurityEnginesSettings(V2015SR3.SecurityEnginesSettings source)
        {
            if (source == null)
                return null;

            return new V2016.SecurityEnginesSettings()
            {
                IsBitDefenderEnabled = source.IsBitDefenderEnabled,
                IsVipreEnabled = source.IsVipreEnabled,
                IsAntiPhishingEnabled = source.IsAntiPhishingEnabled,
                IsThreatTrackEnabled = source.IsThreatTrackEnabled,
                KasperskySettings = new V2016.KasperskySettings()
                {
                    IsKasperskyEnabled = source.KasperskySettings != null ? source.KasperskySettings.IsKasperskyEnabled : false,
                    BlockSuspicious = source.KasperskySettings != null ? source.KasperskySettings.BlockSuspicious : false,
                    BlockCorrupted = source.KasperskySettings != null ? source.KasperskySettings.BlockCorrupted : false,
                    BlockPasswordProtected = source.KasperskySettings != null ? source.KasperskySettings.BlockPasswordProtected : false
                },

                WebGradeSettings = new V2016.WebGradeSettings()
                {
                    IsWebGradeEnabled = source.WebGradeSettings != null ? source.WebGradeSettings.IsWebGradeEnabled : false,
                    IsOnlineLookupEnabled = source.WebGradeSettings != null ? source.WebGradeSettings.IsOnlineLookupEnabled : false
                },

                Version = source.Version
            };
        }

        /// <summary>
        /// Copies the listener settings field for field, including the encryption key, without
        /// validation.
        /// </summary>
        public static V2016.AgentListenerSettings ConvertAgentListenerSettings(V2015SR3.AgentListenerSettings source)
        {
            if (source == null)
                return null;

            return new V2016.AgentListenerSettings()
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
        /// A null agent list stays null; otherwise each agent is converted in order through
        /// ToAgentInfo.
        /// </summary>
        public static V2016.AgentsInfoData ConvertAgentsInfoData(V2015SR3.AgentsInfoData source)
        {
            if (source == null)
                return null;

            return new V2016.AgentsInfoData()
            {
                AgentsInfo = source.AgentsInfo != null ? source.AgentsInfo.Select(agent => ToAgentInfo(agent)).ToList() : null,
                Version = source.Version
            };
        }


        /// <summary>
        /// Dispatches on the runtime type of the action, testing four known action types in order;
        /// the first match wins and any other type yields null. A license exception action has no
        /// fields to copy, so an empty V2016 instance is returned for it.
        /// </summary>
        public static V2016.ExecutableAction ToExecutableAction(V2015SR3.ExecutableAction source)
        {
            if (source == null)
                return null;
            if (source is V2015SR3.LogAction)
            {
                return new V2016.LogAction()
                {
                    LogFullUrl = (source as V2015SR3.LogAction).LogFullUrl,
                };
            }
            // Query update actions keep their parameter name and value.
            if (source is V2015SR3.QueryUpdateAction)
            {
                var concreteSource = source as V2015SR3.QueryUpdateAction;
                return new V2016.QueryUpdateAction()
                {
                    ParameterName = concreteSource.ParameterName,
                    ParameterValue = concreteSource.ParameterValue
                };
            }
            // Alert actions copy their threshold, messages and notification flag. The
            // administrator address list is copied into a new list or left null. TimeInterval goes
            // through ToHitsTimeInterval, which throws for unlisted intervals.
            if (source is V2015SR3.AlertAction)
            {
                var concreteSource = source as V2015SR3.AlertAction;
                return new V2016.AlertAction()
                {
                    HitsThreshold = concreteSource.HitsThreshold,
                    SendNotificationCenterAlert = concreteSource.SendNotificationCenterAlert,
                    AdministratorMessage = concreteSource.AdministratorMessage,
                    AdministratorsEmails = concreteSource.AdministratorsEmails != null ? new List<string>(concreteSource.AdministratorsEmails) : null,
                    BreacherMessage = concreteSource.BreacherMessage,
                    TimeInterval = ToHitsTimeInterval(concreteSource.TimeInterval)
                };
            }
            if (source is V2015SR3.LicenseExceptionAction)
            {
                return new V2016.LicenseExceptionAction()
                {
                };
            }

            // Unknown action types fall through to null instead of throwing, so the action list
            // built in ConvertRule can hold nulls.
            return null;
        }

        /// <summary>
        /// Copies rule metadata. Behavior is the only value that is mapped, through
        /// ToRuleBehaviour, which throws on unlisted behaviors.
        /// </summary>
        public static V2016.RuleInfo ToRuleInfo(V2015SR3.RuleInfo source)
        {
            if (source == null)
                return null;

            return new V2016.RuleInfo()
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
        /// Uses the same runtime-type dispatch as ToExecutableAction. User, IP address, group and
        /// expiry filters are rebuilt, and any other type becomes null.
        /// </summary>
        public static V2016.SourceFilter ToSourceFilter(V2015SR3.SourceFilter source)
        {
            if (source == null)
                return null;

            // User filters keep Sid, Name and IsExcluded; group filters below copy the same three
            // fields.
            if (source is V2015SR3.UserFilter)
            {
                var concreteSource = source as V2015SR3.UserFilter;
                return new V2016.UserFilter()
                {
                    Sid = concreteSource.Sid,
                    Name = concreteSource.Name,
                    IsExcluded = concreteSource.IsExcluded
                };
            }
            // IP filters carry only the address-or-range value, copied without parsing.
            if (source is V2015SR3.IPAddressFilter)
            {
                var concreteSource = source as V2015SR3.IPAddressFilter;
                return new V2016.IPAddressFilter()
                {
                    AddressOrRange = concreteSource.AddressOrRange
                };
            }
            if (source is V2015SR3.GroupFilter)
            {
                var concreteSource = source as V2015SR3.GroupFilter;
                return new V2016.GroupFilter()
                {
                    Sid = concreteSource.Sid,
                    Name = concreteSource.Name,
                    IsExcluded = concreteSource.IsExcluded
                };
            }
            // Expiry filters keep their expiry date and time.
            if (source is V2015SR3.SchedulerExpiryFilter)
            {
                var concreteSource = source as V2015SR3.SchedulerExpiryFilter;
                return new V2016.SchedulerExpiryFilter
                {
                    ExpireDateTime = concreteSource.ExpireDateTime
                };
            }
            return null;
        }

        /// <summary>
        /// Rebuilds destination filters by runtime type across eight known kinds. Categories and
        /// applications are converted through their own helpers, and any other kind returns null.
        /// </summary>
        public static V2016.DestinationFilter ToDestinationFilter(V2015SR3.DestinationFilter source)
        {
            if (source == null)
                return null;

            // URL destination filters keep only Name and IsExcluded.
            if (source is V2015SR3.UrlDestinationFilter)
            {
                var concreteSource = source as V2015SR3.UrlDestinationFilter;
                return new V2016.UrlDestinationFilter()
                {
                    Name = concreteSource.Name,
                    IsExcluded = concreteSource.IsExcluded
                };
            }
            // A single-category filter converts its category through ToCategory, which also
            // converts the category type.
            if (source is V2015SR3.WebCategoryFilter)
            {
                var concreteSource = source as V2015SR3.WebCategoryFilter;
                return new V2016.WebCategoryFilter()
                {
                    Category = ToCategory(concreteSource.Category)
                };
            }
            // A null category list stays null. Otherwise each category is rebuilt, and a null
            // category becomes a null entry.
            if (source is V2015SR3.MultipleWebCategoriesFilter)
            {
                var concreteSource = source as V2015SR3.MultipleWebCategoriesFilter;
                return new V2016.MultipleWebCategoriesFilter()
                {
                    Categories = concreteSource.Categories != null ? concreteSource.Categories.Select(categ => ToCategory(categ)).ToList() : null
                };
            }
            // Start and End are copied with no range check.
            if (source is V2015SR3.ReputationIndexFilter)
            {
                var concreteSource = source as V2015SR3.ReputationIndexFilter;
                return new V2016.ReputationIndexFilter()
                {
                    Start = concreteSource.Start,
                    End = concreteSource.End
                };
            }
            // Application filters rebuild the application data through ToApplication and keep
            // IsExcluded.
            if (source is V2015SR3.ApplicationFilter)
            {
                var concreteSource = source as V2015SR3.ApplicationFilter;
                return new V2016.ApplicationFilter()
                {
                    ApplicationData = ToApplication(concreteSource.ApplicationData),
                    IsExcluded = concreteSource.IsExcluded
                };
            }
            if (source is V2015SR3.ApplicationCategoryFilter)
            {
                var concreteSource = source as V2015SR3.ApplicationCategoryFilter;
                return new V2016.ApplicationCategoryFilter()
                {
                    Name = concreteSource.Name
                };
            }
            // The malicious websites filter carries only its enabled flag.
            if (source is V2015SR3.MaliciousWebsitesFilter)
            {
                var concreteSource = source as V2015SR3.MaliciousWebsitesFilter;
                return new V2016.MaliciousWebsitesFilter()
                {
                    IsEnabled = concreteSource.IsEnabled
                };
            }
            // Each of the four URL part lists is copied into the matching new V2016 list type, and
            // a missing part stays null.
            if (source is V2015SR3.DecomposedUrlFilter)
            {
                var concreteSource = source as V2015SR3.DecomposedUrlFilter;
                return new V2016.DecomposedUrlFilter()
                {
                    Domains = ToDomainsList(concreteSource.Domains),
                    Paths = ToPathsList(concreteSource.Paths),
                    Queries = ToQueriesList(concreteSource.Queries),
                    Schemes = ToSchemesList(concreteSource.Schemes)
                };
            }
            return null;
        }


        /// <summary>
        /// ID, BcValue and Name are copied, and the category type is rebuilt through
        /// ToCategoryType.
        /// </summary>
        public static V2016.Category ToCategory(V2015SR3.Category source)
        {
            if (source == null)
                return null;

            return new V2016.Category()
            {
                ID = source.ID,
                BcValue = source.BcValue,
                Name = source.Name,
                Type = ToCategoryType(source.Type)
            };
        }

        /// <summary>
        /// CategoryType is an object here, so it gets a null check and a new instance instead of an
        /// enum switch.
        /// </summary>
        internal static V2016.CategoryType ToCategoryType(V2015SR3.CategoryType source)
        {
            if (source == null)
                return null;

            return new V2016.CategoryType()
            {
                ID = source.ID,
                Name = source.Name
            };
        }


        /// <summary>
        /// Copies the descriptive fields of the application; Category is assigned directly rather
        /// than converted.
        /// </summary>
        public static V2016.Application ToApplication(V2015SR3.Application source)
        {
            if (source == null)
                return null;

            return new V2016.Application()
            {
                GUIDString = source.GUIDString,
                Name = source.Name,
                Category = source.Category,
                Description = source.Description,
                PluginName = source.PluginName,
                ProductivityIndex = source.ProductivityIndex,
                Risk = source.Risk
            };
        }


        /// <summary>
        /// Copies the items one by one into a new DomainsList, keeping their order. An empty source
        /// gives an empty list and a null source gives null. The items themselves are assigned, not
        /// converted.
        /// </summary>
        public static V2016.DomainsList ToDomainsList(V2015SR3.DomainsList source)
        {
            if (source == null)
                return null;

            var newList = new V2016.DomainsList();
            // Each source item is added in enumeration order, and duplicates are kept as they are.
            foreach (var item in source)
            {
                newList.Add(item);
            }
            return newList;
        }

        public static V2016.PathsList ToPathsList(V2015SR3.PathsList source)
        {
            if (source == null)
                return null;

            var newList = new V2016.PathsList();
            foreach (var item in source)
            {
                newList.Add(item);
            }
            return newList;
        }

        /// <summary>
        /// Same item-by-item copy, for query lists.
        /// </summary>
        public static V2016.QueriesList ToQueriesList(V2015SR3.QueriesList source)
        {
            if (source == null)
                return null;

            var newList = new V2016.QueriesList();
            foreach (var item in source)
            {
                newList.Add(item);
            }
            return newList;
        }

        /// <summary>
        /// Same item-by-item copy, for scheme lists.
        /// </summary>
        public static V2016.SchemesList ToSchemesList(V2015SR3.SchemesList source)
        {
            if (source == null)
                return null;

            var newList = new V2016.SchemesList();
            foreach (var item in source)
            {
                newList.Add(item);
            }
            return newList;
        }

        /// <summary>
        /// Only two file type filter kinds are recognised, and any other kind yields null.
        /// Direction comes from the shared base type and is mapped through ToInetDirection in both
        /// branches.
        /// </summary>
        public static V2016.FileTypeFilter ToFileTypeFilter(V2015SR3.FileTypeFilter source)
        {
            if (source == null)
                return null;

            // The file type id is read through a cast to the concrete SR3 type, since only that
            // subtype has it.
            if (source is V2015SR3.SingleFileTypeFilter)
            {
                return new V2016.SingleFileTypeFilter()
                {
                    Direction = ToInetDirection(source.Direction),
                    FileTypeId = (source as V2015SR3.SingleFileTypeFilter).FileTypeId
                };
            }
            if (source is V2015SR3.FileTypeCategoryFilter)
            {
                return new V2016.FileTypeCategoryFilter()
                {
                    Direction = ToInetDirection(source.Direction),
                    FileTypeCategoryId = (source as V2015SR3.FileTypeCategoryFilter).FileTypeCategoryId
                };
            }
            return null;
        }

        /// <summary>
        /// Copies the antivirus scanning switches one to one.
        /// </summary>
        public static V2016.AVScanning ToAvScanning(V2015SR3.AVScanning source)
        {
            if (source == null)
                return null;

            return new V2016.AVScanning()
            {
                IsAVScanningEnabled = source.IsAVScanningEnabled,
                ShouldUseDownloadWindow = source.ShouldUseDownloadWindow,
                ShouldUseBitdefender = source.ShouldUseBitdefender,
                ShouldUseKaspersky = source.ShouldUseKaspersky,
                ShouldUseVIPRE = source.ShouldUseVIPRE

            };
        }

        /// <summary>
        /// Days holds System.DayOfWeek values in both versions, so the list is copied into a new
        /// list without mapping; a null list stays null.
        /// </summary>
        public static V2016.SchedulerFilter ToSchedulerFilter(V2015SR3.SchedulerFilter source)
        {
            if (source == null)
                return null;

            return new V2016.SchedulerFilter()
            {
                TimeRange = ToTimeInterval(source.TimeRange),
                Days = source.Days != null ? new List<DayOfWeek>(source.Days) : null
            };
        }

        /// <summary>
        /// Copies start and end times with no ordering check.
        /// </summary>
        internal static V2016.TimeInterval ToTimeInterval(V2015SR3.TimeInterval source)
        {
            if (source == null)
                return null;

            return new V2016.TimeInterval()
            {
                Start = source.Start,
                End = source.End
            };
        }

        /// <summary>
        /// Rebuilds thresholds by runtime type and returns null for any other type. Bandwidth
        /// thresholds carry a direction and data units, surf-time thresholds only time units, and
        /// both map their interval through ToTimeIntervalType.
        /// </summary>
        public static V2016.Threshold ToThreshold(V2015SR3.Threshold source)
        {
            if (source == null)
                return null;

            // Direction, interval and units each go through a mapper that throws on unlisted
            // values. ThresholdValue is copied without any unit conversion, so 5 with MB stays 5
            // MB.
            if (source is V2015SR3.BandwidthThreshold)
            {
                var concreteSource = source as V2015SR3.BandwidthThreshold;
                return new V2016.BandwidthThreshold()
                {
                    Direction = ToInetDirection(concreteSource.Direction),
                    Interval = ToTimeIntervalType(concreteSource.Interval),
                    ThresholdValue = concreteSource.ThresholdValue,
                    Units = ToBandwidthDataUnits(concreteSource.Units)
                };
            }
            // Surf-time thresholds have no direction; a value of 30 with Minutes stays 30 Minutes.
            if (source is V2015SR3.SurfTimeThreshold)
            {
                var concreteSource = source as V2015SR3.SurfTimeThreshold;
                return new V2016.SurfTimeThreshold()
                {
                    Interval = ToTimeIntervalType(concreteSource.Interval),
                    ThresholdValue = concreteSource.ThresholdValue,
                    Units = ToSurfTimeUnits(concreteSource.Units)
                };
            }

            return null;
        }

        /// <summary>
        /// Copies the identity fields used as remote rule sources.
        /// </summary>
        public static V2016.WindowsIdentityFilter ToWindowsIdentityFilter(V2015SR3.WindowsIdentityFilter source)
        {
            if (source == null)
                return null;

            return new V2016.WindowsIdentityFilter()
            {
                Sid = source.Sid,
                Name = source.Name,
                IsExcluded = source.IsExcluded
            };
        }

        /// <summary>
        /// Copies the upstream proxy settings, including the alternative credentials, unchanged.
        /// </summary>
        public static V2016.ChainedProxyData ToChainedProxyData(V2015SR3.ChainedProxyData source)
        {
            if (source == null)
                return null;

            return new V2016.ChainedProxyData()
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
        /// Copies the certificate details, including the raw certificate value, without parsing or
        /// validating them.
        /// </summary>
        public static V2016.CACertificateInformation ToCACertificateInformation(V2015SR3.CACertificateInformation source)
        {
            if (source == null)
                return null;

            return new V2016.CACertificateInformation()
            {
                IssuerName = source.IssuerName,
                EffectiveDate = source.EffectiveDate,
                ExpirationDateString = source.ExpirationDateString,
                RawCACertificate = source.RawCACertificate
            };

        }

        /// <summary>
        /// EntityType goes through ToUserEntityType, which renames IPAddress to IpOrIpRange; Value
        /// is copied as-is.
        /// </summary>
        public static V2016.UserEntity ToUserEntity(V2015SR3.UserEntity source)
        {
            if (source == null)
                return null;

            return new V2016.UserEntity()
            {
                EntityType = ToUserEntityType(source.EntityType),
                Value = source.Value
            };
        }

        /// <summary>
        /// The IP list is copied into a new list when present and stays null otherwise; the other
        /// agent fields are copied directly.
        /// </summary>
        public static V2016.AgentInfo ToAgentInfo(V2015SR3.AgentInfo source)
        {
            if (source == null)
                return null;

            return new V2016.AgentInfo()
            {
                ID = source.ID,
                IPs = source.IPs != null ? new List<string>(source.IPs) : null,
                Build = source.Build,
                Hostname = source.Hostname,
                IsRelayAgent = source.IsRelayAgent,
                LastRequest = source.LastRequest,
                Outdated = source.Outdated,
                Version = source.Version
            };
        }


        /// <summary>
        /// The enum mappers from here on translate by member name rather than numeric value, so
        /// they give the right member even where the two enums number their members differently.
        /// Any unlisted value, including an integer cast into the enum, throws
        /// ArgumentOutOfRangeException. For example, ThisWeek maps to ThisWeek.
        /// </summary>
        public static V2016.DateRangeType ToDateRangeType(V2015SR3.DateRangeType dateRangeType)
        {
            switch (dateRangeType)
            {
                case V2015SR3.DateRangeType.Custom:
                    return V2016.DateRangeType.Custom;
                case V2015SR3.DateRangeType.Today:
                    return V2016.DateRangeType.Today;
                case V2015SR3.DateRangeType.Yesterday:
                    return V2016.DateRangeType.Yesterday;
                case V2015SR3.DateRangeType.ThisWeek:
                    return V2016.DateRangeType.ThisWeek;
                case V2015SR3.DateRangeType.LastWeek:
                    return V2016.DateRangeType.LastWeek;
                case V2015SR3.DateRangeType.ThisMonth:
                    return V2016.DateRangeType.ThisMonth;
                case V2015SR3.DateRangeType.LastMonth:
                    return V2016.DateRangeType.LastMonth;
                default:
                    // The exception propagates through ToReportEntry, ToReportDataFilter and
                    // ToReporterSearchDataFilter, so one unsupported date range type stops
                    // conversion of the whole report or report index.
                    throw new ArgumentOutOfRangeException("DateRangeType is not supported: " + dateRangeType);
            }
        }


        /// <summary>
        /// Only the three listed report types convert; any other value throws.
        /// </summary>
        public static V2016.ReportType ToReportType(V2015SR3.ReportType reportType)
        {
            switch (reportType)
            {
                case V2015SR3.ReportType.Bandwidth:
                    return V2016.ReportType.Bandwidth;
                case V2015SR3.ReportType.Activity:
                    return V2016.ReportType.Activity;
                case V2015SR3.ReportType.Security:
                    return V2016.ReportType.Security;

                default:
                    throw new ArgumentOutOfRangeException("ReportType is not supported: " + reportType);
            }
        }

        /// <summary>
        /// Three data types map by name.
        /// </summary>
        public static V2016.DataType ToDataType(V2015SR3.DataType dataType)
        {
            switch (dataType)
            {
                case V2015SR3.DataType.All:
                    return V2016.DataType.All;
                case V2015SR3.DataType.Applications:
                    return V2016.DataType.Applications;
                case V2015SR3.DataType.WebSites:
                    return V2016.DataType.WebSites;


                default:
                    throw new ArgumentOutOfRangeException("DataType is not supported: " + dataType);
            }
        }

        /// <summary>
        /// Maps the three constraint values by name; both the report and its basic filter use it.
        /// </summary>
        public static V2016.BandwidthConstraints ToBandwidthConstraints(V2015SR3.BandwidthConstraints constraint)
        {
            switch (constraint)
            {
                case V2015SR3.BandwidthConstraints.NoConstraints:
                    return V2016.BandwidthConstraints.NoConstraints;
                case V2015SR3.BandwidthConstraints.DownloadOnly:
                    return V2016.BandwidthConstraints.DownloadOnly;
                case V2015SR3.BandwidthConstraints.UploadOnly:
                    return V2016.BandwidthConstraints.UploadOnly;

                default:
                    throw new ArgumentOutOfRangeException("BandwidthConstraints is not supported: " + constraint);
            }

        }

        /// <summary>
        /// Six metrics map by name. ConvertReportData calls this only when the nullable metric has
        /// a value.
        /// </summary>
        public static V2016.Metric ToMetric(V2015SR3.Metric metric)
        {
            switch (metric)
            {
                case V2015SR3.Metric.Hits:
                    return V2016.Metric.Hits;
                case V2015SR3.Metric.BlockedHits:
                    return V2016.Metric.BlockedHits;
                case V2015SR3.Metric.Bandwidth:
                    return V2016.Metric.Bandwidth;
                case V2015SR3.Metric.Download:
                    return V2016.Metric.Download;
                case V2015SR3.Metric.Upload:
                    return V2016.Metric.Upload;
                case V2015SR3.Metric.SurfTime:
                    return V2016.Metric.SurfTime;
                default:
                    throw new ArgumentOutOfRangeException("Metric is not supported: " + metric);
            }
        }

        /// <summary>
        /// Only two security types convert. ToReportBasicDataFilter calls this only for a present
        /// value.
        /// </summary>
        public static V2016.SecurityType ToSecurityType(V2015SR3.SecurityType securityType)
        {
            switch (securityType)
            {
                case V2015SR3.SecurityType.Malicious:
                    return V2016.SecurityType.Malicious;
                case V2015SR3.SecurityType.Infected:
                    return V2016.SecurityType.Infected;
                
                default:
                    throw new ArgumentOutOfRangeException("SecurityType is not supported: " + securityType);
            }
        }

        /// <summary>
        /// Three policy types map by name, each used only for a present nullable value.
        /// </summary>
        public static V2016.PolicyType ToPolicyType(V2015SR3.PolicyType policyType)
        {
            switch (policyType)
            {
                case V2015SR3.PolicyType.Filter:
                    return V2016.PolicyType.Filter;
                case V2015SR3.PolicyType.Security:
                    return V2016.PolicyType.Security;
                case V2015SR3.PolicyType.Download:
                    return V2016.PolicyType.Download;
                
                default:
                    throw new ArgumentOutOfRangeException("PolicyType is not supported: " + policyType);
            }
        }

        /// <summary>
        /// Five render formats, including None, map by name.
        /// </summary>
        public static V2016.ReportRenderFormat ToReportRenderFormat(V2015SR3.ReportRenderFormat format)
        {
            switch (format)
            {
                case V2015SR3.ReportRenderFormat.None:
                    return V2016.ReportRenderFormat.None;
                case V2015SR3.ReportRenderFormat.Excel:
                    return V2016.ReportRenderFormat.Excel;
                case V2015SR3.ReportRenderFormat.PDF:
                    return V2016.ReportRenderFormat.PDF;
                case V2015SR3.ReportRenderFormat.Word:
                    return V2016.ReportRenderFormat.Word;
                case V2015SR3.ReportRenderFormat.Image:
                    return V2016.ReportRenderFormat.Image;
                default:
                    throw new ArgumentOutOfRangeException("ReportRenderFormat is not supported: " + format);
            }
        }

        /// <summary>
        /// The case list maps each listed SR3 sort column by name. A column added to SR3 also needs
        /// a case here, or a report sorted by it will throw during conversion.
        /// </summary>
        public static V2016.SortColumns ToSortColumns(V2015SR3.SortColumns column)
        {
            switch (column)
            {
                case V2015SR3.SortColumns.ID:
                    return V2016.SortColumns.ID;
                case V2015SR3.SortColumns.Name:
                    return V2016.SortColumns.Name;
                case V2015SR3.SortColumns.Time:
                    return V2016.SortColumns.Time;
                case V2015SR3.SortColumns.User:
                    return V2016.SortColumns.User;
                case V2015SR3.SortColumns.IP:
                    return V2016.SortColumns.IP;
                case V2015SR3.SortColumns.Bandwidth:
                    return V2016.SortColumns.Bandwidth;
                case V2015SR3.SortColumns.Downloaded:
                    return V2016.SortColumns.Downloaded;
                case V2015SR3.SortColumns.Uploaded:
                    return V2016.SortColumns.Uploaded;
                case V2015SR3.SortColumns.SurfTime:
                    return V2016.SortColumns.SurfTime;
                case V2015SR3.SortColumns.HitsCount:
                    return V2016.SortColumns.HitsCount;
                case V2015SR3.SortColumns.UsersCount:
                    return V2016.SortColumns.UsersCount;
                case V2015SR3.SortColumns.BlockedHitsCount:
                    return V2016.SortColumns.BlockedHitsCount;
                case V2015SR3.SortColumns.SitesAccessedCount:
                    return V2016.SortColumns.SitesAccessedCount;
                case V2015SR3.SortColumns.Policy:
                    return V2016.SortColumns.Policy;
                case V2015SR3.SortColumns.PoliciesCount:
                    return V2016.SortColumns.PoliciesCount;
                case V2015SR3.SortColumns.PolicyAction:
                    return V2016.SortColumns.PolicyAction;
                case V2015SR3.SortColumns.PolicyActionBlocked:
                    return V2016.SortColumns.PolicyActionBlocked;
                case V2015SR3.SortColumns.PolicyActionLimited:
                    return V2016.SortColumns.PolicyActionLimited;
                case V2015SR3.SortColumns.PolicyActionWarned:
                    return V2016.SortColumns.PolicyActionWarned;
                case V2015SR3.SortColumns.InfectedCount:
                    return V2016.SortColumns.InfectedCount;
                case V2015SR3.SortColumns.MaliciousCount:
                    return V2016.SortColumns.MaliciousCount;
                case V2015SR3.SortColumns.ReputationIndex:
                    return V2016.SortColumns.ReputationIndex;
                case V2015SR3.SortColumns.FullUrl:
                    return V2016.SortColumns.FullUrl;
                case V2015SR3.SortColumns.URL:
                    return V2016.SortColumns.URL;
                case V2015SR3.SortColumns.Datastamp:
                    return V2016.SortColumns.Datastamp;
                case V2015SR3.SortColumns.Quarantined:
                    return V2016.SortColumns.Quarantined;
                case V2015SR3.SortColumns.Security:
                    return V2016.SortColumns.Security;
                case V2015SR3.SortColumns.Filter:
                    return V2016.SortColumns.Filter;
                case V2015SR3.SortColumns.Download:
                    return V2016.SortColumns.Download;
                case V2015SR3.SortColumns.VirusName:
                    return V2016.SortColumns.VirusName;
                case V2015SR3.SortColumns.StartTime:
                    return V2016.SortColumns.StartTime;
                case V2015SR3.SortColumns.ThresholdType:
                    return V2016.SortColumns.ThresholdType;
                case V2015SR3.SortColumns.CurrentThresholdValue:
                    return V2016.SortColumns.CurrentThresholdValue;
                case V2015SR3.SortColumns.ThresholdValue:
                    return V2016.SortColumns.ThresholdValue;
                case V2015SR3.SortColumns.Version:
                    return V2016.SortColumns.Version;
                case V2015SR3.SortColumns.LastRequest:
                    return V2016.SortColumns.LastRequest;
                case V2015SR3.SortColumns.NrOfOutDatedAgents:
                    return V2016.SortColumns.NrOfOutDatedAgents;
                case V2015SR3.SortColumns.Hostname:
                    return V2016.SortColumns.Hostname;
                case V2015SR3.SortColumns.NrOfUpToDateAgents:
                    return V2016.SortColumns.NrOfUpToDateAgents;
                case V2015SR3.SortColumns.Build:
                    return V2016.SortColumns.Build;
                case V2015SR3.SortColumns.ComputerName:
                    return V2016.SortColumns.ComputerName;
                case V2015SR3.SortColumns.Metadata:
                    return V2016.SortColumns.Metadata;
                case V2015SR3.SortColumns.AlertType:
                    return V2016.SortColumns.AlertType;
                case V2015SR3.SortColumns.Message:
                    return V2016.SortColumns.Message;
                default:
                    throw new ArgumentOutOfRangeException("SortColumns is not supported: " + column);

            }
        }

        /// <summary>
        /// Three sort orders map by name, including SortDefault.
        /// </summary>
        internal static V2016.SortOrder ToSortOrder(V2015SR3.SortOrder order)
        {
            switch (order)
            {
                case V2015SR3.SortOrder.SortDefault:
                    return V2016.SortOrder.SortDefault;
                case V2015SR3.SortOrder.SortAscending:
                    return V2016.SortOrder.SortAscending;
                case V2015SR3.SortOrder.SortDescending:
                    return V2016.SortOrder.SortDescending;
                default:
                    throw new ArgumentOutOfRangeException("SortOrder is not supported: " + order);
            }
        }

        /// <summary>
        /// Six scheduled run types map by name, from No through Yearly.
        /// </summary>
        internal static V2016.ScheduledRunType ToScheduledRunType(V2015SR3.ScheduledRunType type)
        {
            switch (type)
            {
                case V2015SR3.ScheduledRunType.No:
                    return V2016.ScheduledRunType.No;
                case V2015SR3.ScheduledRunType.RunOnce:
                    return V2016.ScheduledRunType.RunOnce;
                case V2015SR3.ScheduledRunType.Daily:
                    return V2016.ScheduledRunType.Daily;
                case V2015SR3.ScheduledRunType.Weekly:
                    return V2016.ScheduledRunType.Weekly;
                case V2015SR3.ScheduledRunType.Monthly:
                    return V2016.ScheduledRunType.Monthly;
                case V2015SR3.ScheduledRunType.Yearly:
                    return V2016.ScheduledRunType.Yearly;

                default:
                    throw new ArgumentOutOfRangeException("ScheduledRunType is not supported: " + type);
            }

        }

        /// <summary>
        /// Seven engine types map by name. This list is longer than the one in ToUpdateStatus, so a
        /// type can convert here even though its status fields are not copied.
        /// </summary>
        internal static V2016.EngineType ToEngineType(V2015SR3.EngineType type)
        {
            switch (type)
            {
                case V2015SR3.EngineType.BitDefender:
                    return V2016.EngineType.BitDefender;
                case V2015SR3.EngineType.AntiPhishing:
                    return V2016.EngineType.AntiPhishing;
                case V2015SR3.EngineType.Kaspersky:
                    return V2016.EngineType.Kaspersky;
                case V2015SR3.EngineType.VIPRE:
                    return V2016.EngineType.VIPRE;
                case V2015SR3.EngineType.ThreatTrack:
                    return V2016.EngineType.ThreatTrack;
                case V2015SR3.EngineType.Categorization:
                    return V2016.EngineType.Categorization;
                case V2015SR3.EngineType.PatchFiles:
                    return V2016.EngineType.PatchFiles;

                default:
                    throw new ArgumentOutOfRangeException("EngineType is not supported: " + type);
            }
        }

        /// <summary>
        /// Two database types map by name.
        /// </summary>
        internal static V2016.DatabaseType ToDatabaseType(V2015SR3.DatabaseType type)
        {
            switch (type)
            {
                case V2015SR3.DatabaseType.Firebird:
                    return V2016.DatabaseType.Firebird;
                case V2015SR3.DatabaseType.MsSql:
                    return V2016.DatabaseType.MsSql;

                default:
                    throw new ArgumentOutOfRangeException("DatabseType is not supported: " + type);

            }

        }

        /// <summary>
        /// Three authentication types map by name.
        /// </summary>
        internal static V2016.AuthentificationType ToAuthenticationType(V2015SR3.AuthentificationType type)
        {
            switch (type)
            {
                case V2015SR3.AuthentificationType.WindowsAuthentification:
                    return V2016.AuthentificationType.WindowsAuthentification;
                case V2015SR3.AuthentificationType.SQLServerAuthentification:
                    return V2016.AuthentificationType.SQLServerAuthentification;
                case V2015SR3.AuthentificationType.FirebirdAuthentification:
                    return V2016.AuthentificationType.FirebirdAuthentification;

                default:
                    throw new ArgumentOutOfRangeException("AuthenticationType is not supported: " + type);

            }
        }

        /// <summary>
        /// Four service names, including Custom, map by name.
        /// </summary>
        internal static V2016.SmtpServiceName ToSmtpServerName(V2015SR3.SmtpServiceName name)
        {
            switch (name)
            {
                case V2015SR3.SmtpServiceName.Google:
                    return V2016.SmtpServiceName.Google;
                case V2015SR3.SmtpServiceName.Yahoo:
                    return V2016.SmtpServiceName.Yahoo;
                case V2015SR3.SmtpServiceName.Hotmail:
                    return V2016.SmtpServiceName.Hotmail;
                case V2015SR3.SmtpServiceName.Custom:
                    return V2016.SmtpServiceName.Custom;

                default:
                    throw new ArgumentOutOfRangeException("SmtpServerName is not supported: " + name);

            }
        }

        /// <summary>
        /// Four final actions map by name; ConvertRule and ConvertRemoteRule both use this mapper.
        /// </summary>
        internal static V2016.FinalAction ToFinalAction(V2015SR3.FinalAction action)
        {
            switch (action)
            {
                case V2015SR3.FinalAction.None:
                    return V2016.FinalAction.None;
                case V2015SR3.FinalAction.Allow:
                    return V2016.FinalAction.Allow;
                case V2015SR3.FinalAction.Block:
                    return V2016.FinalAction.Block;
                case V2015SR3.FinalAction.Warn:
                    return V2016.FinalAction.Warn;

                default:
                    throw new ArgumentOutOfRangeException("FinalAction is not supported: " + action);
            }
        }

        /// <summary>
        /// Five hit intervals map by name, from Minute through Month.
        /// </summary>
        internal static V2016.HitsTimeInterval ToHitsTimeInterval(V2015SR3.HitsTimeInterval interval)
        {
            switch (interval)
            {
                case V2015SR3.HitsTimeInterval.Minute:
                    return V2016.HitsTimeInterval.Minute;
                case V2015SR3.HitsTimeInterval.Hour:
                    return V2016.HitsTimeInterval.Hour;
                case V2015SR3.HitsTimeInterval.Day:
                    return V2016.HitsTimeInterval.Day;
                case V2015SR3.HitsTimeInterval.Week:
                    return V2016.HitsTimeInterval.Week;
                case V2015SR3.HitsTimeInterval.Month:
                    return V2016.HitsTimeInterval.Month;

                default:
                    throw new ArgumentOutOfRangeException("HitsTimeInterval is not supported: " + interval);

            }

        }

        /// <summary>
        /// Five rule behaviors map by name. ConvertRule separately tests the source value for
        /// AlwaysAllow to set AccessApprovalEnabled.
        /// </summary>
        internal static V2016.RuleBehavior ToRuleBehaviour(V2015SR3.RuleBehavior behaviour)
        {
            switch (behaviour)
            {
                case V2015SR3.RuleBehavior.Regular:
                    return V2016.RuleBehavior.Regular;
                case V2015SR3.RuleBehavior.Default:
                    return V2016.RuleBehavior.Default;
                case V2015SR3.RuleBehavior.AlwaysAllow:
                    return V2016.RuleBehavior.AlwaysAllow;
                case V2015SR3.RuleBehavior.AlwaysBlock:
                    return V2016.RuleBehavior.AlwaysBlock;
                case V2015SR3.RuleBehavior.TemporaryAllow:
                    return V2016.RuleBehavior.TemporaryAllow;

                default:
                    throw new ArgumentOutOfRangeException("RuleBehaviour is not supported: " + behaviour);

            }
        }

        /// <summary>
        /// Three directions map by name; file type filters and bandwidth thresholds both use this
        /// mapper.
        /// </summary>
        internal static V2016.InetDirection ToInetDirection(V2015SR3.InetDirection direction)
        {
            switch (direction)
            {
                case V2015SR3.InetDirection.All:
                    return V2016.InetDirection.All;
                case V2015SR3.InetDirection.Download:
                    return V2016.InetDirection.Download;
                case V2015SR3.InetDirection.Upload:
                    return V2016.InetDirection.Upload;

                default:
                    throw new ArgumentOutOfRangeException("InetDirection is not supported: " + direction);
            }
        }

        /// <summary>
        /// Four interval types map by name; both threshold kinds use this mapper.
        /// </summary>
        internal static V2016.TimeIntervalType ToTimeIntervalType(V2015SR3.TimeIntervalType type)
        {
            switch (type)
            {
                case V2015SR3.TimeIntervalType.Hourly:
                    return V2016.TimeIntervalType.Hourly;
                case V2015SR3.TimeIntervalType.Daily:
                    return V2016.TimeIntervalType.Daily;
                case V2015SR3.TimeIntervalType.Weekly:
                    return V2016.TimeIntervalType.Weekly;
                case V2015SR3.TimeIntervalType.Monthly:
                    return V2016.TimeIntervalType.Monthly;

                default:
                    throw new ArgumentOutOfRangeException("TimeIntervalType is not supported: " + type);

            }
        }

        /// <summary>
        /// Three data units map by name, with no scaling of any value.
        /// </summary>
        internal static V2016.BandwithDataUnits ToBandwidthDataUnits(V2015SR3.BandwithDataUnits unit)
        {
            switch (unit)
            {
                case V2015SR3.BandwithDataUnits.KB:
                    return V2016.BandwithDataUnits.KB;
                
                case V2015SR3.BandwithDataUnits.MB:
                    return V2016.BandwithDataUnits.MB;
                
                case V2015SR3.BandwithDataUnits.GB:
                    return V2016.BandwithDataUnits.GB;
                
                default:
                    throw new ArgumentOutOfRangeException("BandwidthDataUnits is not supported: " + unit);

            }

        }

        /// <summary>
        /// Two surf time units map by name.
        /// </summary>
        internal static V2016.SurfTimeUnits ToSurfTimeUnits(V2015SR3.SurfTimeUnits unit)
        {
            switch (unit)
            {
                case V2015SR3.SurfTimeUnits.Hours:
                    return V2016.SurfTimeUnits.Hours;
                
                case V2015SR3.SurfTimeUnits.Minutes:
                    return V2016.SurfTimeUnits.Minutes;

                default:
                    throw new ArgumentOutOfRangeException("SurfTimeUnits is not supported: " + unit);

            }
        }

        /// <summary>
        /// Two proxy authentication types map by name.
        /// </summary>
        internal static V2016.ProxyAuthenticationType ToProxyAuthenticationType(V2015SR3.ProxyAuthenticationType type)
        {
            switch (type)
            {
                case V2015SR3.ProxyAuthenticationType.Basic:
                    return V2016.ProxyAuthenticationType.Basic;
                case V2015SR3.ProxyAuthenticationType.Integrated:
                    return V2016.ProxyAuthenticationType.Integrated;
                
                default:
                    throw new ArgumentOutOfRangeException("ProxyAuthenticationType is not supported: " + type);

            }
        }

        /// <summary>
        /// Two WPAD listening types map by name.
        /// </summary>
        internal static V2016.WPADListeningType ToWPADListeningType(V2015SR3.WPADListeningType type)
        {
            switch (type)
            {
                case V2015SR3.WPADListeningType.PublishIP:
                    return V2016.WPADListeningType.PublishIP;
                case V2015SR3.WPADListeningType.PublishHostName:
                    return V2016.WPADListeningType.PublishHostName;

                default:
                    throw new ArgumentOutOfRangeException("WPADListeningType is not supported: " + type);

            }

        }

        /// <summary>
        /// Mapping by name matters here, because SR3's IPAddress becomes V2016's IpOrIpRange, a
        /// member with a different name.
        /// </summary>
        internal static V2016.UserEntityType ToUserEntityType(V2015SR3.UserEntityType type)
        {
            switch (type)
            {
                case V2015SR3.UserEntityType.User:
                    return V2016.UserEntityType.User;
                case V2015SR3.UserEntityType.Group:
                    return V2016.UserEntityType.Group;
                case V2015SR3.UserEntityType.IPAddress:
                    return V2016.UserEntityType.IpOrIpRange;

                default:
                    throw new ArgumentOutOfRangeException("UserEntityType is not supported: " + type);

            }

        }

        /// <summary>
        /// Rebuilds a file type. The two string collections go through ToStringCollectionChild to
        /// produce the V2016 collection types, and detected MIME types are rebuilt element by
        /// element.
        /// </summary>
        internal static V2016.FileType ToFileType(V2015SR3.FileType source)
        {
            if (source == null)
                return null;

            return new V2016.FileType()
            {
                DeclaredMimeTypes = ToStringCollectionChild<V2016.DeclaredMimeTypes, V2015SR3.DeclaredMimeTypes>(source.DeclaredMimeTypes),
                Description = source.Description,
                DetectedMimeTypes = ToDetectedMimeTypes(source.DetectedMimeTypes),
                Extensions = ToStringCollectionChild<V2016.Extensions, V2015SR3.Extensions>(source.Extensions),
                ID = source.ID,
                MimeTypeReported = source.MimeTypeReported,
                Name = source.Name
            };
        }

        /// <summary>
        /// Each detected entry becomes a new V2016 DetectedMimeType with IsFinal and Mime copied.
        /// Order is kept, and an empty source gives an empty collection.
        /// </summary>
        internal static V2016.DetectedMimeTypes ToDetectedMimeTypes(V2015SR3.DetectedMimeTypes source)
        {
            if (source == null)
                return null;

            V2016.DetectedMimeTypes newDetectedMimeTypes = new V2016.DetectedMimeTypes();
            foreach (var dmt in source)
            {
                newDetectedMimeTypes.Add(new V2016.DetectedMimeType
                {
                    IsFinal = dmt.IsFinal,
                    Mime = dmt.Mime
                });
            }

            return newDetectedMimeTypes;
        }

        /// <summary>
        /// Copies any string collection into a new instance of the target collection type D. The
        /// constraints let one method serve every Collection&lt;string&gt; subclass that has a
        /// parameterless constructor. A null source returns default(D), which is null because D is
        /// a class. For example, extensions holding two strings produce a new D with the same two
        /// strings in the same order.
        /// </summary>
        internal static D ToStringCollectionChild<D, S>(S source)
            where D : Collection<string>, new()
            where S : Collection<string>
        {
            if (source == null)
                return default(D);

            // A fresh D is created on every call, so the result never shares its collection object
            // with the source.
            D destList = new D();
            foreach (var item in source)
            {
                destList.Add(item);
            }

            return destList;
        }
    }
}
