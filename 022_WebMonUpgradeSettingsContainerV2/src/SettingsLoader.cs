/*
 * Reads the settings files of an installed WebMon directory into one SettingsData object, one
 * group per public Load method. Each loader joins the install path with a file name from
 * Properties.Settings or Resources, deserializes the file, and assigns the result to a property of
 * target. It then returns the SettingsOptions flag for that section, or logs the exception and
 * returns None, so these methods do not let an exception escape. Group methods OR their parts'
 * flags together so the caller learns which sections reached target. Proxy configuration is not
 * stored as read but translated field by field into new proxy settings objects.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using WebMon.Upgrade.Common;


namespace WebMon.Upgrade.SettingsContainerV2015
{
	/// <summary>
	/// All members are static and keep no state of their own; the SettingsData passed in is the
	/// only shared state, and a section that fails partway can leave earlier assignments on it in
	/// place.
	/// </summary>
	class SettingsLoader
	{
		#region Reports settings

		/// <summary>
		/// Loads every report definition file from the Data subfolder into a new ReportsSettings
		/// list, then the custom report entries file from the same folder. Any failure, whether
		/// from the enumeration, a single report file or the entries file, is caught and gives
		/// None, but reports already added stay in target.ReportsSettings.
		/// </summary>
		public static SettingsOptions LoadReportSettings(string webmonPath, SettingsData target)
		{
			Logger.Write(@"Start loading reports settings");

			try
			{
				var reportDataFilePath = Path.Combine(webmonPath, @"Data");

				IEnumerable<string> reportFiles;
				// The filter tests the full path returned by EnumerateFiles, not just the file
				// name, and the listing order is whatever the file system yields.
				reportFiles = from fileName in Directory.EnumerateFiles(reportDataFilePath)
							  where fileName.Contains("Report_")
							  select fileName;

				// Replaced before the loop, so anything previously in ReportsSettings is discarded
				// even if loading then fails.
				target.ReportsSettings = new List<ReportData>();

				// One loader instance is reused for every report file; the entries loader below is
				// built with the same two namespace URIs so both kinds of file are read alike.
				var customNamespaceXmlLoader = new CustomNamespaceXmlLoader<ReportData>
											 (
													@"http://schemas.datacontract.org/2004/07/WebMon.Common",
													@"http://schemas.datacontract.org/2004/07/WebMon.Upgrade.SettingsContainerV2015"
											 );


				foreach (string reportFilePath in reportFiles)
				{
					target.ReportsSettings.Add(customNamespaceXmlLoader.GetObject(reportFilePath));
				}

				// Runs only after all report files loaded; an exception here still returns None
				// although the report list is already filled.
				target.CustomReportEntries = LoadReportsEntries(Path.Combine(reportDataFilePath, Resources.FileName_CustomReports));
				
				Logger.Write(@"Reports settings were loaded successfully");

				return SettingsOptions.ReportSettings;
			}
			catch (Exception ex)
			{
				Logger.Write(@"Failed to load reports settings: {0}", ex);
				return SettingsOptions.None;
			}
		}


		/// <summary>
		/// Has no catch of its own, so a missing or unreadable entries file throws into
		/// LoadReportSettings, whose handler turns it into None.
		/// </summary>
		private static ReportsEntries LoadReportsEntries(string pathToFile)
		{
			var customNamespaceXmlLoader = new CustomNamespaceXmlLoader<ReportsEntries>
											 (
													@"http://schemas.datacontract.org/2004/07/WebMon.Common",
													@"http://schemas.datacontract.org/2004/07/WebMon.Upgrade.SettingsContainerV2015"
											 );
			return customNamespaceXmlLoader.GetObject(pathToFile);
		}

		#endregion

		#region General settings

		/// <summary>
		/// Each part runs even if an earlier one failed, so the result flags exactly the parts that
		/// succeeded, for example AuthorizationSettings | MiscellaneousSettings when only activity
		/// logging failed.
		/// </summary>
		public static SettingsOptions LoadGeneralSettings(string webmonPath, SettingsData target)
		{
			SettingsOptions settingsOptions = SettingsOptions.None;

			settingsOptions |= LoadAuthorizationSettings(webmonPath, target);
			settingsOptions |= LoadActivityLoggingSettings(webmonPath, target);
			settingsOptions |= LoadMiscellaneousSettings(webmonPath, target);
			// Contributes no flag: a failure here is only logged, so the returned value cannot
			// show whether Licensing was set.
			LoadLicenseKey(webmonPath, target);

			return settingsOptions;
		}

		/// <summary>
		/// Same pattern as the other single-file loaders: a missing file surfaces as an exception
		/// from Deserialize and is reported as None, leaving the target property unchanged.
		/// </summary>
		private static SettingsOptions LoadAuthorizationSettings(string webmonPath, SettingsData target)
		{
			try
			{
				Logger.Write(@"Loading AuthorizationSettings");
				var authorizationSettingsUtility = new DataContractSerializerUtility<AuthorizationSettingsData>();
				string authorizationSettingsFile = Path.Combine(webmonPath, Properties.Settings.Default.AuthorizationSettingsFile);
				target.AuthorizationSettings = authorizationSettingsUtility.Deserialize(authorizationSettingsFile);
				
				Logger.Write(@"AuthorizationSettings were loaded successfully");

				return SettingsOptions.AuthorizationSettings;
			}
			catch (Exception ex)
			{
				Logger.Write(@"Failed to load AuthorizationSettings: {0}", ex);
				return SettingsOptions.None;
			}
		}

		private static SettingsOptions LoadActivityLoggingSettings(string webmonPath, SettingsData target)
		{
			try
			{
				Logger.Write(@"Loading ActivityLoggingSettings");
				var activityLoggingUtility = new DataContractSerializerUtility<ActivityLogging>();
				string activityLoggingSettingsFile = Path.Combine(webmonPath, Properties.Settings.Default.ActivityLoggingFile);
				target.ActivityLogging = activityLoggingUtility.Deserialize(activityLoggingSettingsFile);
				
				Logger.Write(@"ActivityLoggingSettings were loaded successfully");

				return SettingsOptions.ActivityLoggingSettings;
			}
			catch (Exception ex)
			{
				Logger.Write(@"Failed to load ActivityLoggingSettings: {0}", ex);
				return SettingsOptions.None;
			}
		}

		private static SettingsOptions LoadMiscellaneousSettings(string webmonPath, SettingsData target)
		{
			try
			{
				Logger.Write(@"Loading MiscellaneousSettings");
				var miscellaneousUtility = new DataContractSerializerUtility<Miscellaneous>();
				string miscellaneousSettingsFile = Path.Combine(webmonPath, Properties.Settings.Default.MiscellaneousSettingsFile);
				target.Miscellaneous = miscellaneousUtility.Deserialize(miscellaneousSettingsFile);
				
				Logger.Write(@"MiscellaneousSettings were loaded successfully");

				return SettingsOptions.MiscellaneousSettings;
			}
			catch (Exception ex)
			{
				Logger.Write(@"Failed to load MiscellaneousSettings: {0}", ex);
				return SettingsOptions.None;
			}
		}

		/// <summary>
		/// Unlike its siblings it returns nothing and swallows every exception after logging it.
		/// </summary>
		private static void LoadLicenseKey(string webmonPath, SettingsData target)
		{
			try
			{
				Logger.Write(@"Loading License Key");
				var licenseKey = new DataContractSerializerUtility<Licensing>();
				string licenseKeyFile = Path.Combine(webmonPath, Properties.Settings.Default.LicenseKeyFile);
				target.Licensing = licenseKey.Deserialize(licenseKeyFile);

				Logger.Write(@"LicenseKey was loaded successfully");
			}
			catch (Exception ex)
			{
				Logger.Write(@"Failed to load LicenseKey: {0}", ex);
			}
		}

		#endregion

		#region Core settings

		/// <summary>
		/// Proxy and database loading are independent; a proxy failure does not stop the database
		/// file being read.
		/// </summary>
		public static SettingsOptions LoadCoreSettings(string webmonPath, SettingsData target)
		{
			SettingsOptions settingsOptions = SettingsOptions.None;

			settingsOptions |= LoadProxySettings(webmonPath, target);
			settingsOptions |= LoadDatabaseSettings(webmonPath, target);

			return settingsOptions;
		}

		private static SettingsOptions LoadProxySettings(string webmonPath, SettingsData target)
		{
			try
			{
				Logger.Write(@"Loading Proxy Settings");

				string proxyConfigurationPath = Path.Combine(webmonPath, Properties.Settings.Default.NewProxyConfigurationFile);
				// Uses Serializer rather than DataContractSerializerUtility; a file holding
				// another type throws on the cast and is reported as None before SetProxyData
				// runs.
				var proxyConfiguration = (ProxyConfiguration)Serializer.DeserializeObject(proxyConfigurationPath, typeof(ProxyConfiguration));
				// If this throws partway, target keeps whichever proxy objects were already
				// replaced and the method still returns None.
				SetProxyData(proxyConfiguration, target);
				
				Logger.Write(@"Proxy Settings were loaded successfully");

				return SettingsOptions.ProxySettings;
			}
			catch (Exception ex)
			{
				Logger.Write(@"Failed to load Proxy Settings: {0}", ex);
				return SettingsOptions.None;
			}
		}

		private static SettingsOptions LoadDatabaseSettings(string webmonPath, SettingsData target)
		{
			try
			{
				Logger.Write(@"Loading Database Settings");
				var databaseUtility = new DataContractSerializerUtility<DatabaseSettings>();
				string databaseSettingsFile = Path.Combine(webmonPath, Properties.Settings.Default.DatabaseSettingsFile);
				target.DatabaseSettings = databaseUtility.Deserialize(databaseSettingsFile);
				
				Logger.Write(@"Database Settings were loaded successfully");

				return SettingsOptions.DatabaseSettings;
			}
			catch (Exception ex)
			{
				Logger.Write(@"Failed to load Database Settings: {0}", ex);
				return SettingsOptions.None;
			}
		}

		#endregion

		#region Advanced settings

		/// <summary>
		/// Includes the whole general group, then calls LoadLicenseKey again, so the license file
		/// is read twice and target.Licensing holds the second result.
		/// </summary>
		public static SettingsOptions LoadAdvancedSettings(string webmonPath, SettingsData target)
		{
			SettingsOptions settingsOptions = SettingsOptions.None;

			settingsOptions |= LoadGeneralSettings(webmonPath, target);
			settingsOptions |= LoadAutoUpdateSettings(webmonPath, target);
			settingsOptions |= LoadSecuritySettings(webmonPath, target);
			settingsOptions |= LoadNotificationSettings(webmonPath, target);
			settingsOptions |= LoadSearchesSettings(webmonPath, target);
			settingsOptions |= LoadAgentListenerSettings(webmonPath, target);
			settingsOptions |= LoadAgentInfoSettings(webmonPath, target);
			LoadLicenseKey(webmonPath, target);

			return settingsOptions;
		}

		private static SettingsOptions LoadAutoUpdateSettings(string webmonPath, SettingsData target)
		{
			try
			{
				Logger.Write(@"Loading AutoUpdate Settings");
				var autoUpdateSettingsUtility = new DataContractSerializerUtility<AutoUpdateSettings>();
				string autoUpdateSettingsFile = Path.Combine(webmonPath, Properties.Settings.Default.AutoUpdateSettingsFile);
				// This file is optional: when absent the property is left untouched yet the
				// AutoUpdateSettings flag is still returned; only an exception yields None.
				if (File.Exists(autoUpdateSettingsFile))
				{
					target.AutoUpdateSettings = autoUpdateSettingsUtility.Deserialize(autoUpdateSettingsFile);
					Logger.Write(@"AutoUpdate Settings were loaded successfully");
				}
				else
				{
					Logger.Write(@"AutoUpdate Settings file {0} not found.", autoUpdateSettingsFile);
				}

				return SettingsOptions.AutoUpdateSettings;
			}
			catch (Exception ex)
			{
				Logger.Write(@"Failed to load AutoUpdate Settings: {0}", ex);
				return SettingsOptions.None;
			}
		}

		private static SettingsOptions LoadSecuritySettings(string webmonPath, SettingsData target)
		{
			try
			{
				Logger.Write(@"Loading Security Settings");
				var securitySettingsUtility = new DataContractSerializerUtility<SecurityEnginesSettings>();
				string securitySettingsFile = Path.Combine(webmonPath, Properties.Settings.Default.SecurityEnginesSettingsFile);
				target.SecurityEnginesSettings = securitySettingsUtility.Deserialize(securitySettingsFile);
				
				Logger.Write(@"Security Settings were loaded successfully");

				return SettingsOptions.SecurityEnginesSettings;
			}
			catch (Exception ex)
			{
				Logger.Write(@"Failed to load Security Settings: {0}", ex);
				return SettingsOptions.None;
			}
		}

		private static SettingsOptions LoadNotificationSettings(string webmonPath, SettingsData target)
		{
			try
			{
				Logger.Write(@"Loading Notification Settings");
				var notificationSettingsUtility = new DataContractSerializerUtility<NotificationsSettingsData>();
				string notificationSettingsFile = Path.Combine(webmonPath, Properties.Settings.Default.NotificationsSettingsDataFile);
				target.NotificationsSettingsData = notificationSettingsUtility.Deserialize(notificationSettingsFile);
				
				Logger.Write(@"Notification Settings were loaded successfully");

				return SettingsOptions.NotificationsSettings;
			}
			catch (Exception ex)
			{
				Logger.Write(@"Failed to load Notification Settings: {0}", ex);
				return SettingsOptions.None;
			}
		}

		private static SettingsOptions LoadSearchesSettings(string webmonPath, SettingsData target)
		{
			try
			{
				Logger.Write(@"Loading Searches Settings");
				var searchTermsSettingsDataUtility = new DataContractSerializerUtility<SearchTermsSettingsData>();
				string searchSettingsFile = Path.Combine(webmonPath, Properties.Settings.Default.SearchSettingsDataFile);
				target.SearchTermsSettingsData = searchTermsSettingsDataUtility.Deserialize(searchSettingsFile);
				
				Logger.Write(@"Searches Settings were loaded successfully");

				return SettingsOptions.SearchTermsSettings;
			}
			catch (Exception ex)
			{
				Logger.Write(@"Failed to load Searches Settings: {0}", ex);
				return SettingsOptions.None;
			}
		}

		private static SettingsOptions LoadAgentListenerSettings(string webmonPath, SettingsData target)
		{
			try
			{
				Logger.Write(@"Loading AgentListener Settings");
				var agentListenerSettingsDataUtility = new DataContractSerializerUtility<AgentListenerSettings>();
				string agentListenerSettingsFile = Path.Combine(webmonPath, Properties.Settings.Default.AgentListenerSettingsFile);
				// Optional like the auto-update file: absence is logged and still counted as
				// loaded.
				if (File.Exists(agentListenerSettingsFile))
				{
					target.AgentListenerSettings = agentListenerSettingsDataUtility.Deserialize(agentListenerSettingsFile);
					Logger.Write(@"AgentListener Settings were loaded successfully");
				}
				else
				{
					Logger.Write(@"AgentListener Settings file {0} not found.", agentListenerSettingsFile);
				}

				return SettingsOptions.AgentListenerSettings;
			}
			catch (Exception ex)
			{
				Logger.Write(@"Failed to load AgentListener Settings: {0}", ex);
				return SettingsOptions.None;
			}
		}

		private static SettingsOptions LoadAgentInfoSettings(string webmonPath, SettingsData target)
		{
			try
			{
				Logger.Write(@"Loading AgentInfo Settings");
				var agentsInfoDataUtility = new DataContractSerializerUtility<AgentsInfoData>();
				string agentsInfoDataFile = Path.Combine(webmonPath, Properties.Settings.Default.AgentsInfoDataFileName);
				// Optional: a missing agents info file still returns the AgentsInfoData flag.
				if (File.Exists(agentsInfoDataFile))
				{
					target.AgentsInfoData = agentsInfoDataUtility.Deserialize(agentsInfoDataFile);
					Logger.Write(@"AgentsInfoData were loaded successfully");
				}
				else
				{
					Logger.Write(@"AgentsInfoData file {0} not found.", agentsInfoDataFile);
				}

				return SettingsOptions.AgentsInfoData;
			}
			catch (Exception ex)
			{
				Logger.Write(@"Failed to load AgentInfo Settings: {0}", ex);
				return SettingsOptions.None;
			}
		}

		#endregion

		#region Policies settings

		/// <summary>
		/// Reads the filter rules file as a single list of Rule and replaces target.Policies with
		/// it.
		/// </summary>
		public static SettingsOptions LoadPoliciesSettings(string webmonPath, SettingsData target)
		{
			try
			{
				Logger.Write(@"Loading Policies Settings");
				var filterRulesSerializer = new DataContractSerializerUtility<List<Rule>>();
				string filterRulesFile = Path.Combine(webmonPath, Properties.Settings.Default.FilterRulesFile);
				target.Policies = filterRulesSerializer.Deserialize(filterRulesFile);
				
				Logger.Write(@"Policies Settings were loaded successfully");

				return SettingsOptions.Policies;
			}
			catch (Exception ex)
			{
				Logger.Write(@"Failed to load Policies Settings: {0}", ex);
				return SettingsOptions.None;
			}
		}


		/// <summary>
		/// Optional file; when missing, target.RemotePolicies keeps whatever value it had and the
		/// RemotePolicies flag is returned.
		/// </summary>
		public static SettingsOptions LoadRemotePoliciesSettings(string webmonPath, SettingsData target)
		{
			try
			{
				Logger.Write(@"Loading RemotePolicies Settings");
				var remoteRulesUtility = new DataContractSerializerUtility<IEnumerable<RemoteRule>>();
				string remoteRulesFileName = Path.Combine(webmonPath, Properties.Settings.Default.RemoteRulesFile);
				if (File.Exists(remoteRulesFileName))
				{
					target.RemotePolicies = remoteRulesUtility.Deserialize(remoteRulesFileName);
					Logger.Write(@"RemotePolicies Settings were loaded successfully");
				}
				else
				{
					Logger.Write(@"RemotePolicies Settings file {0} not found.", remoteRulesFileName);
				}

				return SettingsOptions.RemotePolicies;
			}
			catch (Exception ex)
			{
				Logger.Write(@"Failed to load RemotePolicies Settings: {0}", ex);
				return SettingsOptions.None;
			}
		}
		#endregion

		#region File Categories settings

		public static SettingsOptions LoadCustomFileTypes(string webmonPath, SettingsData target)
		{
			try
			{
				Logger.Write("Loading CustomFileTypes");
				var customFileTypesUtility = new DataContractSerializerUtility<FileTypesList>();
				string customfiletypesFileName = Path.Combine(webmonPath, Properties.Settings.Default.CustomFileTypesFileName);
				// Optional file; when absent target.CustomFileTypes is not assigned and no
				// exception is raised.
				if (File.Exists(customfiletypesFileName))
				{
					target.CustomFileTypes = customFileTypesUtility.Deserialize(customfiletypesFileName);
					Logger.Write("CustomFileTypes were loaded successfully");
				}
				else
				{
					Logger.Write(@"CustomFileTypes file {0} not found.", customfiletypesFileName);
				}

				return SettingsOptions.Policies;
			}
			catch (Exception ex)
			{
				Logger.Write("Failed to load CustomFileTypes: {0}", ex);
				return SettingsOptions.None;
			}
		}

		#endregion

		#region Proxy.pac


		/// <summary>
		/// Stores the proxy auto-config file as raw text with no parsing, so any readable file
		/// succeeds.
		/// </summary>
		public static SettingsOptions LoadProxyPac(string webmonPath, SettingsData target)
		{
			try
			{
				Logger.Write(@"Loading Proxypac.pac");
				string proxypacfile = Path.Combine(webmonPath, Resources.FilePath_ProxyPac);
				using (var reader = new StreamReader(proxypacfile))
				{
					target.ProxyPacContent = reader.ReadToEnd();
				}
				
				Logger.Write(@"Proxypac were loaded successfully");

				return SettingsOptions.ProxyPac;
			}
			catch (Exception ex)
			{
				// Only the exception message is logged here, not the full exception the other
				// loaders write.
				Logger.Write(@"Failed to load ProxyPac: {0}", ex.Message);
				return SettingsOptions.None;
			}
		}
		

		#endregion

		#region Set New Proxy Data

		/// <summary>
		/// Translates the legacy ProxyConfiguration into new ExternalInterface, ProxySettingsData,
		/// ProxyHttpsSettingsData, ProxyCacheSettingsData and ProxyHiddenSettingsData values on
		/// target. Each settings object is freshly created, so earlier values in those properties
		/// are dropped even for fields the legacy file lacks.
		/// </summary>
		static void SetProxyData(ProxyConfiguration config, SettingsData target)
		{
			target.ExternalInterface = config.ExternalInterface;

			target.ProxySettingsData = new ProxySettingsData();
			ProxySettingsData proxySettingsData = target.ProxySettingsData;

			if (string.Compare(config.ProxyInterface, "0.0.0.0") == 0)
			{
				proxySettingsData.ListenToAllInterfaces = true;
			}
			else
			{
				proxySettingsData.Interface = config.ProxyInterface;
			}
			proxySettingsData.Port = config.PortNumber;

			proxySettingsData.UseWPADService = config.UseWPADService;

			// Authentication
			if (string.Compare(config.AuthenticationType, "None") == 0)
			{
				// Only the exact text "None" disables authentication; AuthenticationType then
				// stays at its default.
				proxySettingsData.AuthenticationEnabled = false;
			}
			else
			{
				proxySettingsData.AuthenticationEnabled = true;
				// Any other text enables authentication; for example "Negotiate" maps to
				// Integrated, while "NTLM" or "Basic" both map to Basic.
				proxySettingsData.AuthenticationType = GetAuthenticationType(config.AuthenticationType);
			}

			proxySettingsData.IPsThatWillNotBeAuthenticated = config.IPsThatWillNotBeAuthenticated;

			// True publishes the proxy by IP address, false by host name.
			proxySettingsData.WPADType = config.UseProxyAsIP ? WPADListeningType.PublishIP :
															   WPADListeningType.PublishHostName;
			// Enabled and UseAlternativeCredentials are inferred from non-empty name and user
			// name; a null name becomes an empty string, while Username and Password are copied
			// unchanged, the password in the form the legacy file stored it.
			proxySettingsData.ChainedProxyData = new ChainedProxyData
												   {
													   Enabled = !String.IsNullOrEmpty(config.ChainedProxyName),
													   Name = String.IsNullOrEmpty(config.ChainedProxyName) ? String.Empty : config.ChainedProxyName,
													   Port = config.ChainedProxyPort,
													   UseAlternativeCredentials = !String.IsNullOrEmpty(config.ChainedProxyUserName),
													   Username = config.ChainedProxyUserName,
													   Password = config.ChainedProxyEncryptedPassword
												   };


			// HTTPS inspection fields are copied one to one; only the raw CA certificate is
			// wrapped in a new CACertificateInformation.
			target.ProxyHttpsSettingsData = new ProxyHttpsSettingsData();
			ProxyHttpsSettingsData proxyHttpsSettings = target.ProxyHttpsSettingsData;

			proxyHttpsSettings.InspectionEnabled = config.EnableHTTPSInspection;
			proxyHttpsSettings.BlockExpiredCertificates = config.BlockExpiredCertificates;
			proxyHttpsSettings.ExpiredCertExtendedValidityDays = config.ExpiredCertExtendedValidityDays;
			proxyHttpsSettings.BlockNotYetValidCertificates = config.BlockNotYetValidCertificates;
			proxyHttpsSettings.CheckForCertificateRevocation = config.CheckForCertificateRevocation;
			proxyHttpsSettings.DisplayWarning = config.DisplayHttpsWarning;
			proxyHttpsSettings.DomainsExcepted = config.DomainsExceptedFromHTTPSInspection;
			proxyHttpsSettings.UsersExcepted = config.UsersExceptedFromHTTPSInspection;
			proxyHttpsSettings.IPsExcepted = config.UserIPsExceptedFromHTTPSInspection;

			proxyHttpsSettings.CACertificate = new CACertificateInformation { RawCACertificate = config.RawCACertificate };
			proxyHttpsSettings.SslProtocolForRemoteServers = config.SslProtocolForRemoteServers;

			// Cache
			target.ProxyCacheSettingsData = new ProxyCacheSettingsData();
			// Cache size is copied as given in kilobytes, with no unit conversion.
			ProxyCacheSettingsData proxyCacheSettings = target.ProxyCacheSettingsData;
			proxyCacheSettings.Enabled = config.IsCacheActive;
			proxyCacheSettings.Path = config.ProxyCachePath;
			proxyCacheSettings.MaxSizeKb = config.MaxCacheSizeKb;
			
			// Hidden

			target.ProxyHiddenSettingsData = new ProxyHiddenSettingsData();
			// The only hidden setting carried over is whether proxy HTTP headers are set.
			target.ProxyHiddenSettingsData.SetProxyHTTPHeaders = config.SetProxyHTTPHeaders;
		}
		#endregion


		/// <summary>
		/// Exact, case-sensitive match on "Negotiate" gives Integrated; every other string,
		/// including null or empty, falls back to Basic.
		/// </summary>
		static ProxyAuthenticationType GetAuthenticationType(string authentication)
		{
			if (string.Compare("Negotiate", authentication) == 0)
			{
				return ProxyAuthenticationType.Integrated;
			}

			return ProxyAuthenticationType.Basic;
		}
		
	}
}
