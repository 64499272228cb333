namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    /// <summary>
    /// Specify types of users filtering.
    /// </summary>
    public enum FilterByUserType 
    {
        /// <summary>
        /// Allow and exclude list are not specified.
        /// </summary>
        None = 0,

        /// <summary>
        /// Only exclude list specified.
        /// </summary>
        ExcludeOnly = 1,

        /// <summary>
        /// Only specified list allowed.
        /// </summary>
        AllowOnly = 2
    }
}
