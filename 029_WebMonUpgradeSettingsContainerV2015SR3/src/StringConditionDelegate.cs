/*
 * A predicate on a string; Utils.BackupFolder uses it to choose files by path.
 */
namespace WebMon.Upgrade.SettingsContainerV2015SR3
{
    public delegate bool StringConditionDelegate(string s);
}
