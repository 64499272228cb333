/*
 * Checks an embedded Firebird source file before import, mapping its stored schema version and the
 * selected import type to one of the result codes in Constants. ValidateDatabase first confirms
 * that a DBVERSION table exists, then reads a single SchemaVersion value, and finally asks the
 * import service whether the source is the same database as the destination. Every failure,
 * including a failed service call, collapses to customFbErrorGeneric. Each check opens its own
 * connection to the file.
 */
using System;
using System.Diagnostics;
using FirebirdSql.Data.FirebirdClient;
using WebMonDataImporterTool.DataImporterService;

namespace WebMonDataImporterTool
{
    public class FbDbValidator : IDbValidator
    {
        /// <summary>
        /// Function validating the database against the specified appversion.
        /// Returns one of the values in Constants:
        ///     customFbErrorGeneric when an exception occurs,
        ///     customValidDatabase when the database can be imported.
        /// </summary>
        public Int64 ValidateDatabase(DataImporterService.DataImporterType version, DataImporterService.DatabaseSettings configuration)
        {
            // The connection string depends only on EmbededDatabasePath; the server address,
            // database name and user credentials in the settings are not used.
            var conString = GetConnectionString(configuration);
            var sqlToExecute = string.Empty;

            Int64 returnValue = Constants.customValidDatabase;


            try
            {
                // Checked on a separate connection first, so a file without the version table
                // reports customNotLatestDBVersion instead of failing the SELECT and reporting
                // customFbErrorGeneric.
                bool dbVersionTableExists = this.CheckDbVersionTableExists(conString);
                if (dbVersionTableExists == false)
                {
                    return Constants.customNotLatestDBVersion;
                }

                using (var conn = new FbConnection())
                {
                    conn.ConnectionString = conString;
                    conn.Open();
                    // At most one row is read; if the table is empty the loop never runs and the
                    // result stays customValidDatabase until the final same-database check.
                    sqlToExecute = "SELECT FIRST 1 WebMon, SchemaVersion FROM DBVersion";
                    using (FbCommand cmd = new FbCommand(sqlToExecute, conn))
                    {
                        using (var reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // Matching is by exact text, so values such as "9.00" or " 9.0"
                                // fall to the default case; a NULL column becomes an empty string
                                // and is handled the same way.
                                var dbSchemaVersion = reader[1].ToString();
                                // Inside this switch, continue moves on to the next row, so it
                                // acts like break. Examples: "7.9" with From7 gives
                                // customNotLatestDBVersion, "8.0" with From7 gives
                                // customNotMatchDBVersion, and "9.0" with From2015SR2 stays
                                // customValidDatabase unless the service reports the same
                                // database.
                                switch (dbSchemaVersion)
                                {
                                    case "7.0":
                                    case "7":
                                        if (version == DataImporterType.From7)
                                        {
                                            continue;
                                        }
                                        else
                                        {
                                            returnValue = Constants.customNotMatchDBVersion;
                                            continue;
                                        }
                                    case "7.9":
                                        if (version == DataImporterType.From7)
                                        {
                                            returnValue = Constants.customNotLatestDBVersion;
                                        }
                                        else
                                        {
                                            returnValue = Constants.customNotMatchDBVersion;
                                        }
                                        continue;
                                    case "7.10":
                                    case "7.11":
                                    case "8":
                                    case "8.0":
                                        if (version == DataImporterType.From2015SR2)
                                        {
                                            returnValue = Constants.customNotLatestDBVersion;
                                        }
                                        else
                                        {
                                            returnValue = Constants.customNotMatchDBVersion;
                                        }
                                        continue;
                                    case "9.0":
                                        if (version == DataImporterType.From2015SR2)
                                        {
                                            if (IsDbSourceSameAsDestination(configuration))
                                            {
                                                returnValue = Constants.sameSourceAndDestination;
                                            }
                                        }
                                        else
                                        {
                                            returnValue = Constants.customNotMatchDBVersion;
                                        }
                                        continue;
                                    // For "10.0", every type except From10 yields
                                    // customNotLatestDBVersion rather than
                                    // customNotMatchDBVersion.
                                    case "10.0":
                                        if (version == DataImporterType.From10)
                                        {
                                            continue;
                                        }
                                        else
                                        {
                                            returnValue = Constants.customNotLatestDBVersion;
                                        }
                                        continue;
                                    case "11.0":
                                        if (version == DataImporterType.From11)
                                        {
                                            if (IsDbSourceSameAsDestination(configuration))
                                            {
                                                returnValue = Constants.sameSourceAndDestination;
                                            }
                                        }
                                        else
                                        {
                                            returnValue = Constants.customNotMatchDBVersion;
                                        }
                                        continue;
                                    default:
                                        returnValue = Constants.customNotSupportedDBVersion;
                                        continue;
                                }
                            }
                        }
                    }
                }
                // Additional check to see if the DB is the same as current one
                if (IsDbSourceSameAsDestination(configuration))
                {
                    // This overrides every code set above, including customNotSupportedDBVersion
                    // and customNotMatchDBVersion. It also runs when the table has no rows, and
                    // for "9.0" and "11.0" the service is asked twice.
                    returnValue = Constants.sameSourceAndDestination;
                }
            }
            catch (Exception e)
            {
                // Any exception lands here: from opening the file, from either query or from the
                // service call. sqlToExecute is still empty in the log when the failure happened
                // before the version query was assigned, such as inside CheckDbVersionTableExists.
                Log.Trace.TraceEvent(TraceEventType.Warning, (int)Log.Event.Issue, "Exception when executing a ValidateDatabase. Command text:'{0}'. Exception details {1}.", sqlToExecute, e);

                returnValue = Constants.customFbErrorGeneric;
            }

            return returnValue;
        }

        /// <summary>
        /// Looks the table up in Firebird's rdb$relations catalog, where unquoted names are stored
        /// in upper case, hence 'DBVERSION'. Returns true on the first row with a non-empty name,
        /// and false when no row matches.
        /// </summary>
        private bool CheckDbVersionTableExists(string conString)
        {
            using (var conn = new FbConnection())
            {
                conn.ConnectionString = conString;
                conn.Open();
                var stringToExecute = "select rdb$relation_name from rdb$relations where rdb$relation_name='DBVERSION';";
                using (FbCommand cmd = new FbCommand(stringToExecute, conn))
                {
                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            if (reader[0].ToString() != string.Empty)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Every file is opened with the same fixed user, server type and UTF8 character set, without
        /// pooling (each Close detaches the embedded engine); only the path comes from the settings,
        /// inserted as given.
        /// </summary>
        private string GetConnectionString(DataImporterService.DatabaseSettings configuration)
        {

            var result = string.Format("User=SYSDBA; Password=masterkey; Database={0}; ServerType=1; Charset=UTF8; Pooling=false;", configuration.EmbededDatabasePath);
            return result;
        }

        /// <summary>
        /// Asks the import service to compare these settings with its destination; any service
        /// error propagates to the caller's catch.
        /// </summary>
        public bool IsDbSourceSameAsDestination(DatabaseSettings settings)
        {
            var client = new DataImporterServiceClient();
            try
            {
                var result = client.IsDbSourceSameAsDestination(settings);
                client.Close();
                return result;
            }
            catch
            {
                client.Abort();
                throw;
            }
        }
    }
}
