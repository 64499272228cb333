/*
 * Runs SQL against an SQLite database named by a connection string. Each executing method first
 * checks the command text, then opens its own connection and attaches the caller's parameters. It
 * passes the command to LogCommandInfo, runs it, and disposes the command and connection before
 * returning, so no connection state is shared between calls. The caller chooses the shape of the
 * result: an affected-row count, a single value, a filled DataSet, or a list built row by row.
 */
namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SQLite;

    /// <summary>
    /// DB Helper class for causing read/write operation on FireWall SQLite DB.
    /// </summary>
    internal class SQLiteDbHelper
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SQLiteDbHelper"/> class.
        /// </summary>
        /// <param name="connectionString">connection string for db.</param>
        public SQLiteDbHelper(string connectionString)
        {
            ConnectionString = connectionString;
        }

        /// <summary>
        /// Set once in the constructor. Every method opens a fresh connection from it.
        /// </summary>
        private string ConnectionString
        {
            get;
            set;
        }

        /// <summary>
        /// Returns the number of rows the statement changed, as reported by the provider.
        /// </summary>
        private int ExecuteNonQuery(string commandText, params SQLiteParameter[] parameters)
        {
            // Null or empty text is rejected before any connection is created. The same guard
            // opens every executing method in this class.
            if (string.IsNullOrEmpty(commandText))
            {
                throw new ArgumentException("commandText parameter value cannot be null or empty");
            }

            int returnValue = -1;
            using (SQLiteConnection connection = new SQLiteConnection(ConnectionString))
            {
                using (SQLiteCommand command = new SQLiteCommand(commandText, connection))
                {
                    // Parameters are added as given, so their names must match the placeholders in
                    // the text, for example @id.
                    foreach (var parameter in parameters)
                    {
                        command.Parameters.Add(parameter);
                    }

                    LogCommandInfo("Executing SQLiteDbHelper.ExecuteNonQuery with", command);
                    // The connection is opened after logging and just before execution, so it
                    // stays open only for this one statement.
                    connection.Open();
                    returnValue = command.ExecuteNonQuery();
                }
            }

            return returnValue;
        }

        internal object ExecuteScalar(string commandText, params SQLiteParameter[] parameters)
        {
            if (string.IsNullOrEmpty(commandText))
            {
                throw new ArgumentException("commandText parameter value cannot be null or empty");
            }

            object returnValue = null;
            using (SQLiteConnection connection = new SQLiteConnection(ConnectionString))
            {
                using (SQLiteCommand command = new SQLiteCommand(commandText, connection))
                {
                    foreach (var parameter in parameters)
                    {
                        command.Parameters.Add(parameter);
                    }

                    LogCommandInfo("Executing SQLiteDbHelper.ExecuteScalar with", command);
                    connection.Open();
                    // Yields the first column of the first row, or null when the query returns no
                    // rows.
                    returnValue = command.ExecuteScalar();
                }
            }

            return returnValue;
        }

        internal DataSet GetDataSet(string commandText, params SQLiteParameter[] parameters)
        {
            if (string.IsNullOrEmpty(commandText))
            {
                throw new ArgumentException("commandText parameter value cannot be null or empty");
            }

            DataSet returnValue = null;
            using (SQLiteConnection connection = new SQLiteConnection(ConnectionString))
            {
                using (SQLiteCommand command = new SQLiteCommand(commandText, connection))
                {
                    foreach (var parameter in parameters)
                    {
                        command.Parameters.Add(parameter);
                    }

                    LogCommandInfo("Executing SQLiteDbHelper.GetDataSet with", command);
                    // There is no explicit Open here because DbDataAdapter.Fill opens a closed
                    // connection itself and closes it again afterwards.
                    using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(command))
                    {
                        // Fill adds one table to the DataSet for each result set the command
                        // returns.
                        returnValue = new DataSet();
                        adapter.Fill(returnValue);
                    }
                }
            }

            return returnValue;
        }

        /// <summary>
        /// rowConverter is called once for each row while the reader is positioned on that row. It
        /// must copy out every value it needs, because the reader is disposed when the method
        /// returns. A query with no rows yields an empty list, not null.
        /// </summary>
        internal IList<T> ReadData<T>(Func<IDataReader, T> rowConverter, string commandText, params SQLiteParameter[] parameters)
        {
            if (string.IsNullOrEmpty(commandText))
            {
                throw new ArgumentException("commandText parameter value cannot be null or empty");
            }

            var results = new List<T>();

            using (SQLiteConnection connection = new SQLiteConnection(ConnectionString))
            {
                using (SQLiteCommand command = new SQLiteCommand(commandText, connection))
                {
                    foreach (var parameter in parameters)
                    {
                        command.Parameters.Add(parameter);
                    }

                    LogCommandInfo("Executing SQLiteDbHelper.ReadData with", command);
                    connection.Open();

                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            results.Add(rowConverter(reader));
                        }
                    }
                }
            }

            return results;
        }

        public static void LogCommandInfo(string message, SQLiteCommand command)
        {
            string parametersInfo = "none";

            if (command.Parameters != null && command.Parameters.Count > 0)
            {
                parametersInfo = string.Empty;
                foreach (SQLiteParameter parameter in command.Parameters)
                {
                    parametersInfo += parameter.ParameterName + "=" + (parameter.Value == null ? "null" : parameter.Value.ToString()) + ";";
                }
            }
        }
    }
}
