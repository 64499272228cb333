/*
 * Reads antivirus engine settings and configuration items from a SQLite configuration database in
 * the folder given to the constructor. The connection string is built lazily from that folder and
 * the database file name. Each query runs through ExecuteScalar or ReadData, which open and
 * dispose their own connection per call, so no connection is held between calls. The public
 * readers turn SQLite errors into defaults (false, or a default options object) instead of passing
 * them on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SQLite;
using System.IO;

namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    class AntivirusEnginesDBHelper
    {
        /// <summary>
        /// Folder searched for the configuration database file; it is fixed at construction.
        /// </summary>
        private string webMonPath;

        string connectionString;
        public string ConnectionString
        {
            // The string is cached only once the file exists; while the file is missing it stays
            // null and the check is repeated on every read, so a file created later is still
            // found.
            get
            {
                if (string.IsNullOrEmpty(this.connectionString))
                {
                    string dbPath = Path.Combine(this.webMonPath, Resources.FileName_ConfigurationDb);
                    if (File.Exists(dbPath))
                        this.connectionString = string.Format(@"Data Source={0};Version=3;", dbPath);
                }
                return this.connectionString;
            }

        }

        public AntivirusEnginesDBHelper(string path)
        {
            this.webMonPath = path;
        }

        /// <summary>
        /// Maps the engine to its id string and reads the enabled column of its row. With no
        /// matching row ExecuteScalar returns null, which Convert.ToBoolean turns into false. An
        /// engine value outside the three mapped ones throws ArgumentOutOfRangeException, which is
        /// not caught here.
        /// </summary>
        public bool GetAntivirusEngineState(AntivirusEngine engine)
        {
            try
            {
                object result = ExecuteScalar("select enabled from tb_AntivirusEngines where id=@id", new SQLiteParameter("@id", ToAntivirusEngineIDString(engine)));
                // DBNull has to be tested first, because Convert.ToBoolean throws on DBNull
                // instead of returning false.
                return result == DBNull.Value ? false : Convert.ToBoolean(result);
            }
            catch (SQLiteException)
            {
                return false;
            }
            catch (FormatException)
            {
                return false;
            }
        }

        /// <summary>
        /// True only when the stored text equals "True" ignoring case, so "TRUE" counts but "1" or
        /// "yes" do not. A missing item, a NULL value or a SQLite error all give false.
        /// </summary>
        public bool GetItemBoolValue(string item)
        {
            if (string.IsNullOrEmpty(item))
                throw new ArgumentException("item parameter value cannot be null or empty");

            string itemValue = GetItemValue(item);
            try
            {
                return Constants.TrueString.Equals(itemValue, StringComparison.InvariantCultureIgnoreCase);
            }
            catch (FormatException)
            {
                return false;
            }
        }

        /// <summary>
        /// Reads the three scan flags of the Kaspersky row, where a NULL column counts as false.
        /// Single() throws if zero or several rows match, and that exception is not caught; only
        /// SQLite errors fall back to a default options object.
        /// </summary>
        public KasperskyScanningEngineOptions GetKasperskyAntivirusEngineOptions()
        {
            try
            {
                var data = this.ReadData(dataReader => new KasperskyScanningEngineOptions
                {
                    IsScanCorruptedFilesEnabled = dataReader.GetBoolean("corrupted"),
                    IsScanHiddenFilesEnabled = dataReader.GetBoolean("hidden"),
                    IsScanSuspiciousFilesEnabled = dataReader.GetBoolean("suspicious")
                }, "select suspicious, corrupted, hidden from tb_AntivirusEngines where id=@id", new SQLiteParameter("@id", Constants.KasperskyAntivirusId));

                return data.Single();
            }
            catch (SQLiteException)
            {
                return new KasperskyScanningEngineOptions();
            }
        }

        /// <summary>
        /// Returns the value column as text, or an empty string when no row matches or SQLite
        /// fails; a NULL value also gives an empty string, since DBNull prints as empty.
        /// </summary>
        private string GetItemValue(string item)
        {
            if (string.IsNullOrEmpty(item))
                throw new ArgumentException("item parameter value cannot be null or empty");

            object result = null;
            try
            {
                result = ExecuteScalar("select [value] from Config where [item]=@item", new SQLiteParameter("@item", item));
                if (result != null)
                    return result.ToString();
            }
            catch (SQLiteException)
            {
                return string.Empty;
            }

            return string.Empty;
        }

        /// <summary>
        /// Binds the parameters before opening the connection, then returns the first column of the
        /// first row, or null when the query returns no rows.
        /// </summary>
        private object ExecuteScalar(string commandText, params SQLiteParameter[] sQLiteParameters)
        {
            if (string.IsNullOrEmpty(commandText))
                throw new ArgumentException("commandText parameter value cannot be null or empty");

            object result = null;

            using (var conn = new SQLiteConnection(ConnectionString))
            {
                using (var cmd = new SQLiteCommand(commandText, conn))
                {
                    foreach (var parameter in sQLiteParameters)
                        cmd.Parameters.Add(parameter);
                    conn.Open();

                    result = cmd.ExecuteScalar();
                }
            }

            return result;
        }

        /// <summary>
        /// Calls rowConverter once for each row while the reader sits on that row, so the converter
        /// must copy values out and not keep the reader, which is disposed before this returns. No
        /// rows gives an empty list.
        /// </summary>
        private List<T> ReadData<T>(Func<System.Data.IDataReader, T> rowConverter, string commandText, params SQLiteParameter[] parameters)
        {
            if (string.IsNullOrEmpty(commandText))
                throw new ArgumentException("commandText parameter value cannot be null or empty");

            var collection = new List<T>();
            using (var conn = new SQLiteConnection(ConnectionString))
            {
                using (var cmd = new SQLiteCommand(commandText, conn))
                {
                    foreach (var parameter in parameters)
                        cmd.Parameters.Add(parameter);
                    conn.Open();

                    using (var dataReader = cmd.ExecuteReader())
                    {
                        while (dataReader.Read())
                        {
                            collection.Add(rowConverter(dataReader));
                        }
                    }
                }
            }

            return collection;
        }

        /// <summary>
        /// Turns the enum into the id text stored in tb_AntivirusEngines; any value not listed in
        /// the switch throws.
        /// </summary>
        private string ToAntivirusEngineIDString(AntivirusEngine engine)
        {
            switch (engine)
            {
                case AntivirusEngine.BitDefender:
                    return Constants.BitdefenderAntivirusId;
                case AntivirusEngine.Kaspersky:
                    return Constants.KasperskyAntivirusId;
                case AntivirusEngine.Vipre:
                    return Constants.VipreAntivirusId;
            }

            throw new ArgumentOutOfRangeException(string.Format("Invalid AntivirusEngine value: {0}", engine));
        }
    }
}
