/*
 * Maps settings objects read from the 2013 SR1 settings container onto their 2015 counterparts,
 * mostly one static converter per type. Composite converters, such as those for authorization,
 * auto-update, report filters and schedules, build the new object field by field and call the
 * smaller enum and element converters for nested values, so one unmapped enum value anywhere below
 * aborts the whole conversion with an exception. Many reference-type converters return null for
 * null input, while the report, trigger and root-settings converters dereference their argument
 * directly. A few conversions reach beyond plain copying: account lookups create a NetworkData per
 * call, the notification password is decrypted and encrypted again, and the application mapping
 * reads a CSV file under a given install path. Most converted containers are stamped with the
 * Version2015 constant.
 */
using WebMon.Upgrade.SettingsContainerV2013SR1;

namespace WebMon.Upgrade.ConvertV2013SR1ToV2015
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.Contracts;
    using System.IO;
    using System.Linq;
    using System.Text;
    using WebMon.Upgrade.Common;
    using NetworkEntityData = WebMon.Common.Data.NetworkEntityData;
    using WebMon.Upgrade.SettingsContainerV2015;

    /// <summary>
    /// Methods to help convert data from v2013 to v2015.
    /// </summary>
    public static class DataConvertionHelper
    {
        /// <summary>
        /// The version of the converter. 
        /// </summary>
        public const int Version2015 = 1;

        /// <summary>
        /// Converts the authorization settings.
        /// </summary>
        /// <param name="input">
        /// The input settings.
        /// </param>
        /// <returns>
        /// The converted settings.
        /// </returns>
        [Pure]
        public static AuthorizationSettingsData ConvertAuthorizationSettings(SettingsContainerV2013SR1.AuthenticationSettings input)
        {
            // A null input yields null rather than an exception, so a missing authentication
            // section stays missing after conversion.
            if (input == null)
            {
                return null;
            }

            // The rule list is assumed to exist because the query below has no null guard of its
            // own, and LINQ's Select throws ArgumentNullException on a null source.
            Contract.Assume(input.AuthorizationRulesList != null, "The authorization settings should not have null rules.");
            // Enabled is carried over, the version is set to Version2015, and each old rule is
            // converted in list order by ConvertAuthorizationRuleSettings, so a null rule in the
            // source becomes a null entry at the same index.
            AuthorizationSettingsData result = new AuthorizationSettingsData()
            {
                Enabled = input.Enabled,
                Version = Version2015,
                AuthorizationRulesList = (from ar in input.AuthorizationRulesList
                                          select ConvertAuthorizationRuleSettings(ar)).ToList()
            };

            return result;
        }

        /// <summary>
        /// Converts an authorization rule.
        /// </summary>
        /// <param name="inputRule">
        /// The rule to convert.
        /// </param>
        /// <returns>
        /// The converted rule.
        /// </returns>
        [Pure]
        private static AuthorizationRuleSettings ConvertAuthorizationRuleSettings(SettingsContainerV2013SR1.AuthorizationRuleSettings inputRule)
        {
            // Null rules map to null, so the list built by ConvertAuthorizationSettings keeps the
            // same length and positions as the source list.
            if (inputRule == null)
            {
                return null;
            }

            // Id, name and enabled flag are copied; the access flags go through
            // ConvertAuthorizationAccess, and both account lists are rebuilt through
            // ConvertWindowsAccount only when present. A null ApplyTo or ViewDataFor stays null
            // instead of becoming an empty list, so an absent list can still be told apart from an
            // empty one.
            AuthorizationRuleSettings result = new AuthorizationRuleSettings()
            {
                Id = inputRule.Id, 
                Name = inputRule.Name, 
                Enabled = inputRule.Enabled, 
                AuthorizationAccess = ConvertAuthorizationAccess(inputRule.AuthorizationAccess), 
                ApplyTo = inputRule.ApplyTo != null ? inputRule.ApplyTo.Select(at => ConvertWindowsAccount(at)).ToList() : null, 
                ViewDataFor = inputRule.ViewDataFor != null ? inputRule.ViewDataFor.Select(vd => ConvertWindowsAccount(vd)).ToList() : null
            };

            return result;
        }

        /// <summary>
        /// Converts the AuthorizationAccess object.
        /// </summary>
        /// <param name="input">
        /// The AuthorizationAccess object.
        /// </param>
        /// <returns>
        /// The converted AuthorizationAccess object.
        /// </returns>
        [Pure]
        public static AuthorizationAccess ConvertAuthorizationAccess(SettingsContainerV2013SR1.AuthorizationAccess input)
        {
            // A rule with no access object keeps a null access object after conversion.
            if (input == null)
            {
                return null;
            }

            // The six permission flags are copied one to one; any other member of the new type
            // keeps whatever its parameterless constructor gives it.
            AuthorizationAccess result = new AuthorizationAccess()
            {
                EditReports = input.EditReports, 
                ViewDashboards = input.ViewDashboards, 
                ViewQuotas = input.ViewQuotas, 
                ViewRealTimeTraffic = input.ViewRealTimeTraffic, 
                ViewReports = input.ViewReports, 
                ViewSettings = input.ViewSettings,
            };

            return result;
        }

        /// <summary>
        /// Converts a WindowsAccount.
        /// </summary>
        /// <param name="input">
        /// The input windows account.
        /// </param>
        /// <returns>
        /// The converted windows account.
        /// </returns>
        [Pure]
        public static WindowsAccount ConvertWindowsAccount(SettingsContainerV2013SR1.WindowsAccount input)
        {
            // A null account inside ApplyTo or ViewDataFor becomes a null entry rather than being
            // dropped, so both lists keep their length.
            if (input == null)
            {
                return null;
            }

            // SID, name and group flag are copied unchanged, so an account keeps the same SID; no
            // directory lookup is made here, unlike ConvertUser and ConvertGroup.
            WindowsAccount result = new WindowsAccount()
            {
                Sid = input.Sid, 
                Name = input.Name, 
                IsGroup = input.IsGroup
            };

            return result;
        }

        /// <summary>
        /// Converts the automatic update settings. 
        /// </summary>
        /// <param name="input">
        /// The input settings.
        /// </param>
        /// <returns>
        /// The converted settings
        /// </returns>
        [Pure]
        public static AutoUpdateSettings ConvertAutoupdateSettings(List<KeyValuePair<SettingsContainerV2013SR1.EngineType, EngineAutoUpdateSettings>> input)
        {
            // A null list yields null; an empty list yields settings with an empty Engines list
            // and the three notification flags still switched on.
            if (input == null)
            {
                return null;
            }

            // The three notify flags are not read from the input and are always set to true here,
            // while Engines is built from the old pairs in list order. A pair whose engine type
            // ConvertEngineType does not map throws ArgumentException and aborts the whole
            // conversion, and a pair with null engine data adds a null entry.
            AutoUpdateSettings outputSettings = new AutoUpdateSettings()
            {
                // new settings
                NotifySuccessfulAppliedPatches = true, NotifySuccessfulUpdatesForSecEngines = true, NotifySuccessfulUpdatesForWebgrade = true, Version = Version2015,
                
                // old settings
                Engines = input.Select(pair => ConvertAutoupdateEngineData(pair.Key, pair.Value)).ToList()
            };

            return outputSettings;
        }

        /// <summary>
        /// Converts the auto update engine data.
        /// </summary>
        /// <param name="inputEngineType">
        /// The engine type.
        /// </param>
        /// <param name="inputEngineData">
        /// The engine data.
        /// </param>
        /// <returns>
        /// The converted engine data.
        /// </returns>
        [Pure]
        public static AutoUpdateEngineData ConvertAutoupdateEngineData(SettingsContainerV2013SR1.EngineType inputEngineType, EngineAutoUpdateSettings inputEngineData)
        {
            // Missing engine data yields null, which ends up as a null entry in
            // AutoUpdateSettings.Engines.
            if (inputEngineData == null)
            {
                return null;
            }
            
            if (inputEngineType == SettingsContainerV2013SR1.EngineType.BrightCloud)
            {
                // The entry takes its mapped type from ConvertEngineType, its schedule from
                // ConvertEngineSettings and starts with a DownloadInProgress status.
                return new AutoUpdateEngineData()
                    {
                        EngineType = ConvertEngineType(inputEngineType), 
                        EngineSettings = ConvertEngineSettings(inputEngineData), 
                        UpdateStatus = new UpdateStatus()
                        {
                            StatusMessage = StatusMessage.DownloadInProgress, 
                        }
                    };
            }

            // Every other engine type gets the mapped type, the converted schedule and a
            // DownloadInProgress status as well.
            return new AutoUpdateEngineData()
            {
                EngineType = ConvertEngineType(inputEngineType), 
                EngineSettings = ConvertEngineSettings(inputEngineData), 
                UpdateStatus = new UpdateStatus()
                {
                    StatusMessage = StatusMessage.DownloadInProgress, 
                }
            };
        }

        /// <summary>
        /// Converts an engine type.
        /// </summary>
        /// <param name="input">
        /// The input type.
        /// </param>
        /// <returns>
        /// The converted type.
        /// </returns>
        [Pure]
        public static EngineType ConvertEngineType(SettingsContainerV2013SR1.EngineType input)
        {
            // Each old engine type maps to a new member of the same name, except the first case,
            // which maps to Categorization.
            switch (input)
            {
                #region Context

            // This is the only case whose target member has a different name from its source.
            case SettingsContainerV2013SR1.EngineType.BrightCloud:
                    return EngineType.Categorization;

            case SettingsContainerV2013SR1.EngineType.PatchFiles:
                    return EngineType.PatchFiles;

            case SettingsContainerV2013SR1.EngineType.BitDefender:
                    return EngineType.BitDefender;

            case SettingsContainerV2013SR1.EngineType.AntiPhishing:
                    return EngineType.AntiPhishing;

            case SettingsContainerV2013SR1.EngineType.Kaspersky:
                    return EngineType.Kaspersky;

            case SettingsContainerV2013SR1.EngineType.Vipre:
                    return EngineType.Vipre;

            case SettingsContainerV2013SR1.EngineType.ThreatTrack:
                    return EngineType.ThreatTrack;

                #endregion
            }

            // Values without a case reach this throw. It is an ArgumentException rather than the
            // ArgumentOutOfRangeException used by the other enum converters here, so a catch block
            // for ArgumentOutOfRangeException alone does not catch it, while one for
            // ArgumentException catches both.
            throw new ArgumentException("Engine type not supported in v2015");
        }

        /// <summary>
        /// Converts engine settings.
        /// </summary>
        /// <param name="input">
        /// The input settings.
        /// </param>
        /// <returns>
        /// The converted settings.
        /// </returns>
        [Pure]
        public static EngineSettings ConvertEngineSettings(EngineAutoUpdateSettings input)
        {
            // Null yields null; ConvertAutoupdateEngineData never passes null here because it
            // returns earlier for null data.
            if (input == null)
            {
                return null;
            }

            // Only Enabled and the interval are read from the input; RunAt, the day of the week
            // and the week interval are fixed at DateTime.MinValue, Saturday and 1. The interval
            // is multiplied by 60, so a stored 24 becomes 1440 and a stored 0 stays 0.
            return new EngineSettings()
            {
                Enabled = input.Enabled, 
                CheckInterval = input.CheckInterval * 60, // converted to minutes
                RunAt = DateTime.MinValue, 
                DayOfTheWeek = DaysOfTheWeek.Saturday, 
                WeeksInterval = 1
            };
        }

        /// <summary>
        /// Converts the database settings.
        /// </summary>
        /// <param name="input">
        /// The input database settings.
        /// </param>
        /// <returns>
        /// The converted database settings.
        /// </returns>
        [Pure]
        public static DatabaseSettings ConvertDatabaseSettings(SettingsContainerV2013SR1.DatabaseSettings input)
        {
            // Null yields null, leaving the database section unset.
            if (input == null)
            {
                return null;
            }

            // Name, path, address, user name and password are copied unchanged, so the password
            // keeps whatever form the old container stored it in; only the notification converter
            // re-encrypts a password. The two enum fields throw ArgumentOutOfRangeException for
            // values they do not map, which aborts this conversion.
            var result = new DatabaseSettings()
            {
                DatabaseName = input.DatabaseName, 
                DatabaseType = DataConvertionHelper.ConvertDatabaseType(input.DatabaseType), 
                AuthentificationType = DataConvertionHelper.ConvertAuthenticationType(input.AuthentificationType), 
                EmbededDatabasePath = input.EmbededDatabasePath, 
                SQLServerAddress = input.SQLServerAddress, 
                UserName = input.UserName, 
                Password = input.Password, 
                Version = Version2015
            };

            return result;
        }

        /// <summary>
        /// Converts the database type.
        /// </summary>
        /// <param name="input">
        /// The input database type.
        /// </param>
        /// <returns>
        /// The converted database type.
        /// </returns>
        [Pure]
        public static DatabaseType ConvertDatabaseType(SettingsContainerV2013SR1.DatabaseType input)
        {
            // Only the two database types in the cases are mapped; any other value, including a
            // number cast to the enum without a named member, throws.
            switch (input)
            {
                case SettingsContainerV2013SR1.DatabaseType.Firebird:
                    {
                        return DatabaseType.Firebird;
                    }

                case SettingsContainerV2013SR1.DatabaseType.MsSql:
                    {
                        return DatabaseType.MsSql;
                    }

                default:
                    throw new ArgumentOutOfRangeException("DatabaseType not supported");
            }
        }

        /// <summary>
        /// Converts the authentication type. 
        /// </summary>
        /// <param name="input">
        /// The input authentication type.
        /// </param>
        /// <returns>
        /// The converted authentication type.
        /// </returns>
        [Pure]
        public static AuthentificationType ConvertAuthenticationType(SettingsContainerV2013SR1.AuthentificationType input)
        {
            // The three authentication modes map to members of the same name; anything else throws
            // ArgumentOutOfRangeException, which aborts ConvertDatabaseSettings.
            switch (input)
            {
                case SettingsContainerV2013SR1.AuthentificationType.WindowsAuthentification:
                    {
                        return AuthentificationType.WindowsAuthentification;
                    }

                case SettingsContainerV2013SR1.AuthentificationType.FirebirdAuthentification:
                    {
                        return AuthentificationType.FirebirdAuthentification;
                    }

                case SettingsContainerV2013SR1.AuthentificationType.SQLServerAuthentification:
                    {
                        return AuthentificationType.SQLServerAuthentification;
                    }

                default:
                    throw new ArgumentOutOfRangeException("AuthenticationType not supported");
            }
        }

        /// <summary>
        /// Converts the WPAD listening type. 
        /// </summary>
        /// <param name="input">
        /// The input type.
        /// </param>
        /// <returns>
        /// The converted type.
        /// </returns>
        public static WPADListeningType ConvertWPADListeningType(SettingsContainerV2013SR1.WPADListeningType input)
        {
            // The two publishing modes map to members of the same name; any other value throws
            // ArgumentOutOfRangeException.
            switch (input)
            {
                case SettingsContainerV2013SR1.WPADListeningType.PublishIP:
                    {
                        return WPADListeningType.PublishIP;
                    }

                case SettingsContainerV2013SR1.WPADListeningType.PublishHostName:
                    {
                        return WPADListeningType.PublishHostName;
                    }

                default:
                    throw new ArgumentOutOfRangeException("WPADListeningType not supported");
            }
        }

        /// <summary>
        /// Converts the proxy authentication type.
        /// </summary>
        /// <param name="input">
        /// The input ptype.
        /// </param>
        /// <returns>
        /// The converted type.
        /// </returns>
        public static ProxyAuthenticationType ConvertProxyAuthenticationType(SettingsContainerV2013SR1.ProxyAuthenticationType input)
        {
            // Basic and Integrated map to members of the same name; any other value throws
            // ArgumentOutOfRangeException.
            switch (input)
            {
                case SettingsContainerV2013SR1.ProxyAuthenticationType.Basic:
                    {
                        return ProxyAuthenticationType.Basic;
                    }

                case SettingsContainerV2013SR1.ProxyAuthenticationType.Integrated:
                    {
                        return ProxyAuthenticationType.Integrated;
                    }

                default:
                    throw new ArgumentOutOfRangeException("ProxyAuthenticationType not supported");
            }
        }

        /// <summary>
        /// Converts the notifications settings. 
        /// </summary>
        /// <param name="input">
        /// The input settings.
        /// </param>
        /// <returns>
        /// The converted settings.
        /// </returns>
        [Pure]
        public static NotificationsSettingsData ConvertNotificationsSettings(SettingsContainerV2013SR1.NotificationsSettingsData input)
        {
            // A null input skips the whole block and reaches the final return of null.
            if (input != null)
            {
                // The old password is decrypted with BasicEncryptionHelper and encrypted again
                // with EncryptionModule.Encrypter, so the stored value changes form during the
                // upgrade; if either call throws, no settings object is returned.
                string decryptedPassword = BasicEncryptionHelper.Decrypt(input.Password);
                // The old Name becomes ServerName, the recipients are copied into a new list so
                // adding or removing an address in one container does not show in the other, and
                // the service is marked Custom. A null recipient list makes the List constructor
                // throw ArgumentNullException.
                var outputSettings = new WebMon.Upgrade.SettingsContainerV2015.NotificationsSettingsData()
                {
                    Version = Version2015,
                    ServerName = input.Name,
                    Username = input.Username,
                    Password = EncryptionModule.Encrypter.Encrypt(decryptedPassword),
                    Port = input.Port,
                    EnableSsl = input.EnableSsl,
                    RequiresAuthentication = input.RequiresAuthentication,
                    FromEmailAddress = input.FromEmailAddress,
                    RecipientsEmails = new List<string>(input.RecipientsEmails),

                    SmtpServiceName = SmtpServiceName.Custom
                };

                return outputSettings;
            }

            return null;
        }

        /// <summary>
        /// Gathers loose values from the old root settings into one Miscellaneous object, storing
        /// most of them as strings produced by ToString. The source is dereferenced directly, so it
        /// must not be null. GeneralDownloadCacheHours is filled from the file-scanning cache
        /// setting, and the language enum becomes a lower-case name through LanguagesToString.
        /// </summary>
        [Pure]
        public static Miscellaneous ConvertMiscellaneousSettings(SettingsContainerV2013SR1.SettingsData source)
        {
            var result = new Miscellaneous()
            {
                DalUpdateStatus = source.DalUpdateStatus.ToString(), 
                GeneralDownloadCacheHours = source.FileScanningCacheSettings.ToString(), 
                IISExpressProcessInformation = source.IISExpressProcessInfo, 
                RemoteFilteringFileVersion = source.RemoteFilteringFileVersion.ToString(), 
                UserWindowLanguage = LanguagesToString(source.SupportedLanguagesSettings),
                Version = Version2015,
            };

            return result;
        }

        /// <summary>
        /// Builds the security engine switches from the old root settings, which must not be null.
        /// Three antivirus flags are looked up by engine key in AntivirusEngineStateSettings, the
        /// engine block options are copied flag by flag from the scanning engine options object,
        /// and the web grade switches come from the categorization and online lookup flags.
        /// </summary>
        [Pure]
        public static SecurityEnginesSettings ConvertSecurityEnginesSettings(SettingsContainerV2013SR1.SettingsData source)
        {
            SecurityEnginesSettings settings = new SecurityEnginesSettings()
            {
                IsAntiPhishingEnabled = source.IsAntiphishingEnabled,
                IsThreatTrackEnabled = source.IsThreatTrackEnabled,
                IsBitDefenderEnabled = source.AntivirusEngineStateSettings[SettingsContainerV2013SR1.AntivirusEngine.BitDefender],
                IsVipreEnabled = source.AntivirusEngineStateSettings[SettingsContainerV2013SR1.AntivirusEngine.Vipre],
                KasperskySettings = new KasperskySettings()
                {
                    IsKasperskyEnabled = source.AntivirusEngineStateSettings[SettingsContainerV2013SR1.AntivirusEngine.Kaspersky], 
                    BlockCorrupted = source.KasperskyScanningEngineOptions.IsScanCorruptedFilesEnabled, 
                    BlockSuspicious = source.KasperskyScanningEngineOptions.IsScanSuspiciousFilesEnabled, 
                    BlockPasswordProtected = source.KasperskyScanningEngineOptions.IsScanHiddenFilesEnabled
                },
                WebGradeSettings = new WebGradeSettings()
                {
                    IsOnlineLookupEnabled = source.IsWebGradeOnlineLookupEnabled,
                    IsWebGradeEnabled = source.IsWebCategorizationEnabled
                },
                Version = Version2015
            };

            return settings;
        }

        /// <summary>
        /// Maps the language enum to the lower-case name stored in the new settings, for example
        /// SimplifiedChinese to "simplified chinese". Any value without a case falls back to
        /// "english" instead of throwing, unlike the other enum converters in this class.
        /// </summary>
        private static string LanguagesToString(SupportedLanguages language)
        {
            switch (language)
            {
                #region language map

                case SupportedLanguages.English:
                    return "english";

                case SupportedLanguages.SimplifiedChinese:
                    return "simplified chinese";

                case SupportedLanguages.TraditionalChinese:
                    return "traditional chinese";

                case SupportedLanguages.French:
                    return "french";

                case SupportedLanguages.German:
                    return "german";

                case SupportedLanguages.Italian:
                    return "italian";

                case SupportedLanguages.Russian:
                    return "russian";

                case SupportedLanguages.Spanish:
                    return "spanish";

                case SupportedLanguages.Arabic:
                    return "arabic";

                case SupportedLanguages.Dutch:
                    return "dutch";

                case SupportedLanguages.Portugese:
                    return "portugese";

                case SupportedLanguages.Polish:
                    return "polish";

                case SupportedLanguages.Turkish:
                    return "turkish";

                case SupportedLanguages.Czech:
                    return "czech";

                default:
                    return "english";

                #endregion
            }
        }

        /// <summary>
        /// Builds the search-terms container from the old root settings, which must not be null.
        /// When the old monitoring section is missing, the result is a bare object: no
        /// encrypted-search, safe-search or monitoring settings, and Version left at its default
        /// rather than Version2015.
        /// </summary>
        [Pure]
        public static SearchTermsSettingsData ConvertSearchTermsSettings(SettingsContainerV2013SR1.SettingsData data)
        {
            var result = new SearchTermsSettingsData();


            if (data.SearchTermsMonitoringSettings != null)
            {
                // they don"t want to configure encryption
                result.GoogleSearchSettings = new GoogleEncryptedSearchSettings() { DisableEncryptedGoogleSearch = false };

                // The safe-search flag is read from the root settings, not from the monitoring
                // section, yet it is carried over only when that section exists.
                result.SafeSearchSettings = new SafeSearchSettingsData()
                    {
                        IsSafeSearchEnabled = data.IsSafeSearchEnabled
                    };

                // Excluded users go through ConvertExcludedUsers, which throws
                // ArgumentNullException from Select if the old list is null.
                result.SearchTermsMonitoringSettings = new SearchTermsMonitoringSettings()
                    {
                        Enabled = data.SearchTermsMonitoringSettings.Enabled,
                        ExcludedUsers = ConvertExcludedUsers(data.SearchTermsMonitoringSettings.ExcludedUsers)
                    };

                // Version is stamped only on this path.
                result.Version = Version2015;
            }

            return result;
        }

        /// <summary>
        /// Each old entity keeps its Value and gets its type mapped by ConvertEntityType, in the
        /// same order; an unknown type throws and aborts the whole search-terms conversion. No
        /// directory lookup is made, unlike ConvertUsers, so every entry is kept as stored.
        /// </summary>
        private static List<UserEntity> ConvertExcludedUsers(List<SettingsContainerV2013SR1.UserEntity> list)
        {
            return list.Select(
                user => new UserEntity()
                    {
                        EntityType = ConvertEntityType(user.EntityType), 
                        Value = user.Value
                    }).ToList();
        }

        /// <summary>
        /// User, Group and IPAddress map to members of the same name; any other value throws with
        /// that value in the message.
        /// </summary>
        private static SettingsContainerV2015.UserEntityType ConvertEntityType(SettingsContainerV2013SR1.UserEntityType userEntityType)
        {
            switch (userEntityType)
            {
                case SettingsContainerV2013SR1.UserEntityType.User:
                    return UserEntityType.User;
                case SettingsContainerV2013SR1.UserEntityType.Group:
                    return UserEntityType.Group;
                case SettingsContainerV2013SR1.UserEntityType.IPAddress:
                    return UserEntityType.IPAddress;
                default:
                    throw new ArgumentOutOfRangeException("This user entity type is not supported: " + userEntityType);
            }
        }

        /// <summary>
        /// Converts the first format of schedule into the second format.
        /// </summary>
        /// <param name="input">
        /// The input string.
        /// </param>
        /// <returns>
        /// The converted input.
        /// </returns>
        [Pure]
        public static List<SchedulerFilter> ConvertSchedule(string input)
        {
            // A null, empty or wrongly sized string yields an empty list rather than an error, so
            // a damaged schedule converts to no filters at all. Only a string of exactly 168
            // characters reaches SchedulerConverter; a 167-character string, for example, returns
            // an empty list.
            if (string.IsNullOrEmpty(input) || input.Length != 168)
            {
                return new List<SchedulerFilter>();
            }

            // The whole conversion of an accepted string is done by SchedulerConverter, built for
            // this one input and discarded once Convert returns.
            SchedulerConverter converter = new SchedulerConverter(input);
            List<SchedulerFilter> result = converter.Convert();
            return result;
        }

        /// <summary>
        /// Converts a category type.
        /// </summary>
        /// <param name="input">
        /// The input type.
        /// </param>
        /// <returns>
        /// The converted object.
        /// </returns>
        [Pure]
        public static CategoryType ConvertCategoryType(SettingsContainerV2013SR1.CategoryType input)
        {
            // Null yields null, which ConvertCategory passes on when a category has no type.
            if (input == null)
            {
                return null;
            }

            // ID and Name are copied while Categories is set to null rather than converted, so a
            // type produced here never lists its categories and no call leads back into
            // ConvertCategory.
            CategoryType result = new CategoryType()
            {
                ID = input.ID, 
                Name = input.Name, 
                Categories = null
            };

            return result;
        }

        /// <summary>
        /// Converts a category.
        /// </summary>
        /// <param name="input">
        /// The input category to convert.
        /// </param>
        /// <returns>
        /// The converted category.
        /// </returns>
        [Pure]
        public static SettingsContainerV2015.Category ConvertCategory(SettingsContainerV2013SR1.Category input)
        {
            // Null yields null.
            if (input == null)
            {
                return null;
            }

            // ID, BcValue and Name are copied, and the type is converted through
            // ConvertCategoryType without its category list.
            return new SettingsContainerV2015.Category()
            {
                ID = input.ID,
                BcValue = input.BcValue,
                Name = input.Name,
                Type = ConvertCategoryType(input.Type)
            };
        }

        /// <summary>
        /// Converts a reputation index filter
        /// </summary>
        /// <param name="input">
        /// The input index to convert.
        /// </param>
        /// <returns>
        /// The converted index.
        /// </returns>
        [Pure]
        public static SettingsContainerV2015.ReputationIndexFilter ConvertReputation(WebGradeReputationData input)
        {
            // A missing reputation setting and a setting with blocking switched off both yield
            // null, so no filter object is produced for either.
            if (input == null || !input.EnableBlocking)
            {
                return null;
            }

            // The filter spans indexes from 0 up to the old threshold: a ThresholdIndex of 40
            // gives Start 0 and End 40.
            return new SettingsContainerV2015.ReputationIndexFilter()
            {
                Start = 0, 
                End = (uint)input.ThresholdIndex 
            };
        }

        /// <summary>
        /// Wraps each site string in a filter carrying the given exclusion flag, keeping the input
        /// order. As an iterator it runs lazily: nothing is read until the result is enumerated, a
        /// null input throws only at that point, and each enumeration creates new filter objects.
        /// </summary>
        [Pure]
        public static IEnumerable<UrlDestinationFilter> ConvertWebsitesFilter(IEnumerable<string> input, bool isExcluded)
        {
            foreach (var item in input)
            {
                yield return new UrlDestinationFilter()
                    {
                        Name = item, 
                        IsExcluded = isExcluded
                    };
            }
        } 

        /// <summary>
        /// Turns old user entities into source filters: users and groups through directory lookups
        /// in ConvertUser and ConvertGroup, addresses through ConvertIpAddress, and any other
        /// entity type adds nothing. The result holds one entry per user, group or address in input
        /// order, and the entry is null where a lookup returned null.
        /// </summary>
        [Pure]
        public static List<SourceFilter> ConvertUsers(IEnumerable<SettingsContainerV2013SR1.UserEntity> input)
        {
            var result = new List<SourceFilter>();
            // A null input throws NullReferenceException when the foreach starts.
            foreach (var item in input)
            {
                if (item.EntityType == SettingsContainerV2013SR1.UserEntityType.User)
                {
                    result.Add(ConvertUser(item.Value));
                }
                else if (item.EntityType == SettingsContainerV2013SR1.UserEntityType.Group)
                {
                    result.Add(ConvertGroup(item.Value));
                }
                else if (item.EntityType == SettingsContainerV2013SR1.UserEntityType.IPAddress)
                {
                    result.Add(ConvertIpAddress(item.Value));
                }
            }

            return result;
        }

        /// <summary>
        /// Same shape as ConvertUsers for remote filtering: only users and groups are kept, while
        /// IP address entries and any other type are dropped, and names the lookups reject still
        /// add null entries. UserFilter and GroupFilter must be assignable to WindowsIdentityFilter
        /// for these Add calls to compile.
        /// </summary>
        public static List<WindowsIdentityFilter> ConvertRemoteUsers(IEnumerable<SettingsContainerV2013SR1.UserEntity> input)
        {
            var result = new List<WindowsIdentityFilter>();
            foreach (var item in input)
            {
                if (item.EntityType == SettingsContainerV2013SR1.UserEntityType.User)
                {
                    result.Add(ConvertUser(item.Value));
                }
                else if (item.EntityType == SettingsContainerV2013SR1.UserEntityType.Group)
                {
                    result.Add(ConvertGroup(item.Value));
                }
                else
                {
                    // skip
                    // we don"t accept ips for remote filtering
                }
            }

            return result;
        }

        /// <summary>
        /// Resolves the name through a new NetworkData instance on every call, so converting many
        /// users means as many lookups; a name for which ValidateUser returns null yields null.
        /// </summary>
        [Pure]
        public static SettingsContainerV2015.UserFilter ConvertUser(string username)
        {
            // Only the Sid of the returned data is used; Name keeps the string exactly as given,
            // and the filter is always an included one.
            NetworkEntityData userData = new NetworkData().ValidateUser(username);
            if (userData != null)
            {
                return new SettingsContainerV2015.UserFilter() { Name = username, IsExcluded = false, Sid = userData.Sid };
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Resolves the group through a new NetworkData instance on every call; a name for which
        /// ValidateGroup returns null yields null.
        /// </summary>
        [Pure]
        public static SettingsContainerV2015.GroupFilter ConvertGroup(string group)
        {
            // Only the Sid of the returned data is used; Name keeps the string as given, and the
            // filter is always an included one.
            NetworkEntityData groupData = new NetworkData().ValidateGroup(group);
            if (groupData != null)
            {
                return new SettingsContainerV2015.GroupFilter() { Name = group, IsExcluded = false, Sid = groupData.Sid };
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// The address or range text is copied without parsing, so its form stays exactly as stored
        /// in the old settings.
        /// </summary>
        [Pure]
        public static IPAddressFilter ConvertIpAddress(string ip)
        {
            return new IPAddressFilter()
            {
                AddressOrRange = ip
            };
        }

        /// <summary>
        /// Turns the old policy violation notification into an alert action; the input must not be
        /// null. When neither users nor administrators are notified, null means no action.
        /// Otherwise the administrator message and a copy of the administrator emails are set only
        /// when administrators are notified, and the user message only when users are; the rest
        /// stay null.
        /// </summary>
        [Pure]
        public static ExecutableAction ConvertPolicyViolationNotification(PolicyViolationNotificationData input)
        {
            // if nobody is to be notified any more 
            if (!input.NotifyUsers && !input.NotifyAdministrators)
            {
                return null;
            }

            // Every alert uses a threshold of one hit per minute and also goes to the notification
            // center; these values are fixed and not read from the input. ToList throws
            // ArgumentNullException if administrators are notified but the email collection is
            // null.
            AlertAction result = new AlertAction()
            {
                AdministratorMessage = input.NotifyAdministrators ? input.AdminMessage : null, 
                AdministratorsEmails = input.NotifyAdministrators ? input.AdminNotificationEmails.ToList() : null, 
                BreacherMessage = input.NotifyUsers ? input.UserMessage : null, 
                HitsThreshold = 1, 
                SendNotificationCenterAlert = true, 
                TimeInterval = HitsTimeInterval.Minute, 
            };

            return result;
        }

        /// <summary>
        /// Day, Week and Month map to Daily, Weekly and Monthly; any other period throws with its
        /// value in the message.
        /// </summary>
        public static TimeIntervalType ToTimeIntervalType(BrowsingPolicyTimePeriod period)
        {
            switch (period)
            {
                case BrowsingPolicyTimePeriod.Day:
                    return TimeIntervalType.Daily;

                case BrowsingPolicyTimePeriod.Week:
                    return TimeIntervalType.Weekly;

                case BrowsingPolicyTimePeriod.Month:
                    return TimeIntervalType.Monthly;

                default:
                    throw new ArgumentOutOfRangeException("This period is not supported: " + period);
            }
        }

        /// <summary>
        /// Hours and Minutes map to members of the same name; any other unit throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static SurfTimeUnits ToSurfTimeUnits(BrowsingPolicyTimeUnits units)
        {
            switch (units)
            {
                case BrowsingPolicyTimeUnits.Hours:
                    return SurfTimeUnits.Hours;
                case BrowsingPolicyTimeUnits.Minutes:
                    return SurfTimeUnits.Minutes;
                default:
                    throw new ArgumentOutOfRangeException("This unit type is not supported: " + units);
            }
        }

        /// <summary>
        /// MB and KB map to members of the same name with no scaling of any amount; any other unit
        /// throws.
        /// </summary>
        public static BandwithDataUnits ToBandwidthDataUnits(
            BrowsingPolicyDataUnits browsingPolicyDataUnits)
        {
            switch (browsingPolicyDataUnits)
            {
                case BrowsingPolicyDataUnits.MB:
                    return BandwithDataUnits.MB;
                case BrowsingPolicyDataUnits.KB:
                    return BandwithDataUnits.KB;
                default:
                    throw new ArgumentOutOfRangeException("This unit type is not supported: " + browsingPolicyDataUnits);
            }
        }

        /// <summary>
        /// Converts the specified certain applications to list of applications.
        /// </summary>
        /// <param name="appId">
        /// The application identifier.
        /// </param>
        /// <param name="webmonPath">
        /// The webmon path.
        /// </param>
        /// <returns>
        /// The collection of converted applications.
        /// </returns>
        [Pure]
        public static List<ApplicationFilter> ConvertToApps(int appId, string webmonPath)
        {
            // DeserializeFile is called on Data\applicationlist.csv under webmonPath each time
            // this method runs, before the id is examined, including for ids that return an empty
            // list.
            const string ApplicationNamesFileResourceName = @"Data\applicationlist.csv";
            string applicationFile = Path.Combine(webmonPath, ApplicationNamesFileResourceName);
            var csv = new CsvSerializer();
            var applicationDescriptors = csv.DeserializeFile<Application>(applicationFile);

            // Ids 33 to 47 each select the descriptors whose GUIDString equals one of a fixed set
            // of codes, compared with the invariant culture and ignoring case. Each match becomes
            // an included ApplicationFilter; a code missing from the file adds nothing, so a case
            // can return an empty list. Any id outside that range throws
            // ArgumentOutOfRangeException.
            switch (appId)
            {
                case 33: // MSN
                    return applicationDescriptors.Where(app => string.Compare(app.GUIDString, "YMSG", StringComparison.InvariantCultureIgnoreCase) == 0).Select(
                        app => new ApplicationFilter() { ApplicationData = app, IsExcluded = false }).ToList();
                    
                // Three codes are accepted here; every descriptor matching any of them is
                // included, in the order the deserializer yields them.
                case 34: // Gmail
                    return applicationDescriptors.Where(
                        app => string.Compare(app.GUIDString, "GTALK", StringComparison.InvariantCultureIgnoreCase) == 0
                               || string.Compare(app.GUIDString, "GTALKCAD", StringComparison.InvariantCultureIgnoreCase) == 0
                               || string.Compare(app.GUIDString, "GOOGHANG", StringComparison.InvariantCultureIgnoreCase) == 0)
                                     .Select(
                                         app => new ApplicationFilter() { ApplicationData = app, IsExcluded = false })
                                     .ToList();

                case 35: // Facebook
                    // Facebook is a special case. No GUID given for this one for the moment.
                    return new List<ApplicationFilter>();

                // Six codes are accepted here; the result holds every descriptor matching any of
                // them, in the order the deserializer yields them.
                case 36: // Portals
                    return applicationDescriptors.Where(
                        app => string.Compare(app.GUIDString, "MEEBO", StringComparison.InvariantCultureIgnoreCase) == 0
                               || string.Compare(app.GUIDString, "EBUDDY", StringComparison.InvariantCultureIgnoreCase)
                                  == 0 || string.Compare(app.GUIDString, "IMO", StringComparison.InvariantCultureIgnoreCase)
                                  == 0 || string.Compare(app.GUIDString, "KOOLIM", StringComparison.InvariantCultureIgnoreCase)
                                  == 0 || string.Compare(app.GUIDString, "MSN2GO", StringComparison.InvariantCultureIgnoreCase)
                                  == 0 || string.Compare(app.GUIDString, "SKYPE", StringComparison.InvariantCultureIgnoreCase)
                                  == 0).Select(
                                      app => new ApplicationFilter() { ApplicationData = app, IsExcluded = false })
                                  .ToList();

                // ConvertToAppCategory also maps this id to a category, so the same id can produce
                // both application filters and an application category filter.
                case 37: // Streaming media
                    return applicationDescriptors.Where(
                        app => string.Compare(app.GUIDString, "PPStream", StringComparison.InvariantCultureIgnoreCase)
                               == 0 || string.Compare(app.GUIDString, "USTREAM", StringComparison.InvariantCultureIgnoreCase)
                               == 0).Select(
                                   app => new ApplicationFilter() { ApplicationData = app, IsExcluded = false })
                               .ToList();

                // ConvertToWebCategory maps this id to a web category as well.
                case 38: //Google video
                    return applicationDescriptors.Where(app => string.Compare(app.GUIDString, "GOOGVIDO", StringComparison.InvariantCultureIgnoreCase) == 0).Select(
                        app => new ApplicationFilter() { ApplicationData = app, IsExcluded = false }).ToList();
                    
                case 39: // Itunes
                    return applicationDescriptors.Where(app => string.Compare(app.GUIDString, "ITUNES", StringComparison.InvariantCultureIgnoreCase) == 0).Select(
                        app => new ApplicationFilter() { ApplicationData = app, IsExcluded = false }).ToList();

                case 40: // Quicktime
                    return applicationDescriptors.Where(app => string.Compare(app.GUIDString, "QUICKTIM", StringComparison.InvariantCultureIgnoreCase) == 0).Select(
                        app => new ApplicationFilter() { ApplicationData = app, IsExcluded = false }).ToList();
                    
                case 41: // Shoutcast
                    return applicationDescriptors.Where(app => string.Compare(app.GUIDString, "SHOUTCAS", StringComparison.InvariantCultureIgnoreCase) == 0).Select(
                        app => new ApplicationFilter() { ApplicationData = app, IsExcluded = false }).ToList();

                case 42: // WinMediaPlayer
                    return applicationDescriptors.Where(app => string.Compare(app.GUIDString, "WINMEDIA", StringComparison.InvariantCultureIgnoreCase) == 0).Select(
                        app => new ApplicationFilter() { ApplicationData = app, IsExcluded = false }).ToList();

                // Two codes are accepted here; ConvertToAppCategory maps this id to the same
                // category name as id 37.
                case 43: // Youtube
                    return applicationDescriptors.Where(
                        app => string.Compare(app.GUIDString, "Vimeo", StringComparison.InvariantCultureIgnoreCase) == 0 || string.Compare(app.GUIDString, "REALPLAY", StringComparison.InvariantCultureIgnoreCase) == 0)
                               .Select(app => new ApplicationFilter() { ApplicationData = app, IsExcluded = false })
                               .ToList();

                case 44: // Facebook games
                    return applicationDescriptors.Where(
                        app => string.Compare(app.GUIDString, "FBOOKAPP", StringComparison.InvariantCultureIgnoreCase) == 0)
                                     .Select(
                                         app => new ApplicationFilter() { ApplicationData = app, IsExcluded = false })
                                     .ToList();

                case 45: // GooglePlus
                    return applicationDescriptors.Where(
                        app => string.Compare(app.GUIDString, "GOOGPLUS", StringComparison.InvariantCultureIgnoreCase)
                               == 0).Select(
                                   app => new ApplicationFilter() { ApplicationData = app, IsExcluded = false })
                                   .ToList();

                case 46: // Twiter
                    return applicationDescriptors.Where(
                        app => string.Compare(app.GUIDString, "TWITTER", StringComparison.InvariantCultureIgnoreCase)
                               == 0).Select(
                                   app => new ApplicationFilter() { ApplicationData = app, IsExcluded = false })
                                   .ToList();

                // Id 47 is accepted but converts to no applications, so it does not reach the
                // throw below.
                case 47:
                    return new List<ApplicationFilter>();

                default:
                    throw new ArgumentOutOfRangeException("The specified id is not valid for InstantMessaging controls: " + appId);
            }
        }

        /// <summary>
        /// Converts the specified application from InstantMessaging controls to proper application category.
        /// </summary>
        /// <param name="appId">
        /// The application identifier.
        /// </param>
        /// <returns>
        /// The converted application category <see cref="ApplicationCategoryFilter"/>,
        /// or null if no such a category exists.
        /// </returns>
        [Pure]
        public static ApplicationCategoryFilter ConvertToAppCategory(int appId)
        {
            // Only ids 37 and 43 have a category, both with the name "Streaming Media"; every
            // other id, including ids ConvertToApps rejects, yields null instead of throwing.
            switch (appId)
            {
                case 37: // Streaming media
                    return new ApplicationCategoryFilter { Name = "Streaming Media" };

                case 43: // Youtube
                    return new ApplicationCategoryFilter { Name = "Streaming Media" };

                default:
                    return null;
            }
        }

        /// <summary>
        /// Converts the specified application from InstantMessaging controls to web category.
        /// </summary>
        /// <param name="appId">
        /// The application identifier.
        /// </param>
        /// <returns>
        /// The converted web category <see cref="WebCategoryFilter"/>,
        /// or null if no such a category exists.
        /// </returns>
        [Pure]
        public static WebCategoryFilter ConvertToWebCategory(int appId)
        {
            // Only id 38 has a web category: a new Category with a fixed ID, BcValue and Name and
            // no Type set; every other id yields null.
            switch (appId)
            {
                case 38: // Google video
                    return new WebCategoryFilter
                    {
                        Category = new SettingsContainerV2015.Category
                        {
                            ID = 43,
                            BcValue = 78,
                            Name = "Image and Video Search",
                        },
                    };

                default:
                    return null;
            }
        }

        /// <summary>
        /// Converts the type of the reports action.
        /// </summary>
        /// <param name="actionType">
        /// The action type.
        /// </param>
        /// <returns>
        /// The converted action type.
        /// </returns>
        [Pure]
        public static ActionType ConvertReportsActionType(SettingsContainerV2013SR1.ActionType actionType)
        {
            // Each of the eight action values maps to the member of the same name; any other value
            // throws with that value in the message.
            switch (actionType)
            {
            case SettingsContainerV2013SR1.ActionType.Allowed:
                return ActionType.Allowed;

            case SettingsContainerV2013SR1.ActionType.Limited:
                return ActionType.Limited;

            case SettingsContainerV2013SR1.ActionType.Blocked:
                return ActionType.Blocked;

            case SettingsContainerV2013SR1.ActionType.WarnedAndContinue:
                return ActionType.WarnedAndContinue;

            case SettingsContainerV2013SR1.ActionType.None:
                return ActionType.None;

            case SettingsContainerV2013SR1.ActionType.Warned:
                return ActionType.Warned;

            case SettingsContainerV2013SR1.ActionType.All:
                return ActionType.All;

            case SettingsContainerV2013SR1.ActionType.AllBlocked:
                return ActionType.AllBlocked;

            default:
                throw new ArgumentOutOfRangeException("The ActionType is not supported: " + actionType);
            }
        }

        /// <summary>
        /// Converts the report metric.
        /// </summary>
        /// <param name="metric">
        /// The metric.
        /// </param>
        /// <returns>
        /// The converted metric.
        /// </returns>
        [Pure]
        public static Metric? ConvertReportMetric(SettingsContainerV2013SR1.Metric? metric)
        {
            // Switching on the nullable value lets the null case return null; a non-null value
            // without a case leaves the switch and reaches the throw below. For example, null
            // stays null and Hits becomes Hits.
            switch (metric)
            {
                case SettingsContainerV2013SR1.Metric.Hits:
                    return Metric.Hits;
                case SettingsContainerV2013SR1.Metric.Bandwidth:
                    return Metric.Bandwidth;
                case SettingsContainerV2013SR1.Metric.SurfTime:
                    return Metric.SurfTime;
                case SettingsContainerV2013SR1.Metric.BlockedHits:
                    return Metric.BlockedHits;
                case SettingsContainerV2013SR1.Metric.Download:
                    return Metric.Download;
                case SettingsContainerV2013SR1.Metric.Upload:
                    return Metric.Upload;
                case null:
                    return null;
            }

            throw new ArgumentOutOfRangeException("The metric is not supported: " + metric);
        }

        /// <summary>
        /// Converts the reporter data filter.
        /// </summary>
        /// <param name="reporterDataFilter">
        /// The reporter data filter.
        /// </param>
        /// <returns>
        /// The converted object.
        /// </returns>
        [Pure]
        public static ReporterDataFilter ConvertReporterDataFilter(SettingsContainerV2013SR1.ReporterDataFilter reporterDataFilter)
        {
            // There is no null check here: a null filter, or a null DateRange, Include or Exclude
            // inside it, throws NullReferenceException in the helpers. Include and Exclude are
            // converted separately by the same helper, and the date range type throws for values
            // it does not map.
            return new ReporterDataFilter
            {
                DateRange = ToDateRange(reporterDataFilter.DateRange),
                NameFilter = reporterDataFilter.NameFilter,
                Exclude = ToReporterBasicDataFilter(reporterDataFilter.Exclude),
                Include = ToReporterBasicDataFilter(reporterDataFilter.Include),
                DateRangeType = ToDateRangeType(reporterDataFilter.DateRangeType),
            };
        }

        /// <summary>
        /// Converts the type of the date range.
        /// </summary>
        /// <param name="dateRangeType">
        /// Type of the date range.
        /// </param>
        /// <returns>
        /// The converted object.
        /// </returns>
        [Pure]
        public static DateRangeType ToDateRangeType(SettingsContainerV2013SR1.DateRangeType dateRangeType)
        {
            // The seven range types map to members of the same name; any other value throws
            // ArgumentOutOfRangeException.
            switch (dateRangeType)
            {
                case SettingsContainerV2013SR1.DateRangeType.Today:
                    return DateRangeType.Today;
                case SettingsContainerV2013SR1.DateRangeType.Yesterday:
                    return DateRangeType.Yesterday;
                case SettingsContainerV2013SR1.DateRangeType.ThisWeek:
                    return DateRangeType.ThisWeek;
                case SettingsContainerV2013SR1.DateRangeType.ThisMonth:
                    return DateRangeType.ThisMonth;
                case SettingsContainerV2013SR1.DateRangeType.LastMonth:
                    return DateRangeType.LastMonth;
                case SettingsContainerV2013SR1.DateRangeType.Custom:
                    return DateRangeType.Custom;
                case SettingsContainerV2013SR1.DateRangeType.LastWeek:
                    return DateRangeType.LastWeek;
                default:
                    throw new ArgumentOutOfRangeException("DateRangeType is not supported: " + dateRangeType);
            }
        }

        /// <summary>
        /// Converts the reporter basic data filter.
        /// </summary>
        /// <param name="reporterBasicDataFilter">
        /// The reporter basic data filter.
        /// </param>
        /// <returns>
        /// The converted object.
        /// </returns>
        [Pure]
        public static ReporterBasicDataFilter ToReporterBasicDataFilter(SettingsContainerV2013SR1.ReporterBasicDataFilter reporterBasicDataFilter)
        {
            // The action goes through ConvertReportsActionType and the file types are renamed by
            // ToReporterFileTypeNames; the id and group values are assigned as they are, with
            // CategoryIds landing in WebCategoryIds. The argument must not be null.
            return new ReporterBasicDataFilter
            {
                Action = ConvertReportsActionType(reporterBasicDataFilter.Action),
                DomainIds = reporterBasicDataFilter.DomainIds,
                FileTypeNames = ToReporterFileTypeNames(reporterBasicDataFilter.FileTypeIds),
                Groups = reporterBasicDataFilter.Groups,
                PolicyIds = reporterBasicDataFilter.PolicyIds,
                SiteIds = reporterBasicDataFilter.SiteIds,
                UserIds = reporterBasicDataFilter.UserIds,
                WebCategoryIds = reporterBasicDataFilter.CategoryIds,
            };
        }

        /// <summary>
        /// Converts the file type list from user interface to 
        /// sql server indentificators.
        /// </summary>
        /// <param name="sourceRealFileTypes">The real file types.</param>
        /// <returns>The version 2015 indetifiers.</returns>
        [Pure]
        public static IList<string> ToReporterFileTypeNames(IList<string> sourceRealFileTypes)
        {
            // A null input list leaves this empty list as the result, because the null-conditional
            // call skips the iteration.
            var result = new List<string>();
            sourceRealFileTypes?.ForEach(
                rf =>
                    {
                        // Each visited name adds exactly one entry, so duplicates stay duplicates.
                        // Matching is exact and case-sensitive: "jpg" becomes "Jpg image", while
                        // "JPG" or any unlisted name becomes "Unknown".
                        switch (rf)
                        {
                            case "html":
                                result.Add("Html");
                                break;
                            case "jpg":
                                result.Add("Jpg image");
                                break;
                            case "gif":
                                result.Add("Gif image");
                                break;
                            case "flash":
                                result.Add("Flash");
                                break;
                            case "zip":
                                result.Add("Zip");
                                break;
                            case "executable":
                                result.Add("Executable");
                                break;
                            case "rar":
                                result.Add("RAR archive");
                                break;
                            case "j.script":
                                result.Add("Javascript");
                                break;
                            case "doc":
                                result.Add("Word .doc");
                                break;
                            case "msexcel":
                                result.Add("Excel document");
                                break;
                            case "mspowerpoint ppt":
                                result.Add("Powerpoint .ppt");
                                break;
                            case "ms package":
                                result.Add("Ms-package .msi");
                                break;
                            case "mp3":
                                result.Add("Mp3 audio");
                                break;
                            case "pdf":
                                result.Add("Pdf document");
                                break;
                            case "cab":
                                result.Add("Cab archives .cab");
                                break;
                            case "xml":
                                result.Add("XML .xml .xsl");
                                break;
                            case "css":
                                result.Add("CSS");
                                break;
                            case "animated cursor":
                                result.Add("Animated Cursor .ani");
                                break;
                            // This key and "Silverlight" start with a capital letter, so their
                            // lower-case spellings fall through to "Unknown".
                            case "Flash Video":
                                result.Add("FlashVideo");
                                break;
                            case "gz":
                                result.Add("Gzip archive .gz");
                                break;
                            case "pps":
                                result.Add("PowerPoint Show (.pps)");
                                break;
                            case "java":
                                result.Add("Java package .jar");
                                break;
                            case "wmf":
                                result.Add("Wmf image");
                                break;
                            case "mpeg":
                                result.Add("MPEG video");
                                break;
                            case "png":
                                result.Add("Png image");
                                break;
                            case "Silverlight":
                                result.Add("Silverlight");
                                break;
                            // Unmatched names still add an entry, so the output never has fewer
                            // entries than the names visited.
                            default:
                                result.Add("Unknown");
                                break;
                        }
                    });

            return result;
        }

        /// <summary>
        /// Converts the date range.
        /// </summary>
        /// <param name="dateRange">
        /// The date range.
        /// </param>
        /// <returns>
        /// The converted object.
        /// </returns>
        [Pure]
        public static SettingsContainerV2015.DateRange ToDateRange(SettingsContainerV2013SR1.DateRange dateRange)
        {
            // Start and End are copied unchanged; a null range throws NullReferenceException.
            return new SettingsContainerV2015.DateRange()
            {
                End = dateRange.End,
                Start = dateRange.Start
            };
        }

        /// <summary>
        /// Converts from data filter for models to reports filter.
        /// </summary>
        /// <param name="reporterSearchDataFilter">
        /// The reporter data filter.
        /// </param>
        /// <returns>
        /// The converted object.
        /// </returns>
        internal static SettingsContainerV2015.ReporterSearchDataFilter ConvertToReporterSearchDataFilter(SettingsContainerV2013SR1.ReporterSearchDataFilter reporterSearchDataFilter)
        {
            // Unlike ConvertReporterDataFilter, a null search filter yields null; a non-null one
            // must still carry non-null Include, Exclude and DateRange parts.
            if (reporterSearchDataFilter != null)
            {
                // The exact-match flag is copied along with the name filter, and the date range
                // type throws for values ToDateRangeType does not map.
                return new SettingsContainerV2015.ReporterSearchDataFilter
                       {
                           DateRange = ToDateRange(reporterSearchDataFilter.DateRange),
                           DateRangeType = ToDateRangeType(reporterSearchDataFilter.DateRangeType),
                           Exclude = ToReporterBasicSearchDataFilter(reporterSearchDataFilter.Exclude),
                           Include = ToReporterBasicSearchDataFilter(reporterSearchDataFilter.Include),
                           NameFilter = reporterSearchDataFilter.NameFilter,
                           ShouldMatchNameFilterExactly = reporterSearchDataFilter.ShouldMatchNameFilterExactly,
                       };
            }

            return null;
        }

        /// <summary>
        /// Converts to reporter basic seach data filter.
        /// </summary>
        /// <param name="reporterBasicSearchDataFilter">
        /// The reporter basic search data filter.
        /// </param>
        /// <returns>
        /// The converted object.
        /// </returns>
        private static ReporterBasicSearchDataFilter ToReporterBasicSearchDataFilter(SettingsContainerV2013SR1.ReporterBasicSearchDataFilter reporterBasicSearchDataFilter)
        {
            // The four id and group values are assigned as they are; the argument must not be
            // null.
            return new ReporterBasicSearchDataFilter
            {
                EngineIDs = reporterBasicSearchDataFilter.EngineIDs,
                Groups = reporterBasicSearchDataFilter.Groups,
                SearchTermIDs = reporterBasicSearchDataFilter.SearchTermIDs,
                UserIDs = reporterBasicSearchDataFilter.UserIDs,
            };
        }

        /// <summary>
        /// Converts to report type.
        /// </summary>
        /// <param name="reportType">
        /// Type of the report.
        /// </param>
        /// <returns>
        /// The converted report type.
        /// </returns>
        internal static SettingsContainerV2015.ReportType ConvertToReportType(SettingsContainerV2013SR1.ReportType reportType)
        {
            // Bandwidth, Activity and Security map to members of the same name; any other value
            // throws.
            switch (reportType)
            {
                case SettingsContainerV2013SR1.ReportType.Bandwidth:
                    return SettingsContainerV2015.ReportType.Bandwidth;
                case SettingsContainerV2013SR1.ReportType.Activity:
                    return SettingsContainerV2015.ReportType.Activity;
                case SettingsContainerV2013SR1.ReportType.Security:
                    return SettingsContainerV2015.ReportType.Security;
                default:
                    throw new ArgumentOutOfRangeException("The ReportType is not supported: " + reportType);
            }
        }

        /// <summary>
        /// Converts to schedule settings.
        /// </summary>
        /// <param name="scheduledSettings">
        /// The scheduled settings.
        /// </param>
        /// <returns>
        /// The converted object.
        /// </returns>
        [Pure]
        internal static SettingsContainerV2015.ScheduledSettings ConvertToScheduleSettings(SettingsContainerV2013SR1.ScheduledSettings scheduledSettings)
        {
            // Each trigger kind is converted only when present, so the result keeps null for the
            // trigger kinds the schedule does not use. The enabled flag and RepeatEnds are copied,
            // while ScheduleReportDistributions has no null guard and must hold a list, possibly
            // empty. A null scheduledSettings throws NullReferenceException.
            return new SettingsContainerV2015.ScheduledSettings
            {
                enabled = scheduledSettings.enabled,
                CustomTimeTrigger = scheduledSettings.CustomTimeTrigger != null ? ToCustomTimeTrigger(scheduledSettings.CustomTimeTrigger) : null,
                DailyTrigger = scheduledSettings.DailyTrigger != null ? ToDailyTrigger(scheduledSettings.DailyTrigger) : null,
                MonthlyTrigger = scheduledSettings.MonthlyTrigger != null ? ToMonthlyTrigger(scheduledSettings.MonthlyTrigger) : null,
                RepeatEnds = scheduledSettings.RepeatEnds,
                Trigger = scheduledSettings.Trigger != null ? ToTrigger(scheduledSettings.Trigger) : null,
                ScheduleReportDistributions = ToScheduleReportDistributions(scheduledSettings.ScheduleReportDistributions),
                WeeklyTrigger = scheduledSettings.WeeklyTrigger != null ? ToWeeklyTriger(scheduledSettings.WeeklyTrigger) : null
            };
        }

        /// <summary>
        /// Converts to schedule report distributions.
        /// </summary>
        /// <param name="list">
        /// The list.
        /// </param>
        /// <returns>
        /// The converted object.
        /// </returns>
        private static List<ScheduleReportDistribution> ToScheduleReportDistributions(List<SettingsContainerV2013SR1.ScheduleReportDistribution> list)
        {
            // Builds a new list in the same order as the source; a null list throws
            // NullReferenceException at the foreach.
            var converted = new List<ScheduleReportDistribution>();
            foreach (var scheduleReportDistribution in list)
            {
                // Recipients, enabled flag and export path are copied, and the output format goes
                // through ToSchedulerFormat, which throws for formats it does not map.
                converted.Add(new ScheduleReportDistribution
                           {
                               emailRecepients = scheduleReportDistribution.emailRecepients,
                               enabled = scheduleReportDistribution.enabled,
                               exportPath = scheduleReportDistribution.exportPath,
                               SchedulerFormat = ToSchedulerFormat(scheduleReportDistribution.SchedulerFormat)
                           });
            }

            return converted;
        }

        /// <summary>
        /// Converts to scheduler format.
        /// </summary>
        /// <param name="reportRenderFormat">
        /// The report render format.
        /// </param>
        /// <returns>
        /// The converted object.
        /// </returns>
        private static ReportRenderFormat ToSchedulerFormat(SettingsContainerV2013SR1.ReportRenderFormat reportRenderFormat)
        {
            // The five formats map to members of the same name; any other value throws.
            switch (reportRenderFormat)
            {
                case SettingsContainerV2013SR1.ReportRenderFormat.Excel:
                    return SettingsContainerV2015.ReportRenderFormat.Excel;
                case SettingsContainerV2013SR1.ReportRenderFormat.Word:
                    return SettingsContainerV2015.ReportRenderFormat.Word;
                case SettingsContainerV2013SR1.ReportRenderFormat.Image:
                    return SettingsContainerV2015.ReportRenderFormat.Image;
                case SettingsContainerV2013SR1.ReportRenderFormat.PDF:
                    return SettingsContainerV2015.ReportRenderFormat.PDF;
                case SettingsContainerV2013SR1.ReportRenderFormat.None:
                    return SettingsContainerV2015.ReportRenderFormat.None;
                default:
                    throw new ArgumentOutOfRangeException("the SchedulerFormat is not supported: " + reportRenderFormat);
            }
        }

        /// <summary>
        /// Converts to trigger.
        /// </summary>
        /// <param name="trigger">
        /// The trigger.
        /// </param>
        /// <returns>
        /// The converted object.
        /// </returns>
        private static SettingsContainerV2015.Trigger ToTrigger(SettingsContainerV2013SR1.Trigger trigger)
        {
            // Copies ExpireAt and RunAt; a null argument throws, which ConvertToScheduleSettings
            // avoids by checking before the call.
            return new SettingsContainerV2015.Trigger
           {
               ExpireAt = trigger.ExpireAt, 
               RunAt = trigger.RunAt 
           };
        }

        /// <summary>
        /// Converts to daily trigger.
        /// </summary>
        /// <param name="dailyTrigger">
        /// The daily trigger.
        /// </param>
        /// <returns>
        /// The converted object.
        /// </returns>
        private static DailyTrigger ToDailyTrigger(SettingsContainerV2013SR1.DailyTrigger dailyTrigger)
        {
            // Copies the day interval along with the two times; ConvertToScheduleSettings calls
            // this only for a non-null trigger.
            return new SettingsContainerV2015.DailyTrigger
                   {
                       DaysInterval = dailyTrigger.DaysInterval,
                       ExpireAt = dailyTrigger.ExpireAt, 
                       RunAt = dailyTrigger.RunAt 
                   };
        }

        /// <summary>
        /// Converts to mothly trigger.
        /// </summary>
        /// <param name="monthlyTrigger">
        /// The monthly trigger.
        /// </param>
        /// <returns>
        /// The converted object.
        /// </returns>
        private static SettingsContainerV2015.MonthlyTrigger ToMonthlyTrigger(SettingsContainerV2013SR1.MonthlyTrigger monthlyTrigger)
        {
            // Day of month and both times are copied, and the month set goes through
            // ToMonthsOfYear flag by flag.
            return new SettingsContainerV2015.MonthlyTrigger
                   {
                       DayOfMonth = monthlyTrigger.DayOfMonth,
                       ExpireAt = monthlyTrigger.ExpireAt, 
                       MonthsOfYear = ToMonthsOfYear(monthlyTrigger.MonthsOfYear),
                       RunAt = monthlyTrigger.RunAt 
                   };
        }

        /// <summary>
        /// Converts to months of year.
        /// </summary>
        /// <param name="monthsOfTheYear">
        /// The months of the year.
        /// </param>
        /// <returns>
        /// The converted object.
        /// </returns>
        private static MonthsOfTheYear ToMonthsOfYear(SettingsContainerV2013SR1.MonthsOfTheYear monthsOfTheYear)
        {
            // Starts from no months and ORs in each month whose old flag is set, so the old and
            // new enums do not need to share numeric values. January|March in the old enum gives
            // January|March in the new one, an empty old set gives 0, and any old bit outside the
            // twelve month flags is dropped.
            var result = (MonthsOfTheYear)0;
            result = result
                | (monthsOfTheYear.HasFlag(SettingsContainerV2013SR1.MonthsOfTheYear.January) ? SettingsContainerV2015.MonthsOfTheYear.January : (MonthsOfTheYear)0)
                | (monthsOfTheYear.HasFlag(SettingsContainerV2013SR1.MonthsOfTheYear.February) ?  SettingsContainerV2015.MonthsOfTheYear.February : (MonthsOfTheYear)0)
                | (monthsOfTheYear.HasFlag(SettingsContainerV2013SR1.MonthsOfTheYear.March) ? SettingsContainerV2015.MonthsOfTheYear.March : (MonthsOfTheYear)0)
                | (monthsOfTheYear.HasFlag(SettingsContainerV2013SR1.MonthsOfTheYear.April) ? SettingsContainerV2015.MonthsOfTheYear.April : (MonthsOfTheYear)0)
                | (monthsOfTheYear.HasFlag(SettingsContainerV2013SR1.MonthsOfTheYear.May) ? SettingsContainerV2015.MonthsOfTheYear.May : (MonthsOfTheYear)0)
                | (monthsOfTheYear.HasFlag(SettingsContainerV2013SR1.MonthsOfTheYear.June) ? SettingsContainerV2015.MonthsOfTheYear.June : (MonthsOfTheYear)0)
                | (monthsOfTheYear.HasFlag(SettingsContainerV2013SR1.MonthsOfTheYear.July) ? SettingsContainerV2015.MonthsOfTheYear.July : (MonthsOfTheYear)0)
                | (monthsOfTheYear.HasFlag(SettingsContainerV2013SR1.MonthsOfTheYear.August) ? SettingsContainerV2015.MonthsOfTheYear.August : (MonthsOfTheYear)0)
                | (monthsOfTheYear.HasFlag(SettingsContainerV2013SR1.MonthsOfTheYear.September) ? SettingsContainerV2015.MonthsOfTheYear.September : (MonthsOfTheYear)0)
                | (monthsOfTheYear.HasFlag(SettingsContainerV2013SR1.MonthsOfTheYear.October) ? SettingsContainerV2015.MonthsOfTheYear.October : (MonthsOfTheYear)0)
                | (monthsOfTheYear.HasFlag(SettingsContainerV2013SR1.MonthsOfTheYear.November) ? SettingsContainerV2015.MonthsOfTheYear.November : (MonthsOfTheYear)0)
                | (monthsOfTheYear.HasFlag(SettingsContainerV2013SR1.MonthsOfTheYear.December) ? SettingsContainerV2015.MonthsOfTheYear.December : (MonthsOfTheYear)0);
            return result;
        }

        /// <summary>
        /// Converts to weekly triger.
        /// </summary>
        /// <param name="weeklyTrigger">
        /// The weekly trigger.
        /// </param>
        /// <returns>
        /// The converted object.
        /// </returns>
        private static SettingsContainerV2015.WeeklyTrigger ToWeeklyTriger(SettingsContainerV2013SR1.WeeklyTrigger weeklyTrigger)
        {
            // Days go through ToDaysOfWeek; both times and the week interval are copied unchanged.
            return new SettingsContainerV2015.WeeklyTrigger
                   {
                       DaysOfWeek = ToDaysOfWeek(weeklyTrigger.DaysOfWeek), 
                       ExpireAt = weeklyTrigger.ExpireAt, 
                       RunAt = weeklyTrigger.RunAt, 
                       WeeksInterval = weeklyTrigger.WeeksInterval
                   };
        }

        /// <summary>
        /// Converts to days of week.
        /// </summary>
        /// <param name="daysOfTheWeek">
        /// The days of the week.
        /// </param>
        /// <returns>
        /// The converted object.
        /// </returns>
        private static SettingsContainerV2015.DaysOfTheWeek ToDaysOfWeek(SettingsContainerV2013SR1.DaysOfTheWeek daysOfTheWeek)
        {
            // Same flag-by-flag mapping as ToMonthsOfYear: Monday|Friday gives Monday|Friday, an
            // empty set gives 0, and bits other than the seven day flags are dropped.
            var result = (DaysOfTheWeek)0;
            result = result
                | (daysOfTheWeek.HasFlag(SettingsContainerV2013SR1.DaysOfTheWeek.Monday) ? SettingsContainerV2015.DaysOfTheWeek.Monday : (DaysOfTheWeek)0)
                | (daysOfTheWeek.HasFlag(SettingsContainerV2013SR1.DaysOfTheWeek.Tuesday) ? SettingsContainerV2015.DaysOfTheWeek.Tuesday : (DaysOfTheWeek)0)
                | (daysOfTheWeek.HasFlag(SettingsContainerV2013SR1.DaysOfTheWeek.Wednesday) ? SettingsContainerV2015.DaysOfTheWeek.Wednesday : (DaysOfTheWeek)0)
                | (daysOfTheWeek.HasFlag(SettingsContainerV2013SR1.DaysOfTheWeek.Thursday) ? SettingsContainerV2015.DaysOfTheWeek.Thursday : (DaysOfTheWeek)0)
                | (daysOfTheWeek.HasFlag(SettingsContainerV2013SR1.DaysOfTheWeek.Friday) ? SettingsContainerV2015.DaysOfTheWeek.Friday : (DaysOfTheWeek)0)
                | (daysOfTheWeek.HasFlag(SettingsContainerV2013SR1.DaysOfTheWeek.Saturday) ? SettingsContainerV2015.DaysOfTheWeek.Saturday : (DaysOfTheWeek)0)
                | (daysOfTheWeek.HasFlag(SettingsContainerV2013SR1.DaysOfTheWeek.Sunday) ? SettingsContainerV2015.DaysOfTheWeek.Sunday : (DaysOfTheWeek)0);
            return result;
        }

        /// <summary>
        /// Converts to custom time triger.
        /// </summary>
        /// <param name="customTimeTrigger">
        /// The custom time trigger.
        /// </param>
        /// <returns>
        /// The converted object.
        /// </returns>
        private static SettingsContainerV2015.CustomTimeTrigger ToCustomTimeTrigger(SettingsContainerV2013SR1.CustomTimeTrigger customTimeTrigger)
        {
            // Copies both times and RunEvery unchanged; ConvertToScheduleSettings calls this only
            // for a non-null trigger.
            return new SettingsContainerV2015.CustomTimeTrigger
           {
               ExpireAt = customTimeTrigger.ExpireAt, 
               RunAt = customTimeTrigger.RunAt, 
               RunEvery = customTimeTrigger.RunEvery 
           };
        }

        /// <summary>
        /// Converts to sort info.
        /// </summary>
        /// <param name="sortInfo">
        /// The sort info.
        /// </param>
        /// <returns>
        /// The converted object.
        /// </returns>
        internal static SettingsContainerV2015.SortInfo ConvertToSortInfo(SettingsContainerV2013SR1.SortInfo sortInfo)
        {
            // Column and direction are mapped separately, and either throws for a value it does
            // not map; a null sortInfo throws NullReferenceException.
            return new SettingsContainerV2015.SortInfo
                   {
                       SortColumn = ToSortColumns(sortInfo.SortColumn), 
                       SortDirection = ToSortDirection(sortInfo.SortDirection)
                   };
        }

        /// <summary>
        /// Converts to sort direction.
        /// </summary>
        /// <param name="sortOrder">
        /// The sort order.
        /// </param>
        /// <returns>
        /// The converted object.
        /// </returns>
        private static SortOrder ToSortDirection(SettingsContainerV2013SR1.SortOrder sortOrder)
        {
            // The three sort orders map to members of the same name; any other value throws.
            switch (sortOrder)
            {
                case SettingsContainerV2013SR1.SortOrder.SortDefault:
                    return SortOrder.SortDefault;
                case SettingsContainerV2013SR1.SortOrder.SortAscending:
                    return SortOrder.SortAscending;
                case SettingsContainerV2013SR1.SortOrder.SortDescending:
                    return SortOrder.SortDescending;
                default:
                    throw new ArgumentOutOfRangeException("The SortOrder is not supported: " + sortOrder);
            }
        }

        /// <summary>
        /// Converts to sort columns.
        /// </summary>
        /// <param name="sortColumn">
        /// The sort column.
        /// </param>
        /// <returns>
        /// The converted object.
        /// </returns>
        private static SortColumns ToSortColumns(SettingsContainerV2013SR1.SortColumns sortColumn)
        {
            // Each listed column maps to the column of the same name; any column without a case
            // throws, so a member added to the old enum needs a case here to convert.
            switch (sortColumn)
            {
                case SettingsContainerV2013SR1.SortColumns.PolicyAction:
                    return SortColumns.PolicyAction;
                case SettingsContainerV2013SR1.SortColumns.Bandwidth:
                    return SortColumns.Bandwidth;
                case SettingsContainerV2013SR1.SortColumns.UsersCount:
                    return SortColumns.UsersCount;
                case SettingsContainerV2013SR1.SortColumns.HitsCount:
                    return SortColumns.HitsCount;
                case SettingsContainerV2013SR1.SortColumns.PoliciesCount:
                    return SortColumns.PoliciesCount;
                case SettingsContainerV2013SR1.SortColumns.PolicyActionBlocked:
                    return SortColumns.PolicyActionBlocked;
                case SettingsContainerV2013SR1.SortColumns.ID:
                    return SortColumns.ID;
                case SettingsContainerV2013SR1.SortColumns.Name:
                    return SortColumns.Name;
                case SettingsContainerV2013SR1.SortColumns.PolicyActionLimited:
                    return SortColumns.PolicyActionLimited;
                case SettingsContainerV2013SR1.SortColumns.PolicyActionWarned:
                    return SortColumns.PolicyActionWarned;
                case SettingsContainerV2013SR1.SortColumns.InfectedCount:
                    return SortColumns.InfectedCount;
                case SettingsContainerV2013SR1.SortColumns.Policy:
                    return SortColumns.Policy;
                case SettingsContainerV2013SR1.SortColumns.MaliciousCount:
                    return SortColumns.MaliciousCount;
                case SettingsContainerV2013SR1.SortColumns.FullUrl:
                    return SortColumns.FullUrl;
                case SettingsContainerV2013SR1.SortColumns.ReputationIndex:
                    return SortColumns.ReputationIndex;
                case SettingsContainerV2013SR1.SortColumns.Datastamp:
                    return SortColumns.Datastamp;
                case SettingsContainerV2013SR1.SortColumns.Quarantined:
                    return SortColumns.Quarantined;
                case SettingsContainerV2013SR1.SortColumns.SitesAccessedCount:
                    return SortColumns.SitesAccessedCount;
                case SettingsContainerV2013SR1.SortColumns.SurfTime:
                    return SortColumns.SurfTime;
                case SettingsContainerV2013SR1.SortColumns.Time:
                    return SortColumns.Time;
                case SettingsContainerV2013SR1.SortColumns.URL:
                    return SortColumns.URL;
                case SettingsContainerV2013SR1.SortColumns.Security:
                    return SortColumns.Security;
                case SettingsContainerV2013SR1.SortColumns.User:
                    return SortColumns.User;
                case SettingsContainerV2013SR1.SortColumns.VirusName:
                    return SortColumns.VirusName;
                case SettingsContainerV2013SR1.SortColumns.Filter:
                    return SortColumns.Filter;
                case SettingsContainerV2013SR1.SortColumns.IP:
                    return SortColumns.IP;
                case SettingsContainerV2013SR1.SortColumns.Download:
                    return SortColumns.Download;
                case SettingsContainerV2013SR1.SortColumns.StartTime:
                    return SortColumns.StartTime;
                case SettingsContainerV2013SR1.SortColumns.ThresholdType:
                    return SortColumns.ThresholdType;
                case SettingsContainerV2013SR1.SortColumns.CurrentThresholdValue:
                    return SortColumns.CurrentThresholdValue;
                case SettingsContainerV2013SR1.SortColumns.BlockedHitsCount:
                    return SortColumns.BlockedHitsCount;
                case SettingsContainerV2013SR1.SortColumns.ThresholdValue:
                    return SortColumns.ThresholdValue;
                case SettingsContainerV2013SR1.SortColumns.Downloaded:
                    return SortColumns.Downloaded;
                case SettingsContainerV2013SR1.SortColumns.Uploaded:
                    return SortColumns.Uploaded;
                case SettingsContainerV2013SR1.SortColumns.Version:
                    return SortColumns.Version;
                case SettingsContainerV2013SR1.SortColumns.LastRequest:
                    return SortColumns.LastRequest;
                default:
                    throw new ArgumentOutOfRangeException("The SortColumn is not supported: " + sortColumn);
            }
        }

        /// <summary>
        /// Converts to scheduled run type.
        /// </summary>
        /// <param name="scheduledRunType">
        /// The scheduled run type.
        /// </param>
        /// <returns>
        /// The converted object.
        /// </returns>
        internal static SettingsContainerV2015.ScheduledRunType ConvertToScheduledRunType(SettingsContainerV2013SR1.ScheduledRunType scheduledRunType)
        {
            // The six run types map to members of the same name; any other value throws.
            switch (scheduledRunType)
            {
                case SettingsContainerV2013SR1.ScheduledRunType.No:
                    return SettingsContainerV2015.ScheduledRunType.No; 
                case SettingsContainerV2013SR1.ScheduledRunType.RunOnce:
                    return SettingsContainerV2015.ScheduledRunType.RunOnce;
                case SettingsContainerV2013SR1.ScheduledRunType.Daily:
                    return SettingsContainerV2015.ScheduledRunType.Daily;
                case SettingsContainerV2013SR1.ScheduledRunType.Weekly:
                    return SettingsContainerV2015.ScheduledRunType.Weekly;
                case SettingsContainerV2013SR1.ScheduledRunType.Monthly:
                    return SettingsContainerV2015.ScheduledRunType.Monthly;
                case SettingsContainerV2013SR1.ScheduledRunType.Yearly:
                    return SettingsContainerV2015.ScheduledRunType.Yearly;
                default:
                    throw new ArgumentOutOfRangeException("The ScheduledRunType is not supported: " + scheduledRunType);
            }
        }

        /// <summary>
        /// Builds the activity logging section, with the retention values stored as strings; the
        /// source must not be null. The version comes from Converter.Version2015, not from this
        /// class's own constant.
        /// </summary>
        internal static ActivityLogging ConvertActivityLoggingSettings(SettingsContainerV2013SR1.SettingsData source)
        {
            // A detailed retention of 0 is replaced by "100" and any other value is kept, so 0
            // gives "100" and 30 gives "30"; the activity retention is converted as is.
            var result = new ActivityLogging()
            {
                ActivityDataRetentionDays = source.DataRetentionSettings.ToString(),
                EventLogDataRetentionDays = source.DetailedDataRetentionSettings == 0 ? "100" : source.DetailedDataRetentionSettings.ToString(),
                Version = Converter.Version2015
            };

            // Anonymization is carried over in full only when its section exists and is enabled;
            // otherwise SetEmptyAnonimizationSettings writes "False" and empty passwords, so no
            // passwords are kept for a disabled or missing setting.
            if (source.AnonimizationSettings != null)
            {
                // bool.ToString writes "True" or "False", the same spelling as bool.FalseString
                // used in the empty case.
                result.AnonymizationStatus = source.AnonimizationSettings.Enabled.ToString();
                if (source.AnonimizationSettings.Enabled)
                {
                    // Both passwords are copied as stored, with no decryption or re-encryption,
                    // unlike the notification password.
                    result.PasswordOne = source.AnonimizationSettings.FirstPassword;
                    result.PasswordTwo = source.AnonimizationSettings.SecondPassword;
                }
                else
                {
                    SetEmptyAnonimizationSettings(result);
                }
            }
            else
            {
                SetEmptyAnonimizationSettings(result);
            }

            return result;
        }

        /// <summary>
        /// Sets all three anonymization fields together, so the disabled case and the missing case
        /// give identical output.
        /// </summary>
        private static void SetEmptyAnonimizationSettings(ActivityLogging result)
        {
            result.AnonymizationStatus = bool.FalseString;
            result.PasswordOne = string.Empty;
            result.PasswordTwo = string.Empty;
        }
    }
}
