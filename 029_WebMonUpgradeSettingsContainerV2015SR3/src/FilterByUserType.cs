namespace WebMon.Upgrade.SettingsContainerV2015SR3
{
    public enum FilterByUserType
    {
        None = 0,
        ExcludeOnly,
        AllowOnly
    }
}
