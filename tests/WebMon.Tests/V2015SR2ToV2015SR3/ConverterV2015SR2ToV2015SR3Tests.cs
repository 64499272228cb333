/*
 * Checks the converter's fallback when the old data has no info modal flags: the converted data
 * must hold every tutorial and warning flag set, disabled policies hidden and version 0.
 */
using WebMon.Upgrade.Common;
using WebMon.Upgrade.ConvertV2015SR2ToV2015SR3;
using Xunit;
using Old = WebMon.Upgrade.SettingsContainerV2015SR2;
using New = WebMon.Upgrade.SettingsContainerV2015SR3;

namespace WebMon.Tests.V2015SR2ToV2015SR3
{
    public class ConverterV2015SR2ToV2015SR3Tests
    {
        [Fact]
        public void FolderWithoutInfoModalFlagsConvertsToNewInstallDefaults()
        {
            var folder = StepV2015SR2ToV2015SR3Tests.NewFolder();
            // Saving an empty container and loading it back, rather than converting it directly,
            // gives the flags exactly as they come from disk, here null.
            new Old.SettingsContainer().SaveToPath(folder, SettingsOptions.AllSettings);
            var source = new Old.SettingsContainer();
            source.LoadFromPath(folder);
            Assert.Null(source.Data.InfoModalFlags);

            var target = new New.SettingsContainer();
            new Converter("unused").Convert(source, target);
            var flags = target.Data.InfoModalFlags;
            Assert.True(flags.ShowCreatePolicyTutorial && flags.ShowEditPolicyTutorial && flags.ShowWarningForBlacklist && flags.ShowWarningForDefaultPolicy
                && flags.ShowWarningForProxyAuthOff && flags.ShowWarningForWhitelist && flags.HideDisabledPolicies);
            Assert.Equal(0, flags.Version);
        }
    }
}
