/*
 * Upgrader implements this contract. Load must run before any Save or ConvertAndSave call, because
 * those calls act on the settings that Load kept.
 */
using WebMon.Upgrade.Common;
using WebMon.Upgrade.SettingsContainerV2016;

namespace WebMon.Upgrade.Core
{
	// Interface for the WebMonitor settings container upgrader methods
	public interface IUpgrader
	{
		UpgradeOptions Load(string path);
		void SaveToFolder(string path, UpgradeOptions saveOptions);
		void SaveToFile(string path, UpgradeOptions saveOptions);
		void ConvertAndSaveToFolder(string path, UpgradeOptions saveOptions);
		void ConvertAndSaveToFile(string path, UpgradeOptions saveOptions);
	}
}
