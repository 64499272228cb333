/*
 * Tells site entries apart from category entries in browsing policy limits.
 */
namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    public enum LimitedEntityType
    {
        Site = 0,
        Category = 1
    }
}
