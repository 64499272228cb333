namespace WebMon.Upgrade.SettingsContainerV2016SR1.ProxyConfig
{
    /// <summary>
    /// Represents how requests are filtered by protected computer.
    /// </summary>
    public enum FilterByUserType
    {
        /// <summary>
        /// No requests are affected
        /// </summary>
        None = 0,

        /// <summary>
        /// Exclude only requests from specified protected computers
        /// </summary>
        ExcludeOnly = 1,

        /// <summary>
        /// Allow only requests from specified protected computers
        /// </summary>
        AllowOnly = 2
    }
}
