/*
 * Builds the SR2 form of each settings object from its V2015 form, one object graph at a time, so
 * that stored settings survive the upgrade. Each public Convert method takes one top-level V2015
 * object and creates a new SR2 object. Nested parts are rebuilt through the To helpers, which call
 * one another down the tree. Each reference converter returns null for a null source, so a missing
 * branch stays missing and nothing is made up. Enum values are mapped case by case and throw on
 * any value without a case, which aborts the whole conversion. Class hierarchies are dispatched by
 * type tests, and an unknown subtype becomes null.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using WebMon.Upgrade.SettingsContainerV2015SR2;

namespace WebMon.Upgrade.ConvertV2015ToV2015SR2
{
    /// <summary>
    /// Holds no fields or other state, so its methods can be called in any order and from several
    /// conversions at once without affecting one another. Every converted object is newly created.
    /// Most lists are copied into new List instances, so changing the SR2 result does not change
    /// those source lists.
    /// </summary>
    static internal class DataConversionHelper        
    {
        /// <summary>
        /// Converts one report definition and is the only method here that does more than map
        /// fields: after the copy, it passes the new object to
        /// ReportsBuilder.MakeIndividualSettings. Nested filters, sort info and schedule go through
        /// their own To helpers. Any enum value those helpers cannot map throws
        /// ArgumentOutOfRangeException, so one bad report stops the conversion instead of yielding
        /// a half-filled report.
        /// </summary>
        public static ReportData ConvertReportData(WebMon.Upgrade.SettingsContainerV2015.ReportData source)
        {
            // A null report converts to null, and MakeIndividualSettings is then never called. The
            // same null-in, null-out rule opens almost every converter below.
            if (source == null)
            {
                return null;
            }

            // ActionType is converted with a plain numeric cast, not a switch, so a value with no
            // named member in the SR2 enum still passes through unchanged. Metric is nullable:
            // null stays null, and a value such as Hits is mapped through ToMetric to the SR2
            // Hits.
            var destination = new WebMon.Upgrade.SettingsContainerV2015SR2.ReportData
            {
                ReportType = ToReportType(source.ReportType),
                reportId = source.reportId,
                reportTitle = source.reportTitle,
                IsCloned = source.IsCloned,
                IsFavorite = source.IsFavorite,
                IsFilterableByApplication = source.IsFilterableByApplication,
                IsFilterableByContentType = source.IsFilterableByContentType,
                ActionType = (ActionType)source.ActionType,
                BandwidthConstraints = ToBandwidthConstraints(source.BandwidthConstraints),
                Metric = source.Metric == null ? (Metric?)null : ToMetric(source.Metric.Value),
                templateId = source.templateId,
                RecordSetLimit = source.RecordSetLimit,
                ReporterDataFilter = ToReportDataFilter(source.ReporterDataFilter),
                ReporterSearchDataFilter = ToReporterSearchDataFilter(source.ReporterSearchDataFilter),
                ScheduledSettings = ToScheduledSettings(source.ScheduledSettings),
                SortInfo = ToSortInfo(source.SortInfo),
                version = source.version
            };
            // Runs only after the object initializer has finished, so every field copied above is
            // already set when the builder receives the report.
            ReportsBuilder.MakeIndividualSettings(destination);
            return destination;
        }

        /// <summary>
        /// Converts the list of report entries that goes with the report definitions. Version is
        /// copied unchanged, and each entry is converted on its own by ToReportEntry.
        /// </summary>
        public static ReportsEntries ConvertReportEntries(WebMon.Upgrade.SettingsContainerV2015.ReportsEntries source)
        {
            if(source == null)
            {
                return null;
            }

            return new ReportsEntries
            {
                ReportsList = source.ReportsList?.Select((entry) => { return ToReportEntry(entry); }).ToList(),
                Version = source.Version
            };
        }

        /// <summary>
        /// Copies the identity and display fields of one report entry and maps its four enum or
        /// range fields. LastRun is set to null whatever the source holds, so a converted entry
        /// starts with no record of a previous run.
        /// </summary>
        public static ReportEntry ToReportEntry(WebMon.Upgrade.SettingsContainerV2015.ReportEntry source)
        {
            if(source == null)
            {
                return null;
            }

            return new WebMon.Upgrade.SettingsContainerV2015SR2.ReportEntry 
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
        /// Maps the report data filter. Include and Exclude are converted separately through the
        /// same helper, so each side keeps its own lists. DataType and DateRangeType go through
        /// switch mappers that throw on unmapped values. NameFilter is copied unchanged.
        /// </summary>
        public static ReporterDataFilter ToReportDataFilter(WebMon.Upgrade.SettingsContainerV2015.ReporterDataFilter source)
        {
            if(source == null)
            {
                return null;
            }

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
        /// Copies the Start and End of a date range into a new object without checking that Start
        /// comes before End.
        /// </summary>
        public static DateRange ToDateRange(WebMon.Upgrade.SettingsContainerV2015.DateRange source)
        {
            if(source == null)
            {
                return null;
            }

            return new DateRange
            {
                Start = source.Start,
                End = source.End
            };
        }

        /// <summary>
        /// Converts one include or exclude filter. Each list property comes out non-null: a null
        /// source list becomes an empty list, and a non-null one is copied into a new List. For
        /// example, UserIds of null gives an empty list, and UserIds holding two ids gives a new
        /// list with those same two ids.
        /// </summary>
        public static ReporterBasicDataFilter ToReportBasicDataFilter(WebMon.Upgrade.SettingsContainerV2015.ReporterBasicDataFilter source)
        {
            if(source == null)
            {
                return null;
            }

            // Action uses a numeric cast like ActionType above. SecurityType and PolicyType are
            // nullable: null is kept, and other values go through ToSecurityType and ToPolicyType,
            // which throw on unknown values.
            var ret = new ReporterBasicDataFilter
            {
                Action = (ActionType)source.Action,
                BandwidthConstraints = ToBandwidthConstraints(source.BandwidthConstraints),
                SecurityType = source.SecurityType == null ? (SecurityType?)null : ToSecurityType(source.SecurityType.Value),
                UserIds = source.UserIds == null ?  new  List<string>() : new List<string>(source.UserIds),
                SiteIds = source.DomainIds == null ?  new  List<string>() : new List<string>(source.DomainIds), //DomainIds is called SiteIds in 150SR2
                WebCategoryIds= source.WebCategoryIds == null ? new List<string>() : new List<string>(source.WebCategoryIds),
                DomainIds = new List<string>(), //this set wasn't used in V2015
                ApplicationIds = source.ApplicationIds == null ? new List<string>() :  new List<string>(source.ApplicationIds),
                AppCategoryIds = source.AppCategoryIds == null ? new List<string>() : new List<string>(source.AppCategoryIds),
                Groups = source.Groups == null ? new List<string>() : new List<string>(source.Groups),
                PolicyIds = source.PolicyIds == null ? new List<string>() : new List<string>(source.PolicyIds),
                PolicyType = source.PolicyType == null ? (PolicyType?)null : ToPolicyType(source.PolicyType.Value),
                FileTypeNames = source.FileTypeNames == null ? new List<string>() : new List<string>(source.FileTypeNames)
            };

            return ret;
        }

        /// <summary>
        /// Builds a new FileTypesList by converting each file type in order with ToFileType. A null
        /// FileTypesList returns null. FileTypeList itself is dereferenced without a check, so it
        /// must be present when the outer object is.
        /// </summary>
        internal static FileTypesList ToFileTypesList(WebMon.Upgrade.SettingsContainerV2015.FileTypesList source)
        {
            if (source == null)
            {
                return null;
            }

            return new FileTypesList
            {
                FileTypeList = source.FileTypeList.Select(fileType => { return ToFileType(fileType);  }).ToList()
            };
        }


        /// <summary>
        /// Converts the search-report filter. It has the same shape as the data filter, except that
        /// its include and exclude parts use the search-specific helper and it carries the
        /// exact-match flag for NameFilter.
        /// </summary>
        internal static ReporterSearchDataFilter ToReporterSearchDataFilter(WebMon.Upgrade.SettingsContainerV2015.ReporterSearchDataFilter source)
        {
            if(source == null)
            {
                return null;
            }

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
        /// Maps the four id collections of a search filter: engines, groups, search terms and
        /// users.
        /// </summary>
        internal static ReporterBasicSearchDataFilter ToReporterBasicSearchDataFilter(WebMon.Upgrade.SettingsContainerV2015.ReporterBasicSearchDataFilter source)
        {
            if(source == null)
            {
                return null;
            }

            // These collections are assigned as they stand instead of being wrapped in new lists
            // as ToReportBasicDataFilter does. A null collection therefore stays null here rather
            // than becoming empty.
            return new ReporterBasicSearchDataFilter 
            {
                EngineIDs = source.EngineIDs,
                Groups = source.Groups,
                SearchTermIDs = source.SearchTermIDs,
                UserIDs = source.UserIDs
            };
        }

        /// <summary>
        /// Converts a report schedule. The generic trigger and the four kinds of trigger are
        /// converted independently, so any mix of null and non-null slots in the source is kept
        /// exactly as it is.
        /// </summary>
        public static ScheduledSettings ToScheduledSettings(WebMon.Upgrade.SettingsContainerV2015.ScheduledSettings source)
        {
            if(source == null)
            {
                return null;
            }

            return new ScheduledSettings 
            {
                enabled = source.enabled,
                RepeatEnds = source.RepeatEnds,
                Trigger = ToTrigger(source.Trigger),
                CustomTimeTrigger = ToCustomTimeTrigger(source.CustomTimeTrigger),
                DailyTrigger = ToDailyTrigger(source.DailyTrigger),
                WeeklyTrigger = ToWeeklyTrigger(source.WeeklyTrigger),
                MonthlyTrigger = ToMonthlyTrigger(source.MonthlyTrigger),
                ScheduleReportDistributions = source.ScheduleReportDistributions?.Select((distr) => { return ToScheduleReportDistribution(distr); }).ToList(),
            };
        }

        /// <summary>
        /// Copies only the run time and expiry of the basic trigger. The specialised triggers below
        /// repeat these two fields and each add their own interval field.
        /// </summary>
        internal static Trigger ToTrigger(WebMon.Upgrade.SettingsContainerV2015.Trigger source)
        {
            if(source == null)
            {
                return null;
            }

            return new Trigger
            {
                RunAt = source.RunAt,
                ExpireAt = source.ExpireAt,
            };
        }
        
        /// <summary>
        /// Copies RunAt and ExpireAt and adds RunEvery, the custom trigger's repeat value,
        /// unchanged.
        /// </summary>
        internal static CustomTimeTrigger ToCustomTimeTrigger(WebMon.Upgrade.SettingsContainerV2015.CustomTimeTrigger source)
        {
            if(source == null)
            {
                return null;
            }

            return new CustomTimeTrigger
            {
                RunAt = source.RunAt,
                ExpireAt = source.ExpireAt,
                RunEvery = source.RunEvery,
            };
        }

        /// <summary>
        /// Copies RunAt and ExpireAt and adds DaysInterval, the day count between runs, unchanged.
        /// </summary>
        internal static DailyTrigger ToDailyTrigger(WebMon.Upgrade.SettingsContainerV2015.DailyTrigger source)
        {
            if(source == null)
            {
                return null;
            }

            return new DailyTrigger
            {
                RunAt = source.RunAt,
                ExpireAt = source.ExpireAt,
                DaysInterval = source.DaysInterval,
            };
        }

        /// <summary>
        /// DaysOfWeek is converted with a numeric cast, so each source value keeps its underlying
        /// number, including values that combine several members. WeeksInterval is copied
        /// unchanged.
        /// </summary>
        internal static WeeklyTrigger ToWeeklyTrigger(WebMon.Upgrade.SettingsContainerV2015.WeeklyTrigger source)
        {
            if(source == null)
            {
                return null;
            }

            return new WeeklyTrigger
            {
                RunAt = source.RunAt,
                ExpireAt = source.ExpireAt,
                DaysOfWeek = (DaysOfTheWeek)source.DaysOfWeek,
                WeeksInterval = source.WeeksInterval
            };
        }

        /// <summary>
        /// MonthsOfYear uses a numeric cast like DaysOfWeek in the weekly trigger, so the
        /// underlying number is carried over unchanged. DayOfMonth is copied without a range check.
        /// </summary>
        internal static MonthlyTrigger ToMonthlyTrigger(WebMon.Upgrade.SettingsContainerV2015.MonthlyTrigger source)
        {
            if(source == null)
            {
                return null;
            }

            return new MonthlyTrigger
            {
                RunAt = source.RunAt,
                ExpireAt = source.ExpireAt,
                DayOfMonth = source.DayOfMonth,
                MonthsOfYear = (MonthsOfTheYear)source.MonthsOfYear
            };
        }

        /// <summary>
        /// Converts one distribution target of a scheduled report. Recipients always come out as a
        /// list, empty when the source has none. SchedulerFormat goes through ToReportRenderFormat,
        /// which throws on an unknown format.
        /// </summary>
        public static ScheduleReportDistribution ToScheduleReportDistribution(WebMon.Upgrade.SettingsContainerV2015.ScheduleReportDistribution source)
        {
            if(source == null)
            {
                return null;
            }

            return new ScheduleReportDistribution 
            {
                enabled = source.enabled,
                emailRecepients = source.emailRecepients == null ? new List<string>() : new List<string>(source.emailRecepients),
                exportPath = source.exportPath,
                SchedulerFormat = ToReportRenderFormat(source.SchedulerFormat)
            };
        }

        /// <summary>
        /// Converts the authorization settings and each of their rules. Unlike most lists in this
        /// class, AuthorizationRulesList is read with a plain Select and no null-conditional, so
        /// the source must hold a list whenever the settings object itself is present.
        /// </summary>
        public static AuthorizationSettingsData ConvertAuthorizationSettings(WebMon.Upgrade.SettingsContainerV2015.AuthorizationSettingsData source)
        {
            if(source == null)
            {
                return null;
            }

            return new AuthorizationSettingsData
            {
                Enabled = source.Enabled,
                Version = source.Version,
                AuthorizationRulesList = source.AuthorizationRulesList.Select((ar) => { return ToAuthorizationRuleSettings(ar); }).ToList()
            };
        }

        /// <summary>
        /// Converts a single authorization rule. Both account lists keep null as null, and each
        /// account is copied field by field through ToWindowsAccount.
        /// </summary>
        private static AuthorizationRuleSettings ToAuthorizationRuleSettings(WebMon.Upgrade.SettingsContainerV2015.AuthorizationRuleSettings source)
        {
            if(source == null)
            {
                return null;
            }

            return new AuthorizationRuleSettings
            {
                Id = source.Id,
                Name = source.Name,
                Enabled = source.Enabled,
                AuthorizationAccess = ToAuthorizationAccess(source.AuthorizationAccess),
                ApplyTo = source.ApplyTo?.Select((at) => { return ToWindowsAccount(at); }).ToList(),
                ViewDataFor = source.ViewDataFor?.Select((vd) => { return ToWindowsAccount(vd); }).ToList()
            };
        }

        /// <summary>
        /// Copies each access flag of a rule as it is. No flag is derived from another, so a rule
        /// that can edit reports but not view them converts exactly that way.
        /// </summary>
        public static AuthorizationAccess ToAuthorizationAccess(WebMon.Upgrade.SettingsContainerV2015.AuthorizationAccess source)
        {
            if(source == null)
            {
                return null;
            }

            return new AuthorizationAccess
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
        /// Copies a Windows account's Sid, Name and IsGroup flag. The Sid is not checked against
        /// the name.
        /// </summary>
        public static WindowsAccount ToWindowsAccount(WebMon.Upgrade.SettingsContainerV2015.WindowsAccount source)
        {
            if(source == null)
            {
                return null;
            }

            return new WindowsAccount
            {
                Sid = source.Sid,
                Name = source.Name,
                IsGroup = source.IsGroup
            };
        }

        /// <summary>
        /// Converts the auto-update settings. The three notification flags and Version are copied
        /// as they are. Each engine entry is rebuilt through ToAutoupdateEngineData, and a null
        /// engine list stays null.
        /// </summary>
        public static AutoUpdateSettings ConvertAutoupdateSettings(WebMon.Upgrade.SettingsContainerV2015.AutoUpdateSettings source)
        {
            if (source == null)
            {
                return null;
            }

            return new AutoUpdateSettings
            {
                NotifySuccessfulAppliedPatches = source.NotifySuccessfulAppliedPatches,
                NotifySuccessfulUpdatesForSecEngines = source.NotifySuccessfulUpdatesForSecEngines,
                NotifySuccessfulUpdatesForWebgrade = source.NotifySuccessfulUpdatesForWebgrade,
                Version = source.Version,
                Engines = source.Engines?.Select((engine) => { return ToAutoupdateEngineData(engine); }).ToList()
            };
        }

        /// <summary>
        /// Maps one engine's type, schedule settings and status. ToEngineType throws on an engine
        /// type without a case, which stops the conversion of the whole auto-update settings.
        /// </summary>
        public static AutoUpdateEngineData ToAutoupdateEngineData(WebMon.Upgrade.SettingsContainerV2015.AutoUpdateEngineData source)
        {
            if(source == null)
            {
                return null;
            }
            return new AutoUpdateEngineData
            {
                EngineType = ToEngineType(source.EngineType),
                EngineSettings = ToEngineSettings(source.EngineSettings),
                UpdateStatus = ToUpdateStatus(source.UpdateStatus)
            };
        }

        /// <summary>
        /// DayOfTheWeek uses a numeric cast. The other scheduling values are copied unchanged.
        /// </summary>
        public static EngineSettings ToEngineSettings(WebMon.Upgrade.SettingsContainerV2015.EngineSettings source)
        {
            if(source == null)
            {
                return null;
            }

            return new EngineSettings
            {
                Enabled = source.Enabled,
                CheckInterval = source.CheckInterval,
                RunAt = source.RunAt,
                WeeksInterval = source.WeeksInterval,
                DayOfTheWeek = (DaysOfTheWeek)source.DayOfTheWeek
            };
        }

        /// <summary>
        /// Reads nothing from the source except whether it is null. A present status is replaced by
        /// a fresh one set to DownloadNotStarted, and a null status stays null.
        /// </summary>
        public static UpdateStatus ToUpdateStatus(WebMon.Upgrade.SettingsContainerV2015.UpdateStatus source)
        {
            if(source == null)
            {
                return null;
            }

            return new UpdateStatus
            {
                StatusMessage = StatusMessage.DownloadNotStarted
            };
        }

        /// <summary>
        /// Maps the sort column and sort direction. Both mappers throw on values they do not list.
        /// </summary>
        public static SortInfo ToSortInfo(WebMon.Upgrade.SettingsContainerV2015.SortInfo source)
        {
            if(source == null)
            {
                return null;
            }

            return new SortInfo 
            {
                SortColumn = ToSortColumns(source.SortColumn),
                SortDirection = ToSortOrder(source.SortDirection)
            };
        }

        /// <summary>
        /// Copies the connection settings field by field, including the stored password as it is.
        /// The authentication type and database type are mapped through switches that cover only
        /// the listed engines and methods.
        /// </summary>
        public static DatabaseSettings ConvertDatabaseSettings(WebMon.Upgrade.SettingsContainerV2015.DatabaseSettings source)
        {
            if(source == null)
            {
                return null;
            }

            return new DatabaseSettings 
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
        /// Converts the mail notification settings. RecipientsEmails keeps null as null rather than
        /// turning it into an empty list. The SMTP service name is mapped through ToSmtpServerName,
        /// which throws on a name without a case.
        /// </summary>
        public static NotificationsSettingsData ConvertNotificationsSettings(WebMon.Upgrade.SettingsContainerV2015.NotificationsSettingsData source)
        {
            if(source == null)
            {
                return null;
            }

            return new NotificationsSettingsData 
            {
                ServerName = source.ServerName,
                SmtpServiceName = ToSmtpServerName(source.SmtpServiceName),
                Port = source.Port,
                EnableSsl = source.EnableSsl,
                RequiresAuthentication = source.RequiresAuthentication,
                RecipientsEmails = source.RecipientsEmails == null ? null : new List<string>(source.RecipientsEmails),
                FromEmailAddress = source.FromEmailAddress,
                Username = source.Username,
                Password = source.Password,
                Version = source.Version
            };
        }

        /// <summary>
        /// Copies the miscellaneous values one to one, except ApprovalNotificationsEnabled, which
        /// is set to the string "true" whatever the source holds.
        /// </summary>
        public static Miscellaneous ConvertMiscellaneousSettings(WebMon.Upgrade.SettingsContainerV2015.Miscellaneous source)
        {
            if(source == null)
            {
                return null;
            }

            return new Miscellaneous 
            {
                DalUpdateStatus = source.DalUpdateStatus,
                IISExpressProcessInformation = source.IISExpressProcessInformation,
                GeneralDownloadCacheHours = source.GeneralDownloadCacheHours,
                UserWindowLanguage = source.UserWindowLanguage,
                RemoteFilteringFileVersion = source.RemoteFilteringFileVersion,
                ApprovalNotificationsEnabled = "true",
                Version = source.Version
            };
        }

        /// <summary>
        /// Copies the anonymization status, the two retention periods in days and both password
        /// fields unchanged.
        /// </summary>
        public static ActivityLogging ConvertActivityLoggingSettings(WebMon.Upgrade.SettingsContainerV2015.ActivityLogging source)
        {
            if(source == null)
            {
                return null;
            }

            return new ActivityLogging 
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
        /// Carries over only the license key. No other licensing field is set on the SR2 object.
        /// </summary>
        public static Licensing ConvertLicensing(WebMon.Upgrade.SettingsContainerV2015.Licensing source)
        {
            if(source == null)
            {
                return null;
            }

            return new Licensing 
            {
                LicenseKey = source.LicenseKey
            };
        }

        /// <summary>
        /// Converts a full rule. Each list (actions, source filters, destination filters, file
        /// types and schedules) keeps null as null and is converted element by element through the
        /// matching dispatcher. Because those dispatchers return null for an unknown subtype, a
        /// list can come back holding null entries.
        /// </summary>
        public static Rule ConvertRule(WebMon.Upgrade.SettingsContainerV2015.Rule source)
        {
            if(source == null)
            {
                return null;
            }

            return new Rule
            {
                Action = ToFinalAction(source.Action),
                Actions = source.Actions?.Select((action) => { return ToExecutableAction(action); }).ToList(),
                RuleInfo = ToRuleInfo(source.RuleInfo),
                Source = source.Source?.Select((s) => { return ToSourceFilter(s); }).ToList(),
                Destination = source.Destination?.Select((d) => { return ToDestinationFilter(d); }).ToList(),
                FileTypes = source.FileTypes?.Select((filter) => { return ToFileTypeFilter(filter); }).ToList(),
                AVFilters = ToAvScanning(source.AVFilters),
                Schedules = source.Schedules?.Select( (schedule) => { return ToSchedulerFilter(schedule); }).ToList(),
                Threshold = ToThreshold(source.Threshold),
                Version = source.Version
            };
        }

        /// <summary>
        /// Converts a remote rule. Its Source entries go through ToWindowsIdentityFilter instead of
        /// ToSourceFilter. It carries only action, rule info, source, destination, schedules and
        /// version, with no actions, file types, AV filters or threshold.
        /// </summary>
        public static RemoteRule ConvertRemoteRule(WebMon.Upgrade.SettingsContainerV2015.RemoteRule source)
        {
            if(source == null)
            {
                return null;
            }

            return new RemoteRule
            {
                Action = ToFinalAction(source.Action),
                RuleInfo = ToRuleInfo(source.RuleInfo),
                Source = source.Source?.Select((s) => { return ToWindowsIdentityFilter(s); }).ToList(),
                Destination = source.Destination?.Select((d) => { return ToDestinationFilter(d); }).ToList(),
                Schedules = source.Schedules?.Select( (schedule) => { return ToSchedulerFilter(schedule); }).ToList(),
                Version = source.Version
            };
        }

        /// <summary>
        /// Converts the proxy listener settings. The chained-proxy and gateway parts are rebuilt
        /// through their own helpers. The authentication type and WPAD type are mapped by switch
        /// and throw on unknown values. The list of IPs exempt from authentication keeps null as
        /// null.
        /// </summary>
        public static ProxySettingsData ConvertProxySettingsData(WebMon.Upgrade.SettingsContainerV2015.ProxySettingsData source)
        {
            if(source == null)
            {
                return null;
            }

            return new ProxySettingsData
            {
                AuthenticationEnabled = source.AuthenticationEnabled,
                AuthenticationType = ToProxyAuthenticationType(source.AuthenticationType),
                ChainedProxyData = ToChainedProxyData(source.ChainedProxyData),
                IPsThatWillNotBeAuthenticated = source.IPsThatWillNotBeAuthenticated == null ? null : new List<string>(source.IPsThatWillNotBeAuthenticated),
                ListenToAllInterfaces = source.ListenToAllInterfaces,
                GatewaySettingsData = ToGatewaySettingsData(source.GatewaySettingsData),
                Interface = source.Interface,
                Port = source.Port,
                UseWPADService = source.UseWPADService,
                WPADType = ToWPADListeningType(source.WPADType)
            };
        }

        /// <summary>
        /// Copies the cache switch, path and maximum size in KB unchanged.
        /// </summary>
        public static ProxyCacheSettingsData ConvertProxyCacheSettings(WebMon.Upgrade.SettingsContainerV2015.ProxyCacheSettingsData source)
        {
            if(source == null)
            {
                return null;
            }

            return new ProxyCacheSettingsData
            {
                Enabled = source.Enabled,
                Path = source.Path,
                MaxSizeKb = source.MaxSizeKb
            };
        }

        /// <summary>
        /// Converts the HTTPS inspection settings. The CA certificate is rebuilt through
        /// ToCACertificateInformation. Each of the three exception lists is copied into a new list
        /// or left null.
        /// </summary>
        public static ProxyHttpsSettingsData ConvertProxyHttpsSettings(WebMon.Upgrade.SettingsContainerV2015.ProxyHttpsSettingsData source)
        {
            if (source == null)
            {
                return null;
            }

            return new ProxyHttpsSettingsData
            {
                InspectionEnabled = source.InspectionEnabled,
                CACertificate = ToCACertificateInformation(source.CACertificate),
                DisplayWarning = source.DisplayWarning,
                IPsExcepted = source.IPsExcepted == null ? null : new List<string>(source.IPsExcepted),
                UsersExcepted = source.UsersExcepted == null ? null : new List<string>(source.UsersExcepted),
                DomainsExcepted = source.DomainsExcepted == null ? null : new List<string>(source.DomainsExcepted),
                BlockExpiredCertificates = source.BlockExpiredCertificates,
                BlockNotYetValidCertificates = source.BlockNotYetValidCertificates,
                CheckForCertificateRevocation = source.CheckForCertificateRevocation,
                ExpiredCertExtendedValidityDays = source.ExpiredCertExtendedValidityDays,
                SslProtocolForRemoteServers = source.SslProtocolForRemoteServers
            };
        }

        /// <summary>
        /// Carries over only the SetProxyHTTPHeaders flag.
        /// </summary>
        public static ProxyHiddenSettingsData ConvertProxyHiddenSettings(WebMon.Upgrade.SettingsContainerV2015.ProxyHiddenSettingsData source)
        {
            if(source == null)
            {
                return null;
            }

            return new ProxyHiddenSettingsData
            {
                SetProxyHTTPHeaders = source.SetProxyHTTPHeaders
            };
        }

        /// <summary>
        /// Always builds all three nested objects, even when the source lacks them. Each missing
        /// part takes false for its flags, and ExcludedUsers becomes null. For example, a source
        /// with SafeSearchSettings null yields a SafeSearchSettingsData whose IsSafeSearchEnabled
        /// is false.
        /// </summary>
        public static SearchTermsSettingsData ConvertSearchTermsSettings(WebMon.Upgrade.SettingsContainerV2015.SearchTermsSettingsData source)
        {
            if(source == null)
            {
                return null;
            }

            return new WebMon.Upgrade.SettingsContainerV2015SR2.SearchTermsSettingsData
            {
                GoogleSearchSettings = new GoogleEncryptedSearchSettings 
                {
                    DisableEncryptedGoogleSearch = source.GoogleSearchSettings != null ? source.GoogleSearchSettings.DisableEncryptedGoogleSearch : false
                },
                SafeSearchSettings = new SafeSearchSettingsData
                {
                    IsSafeSearchEnabled = source.SafeSearchSettings != null ? source.SafeSearchSettings.IsSafeSearchEnabled : false
                },
                SearchTermsMonitoringSettings = new SearchTermsMonitoringSettings 
                {
                    Enabled = source.SearchTermsMonitoringSettings != null ? source.SearchTermsMonitoringSettings.Enabled : false,
                    ExcludedUsers = source.SearchTermsMonitoringSettings != null && source.SearchTermsMonitoringSettings.ExcludedUsers != null ? 
                        source.SearchTermsMonitoringSettings.ExcludedUsers.Select((user) => { return ToUserEntity(user); }).ToList() : null
                },
                Version = source.Version
            };
        }

        /// <summary>
        /// Copies the four engine switches directly. The Kaspersky and WebGrade blocks are always
        /// created, and every flag in them falls back to false when its source block is null. A
        /// null KasperskySettings therefore converts to all four Kaspersky options turned off.
        /// </summary>
        public static SecurityEnginesSettings ConvertSecurityEnginesSettings(WebMon.Upgrade.SettingsContainerV2015.SecurityEnginesSettings source)
        {
            if(source == null)
            {
                return null;
            }

            return new SecurityEnginesSettings
            {
                IsBitDefenderEnabled = source.IsBitDefenderEnabled,
                IsVipreEnabled = source.IsVipreEnabled,
                IsAntiPhishingEnabled = source.IsAntiPhishingEnabled,
                IsThreatTrackEnabled = source.IsThreatTrackEnabled,
                KasperskySettings = new KasperskySettings 
                {
                    IsKasperskyEnabled = source.KasperskySettings != null ? source.KasperskySettings.IsKasperskyEnabled : false,
                    BlockSuspicious = source.KasperskySettings != null ? source.KasperskySettings.BlockSuspicious : false,
                    BlockCorrupted = source.KasperskySettings != null ? source.KasperskySettings.BlockCorrupted : false,
                    BlockPasswordProtected = source.KasperskySettings != null ? source.KasperskySettings.BlockPasswordProtected : false
                },
                WebGradeSettings = new WebGradeSettings
                {
                    IsWebGradeEnabled = source.WebGradeSettings != null ? source.WebGradeSettings.IsWebGradeEnabled : false,
                    IsOnlineLookupEnabled = source.WebGradeSettings != null ? source.WebGradeSettings.IsOnlineLookupEnabled : false
                },
                Version = source.Version            
            };
        }

        /// <summary>
        /// Copies every listener value unchanged, including the encryption key, with no range check
        /// on ports, sizes or counts.
        /// </summary>
        public static AgentListenerSettings ConvertAgentListenerSettings(WebMon.Upgrade.SettingsContainerV2015.AgentListenerSettings source)
        {
            if(source == null)
            {
                return null;
            }

            return new AgentListenerSettings 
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
        /// Converts the agents list one agent at a time through ToAgentInfo. A null list stays
        /// null.
        /// </summary>
        public static AgentsInfoData ConvertAgentsInfoData(WebMon.Upgrade.SettingsContainerV2015.AgentsInfoData source)
        {
            if(source == null)
            {
                return null;
            }

            return new AgentsInfoData
            {
                AgentsInfo = source.AgentsInfo?.Select((agent) => { return ToAgentInfo(agent); }).ToList(),
                Version = source.Version
            };
        }

        /// <summary>
        /// Dispatches on the runtime subtype of a rule action, testing in the order log, query
        /// update, alert and license exception. The first type that matches decides the result, so
        /// a class that derives from one tested here would be handled as the earlier type.
        /// </summary>
        public static ExecutableAction ToExecutableAction(WebMon.Upgrade.SettingsContainerV2015.ExecutableAction source)
        {
            if(source == null)
            {
                return null;
            }

            if(source is WebMon.Upgrade.SettingsContainerV2015.LogAction)
            {
                return new LogAction 
                {
                    LogFullUrl = (source as WebMon.Upgrade.SettingsContainerV2015.LogAction).LogFullUrl
                };
            }

            if(source is WebMon.Upgrade.SettingsContainerV2015.QueryUpdateAction)
            {
                WebMon.Upgrade.SettingsContainerV2015.QueryUpdateAction action = source as WebMon.Upgrade.SettingsContainerV2015.QueryUpdateAction;
                return new QueryUpdateAction
                {
                    ParameterName = action.ParameterName,
                    ParameterValue = action.ParameterValue
                };
            }

            if(source is WebMon.Upgrade.SettingsContainerV2015.AlertAction)
            {
                WebMon.Upgrade.SettingsContainerV2015.AlertAction action = source as WebMon.Upgrade.SettingsContainerV2015.AlertAction;
                // The alert keeps its hit threshold, notification flag and both messages.
                // Administrator emails are copied into a new list or left null, and the time
                // interval is mapped by switch.
                return new AlertAction
                {
                    HitsThreshold = action.HitsThreshold,
                    SendNotificationCenterAlert = action.SendNotificationCenterAlert,
                    AdministratorMessage = action.AdministratorMessage,
                    AdministratorsEmails = action.AdministratorsEmails == null ? null : new List<string>(action.AdministratorsEmails),
                    BreacherMessage = action.BreacherMessage,
                    TimeInterval = ToHitsTimeInterval(action.TimeInterval)
                };
            }

            if(source is WebMon.Upgrade.SettingsContainerV2015.LicenseExceptionAction)
            {
                // A license exception action carries no data, so a new empty instance is all that
                // is needed.
                return new LicenseExceptionAction();
            }

            // Any other action subtype converts to null, and that null becomes an element of the
            // Rule's Actions list.
            return null;
        }

        /// <summary>
        /// Copies the rule's identity, description, enabled flag, modification time and priority.
        /// Behavior is mapped by ToRuleBehaviour, which throws on unknown values.
        /// </summary>
        public static RuleInfo ToRuleInfo(WebMon.Upgrade.SettingsContainerV2015.RuleInfo source)
        {
            if(source == null)
            {
                return null;
            }

            return new RuleInfo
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
        /// Dispatches a rule source filter on its runtime type: user, IP address, group or expiry.
        /// Users and groups copy Sid, Name and IsExcluded, IP filters copy their address or range
        /// text, and expiry filters copy their date and time.
        /// </summary>
        public static SourceFilter ToSourceFilter(WebMon.Upgrade.SettingsContainerV2015.SourceFilter source)
        {
            if(source == null)
            {
                return null;
            }

            if(source is WebMon.Upgrade.SettingsContainerV2015.UserFilter)
            {
                WebMon.Upgrade.SettingsContainerV2015.UserFilter user = source as WebMon.Upgrade.SettingsContainerV2015.UserFilter;
                return new UserFilter
                {
                    Sid = user.Sid,
                    Name = user.Name,
                    IsExcluded = user.IsExcluded
                };
            }

            if(source is WebMon.Upgrade.SettingsContainerV2015.IPAddressFilter)
            {
                WebMon.Upgrade.SettingsContainerV2015.IPAddressFilter ip = source as WebMon.Upgrade.SettingsContainerV2015.IPAddressFilter;
                return new IPAddressFilter 
                {
                    AddressOrRange = ip.AddressOrRange
                };
            }

            if(source is WebMon.Upgrade.SettingsContainerV2015.GroupFilter)
            {
                WebMon.Upgrade.SettingsContainerV2015.GroupFilter group = source as WebMon.Upgrade.SettingsContainerV2015.GroupFilter;
                return new GroupFilter
                {
                    Sid = group.Sid,
                    Name = group.Name,
                    IsExcluded = group.IsExcluded
                };
            }

            if(source is WebMon.Upgrade.SettingsContainerV2015.SchedulerExpiryFilter)
            {
                WebMon.Upgrade.SettingsContainerV2015.SchedulerExpiryFilter expiry = source as WebMon.Upgrade.SettingsContainerV2015.SchedulerExpiryFilter;
                return new SchedulerExpiryFilter
                {
                    ExpireDateTime = expiry.ExpireDateTime
                };
            }

            // A source filter of any other type converts to null and stays in the rule's Source
            // list as a null entry.
            return null;
        }

        /// <summary>
        /// Dispatches a destination filter across eight types, testing them in order. Each branch
        /// builds the matching SR2 type and converts its nested data through the helpers for
        /// categories, applications or URL parts. An unmatched type returns null.
        /// </summary>
        public static DestinationFilter ToDestinationFilter(WebMon.Upgrade.SettingsContainerV2015.DestinationFilter source)
        {
            if(source == null)
            {
                return null;
            }

            if(source is WebMon.Upgrade.SettingsContainerV2015.UrlDestinationFilter)
            {
                WebMon.Upgrade.SettingsContainerV2015.UrlDestinationFilter url = source as WebMon.Upgrade.SettingsContainerV2015.UrlDestinationFilter;
                return new UrlDestinationFilter
                {
                    Name = url.Name,
                    IsExcluded = url.IsExcluded
                };
            }

            if(source is WebMon.Upgrade.SettingsContainerV2015.WebCategoryFilter)
            {
                WebMon.Upgrade.SettingsContainerV2015.WebCategoryFilter cat = source as WebMon.Upgrade.SettingsContainerV2015.WebCategoryFilter;
                return new WebCategoryFilter
                {
                    Category = ToCategory(cat.Category)
                };
            }

            if(source is WebMon.Upgrade.SettingsContainerV2015.MultipleWebCategoriesFilter)
            {
                WebMon.Upgrade.SettingsContainerV2015.MultipleWebCategoriesFilter cats = source as WebMon.Upgrade.SettingsContainerV2015.MultipleWebCategoriesFilter;
                // Each category in the list is converted separately, and a null Categories list
                // stays null.
                return new MultipleWebCategoriesFilter 
                {
                    Categories = cats.Categories?.Select((categ) => { return ToCategory(categ); }).ToList()
                };
            }

            if(source is WebMon.Upgrade.SettingsContainerV2015.ReputationIndexFilter)
            {
                WebMon.Upgrade.SettingsContainerV2015.ReputationIndexFilter reputation = source as WebMon.Upgrade.SettingsContainerV2015.ReputationIndexFilter;
                // Start and End of the reputation range are copied without checking their order.
                return new ReputationIndexFilter
                {
                    Start = reputation.Start,
                    End = reputation.End
                };
            }

            if(source is WebMon.Upgrade.SettingsContainerV2015.ApplicationFilter)
            {
                WebMon.Upgrade.SettingsContainerV2015.ApplicationFilter app = source as WebMon.Upgrade.SettingsContainerV2015.ApplicationFilter;
                // The application is rebuilt through ToApplication, and its exclude flag is kept.
                return new ApplicationFilter
                {
                    ApplicationData = ToApplication(app.ApplicationData),
                    IsExcluded = app.IsExcluded
                };
            }

            if(source is WebMon.Upgrade.SettingsContainerV2015.ApplicationCategoryFilter)
            {
                WebMon.Upgrade.SettingsContainerV2015.ApplicationCategoryFilter appCat = source as WebMon.Upgrade.SettingsContainerV2015.ApplicationCategoryFilter;
                return new ApplicationCategoryFilter
                {
                    Name = appCat.Name
                };
            }

            if(source is WebMon.Upgrade.SettingsContainerV2015.MaliciousWebsitesFilter)
            {
                WebMon.Upgrade.SettingsContainerV2015.MaliciousWebsitesFilter mal = source as WebMon.Upgrade.SettingsContainerV2015.MaliciousWebsitesFilter;
                return new MaliciousWebsitesFilter
                {
                    IsEnabled = mal.IsEnabled
                };
            }

            if(source is WebMon.Upgrade.SettingsContainerV2015.DecomposedUrlFilter)
            {
                WebMon.Upgrade.SettingsContainerV2015.DecomposedUrlFilter url = source as WebMon.Upgrade.SettingsContainerV2015.DecomposedUrlFilter;
                // Each of the four URL part lists is copied into a new list of its own SR2
                // collection type through the dedicated helpers below.
                return new DecomposedUrlFilter
                {
                    Domains = ToDomainsList(url.Domains),
                    Paths = ToPathsList(url.Paths),
                    Queries = ToQueriesList(url.Queries),
                    Schemes = ToSchemesList(url.Schemes)
                };
            }

            // Unrecognised destination filter types become null entries in the converted list.
            return null;
        }

        /// <summary>
        /// Copies the category's ID, BcValue and Name, and rebuilds its type through
        /// ToCategoryType. A null type stays null.
        /// </summary>
        public static Category ToCategory(WebMon.Upgrade.SettingsContainerV2015.Category source)
        {
            if(source == null)
            {
                return null;
            }

            return new Category
            {
                ID = source.ID,
                BcValue = source.BcValue,
                Name = source.Name,
                Type = ToCategoryType(source.Type)
            };
        }

        /// <summary>
        /// Copies the category type's ID and Name.
        /// </summary>
        internal static CategoryType ToCategoryType(WebMon.Upgrade.SettingsContainerV2015.CategoryType source)
        {
            if(source == null)
            {
                return null;
            }

            return new CategoryType 
            {
                ID = source.ID,
                Name = source.Name
            };
        }

        /// <summary>
        /// Copies the application's fields. Category here is assigned as it is rather than passed
        /// through ToCategory.
        /// </summary>
        public static Application ToApplication(WebMon.Upgrade.SettingsContainerV2015.Application source)
        {
            if(source == null)
            {
                return null;
            }
            return new Application
            {
                GUIDString = source.GUIDString,
                Name = source.Name,
                Category = source.Category,
                Description = source.Description,
                PluginName = source.PluginName,
                ProductivityIndex =
                    source.ProductivityIndex,
                Risk = source.Risk
            };
        }

        /// <summary>
        /// Copies each domain string in enumeration order into a new DomainsList. An empty source
        /// gives an empty list, not null. The path, query and scheme helpers below follow the same
        /// pattern.
        /// </summary>
        public static DomainsList ToDomainsList(WebMon.Upgrade.SettingsContainerV2015.DomainsList source)
        {
            if(source == null)
            {
                return null;
            }

            DomainsList retList = new DomainsList();

            // The foreach loop enumerates the source collection and casts each item to string.
            foreach(string item in source)
            {
                retList.Add(item);
            }

            return retList;
        }

        /// <summary>
        /// Copies each path string in order into a new PathsList. Null gives null and an empty
        /// source gives an empty list.
        /// </summary>
        public static PathsList ToPathsList(WebMon.Upgrade.SettingsContainerV2015.PathsList source)
        {
            if(source == null)
            {
                return null;
            }

            PathsList retList = new PathsList();

            foreach(string item in source)
            {
                retList.Add(item);
            }

            return retList;
        }

        /// <summary>
        /// Copies each query string in order into a new QueriesList, with the same null and empty
        /// rules as the other URL part helpers.
        /// </summary>
        public static QueriesList ToQueriesList(WebMon.Upgrade.SettingsContainerV2015.QueriesList source)
        {
            if(source == null)
            {
                return null;
            }

            QueriesList retList = new QueriesList();

            foreach(string item in source)
            {
                retList.Add(item);
            }

            return retList;
        }

        /// <summary>
        /// Copies each scheme string in order into a new SchemesList, with the same null and empty
        /// rules.
        /// </summary>
        public static SchemesList ToSchemesList(WebMon.Upgrade.SettingsContainerV2015.SchemesList source)
        {
            if(source == null)
            {
                return null;
            }

            SchemesList retList = new SchemesList();

            foreach(string item in source)
            {
                retList.Add(item);
            }

            return retList;
        }

        /// <summary>
        /// Handles two file type filter subtypes, a single file type and a file type category.
        /// Direction is read from the shared base type and mapped by ToInetDirection in both
        /// branches. Any other subtype returns null.
        /// </summary>
        public static FileTypeFilter ToFileTypeFilter(WebMon.Upgrade.SettingsContainerV2015.FileTypeFilter source)
        {
            if(source == null)
            {
                return null;
            }

            if(source is WebMon.Upgrade.SettingsContainerV2015.SingleFileTypeFilter)
            {
                return new SingleFileTypeFilter
                {
                    Direction = ToInetDirection(source.Direction),
                    FileTypeId = (source as WebMon.Upgrade.SettingsContainerV2015.SingleFileTypeFilter).FileTypeId
                };
            }

            if(source is WebMon.Upgrade.SettingsContainerV2015.FileTypeCategoryFilter)
            {
                return new FileTypeCategoryFilter
                {
                    Direction = ToInetDirection(source.Direction),
                    FileTypeCategoryId = (source as WebMon.Upgrade.SettingsContainerV2015.FileTypeCategoryFilter).FileTypeCategoryId
                };
            }

            return null;
        }

        /// <summary>
        /// Copies the two AV scanning flags unchanged.
        /// </summary>
        public static AVScanning ToAvScanning(WebMon.Upgrade.SettingsContainerV2015.AVScanning source)
        {
            if(source == null)
            {
                return null;
            }
            return new AVScanning 
            {
                IsAVScanningEnabled = source.IsAVScanningEnabled,
                ShouldUseDownloadWindow = source.ShouldUseDownloadWindow
            };
        }

        /// <summary>
        /// Converts one schedule window. The time range is rebuilt and the day list is copied into
        /// a new list, or left null when absent.
        /// </summary>
        public static SchedulerFilter ToSchedulerFilter(WebMon.Upgrade.SettingsContainerV2015.SchedulerFilter source)
        {
            if(source == null)
            {
                return null;
            }

            return new SchedulerFilter
            {
                TimeRange = ToTimeInterval(source.TimeRange),
                Days = source.Days == null ? null : new List<DayOfWeek>(source.Days)
            };
        }

        /// <summary>
        /// Copies the Start and End of a time window without checking their order.
        /// </summary>
        internal static TimeInterval ToTimeInterval(WebMon.Upgrade.SettingsContainerV2015.TimeInterval source)
        {
            if(source == null)
            {
                return null;
            }

            return new TimeInterval
            {
                Start = source.Start,
                End = source.End
            };
        }

        /// <summary>
        /// Dispatches a rule threshold on its runtime type. The bandwidth threshold also maps
        /// Direction and its data units. The surf-time threshold maps only its interval and time
        /// units. The numeric ThresholdValue is copied unchanged in both cases.
        /// </summary>
        public static Threshold ToThreshold(WebMon.Upgrade.SettingsContainerV2015.Threshold source)
        {
            if(source == null)
            {
                return null;
            }

            if(source is WebMon.Upgrade.SettingsContainerV2015.BandwidthThreshold)
            {
                WebMon.Upgrade.SettingsContainerV2015.BandwidthThreshold band = source as WebMon.Upgrade.SettingsContainerV2015.BandwidthThreshold;
                return new BandwidthThreshold 
                {
                    Direction = ToInetDirection(band.Direction),
                    Interval = ToTimeIntervalType(band.Interval),
                    ThresholdValue = band.ThresholdValue,
                    Units = ToBandwidthDataUnits(band.Units)
                };
            }

            if(source is WebMon.Upgrade.SettingsContainerV2015.SurfTimeThreshold)
            {
                WebMon.Upgrade.SettingsContainerV2015.SurfTimeThreshold surf = source as WebMon.Upgrade.SettingsContainerV2015.SurfTimeThreshold;
                return new SurfTimeThreshold
                {
                    Interval = ToTimeIntervalType(surf.Interval),
                    ThresholdValue = surf.ThresholdValue,
                    Units = ToSurfTimeUnits(surf.Units)
                };
            }

            // A threshold of any other type converts to null and leaves the rule without a
            // threshold.
            return null;
        }

        /// <summary>
        /// Copies Sid, Name and IsExcluded of an identity used in remote rules.
        /// </summary>
        public static WindowsIdentityFilter ToWindowsIdentityFilter(WebMon.Upgrade.SettingsContainerV2015.WindowsIdentityFilter source)
        {
            if(source == null)
            {
                return null;
            }
            return new WindowsIdentityFilter 
            {
                Sid = source.Sid,
                Name = source.Name,
                IsExcluded = source.IsExcluded
            };
        }

        /// <summary>
        /// Copies the upstream proxy settings, including the alternative username and password,
        /// unchanged.
        /// </summary>
        public static ChainedProxyData ToChainedProxyData(WebMon.Upgrade.SettingsContainerV2015.ChainedProxyData source)
        {
            if(source == null)
            {
                return null;
            }

            return new ChainedProxyData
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
        /// Copies the gateway switch, both interface values and the interceptor DLL name unchanged.
        /// </summary>
        public static GatewaySettingsData ToGatewaySettingsData(WebMon.Upgrade.SettingsContainerV2015.GatewaySettingsData source)
        {
            if(source == null)
            {
                return null;
            }

            return new GatewaySettingsData
            {
                Enabled = source.Enabled,
                OutgoingInterface = source.OutgoingInterface,
                IncomingInterface = source.IncomingInterface,
                InterceptorDll = source.InterceptorDll
            };
        }

        /// <summary>
        /// Copies the certificate details, including the raw certificate value, as they are. The
        /// expiration date stays a string and is not parsed.
        /// </summary>
        public static CACertificateInformation ToCACertificateInformation(WebMon.Upgrade.SettingsContainerV2015.CACertificateInformation source)
        {
            if(source == null)
            {
                return null;
            }

            return new CACertificateInformation
            {
                IssuerName = source.IssuerName,
                EffectiveDate = source.EffectiveDate,
                ExpirationDateString = source.ExpirationDateString,
                RawCACertificate = source.RawCACertificate
            };
        }

        /// <summary>
        /// Maps the entity type by switch and copies its Value, such as a user name, group or IP
        /// address.
        /// </summary>
        public static UserEntity ToUserEntity(WebMon.Upgrade.SettingsContainerV2015.UserEntity source)
        {
            if(source == null)
            {
                return null;
            }

            return new UserEntity
            {
                EntityType = ToUserEntityType(source.EntityType),
                Value = source.Value
            };
        }

        /// <summary>
        /// Copies agent details. The IP list is copied into a new list or left null.
        /// </summary>
        public static AgentInfo ToAgentInfo(WebMon.Upgrade.SettingsContainerV2015.AgentInfo source)
        {
            if(source == null)
            {
                return null;
            }

            return new AgentInfo 
            {
                ID = source.ID,
                IPs = source.IPs == null ? null : new List<string>(source.IPs),
                Build = source.Build,
                Hostname = source.Hostname,
                IsRelayAgent = source.IsRelayAgent,
                LastRequest = source.LastRequest,
                Outdated = source.Outdated,
                Version = source.Version
            };
        }
        /// <summary>
        /// Maps the enum by member name, not by number, so the two enums may number their members
        /// differently. Example: V2015 LastWeek returns SR2 LastWeek, while a number cast into the
        /// V2015 enum with no matching case throws. The mappers below follow the same pattern.
        /// </summary>
        public static DateRangeType ToDateRangeType(WebMon.Upgrade.SettingsContainerV2015.DateRangeType dateRangeType)
        {
            switch (dateRangeType)
            {
                case WebMon.Upgrade.SettingsContainerV2015.DateRangeType.LastWeek:
                    return DateRangeType.LastWeek;
                case WebMon.Upgrade.SettingsContainerV2015.DateRangeType.Today:
                    return DateRangeType.Today;
                case WebMon.Upgrade.SettingsContainerV2015.DateRangeType.Yesterday:
                    return DateRangeType.Yesterday;
                case WebMon.Upgrade.SettingsContainerV2015.DateRangeType.ThisWeek:
                    return DateRangeType.ThisWeek;
                case WebMon.Upgrade.SettingsContainerV2015.DateRangeType.LastMonth:
                    return DateRangeType.LastMonth;
                case WebMon.Upgrade.SettingsContainerV2015.DateRangeType.Custom:
                    return DateRangeType.Custom;
                case WebMon.Upgrade.SettingsContainerV2015.DateRangeType.ThisMonth:
                    return DateRangeType.ThisMonth;
                default:
                    // The exception propagates up through every caller, so one unsupported date
                    // range ends the conversion of the report that holds it.
                    throw new ArgumentOutOfRangeException("DateRangeType is not supported: " + dateRangeType);
            }
        }

        /// <summary>
        /// Only Bandwidth, Activity and Security are accepted. Any other report type throws and
        /// stops both ConvertReportData and ToReportEntry for that report.
        /// </summary>
        public static ReportType ToReportType(WebMon.Upgrade.SettingsContainerV2015.ReportType reportType)
        {
            switch (reportType)
            {
                case WebMon.Upgrade.SettingsContainerV2015.ReportType.Bandwidth:
                    return ReportType.Bandwidth;
                case WebMon.Upgrade.SettingsContainerV2015.ReportType.Activity:
                    return ReportType.Activity;
                case WebMon.Upgrade.SettingsContainerV2015.ReportType.Security:
                    return ReportType.Security;
                default:
                    throw new ArgumentOutOfRangeException("ReportType is not supported: " + reportType);
            }
        }

        /// <summary>
        /// Accepts All, Applications and WebSites. Any other value throws.
        /// </summary>
        public static DataType ToDataType(WebMon.Upgrade.SettingsContainerV2015.DataType dataType)
        {
            switch(dataType)
            {
                case WebMon.Upgrade.SettingsContainerV2015.DataType.All:
                    return DataType.All;
                case WebMon.Upgrade.SettingsContainerV2015.DataType.Applications:
                    return DataType.Applications;
                case WebMon.Upgrade.SettingsContainerV2015.DataType.WebSites:
                    return DataType.WebSites;
                default:
                    throw new ArgumentOutOfRangeException("DataType is not supported: " + dataType);
            }
        }

        /// <summary>
        /// Accepts no constraints, download only and upload only. Any other value throws.
        /// </summary>
        public static BandwidthConstraints ToBandwidthConstraints(WebMon.Upgrade.SettingsContainerV2015.BandwidthConstraints constraint)
        {
            switch(constraint)
            {
                case WebMon.Upgrade.SettingsContainerV2015.BandwidthConstraints.NoConstraints:
                    return BandwidthConstraints.NoConstraints;
                case WebMon.Upgrade.SettingsContainerV2015.BandwidthConstraints.DownloadOnly:
                    return BandwidthConstraints.DownloadOnly;
                case WebMon.Upgrade.SettingsContainerV2015.BandwidthConstraints.UploadOnly:
                    return BandwidthConstraints.UploadOnly;
                default:
                    throw new ArgumentOutOfRangeException("BandwidthConstraints is not supported: " + constraint);
            }
        }

        /// <summary>
        /// Reached only for non-null metrics, because callers handle null before calling. Covers
        /// six metrics, and any other value throws.
        /// </summary>
        public static Metric ToMetric(WebMon.Upgrade.SettingsContainerV2015.Metric metric)
        {
            switch(metric)
            {
                case WebMon.Upgrade.SettingsContainerV2015.Metric.Hits:
                    return Metric.Hits;
                case WebMon.Upgrade.SettingsContainerV2015.Metric.Bandwidth:
                    return Metric.Bandwidth;
                case WebMon.Upgrade.SettingsContainerV2015.Metric.SurfTime:
                    return Metric.SurfTime;
                case WebMon.Upgrade.SettingsContainerV2015.Metric.Download:
                    return Metric.Download;
                case WebMon.Upgrade.SettingsContainerV2015.Metric.Upload:
                    return Metric.Upload;
                case WebMon.Upgrade.SettingsContainerV2015.Metric.BlockedHits:
                    return Metric.BlockedHits;
                default:
                    throw new ArgumentOutOfRangeException("Metric is not supported: " + metric);
            }
        }

        /// <summary>
        /// Reached only for a non-null security type. Only Malicious and Infected are mapped, and
        /// any other value throws.
        /// </summary>
        public static SecurityType ToSecurityType(WebMon.Upgrade.SettingsContainerV2015.SecurityType securityType)
        {
            switch(securityType)
            {
                case WebMon.Upgrade.SettingsContainerV2015.SecurityType.Malicious:
                    return SecurityType.Malicious;
                case WebMon.Upgrade.SettingsContainerV2015.SecurityType.Infected:
                    return SecurityType.Infected;
                default:
                    throw new ArgumentOutOfRangeException("SecurityType is not supported: " + securityType);
            }
        }

        /// <summary>
        /// Reached only for a non-null policy type. Filter, Security and Download are mapped, and
        /// any other value throws.
        /// </summary>
        public static PolicyType ToPolicyType(WebMon.Upgrade.SettingsContainerV2015.PolicyType policyType)
        {
            switch(policyType)
            {
                case WebMon.Upgrade.SettingsContainerV2015.PolicyType.Filter:
                    return PolicyType.Filter;
                case WebMon.Upgrade.SettingsContainerV2015.PolicyType.Security:
                    return PolicyType.Security;
                case WebMon.Upgrade.SettingsContainerV2015.PolicyType.Download:
                    return PolicyType.Download;
                default:
                    throw new ArgumentOutOfRangeException("PolicyType is not supported: " + policyType);
            }
        }

        /// <summary>
        /// None has a case of its own, so a distribution with no format converts without error.
        /// Excel, PDF, Word and Image are the other accepted values.
        /// </summary>
        public static ReportRenderFormat ToReportRenderFormat(WebMon.Upgrade.SettingsContainerV2015.ReportRenderFormat format)
        {
            switch(format)
            {
                case WebMon.Upgrade.SettingsContainerV2015.ReportRenderFormat.Excel:
                    return ReportRenderFormat.Excel;
                case WebMon.Upgrade.SettingsContainerV2015.ReportRenderFormat.None:
                    return ReportRenderFormat.None;
                case WebMon.Upgrade.SettingsContainerV2015.ReportRenderFormat.PDF:
                    return ReportRenderFormat.PDF;
                case WebMon.Upgrade.SettingsContainerV2015.ReportRenderFormat.Word:
                    return ReportRenderFormat.Word;
                case WebMon.Upgrade.SettingsContainerV2015.ReportRenderFormat.Image:
                    return ReportRenderFormat.Image;
                default:
                    throw new ArgumentOutOfRangeException("ReportRenderFormat is not supported: " + format);
            }
        }

        /// <summary>
        /// Lists each sort column by name, one case per column. A column that appears only in the
        /// V2015 enum, or a number with no case, throws ArgumentOutOfRangeException.
        /// </summary>
        public static SortColumns ToSortColumns(WebMon.Upgrade.SettingsContainerV2015.SortColumns column)
        {
            switch (column)
            {
                case WebMon.Upgrade.SettingsContainerV2015.SortColumns.ID:
                    return SortColumns.ID;
                case WebMon.Upgrade.SettingsContainerV2015.SortColumns.Time:
                    return SortColumns.Time;
                case WebMon.Upgrade.SettingsContainerV2015.SortColumns.User:
                    return SortColumns.User;
                case WebMon.Upgrade.SettingsContainerV2015.SortColumns.IP:
                    return SortColumns.IP;
                case WebMon.Upgrade.SettingsContainerV2015.SortColumns.Downloaded:
                    return SortColumns.Downloaded;
                case WebMon.Upgrade.SettingsContainerV2015.SortColumns.Uploaded:
                    return SortColumns.Uploaded;
                case WebMon.Upgrade.SettingsContainerV2015.SortColumns.SurfTime:
                    return SortColumns.SurfTime;
                case WebMon.Upgrade.SettingsContainerV2015.SortColumns.HitsCount:
                    return SortColumns.HitsCount;
                case WebMon.Upgrade.SettingsContainerV2015.SortColumns.UsersCount:
                    return SortColumns.UsersCount;
                case WebMon.Upgrade.SettingsContainerV2015.SortColumns.Name:
                    return SortColumns.Name;
                case WebMon.Upgrade.SettingsContainerV2015.SortColumns.BlockedHitsCount:
                    return SortColumns.BlockedHitsCount;
                case WebMon.Upgrade.SettingsContainerV2015.SortColumns.SitesAccessedCount:
                    return SortColumns.SitesAccessedCount;
                case WebMon.Upgrade.SettingsContainerV2015.SortColumns.Policy:
                    return SortColumns.Policy;
                case WebMon.Upgrade.SettingsContainerV2015.SortColumns.PoliciesCount:
                    return SortColumns.PoliciesCount;
                case WebMon.Upgrade.SettingsContainerV2015.SortColumns.PolicyAction:
                    return SortColumns.PolicyAction;
                case WebMon.Upgrade.SettingsContainerV2015.SortColumns.PolicyActionBlocked:
                    return SortColumns.PolicyActionBlocked;
                case WebMon.Upgrade.SettingsContainerV2015.SortColumns.PolicyActionLimited:
                    return SortColumns.PolicyActionLimited;
                case WebMon.Upgrade.SettingsContainerV2015.SortColumns.PolicyActionWarned:
                    return SortColumns.PolicyActionWarned;
                case WebMon.Upgrade.SettingsContainerV2015.SortColumns.InfectedCount:
                    return SortColumns.InfectedCount;
                case WebMon.Upgrade.SettingsContainerV2015.SortColumns.MaliciousCount:
                    return SortColumns.MaliciousCount;
                case WebMon.Upgrade.SettingsContainerV2015.SortColumns.Bandwidth:
                    return SortColumns.Bandwidth;
                case WebMon.Upgrade.SettingsContainerV2015.SortColumns.ReputationIndex:
                    return SortColumns.ReputationIndex;
                case WebMon.Upgrade.SettingsContainerV2015.SortColumns.URL:
                    return SortColumns.URL;
                case WebMon.Upgrade.SettingsContainerV2015.SortColumns.Datastamp:
                    return SortColumns.Datastamp;
                case WebMon.Upgrade.SettingsContainerV2015.SortColumns.FullUrl:
                    return SortColumns.FullUrl;
                case WebMon.Upgrade.SettingsContainerV2015.SortColumns.Quarantined:
                    return SortColumns.Quarantined;
                case WebMon.Upgrade.SettingsContainerV2015.SortColumns.Security:
                    return SortColumns.Security;
                case WebMon.Upgrade.SettingsContainerV2015.SortColumns.Filter:
                    return SortColumns.Filter;
                case WebMon.Upgrade.SettingsContainerV2015.SortColumns.Download:
                    return SortColumns.Download;
                case WebMon.Upgrade.SettingsContainerV2015.SortColumns.VirusName:
                    return SortColumns.VirusName;
                case WebMon.Upgrade.SettingsContainerV2015.SortColumns.StartTime:
                    return SortColumns.StartTime;
                case WebMon.Upgrade.SettingsContainerV2015.SortColumns.ThresholdType:
                    return SortColumns.ThresholdType;
                case WebMon.Upgrade.SettingsContainerV2015.SortColumns.CurrentThresholdValue:
                    return SortColumns.CurrentThresholdValue;
                case WebMon.Upgrade.SettingsContainerV2015.SortColumns.ThresholdValue:
                    return SortColumns.ThresholdValue;
                case WebMon.Upgrade.SettingsContainerV2015.SortColumns.Version:
                    return SortColumns.Version;
                case WebMon.Upgrade.SettingsContainerV2015.SortColumns.LastRequest:
                    return SortColumns.LastRequest;
                case WebMon.Upgrade.SettingsContainerV2015.SortColumns.NrOfOutDatedAgents:
                    return SortColumns.NrOfOutDatedAgents;
                case WebMon.Upgrade.SettingsContainerV2015.SortColumns.Hostname:
                    return SortColumns.Hostname;
                case WebMon.Upgrade.SettingsContainerV2015.SortColumns.NrOfUpToDateAgents:
                    return SortColumns.NrOfUpToDateAgents;
                case WebMon.Upgrade.SettingsContainerV2015.SortColumns.Build:
                    return SortColumns.Build;
                case WebMon.Upgrade.SettingsContainerV2015.SortColumns.IsRelayAgent:
                    return SortColumns.IsRelayAgent;
                case WebMon.Upgrade.SettingsContainerV2015.SortColumns.ComputerName:
                    return SortColumns.ComputerName;
                case WebMon.Upgrade.SettingsContainerV2015.SortColumns.Metadata:
                    return SortColumns.Metadata;
                default:
                    throw new ArgumentOutOfRangeException("SortColumns is not supported: " + column);
            }
        }

        /// <summary>
        /// Maps the default, ascending and descending orders. Any other value throws.
        /// </summary>
        internal static SortOrder ToSortOrder(WebMon.Upgrade.SettingsContainerV2015.SortOrder order)
        {
            switch (order)
            {
                case WebMon.Upgrade.SettingsContainerV2015.SortOrder.SortDefault:
                    return SortOrder.SortDefault;
                case WebMon.Upgrade.SettingsContainerV2015.SortOrder.SortAscending:
                    return SortOrder.SortAscending;
                case WebMon.Upgrade.SettingsContainerV2015.SortOrder.SortDescending:
                    return SortOrder.SortDescending;
                default:
                    throw new ArgumentOutOfRangeException("SortOrder is not supported: " + order);
            }
        }

        /// <summary>
        /// Covers every schedule frequency from No through Yearly. Any other value throws.
        /// </summary>
        internal static ScheduledRunType ToScheduledRunType(WebMon.Upgrade.SettingsContainerV2015.ScheduledRunType type)
        {
            switch (type)
            {
                case WebMon.Upgrade.SettingsContainerV2015.ScheduledRunType.No:
                    return ScheduledRunType.No;
                case WebMon.Upgrade.SettingsContainerV2015.ScheduledRunType.RunOnce:
                    return ScheduledRunType.RunOnce;
                case WebMon.Upgrade.SettingsContainerV2015.ScheduledRunType.Daily:
                    return ScheduledRunType.Daily;
                case WebMon.Upgrade.SettingsContainerV2015.ScheduledRunType.Weekly:
                    return ScheduledRunType.Weekly;
                case WebMon.Upgrade.SettingsContainerV2015.ScheduledRunType.Monthly:
                    return ScheduledRunType.Monthly;
                case WebMon.Upgrade.SettingsContainerV2015.ScheduledRunType.Yearly:
                    return ScheduledRunType.Yearly;
                default:
                    throw new ArgumentOutOfRangeException("ScheduledRunType is not supported: " + type);
            }
        }

        /// <summary>
        /// Maps the update engines by name. Any engine without a case throws.
        /// </summary>
        internal static EngineType ToEngineType(WebMon.Upgrade.SettingsContainerV2015.EngineType type)
        {
            switch (type)
            {
                case WebMon.Upgrade.SettingsContainerV2015.EngineType.BitDefender:
                    return EngineType.BitDefender;
                case WebMon.Upgrade.SettingsContainerV2015.EngineType.AntiPhishing:
                    return EngineType.AntiPhishing;
                case WebMon.Upgrade.SettingsContainerV2015.EngineType.Kaspersky:
                    return EngineType.Kaspersky;
                case WebMon.Upgrade.SettingsContainerV2015.EngineType.Vipre:
                    // The SR2 member is spelled VIPRE while the source member is Vipre, so this
                    // case maps by meaning rather than by exact name.
                    return EngineType.VIPRE;
                case WebMon.Upgrade.SettingsContainerV2015.EngineType.ThreatTrack:
                    return EngineType.ThreatTrack;
                case WebMon.Upgrade.SettingsContainerV2015.EngineType.Categorization:
                    return EngineType.Categorization;
                case WebMon.Upgrade.SettingsContainerV2015.EngineType.PatchFiles:
                    return EngineType.PatchFiles;
                default:
                    throw new ArgumentOutOfRangeException("EngineType is not supported: " + type);
            }
        }

        /// <summary>
        /// Only Firebird and MsSql are accepted. Any other database type throws.
        /// </summary>
        internal static DatabaseType ToDatabaseType(WebMon.Upgrade.SettingsContainerV2015.DatabaseType type)
        {
            switch(type)
            {
                case WebMon.Upgrade.SettingsContainerV2015.DatabaseType.Firebird:
                    return DatabaseType.Firebird;
                case WebMon.Upgrade.SettingsContainerV2015.DatabaseType.MsSql:
                    return DatabaseType.MsSql;
                default:
                    throw new ArgumentOutOfRangeException("DatabseType is not supported: " + type);
            }
        }

        /// <summary>
        /// Maps the three authentication methods. Any other value throws.
        /// </summary>
        internal static AuthentificationType ToAuthenticationType(WebMon.Upgrade.SettingsContainerV2015.AuthentificationType type)
        {
            switch(type)
            {
                case WebMon.Upgrade.SettingsContainerV2015.AuthentificationType.FirebirdAuthentification:
                    return AuthentificationType.FirebirdAuthentification;
                case WebMon.Upgrade.SettingsContainerV2015.AuthentificationType.SQLServerAuthentification:
                    return AuthentificationType.SQLServerAuthentification;
                case WebMon.Upgrade.SettingsContainerV2015.AuthentificationType.WindowsAuthentification:
                    return AuthentificationType.WindowsAuthentification;
                default:
                    throw new ArgumentOutOfRangeException("AuthenticationType is not supported: " + type);
            }
        }

        /// <summary>
        /// Maps the custom SMTP service and the three named mail services. Any other value throws.
        /// </summary>
        internal static SmtpServiceName ToSmtpServerName(WebMon.Upgrade.SettingsContainerV2015.SmtpServiceName name)
        {
            switch(name)
            {
                case WebMon.Upgrade.SettingsContainerV2015.SmtpServiceName.Custom:
                    return SmtpServiceName.Custom;
                case WebMon.Upgrade.SettingsContainerV2015.SmtpServiceName.Google:
                    return SmtpServiceName.Google;
                case WebMon.Upgrade.SettingsContainerV2015.SmtpServiceName.Hotmail:
                    return SmtpServiceName.Hotmail;
                case WebMon.Upgrade.SettingsContainerV2015.SmtpServiceName.Yahoo:
                    return SmtpServiceName.Yahoo;
                default:
                    throw new ArgumentOutOfRangeException("SmtpServerName is not supported: " + name);
            }
        }

        /// <summary>
        /// Maps None, Allow, Block and Warn. Any other value throws, which stops ConvertRule or
        /// ConvertRemoteRule.
        /// </summary>
        internal static FinalAction ToFinalAction(WebMon.Upgrade.SettingsContainerV2015.FinalAction action)
        {
            switch(action)
            {
                case WebMon.Upgrade.SettingsContainerV2015.FinalAction.None:
                    return FinalAction.None;
                case WebMon.Upgrade.SettingsContainerV2015.FinalAction.Allow:
                    return FinalAction.Allow;
                case WebMon.Upgrade.SettingsContainerV2015.FinalAction.Block:
                    return FinalAction.Block;
                case WebMon.Upgrade.SettingsContainerV2015.FinalAction.Warn:
                    return FinalAction.Warn;
                default:
                    throw new ArgumentOutOfRangeException("FinalAction is not supported: " + action);
            }
        }

        /// <summary>
        /// Maps the alert hit-counting period from Minute up to Month. Any other value throws.
        /// </summary>
        internal static HitsTimeInterval ToHitsTimeInterval(WebMon.Upgrade.SettingsContainerV2015.HitsTimeInterval interval)
        {
            switch(interval)
            {
                case WebMon.Upgrade.SettingsContainerV2015.HitsTimeInterval.Month:
                    return HitsTimeInterval.Month;
                case WebMon.Upgrade.SettingsContainerV2015.HitsTimeInterval.Minute:
                    return HitsTimeInterval.Minute;
                case WebMon.Upgrade.SettingsContainerV2015.HitsTimeInterval.Hour:
                    return HitsTimeInterval.Hour;
                case WebMon.Upgrade.SettingsContainerV2015.HitsTimeInterval.Day:
                    return HitsTimeInterval.Day;
                case WebMon.Upgrade.SettingsContainerV2015.HitsTimeInterval.Week:
                    return HitsTimeInterval.Week;
                default:
                    throw new ArgumentOutOfRangeException("HitsTimeInterval is not supported: " + interval);
            }
        }

        /// <summary>
        /// Maps the four rule behaviours. Any other value throws.
        /// </summary>
        internal static RuleBehavior ToRuleBehaviour(WebMon.Upgrade.SettingsContainerV2015.RuleBehavior behaviour)
        {
            switch(behaviour)
            {
                case WebMon.Upgrade.SettingsContainerV2015.RuleBehavior.Regular:
                    return RuleBehavior.Regular;
                case WebMon.Upgrade.SettingsContainerV2015.RuleBehavior.Default:
                    return RuleBehavior.Default;
                case WebMon.Upgrade.SettingsContainerV2015.RuleBehavior.AlwaysAllow:
                    return RuleBehavior.AlwaysAllow;
                case WebMon.Upgrade.SettingsContainerV2015.RuleBehavior.AlwaysBlock:
                    return RuleBehavior.AlwaysBlock;
                default:
                    throw new ArgumentOutOfRangeException("RuleBehaviour is not supported: " + behaviour);
            }
        }

        /// <summary>
        /// Maps All, Download and Upload for both file type filters and bandwidth thresholds. Any
        /// other value throws.
        /// </summary>
        internal static InetDirection ToInetDirection(WebMon.Upgrade.SettingsContainerV2015.InetDirection direction)
        {
            switch(direction)
            {
                case WebMon.Upgrade.SettingsContainerV2015.InetDirection.All:
                    return InetDirection.All;
                case WebMon.Upgrade.SettingsContainerV2015.InetDirection.Download:
                    return InetDirection.Download;
                case WebMon.Upgrade.SettingsContainerV2015.InetDirection.Upload:
                    return InetDirection.Upload;
                default:
                    throw new ArgumentOutOfRangeException("InetDirection is not supported: " + direction);
            }
        }

        /// <summary>
        /// Maps the hourly, daily, weekly and monthly threshold windows. Any other value throws.
        /// </summary>
        internal static TimeIntervalType ToTimeIntervalType(WebMon.Upgrade.SettingsContainerV2015.TimeIntervalType type)
        {
            switch(type)
            {
                case WebMon.Upgrade.SettingsContainerV2015.TimeIntervalType.Hourly:
                    return TimeIntervalType.Hourly;
                case WebMon.Upgrade.SettingsContainerV2015.TimeIntervalType.Weekly:
                    return TimeIntervalType.Weekly;
                case WebMon.Upgrade.SettingsContainerV2015.TimeIntervalType.Daily:
                    return TimeIntervalType.Daily;
                case WebMon.Upgrade.SettingsContainerV2015.TimeIntervalType.Monthly:
                    return TimeIntervalType.Monthly;
                default:
                    throw new ArgumentOutOfRangeException("TimeIntervalType is not supported: " + type);
            }
        }

        /// <summary>
        /// Maps KB, MB and GB by name only. The threshold's numeric value is not rescaled, so 5
        /// with unit GB stays 5 GB.
        /// </summary>
        internal static BandwithDataUnits ToBandwidthDataUnits(WebMon.Upgrade.SettingsContainerV2015.BandwithDataUnits unit)
        {
            switch(unit)
            {
                case WebMon.Upgrade.SettingsContainerV2015.BandwithDataUnits.GB:
                    return BandwithDataUnits.GB;
                case WebMon.Upgrade.SettingsContainerV2015.BandwithDataUnits.MB:
                    return BandwithDataUnits.MB;
                case WebMon.Upgrade.SettingsContainerV2015.BandwithDataUnits.KB:
                    return BandwithDataUnits.KB;
                default:
                    throw new ArgumentOutOfRangeException("BandwidthDataUnits is not supported: " + unit);
            }
        }

        /// <summary>
        /// Maps minutes and hours by name only. The threshold value is not converted between units.
        /// </summary>
        internal static SurfTimeUnits ToSurfTimeUnits(WebMon.Upgrade.SettingsContainerV2015.SurfTimeUnits unit)
        {
            switch(unit)
            {
                case WebMon.Upgrade.SettingsContainerV2015.SurfTimeUnits.Minutes:
                    return SurfTimeUnits.Minutes;
                case WebMon.Upgrade.SettingsContainerV2015.SurfTimeUnits.Hours:
                    return SurfTimeUnits.Hours;
                default:
                    throw new ArgumentOutOfRangeException("SurfTimeUnits is not supported: " + unit);
            }
        }

        /// <summary>
        /// Accepts only Integrated and Basic proxy authentication. Any other value throws.
        /// </summary>
        internal static ProxyAuthenticationType ToProxyAuthenticationType(WebMon.Upgrade.SettingsContainerV2015.ProxyAuthenticationType type)
        {
            switch(type)
            {
                case WebMon.Upgrade.SettingsContainerV2015.ProxyAuthenticationType.Integrated:
                    return ProxyAuthenticationType.Integrated;
                case WebMon.Upgrade.SettingsContainerV2015.ProxyAuthenticationType.Basic:
                    return ProxyAuthenticationType.Basic;
                default:
                    throw new ArgumentOutOfRangeException("ProxyAuthenticationType is not supported: " + type);
            }
        }

        /// <summary>
        /// Maps publishing by IP or by host name. Any other value throws.
        /// </summary>
        internal static WPADListeningType ToWPADListeningType(WebMon.Upgrade.SettingsContainerV2015.WPADListeningType type)
        {
            switch(type)
            {
                case WebMon.Upgrade.SettingsContainerV2015.WPADListeningType.PublishIP:
                    return WPADListeningType.PublishIP;
                case WebMon.Upgrade.SettingsContainerV2015.WPADListeningType.PublishHostName:
                    return WPADListeningType.PublishHostName;
                default:
                    throw new ArgumentOutOfRangeException("WPADListeningType is not supported: " + type);
            }
        }

        /// <summary>
        /// Maps user, group and IP address entities. Any other value throws.
        /// </summary>
        internal static UserEntityType ToUserEntityType(WebMon.Upgrade.SettingsContainerV2015.UserEntityType type)
        {
            switch(type)
            {
                case WebMon.Upgrade.SettingsContainerV2015.UserEntityType.User:
                    return UserEntityType.User;
                case WebMon.Upgrade.SettingsContainerV2015.UserEntityType.Group:
                    return UserEntityType.Group;
                case WebMon.Upgrade.SettingsContainerV2015.UserEntityType.IPAddress:
                    return UserEntityType.IPAddress;
                default:
                    throw new ArgumentOutOfRangeException("UserEntityType is not supported: " + type);
            }
        }

        /// <summary>
        /// Rebuilds a file type. Declared MIME types and extensions are copied through the generic
        /// string collection helper, and detected MIME types are rebuilt item by item because they
        /// carry an IsFinal flag.
        /// </summary>
        internal static FileType ToFileType(WebMon.Upgrade.SettingsContainerV2015.FileType source)
        {
            if (source == null)
            {
                return null;
            }

            return new FileType
            {
                DeclaredMimeTypes = ToStringCollectionChild<DeclaredMimeTypes, WebMon.Upgrade.SettingsContainerV2015.DeclaredMimeTypes>(source.DeclaredMimeTypes),
                Description = source.Description,
                DetectedMimeTypes = ToDetectedMimeTypes(source.DetectedMimeTypes),
                Extensions = ToStringCollectionChild<Extensions, WebMon.Upgrade.SettingsContainerV2015.Extensions>(source.Extensions),
                ID = source.ID,
                MimeTypeReported = source.MimeTypeReported,
                Name = source.Name
            };
        }

        /// <summary>
        /// Creates one new DetectedMimeType for each source item, in the same order. Each source
        /// item is dereferenced, so it must be non-null.
        /// </summary>
        internal static DetectedMimeTypes ToDetectedMimeTypes(WebMon.Upgrade.SettingsContainerV2015.DetectedMimeTypes source)
        {
            if (source == null)
            {
                return null;
            }

            DetectedMimeTypes retList = new DetectedMimeTypes();

            foreach (var item in source)
            {
                retList.Add(new DetectedMimeType
                {
                    IsFinal = item.IsFinal,
                    Mime = item.Mime
                });
            }

            return retList;
        }

        /// <summary>
        /// Converts collections that only contain strings, e.g. Extensions in FileType
        /// </summary>
        /// <typeparam name="D">Destination type</typeparam>
        /// <typeparam name="S">Source type</typeparam>
        internal static D ToStringCollectionChild<D, S>(S source) where D : Collection<string>, new() where S: Collection<string>
        {
            // For the collection types used here, default(D) is null, so a missing source
            // collection stays missing instead of becoming empty.
            if (source == null)
            {
                return default(D);
            }
            // The new() constraint allows the generic helper to create the concrete collection
            // type. Items are then added in source order, so an Extensions list of two entries
            // comes out as a new Extensions holding the same two strings in the same order.
            var d = new D();
            foreach (var item in source)
            {
                d.Add(item);
            }
            return d;
        }
    }
}
