/*
 * Chooses whether the user and IP filter lists are ignored, only excluded, or only allowed.
 */
namespace WMCfgUpgradeTool
{
    public enum FilterByUserType { None, ExcludeOnly, AllowOnly }
}
