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

        public static SerDest.ReportData ConvertReportData(SerSource.ReportData source)
        {
            if (source == null)
            {
                return null;
            }

            var destObject = new SerDest.ReportData
            {
                ReportType = ToReportType(source.ReportType),
                reportId = source.reportId,
                reportTitle = source.reportTitle,
                IsCloned = source.IsCloned,
                IsFavorite = source.IsFavorite,
                IsFilterableByApplication = source.IsFilterableByApplication,
                IsFilterableByContentType = source.IsFilterableByContentType,
                ActionType = source.ActionType,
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

        public static SerDest.ReportEntry ToReportEntry(SerSource.ReportEntry source)
        {
            if (source == null)
            {
                return null;
            }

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

        public static SerDest.ReporterBasicDataFilter ToReportBasicDataFilter(SerSource.ReporterBasicDataFilter source)
        {
            if (source == null)
            {
                return null;
            }

            var destObject = new SerDest.ReporterBasicDataFilter
            {
                Action = source.Action,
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

        internal static SerDest.FileTypesList ToFileTypesList(SerSource.FileTypesList source)
        {
            if (source == null)
            {
                return null;
            }

            var destObject = new SerDest.FileTypesList
            {
                FileTypeList = (IEnumerable<SerDest.FileType>)source.FileTypeList.Select(fileType => ToFileType(fileType)).ToList(),
            };

            return destObject;
        }


        #region ReporterSearchDataFilter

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
                DaysOfWeek = source.DaysOfWeek,
                WeeksInterval = source.WeeksInterval,
            };


            return destObject;
        }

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
                MonthsOfYear = source.MonthsOfYear,
            };


            return destObject;
        }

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
                DayOfTheWeek = source.DayOfTheWeek,
            };


            return destObject;
        }

        public static SerDest.UpdateStatus ToUpdateStatus(SerSource.UpdateStatus source)
        {
            if (source == null)
            {
                return null;
            }

            var destObject = new SerDest.UpdateStatus
            {
                // The status options cannot be mapped one to one, so the status is always reset.
                StatusMessage = SerDest.StatusMessage.UpToDate,
            };

            return destObject;
        }
        #endregion
        #region SortInfo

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

        public static SerDest.ExecutableAction ToExecutableAction(SerSource.ExecutableAction source)
        {
            if (source == null)
            {
                return null;
            }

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

            if (source is SerSource.LicenseExceptionAction)
            {
                var destAction = new SerDest.LicenseExceptionAction
                {
                };

                return destAction;
            }

            return null;
        }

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
            return null;
        }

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
            return null;
        }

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
                case SerSource.DateRangeType.ThisYear:
                    return SerDest.DateRangeType.ThisYear;
                case SerSource.DateRangeType.LastSevenDays:
                    return SerDest.DateRangeType.LastSevenDays;
                default:
                    throw new ArgumentOutOfRangeException("DateRangeType is not supported: " + dateRangeType);
            }
        }

        // ReportTypes
        public static SerDest.ReportType ToReportType(SerSource.ReportType reportType)
        {
            switch (reportType)
            {
                case SerSource.ReportType.Searches:
                    return SerDest.ReportType.Searches;
                case SerSource.ReportType.Surfing:
                    return SerDest.ReportType.Surfing;
                case SerSource.ReportType.IPS:
                    return SerDest.ReportType.IPS;
                default:
                    throw new ArgumentOutOfRangeException("ReportType is not supported: " + reportType);
            }
        }

        // DataType
        public static SerDest.DataType ToDataType(SerSource.DataType dataType)
        {
            switch (dataType)
            {
                case SerSource.DataType.Toplist:
                    return SerDest.DataType.Toplist;
                case SerSource.DataType.Drilldown:
                    return SerDest.DataType.Drilldown;
                case SerSource.DataType.RecordSet:
                    return SerDest.DataType.RecordSet;
                default:
                    throw new ArgumentOutOfRangeException("DataType is not supported: " + dataType);
            }
        }

        // BandwidthConstraints
        public static SerDest.BandwidthConstraints ToBandwidthConstraints(SerSource.BandwidthConstraints constraint)
        {
            switch (constraint)
            {
                case SerSource.BandwidthConstraints.None:
                    return SerDest.BandwidthConstraints.None;
                case SerSource.BandwidthConstraints.Incoming:
                    return SerDest.BandwidthConstraints.Incoming;
                case SerSource.BandwidthConstraints.Outgoing:
                    return SerDest.BandwidthConstraints.Outgoing;
                default:
                    throw new ArgumentOutOfRangeException("BandwidthConstraints is not supported: " + constraint);
            }
        }

        // Metric
        public static SerDest.Metric ToMetric(SerSource.Metric metric)
        {
            switch (metric)
            {
                case SerSource.Metric.Activity:
                    return SerDest.Metric.Activity;
                case SerSource.Metric.Hits:
                    return SerDest.Metric.Hits;
                case SerSource.Metric.Visits:
                    return SerDest.Metric.Visits;
                case SerSource.Metric.Sessions:
                    return SerDest.Metric.Sessions;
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
            switch (securityType)
            {
                case SerSource.SecurityType.Security:
                    return SerDest.SecurityType.Security;
                case SerSource.SecurityType.NotSecurity:
                    return SerDest.SecurityType.NotSecurity;
                default:
                    throw new ArgumentOutOfRangeException("SecurityType is not supported: " + securityType);
            }
        }

        // PolicyType
        public static SerDest.PolicyType ToPolicyType(SerSource.PolicyType policyType)
        {
            switch (policyType)
            {
                case SerSource.PolicyType.Anonymous:
                    return SerDest.PolicyType.Anonymous;
                case SerSource.PolicyType.Authenticated:
                    return SerDest.PolicyType.Authenticated;
                case SerSource.PolicyType.Both:
                    return SerDest.PolicyType.Both;
                default:
                    throw new ArgumentOutOfRangeException("PolicyType is not supported: " + policyType);
            }
        }

        // ReportRenderFormat
        public static SerDest.ReportRenderFormat ToReportRenderFormat(SerSource.ReportRenderFormat format)
        {
            switch (format)
            {
                case SerSource.ReportRenderFormat.NoFormat:
                    return SerDest.ReportRenderFormat.NoFormat;
                case SerSource.ReportRenderFormat.PDF:
                    return SerDest.ReportRenderFormat.PDF;
                case SerSource.ReportRenderFormat.Excel:
                    return SerDest.ReportRenderFormat.Excel;
                case SerSource.ReportRenderFormat.HTML:
                    return SerDest.ReportRenderFormat.HTML;
                case SerSource.ReportRenderFormat.CSV:
                    return SerDest.ReportRenderFormat.CSV;
                default:
                    throw new ArgumentOutOfRangeException("ReportRenderFormat is not supported: " + format);
            }
        }

        // SortColumns
        public static SerDest.SortColumns ToSortColumns(SerSource.SortColumns column)
        {
            switch (column)
            {
                case SerSource.SortColumns.None:
                    return SerDest.SortColumns.None;
                case SerSource.SortColumns.Application_TYPE:
                    return SerDest.SortColumns.Application_TYPE;
                case SerSource.SortColumns.Application_NAME:
                    return SerDest.SortColumns.Application_NAME;
                case SerSource.SortColumns.Application_RISK_LEVEL:
                    return SerDest.SortColumns.Application_RISK_LEVEL;
                case SerSource.SortColumns.Application_DESCRIPTION:
                    return SerDest.SortColumns.Application_DESCRIPTION;
                case SerSource.SortColumns.Application_PRODUCTIVITY_INDEX:
                    return SerDest.SortColumns.Application_PRODUCTIVITY_INDEX;
                case SerSource.SortColumns.SecurityEngine_ThreatName:
                    return SerDest.SortColumns.SecurityEngine_ThreatName;
                case SerSource.SortColumns.BandwidthCharge_Description:
                    return SerDest.SortColumns.BandwidthCharge_Description;
                case SerSource.SortColumns.BandwidthTotalDownload:
                    return SerDest.SortColumns.BandwidthTotalDownload;
                case SerSource.SortColumns.BandwidthTotalUpload:
                    return SerDest.SortColumns.BandwidthTotalUpload;
                case SerSource.SortColumns.FileType_Name:
                    return SerDest.SortColumns.FileType_Name;
                case SerSource.SortColumns.FileType_MimeType:
                    return SerDest.SortColumns.FileType_MimeType;
                case SerSource.SortColumns.WebCategory_NAME:
                    return SerDest.SortColumns.WebCategory_NAME;
                case SerSource.SortColumns.WebCategory_DESCRIPTION:
                    return SerDest.SortColumns.WebCategory_DESCRIPTION;
                case SerSource.SortColumns.Process_USER:
                    return SerDest.SortColumns.Process_USER;
                case SerSource.SortColumns.Process_NAME:
                    return SerDest.SortColumns.Process_NAME;
                case SerSource.SortColumns.Process_CMD:
                    return SerDest.SortColumns.Process_CMD;
                case SerSource.SortColumns.Process_PID:
                    return SerDest.SortColumns.Process_PID;
                case SerSource.SortColumns.Size:
                    return SerDest.SortColumns.Size;
                case SerSource.SortColumns.SecurityEngine:
                    return SerDest.SortColumns.SecurityEngine;
                case SerSource.SortColumns.RecordsCount:
                    return SerDest.SortColumns.RecordsCount;
                case SerSource.SortColumns.Visits:
                    return SerDest.SortColumns.Visits;
                case SerSource.SortColumns.Sessions:
                    return SerDest.SortColumns.Sessions;
                case SerSource.SortColumns.Hits:
                    return SerDest.SortColumns.Hits;
                case SerSource.SortColumns.Group_NAME:
                    return SerDest.SortColumns.Group_NAME;
                case SerSource.SortColumns.Group_SID:
                    return SerDest.SortColumns.Group_SID;
                case SerSource.SortColumns.SurfTime:
                    return SerDest.SortColumns.SurfTime;
                case SerSource.SortColumns.Blocked:
                    return SerDest.SortColumns.Blocked;
                case SerSource.SortColumns.Allowed:
                    return SerDest.SortColumns.Allowed;
                case SerSource.SortColumns.Operation:
                    return SerDest.SortColumns.Operation;
                case SerSource.SortColumns.AuthenticationResult:
                    return SerDest.SortColumns.AuthenticationResult;
                case SerSource.SortColumns.Reason:
                    return SerDest.SortColumns.Reason;
                case SerSource.SortColumns.Search:
                    return SerDest.SortColumns.Search;
                case SerSource.SortColumns.Domain:
                    return SerDest.SortColumns.Domain;
                case SerSource.SortColumns.URL:
                    return SerDest.SortColumns.URL;
                case SerSource.SortColumns.Hostname:
                    return SerDest.SortColumns.Hostname;
                case SerSource.SortColumns.AuthenticationMethod:
                    return SerDest.SortColumns.AuthenticationMethod;
                case SerSource.SortColumns.MimeType:
                    return SerDest.SortColumns.MimeType;
                case SerSource.SortColumns.IsNotSecure:
                    return SerDest.SortColumns.IsNotSecure;
                case SerSource.SortColumns.Status:
                    return SerDest.SortColumns.Status;
                case SerSource.SortColumns.Cached:
                    return SerDest.SortColumns.Cached;
                default:
                    throw new ArgumentOutOfRangeException("SortColumns is not supported: " + column);
            }
        }

        // SortOrder
        internal static SerDest.SortOrder ToSortOrder(SerSource.SortOrder order)
        {
            switch (order)
            {
                case SerSource.SortOrder.Ascending:
                    return SerDest.SortOrder.Ascending;
                case SerSource.SortOrder.Descending:
                    return SerDest.SortOrder.Descending;
                case SerSource.SortOrder.None:
                    return SerDest.SortOrder.None;
                default:
                    throw new ArgumentOutOfRangeException("SortOrder is not supported: " + order);
            }
        }

        // ScheduledRunType
        internal static SerDest.ScheduledRunType ToScheduledRunType(SerSource.ScheduledRunType type)
        {
            switch (type)
            {
                case SerSource.ScheduledRunType.NoSchedule:
                    return SerDest.ScheduledRunType.NoSchedule;
                case SerSource.ScheduledRunType.Daily:
                    return SerDest.ScheduledRunType.Daily;
                case SerSource.ScheduledRunType.Weekly:
                    return SerDest.ScheduledRunType.Weekly;
                case SerSource.ScheduledRunType.Monthly:
                    return SerDest.ScheduledRunType.Monthly;
                case SerSource.ScheduledRunType.RepeatEvery:
                    return SerDest.ScheduledRunType.RepeatEvery;
                case SerSource.ScheduledRunType.RunOnce:
                    return SerDest.ScheduledRunType.RunOnce;
                default:
                    throw new ArgumentOutOfRangeException("ScheduledRunType is not supported: " + type);
            }
        }

        // EngineType
        internal static SerDest.EngineType ToEngineType(SerSource.EngineType type)
        {
            switch (type)
            {
                case SerSource.EngineType.DAL:
                    return SerDest.EngineType.DAL;
                case SerSource.EngineType.Applications:
                    return SerDest.EngineType.Applications;
                case SerSource.EngineType.BandwidthCharges:
                    return SerDest.EngineType.BandwidthCharges;
                case SerSource.EngineType.MimeTypes:
                    return SerDest.EngineType.MimeTypes;
                case SerSource.EngineType.SearchTerms:
                    return SerDest.EngineType.SearchTerms;
                case SerSource.EngineType.SecurityTraffic:
                    return SerDest.EngineType.SecurityTraffic;
                case SerSource.EngineType.SecurityStrategies:
                    return SerDest.EngineType.SecurityStrategies;
                default:
                    throw new ArgumentOutOfRangeException("EngineType is not supported: " + type);
            }
        }

        // DatabaseType
        internal static SerDest.DatabaseType ToDatabaseType(SerSource.DatabaseType type)
        {
            switch (type)
            {
                case SerSource.DatabaseType.Embedded:
                    return SerDest.DatabaseType.Embedded;
                case SerSource.DatabaseType.External:
                    return SerDest.DatabaseType.External;
                default:
                    throw new ArgumentOutOfRangeException("DatabseType is not supported: " + type);
            }
        }

        // AuthenticationType
        internal static SerDest.AuthentificationType ToAuthenticationType(SerSource.AuthentificationType type)
        {
            switch (type)
            {
                case SerSource.AuthentificationType.None:
                    return SerDest.AuthentificationType.None;
                case SerSource.AuthentificationType.UsernamePassword:
                    return SerDest.AuthentificationType.UsernamePassword;
                case SerSource.AuthentificationType.WindowsIntegrated:
                    return SerDest.AuthentificationType.WindowsIntegrated;
                default:
                    throw new ArgumentOutOfRangeException("AuthenticationType is not supported: " + type);
            }
        }

        // SmtpServerName
        internal static SerDest.SmtpServiceName ToSmtpServerName(SerSource.SmtpServiceName name)
        {
            switch (name)
            {
                case SerSource.SmtpServiceName.NotSecured:
                    return SerDest.SmtpServiceName.NotSecured;
                case SerSource.SmtpServiceName.TransportLayerSecurity:
                    return SerDest.SmtpServiceName.TransportLayerSecurity;
                case SerSource.SmtpServiceName.Gmail:
                    return SerDest.SmtpServiceName.Gmail;
                case SerSource.SmtpServiceName.Yahoo:
                    return SerDest.SmtpServiceName.Yahoo;
                default:
                    throw new ArgumentOutOfRangeException("SmtpServerName is not supported: " + name);
            }
        }

        // FinalAction
        internal static SerDest.FinalAction ToFinalAction(SerSource.FinalAction action)
        {
            switch (action)
            {
                case SerSource.FinalAction.Block:
                    return SerDest.FinalAction.Block;
                case SerSource.FinalAction.Allow:
                    return SerDest.FinalAction.Allow;
                case SerSource.FinalAction.ContinueScanning:
                    return SerDest.FinalAction.ContinueScanning;
                case SerSource.FinalAction.Require:
                    return SerDest.FinalAction.Require;
                default:
                    throw new ArgumentOutOfRangeException("FinalAction is not supported: " + action);
            }
        }

        internal static SerDest.HitsTimeInterval ToHitsTimeInterval(SerSource.HitsTimeInterval interval)
        {
            switch (interval)
            {
                case SerSource.HitsTimeInterval.Seconds:
                    return SerDest.HitsTimeInterval.Seconds;
                case SerSource.HitsTimeInterval.Minutes:
                    return SerDest.HitsTimeInterval.Minutes;
                case SerSource.HitsTimeInterval.Hours:
                    return SerDest.HitsTimeInterval.Hours;
                case SerSource.HitsTimeInterval.Days:
                    return SerDest.HitsTimeInterval.Days;
                case SerSource.HitsTimeInterval.Months:
                    return SerDest.HitsTimeInterval.Months;
                default:
                    throw new ArgumentOutOfRangeException("HitsTimeInterval is not supported: " + interval);
            }
        }
        internal static SerDest.RuleBehavior ToRuleBehaviour(SerSource.RuleBehavior behaviour)
        {
            switch (behaviour)
            {
                case SerSource.RuleBehavior.None:
                    return SerDest.RuleBehavior.None;
                case SerSource.RuleBehavior.Category:
                    return SerDest.RuleBehavior.Category;
                case SerSource.RuleBehavior.Search_Engine:
                    return SerDest.RuleBehavior.Search_Engine;
                case SerSource.RuleBehavior.Application:
                    return SerDest.RuleBehavior.Application;
                case SerSource.RuleBehavior.File_Type:
                    return SerDest.RuleBehavior.File_Type;
                default:
                    throw new ArgumentOutOfRangeException("RuleBehaviour is not supported: " + behaviour);
            }
        }
        internal static SerDest.InetDirection ToInetDirection(SerSource.InetDirection direction)
        {
            switch (direction)
            {
                case SerSource.InetDirection.Download:
                    return SerDest.InetDirection.Download;
                case SerSource.InetDirection.Upload:
                    return SerDest.InetDirection.Upload;
                case SerSource.InetDirection.Both:
                    return SerDest.InetDirection.Both;
                default:
                    throw new ArgumentOutOfRangeException("InetDirection is not supported: " + direction);
            }
        }
        internal static SerDest.TimeIntervalType ToTimeIntervalType(SerSource.TimeIntervalType type)
        {
            switch (type)
            {
                case SerSource.TimeIntervalType.Immediate:
                    return SerDest.TimeIntervalType.Immediate;
                case SerSource.TimeIntervalType.ThisDay:
                    return SerDest.TimeIntervalType.ThisDay;
                case SerSource.TimeIntervalType.ThisWeek:
                    return SerDest.TimeIntervalType.ThisWeek;
                case SerSource.TimeIntervalType.ThisMonth:
                    return SerDest.TimeIntervalType.ThisMonth;
                default:
                    throw new ArgumentOutOfRangeException("TimeIntervalType is not supported: " + type);
            }
        }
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
        internal static SerDest.SurfTimeUnits ToSurfTimeUnits(SerSource.SurfTimeUnits unit)
        {
            switch (unit)
            {
                case SerSource.SurfTimeUnits.Seconds:
                    return SerDest.SurfTimeUnits.Seconds;
                case SerSource.SurfTimeUnits.Minutes:
                    return SerDest.SurfTimeUnits.Minutes;
                default:
                    throw new ArgumentOutOfRangeException("SurfTimeUnits is not supported: " + unit);
            }
        }
        internal static SerDest.ProxyAuthenticationType ToProxyAuthenticationType(SerSource.ProxyAuthenticationType type)
        {
            switch (type)
            {
                case SerSource.ProxyAuthenticationType.Ntlm:
                    return SerDest.ProxyAuthenticationType.Ntlm;
                case SerSource.ProxyAuthenticationType.Basic:
                    return SerDest.ProxyAuthenticationType.Basic;
                default:
                    throw new ArgumentOutOfRangeException("ProxyAuthenticationType is not supported: " + type);
            }
        }
        internal static SerDest.WPADListeningType ToWPADListeningType(SerSource.WPADListeningType type)
        {
            switch (type)
            {
                case SerSource.WPADListeningType.Encrypted:
                    return SerDest.WPADListeningType.Encrypted;
                case SerSource.WPADListeningType.Unencrypted:
                    return SerDest.WPADListeningType.Unencrypted;
                default:
                    throw new ArgumentOutOfRangeException("WPADListeningType is not supported: " + type);
            }
        }
        internal static SerDest.UserEntityType ToUserEntityType(SerSource.UserEntityType type)
        {
            switch (type)
            {
                case SerSource.UserEntityType.IP:
                    return SerDest.UserEntityType.IP;
                case SerSource.UserEntityType.Mac:
                    return SerDest.UserEntityType.Mac;
                case SerSource.UserEntityType.Domain:
                    return SerDest.UserEntityType.Domain;
                default:
                    throw new ArgumentOutOfRangeException("UserEntityType is not supported: " + type);
            }
        }
        #endregion Enum type mapping helper methods
        #region Sub-object child collection helpers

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
        internal static SerDest.DetectedMimeTypes ToDetectedMimeTypes(SerSource.DetectedMimeTypes source)
        {
            if (source == null)
            {
                return null;
            }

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
