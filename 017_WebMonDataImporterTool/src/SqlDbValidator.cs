/*
 * Checks a SQL Server source database before import, mapping its stored schema version and the
 * chosen import type to a code from Constants. Unlike the Firebird checker, it does not test for
 * the version table first, and it runs the same-database check only for "9.0" and "11.0". A
 * SqlException returns that exception's own error number, which cannot collide with the Constants
 * codes because they lie above int.MaxValue.
 */
using System;
using System.Diagnostics;
using System.Data.SqlClient;
using WebMonDataImporterTool.DataImporterService;

namespace WebMonDataImporterTool
{
    class SqlDbValidator : IDbValidator
    {
        // Function validating the database against the specified appversion
        //  returns customSqlErrorGeneric on a generic error,
        //          the SQL error number when executing the sql command throws a SqlException,
        //          customValidDatabase when the database can be imported
        public Int64 ValidateDatabase(DataImporterService.DataImporterType version, DataImporterService.DatabaseSettings configuration)
        {
            var conString   = this.GetConnectionString(configuration);
            var sqlToExecute= string.Empty;

            Int64 returnValue =  Constants.customValidDatabase;


            try
            {
                // If the server or database cannot be reached within the 20-second timeout set in
                // the connection string, opening fails with a SqlException.
                using (var conn = new SqlConnection(conString))
                {
                    conn.Open();
                    // A missing DBVersion table makes ExecuteReader throw a SqlException, so the
                    // method returns SQL Server's invalid-object-name number rather than a
                    // Constants code. An empty table leaves the result at customValidDatabase,
                    // with no same-database check.
                    sqlToExecute = "SELECT TOP 1 WebMon, SchemaVersion FROM DBVersion";
                    using (SqlCommand cmd = new SqlCommand(sqlToExecute, conn))
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var webMonType = reader.GetSqlString(0).ToString();
                            // GetSqlString throws InvalidCastException when the column is not a
                            // string type, giving customSqlErrorGeneric. A NULL value becomes
                            // SqlString.Null, whose text matches no case and falls to
                            // customNotSupportedDBVersion.
                            var dbSchemaVersion = reader.GetSqlString(1).ToString();
                            // Same mapping as the Firebird checker; continue goes to the next row
                            // and acts like break. Example: "7.11" gives customNotLatestDBVersion
                            // with From2015SR2 and customNotMatchDBVersion with From11, while
                            // "11.0" with From11 stays customValidDatabase unless the service
                            // reports the same database.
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
                                // Here every type except From10 yields customNotLatestDBVersion.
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
                                        // A failed service call here is not a SqlException, so it
                                        // becomes customSqlErrorGeneric.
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
            catch (SqlException ex)
            {

                Log.Trace.TraceEvent(TraceEventType.Warning, (int)Log.Event.Issue, "Sql Exception when executing a CheckDatabase. Command text:'{0}'. Exception details {1}.", sqlToExecute, ex);

                // SqlException.Number is an int, so the server's error number is returned as is
                // and always stays below every Constants code.
                returnValue = ex.Number;
            }
            catch (Exception e)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, (int)Log.Event.Issue, "Exception when executing a CheckDatabase. Command text:'{0}'. Exception details {1}.", sqlToExecute, e);

                returnValue = Constants.customSqlErrorGeneric;
            }

            return returnValue;
        }

        /// <summary>
        /// Builds the string from the address and the database name, with the catalog name in
        /// double quotes. Windows authentication adds Trusted_Connection=Yes and ignores UserName
        /// and Password; any other type sends them as SQL Server credentials.
        /// </summary>
        private string GetConnectionString(DataImporterService.DatabaseSettings configuration)
        {
            var result =  string.Format("Connection Timeout=20; Data Source={0}; Initial Catalog=\"{1}\";", configuration.SQLServerAddress, configuration.DatabaseName);
            if (configuration.AuthentificationType == AuthentificationType.WindowsAuthentification )
            {
                result += "Trusted_Connection=Yes" ;
            }
            else 
            {
                result += string.Format("Trusted_Connection=False; User ID={0}; Password={1};", configuration.UserName, configuration.Password);
            }
            return result;
        }

        /// <summary>
        /// Same service comparison as in the Firebird checker, with a new client made for each
        /// call.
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
