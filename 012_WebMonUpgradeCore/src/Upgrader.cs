/*
 * Keeps one loaded settings container and either writes it back out as it is or converts it up one
 * version before writing. Load builds the container for the version given to the constructor and
 * fills it from a folder or a file. The save methods then write that container. The ConvertAndSave
 * methods build the next version's container and the matching converter, convert into it, and save
 * it. Options are passed between UpgradeOptions and SettingsOptions by a plain integer cast.
 */
using System;
using System.IO;
using WebMon.Upgrade.Common;
using WebMon.Upgrade.SettingsContainerV2016;

namespace WebMon.Upgrade.Core
{
	internal class Upgrader : IUpgrader
	{
		/// <summary>
		/// Null until a Load finds an existing path, and every save method depends on it.
		/// </summary>
		private SettingsContainerBase loadedSettings;
        private SettingsVersion previousVersion;

        public Upgrader(SettingsVersion previousVersion)
		{
            this.previousVersion = previousVersion;
        }

		public UpgradeOptions Load(string path)
		{
			if (Directory.Exists(path))
			{
				loadedSettings = this.CreateSettingsObject(this.previousVersion);
				// A folder path loads through LoadFromPath, and the returned options tell which
				// groups were found.
				return ConvertOptions(loadedSettings.LoadFromPath(path));
			}
			else if (File.Exists(path))
			{
				loadedSettings = this.CreateSettingsObject(this.previousVersion);
				return ConvertOptions(loadedSettings.LoadFromContainerFile(path));
			}
			else
			{
				// A missing path leaves any earlier loaded settings in place.
				return UpgradeOptions.None;
			}
		}

		public void SaveToFolder(string path, UpgradeOptions saveOptions)
		{
			if (loadedSettings == null)
			{
				throw new ApplicationException("No data to save");
			}
			loadedSettings.SaveToPath(path, ConvertOptions(saveOptions));
		}

		public void SaveToFile(string path, UpgradeOptions saveOptions)
		{
			if (loadedSettings == null)
			{
				throw new ApplicationException("No data to save");
			}
			loadedSettings.SaveToContainerFile(path, ConvertOptions(saveOptions));
		}

		public void ConvertAndSaveToFolder(string path, UpgradeOptions saveOptions)
		{
			// Unlike the file variant, this method does nothing at all when there is nothing
			// loaded, the version is unknown, or no option is set.
			if (loadedSettings != null && loadedSettings.Version != SettingsVersion.NotAvailable && saveOptions != UpgradeOptions.None)
			{
				// Converts one step only: V2015 settings become a V2015SR2 container through the
				// V2015-to-V2015SR2 converter.
				SettingsContainerBase currentVersionSettings = SettingsContainerFactory.GetNextVersionSettingsContainer(loadedSettings.Version);
				var converter = ConverterFactory.GetConverter(loadedSettings.Version, path);

				converter.Convert(loadedSettings, currentVersionSettings);
				currentVersionSettings.SaveToPath(path, ConvertOptions(saveOptions));
				// Runs after the save, on the same folder the converter was created with.
				converter.CleanupFinalFolder(path);
			}
		}

		public void ConvertAndSaveToFile(string path, UpgradeOptions saveOptions)
		{
			if (loadedSettings == null)
			{
				throw new ApplicationException("No data to save");
			}

			// This method has no version or option check, so it converts whatever is loaded.
			SettingsContainerBase currentVersionSettings = SettingsContainerFactory.GetNextVersionSettingsContainer(loadedSettings.Version);
			var converter = ConverterFactory.GetConverter(loadedSettings.Version, path);

			converter.Convert(loadedSettings, currentVersionSettings);
			currentVersionSettings.SaveToContainerFile(path, ConvertOptions(saveOptions));
		}

		SettingsContainerBase CreateSettingsObject(SettingsVersion version)
		{
			SettingsContainerBase settings = SettingsContainerFactory.GetSettingsContainer(version);
			if (settings == null)
				throw new ApplicationException(String.Format("No available data for the detected version {0}", version));


			return settings;
		}

		SettingsOptions ConvertOptions(UpgradeOptions input)
		{
			// Casts through int, so each bit passes unchanged between the two enums.
			return (SettingsOptions)(int)input;
		}

		UpgradeOptions ConvertOptions(SettingsOptions input)
		{
			return (UpgradeOptions)(int)input;
		}
	}
}
