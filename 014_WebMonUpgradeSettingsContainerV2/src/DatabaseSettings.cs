/*
 * Describes the database connection. DatabaseType selects between an embedded database file path
 * and a SQL Server address with database name, authentication type and credentials.
 */
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class DatabaseSettings
    {
        [DataMember]
        public DatabaseType DatabaseType { get; set; }

        [DataMember]
        public string EmbededDatabasePath { get; set; }

        [DataMember]
        public string SQLServerAddress { get; set; }

        [DataMember]
        public AuthentificationType AuthentificationType { get; set; }

        [DataMember]
        public string UserName { get; set; }

        [DataMember]
        public string Password { get; set; }

        [DataMember]
        public string DatabaseName { get; set; }

        /// <summary>
        /// Builds a one-line summary. For Firebird only the embedded path is printed, and any other
        /// DatabaseType prints server, database name, authentication type and user name. Password
        /// appears in neither branch.
        /// </summary>
        public override string ToString()
        {
            if (DatabaseType == DatabaseType.Firebird)
            {
                return string.Format("EmbededDatabasePath: {0}", EmbededDatabasePath);
            }

            return string.Format("SQLServerAddress: {0}, DatabaseName = {1}, AuthentificationType: {2}, Username: {3}", SQLServerAddress, DatabaseName, AuthentificationType, UserName);
        }
    }
}
