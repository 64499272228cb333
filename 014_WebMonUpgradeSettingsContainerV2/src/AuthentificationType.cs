namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Specifies required authentification type.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum AuthentificationType
    {
        /// <summary>
        /// Windows authentification.
        /// </summary>
        [EnumMember]
        WindowsAuthentification,

        /// <summary>
        /// SQL Server authentification.
        /// </summary>
        [EnumMember]
        SQLServerAuthentification,

        /// <summary>
        /// Firebird authentification.
        /// </summary>
        [EnumMember]
        FirebirdAuthentification
    }
}
