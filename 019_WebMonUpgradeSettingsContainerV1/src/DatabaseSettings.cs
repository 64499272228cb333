/*
 * Data contract for the database connection: either a path to an embedded database, or a server
 * address, database name, authentication type and credentials, plus a Version number.
 */
using System;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV11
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

        [DataMember]
        public int Version { get; set; }


        /// <summary>
        /// Chooses the text by database type: DatabaseType.Firebird prints only the embedded path,
        /// and every other type prints the server fields. Password is left out in both cases.
        /// </summary>
        public override string ToString()
        {
            return DatabaseType == DatabaseType.Firebird
                ? string.Format("EmbededDatabasePath: {0}",
                    EmbededDatabasePath)
                : string.Format("SQLServerAddress: {0}, DatabaseName = {1}, AuthentificationType: {2}, Username: {3}",
                    SQLServerAddress, DatabaseName, AuthentificationType, UserName);
        }
    }
}
