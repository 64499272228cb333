/*
 * Plain enum without serialization attributes; None is 0.
 */
namespace WebMon.Upgrade.SettingsContainerV2015SR2
{
    public enum FilterByUserType
    {
        None = 0,
        ExcludeOnly,
        AllowOnly
    }
}
