/*
 * Maps each settings version to an empty container of that version and gives the order of the
 * upgrade chain. Upgrader uses GetSettingsContainer to load the old settings and
 * GetNextVersionSettingsContainer for the target of one conversion step. It also uses
 * GetNextVersion, which walks V2013SR1, V2015, V2015SR2, V2015SR3, V2016, V2016SR1, V11.
 */
using WebMon.Upgrade.Common;
using WebMon.Upgrade.SettingsContainerV2013SR1;
using WebMon.Upgrade.SettingsContainerV2015;
using WebMon.Upgrade.SettingsContainerV2015SR2;
using WebMon.Upgrade.SettingsContainerV2015SR3;
using WebMon.Upgrade.SettingsContainerV2016;
using WebMon.Upgrade.SettingsContainerV2016SR1;
using WebMon.Upgrade.SettingsContainerV11;

namespace WebMon.Upgrade.Core
{
	internal class SettingsContainerFactory
	{
		/// <summary>
		/// Returns null for any version without a container, such as NotAvailable, so callers must
		/// check the result.
		/// </summary>
		public static SettingsContainerBase GetSettingsContainer(SettingsVersion version)
		{
			if (version == SettingsVersion.V2013SR1)
			{
				return new WebMon.Upgrade.SettingsContainerV2013SR1.SettingsContainer();
			}
			else if (version == SettingsVersion.V2015)
			{
				return new WebMon.Upgrade.SettingsContainerV2015.SettingsContainer();
			}
			else if (version == SettingsVersion.V2015SR2)
			{
				return new WebMon.Upgrade.SettingsContainerV2015SR2.SettingsContainer();
			}
			else if (version == SettingsVersion.V2015SR3)
			{
				return new WebMon.Upgrade.SettingsContainerV2015SR3.SettingsContainer();
			}
			else if (version == SettingsVersion.V2016)
			{
				return new WebMon.Upgrade.SettingsContainerV2016.SettingsContainer();
			}
			else if (version == SettingsVersion.V2016SR1)
			{
				return new WebMon.Upgrade.SettingsContainerV2016SR1.SettingsContainer();
			}
			else if (version == SettingsVersion.V11)
			{
				return new WebMon.Upgrade.SettingsContainerV11.SettingsContainer();
			}
			return null;
		}

		public static SettingsContainerBase GetNextVersionSettingsContainer(SettingsVersion version)
		{
			// For V2016SR1 this gives V11 and a V11 container. For V11 it gives NotAvailable, and
			// the next line then returns null.
			var ver = GetNextVersion(version);
			return GetSettingsContainer(ver);
		}

		public static SettingsVersion GetNextVersion(SettingsVersion version)
		{
			switch (version)
			{
				case SettingsVersion.V2013SR1:
					return SettingsVersion.V2015;
				case SettingsVersion.V2015:
					return SettingsVersion.V2015SR2;
				case SettingsVersion.V2015SR2:
					return SettingsVersion.V2015SR3;
				case SettingsVersion.V2015SR3:
					return SettingsVersion.V2016;
				case SettingsVersion.V2016:
					return SettingsVersion.V2016SR1;
				case SettingsVersion.V2016SR1:
					return SettingsVersion.V11;

				// V11 is the end of the chain, so it falls here along with NotAvailable.
				default:
					return SettingsVersion.NotAvailable;
			}
		}
	}
}
