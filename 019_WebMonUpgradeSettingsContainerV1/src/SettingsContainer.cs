/*
 * Moves a full set of V11 settings between three forms: the individual files under an installation
 * folder, one SettingsData instance held in Data, and a single data-contract container file.
 * LoadFromPath backs up the Data folder and then lets SettingsLoader fill a fresh SettingsData. It
 * returns the OR of the option flags each loader reports. LoadFromContainerFile replaces Data in
 * one deserialization. SaveToPath first records the target folder in webmonPath, which every
 * private save helper reads to build its path. It then writes each section, in most cases only
 * when its option flag is set and its data is non-null. Each section's saver catches and logs its
 * own exceptions, so one failed section does not stop the others.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WebMon.Upgrade.Common;
using WebMon.Upgrade.Common.Utils;
using WebMon.Upgrade.SettingsContainerV11.ProxyConfig;

namespace WebMon.Upgrade.SettingsContainerV11
{
	public class SettingsContainer : SettingsContainerBase
	{
		/// <summary>
		/// The single in-memory copy of all settings: each load replaces it rather than merging
		/// into it, and every save method reads from it.
		/// </summary>
		public SettingsData Data { get; private set; }

		/// <summary>
		/// Set by SaveToPath and read by every save helper to build output paths. The load methods
		/// take their folder as a parameter and leave this field unchanged.
		/// </summary>
		private string webmonPath;

		/// <summary>
		/// Starts with an empty SettingsData whose Versioning reflects the running version, so
		/// saving without a prior load still has version data to write.
		/// </summary>
		public SettingsContainer()
            : base(SettingsVersion.V11)
		{
			Data = new SettingsData();
			Data.Versioning = VersionUtils.DetermineCurrentWebMonitorVersion();
		}

		/// <summary>
		/// Order matters: a new SettingsData replaces the old one before anything is read, the
		/// backup runs before any loader, and Versioning is set last so it overrides whatever the
		/// loaders stored.
		/// </summary>
		public override SettingsOptions LoadFromPath(string webmonPath)
		{
			Logger.Write(" *** Start LOADING settings *** ");

			Data = new SettingsData();
			// Starts with no flags, and each loader's result is OR-ed in. For example, two loaders
			// returning two different flags leave both set.
			SettingsOptions options = 0;

			// BackupSettingsFiles logs its own failures, so a failed backup does not stop loading.
			BackupSettingsFiles(webmonPath);

			options |= SettingsLoader.LoadCoreSettings(webmonPath, Data);
			options |= SettingsLoader.LoadGeneralSettings(webmonPath, Data);
			options |= SettingsLoader.LoadAdvancedSettings(webmonPath, Data);
			options |= SettingsLoader.LoadPoliciesSettings(webmonPath, Data);
			options |= SettingsLoader.LoadRemotePoliciesSettings(webmonPath, Data);
			options |= SettingsLoader.LoadReportSettings(webmonPath, Data);
			options |= SettingsLoader.LoadCustomFileTypes(webmonPath, Data);
			options |= SettingsLoader.LoadProxyPac(webmonPath, Data);
			Data.Versioning = VersionUtils.DetermineCurrentWebMonitorVersion();

			Logger.Write(" *** End LOADING settings *** ");

			return options;
		}

		/// <summary>
		/// The folder is recorded first because every helper below reads webmonPath. The calls run
		/// in a fixed order, and a section that throws is logged while the rest are still written.
		/// </summary>
		public override void SaveToPath(string webmonPath, SettingsOptions saveOptions)
		{
			this.webmonPath = webmonPath;
			Logger.Write(" **** Start SAVING settings *** ");
			
			SaveCoreSettings(saveOptions);
			SaveAdvancedSettings(saveOptions);
			SavePolicies(saveOptions);
			SaveRemotePolicies(saveOptions);
			SaveReportsSettings(saveOptions);
			// Takes no options: custom file types are written whenever Data holds them.
			SaveCustomFileTypes();
			SaveProxyPac(saveOptions);

			Logger.Write(" *** End SAVING settings *** ");
		}

		/// <summary>
		/// Reports every section as loaded, whatever the file contained, and overwrites the stored
		/// Versioning with the running version.
		/// </summary>
		public override SettingsOptions LoadFromContainerFile(string filePath)
		{
			Data = (SettingsData)Serializer.DeserializeObjectDataContract(filePath, typeof(SettingsData));
			Data.Versioning = VersionUtils.DetermineCurrentWebMonitorVersion();
			return SettingsOptions.AllSettings;
		}

		/// <summary>
		/// Writes the whole Data object without consulting saveOptions; nothing is written when
		/// Data is null.
		/// </summary>
		public override void SaveToContainerFile(string filePath, SettingsOptions saveOptions)
		{
			if (this.Data != null)
			{
				Serializer.SerializeObjectDataContract(this.Data, filePath);
			}
		}

		/// <summary>
		/// Copies the Data folder into a WebMonitorSettingsBackup\Data folder inside Data,
		/// compresses that backup folder and then deletes it. Any exception is logged with its
		/// message only.
		/// </summary>
		private void BackupSettingsFiles(string webmonPath)
		{
			Logger.Write("Backup Files is starting");
			try
			{
				string versionsFolderPath = Path.Combine(webmonPath, "Data", "WebMonitorSettingsBackup");
				// CreateDirectory does nothing when the folder already exists, so an existing
				// backup folder is reused.
				Directory.CreateDirectory(versionsFolderPath);

				string sourceDirectory = Path.Combine(webmonPath, "Data");
				string destinationDirectory = Path.Combine(versionsFolderPath, "Data");

				// ShouldBackupFile is handed over as the per-file test that decides which names
				// are copied.
				Utils.BackupFolder(sourceDirectory, destinationDirectory, ShouldBackupFile);

				Utils.CompressFolder(versionsFolderPath);
				// Runs only after compression succeeds; if compression throws, the delete is
				// skipped and the backup folder remains.
				Utils.DeleteFolder(versionsFolderPath);

				Logger.Write("Backup files is completed");
			}
			catch (Exception exc)
			{
				Logger.Write("Failed to backup all the files and folders: {0}", exc.Message);
			}
		}

		/// <summary>
		/// Returns true unless the extension is .fdb or the name ends with SettingsBackup.zip, both
		/// compared case-insensitively. For example, data.FDB and OldSettingsBackup.zip are
		/// excluded and Rules.xml is kept; GetExtension includes the dot, hence ".fdb".
		/// </summary>
		private bool ShouldBackupFile(string fileName)
		{
			return string.Compare(Path.GetExtension(fileName), ".fdb", StringComparison.InvariantCultureIgnoreCase) != 0 &&
				!fileName.EndsWith("SettingsBackup.zip", StringComparison.InvariantCultureIgnoreCase);
		}

		/// <summary>
		/// Proxy settings are written before database settings. Both helpers catch their own
		/// exceptions, so this handler only sees failures raised outside them.
		/// </summary>
		private void SaveCoreSettings(SettingsOptions options)
		{
			Logger.Write("Start saving CoreSettings");
			
			try
			{
				SaveProxySettings(options);
				SaveDatabaseSettings(options);
				
				Logger.Write("CoreSettings were saved successfully");
			}
			catch (Exception exc)
			{
				Logger.Write("Failed to save CoreSettings: {0}", exc.Message);
			}
		}

		/// <summary>
		/// Builds ProxyConfig.xml from up to four sections, each applied only when its option flag
		/// is set and its source data is non-null.
		/// </summary>
		private void SaveProxySettings(SettingsOptions options)
		{
			Logger.Write("Saving ProxySettings");
			
			try
			{
				// Starts from a new object, so any field that none of the applied sections sets is
				// written with its default value.
				ProxyConfiguration proxyConfig = new ProxyConfiguration();

				// Becomes true once any section is applied; when none applies the file is left
				// untouched, though the success message is still logged.
				bool needSave = false;
				// HasFlag is true only when every bit of the given flag is set in options.
				if (options.HasFlag(SettingsOptions.ProxySettings) && Data.ProxySettingsData != null)
				{
					Utils.SetProxySettingsData(proxyConfig, this.Data);
					needSave = true;
				}

				if (options.HasFlag(SettingsOptions.HTTPSSettings) && Data.ProxyHttpsSettingsData != null)
				{
					Utils.SetProxyHttpsSettings(proxyConfig, this.Data.ProxyHttpsSettingsData);
					needSave = true;
				}

				if (options.HasFlag(SettingsOptions.ProxyCacheSettings) && Data.ProxyCacheSettingsData != null)
				{
					Utils.SetProxyCacheSettings(proxyConfig, this.Data.ProxyCacheSettingsData);
					needSave = true;
				}

				if (options.HasFlag(SettingsOptions.ProxyHidden) && Data.ProxyHiddenSettingsData != null)
				{
					// Only one value comes from the hidden settings, so it is copied directly
					// rather than through Utils.
					proxyConfig.SetProxyHTTPHeaders = Data.ProxyHiddenSettingsData.SetProxyHTTPHeaders;
					needSave = true;
				}

				if (needSave)
				{
					string proxyConfigPath = Path.Combine(webmonPath, "Data", "ProxyConfig.xml");
					Serializer.SerializeObject(proxyConfig, proxyConfigPath);
				}
				
				Logger.Write("ProxySettings were saved successfully");
			}
			catch (Exception exc)
			{
				Logger.Write("Failed to save ProxySettings: {0}", exc.Message);
			}
		}

		/// <summary>
		/// Writes Data\DatabaseSettings.xml with the typed data contract serializer; a failure logs
		/// the whole exception, not just its message.
		/// </summary>
		private void SaveDatabaseSettings(SettingsOptions options)
		{
			try
			{
				if (options.HasFlag(SettingsOptions.DatabaseSettings) && Data.DatabaseSettings != null)
				{
					Logger.Write("Saving DatabaseSettings");
					DataContractSerializerUtility<DatabaseSettings> databaseSerializer = new DataContractSerializerUtility<DatabaseSettings>();
					string dbSettingsPath = Path.Combine(webmonPath, "Data", "DatabaseSettings.xml");
					databaseSerializer.Serialize(Data.DatabaseSettings, dbSettingsPath);
					Logger.Write("DatabaseSettings were saved successfully");
				}
			}
			catch (Exception exc)
			{
				Logger.Write("Failed to save DatabaseSettings: {0}", exc);
			}
		}

		/// <summary>
		/// Runs six groups in a fixed order; none uses another's output, and each underlying saver
		/// catches its own failures.
		/// </summary>
		private void SaveAdvancedSettings(SettingsOptions options)
		{
			SaveGeneralSettings(options);
			SaveSecurityAndUpdatesSettings(options);
			SaveNotificationSettings(options);
			SaveSearchesSettings(options);
			SaveAgentListenerSettings(options);
			SaveAgentsInfoData(options);
		}

		private void SaveAgentsInfoData(SettingsOptions options)
		{
			try
			{
				// Same pattern as the other section savers: act only when the flag is set and the
				// data is present, write one XML file under Data, then log and swallow any
				// exception.
				if (options.HasFlag(SettingsOptions.AgentsInfoData) && Data.AgentsInfoData != null)
				{
					Logger.Write("Saving AgentsInfoData");
					DataContractSerializerUtility<AgentsInfoData> serializer = new DataContractSerializerUtility<AgentsInfoData>();
					string settingsPath = Path.Combine(webmonPath, "Data", "AgentsInfoData.xml");
					serializer.Serialize(Data.AgentsInfoData, settingsPath);
					Logger.Write("AgentsInfoData were saved successfully");
				}
			}
			catch (Exception exc)
			{
				Logger.Write("Failed to save AgentsInfoData: {0}", exc);
			}
		}

		private void SaveAgentListenerSettings(SettingsOptions options)
		{
			try
			{
				if (options.HasFlag(SettingsOptions.AgentListenerSettings) && Data.AgentListenerSettings != null)
				{
					Logger.Write("Saving AgentListenerSettings");
					DataContractSerializerUtility<AgentListenerSettings> serializer = new DataContractSerializerUtility<AgentListenerSettings>();
					string settingsPath = Path.Combine(webmonPath, "Data", "AgentListenerSettings.xml");
					serializer.Serialize(Data.AgentListenerSettings, settingsPath);
					Logger.Write("AgentListenerSettings were saved successfully");
				}
			}
			catch (Exception exc)
			{
				Logger.Write("Failed to save AgentListenerSettings: {0}", exc);
			}
		}

		/// <summary>
		/// Of these six calls, SaveInfoModalFlags and SaveProductVersioning do not check the
		/// options.
		/// </summary>
		private void SaveGeneralSettings(SettingsOptions options)
		{
			SaveAuthorizationSetting(options);
			SaveActivityLoggingSettings(options);
			SaveMiscellaneousSettings(options);
			SaveLicenseKey(options);
			SaveInfoModalFlags(options);
			SaveProductVersioning();
		}
		/// <summary>
		/// Writes Version.xml on every save with no option check, using the Versioning set at
		/// construction or load.
		/// </summary>
		private void SaveProductVersioning()
		{
			try
			{
				Logger.Write("Saving version information");
				DataContractSerializerUtility<Versioning> serializer = new DataContractSerializerUtility<Versioning>();
				string settingsPath = Path.Combine(webmonPath, "Data", "Version.xml");
				serializer.Serialize(Data.Versioning, settingsPath);
				Logger.Write("Version information was saved successfully");
			}
			catch (Exception exc)
			{
				Logger.Write("Failed to save version information: {0}", exc);
			}
		}
		private void SaveLicenseKey(SettingsOptions options)
		{
			try
			{
				if (options.HasFlag(SettingsOptions.Licensing) && Data.Licensing != null)
				{
					Logger.Write("Saving License Key");
					DataContractSerializerUtility<Licensing> serializer = new DataContractSerializerUtility<Licensing>();
					string settingsPath = Path.Combine(webmonPath, "Data", "Licensing.xml");
					serializer.Serialize(Data.Licensing, settingsPath);
					Logger.Write("LicenseKey was saved successfully");
				}
			}
			catch (Exception exc)
			{
				Logger.Write("Failed to save LicenseKey: {0}", exc);
			}
		}

		private void SaveMiscellaneousSettings(SettingsOptions options)
		{
			try
			{
				if (options.HasFlag(SettingsOptions.MiscellaneousSettings) && Data.Miscellaneous != null)
				{
					Logger.Write("Saving MiscellaneousSettings");
					DataContractSerializerUtility<Miscellaneous> serializer = new DataContractSerializerUtility<Miscellaneous>();
					string settingsPath = Path.Combine(webmonPath, "Data", "MiscellaneousSettings.xml");
					serializer.Serialize(Data.Miscellaneous, settingsPath);
					Logger.Write("MiscellaneousSettings were saved successfully");
				}
			}
			catch (Exception exc)
			{
				Logger.Write("Failed to save MiscellaneousSettings: {0}", exc);
			}
		}

		private void SaveActivityLoggingSettings(SettingsOptions options)
		{
			try
			{
				if (options.HasFlag(SettingsOptions.ActivityLoggingSettings) && Data.ActivityLogging != null)
				{
					Logger.Write("Saving ActivityLoggingSettings");
					DataContractSerializerUtility<ActivityLogging> serializer = new DataContractSerializerUtility<ActivityLogging>();
					string settingsPath = Path.Combine(webmonPath, "Data", "ActivityLoggingSettings.xml");
					serializer.Serialize(Data.ActivityLogging, settingsPath);
					Logger.Write("ActivityLoggingSettings were saved successfully");
				}
			}
			catch (Exception exc)
			{
				Logger.Write("Failed to save ActivityLoggingSettings: {0}", exc);
			}
		}

		private void SaveAuthorizationSetting(SettingsOptions options)
		{
			try
			{
				if (options.HasFlag(SettingsOptions.AuthorizationSettings) && Data.AuthorizationSettings != null)
				{
					Logger.Write("Saving AuthorizationSettings");
					DataContractSerializerUtility<AuthorizationSettingsData> serializer = new DataContractSerializerUtility<AuthorizationSettingsData>();
					string settingsPath = Path.Combine(webmonPath, "Data", "AuthorizationSettings.xml");
					serializer.Serialize(Data.AuthorizationSettings, settingsPath);
					Logger.Write("AuthorizationSettings were saved successfully");
				}
			}
			catch (Exception exc)
			{
				Logger.Write("Failed to save AuthorizationSettings: {0}", exc);
			}
		}

		private void SaveInfoModalFlags(SettingsOptions options)
		{
			try
			{
				// The options argument is not consulted: InfoModalFlags are saved whenever they
				// are present.
				if (Data.InfoModalFlags != null)
				{
					Logger.Write("Saving InfoModalFlags");
					DataContractSerializerUtility<InfoModalFlags> serializer = new DataContractSerializerUtility<InfoModalFlags>();
					string settingsPath = Path.Combine(webmonPath, "Data", "InfoModalFlags.xml");
					serializer.Serialize(Data.InfoModalFlags, settingsPath);
					Logger.Write("InfoModalFlags were saved successfully");
				}
			}
			catch (Exception exc)
			{
				Logger.Write("Failed to save InfoModalFlags: {0}", exc);
			}
		}

		private void SaveSecurityAndUpdatesSettings(SettingsOptions options)
		{
			// Auto-update settings are written before security engine settings.
			SaveAutoUpdateSettings(options);
			SaveSecurityEnginesSettings(options);
		}

		private void SaveSecurityEnginesSettings(SettingsOptions options)
		{
			try
			{
				if (options.HasFlag(SettingsOptions.SecurityEnginesSettings) && Data.SecurityEnginesSettings != null)
				{
					Logger.Write("Saving SecurityEnginesSettings");
					DataContractSerializerUtility<SecurityEnginesSettings> serializer = new DataContractSerializerUtility<SecurityEnginesSettings>();
					string settingsPath = Path.Combine(webmonPath, "Data", "SecurityEnginesSettings.xml");
					serializer.Serialize(Data.SecurityEnginesSettings, settingsPath);
					Logger.Write("SecurityEnginesSettings were saved successfully");
				}
			}
			catch (Exception exc)
			{
				Logger.Write("Failed to save SecurityEnginesSettings: {0}", exc);
			}
		}

		private void SaveAutoUpdateSettings(SettingsOptions options)
		{
			try
			{
				if (options.HasFlag(SettingsOptions.AutoUpdateSettings) && Data.AutoUpdateSettings != null)
				{
					Logger.Write("Saving AutoUpdateSettings");
					DataContractSerializerUtility<AutoUpdateSettings> serializer = new DataContractSerializerUtility<AutoUpdateSettings>();
					string settingsPath = Path.Combine(webmonPath, "Data", "AutoUpdateSettings.xml");
					serializer.Serialize(Data.AutoUpdateSettings, settingsPath);
					Logger.Write("AutoUpdateSettings were saved successfully");
				}
			}
			catch (Exception exc)
			{
				Logger.Write("Failed to save AutoUpdateSettings: {0}", exc);
			}
		}

		private void SaveNotificationSettings(SettingsOptions options)
		{
			try
			{
				if (options.HasFlag(SettingsOptions.NotificationsSettings) && Data.NotificationsSettingsData != null)
				{
					Logger.Write("Saving NotificationsSettings");
					DataContractSerializerUtility<NotificationsSettingsData> serializer = new DataContractSerializerUtility<NotificationsSettingsData>();
					string settingsPath = Path.Combine(webmonPath, "Data", "NotificationsSettingsData.xml");
					serializer.Serialize(Data.NotificationsSettingsData, settingsPath);
					Logger.Write("NotificationsSettings were saved successfully");
				}
			}
			catch (Exception exc)
			{
				Logger.Write("Failed to save NotificationsSettings: {0}", exc);
			}
		}

		private void SaveSearchesSettings(SettingsOptions options)
		{
			try
			{
				if (options.HasFlag(SettingsOptions.SearchTermsSettings) && Data.SearchTermsSettingsData != null)
				{
					Logger.Write("Saving SearchTermsSettings");
					DataContractSerializerUtility<SearchTermsSettingsData> serializer = new DataContractSerializerUtility<SearchTermsSettingsData>();
					// The file name differs from the type name: SearchTermsSettingsData goes to
					// SearchSettingsData.xml.
					string settingsPath = Path.Combine(webmonPath, "Data", "SearchSettingsData.xml");
					serializer.Serialize(Data.SearchTermsSettingsData, settingsPath);
					Logger.Write("SearchTermsSettings were saved successfully");
				}
			}
			catch (Exception exc)
			{
				Logger.Write("Failed to save SearchTermsSettings: {0}", exc);
			}
		}

		private void SavePolicies(SettingsOptions options)
		{
			try
			{
				if (options.HasFlag(SettingsOptions.Policies) && Data.Policies != null)
				{
					Logger.Write("Saving Policies");
					DataContractSerializerUtility<IEnumerable<Rule>> serializer = new DataContractSerializerUtility<IEnumerable<Rule>>();
					string settingsPath = Path.Combine(webmonPath, "Data", "FilterRules.xml");
					// ToList enumerates Policies once into a list before serialization starts.
					serializer.Serialize(Data.Policies.ToList(), settingsPath);
					Logger.Write("Policies were saved successfully");
				}
			}
			catch (Exception exc)
			{
				Logger.Write("Failed to save Policies: {0}", exc);
			}
		}

		private void SaveRemotePolicies(SettingsOptions options)
		{
			try
			{
				if (options.HasFlag(SettingsOptions.RemotePolicies) && Data.RemotePolicies != null)
				{
					Logger.Write("Saving RemotePolicies");
					DataContractSerializerUtility<IEnumerable<RemoteRule>> serializer = new DataContractSerializerUtility<IEnumerable<RemoteRule>>();
					string settingsPath = Path.Combine(webmonPath, "Data", "RemoteRules.xml");
					// Same materialization as in SavePolicies, writing to RemoteRules.xml.
					serializer.Serialize(Data.RemotePolicies.ToList(), settingsPath);
					Logger.Write("RemotePolicies were saved successfully");
				}
			}
			catch (Exception exc)
			{
				Logger.Write("Failed to save RemotePolicies: {0}", exc);
			}
		}

		private void SaveCustomFileTypes()
		{
			try
			{
				if (Data.CustomFileTypes != null)
				{
					Logger.Write("Saving CustomFileTypes");
					DataContractSerializerUtility<FileTypesList> serializer = new DataContractSerializerUtility<FileTypesList>();
					string settingPath = Path.Combine(webmonPath, "Data", "CustomFileTypes.xml");
					serializer.Serialize(Data.CustomFileTypes, settingPath);
					Logger.Write("CustomFileTypes were saved successfully");
				}
			}
			catch (Exception exc)
			{
				Logger.Write("Failed to save CustomFileTypes: {0}", exc);
			}
		}

		/// <summary>
		/// Writes one file per report, rebuilds the default index from them and writes both index
		/// files. An exception anywhere stops the remaining reports and both index writes.
		/// </summary>
		private void SaveReportsSettings(SettingsOptions options)
		{
			try
			{
				if (options.HasFlag(SettingsOptions.ReportSettings) && Data.ReportsSettings != null)
				{
					Logger.Write("Saving ReportsSettings");
					DataContractSerializerUtility<ReportData> reportSerializer = new DataContractSerializerUtility<ReportData>();
					DataContractSerializerUtility<ReportsEntries> reportEntriesSerializer = new DataContractSerializerUtility<ReportsEntries>();

					// Rebuilt on every save, so entries from an earlier save or load are
					// discarded.
					Data.ReportsDefaultEntries = new ReportsEntries { ReportsList = new List<ReportEntry>() };
					List<string> originalReports = Utils.GetOriginalReportIdList();

					foreach (ReportData item in Data.ReportsSettings)
					{
						// A null reportId formats as an empty string, which gives Report_.xml.
						string filename = string.Format("Report_{0}.xml", item.reportId);
						string path = Path.Combine(webmonPath, "Data", filename);
						reportSerializer.Serialize(item, path);
						// The serializer writes these types under the default namespace derived
						// from this assembly's CLR namespace; each file is rewritten to the
						// WebMon.Common namespace right after it is written.
						ModifyNamespace(path, "http://schemas.datacontract.org/2004/07/WebMon.Common");

						// Equivalent to !IsCloned || originalReports.Contains(reportId). Originals
						// and clones whose id is in the original list get an index entry; other
						// clones get a report file but no entry.
						if (!item.IsCloned || (item.IsCloned && originalReports.Contains(item.reportId)))
						{
							// Only the listed members are copied. DateRange is a new instance with
							// default dates, and a null ReporterDataFilter throws here, ending the
							// loop.
							Data.ReportsDefaultEntries.ReportsList.Add(new ReportEntry()
							{
								reportTitle = item.reportTitle,
								DateRangeType = item.ReporterDataFilter.DateRangeType,
								DateRange = new DateRange(),
								reportId = item.reportId,
								templateId = item.templateId,
								ReportType = item.ReportType,
								IsCloned = item.IsCloned,
								IsFavorite = item.IsFavorite
							});
						}
					}
					SaveReportEntries(Data.ReportsDefaultEntries, "ReportsDefault.xml");
					// CustomReportEntries is written as it is held in Data; only the default index
					// is rebuilt above.
					SaveReportEntries(Data.CustomReportEntries, "Reports.xml");
					Logger.Write("ReportsSettings were saved successfully");
				}
			}
			catch (Exception exc)
			{
				Logger.Write("Failed to save ReportSettings: {0}", exc.Message);
			}
		}

		/// <summary>
		/// Serializes the entries and then rewrites their namespace, the same two steps used for
		/// each report file.
		/// </summary>
		private void SaveReportEntries(ReportsEntries reportsEntries, string fileName)
		{
			string path = Path.Combine(webmonPath, "Data", fileName);
			DataContractSerializerUtility<ReportsEntries> reportEntriesSerializer = new DataContractSerializerUtility<ReportsEntries>();
			reportEntriesSerializer.Serialize(reportsEntries, path);
			ModifyNamespace(path, "http://schemas.datacontract.org/2004/07/WebMon.Common");
		}

		/// <summary>
		/// Replaces, in the saved file, the namespace the data contract serializer derives from
		/// this CLR namespace with newNamespace.
		/// </summary>
		private void ModifyNamespace(string path, string newNamespace)
		{
			CustomNamespaceXml.ModifyNamespace(path, "http://schemas.datacontract.org/2004/07/WebMon.Upgrade.SettingsContainerV11", newNamespace);
		}

		/// <summary>
		/// Writes proxypac.pac directly under the installation folder, not under Data, and only
		/// when the ProxyPac flag is set and the content is non-empty.
		/// </summary>
		private void SaveProxyPac(SettingsOptions options)
		{
			try
			{
				if (options.HasFlag(SettingsOptions.ProxyPac) && !string.IsNullOrEmpty(Data.ProxyPacContent))
				{
					Logger.Write("Saving ProxyPac");
					var path = Path.Combine(webmonPath, "proxypac.pac");
					// StreamWriter(path) overwrites any existing file and writes UTF-8 without a
					// byte order mark.
					using (var sw = new StreamWriter(path))
					{
						// Converts each \n to \r\n, so "a\nb" is written as "a\r\nb".
						sw.Write(this.Data.ProxyPacContent.Replace("\n", "\r\n"));
					}
					Logger.Write("ProxyPac were saved successfully");
				}
			}
			catch (Exception exc)
			{
				Logger.Write("Failed to save ProxyPac: {0}", exc.Message);
			}
		}
	}
}
