/*
 * Converts a tree of settings objects from the source container types (aliased SerSource) into new
 * objects of the matching destination container types (aliased SerDest). The public Convert*
 * methods take one top-level settings object each; they fill a fresh destination object in an
 * object initializer and hand every nested object, list element and enum value to a smaller To*
 * helper, so one call walks the source tree depth first. Almost every object mapper turns null
 * into null, while a few substitute empty lists or default sub-objects. Most enums go through
 * switch mappers that throw ArgumentOutOfRangeException for an unlisted value, which aborts the
 * whole enclosing conversion; a few are cast by number instead. The class has no fields, so calls
 * share no state and can run in any order.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using WebMon.Upgrade.Common;
using WebMon.Upgrade.SettingsContainerV2015SR3;



namespace WebMon.Upgrade.ConvertV2015SR2ToV2015SR3
{
    using SerSource = WebMon.Upgrade.SettingsContainerV2015SR2;
    using SerDest = WebMon.Upgrade.SettingsContainerV2015SR3;

    /// <summary>
    /// Contains a number of static functions that handle the actual data conversions.
    /// Each "To" function converts from a "V2" type to a corresponding "V3" type.
    /// </summary>
    internal static class DataConversionHelper
    {
        #region Conversion functions for the classes in ReportData.cs file

        /// <summary>
        /// Maps one full report definition. Identity and flag members are copied as they stand, and
        /// every nested object or enum goes through its own helper. Any helper that throws, such as
        /// ToReportType on an unlisted type, stops the conversion of the whole report.
        /// </summary>
        public static SerDest.ReportData ConvertReportData(SerSource.ReportData source)
        {
            // A missing report gives null rather than an exception. The helper mappers follow the
            // same rule, so optional nested members can be passed to them directly without a null
            // test first.
            if (source == null)
            {
                return null;
            }

            // ActionType is cast by numeric value rather than mapped by name, so the number
            // carries over with no check that it names a destination member. Metric is nullable: a
            // null stays null and never reaches ToMetric, whose default branch would throw. The
            // (Metric?) cast gives both branches of the conditional one type. For example, a
            // source with Metric unset yields a report whose Metric is null, while Metric = Hits
            // yields Hits.
            var destObject = new SerDest.ReportData
            {
                ReportType = ToReportType(source.ReportType),
                reportId = source.reportId,
                reportTitle = source.reportTitle,
                IsCloned = source.IsCloned,
                IsFavorite = source.IsFavorite,
                IsFilterableByApplication = source.IsFilterableByApplication,
                IsFilterableByContentType = source.IsFilterableByContentType,
                ActionType = (SerDest.ActionType)source.ActionType,
                BandwidthConstraints = ToBandwidthConstraints(source.BandwidthConstraints),
                Metric = source.Metric.HasValue ? (Metric?)ToMetric(source.Metric.Value) : null,
                templateId = source.templateId,
                RecordSetLimit = source.RecordSetLimit,
                ReporterDataFilter = ToReportDataFilter(source.ReporterDataFilter),
                ReporterSearchDataFilter = ToReporterSearchDataFilter(source.ReporterSearchDataFilter),
                ScheduledSettings = ToScheduledSettings(source.ScheduledSettings),
                SortInfo = ToSortInfo(source.SortInfo),
                version = source.version,
            };

            return destObject;
        }
        #region ReportEntriesList

        /// <summary>
        /// Rebuilds the report list one element at a time through ToReportEntry. A null list stays
        /// null instead of becoming empty. A null element becomes a null element in the new list,
        /// because ToReportEntry returns null for it. For example, three source entries with one
        /// null give three destination entries with one null, in the same order.
        /// </summary>
        public static SerDest.ReportsEntries ConvertReportEntries(SerSource.ReportsEntries source)
        {
            if (source == null)
            {
                return null;
            }

            var destObject = new SerDest.ReportsEntries
            {
                ReportsList = source.ReportsList == null
                    ? null
                    : source.ReportsList.Select(entry => ToReportEntry(entry)).ToList(),
                Version = source.Version
            };


            return destObject;
        }

        /// <summary>
        /// Converts the summary form of a report as it appears in the report list. Date range and
        /// enum members go through the shared helpers, so an unlisted DateRangeType, ReportType or
        /// ScheduledRunType throws here as well.
        /// </summary>
        public static SerDest.ReportEntry ToReportEntry(SerSource.ReportEntry source)
        {
            if (source == null)
            {
                return null;
            }

            // LastRun is always null in the result. No source member feeds it, so any run history
            // starts empty after conversion.
            var destObject = new SerDest.ReportEntry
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
                ScheduledRunType = ToScheduledRunType(source.ScheduledRunType),
            };


            return destObject;
        }

        #endregion

        /// <summary>
        /// Converts the filter that narrows a report's data. Include and Exclude use the same
        /// basic-filter mapper, and either one may be null on its own. NameFilter is assigned as it
        /// stands.
        /// </summary>
        public static SerDest.ReporterDataFilter ToReportDataFilter(SerSource.ReporterDataFilter source)
        {
            if (source == null)
            {
                return null;
            }

            var destObject = new SerDest.ReporterDataFilter
            {
                DataType = ToDataType(source.DataType),
                DateRangeType = ToDateRangeType(source.DateRangeType),
                DateRange = ToDateRange(source.DateRange),
                Include = ToReportBasicDataFilter(source.Include),
                Exclude = ToReportBasicDataFilter(source.Exclude),
                NameFilter = source.NameFilter
            };


            return destObject;
        }

        /// <summary>
        /// Start and End are copied unchanged. There is no check that Start comes before End, and
        /// no time-zone or kind conversion.
        /// </summary>
        public static SerDest.DateRange ToDateRange(SerSource.DateRange source)
        {
            if (source == null)
            {
                return null;
            }

            var destObject = new SerDest.DateRange
            {
                Start = source.Start,
                End = source.End,
            };


            return destObject;
        }

        /// <summary>
        /// Builds a basic report filter in which each string-list member is a new
        /// List&lt;string&gt; filled from the source list, or an empty list when the source list is
        /// null. Those members are therefore never null in the result. For example, UserIds null
        /// gives an empty list with Count 0, and UserIds holding two ids gives a new list with the
        /// same two ids in order.
        /// </summary>
        public static SerDest.ReporterBasicDataFilter ToReportBasicDataFilter(SerSource.ReporterBasicDataFilter source)
        {
            if (source == null)
            {
                return null;
            }

            // Action is cast by numeric value. SecurityType and PolicyType reach their switch
            // mappers only when the source has a value, so an unset value stays null instead of
            // falling into a throwing default branch. The nullable casts give each conditional a
            // single result type.
            var destObject = new SerDest.ReporterBasicDataFilter
            {
                Action = (SerDest.ActionType)source.Action,
                BandwidthConstraints = ToBandwidthConstraints(source.BandwidthConstraints),
                SecurityType = source.SecurityType.HasValue ? (SecurityType?)ToSecurityType(source.SecurityType.Value) : null,
                UserIds = source.UserIds == null
                    ? new List<string>()
                    : new List<string>(source.UserIds),
                SiteIds = source.DomainIds == null
                    ? new List<string>()
                    : new List<string>(source.DomainIds),
                WebCategoryIds = source.WebCategoryIds == null
                    ? new List<string>()
                    : new List<string>(source.WebCategoryIds),
                DomainIds  = new List<string>(),
                ApplicationIds = source.ApplicationIds == null
                    ? new List<string>()
                    : new List<string>(source.ApplicationIds),
                AppCategoryIds = source.AppCategoryIds == null
                    ? new List<string>()
                    : new List<string>(source.AppCategoryIds),
                Groups = source.Groups == null
                    ? new List<string>()
                    : new List<string>(source.Groups),
                PolicyIds = source.PolicyIds == null
                    ? new List<string>()
                    : new List<string>(source.PolicyIds),
                PolicyType = source.PolicyType.HasValue ? (PolicyType?)ToPolicyType(source.PolicyType.Value) : null,
                FileTypeNames = source.FileTypeNames == null
                    ? new List<string>()
                    : new List<string>(source.FileTypeNames),
            };

            return destObject;
        }

        /// <summary>
        /// Declared as an extension method, so it can be called as list.ToFileTypesList(); called
        /// that way on a null receiver, it still returns null. FileTypeList must be non-null here,
        /// because Select on a null sequence throws ArgumentNullException. Each element goes
        /// through ToFileType.
        /// </summary>
        internal static SerDest.FileTypesList ToFileTypesList(this SerSource.FileTypesList source)
        {
            if (source == null)
            {
                return null;
            }

            var destObject = new SerDest.FileTypesList
            {
                FileTypeList = source.FileTypeList.Select(fileType => ToFileType(fileType)).ToList(),
            };

            return destObject;
        }


        #region ReporterSearchDataFilter

        /// <summary>
        /// Search-report counterpart of ToReportDataFilter, which also carries
        /// ShouldMatchNameFilterExactly. The helper calls have no side effects, so the order in
        /// which Exclude and Include are mapped does not matter.
        /// </summary>
        internal static SerDest.ReporterSearchDataFilter ToReporterSearchDataFilter(SerSource.ReporterSearchDataFilter source)
        {
            if (source == null)
            {
                return null;
            }

            var destObject = new SerDest.ReporterSearchDataFilter
            {
                DateRange = ToDateRange(source.DateRange),
                DateRangeType = ToDateRangeType(source.DateRangeType),
                Exclude = ToReporterBasicSearchDataFilter(source.Exclude),
                Include = ToReporterBasicSearchDataFilter(source.Include),
                NameFilter = source.NameFilter,
                ShouldMatchNameFilterExactly = source.ShouldMatchNameFilterExactly
            };


            return destObject;
        }

        /// <summary>
        /// Unlike the basic report filter, these four id collections are assigned as they stand,
        /// with no new List built and no empty list put in place of null. A null in the source
        /// therefore stays null here.
        /// </summary>
        internal static SerDest.ReporterBasicSearchDataFilter ToReporterBasicSearchDataFilter(SerSource.ReporterBasicSearchDataFilter source)
        {
            if (source == null)
            {
                return null;
            }

            var destObject = new SerDest.ReporterBasicSearchDataFilter
            {
                EngineIDs = source.EngineIDs,
                Groups = source.Groups,
                SearchTermIDs = source.SearchTermIDs,
                UserIDs = source.UserIDs,
            };


            return destObject;
        }

        #endregion

        #endregion
        #region ScheduledSettings

        /// <summary>
        /// Converts each trigger kind independently, so whichever of the base, custom, daily,
        /// weekly or monthly triggers the source had set come through, and the rest stay null.
        /// Nothing here checks that the set triggers agree with one another. The distribution list
        /// is rebuilt element by element, and a null list stays null.
        /// </summary>
        public static SerDest.ScheduledSettings ToScheduledSettings(SerSource.ScheduledSettings source)
        {
            if (source == null)
            {
                return null;
            }

            var destObject = new SerDest.ScheduledSettings
            {
                enabled = source.enabled,
                RepeatEnds = source.RepeatEnds,
                Trigger = ToTrigger(source.Trigger),
                CustomTimeTrigger = ToCustomTimeTrigger(source.CustomTimeTrigger),
                DailyTrigger = ToDailyTrigger(source.DailyTrigger),
                WeeklyTrigger = ToWeeklyTrigger(source.WeeklyTrigger),
                MonthlyTrigger = ToMonthlyTrigger(source.MonthlyTrigger),
                ScheduleReportDistributions = source.ScheduleReportDistributions == null
                    ? null
                    : source.ScheduleReportDistributions.Select(distr => ToScheduleReportDistribution(distr)).ToList(),
            };


            return destObject;
        }

        /// <summary>
        /// Copies the two timing members that every trigger kind has. The specialized triggers
        /// below repeat these two members in their own mappers and add their own schedule member.
        /// </summary>
        internal static SerDest.Trigger ToTrigger(SerSource.Trigger source)
        {
            if (source == null)
            {
                return null;
            }

            var destObject = new SerDest.Trigger
            {
                RunAt = source.RunAt,
                ExpireAt = source.ExpireAt,
            };


            return destObject;
        }
        /// <summary>
        /// RunEvery is copied unchanged, in whatever unit the source used.
        /// </summary>
        internal static SerDest.CustomTimeTrigger ToCustomTimeTrigger(SerSource.CustomTimeTrigger source)
        {
            if (source == null)
            {
                return null;
            }

            var destObject = new SerDest.CustomTimeTrigger
            {
                RunAt = source.RunAt,
                ExpireAt = source.ExpireAt,
                RunEvery = source.RunEvery,
            };


            return destObject;
        }

        /// <summary>
        /// DaysInterval is copied without a range check, so a zero or negative interval passes
        /// through as it is.
        /// </summary>
        internal static SerDest.DailyTrigger ToDailyTrigger(SerSource.DailyTrigger source)
        {
            if (source == null)
            {
                return null;
            }

            var destObject = new SerDest.DailyTrigger
            {
                RunAt = source.RunAt,
                ExpireAt = source.ExpireAt,
                DaysInterval = source.DaysInterval,
            };


            return destObject;
        }

        /// <summary>
        /// DaysOfWeek is cast by numeric value into the destination enum, so the number is kept as
        /// it is, with no check against the destination members. This is unlike the switch mappers,
        /// which throw for unknown values.
        /// </summary>
        internal static SerDest.WeeklyTrigger ToWeeklyTrigger(SerSource.WeeklyTrigger source)
        {
            if (source == null)
            {
                return null;
            }

            var destObject = new SerDest.WeeklyTrigger
            {
                RunAt = source.RunAt,
                ExpireAt = source.ExpireAt,
                DaysOfWeek = (SerDest.DaysOfTheWeek)source.DaysOfWeek,
                WeeksInterval = source.WeeksInterval,
            };


            return destObject;
        }

        /// <summary>
        /// DayOfMonth is copied without checking that it fits any month. MonthsOfYear is cast by
        /// numeric value in the same way as DaysOfWeek in the weekly trigger.
        /// </summary>
        internal static SerDest.MonthlyTrigger ToMonthlyTrigger(SerSource.MonthlyTrigger source)
        {
            if (source == null)
            {
                return null;
            }

            var destObject = new SerDest.MonthlyTrigger
            {
                RunAt = source.RunAt,
                ExpireAt = source.ExpireAt,
                DayOfMonth = source.DayOfMonth,
                MonthsOfYear = (SerDest.MonthsOfTheYear)source.MonthsOfYear,
            };


            return destObject;
        }

        /// <summary>
        /// emailRecepients becomes an empty list when the source list is null, so the result always
        /// has a recipient list. SchedulerFormat goes through ToReportRenderFormat, which accepts
        /// None and throws for any unlisted format.
        /// </summary>
        public static SerDest.ScheduleReportDistribution ToScheduleReportDistribution(SerSource.ScheduleReportDistribution source)
        {
            if (source == null)
            {
                return null;
            }

            var destObject = new SerDest.ScheduleReportDistribution
            {
                enabled = source.enabled,
                emailRecepients = source.emailRecepients == null
                    ? new List<string>()
                    : new List<string>(source.emailRecepients),
                exportPath = source.exportPath,
                SchedulerFormat = ToReportRenderFormat(source.SchedulerFormat),
            };


            return destObject;
        }
        #endregion
        #region AuthorizationSettingsData

        /// <summary>
        /// AuthorizationRulesList must be non-null here, because Select on a null sequence throws
        /// ArgumentNullException. Each rule is mapped by ToAuthorizationRuleSettings, and a null
        /// rule becomes a null element.
        /// </summary>
        public static SerDest.AuthorizationSettingsData ConvertAuthorizationSettings(SerSource.AuthorizationSettingsData source)
        {
            if (source == null)
            {
                return null;
            }

            var destObject = new SerDest.AuthorizationSettingsData
            {
                Enabled = source.Enabled,
                Version = source.Version,
                AuthorizationRulesList = source.AuthorizationRulesList.Select(ar => ToAuthorizationRuleSettings(ar)).ToList(),
            };

            return destObject;
        }


        /// <summary>
        /// ApplyTo and ViewDataFor are converted in the same way: each account goes through
        /// ToWindowsAccount, and a null list stays null rather than becoming empty.
        /// </summary>
        private static SerDest.AuthorizationRuleSettings ToAuthorizationRuleSettings(SerSource.AuthorizationRuleSettings source)
        {
            if (source == null)
            {
                return null;
            }

            var destObject = new SerDest.AuthorizationRuleSettings
            {
                Id = source.Id,
                Name = source.Name,
                Enabled = source.Enabled,
                AuthorizationAccess = ToAuthorizationAccess(source.AuthorizationAccess),
                ApplyTo = source.ApplyTo == null
                    ? null
                    : source.ApplyTo.Select(at => ToWindowsAccount(at)).ToList(),
                ViewDataFor = source.ViewDataFor == null
                    ? null
                    : source.ViewDataFor.Select(vd => ToWindowsAccount(vd)).ToList(),
            };


            return destObject;
        }

        /// <summary>
        /// Copies the seven permission members one to one. Any destination member that is not
        /// listed keeps the value its constructor gives it.
        /// </summary>
        public static SerDest.AuthorizationAccess ToAuthorizationAccess(SerSource.AuthorizationAccess source)
        {
            if (source == null)
            {
                return null;
            }

            var destObject = new SerDest.AuthorizationAccess
            {
                EditReports = source.EditReports,
                ViewDashboards = source.ViewDashboards,
                ViewQuotas = source.ViewQuotas,
                ViewRealTimeTraffic = source.ViewRealTimeTraffic,
                ViewReports = source.ViewReports,
                ViewSettings = source.ViewSettings,
                ViewQuarantine = source.ViewQuarantine,
            };


            return destObject;
        }

        /// <summary>
        /// Sid, Name and IsGroup are copied unchanged. Nothing checks that the Sid is well-formed
        /// or that it matches the name.
        /// </summary>
        public static SerDest.WindowsAccount ToWindowsAccount(SerSource.WindowsAccount source)
        {
            if (source == null)
            {
                return null;
            }

            var destObject = new SerDest.WindowsAccount
            {
                Sid = source.Sid,
                Name = source.Name,
                IsGroup = source.IsGroup,
            };


            return destObject;
        }
        #endregion
        #region AutoUpdateSettingsData

        /// <summary>
        /// Each engine entry is converted by ToAutoupdateEngineData, and a null engine list stays
        /// null. The notification flags and Version are copied unchanged.
        /// </summary>
        public static SerDest.AutoUpdateSettings ConvertAutoupdateSettings(SerSource.AutoUpdateSettings source)
        {
            if (source == null)
            {
                return null;
            }

            var destObject = new SerDest.AutoUpdateSettings
            {
                NotifySuccessfulAppliedPatches = source.NotifySuccessfulAppliedPatches,
                NotifySuccessfulUpdatesForSecEngines = source.NotifySuccessfulUpdatesForSecEngines,
                NotifySuccessfulUpdatesForWebgrade = source.NotifySuccessfulUpdatesForWebgrade,
                Version = source.Version,
                Engines = source.Engines == null
                    ? null
                    : source.Engines.Select(engine => ToAutoupdateEngineData(engine)).ToList(),
            };


            return destObject;
        }

        /// <summary>
        /// EngineType goes through a switch mapper that throws for unlisted engines. The engine's
        /// status is rebuilt by ToUpdateStatus and not copied.
        /// </summary>
        public static SerDest.AutoUpdateEngineData ToAutoupdateEngineData(SerSource.AutoUpdateEngineData source)
        {
            if (source == null)
            {
                return null;
            }

            var destObject = new SerDest.AutoUpdateEngineData
            {
                EngineType = ToEngineType(source.EngineType),
                EngineSettings = ToEngineSettings(source.EngineSettings),
                UpdateStatus = ToUpdateStatus(source.UpdateStatus),
            };


            return destObject;
        }

        /// <summary>
        /// DayOfTheWeek is cast by numeric value into the same destination enum used by the weekly
        /// trigger. CheckInterval, RunAt and WeeksInterval are copied unchanged.
        /// </summary>
        public static SerDest.EngineSettings ToEngineSettings(SerSource.EngineSettings source)
        {
            if (source == null)
            {
                return null;
            }

            var destObject = new SerDest.EngineSettings
            {
                Enabled = source.Enabled,
                CheckInterval = source.CheckInterval,
                RunAt = source.RunAt,
                WeeksInterval = source.WeeksInterval,
                DayOfTheWeek = (SerDest.DaysOfTheWeek)source.DayOfTheWeek,
            };


            return destObject;
        }

        /// <summary>
        /// The source status is never read beyond the null test. A null source gives null, and any
        /// non-null source, whatever its message, gives a new status of DownloadNotStarted.
        /// </summary>
        public static SerDest.UpdateStatus ToUpdateStatus(SerSource.UpdateStatus source)
        {
            if (source == null)
            {
                return null;
            }

            var destObject = new SerDest.UpdateStatus
            {
                // The status options cannot be mapped one to one, so the status is always reset.
                StatusMessage = SerDest.StatusMessage.DownloadNotStarted,
            };

            return destObject;
        }
        #endregion
        #region SortInfo

        /// <summary>
        /// Both members go through switch mappers. An unlisted column or direction throws, and that
        /// aborts the conversion of the enclosing report.
        /// </summary>
        public static SerDest.SortInfo ToSortInfo(SerSource.SortInfo source)
        {
            if (source == null)
            {
                return null;
            }

            var destObject = new SerDest.SortInfo
            {
                SortColumn = ToSortColumns(source.SortColumn),
                SortDirection = ToSortOrder(source.SortDirection),
            };


            return destObject;
        }
        #endregion
        #region DatabaseSettingsData

        /// <summary>
        /// Connection members, including Password, are assigned as stored, with no transformation.
        /// AuthentificationType and DatabaseType go through switch mappers that throw for unlisted
        /// values, so an unknown database kind stops this conversion.
        /// </summary>
        public static SerDest.DatabaseSettings ConvertDatabaseSettings(SerSource.DatabaseSettings source)
        {
            if (source == null)
            {
                return null;
            }

            var destObject = new SerDest.DatabaseSettings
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


            return destObject;
        }
        #endregion
        #region NotificationsSettingsData

        /// <summary>
        /// RecipientsEmails is copied into a new list, but a null list stays null. Report
        /// distributions differ here: their recipient list becomes empty when null. SmtpServiceName
        /// is mapped by name and throws for unlisted providers.
        /// </summary>
        public static SerDest.NotificationsSettingsData ConvertNotificationsSettings(SerSource.NotificationsSettingsData source)
        {
            if (source == null)
            {
                return null;
            }

            var destObject = new SerDest.NotificationsSettingsData
            {
                ServerName = source.ServerName,
                SmtpServiceName = ToSmtpServerName(source.SmtpServiceName),
                Port = source.Port,
                EnableSsl = source.EnableSsl,
                RequiresAuthentication = source.RequiresAuthentication,
                RecipientsEmails = source.RecipientsEmails == null
                    ? null
                    : new List<string>(source.RecipientsEmails),
                FromEmailAddress = source.FromEmailAddress,
                Username = source.Username,
                Password = source.Password,
                Version = source.Version,
            };

            return destObject;
        }
        #endregion
        #region MiscellaneousData

        /// <summary>
        /// The members that exist on both sides are copied unchanged. ApprovalNotificationsEnabled
        /// holds a string, so the text "true" is stored rather than a boolean.
        /// </summary>
        public static SerDest.Miscellaneous ConvertMiscellaneousSettings(SerSource.Miscellaneous source)
        {
            if (source == null)
            {
                return null;
            }

            var destObject = new SerDest.Miscellaneous
            {
                DalUpdateStatus = source.DalUpdateStatus,
                IISExpressProcessInformation = source.IISExpressProcessInformation,
                GeneralDownloadCacheHours = source.GeneralDownloadCacheHours,
                UserWindowLanguage = source.UserWindowLanguage,
                RemoteFilteringFileVersion = source.RemoteFilteringFileVersion,
                ApprovalNotificationsEnabled = "true", // This is a new setting in V3+. Set to "true" by default.
                Version = source.Version
            };

            return destObject;
        }
        #endregion
        #region ActivityLoggingSettingsData

        /// <summary>
        /// Both retention periods are copied without range checks. The two password members are
        /// assigned as stored.
        /// </summary>
        public static SerDest.ActivityLogging ConvertActivityLoggingSettings(SerSource.ActivityLogging source)
        {
            if (source == null)
            {
                return null;
            }
            var destObject = new SerDest.ActivityLogging
            {
                AnonymizationStatus = source.AnonymizationStatus,
                ActivityDataRetentionDays = source.ActivityDataRetentionDays,
                EventLogDataRetentionDays = source.EventLogDataRetentionDays,
                PasswordOne = source.PasswordOne,
                PasswordTwo = source.PasswordTwo,
                Version = source.Version
            };

            return destObject;
        }
        #endregion
        #region LicensingData

        /// <summary>
        /// Only LicenseKey is carried over. Every other member of the destination object keeps its
        /// constructor value.
        /// </summary>
        public static SerDest.Licensing ConvertLicensing(SerSource.Licensing source)
        {
            if (source == null)
            {
                return null;
            }

            var destObject = new SerDest.Licensing
            {
                LicenseKey = source.LicenseKey,
            };


            return destObject;
        }
        #endregion
        #region GenericRule types

        /// <summary>
        /// Converts a generic rule. The polymorphic lists go through dispatchers that return null
        /// for unrecognized subtypes, so such items become null list elements instead of errors.
        /// For example, an Actions list holding a LogAction and an unknown action subtype gives a
        /// two-element list whose second element is null. Action goes through ToFinalAction, which
        /// throws for unlisted values.
        /// </summary>
        public static SerDest.Rule ConvertRule(SerSource.Rule source)
        {
            if (source == null)
            {
                return null;
            }

            var destObject = new SerDest.Rule
            {
                Action = ToFinalAction(source.Action),
                Actions = source.Actions == null
                    ? null
                    : source.Actions.Select(action => ToExecutableAction(action)).ToList(),
                RuleInfo = ToRuleInfo(source.RuleInfo),
                Source = source.Source == null
                    ? null
                    : source.Source.Select(s => ToSourceFilter(s)).ToList(),
                Destination = source.Destination == null
                    ? null
                    : source.Destination.Select(d => ToDestinationFilter(d)).ToList(),
                FileTypes = source.FileTypes == null
                    ? null
                    : source.FileTypes.Select(filter => ToFileTypeFilter(filter)).ToList(),
                AVFilters = ToAvScanning(source.AVFilters),
                Schedules = source.Schedules == null
                    ? null
                    : source.Schedules.Select(schedule => ToSchedulerFilter(schedule)).ToList(),
                Threshold = ToThreshold(source.Threshold),
                Version = source.Version,
            };

            return destObject;
        }

        /// <summary>
        /// Unlike ConvertRule, each Source entry is mapped as a plain Windows identity through
        /// ToWindowsIdentityFilter rather than through the polymorphic source filter dispatcher.
        /// Remote rules carry no actions, file types, scanning settings or threshold, so those
        /// members are not set.
        /// </summary>
        public static SerDest.RemoteRule ConvertRemoteRule(SerSource.RemoteRule source)
        {
            if (source == null)
            {
                return null;
            }

            var destObject = new SerDest.RemoteRule
            {
                Action = ToFinalAction(source.Action),
                RuleInfo = ToRuleInfo(source.RuleInfo),
                Source = source.Source == null
                    ? null
                    : source.Source.Select(s => ToWindowsIdentityFilter(s)).ToList(),
                Destination = source.Destination == null
                    ? null
                    : source.Destination.Select(d => ToDestinationFilter(d)).ToList(),
                Schedules = source.Schedules == null
                    ? null
                    : source.Schedules.Select(schedule => ToSchedulerFilter(schedule)).ToList(),
                Version = source.Version,
            };

            return destObject;
        }
        #endregion
        #region ProxySettingsData

        /// <summary>
        /// The IP exception list is copied into a new list, or left null. AuthenticationType and
        /// WPADType go through switch mappers that throw for unlisted values. The chained-proxy and
        /// gateway sub-objects may each be null independently.
        /// </summary>
        public static SerDest.ProxySettingsData ConvertProxySettingsData(SerSource.ProxySettingsData source)
        {
            if (source == null)
            {
                return null;
            }

            var destObject = new SerDest.ProxySettingsData
            {
                AuthenticationEnabled = source.AuthenticationEnabled,
                AuthenticationType = ToProxyAuthenticationType(source.AuthenticationType),
                ChainedProxyData = ToChainedProxyData(source.ChainedProxyData),
                IPsThatWillNotBeAuthenticated = source.IPsThatWillNotBeAuthenticated == null
                    ? null
                    : new List<string>(source.IPsThatWillNotBeAuthenticated),
                ListenToAllInterfaces = source.ListenToAllInterfaces,
                GatewaySettingsData = ToGatewaySettingsData(source.GatewaySettingsData),
                Interface = source.Interface,
                Port = source.Port,
                UseWPADService = source.UseWPADService,
                WPADType = ToWPADListeningType(source.WPADType),
            };
            return destObject;
        }

        /// <summary>
        /// MaxSizeKb is copied unchanged, so the size keeps the same unit and value on both sides.
        /// </summary>
        public static SerDest.ProxyCacheSettingsData ConvertProxyCacheSettings(SerSource.ProxyCacheSettingsData source)
        {
            if (source == null)
            {
                return null;
            }

            var destObject = new SerDest.ProxyCacheSettingsData
            {
                Enabled = source.Enabled,
                Path = source.Path,
                MaxSizeKb = source.MaxSizeKb,
            };

            return destObject;
        }

        /// <summary>
        /// Each of the three exception lists becomes a new list, or stays null when the source list
        /// is null. The certificate goes through ToCACertificateInformation.
        /// SslProtocolForRemoteServers and the validity day count are assigned as they stand.
        /// </summary>
        public static SerDest.ProxyHttpsSettingsData ConvertProxyHttpsSettings(SerSource.ProxyHttpsSettingsData source)
        {
            if (source == null)
            {
                return null;
            }

            var destObject = new SerDest.ProxyHttpsSettingsData
            {
                InspectionEnabled = source.InspectionEnabled,
                CACertificate = ToCACertificateInformation(source.CACertificate),
                DisplayWarning = source.DisplayWarning,
                IPsExcepted = source.IPsExcepted == null
                    ? null
                    : new List<string>(source.IPsExcepted),
                UsersExcepted = source.UsersExcepted == null
                    ? null
                    : new List<string>(source.UsersExcepted),
                DomainsExcepted = source.DomainsExcepted == null
                    ? null
                    : new List<string>(source.DomainsExcepted),
                BlockExpiredCertificates = source.BlockExpiredCertificates,
                BlockNotYetValidCertificates = source.BlockNotYetValidCertificates,
                CheckForCertificateRevocation = source.CheckForCertificateRevocation,
                ExpiredCertExtendedValidityDays = source.ExpiredCertExtendedValidityDays,
                SslProtocolForRemoteServers = source.SslProtocolForRemoteServers,
            };

            return destObject;
        }

        /// <summary>
        /// Only the header setting is carried over.
        /// </summary>
        public static SerDest.ProxyHiddenSettingsData ConvertProxyHiddenSettings(SerSource.ProxyHiddenSettingsData source)
        {
            if (source == null)
            {
                return null;
            }

            var destObject = new SerDest.ProxyHiddenSettingsData
            {
                SetProxyHTTPHeaders = source.SetProxyHTTPHeaders,
            };

            return destObject;
        }
        #endregion
        #region SearchTermsSettingsData

        /// <summary>
        /// Always builds all three nested settings objects, even when the source lacks them. A
        /// missing source section gives false flags, so the result never has null sub-objects.
        /// ExcludedUsers is null when either the monitoring section or its list is missing;
        /// otherwise each user is converted by ToUserEntity. For example, a source whose
        /// SafeSearchSettings is null yields a SafeSearchSettings object with IsSafeSearchEnabled
        /// false.
        /// </summary>
        public static SerDest.SearchTermsSettingsData ConvertSearchTermsSettings(SerSource.SearchTermsSettingsData source)
        {
            if (source == null)
            {
                return null;
            }

            var destObject = new SerDest.SearchTermsSettingsData
            {
                GoogleSearchSettings = new SerDest.GoogleEncryptedSearchSettings
                {
                    DisableEncryptedGoogleSearch = source.GoogleSearchSettings != null
                        ? source.GoogleSearchSettings.DisableEncryptedGoogleSearch
                        : false
                },
                SafeSearchSettings = new SerDest.SafeSearchSettingsData
                {
                    IsSafeSearchEnabled = source.SafeSearchSettings != null
                        ? source.SafeSearchSettings.IsSafeSearchEnabled
                        : false
                },
                SearchTermsMonitoringSettings = new SerDest.SearchTermsMonitoringSettings
                {
                    Enabled = source.SearchTermsMonitoringSettings != null
                        ? source.SearchTermsMonitoringSettings.Enabled
                        : false,
                    ExcludedUsers = source.SearchTermsMonitoringSettings != null
                        && source.SearchTermsMonitoringSettings.ExcludedUsers != null
                            ? source.SearchTermsMonitoringSettings.ExcludedUsers.Select(user =>
                              ToUserEntity(user)).ToList()
                            : null,
                },
                Version = source.Version,
            };
            return destObject;
        }
        #endregion
        #region SecurityEnginesSettingsData

        /// <summary>
        /// The top-level engine flags are copied directly. Both nested settings objects are always
        /// created. When a nested source section is null, every flag inside its destination
        /// counterpart becomes false, so a missing section reads as fully disabled rather than
        /// null.
        /// </summary>
        public static SerDest.SecurityEnginesSettings ConvertSecurityEnginesSettings(SerSource.SecurityEnginesSettings source)
        {
            if (source == null)
            {
                return null;
            }

            var destObject = new SerDest.SecurityEnginesSettings
            {
                IsBitDefenderEnabled = source.IsBitDefenderEnabled,
                IsVipreEnabled = source.IsVipreEnabled,
                IsAntiPhishingEnabled = source.IsAntiPhishingEnabled,
                IsThreatTrackEnabled = source.IsThreatTrackEnabled,
                KasperskySettings = new SerDest.KasperskySettings
                {
                    IsKasperskyEnabled = source.KasperskySettings != null
                        ? source.KasperskySettings.IsKasperskyEnabled
                        : false,
                    BlockSuspicious = source.KasperskySettings != null
                        ? source.KasperskySettings.BlockSuspicious
                        : false,
                    BlockCorrupted = source.KasperskySettings != null
                        ? source.KasperskySettings.BlockCorrupted
                        : false,
                    BlockPasswordProtected = source.KasperskySettings != null
                        ? source.KasperskySettings.BlockPasswordProtected
                        : false,
                },
                WebGradeSettings = new SerDest.WebGradeSettings
                {
                    IsWebGradeEnabled = source.WebGradeSettings != null
                        ? source.WebGradeSettings.IsWebGradeEnabled
                        : false,
                    IsOnlineLookupEnabled = source.WebGradeSettings != null
                        ? source.WebGradeSettings.IsOnlineLookupEnabled
                        : false,
                },
                Version = source.Version
            };
            return destObject;
        }
        #endregion
        #region AgentListenerSettingsData

        /// <summary>
        /// All listener members, including the port numbers, size limits and EncryptionKey, are
        /// copied unchanged. Nothing checks their ranges.
        /// </summary>
        public static SerDest.AgentListenerSettings ConvertAgentListenerSettings(SerSource.AgentListenerSettings source)
        {
            if (source == null)
            {
                return null;
            }

            var destObject = new SerDest.AgentListenerSettings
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
                Version = source.Version,
            };

            return destObject;
        }
        #endregion
        #region AgentsInfoData

        /// <summary>
        /// Each agent is converted by ToAgentInfo, and a null agent becomes a null element. A null
        /// list stays null.
        /// </summary>
        public static SerDest.AgentsInfoData ConvertAgentsInfoData(SerSource.AgentsInfoData source)
        {
            if (source == null)
            {
                return null;
            }

            var destObject = new SerDest.AgentsInfoData
            {
                AgentsInfo = source.AgentsInfo == null
                    ? null
                    : source.AgentsInfo.Select(agent => ToAgentInfo(agent)).ToList(),
                Version = source.Version,
            };
            return destObject;
        }
        #endregion
        #region InfoModalFlags

        /// <summary>
        /// This is the one top-level converter that never returns null: a missing source gets a
        /// fully populated default object with Version 0.
        /// </summary>
        public static SerDest.InfoModalFlags ConvertInfoModalFlags(SerSource.InfoModalFlags source)
        {
            if (source == null)
            {
                // Without source flags, all options are set to true, similar to new install
                // defaults.
                return new SerDest.InfoModalFlags
                {
                    ShowCreatePolicyTutorial = true,
                    ShowEditPolicyTutorial = true,
                    ShowWarningForBlacklist = true,
                    ShowWarningForDefaultPolicy = true,
                    ShowWarningForProxyAuthOff = true,
                    ShowWarningForWhitelist = true,
                    HideDisabledPolicies = true,
                    Version = 0,
                };
            }

            // HideDisabledPolicies is forced to true here as well, so it never depends on the
            // source, even when the source exists. The other flags and Version are copied.
            var destObject = new SerDest.InfoModalFlags
            {
                ShowCreatePolicyTutorial = source.ShowCreatePolicyTutorial,
                ShowEditPolicyTutorial = source.ShowEditPolicyTutorial,
                ShowWarningForBlacklist = source.ShowWarningForBlacklist,
                ShowWarningForDefaultPolicy = source.ShowWarningForDefaultPolicy,
                ShowWarningForProxyAuthOff = source.ShowWarningForProxyAuthOff,
                ShowWarningForWhitelist = source.ShowWarningForWhitelist,
                HideDisabledPolicies = true,
                Version = source.Version,
            };

            return destObject;
        }
        #endregion
        #region Global types already being respecified

        /// <summary>
        /// Picks the destination subtype that matches the runtime type of the source action. Each
        /// branch tests with is, so a type derived from one of the listed types would take the
        /// first branch it satisfies. The order of the tests therefore matters if such types exist.
        /// </summary>
        public static SerDest.ExecutableAction ToExecutableAction(SerSource.ExecutableAction source)
        {
            if (source == null)
            {
                return null;
            }

            // After a successful is test, the as cast cannot yield null, so typedSource needs no
            // further null check.
            if (source is SerSource.LogAction)
            {
                var typedSource = source as SerSource.LogAction;
                var destAction = new SerDest.LogAction
                {
                    LogFullUrl = typedSource.LogFullUrl,
                };

                return destAction;
            }

            if (source is SerSource.QueryUpdateAction)
            {
                var typedSource = source as SerSource.QueryUpdateAction;
                var destAction = new SerDest.QueryUpdateAction
                {
                    ParameterName = typedSource.ParameterName,
                    ParameterValue = typedSource.ParameterValue,
                };

                return destAction;
            }

            if (source is SerSource.AlertAction)
            {
                var typedSource = source as SerSource.AlertAction;
                // AdministratorsEmails is copied into a new list, or stays null. TimeInterval goes
                // through ToHitsTimeInterval, which throws for unlisted intervals. The threshold,
                // flag and messages are copied unchanged.
                var destAction = new SerDest.AlertAction
                {
                    HitsThreshold = typedSource.HitsThreshold,
                    SendNotificationCenterAlert = typedSource.SendNotificationCenterAlert,
                    AdministratorMessage = typedSource.AdministratorMessage,
                    AdministratorsEmails = typedSource.AdministratorsEmails == null
                        ? null
                        : new List<string>(typedSource.AdministratorsEmails),
                    BreacherMessage = typedSource.BreacherMessage,
                    TimeInterval = ToHitsTimeInterval(typedSource.TimeInterval),
                };

                return destAction;
            }

            // A license exception action has no members to carry, so only its destination type is
            // created.
            if (source is SerSource.LicenseExceptionAction)
            {
                var destAction = new SerDest.LicenseExceptionAction
                {
                };

                return destAction;
            }

            // Any other action subtype gives null rather than an exception. In ConvertRule that
            // shows up as a null element in the Actions list.
            return null;
        }

        /// <summary>
        /// Behavior goes through ToRuleBehaviour, which throws for unlisted values. Id, Priority
        /// and LastModified are copied unchanged, so rule ordering and identity are kept.
        /// </summary>
        public static SerDest.RuleInfo ToRuleInfo(SerSource.RuleInfo source)
        {
            if (source == null)
            {
                return null;
            }

            var destObject = new SerDest.RuleInfo
            {
                Behavior = ToRuleBehaviour(source.Behavior),
                Id = source.Id,
                Name = source.Name,
                Description = source.Description,
                IsEnabled = source.IsEnabled,
                LastModified = source.LastModified,
                Priority = source.Priority,
            };
            return destObject;
        }

        /// <summary>
        /// Dispatches on the runtime type across the four source filter subtypes. User and group
        /// filters carry the same three members. The IP filter copies AddressOrRange as text,
        /// without parsing it.
        /// </summary>
        public static SerDest.SourceFilter ToSourceFilter(SerSource.SourceFilter source)
        {
            if (source == null)
            {
                return null;
            }

            if (source is SerSource.UserFilter)
            {
                var typedSource = source as SerSource.UserFilter;
                var destData = new SerDest.UserFilter
                {
                    Sid = typedSource.Sid,
                    Name = typedSource.Name,
                    IsExcluded = typedSource.IsExcluded,
                };

                return destData;
            }

            if (source is SerSource.IPAddressFilter)
            {
                var typedSource = source as SerSource.IPAddressFilter;
                var destData = new SerDest.IPAddressFilter
                {
                    AddressOrRange = typedSource.AddressOrRange,
                };

                return destData;
            }

            if (source is SerSource.GroupFilter)
            {
                var typedSource = source as SerSource.GroupFilter;
                var destData = new SerDest.GroupFilter
                {
                    Sid = typedSource.Sid,
                    Name = typedSource.Name,
                    IsExcluded = typedSource.IsExcluded,
                };

                return destData;
            }

            if (source is SerSource.SchedulerExpiryFilter)
            {
                var typedSource = source as SerSource.SchedulerExpiryFilter;
                var destData = new SerDest.SchedulerExpiryFilter
                {
                    ExpireDateTime = typedSource.ExpireDateTime,
                };

                return destData;
            }
            // An unrecognized source filter subtype gives null, and it becomes a null element in
            // the rule's Source list.
            return null;
        }

        /// <summary>
        /// Dispatches on the runtime type across eight destination filter subtypes, and the first
        /// matching is test wins. Nested data such as categories and applications goes through
        /// their own null-safe mappers.
        /// </summary>
        public static SerDest.DestinationFilter ToDestinationFilter(SerSource.DestinationFilter source)
        {
            if (source == null)
            {
                return null;
            }

            if (source is SerSource.UrlDestinationFilter)
            {
                var typedSource = source as SerSource.UrlDestinationFilter;
                var destData = new SerDest.UrlDestinationFilter
                {
                    Name = typedSource.Name,
                    IsExcluded = typedSource.IsExcluded,
                };

                return destData;
            }

            if (source is SerSource.WebCategoryFilter)
            {
                var typedSource = source as SerSource.WebCategoryFilter;
                var destData = new SerDest.WebCategoryFilter
                {
                    Category = ToCategory(typedSource.Category),
                };

                return destData;
            }

            // Each category is converted by ToCategory, with a null list kept as null. The list
            // order is preserved.
            if (source is SerSource.MultipleWebCategoriesFilter)
            {
                var typedSource = source as SerSource.MultipleWebCategoriesFilter;
                var destData = new SerDest.MultipleWebCategoriesFilter
                {
                    Categories = typedSource.Categories == null
                        ? null
                        : typedSource.Categories.Select(categ => ToCategory(categ)).ToList(),
                };

                return destData;
            }

            // Start and End are copied unchanged, with no check that they form an ordered range.
            if (source is SerSource.ReputationIndexFilter)
            {
                var typedSource = source as SerSource.ReputationIndexFilter;
                var destData = new SerDest.ReputationIndexFilter
                {
                    Start = typedSource.Start,
                    End = typedSource.End,
                };

                return destData;
            }

            if (source is SerSource.ApplicationFilter)
            {
                var typedSource = source as SerSource.ApplicationFilter;
                var destData = new SerDest.ApplicationFilter
                {
                    ApplicationData = ToApplication(typedSource.ApplicationData),
                    IsExcluded = typedSource.IsExcluded,
                };

                return destData;
            }

            if (source is SerSource.ApplicationCategoryFilter)
            {
                var typedSource = source as SerSource.ApplicationCategoryFilter;
                var destData = new SerDest.ApplicationCategoryFilter
                {
                    Name = typedSource.Name,
                };

                return destData;
            }

            if (source is SerSource.MaliciousWebsitesFilter)
            {
                var typedSource = source as SerSource.MaliciousWebsitesFilter;
                var destData = new SerDest.MaliciousWebsitesFilter
                {
                    IsEnabled = typedSource.IsEnabled,
                };

                return destData;
            }

            // The four URL parts are converted independently by their own list mappers. Any of
            // them may be null and stays null.
            if (source is SerSource.DecomposedUrlFilter)
            {
                var typedSource = source as SerSource.DecomposedUrlFilter;
                var destData = new SerDest.DecomposedUrlFilter
                {
                    Domains = ToDomainsList(typedSource.Domains),
                    Paths = ToPathsList(typedSource.Paths),
                    Queries = ToQueriesList(typedSource.Queries),
                    Schemes = ToSchemesList(typedSource.Schemes),
                };

                return destData;
            }
            // An unrecognized destination filter subtype gives null rather than an exception.
            return null;
        }

        /// <summary>
        /// Type is converted by ToCategoryType, which is null-safe, so a category with no type
        /// keeps a null Type.
        /// </summary>
        public static SerDest.Category ToCategory(SerSource.Category source)
        {
            if (source == null)
            {
                return null;
            }

            var destObject = new SerDest.Category
            {
                ID = source.ID,
                BcValue = source.BcValue,
                Name = source.Name,
                Type = ToCategoryType(source.Type),
            };
            return destObject;
        }

        internal static SerDest.CategoryType ToCategoryType(SerSource.CategoryType source)
        {
            if (source == null)
            {
                return null;
            }

            var destObject = new SerDest.CategoryType
            {
                ID = source.ID,
                Name = source.Name,
            };


            return destObject;
        }

        /// <summary>
        /// Category here is copied as a plain value and is not passed through ToCategory.
        /// ProductivityIndex and Risk are copied unchanged.
        /// </summary>
        public static SerDest.Application ToApplication(SerSource.Application source)
        {
            if (source == null)
            {
                return null;
            }

            var destObject = new SerDest.Application
            {
                GUIDString = source.GUIDString,
                Name = source.Name,
                Category = source.Category,
                Description = source.Description,
                PluginName = source.PluginName,
                ProductivityIndex = source.ProductivityIndex,
                Risk = source.Risk,
            };


            return destObject;
        }
        /// <summary>
        /// Builds a new destination list and adds the items one by one, in source order. An empty
        /// source gives an empty list, not null. The items themselves are passed through without
        /// conversion.
        /// </summary>
        public static SerDest.DomainsList ToDomainsList(SerSource.DomainsList source)
        {
            if (source == null)
            {
                return null;
            }

            var destObject = new SerDest.DomainsList();
            foreach (var sourceItem in source)
            {
                destObject.Add(sourceItem);
            }

            return destObject;
        }
        public static SerDest.PathsList ToPathsList(SerSource.PathsList source)
        {
            if (source == null)
            {
                return null;
            }

            var destObject = new SerDest.PathsList();
            foreach (var sourceItem in source)
            {
                destObject.Add(sourceItem);
            }

            return destObject;
        }
        public static SerDest.QueriesList ToQueriesList(SerSource.QueriesList source)
        {
            if (source == null)
            {
                return null;
            }

            var destObject = new SerDest.QueriesList();
            foreach (var sourceItem in source)
            {
                destObject.Add(sourceItem);
            }

            return destObject;
        }
        public static SerDest.SchemesList ToSchemesList(SerSource.SchemesList source)
        {
            if (source == null)
            {
                return null;
            }

            var destObject = new SerDest.SchemesList();
            foreach (var sourceItem in source)
            {
                destObject.Add(sourceItem);
            }

            return destObject;
        }

        /// <summary>
        /// Direction is read from the base-class member and goes through ToInetDirection, which
        /// throws for unlisted values. The id members come from the typed subclass. An unrecognized
        /// filter subtype gives null.
        /// </summary>
        public static SerDest.FileTypeFilter ToFileTypeFilter(SerSource.FileTypeFilter source)
        {
            if (source == null)
            {
                return null;
            }

            if (source is SerSource.SingleFileTypeFilter)
            {
                var sourceTypedFilter = source as SerSource.SingleFileTypeFilter;

                var destTypedFilter = new SerDest.SingleFileTypeFilter
                {
                    Direction = ToInetDirection(source.Direction),
                    FileTypeId = sourceTypedFilter.FileTypeId,
                };
                return destTypedFilter;
            }

            if (source is SerSource.FileTypeCategoryFilter)
            {
                var sourceTypedFilter = source as SerSource.FileTypeCategoryFilter;

                var destTypedFilter = new SerDest.FileTypeCategoryFilter
                {
                    Direction = ToInetDirection(source.Direction),
                    FileTypeCategoryId = sourceTypedFilter.FileTypeCategoryId,
                };
                return destTypedFilter;
            }
            return null;
        }

        /// <summary>
        /// Only the enable and download-window flags are copied from the source. The per-engine
        /// flags are set as their inline notes describe.
        /// </summary>
        public static SerDest.AVScanning ToAvScanning(SerSource.AVScanning source)
        {
            if (source == null)
            {
                return null;
            }

            var destObject = new SerDest.AVScanning
            {
                IsAVScanningEnabled = source.IsAVScanningEnabled,
                ShouldUseDownloadWindow = source.ShouldUseDownloadWindow,
                ShouldUseBitdefender = true,    /* V3 has a new setting. Data conversion should set it to "true" to be consistent with original V2 behavior */
                ShouldUseKaspersky = true,      /* V3 has a new setting. Data conversion should set it to "true" to be consistent with original V2 behavior */
                ShouldUseVIPRE = true,          /* V3 has a new setting. Data conversion should set it to "true" to be consistent with original V2 behavior */
            };

            return destObject;
        }

        /// <summary>
        /// Both sides use System.DayOfWeek for Days, so the values need no mapping and are only
        /// copied into a new list. A null list stays null.
        /// </summary>
        public static SerDest.SchedulerFilter ToSchedulerFilter(SerSource.SchedulerFilter source)
        {
            if (source == null)
            {
                return null;
            }

            var destObject = new SerDest.SchedulerFilter
            {
                TimeRange = ToTimeInterval(source.TimeRange),
                Days = source.Days == null
                    ? null
                    : new List<DayOfWeek>(source.Days),
            };


            return destObject;
        }
        /// <summary>
        /// Start and End are copied unchanged, with no ordering check.
        /// </summary>
        internal static SerDest.TimeInterval ToTimeInterval(SerSource.TimeInterval source)
        {
            if (source == null)
            {
                return null;
            }

            var destObject = new SerDest.TimeInterval
            {
                Start = source.Start,
                End = source.End,
            };


            return destObject;
        }

        /// <summary>
        /// The interval is read from the base-class member, and the value and units from the typed
        /// subclass. ThresholdValue is not rescaled. For example, a bandwidth threshold of 500 with
        /// Units MB gives a destination threshold of 500 MB, with its Direction mapped by name. An
        /// unrecognized threshold subtype gives null.
        /// </summary>
        public static SerDest.Threshold ToThreshold(SerSource.Threshold source)
        {
            if (source == null)
            {
                return null;
            }

            if (source is SerSource.BandwidthThreshold)
            {
                var sourceTypedThreshold = source as SerSource.BandwidthThreshold;

                var destTypedThreshold = new SerDest.BandwidthThreshold
                {
                    Interval = ToTimeIntervalType(source.Interval),
                    Direction = ToInetDirection(sourceTypedThreshold.Direction),
                    ThresholdValue = sourceTypedThreshold.ThresholdValue,
                    Units = ToBandwidthDataUnits(sourceTypedThreshold.Units),
                };
                return destTypedThreshold;
            }

            if (source is SerSource.SurfTimeThreshold)
            {
                var sourceTypedThreshold = source as SerSource.SurfTimeThreshold;

                var destTypedThreshold = new SerDest.SurfTimeThreshold
                {
                    Interval = ToTimeIntervalType(source.Interval),
                    ThresholdValue = sourceTypedThreshold.ThresholdValue,
                    Units = ToSurfTimeUnits(sourceTypedThreshold.Units),
                };
                return destTypedThreshold;
            }
            return null;
        }

        /// <summary>
        /// Copies Sid, Name and IsExcluded. Remote rules use this mapper for each entry in their
        /// Source list.
        /// </summary>
        public static SerDest.WindowsIdentityFilter ToWindowsIdentityFilter(SerSource.WindowsIdentityFilter source)
        {
            if (source == null)
            {
                return null;
            }

            var destObject = new SerDest.WindowsIdentityFilter
            {
                Sid = source.Sid,
                Name = source.Name,
                IsExcluded = source.IsExcluded,
            };


            return destObject;
        }

        /// <summary>
        /// The credentials, including Password, are assigned as stored. Port and Enabled are copied
        /// unchanged.
        /// </summary>
        public static SerDest.ChainedProxyData ToChainedProxyData(SerSource.ChainedProxyData source)
        {
            if (source == null)
            {
                return null;
            }

            var destObject = new SerDest.ChainedProxyData
            {
                Enabled = source.Enabled,
                Name = source.Name,
                Port = source.Port,
                UseAlternativeCredentials = source.UseAlternativeCredentials,
                Username = source.Username,
                Password = source.Password,
            };

            return destObject;
        }

        /// <summary>
        /// The interface names and InterceptorDll are copied as text, without checking that they
        /// exist.
        /// </summary>
        public static SerDest.GatewaySettingsData ToGatewaySettingsData(SerSource.GatewaySettingsData source)
        {
            if (source == null)
            {
                return null;
            }

            var destObject = new SerDest.GatewaySettingsData
            {
                Enabled = source.Enabled,
                OutgoingInterface = source.OutgoingInterface,
                IncomingInterface = source.IncomingInterface,
                InterceptorDll = source.InterceptorDll,
            };
            return destObject;
        }

        /// <summary>
        /// RawCACertificate is assigned as it stands, and ExpirationDateString stays text without
        /// being parsed. So whatever format the source held is kept.
        /// </summary>
        public static SerDest.CACertificateInformation ToCACertificateInformation(SerSource.CACertificateInformation source)
        {
            if (source == null)
            {
                return null;
            }

            var destObject = new SerDest.CACertificateInformation
            {
                IssuerName = source.IssuerName,
                EffectiveDate = source.EffectiveDate,
                ExpirationDateString = source.ExpirationDateString,
                RawCACertificate = source.RawCACertificate,
            };
            return destObject;
        }

        /// <summary>
        /// EntityType goes through ToUserEntityType, which throws for unlisted kinds. Value is
        /// copied unchanged.
        /// </summary>
        public static SerDest.UserEntity ToUserEntity(SerSource.UserEntity source)
        {
            if (source == null)
            {
                return null;
            }

            var destObject = new SerDest.UserEntity
            {
                EntityType = ToUserEntityType(source.EntityType),
                Value = source.Value,
            };
            return destObject;
        }

        /// <summary>
        /// IPs is copied into a new list, or stays null. The remaining agent members are copied
        /// unchanged.
        /// </summary>
        public static SerDest.AgentInfo ToAgentInfo(SerSource.AgentInfo source)
        {
            if (source == null)
            {
                return null;
            }

            var destObject = new SerDest.AgentInfo
            {
                ID = source.ID,
                IPs = source.IPs == null
                    ? null
                    : new List<string>(source.IPs),
                Build = source.Build,
                Hostname = source.Hostname,
                IsRelayAgent = source.IsRelayAgent,
                LastRequest = source.LastRequest,
                Outdated = source.Outdated,
                Version = source.Version,
            };

            return destObject;
        }
        #endregion // Global types already being respecified
        #region Enum type mapping helper methods
        // DateRangeType
        public static SerDest.DateRangeType ToDateRangeType(SerSource.DateRangeType dateRangeType)
        {
            // The mapping is by member name, not by numeric value, so the two enums may number
            // their members differently. A value outside the listed names reaches the default
            // branch and throws, for example a number cast into the enum. That stops whichever
            // object conversion asked for it.
            switch (dateRangeType)
            {
                case SerSource.DateRangeType.Custom:
                    return SerDest.DateRangeType.Custom;
                case SerSource.DateRangeType.Today:
                    return SerDest.DateRangeType.Today;
                case SerSource.DateRangeType.Yesterday:
                    return SerDest.DateRangeType.Yesterday;
                case SerSource.DateRangeType.ThisWeek:
                    return SerDest.DateRangeType.ThisWeek;
                case SerSource.DateRangeType.ThisMonth:
                    return SerDest.DateRangeType.ThisMonth;
                case SerSource.DateRangeType.LastMonth:
                    return SerDest.DateRangeType.LastMonth;
                case SerSource.DateRangeType.LastWeek:
                    return SerDest.DateRangeType.LastWeek;
                default:
                    throw new ArgumentOutOfRangeException("DateRangeType is not supported: " + dateRangeType);
            }
        }

        // ReportTypes
        public static SerDest.ReportType ToReportType(SerSource.ReportType reportType)
        {
            // Only three report kinds are accepted. Any other value throws, which aborts both
            // ConvertReportData and ToReportEntry for that report.
            switch (reportType)
            {
                case SerSource.ReportType.Bandwidth:
                    return SerDest.ReportType.Bandwidth;
                case SerSource.ReportType.Activity:
                    return SerDest.ReportType.Activity;
                case SerSource.ReportType.Security:
                    return SerDest.ReportType.Security;
                default:
                    throw new ArgumentOutOfRangeException("ReportType is not supported: " + reportType);
            }
        }

        // DataType
        public static SerDest.DataType ToDataType(SerSource.DataType dataType)
        {
            // Three data kinds are accepted, and anything else throws during report filter
            // conversion.
            switch (dataType)
            {
                case SerSource.DataType.All:
                    return SerDest.DataType.All;
                case SerSource.DataType.Applications:
                    return SerDest.DataType.Applications;
                case SerSource.DataType.WebSites:
                    return SerDest.DataType.WebSites;
                default:
                    throw new ArgumentOutOfRangeException("DataType is not supported: " + dataType);
            }
        }

        // BandwidthConstraints
        public static SerDest.BandwidthConstraints ToBandwidthConstraints(SerSource.BandwidthConstraints constraint)
        {
            // ConvertReportData and ToReportBasicDataFilter both call this unconditionally, so an
            // unsupported value in either place fails the conversion.
            switch (constraint)
            {
                case SerSource.BandwidthConstraints.NoConstraints:
                    return SerDest.BandwidthConstraints.NoConstraints;
                case SerSource.BandwidthConstraints.DownloadOnly:
                    return SerDest.BandwidthConstraints.DownloadOnly;
                case SerSource.BandwidthConstraints.UploadOnly:
                    return SerDest.BandwidthConstraints.UploadOnly;
                default:
                    throw new ArgumentOutOfRangeException("BandwidthConstraints is not supported: " + constraint);
            }
        }

        // Metric
        public static SerDest.Metric ToMetric(SerSource.Metric metric)
        {
            // This is reached only for a non-null Metric, because the callers test HasValue first.
            switch (metric)
            {
                case SerSource.Metric.BlockedHits:
                    return SerDest.Metric.BlockedHits;
                case SerSource.Metric.Hits:
                    return SerDest.Metric.Hits;
                case SerSource.Metric.Download:
                    return SerDest.Metric.Download;
                case SerSource.Metric.Upload:
                    return SerDest.Metric.Upload;
                case SerSource.Metric.Bandwidth:
                    return SerDest.Metric.Bandwidth;
                case SerSource.Metric.SurfTime:
                    return SerDest.Metric.SurfTime;
                default:
                    throw new ArgumentOutOfRangeException("Metric is not supported: " + metric);
            }
        }

        // SecurityType
        public static SerDest.SecurityType ToSecurityType(SerSource.SecurityType securityType)
        {
            // This is reached only when the filter's SecurityType has a value, and the two listed
            // kinds are the only ones accepted.
            switch (securityType)
            {
                case SerSource.SecurityType.Malicious:
                    return SerDest.SecurityType.Malicious;
                case SerSource.SecurityType.Infected:
                    return SerDest.SecurityType.Infected;
                default:
                    throw new ArgumentOutOfRangeException("SecurityType is not supported: " + securityType);
            }
        }

        // PolicyType
        public static SerDest.PolicyType ToPolicyType(SerSource.PolicyType policyType)
        {
            // This is reached only when the filter's PolicyType has a value. Three policy kinds
            // are accepted.
            switch (policyType)
            {
                case SerSource.PolicyType.Filter:
                    return SerDest.PolicyType.Filter;
                case SerSource.PolicyType.Security:
                    return SerDest.PolicyType.Security;
                case SerSource.PolicyType.Download:
                    return SerDest.PolicyType.Download;
                default:
                    throw new ArgumentOutOfRangeException("PolicyType is not supported: " + policyType);
            }
        }

        // ReportRenderFormat
        public static SerDest.ReportRenderFormat ToReportRenderFormat(SerSource.ReportRenderFormat format)
        {
            // None is an accepted value, so a distribution with no chosen format still converts
            // instead of throwing.
            switch (format)
            {
                case SerSource.ReportRenderFormat.None:
                    return SerDest.ReportRenderFormat.None;
                case SerSource.ReportRenderFormat.PDF:
                    return SerDest.ReportRenderFormat.PDF;
                case SerSource.ReportRenderFormat.Excel:
                    return SerDest.ReportRenderFormat.Excel;
                case SerSource.ReportRenderFormat.Word:
                    return SerDest.ReportRenderFormat.Word;
                case SerSource.ReportRenderFormat.Image:
                    return SerDest.ReportRenderFormat.Image;
                default:
                    throw new ArgumentOutOfRangeException("ReportRenderFormat is not supported: " + format);
            }
        }

        // SortColumns
        public static SerDest.SortColumns ToSortColumns(SerSource.SortColumns column)
        {
            // Each listed column maps to the destination member of the same name. A new source
            // column that is not added here makes the conversion of any report sorted by it throw.
            switch (column)
            {
                case SerSource.SortColumns.ID:
                    return SerDest.SortColumns.ID;
                case SerSource.SortColumns.Name:
                    return SerDest.SortColumns.Name;
                case SerSource.SortColumns.Time:
                    return SerDest.SortColumns.Time;
                case SerSource.SortColumns.User:
                    return SerDest.SortColumns.User;
                case SerSource.SortColumns.IP:
                    return SerDest.SortColumns.IP;
                case SerSource.SortColumns.Bandwidth:
                    return SerDest.SortColumns.Bandwidth;
                case SerSource.SortColumns.Downloaded:
                    return SerDest.SortColumns.Downloaded;
                case SerSource.SortColumns.Uploaded:
                    return SerDest.SortColumns.Uploaded;
                case SerSource.SortColumns.HitsCount:
                    return SerDest.SortColumns.HitsCount;
                case SerSource.SortColumns.UsersCount:
                    return SerDest.SortColumns.UsersCount;
                case SerSource.SortColumns.BlockedHitsCount:
                    return SerDest.SortColumns.BlockedHitsCount;
                case SerSource.SortColumns.SitesAccessedCount:
                    return SerDest.SortColumns.SitesAccessedCount;
                case SerSource.SortColumns.Policy:
                    return SerDest.SortColumns.Policy;
                case SerSource.SortColumns.PoliciesCount:
                    return SerDest.SortColumns.PoliciesCount;
                case SerSource.SortColumns.PolicyAction:
                    return SerDest.SortColumns.PolicyAction;
                case SerSource.SortColumns.PolicyActionBlocked:
                    return SerDest.SortColumns.PolicyActionBlocked;
                case SerSource.SortColumns.PolicyActionLimited:
                    return SerDest.SortColumns.PolicyActionLimited;
                case SerSource.SortColumns.PolicyActionWarned:
                    return SerDest.SortColumns.PolicyActionWarned;
                case SerSource.SortColumns.InfectedCount:
                    return SerDest.SortColumns.InfectedCount;
                case SerSource.SortColumns.MaliciousCount:
                    return SerDest.SortColumns.MaliciousCount;
                case SerSource.SortColumns.ReputationIndex:
                    return SerDest.SortColumns.ReputationIndex;
                case SerSource.SortColumns.FullUrl:
                    return SerDest.SortColumns.FullUrl;
                case SerSource.SortColumns.Datastamp:
                    return SerDest.SortColumns.Datastamp;
                case SerSource.SortColumns.Quarantined:
                    return SerDest.SortColumns.Quarantined;
                case SerSource.SortColumns.Security:
                    return SerDest.SortColumns.Security;
                case SerSource.SortColumns.Filter:
                    return SerDest.SortColumns.Filter;
                case SerSource.SortColumns.SurfTime:
                    return SerDest.SortColumns.SurfTime;
                case SerSource.SortColumns.Download:
                    return SerDest.SortColumns.Download;
                case SerSource.SortColumns.VirusName:
                    return SerDest.SortColumns.VirusName;
                case SerSource.SortColumns.StartTime:
                    return SerDest.SortColumns.StartTime;
                case SerSource.SortColumns.ThresholdType:
                    return SerDest.SortColumns.ThresholdType;
                case SerSource.SortColumns.CurrentThresholdValue:
                    return SerDest.SortColumns.CurrentThresholdValue;
                case SerSource.SortColumns.ThresholdValue:
                    return SerDest.SortColumns.ThresholdValue;
                case SerSource.SortColumns.Version:
                    return SerDest.SortColumns.Version;
                case SerSource.SortColumns.URL:
                    return SerDest.SortColumns.URL;
                case SerSource.SortColumns.Hostname:
                    return SerDest.SortColumns.Hostname;
                case SerSource.SortColumns.LastRequest:
                    return SerDest.SortColumns.LastRequest;
                case SerSource.SortColumns.NrOfOutDatedAgents:
                    return SerDest.SortColumns.NrOfOutDatedAgents;
                case SerSource.SortColumns.NrOfUpToDateAgents:
                    return SerDest.SortColumns.NrOfUpToDateAgents;
                case SerSource.SortColumns.Build:
                    return SerDest.SortColumns.Build;
                case SerSource.SortColumns.IsRelayAgent:
                    return SerDest.SortColumns.IsRelayAgent;
                default:
                    throw new ArgumentOutOfRangeException("SortColumns is not supported: " + column);
            }
        }

        // SortOrder
        internal static SerDest.SortOrder ToSortOrder(SerSource.SortOrder order)
        {
            // SortDefault is accepted along with the two explicit directions.
            switch (order)
            {
                case SerSource.SortOrder.SortAscending:
                    return SerDest.SortOrder.SortAscending;
                case SerSource.SortOrder.SortDescending:
                    return SerDest.SortOrder.SortDescending;
                case SerSource.SortOrder.SortDefault:
                    return SerDest.SortOrder.SortDefault;
                default:
                    throw new ArgumentOutOfRangeException("SortOrder is not supported: " + order);
            }
        }

        // ScheduledRunType
        internal static SerDest.ScheduledRunType ToScheduledRunType(SerSource.ScheduledRunType type)
        {
            // Six run kinds, including RunOnce, map by name. Anything else throws while a report
            // entry is converted.
            switch (type)
            {
                case SerSource.ScheduledRunType.No:
                    return SerDest.ScheduledRunType.No;
                case SerSource.ScheduledRunType.Daily:
                    return SerDest.ScheduledRunType.Daily;
                case SerSource.ScheduledRunType.Weekly:
                    return SerDest.ScheduledRunType.Weekly;
                case SerSource.ScheduledRunType.Monthly:
                    return SerDest.ScheduledRunType.Monthly;
                case SerSource.ScheduledRunType.Yearly:
                    return SerDest.ScheduledRunType.Yearly;
                case SerSource.ScheduledRunType.RunOnce:
                    return SerDest.ScheduledRunType.RunOnce;
                default:
                    throw new ArgumentOutOfRangeException("ScheduledRunType is not supported: " + type);
            }
        }

        // EngineType
        internal static SerDest.EngineType ToEngineType(SerSource.EngineType type)
        {
            // Each engine kind used by the auto-update entries maps by name. An unlisted kind
            // throws and stops the auto-update settings conversion.
            switch (type)
            {
                case SerSource.EngineType.BitDefender:
                    return SerDest.EngineType.BitDefender;
                case SerSource.EngineType.AntiPhishing:
                    return SerDest.EngineType.AntiPhishing;
                case SerSource.EngineType.Kaspersky:
                    return SerDest.EngineType.Kaspersky;
                case SerSource.EngineType.VIPRE:
                    return SerDest.EngineType.VIPRE;
                case SerSource.EngineType.ThreatTrack:
                    return SerDest.EngineType.ThreatTrack;
                case SerSource.EngineType.Categorization:
                    return SerDest.EngineType.Categorization;
                case SerSource.EngineType.PatchFiles:
                    return SerDest.EngineType.PatchFiles;
                default:
                    throw new ArgumentOutOfRangeException("EngineType is not supported: " + type);
            }
        }

        // DatabaseType
        internal static SerDest.DatabaseType ToDatabaseType(SerSource.DatabaseType type)
        {
            // Only the two listed database kinds are accepted.
            switch (type)
            {
                case SerSource.DatabaseType.Firebird:
                    return SerDest.DatabaseType.Firebird;
                case SerSource.DatabaseType.MsSql:
                    return SerDest.DatabaseType.MsSql;
                default:
                    throw new ArgumentOutOfRangeException("DatabseType is not supported: " + type);
            }
        }

        // AuthenticationType
        internal static SerDest.AuthentificationType ToAuthenticationType(SerSource.AuthentificationType type)
        {
            // The three authentication kinds map by name. Any other value throws during database
            // settings conversion.
            switch (type)
            {
                case SerSource.AuthentificationType.FirebirdAuthentification:
                    return SerDest.AuthentificationType.FirebirdAuthentification;
                case SerSource.AuthentificationType.SQLServerAuthentification:
                    return SerDest.AuthentificationType.SQLServerAuthentification;
                case SerSource.AuthentificationType.WindowsAuthentification:
                    return SerDest.AuthentificationType.WindowsAuthentification;
                default:
                    throw new ArgumentOutOfRangeException("AuthenticationType is not supported: " + type);
            }
        }

        // SmtpServerName
        internal static SerDest.SmtpServiceName ToSmtpServerName(SerSource.SmtpServiceName name)
        {
            // Three named providers plus Custom map by name. Anything else throws during
            // notification settings conversion.
            switch (name)
            {
                case SerSource.SmtpServiceName.Hotmail:
                    return SerDest.SmtpServiceName.Hotmail;
                case SerSource.SmtpServiceName.Custom:
                    return SerDest.SmtpServiceName.Custom;
                case SerSource.SmtpServiceName.Google:
                    return SerDest.SmtpServiceName.Google;
                case SerSource.SmtpServiceName.Yahoo:
                    return SerDest.SmtpServiceName.Yahoo;
                default:
                    throw new ArgumentOutOfRangeException("SmtpServerName is not supported: " + name);
            }
        }

        // FinalAction
        internal static SerDest.FinalAction ToFinalAction(SerSource.FinalAction action)
        {
            // All four final actions map by name. Both rule converters depend on this, so an
            // unlisted action fails the conversion of the rule.
            switch (action)
            {
                case SerSource.FinalAction.Block:
                    return SerDest.FinalAction.Block;
                case SerSource.FinalAction.Allow:
                    return SerDest.FinalAction.Allow;
                case SerSource.FinalAction.None:
                    return SerDest.FinalAction.None;
                case SerSource.FinalAction.Warn:
                    return SerDest.FinalAction.Warn;
                default:
                    throw new ArgumentOutOfRangeException("FinalAction is not supported: " + action);
            }
        }

        /// <summary>
        /// The case labels are not in natural order, but a switch matches by value, so their order
        /// has no effect on the result.
        /// </summary>
        internal static SerDest.HitsTimeInterval ToHitsTimeInterval(SerSource.HitsTimeInterval interval)
        {
            switch (interval)
            {
                case SerSource.HitsTimeInterval.Week:
                    return SerDest.HitsTimeInterval.Week;
                case SerSource.HitsTimeInterval.Minute:
                    return SerDest.HitsTimeInterval.Minute;
                case SerSource.HitsTimeInterval.Hour:
                    return SerDest.HitsTimeInterval.Hour;
                case SerSource.HitsTimeInterval.Day:
                    return SerDest.HitsTimeInterval.Day;
                case SerSource.HitsTimeInterval.Month:
                    return SerDest.HitsTimeInterval.Month;
                default:
                    throw new ArgumentOutOfRangeException("HitsTimeInterval is not supported: " + interval);
            }
        }
        /// <summary>
        /// Five behaviours map by name. Anything else throws while the rule info is converted.
        /// </summary>
        internal static SerDest.RuleBehavior ToRuleBehaviour(SerSource.RuleBehavior behaviour)
        {
            switch (behaviour)
            {
                case SerSource.RuleBehavior.Regular:
                    return SerDest.RuleBehavior.Regular;
                case SerSource.RuleBehavior.Default:
                    return SerDest.RuleBehavior.Default;
                case SerSource.RuleBehavior.AlwaysAllow:
                    return SerDest.RuleBehavior.AlwaysAllow;
                case SerSource.RuleBehavior.AlwaysBlock:
                    return SerDest.RuleBehavior.AlwaysBlock;
                case SerSource.RuleBehavior.TemporaryAllow:
                    return SerDest.RuleBehavior.TemporaryAllow;
                default:
                    throw new ArgumentOutOfRangeException("RuleBehaviour is not supported: " + behaviour);
            }
        }
        /// <summary>
        /// Used by file-type filters and bandwidth thresholds. All three directions map by name.
        /// </summary>
        internal static SerDest.InetDirection ToInetDirection(SerSource.InetDirection direction)
        {
            switch (direction)
            {
                case SerSource.InetDirection.Download:
                    return SerDest.InetDirection.Download;
                case SerSource.InetDirection.Upload:
                    return SerDest.InetDirection.Upload;
                case SerSource.InetDirection.All:
                    return SerDest.InetDirection.All;
                default:
                    throw new ArgumentOutOfRangeException("InetDirection is not supported: " + direction);
            }
        }
        /// <summary>
        /// Used for threshold intervals. The four listed periods are the only ones accepted.
        /// </summary>
        internal static SerDest.TimeIntervalType ToTimeIntervalType(SerSource.TimeIntervalType type)
        {
            switch (type)
            {
                case SerSource.TimeIntervalType.Hourly:
                    return SerDest.TimeIntervalType.Hourly;
                case SerSource.TimeIntervalType.Daily:
                    return SerDest.TimeIntervalType.Daily;
                case SerSource.TimeIntervalType.Weekly:
                    return SerDest.TimeIntervalType.Weekly;
                case SerSource.TimeIntervalType.Monthly:
                    return SerDest.TimeIntervalType.Monthly;
                default:
                    throw new ArgumentOutOfRangeException("TimeIntervalType is not supported: " + type);
            }
        }
        /// <summary>
        /// The unit is mapped by name, and the threshold value beside it is never rescaled, so 2 GB
        /// stays 2 GB.
        /// </summary>
        internal static SerDest.BandwithDataUnits ToBandwidthDataUnits(SerSource.BandwithDataUnits unit)
        {
            switch (unit)
            {
                case SerSource.BandwithDataUnits.KB:
                    return SerDest.BandwithDataUnits.KB;
                case SerSource.BandwithDataUnits.MB:
                    return SerDest.BandwithDataUnits.MB;
                case SerSource.BandwithDataUnits.GB:
                    return SerDest.BandwithDataUnits.GB;
                default:
                    throw new ArgumentOutOfRangeException("BandwidthDataUnits is not supported: " + unit);
            }
        }
        /// <summary>
        /// Hours and minutes map by name. The surf-time value beside them is not converted between
        /// units.
        /// </summary>
        internal static SerDest.SurfTimeUnits ToSurfTimeUnits(SerSource.SurfTimeUnits unit)
        {
            switch (unit)
            {
                case SerSource.SurfTimeUnits.Hours:
                    return SerDest.SurfTimeUnits.Hours;
                case SerSource.SurfTimeUnits.Minutes:
                    return SerDest.SurfTimeUnits.Minutes;
                default:
                    throw new ArgumentOutOfRangeException("SurfTimeUnits is not supported: " + unit);
            }
        }
        /// <summary>
        /// The two authentication kinds map by name. Anything else throws during proxy settings
        /// conversion.
        /// </summary>
        internal static SerDest.ProxyAuthenticationType ToProxyAuthenticationType(SerSource.ProxyAuthenticationType type)
        {
            switch (type)
            {
                case SerSource.ProxyAuthenticationType.Integrated:
                    return SerDest.ProxyAuthenticationType.Integrated;
                case SerSource.ProxyAuthenticationType.Basic:
                    return SerDest.ProxyAuthenticationType.Basic;
                default:
                    throw new ArgumentOutOfRangeException("ProxyAuthenticationType is not supported: " + type);
            }
        }
        /// <summary>
        /// The two publishing modes map by name. Anything else throws during proxy settings
        /// conversion.
        /// </summary>
        internal static SerDest.WPADListeningType ToWPADListeningType(SerSource.WPADListeningType type)
        {
            switch (type)
            {
                case SerSource.WPADListeningType.PublishIP:
                    return SerDest.WPADListeningType.PublishIP;
                case SerSource.WPADListeningType.PublishHostName:
                    return SerDest.WPADListeningType.PublishHostName;
                default:
                    throw new ArgumentOutOfRangeException("WPADListeningType is not supported: " + type);
            }
        }
        /// <summary>
        /// Three entity kinds map by name. This is used for the excluded users in search-term
        /// monitoring.
        /// </summary>
        internal static SerDest.UserEntityType ToUserEntityType(SerSource.UserEntityType type)
        {
            switch (type)
            {
                case SerSource.UserEntityType.IPAddress:
                    return SerDest.UserEntityType.IPAddress;
                case SerSource.UserEntityType.User:
                    return SerDest.UserEntityType.User;
                case SerSource.UserEntityType.Group:
                    return SerDest.UserEntityType.Group;
                default:
                    throw new ArgumentOutOfRangeException("UserEntityType is not supported: " + type);
            }
        }
        #endregion Enum type mapping helper methods
        #region Sub-object child collection helpers

        /// <summary>
        /// The two plain string collections go through the generic helper, with the destination and
        /// source collection types given explicitly. DetectedMimeTypes needs its own mapper because
        /// its items are objects, not strings.
        /// </summary>
        internal static SerDest.FileType ToFileType(SerSource.FileType source)
        {
            if (source == null)
            {
                return null;
            }

            var destObject = new SerDest.FileType
            {
                DeclaredMimeTypes = ToStringCollectionChild<SerDest.DeclaredMimeTypes, SerSource.DeclaredMimeTypes>(source.DeclaredMimeTypes),
                Description = source.Description,
                DetectedMimeTypes = ToDetectedMimeTypes(source.DetectedMimeTypes),
                Extensions = ToStringCollectionChild<SerDest.Extensions, SerSource.Extensions>(source.Extensions),
                ID = source.ID,
                MimeTypeReported = source.MimeTypeReported,
                Name = source.Name,
            };
            return destObject;
        }
        /// <summary>
        /// Builds a new destination item for each source item, in order. Each item must be
        /// non-null, because its IsFinal and Mime members are read directly, and a null item would
        /// throw NullReferenceException.
        /// </summary>
        internal static SerDest.DetectedMimeTypes ToDetectedMimeTypes(SerSource.DetectedMimeTypes source)
        {
            if (source == null)
            {
                return null;
            }

            // An empty source gives an empty collection rather than null. Only a null source gives
            // null.
            var destColection = new SerDest.DetectedMimeTypes();
            foreach (var sourceItem in source)
            {
                var destItem = new SerDest.DetectedMimeType
                {
                    IsFinal = sourceItem.IsFinal,
                    Mime = sourceItem.Mime,
                };
                destColection.Add(destItem);
            }

            return destColection;
        }
        /// <summary>
        /// Copies any string collection into a new collection of the destination type D. This
        /// requires D to have a parameterless constructor, and both types to derive from
        /// Collection&lt;string&gt;. Strings are added in source order. For example, a source
        /// holding three extensions gives a new D with the same three strings; an empty source
        /// gives an empty D, and a null source gives null.
        /// </summary>
        internal static D ToStringCollectionChild<D, S>(S source)
            where D : Collection<string>, new()
            where S : Collection<string>
        {
            if (source == null)
            {
                return null;
            }

            var destCollection = new D();
            foreach (var sourceItem in source)
            {
                destCollection.Add(sourceItem);
            }

            return destCollection;
        }
        #endregion // Sub-object child collection helpers
    }
}
