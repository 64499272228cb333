/*
 * What the wizard has gathered for one import: each value stays null until its page is left, and
 * FormMain skips the pages whose value is already known. DataImporter.Start sends it to the service.
 */
using System;
using WebMonDataImporterTool.DataImporterService;

namespace WebMonDataImporterTool
{
    public class Settings
    {
        public DataImporterType? ImporterType { get; set; }
        public DatabaseType? DatabaseType { get; set; }
        public AuthentificationType? AuthentificationType { get; set; }
        public string EmbededDatabasePath { get; set; }
        public string SQLServerAddress { get; set; }
        public string DatabaseName { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public DateTime? StartDate { get; set; }

        public override string ToString()
        {
            // The password is left out of the log.
            return string.Format("ImporterType={0}{8}DatabaseType={1}{8}AuthentificationType={2}{8}EmbededDatabasePath={3}{8}" +
                                 "SQLServerAddress={4}{8}DatabaseName={5}{8}UserName={6}{8}StartDate={7}",
                                 ImporterType, DatabaseType, AuthentificationType, EmbededDatabasePath,
                                 SQLServerAddress, DatabaseName, UserName, StartDate, Environment.NewLine);
        }
    }
}
