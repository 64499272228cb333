namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Specifies which database is used as a source of reports data.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum DatabaseType
    {
        /// <summary>
        /// Firebird.
        /// </summary>
        [EnumMember]
        Firebird,

        /// <summary>
        /// MS SQL server.
        /// </summary>
        [EnumMember]
        MsSql
    }
}
