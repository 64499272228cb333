/*
 * Picks the converter that moves settings from the given version to the next version up, built
 * with the destination path. Upgrader pairs it with the container from
 * SettingsContainerFactory.GetNextVersionSettingsContainer.
 */
using System;
using WebMon.Upgrade.Common;
using WebMon.Upgrade.ConvertV2013SR1ToV2015;
using WebMon.Upgrade.ConvertV2015ToV2015SR2;
using WebMon.Upgrade.ConvertV2015SR2ToV2015SR3;
using WebMon.Upgrade.ConvertV2015SR3ToV2016;
using WebMon.Upgrade.ConvertV2016ToV2016SR1;
using WebMon.Upgrade.ConvertV2016SR1ToV11;

namespace WebMon.Upgrade.Core
{
	internal class ConverterFactory
	{
		public static SettingsConverterBase GetConverter(SettingsVersion version, string destinationPath)
		{
			if (version == SettingsVersion.V2013SR1)
			{
				return new WebMon.Upgrade.ConvertV2013SR1ToV2015.Converter(destinationPath);
			}

			if (version == SettingsVersion.V2015)
			{
				return new WebMon.Upgrade.ConvertV2015ToV2015SR2.Converter(destinationPath);
			}

			if (version == SettingsVersion.V2015SR2)
			{
				return new WebMon.Upgrade.ConvertV2015SR2ToV2015SR3.Converter(destinationPath);
			}

			if (version == SettingsVersion.V2015SR3)
			{
				return new WebMon.Upgrade.ConvertV2015SR3ToV2016.Converter(destinationPath);
			}

			if (version == SettingsVersion.V2016)
			{
				return new WebMon.Upgrade.ConvertV2016ToV2016SR1.Converter(destinationPath);
			}

			if (version == SettingsVersion.V2016SR1)
			{
				return new WebMon.Upgrade.ConvertV2016SR1ToV11.Converter(destinationPath);
			}

			// V11 and NotAvailable have no converter, so the caller gets null for them.
			return null;
		}
	}
}
