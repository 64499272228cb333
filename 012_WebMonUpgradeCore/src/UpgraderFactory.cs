/*
 * Public entry point: creates upgraders and exposes the version chain without exposing the
 * internal factories.
 */
using WebMon.Upgrade.Common;

namespace WebMon.Upgrade.Core
{
	public class UpgraderFactory
	{
		public static IUpgrader GetUpgraderInstance(SettingsVersion previousVersion)
        {
            return new Upgrader(previousVersion);
        }

		public static SettingsVersion GetNextVersion(SettingsVersion previosVersion)
		{
			return SettingsContainerFactory.GetNextVersion(previosVersion);
		}
	}
}
