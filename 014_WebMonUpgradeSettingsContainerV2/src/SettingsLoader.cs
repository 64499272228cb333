/*
 * Reads the settings of an existing installation from files under a root folder and from its
 * configuration SQLite database, and gathers them into one SettingsData object. Each public Load
 * method covers one area, fills its own properties on target, and returns the matching
 * SettingsOptions flag on success or None on failure. Failures are logged and swallowed per area,
 * so one broken file does not stop the other areas from loading. Callers combine the returned
 * flags to learn which areas came through. Private helpers convert stored formats, such as proxy
 * configuration strings, certificates and language names, into the newer settings types.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using WebMon.Upgrade.Common;

namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
	/// <summary>
	/// Holds only static members and keeps no state between calls; no two methods here write the
	/// same property of target, so the public Load methods do not depend on each other's order.
	/// </summary>
	internal class SettingsLoader
	{
		/// <summary>
		/// Deserializes every report file found in the Data subfolder into ReportSettings, then
		/// loads the custom report entries file from the same folder. A failure in any single file
		/// abandons the whole area with None, and ReportSettings keeps whatever was added before
		/// the failing file.
		/// </summary>
		public static SettingsOptions LoadReportSettings(string webmonPath, SettingsData target)
		{
			Logger.Write("Start loading reports settings");
			try
			{
				var dictionaryWithReportData = Path.Combine(webmonPath, "Data");
				// The filter tests the whole path returned by EnumerateFiles, not just the file
				// name, and string.Contains is case-sensitive.
				var filePaths = Directory.EnumerateFiles(dictionaryWithReportData).Where(fn => fn.Contains("Report_"));
				// The list is replaced before loading, so entries left on target from an earlier
				// call are discarded even if this call then fails.
				target.ReportSettings = new List<ReportData>();
				// The loader is configured with two data-contract namespaces and reused for every
				// report file in the loop.
				var loader = new CustomNamespaceXmlLoader<ReportData>("http://schemas.datacontract.org/2004/07/WebMon.Common", "http://schemas.datacontract.org/2004/07/WebMon.Upgrade.SettingsContainerV2013SR1");
				foreach (var filePath in filePaths)
				{
					target.ReportSettings.Add(loader.GetObject(filePath));
				}
				// Runs only after every report file has loaded, so CustomReportsEntries is left
				// untouched when a report file fails.
				target.CustomReportsEntries =
					LoadReportsEntries(Path.Combine(dictionaryWithReportData, Resources.FileName_CustomReports));
				Logger.Write("Reports settings were loaded successfully");
				return SettingsOptions.ReportSettings;
			}
			catch (Exception ex)
			{
				Logger.Write("Failed to load reports settings: {0}", ex);
				return SettingsOptions.None;
			}
		}

		/// <summary>
		/// Uses the same pair of namespaces as the single-report loader, but reads a file that
		/// holds a whole list of entries.
		/// </summary>
		private static List<ReportEntry> LoadReportsEntries(string pathToFile)
		{
			var loader = new CustomNamespaceXmlLoader<List<ReportEntry>>("http://schemas.datacontract.org/2004/07/WebMon.Common",
				"http://schemas.datacontract.org/2004/07/WebMon.Upgrade.SettingsContainerV2013SR1");
			return loader.GetObject(pathToFile);
		}

		/// <summary>
		/// Each of the six flag-returning loaders runs even if an earlier one failed, and their
		/// flags are joined with bitwise OR. If only authorization and database succeed, the result
		/// is AuthorizationSettings | DatabaseSettings. The last three steps return nothing and add
		/// no flag, so a failure there cannot be seen in the result.
		/// </summary>
		public static SettingsOptions LoadGeneralSettings(string webmonPath, SettingsData target)
		{
			// Built outside any try, so an exception from this constructor reaches the caller
			// instead of becoming None. The helper is shared by the activity-logging,
			// miscellaneous and proxy-array steps.
			var configDbHelper = new ConfigDBHelper(webmonPath);

			var result = SettingsOptions.None;
			result |= LoadAuthorizationSettings(webmonPath, target);
			result |= LoadAutoUpdateSettings(webmonPath, target);
			result |= LoadDatabaseSettings(webmonPath, target);
			result |= LoadNotificationsSettings(webmonPath, target);
			result |= LoadActivityLoggingSettings(configDbHelper, target);
			result |= LoadMiscellaneousSettings(configDbHelper, target);

			LoadProxyArraySettings(configDbHelper, webmonPath, target);
			SetLoggingStatus(webmonPath, target);
			SetLicenseKey(webmonPath, target);
			return result;
		}

		/// <summary>
		/// Has three outcomes. If the logging file exists, it is deserialized. If it is absent,
		/// defaults are built with Enabled status and empty lists. If reading fails, only Status is
		/// set to Enabled.
		/// </summary>
		private static void SetLoggingStatus(string webmonPath, SettingsData target)
		{
			Logger.Write("Setting the Logging status");
			try
			{
				var serializer = new DataContractSerializerUtility<LoggingOptions>();
				var path = Path.Combine(webmonPath, Resources.FileName_LoggingSettings);

				if (File.Exists(path))
				{
					target.LoggingOptions = serializer.Deserialize(path);
					Logger.Write("Logging status was set successfully");
				}
				else
				{
					// Every collection is given an empty sequence here. The catch path below
					// assigns none of them and leaves them at the LoggingOptions defaults.
					target.LoggingOptions = new LoggingOptions
					{
						Status = LoggingStatus.Enabled,
						ExcludedEntities = Enumerable.Empty<LoggingEntity>(),
						ExcludedCategories = Enumerable.Empty<string>(),
						ExcludedDomains = Enumerable.Empty<string>(),
						FullUrlEntities = Enumerable.Empty<LoggingEntity>(),
						FullUrlCategories = Enumerable.Empty<string>(),
						FullUrlDomains = Enumerable.Empty<string>()
					};
					Logger.Write("Logging status file {0} not found. Created defaults", path);
				}
			}
			catch (Exception exception)
			{
				target.LoggingOptions = new LoggingOptions { Status = LoggingStatus.Enabled };
				Logger.Write("Status was set to enabled. Failed to read old logging status: {0}", exception);
			}
		}

		/// <summary>
		/// Opens its own ConfigDBHelper inside the try, so a constructor failure is caught here as
		/// well. On failure LicenseKey is left unchanged and nothing tells the caller.
		/// </summary>
		private static void SetLicenseKey(string webmonPath, SettingsData target)
		{
			Logger.Write("Start loading license key");
			try
			{
				var configDbHelper = new ConfigDBHelper(webmonPath);
				target.LicenseKey = configDbHelper.GetItemValue(Resources.DbItemName_LicenseKey);
				Logger.Write("Old LicenseKey was successfully red");
			}
			catch (Exception exception)
			{
				Logger.Write("Failed to read old license key: {0}", exception);
			}
		}

		/// <summary>
		/// Has no File.Exists check, unlike the logging, agent and remote-filtering loaders, so the
		/// serializer's handling of a missing file decides the outcome. Any exception gives None.
		/// </summary>
		private static SettingsOptions LoadAuthorizationSettings(string webmonPath, SettingsData target)
		{
			Logger.Write("Start loading authorization settings");
			try
			{
				var serializer = new DataContractSerializerUtility<AuthenticationSettings>();
				var path = Path.Combine(webmonPath, Resources.FileName_AuthenticationSettings);

				target.AuthorizationSettings = serializer.Deserialize(path);

				Logger.Write("Authorization settings were loaded successfully");
				return SettingsOptions.AuthorizationSettings;
			}
			catch (Exception exception)
			{
				Logger.Write("Failed to load authorization settings: {0}", exception);
				return SettingsOptions.None;
			}
		}

		/// <summary>
		/// Builds one pair per value that Enum.GetValues returns for EngineType, so a new enum
		/// member is picked up with no change here. ToList forces every engine lookup to run inside
		/// the try, so a failure for any one engine discards the whole list and gives None.
		/// </summary>
		private static SettingsOptions LoadAutoUpdateSettings(string webmonPath, SettingsData target)
		{
			Logger.Write("Start loading autoupdate settings");
			try
			{
				target.AutoUpdateSettings = Enum.GetValues(typeof(EngineType)).Cast<EngineType>().Select(et => new KeyValuePair<EngineType, EngineAutoUpdateSettings>(et, EnginesAutoUpdateDbRetriever.GetEngineSettings(webmonPath, et))).ToList();

				Logger.Write("AutoUpdate settings were loaded successfully");
				return SettingsOptions.AutoUpdateSettings;
			}
			catch (Exception exception)
			{
				Logger.Write("Failed to load autoupdate settings: {0}", exception);

				return SettingsOptions.None;
			}
		}

		/// <summary>
		/// Deserializes the database settings file directly. Any exception, including one caused by
		/// a missing file, gives None and leaves DatabaseSettings unassigned.
		/// </summary>
		private static SettingsOptions LoadDatabaseSettings(string webmonPath, SettingsData target)
		{
			Logger.Write("Start loading database settings");
			try
			{
				var serializer = new DataContractSerializerUtility<DatabaseSettings>();
				var path = Path.Combine(webmonPath, Resources.FileName_DatabaseSettings);

				target.DatabaseSettings = serializer.Deserialize(path);

				Logger.Write("Database settings were loaded successfully");
				return SettingsOptions.DatabaseSettings;
			}
			catch (Exception exception)
			{
				Logger.Write("Failed to load database settings: {0}", exception);
				return SettingsOptions.None;
			}
		}

		/// <summary>
		/// All reading is done in GetNotificationData. Any exception from the database or the
		/// recipients query gives None and leaves NotificationsSettings unassigned.
		/// </summary>
		private static SettingsOptions LoadNotificationsSettings(string webmonPath, SettingsData target)
		{
			Logger.Write("Start loading notifications settings");
			try
			{
				target.NotificationsSettings = GetNotificationData(webmonPath);

				Logger.Write("Notifications settings were loaded successfully");
				return SettingsOptions.NotificationsSettings;
			}
			catch (Exception exception)
			{
				Logger.Write("Failed to load notifications settings: {0}", exception);
				return SettingsOptions.None;
			}
		}

		/// <summary>
		/// Runs retention first and then anonymization. Both log and rethrow, so a failure in
		/// either one gives None here. If retention fails, anonymization is never attempted.
		/// </summary>
		private static SettingsOptions LoadActivityLoggingSettings(ConfigDBHelper dbHelper, SettingsData target)
		{
			Logger.Write("Start loading activity logging settings");
			try
			{
				LoadDataRetentionSettings(dbHelper, target);
				LoadAnonimizationSettings(dbHelper, target);
				Logger.Write("Logging settings were loaded successfully");
				return SettingsOptions.ActivityLoggingSettings;
			}
			catch (Exception exception)
			{
				Logger.Write("Failed to load activity logging settings: {0}", exception);
				return SettingsOptions.None;
			}
		}

		/// <summary>
		/// Five database items are read in order. If one read throws, the flag is dropped for all
		/// of them, but the values assigned before that read remain on target.
		/// </summary>
		private static SettingsOptions LoadMiscellaneousSettings(ConfigDBHelper dbHelper, SettingsData target)
		{
			Logger.Write("Start loading miscellaneous settings");
			try
			{
				target.RemoteFilteringFileVersion = dbHelper.GetItemIntValue(Resources.DbItemName_RemoteFilteringFileVersion);
				target.IISExpressProcessInfo = dbHelper.GetItemValue(Resources.DbItemName_IISExpressProcessInfo);
				target.DalUpdateStatus = dbHelper.GetItemIntValue(Resources.DbItemName_DalUpdateStatus);
				target.FileScanningCacheSettings = dbHelper.GetItemIntValue(Resources.DbItemName_FileScanningCache);
				// The stored language text goes through StringToSupportedLanguages, which falls
				// back to English for unrecognised values instead of throwing.
				target.SupportedLanguagesSettings = StringToSupportedLanguages(dbHelper.GetItemValue(Resources.DbItemName_UserPagesLanguage));

				Logger.Write("Miscellaneous settings were loaded successfully");
				return SettingsOptions.MiscellaneousSettings;
			}
			catch (Exception exception)
			{
				Logger.Write("Failed to load miscellaneous settings: {0}", exception);
				return SettingsOptions.None;
			}
		}

		/// <summary>
		/// Logs the detail and rethrows, so the caller LoadActivityLoggingSettings both records the
		/// cause and reports the area as failed. DataRetentionSettings may already be set when the
		/// detailed value fails.
		/// </summary>
		private static void LoadDataRetentionSettings(ConfigDBHelper dbHelper, SettingsData target)
		{
			Logger.Write("Start loading data retention settings");
			try
			{
				target.DataRetentionSettings = dbHelper.GetItemIntValue(Resources.DbItemName_DataRetention);
				target.DetailedDataRetentionSettings = dbHelper.GetItemIntValue(Resources.DbItemName_DetailedDataRetention);

				Logger.Write("Data retention settings were loaded successfully");
			}
			catch (Exception exception)
			{
				Logger.Write("Failed to load data retention settings: {0}", exception);
				throw;
			}
		}

		/// <summary>
		/// Reads the address from the database only when the proxy settings file is missing; when
		/// that file exists, ProxyArrayIpAddress is not assigned here. Errors are logged only and
		/// add no flag.
		/// </summary>
		private static void LoadProxyArraySettings(ConfigDBHelper dbHelper, string webmonPath, SettingsData target)
		{
			Logger.Write("Start loading proxy array settings");
			try
			{
				var path = Path.Combine(webmonPath, Resources.FileName_ProxySettings);

				if (!File.Exists(path))
				{
					target.ProxyArrayIpAddress = dbHelper.GetItemValue(Resources.DbItemName_ProxyArray);
				}

				Logger.Write("Proxy array settings were loaded successfully");
			}
			catch (Exception exception)
			{
				Logger.Write("Failed to load proxy array settings: {0}", exception);
			}
		}

		/// <summary>
		/// Builds the anonymization settings from three database items, then forces Enabled to
		/// false when either password is empty. For example, status true with a first password of
		/// "a" and an empty second password ends with Enabled false. Rethrows after logging so the
		/// caller returns None.
		/// </summary>
		private static void LoadAnonimizationSettings(ConfigDBHelper dbHelper, SettingsData target)
		{
			Logger.Write("Start loading anonimization settings");
			try
			{
				target.AnonimizationSettings = new AnonimizationSettings
				{
					Enabled = dbHelper.GetItemBoolValue(Resources.DbItemName_AnonymizationStatus),
					FirstPassword = dbHelper.GetItemValue(Resources.DbItemName_AnonymizationFirstPassword),
					SecondPassword = dbHelper.GetItemValue(Resources.DbItemName_AnonymizationSecondPassword)
				};

				if (target.AnonimizationSettings.Enabled && !AreAnonimizationPasswordsValid(target.AnonimizationSettings))
				{
					target.AnonimizationSettings.Enabled = false;
				}

				Logger.Write("Anonimization settings were loaded successfully");
			}
			catch (Exception exception)
			{
				Logger.Write("Failed to load anonimization settings: {0}", exception);
				throw;
			}
		}

		/// <summary>
		/// Both passwords must pass the IsNullOrEmpty extension check negatively; one missing
		/// password fails the pair.
		/// </summary>
		private static bool AreAnonimizationPasswordsValid(AnonimizationSettings settings)
		{
			return !settings.FirstPassword.IsNullOrEmpty() && !settings.SecondPassword.IsNullOrEmpty();
		}

		/// <summary>
		/// Each of the four loaders returns true only if it loaded at least one policy without
		/// error. Bitwise OR on bool does not short-circuit, so all four always run. The result is
		/// Policies if any kind had a policy, and None if all four were empty or failed.
		/// </summary>
		public static SettingsOptions LoadInternetPoliciesSettings(string webmonPath, SettingsData target)
		{
			bool success = LoadWebFilteringPolicies(webmonPath, target);
			success |= LoadWebBrowsingPolicies(webmonPath, target);
			success |= LoadInstantMessagingPolicies(webmonPath, target);
			success |= LoadStreamingMediaPolicies(webmonPath, target);
			return success ? SettingsOptions.Policies : SettingsOptions.None;
		}

		/// <summary>
		/// An empty list is still stored on target but returns false. A null result makes Any throw
		/// ArgumentNullException, which is caught and also returns false.
		/// </summary>
		private static bool LoadWebFilteringPolicies(string webmonPath, SettingsData target)
		{
			Logger.Write("Start loading webfiltering policies");

			try
			{
				var policyLoader = new WebFilteringPolicyLoader(webmonPath);
				target.WebFilteringPoliciesSettings = policyLoader.GetAllPolicies();

				Logger.Write("WebFiltering policies were loaded successfully");
				return target.WebFilteringPoliciesSettings.Any();
			}
			catch (Exception exception)
			{
				Logger.Write("Failed to load webfiltering policies: {0}", exception);
				return false;
			}
		}

		/// <summary>
		/// Follows the same pattern as the web filtering loader: the property is set on success,
		/// and true is returned only for a non-empty list.
		/// </summary>
		private static bool LoadWebBrowsingPolicies(string webmonPath, SettingsData target)
		{
			Logger.Write("Start loading webbrowsing policies");

			try
			{
				var policyLoader = new WebBrowsingPolicyLoader(webmonPath);
				target.WebBrowsingPoliciesSettings = policyLoader.GetAllPolicies();

				Logger.Write("WebBrowsing policies were loaded successfully");
				return target.WebBrowsingPoliciesSettings.Any();
			}
			catch (Exception exception)
			{
				Logger.Write("Failed to load webbrowsing policies: {0}", exception);
				return false;
			}
		}

		/// <summary>
		/// Follows the same pattern: any exception or an empty list makes this kind count as absent
		/// in LoadInternetPoliciesSettings.
		/// </summary>
		private static bool LoadInstantMessagingPolicies(string webmonPath, SettingsData target)
		{
			Logger.Write("Start loading instantMessaging policies");

			try
			{
				var policyLoader = new IMPoliciesLoader(webmonPath);
				target.IMControlPoliciesSettings = policyLoader.GetAllPolicies();

				Logger.Write("InstantMessaging policies were loaded successfully");
				return target.IMControlPoliciesSettings.Any();
			}
			catch (Exception exception)
			{
				Logger.Write("Failed to load instantMessaging policies: {0}", exception);
				return false;
			}
		}

		/// <summary>
		/// Follows the same pattern as the other three policy kinds joined by
		/// LoadInternetPoliciesSettings.
		/// </summary>
		private static bool LoadStreamingMediaPolicies(string webmonPath, SettingsData target)
		{
			Logger.Write("Start loading StreamingMedia policies");

			try
			{
				var policyLoader = new SMPoliciesLoader(webmonPath);
				target.StreamingMediaPoliciesSettings = policyLoader.GetAllPolicies();

				Logger.Write("StreamingMedia policies were loaded successfully");
				return target.StreamingMediaPoliciesSettings.Any();
			}
			catch (Exception exception)
			{
				Logger.Write("Failed to load StreamingMedia policies: {0}", exception);
				return false;
			}
		}

		/// <summary>
		/// A load that succeeds but finds no policies returns None, the same as a failure, though
		/// SecurityPoliciesSettings is still assigned.
		/// </summary>
		public static SettingsOptions LoadSecurityPoliciesSettings(string webmonPath, SettingsData target)
		{
			Logger.Write("Start loading security policies");

			try
			{
				var policyLoader = new SecurityPolicyLoader(webmonPath);
				target.SecurityPoliciesSettings = policyLoader.GetAllPolicies();

				Logger.Write("Security Policies were loaded successfully");
				return target.SecurityPoliciesSettings.Any() ? SettingsOptions.Policies : SettingsOptions.None;
			}
			catch (Exception exception)
			{
				Logger.Write("Failed to load SecurityPolicies: {0}", exception);
				return SettingsOptions.None;
			}
		}

		/// <summary>
		/// Same rule as the security policies: Policies only for a non-empty list, otherwise None,
		/// with the list stored either way.
		/// </summary>
		public static SettingsOptions LoadDownloadPoliciesSettings(string webmonPath, SettingsData target)
		{
			Logger.Write("Start loading DownloadControlPolicies");

			try
			{
				var policyLoader = new DownloadControlPoliciesLoader(webmonPath);
				target.DownloadPoliciesSettings = policyLoader.GetAllPolicies();

				Logger.Write("DownloadControlPolicies were loaded successfully");
				return target.DownloadPoliciesSettings.Any() ? SettingsOptions.Policies : SettingsOptions.None;
			}
			catch (Exception exception)
			{
				Logger.Write("Failed to load DownloadControlPolicies: {0}", exception);
				return SettingsOptions.None;
			}
		}

		/// <summary>
		/// Unlike the list-based policy loaders, a successful load returns Policies whatever the
		/// blacklist contains.
		/// </summary>
		public static SettingsOptions LoadAlwaysBlockedSettings(string webmonPath, SettingsData target)
		{
			Logger.Write("Start loading AlwaysBlockedPolicy");

			try
			{
				var policyLoader = new BlacklistLoader(webmonPath);
				target.BlacklistPolicySettings = policyLoader.GetBlacklistPolicy();

				Logger.Write("AlwaysBlockedPolicy was loaded successfully");
				return SettingsOptions.Policies;
			}
			catch (Exception exception)
			{
				Logger.Write("Failed to load AlwaysBlockedPolicy: {0}", exception);
				return SettingsOptions.None;
			}
		}

		/// <summary>
		/// Mirrors LoadAlwaysBlockedSettings for the whitelist: success alone yields Policies.
		/// </summary>
		public static SettingsOptions LoadAlwaysAllowedSettings(string webmonPath, SettingsData target)
		{
			Logger.Write("Start loading AlwaysAllowedPolicy");

			try
			{
				var policyLoader = new WhitelistLoader(webmonPath);
				target.WhitelistPolicySettings = policyLoader.GetWhitelistPolicy();

				Logger.Write("AlwaysAllowedPolicy was loaded successfully");
				return SettingsOptions.Policies;
			}
			catch (Exception exception)
			{
				Logger.Write("Failed to load AlwaysAllowedPolicy: {0}", exception);
				return SettingsOptions.None;
			}
		}

		/// <summary>
		/// The file is GZip-compressed data-contract content. A missing file is not an error:
		/// RemotePolicies is still returned and RemoteFilteringPolicies is left as it was. The
		/// result is copied into a new list, so a null result throws ArgumentNullException and
		/// gives None.
		/// </summary>
		public static SettingsOptions LoadRemoteFilteringPoliciesSettings(string webmonPath, SettingsData target)
		{
			Logger.Write("Start loading RemoteFilteringPolicies");

			try
			{
				var serializer = new GZipDataContractSerializerUtility<List<RemoteFilteringPolicyData>>();
				var path = Path.Combine(webmonPath, Resources.FileName_RemoteFilteringPolicies);

				if (File.Exists(path))
				{
					var remoteFilteringPolicies = serializer.Deserialize(path);
					target.RemoteFilteringPolicies = new List<RemoteFilteringPolicyData>(remoteFilteringPolicies);
					Logger.Write("RemoteFilteringPolicies were loaded successfully");
				}
				else
				{
					Logger.Write("RemoteFilteringPolicies file {0} not found.", path);
				}

				return SettingsOptions.RemotePolicies;
			}
			catch (Exception exception)
			{
				Logger.Write("Failed to load RemoteFilteringPolicies: {0}", exception);
				return SettingsOptions.None;
			}
		}

		/// <summary>
		/// Uses a direct cast, so a result of the wrong type throws InvalidCastException. A null
		/// result passes the cast but fails on ActionAlerts. Both cases give None.
		/// </summary>
		public static SettingsOptions LoadAlertSettings(string webmonPath, SettingsData target)
		{
			Logger.Write("Start loading alerts");

			try
			{
				var path = Path.Combine(webmonPath, Resources.FileName_AlertsSettings);
				var actionAlertsSettingsList = (ActionAlertsSettingsList)Serializer.DeserializeObject(path, typeof(ActionAlertsSettingsList));
				target.ActionAlertSettings = actionAlertsSettingsList.ActionAlerts;

				Logger.Write("Alerts were loaded successfully");
				return SettingsOptions.Policies;
			}
			catch (Exception exception)
			{
				Logger.Write("Failed to load Alerts: {0}", exception);
				return SettingsOptions.None;
			}
		}

		/// <summary>
		/// The as cast yields null instead of throwing on a type mismatch, so the search settings
		/// may be stored as null while the flag is still returned. They are assigned before the
		/// database read, so a failure in the safe-search item returns None but keeps them set.
		/// </summary>
		public static SettingsOptions LoadSearchSettings(string webmonPath, SettingsData target)
		{
			Logger.Write("Start loading SearchSettings");

			try
			{
				var path = Path.Combine(webmonPath, Resources.FileName_SearchSettings);
				var searchTermsMonitoringSettings = Serializer.DeserializeObject(path, typeof(SearchTermsMonitoringSettings)) as SearchTermsMonitoringSettings;
				target.SearchTermsMonitoringSettings = searchTermsMonitoringSettings;
				var configDbHelper = new ConfigDBHelper(webmonPath);

				target.IsSafeSearchEnabled = configDbHelper.GetItemBoolValue(Resources.DbItemName_EnforceSafeSearch);

				Logger.Write("SearchSettings were loaded successfully");
				return SettingsOptions.SearchTermsSettings;
			}
			catch (Exception exception)
			{
				Logger.Write("Failed to load SearchSettings: {0}", exception);
				return SettingsOptions.None;
			}
		}

		/// <summary>
		/// Reads each engine switch and the notification data from one
		/// SecurityEnginesSettingsLoader. The antivirus dictionary is rebuilt each call with
		/// exactly three keys. One failing query gives None but keeps the values assigned before
		/// it.
		/// </summary>
		public static SettingsOptions LoadSecurityEnginesSettings(string webmonPath, SettingsData target)
		{
			Logger.Write("Start loading SecurityEnginesSettings");

			try
			{
				var loader = new SecurityEnginesSettingsLoader(webmonPath);
				target.IsThreatTrackEnabled = loader.IsThreatTrackEnabled();
				target.IsAntiphishingEnabled = loader.IsAntiphishingEnabled();
				target.MaliciousNotificationSettings = loader.GetMaliciousNotificationData();
				target.IsWebCategorizationEnabled = loader.IsWebGradeEnabled();
				target.IsWebGradeOnlineLookupEnabled = loader.IsWebGradeOnlineLookupEnabled();

				target.AntivirusEngineStateSettings = new Dictionary<AntivirusEngine, bool>();
				target.AntivirusEngineStateSettings[AntivirusEngine.BitDefender] = loader.IsBitDefenderEnabled();
				target.AntivirusEngineStateSettings[AntivirusEngine.Vipre] = loader.IsVipreEnabled();
				target.AntivirusEngineStateSettings[AntivirusEngine.Kaspersky] = loader.IsKasperskyEnabled();

				target.KasperskyScanningEngineOptions = loader.GetKasperskySettings();

				Logger.Write("SecurityEnginesSettings were loaded successfully");
				return SettingsOptions.SecurityEnginesSettings;
			}
			catch (Exception exception)
			{
				Logger.Write("Failed to load SecurityEnginesSettings: {0}", exception);
				return SettingsOptions.None;
			}
		}

		/// <summary>
		/// A missing file is logged and still returns the flag, with AgentListenerSettings left
		/// unassigned. Only a read or deserialize failure gives None.
		/// </summary>
		public static  SettingsOptions LoadAgentListenerSettings(string webmonPath, SettingsData target)
		{
			Logger.Write("Start loading AgentListenerSettings");
			try
			{
				var serializer = new DataContractSerializerUtility<AgentListenerSettings>();
				var path = Path.Combine(webmonPath, Resources.FileName_AgentListenerSettings);

				if (File.Exists(path))
				{
					target.AgentListenerSettings = serializer.Deserialize(path);
					Logger.Write("AgentListenerSettings were loaded successfully");
				}
				else
				{
					Logger.Write("AgentListenerSettings file {0} not found.", path);
				}

				return SettingsOptions.AgentListenerSettings;
			}
			catch (Exception exception)
			{
				Logger.Write("Failed to load AgentListenerSettings: {0}", exception);
				return SettingsOptions.None;
			}
		}

		/// <summary>
		/// Same rule as the agent listener: the file is optional, and only an exception while
		/// reading it gives None.
		/// </summary>
		public static  SettingsOptions LoadAgentsInfoData(string webmonPath, SettingsData target)
		{
			Logger.Write("Start loading AgentsInfoData");
			try
			{
				var serializer = new DataContractSerializerUtility<List<AgentInfo>>();
				var path = Path.Combine(webmonPath, Resources.FileName_AgentsInfoData);

				if (File.Exists(path))
				{
					target.AgentsInfoData = serializer.Deserialize(path);
					Logger.Write("AgentsInfoData were loaded successfully");
				}
				else
				{
					Logger.Write("AgentsInfoData file {0} not found.", path);
				}

				return SettingsOptions.AgentsInfoData;
			}
			catch (Exception exception)
			{
				Logger.Write("Failed to load AgentsInfoData: {0}", exception);
				return SettingsOptions.None;
			}
		}

		/// <summary>
		/// One proxy configuration file feeds four properties in order. A null result from the as
		/// cast throws inside GetProxySettings and gives None. If a later step fails, the
		/// properties set before it remain on target.
		/// </summary>
		public static  SettingsOptions LoadProxySettings(string webmonPath, SettingsData target)
		{
			Logger.Write("Start loading proxy settings");
			try
			{
				var path = Path.Combine(webmonPath, Resources.FileName_ProxySettings);

				var proxyConfiguration = Serializer.DeserializeObject(path, typeof(ProxyConfiguration)) as ProxyConfiguration;
				target.ProxySettings = GetProxySettings(proxyConfiguration);
				target.ProxyHttpsSettings = GetProxyHttpsSettings(proxyConfiguration, webmonPath);
				target.ProxyCacheSettings = GetProxyCacheSettings(proxyConfiguration);
				target.ExternalInterface = proxyConfiguration.ExternalInterface;

				Logger.Write("ProxySettings were loaded successfully");
				return SettingsOptions.ProxySettings;
			}
			catch (Exception exception)
			{
				Logger.Write("Failed to load ProxySettings: {0}", exception);
				return SettingsOptions.None;
			}
		}

		private static ProxySettingsData GetProxySettings(ProxyConfiguration proxyConfiguration)
		{
			var proxySettingsData = new ProxySettingsData
			{
				Interface = proxyConfiguration.ProxyInterface,
				Port = proxyConfiguration.PortNumber,
				ListenToAllInterfaces = string.Compare(proxyConfiguration.ProxyInterface, "0.0.0.0", true) == 0,
				UseWPADService = proxyConfiguration.UseWPADService,
				WPADType = proxyConfiguration.UseProxyAsIP ? WPADListeningType.PublishIP : WPADListeningType.PublishHostName,
				AuthenticationEnabled = !(string.Compare(proxyConfiguration.AuthenticationType, "None", true) == 0),
				AuthenticationType = StringToAuthenticationType(proxyConfiguration.AuthenticationType),
				IPsThatWillNotBeAuthenticated = proxyConfiguration.IPsThatWillNotBeAuthenticated,
				ChainedProxyData = new ChainedProxyData
				{
					Enabled = !string.IsNullOrWhiteSpace(proxyConfiguration.ChainedProxyName),
					Name = proxyConfiguration.ChainedProxyName,
					Port = proxyConfiguration.ChainedProxyPort,
					UseAlternativeCredentials = !string.IsNullOrWhiteSpace(proxyConfiguration.ChainedProxyUserName),
					Username = proxyConfiguration.ChainedProxyUserName,
					Password = proxyConfiguration.ChainedProxyEncryptedPassword
				}
			};

			return proxySettingsData;
		}

		/// <summary>
		/// Only "Negotiate" in any case maps to Integrated. Anything else, including "None", null
		/// or an unknown value, maps to Basic, so AuthenticationEnabled is what tells whether
		/// authentication is on.
		/// </summary>
		private static ProxyAuthenticationType StringToAuthenticationType(string type)
		{
			if (string.Compare(type, "Negotiate", true) == 0)
			{
				return ProxyAuthenticationType.Integrated;
			}
			return ProxyAuthenticationType.Basic;
		}

		/// <summary>
		/// Copies the HTTPS fields from the configuration file but reads DisplayWarning from the
		/// database through its own ConfigDBHelper. An exception from either source propagates to
		/// LoadProxySettings.
		/// </summary>
		private static ProxyHttpsSettingsData GetProxyHttpsSettings(ProxyConfiguration proxyConfiguration,
			string webmonPath)
		{
			var dbHelper = new ConfigDBHelper(webmonPath);

			var proxyHttpsSettingsData = new ProxyHttpsSettingsData
			{
				InspectionEnabled = proxyConfiguration.EnableHTTPSInspection,
				BlockExpiredCertificates = proxyConfiguration.BlockExpiredCertificates,
				ExpiredCertExtendedValidityDays = proxyConfiguration.ExpiredCertExtendedValidityDays,
				BlockNotYetValidCertificates = proxyConfiguration.BlockNotYetValidCertificates,
				CheckForCertificateRevocation = proxyConfiguration.CheckForCertificateRevocation,
				DisplayWarning = dbHelper.GetItemBoolValue(Resources.DbItemName_WarningPageStatus),
				DomainsExcepted = proxyConfiguration.DomainsExceptedFromHTTPSInspection,
				UsersExcepted = proxyConfiguration.UsersExceptedFromHTTPSInspection,
				IPsExcepted = proxyConfiguration.UserIPsExceptedFromHTTPSInspection,
				CACertificate = GetCertificateInformation(proxyConfiguration.RawCACertificate),
				SslProtocolForRemoteServers = proxyConfiguration.SslProtocolForRemoteServers
			};

			return proxyHttpsSettingsData;
		}

		/// <summary>
		/// Null bytes give an empty information object. Bytes that fail to parse are logged and
		/// also give an empty object, because RawCACertificate is set only after parsing succeeds.
		/// Only CryptographicException is caught here; any other exception propagates to
		/// LoadProxySettings.
		/// </summary>
		private static CACertificateInformation GetCertificateInformation(byte[] rawCACertificate)
		{
			var result = new CACertificateInformation();
			if (rawCACertificate != null)
			{
				try
				{
					var certificate = new X509Certificate2(rawCACertificate);

					result.RawCACertificate = rawCACertificate;
					// Replace removes every "CN=" in the distinguished name, so "CN=Proxy CA"
					// becomes "Proxy CA".
					result.IssuerName = certificate.IssuerName.Name.Replace("CN=", "");
					result.EffectiveDate = certificate.GetEffectiveDateString();
					result.ExpirationDateString = certificate.GetExpirationDateString();
				}
				catch (System.Security.Cryptography.CryptographicException exception)
				{
					Logger.Write("Failed to load Certificate Information: {0}", exception);
				}
			}

			return result;
		}

		/// <summary>
		/// Copies the three cache fields straight across with no conversion.
		/// </summary>
		private static ProxyCacheSettingsData GetProxyCacheSettings(ProxyConfiguration proxyConfiguration)
		{
			var proxySettingsData = new ProxyCacheSettingsData
			{
				Enabled = proxyConfiguration.IsCacheActive,
				MaxSizeKb = proxyConfiguration.MaxCacheSizeKb,
				Path = proxyConfiguration.ProxyCachePath
			};
			return proxySettingsData;
		}

		/// <summary>
		/// Reads the whole PAC file as text with the StreamReader default encoding detection. Only
		/// the exception message is logged here, not the full exception as elsewhere.
		/// </summary>
		public static SettingsOptions LoadProxyPac(string webmonPath, SettingsData target)
		{
			try
			{
				Logger.Write("Loading Proxypac.pac");
				string pathToProxyPac = Path.Combine(webmonPath, Resources.FilePath_ProxyPac);

				using (var streamReader = new StreamReader(pathToProxyPac))
				{
					target.ProxyPacContent = streamReader.ReadToEnd();
				}
				Logger.Write("Proxypac were loaded successfully");
				return SettingsOptions.ProxyPac;
			}
			catch (Exception exception)
			{
				Logger.Write("Failed to load ProxyPac: {0}", exception.Message);
				return SettingsOptions.None;
			}
		}

		/// <summary>
		/// Reads seven scalar items from the configuration database, then the recipient list with a
		/// direct query on the same connection string. Each row is converted with ToString, so a
		/// DBNull address becomes an empty string.
		/// </summary>
		private static NotificationsSettingsData GetNotificationData(string webmonPath)
		{
			var dbHelper = new ConfigDBHelper(webmonPath);
			var notificationsSettingsData = new NotificationsSettingsData
			{
				FromEmailAddress = dbHelper.GetItemValue(Resources.DbItemName_AlerterFromEmail),
				Name = dbHelper.GetItemValue(Resources.DbItemName_AlerterServerName),
				Port = dbHelper.GetItemIntValue(Resources.DbItemName_AlerterServerPort),
				RequiresAuthentication = dbHelper.GetItemBoolValue(Resources.DbItemName_AlerterRequiresAuthen),
				Username = dbHelper.GetItemValue(Resources.DbItemName_AlerterUsername),
				Password = GetNotificationsPassword(dbHelper),
				EnableSsl = dbHelper.GetItemBoolValue(Resources.DbItemName_AlerterEnableSsl)
			};

			notificationsSettingsData.RecipientsEmails = new SQLiteDbHelper(dbHelper.ConnectionString).ReadData(dataReader => dataReader["email_address"].ToString(), "select email_address from tb_NotificationEmailList", new SQLiteParameter[0]);

			return notificationsSettingsData;
		}

		/// <summary>
		/// A stored value equal to "&lt;DummyPassword&gt;", ignoring case, is returned as an empty
		/// string. Any other value, including null, is returned unchanged.
		/// </summary>
		private static string GetNotificationsPassword(ConfigDBHelper dbHelper)
		{
			var password = dbHelper.GetItemValue(Resources.DbItemName_AlerterPassword);
			return string.Compare(password, "<DummyPassword>", StringComparison.InvariantCultureIgnoreCase) == 0 ? string.Empty : password;
		}

		/// <summary>
		/// Each language matches either its lowercase display name or the enum member name, both
		/// compared ignoring case. Checks run top to bottom and the first match wins. "Simplified
		/// Chinese" and "SIMPLIFIEDCHINESE" both give SimplifiedChinese. Null, empty or unknown
		/// text falls through to English.
		/// </summary>
		private static SupportedLanguages StringToSupportedLanguages(string language)
		{
			if (string.Compare(language, "english", true) == 0
				|| string.Compare(language, SupportedLanguages.English.ToString(), true) == 0)
			{
				return SupportedLanguages.English;
			}
			if (string.Compare(language, "simplified chinese", true) == 0
				|| string.Compare(language, SupportedLanguages.SimplifiedChinese.ToString(), true) == 0)
			{
				return SupportedLanguages.SimplifiedChinese;
			}
			if (string.Compare(language, "traditional chinese", true) == 0
				|| string.Compare(language, SupportedLanguages.TraditionalChinese.ToString(), true) == 0)
			{
				return SupportedLanguages.TraditionalChinese;
			}
			if (string.Compare(language, "french", true) == 0
				|| string.Compare(language, SupportedLanguages.French.ToString(), true) == 0)
			{
				return SupportedLanguages.French;
			}
			if (string.Compare(language, "german", true) == 0
				|| string.Compare(language, SupportedLanguages.German.ToString(), true) == 0)
			{
				return SupportedLanguages.German;
			}
			if (string.Compare(language, "italian", true) == 0
				|| string.Compare(language, SupportedLanguages.Italian.ToString(), true) == 0)
			{
				return SupportedLanguages.Italian;
			}
			if (string.Compare(language, "russian", true) == 0
				|| string.Compare(language, SupportedLanguages.Russian.ToString(), true) == 0)
			{
				return SupportedLanguages.Russian;
			}
			if (string.Compare(language, "spanish", true) == 0
				|| string.Compare(language, SupportedLanguages.Spanish.ToString(), true) == 0)
			{
				return SupportedLanguages.Spanish;
			}
			if (string.Compare(language, "arabic", true) == 0
				|| string.Compare(language, SupportedLanguages.Arabic.ToString(), true) == 0)
			{
				return SupportedLanguages.Arabic;
			}
			if (string.Compare(language, "dutch", true) == 0
				|| string.Compare(language, SupportedLanguages.Dutch.ToString(), true) == 0)
			{
				return SupportedLanguages.Dutch;
			}
			if (string.Compare(language, "portugese", true) == 0
				|| string.Compare(language, SupportedLanguages.Portugese.ToString(), true) == 0)
			{
				return SupportedLanguages.Portugese;
			}
			if (string.Compare(language, "polish", true) == 0
				|| string.Compare(language, SupportedLanguages.Spanish.ToString(), true) == 0)
			{
				return SupportedLanguages.Polish;
			}
			if (string.Compare(language, "turkish", true) == 0
				|| string.Compare(language, SupportedLanguages.Turkish.ToString(), true) == 0)
			{
				return SupportedLanguages.Turkish;
			}
			if (string.Compare(language, "czech", true) == 0
				|| string.Compare(language, SupportedLanguages.Czech.ToString(), true) == 0)
			{
				return SupportedLanguages.Czech;
			}
			return SupportedLanguages.English;
		}
	}
}
