using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2015SR2
{
    /// <summary>
    /// Defines possible database setup information
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class DatabaseSettings
    {
        /// <summary>
        /// Database Type
        /// </summary>
        [DataMember]
        public DatabaseType DatabaseType { get; set; }

        /// <summary>
        /// Path of the embeded database
        /// </summary>
        [DataMember]
        public string EmbededDatabasePath { get; set; }

        /// <summary>
        /// SQL Server Address
        /// </summary>
        [DataMember]
        public string SQLServerAddress { get; set; }

        /// <summary>
        /// SQL Server Authentication Type
        /// </summary>
        [DataMember]
        public AuthentificationType AuthentificationType { get; set; }

        /// <summary>
        /// Username
        /// </summary>
        [DataMember]
        public string UserName { get; set; }

        /// <summary>
        /// Password
        /// </summary>
        [DataMember]
        public string Password { get; set; }

        /// <summary>
        /// Database Name
        /// </summary>
        [DataMember]
        public string DatabaseName { get; set; }

        /// <summary>
        /// Database version
        /// </summary>
        [DataMember]
        public int Version { get; set; }

        /// <summary>
        /// Returns string
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return DatabaseType == DatabaseType.Firebird
                       ? $"EmbededDatabasePath: {EmbededDatabasePath}"
                       : $"SQLServerAddress: {SQLServerAddress}, DatabaseName = {DatabaseName}, AuthentificationType: {AuthentificationType}, Username: {UserName}";
        }
    }
}
