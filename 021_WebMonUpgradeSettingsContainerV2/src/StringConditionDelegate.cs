/*
 * String predicate; Utils.BackupFolder calls it on each file path to choose which files to copy.
 */
namespace WebMon.Upgrade.SettingsContainerV2015SR2
{
    public delegate bool StringConditionDelegate(string s);
}
