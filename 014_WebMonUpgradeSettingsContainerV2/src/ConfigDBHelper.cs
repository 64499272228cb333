/*
 * Reads settings from the SQLite configuration database under a given folder. The connection
 * string is built lazily from that folder and a fixed file name, and each query opens a new
 * SQLiteDbHelper with it. GetItemValue looks up one row of the Config key/value table, and the
 * typed getters parse its text. GetAntivirusUpdateSettings reads one engine's row and falls back
 * to built-in defaults when there is none.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;

namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    internal class ConfigDBHelper
    {
        private string webMonPath;
        private string connectionString = null;

        /// <summary>
        /// The string is cached only once the database file is found. While the file is missing
        /// this returns null, and the file check runs again on each access.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                if ( String.IsNullOrEmpty(connectionString) )
                {
                    var dbPath = Path.Combine(webMonPath, WebMon.Upgrade.SettingsContainerV2013SR1.Resources.FileName_ConfigurationDb);
                    if (File.Exists(dbPath))                     
                    {
                        connectionString = String.Format("Data Source={0};Version=3;", dbPath);
                    }
                }
                return connectionString;
            }
        }

        public ConfigDBHelper(string path)
        {
            this.webMonPath = path;
        }

        #region SQL Methods

        /// <summary>
        /// A missing Config row yields an empty string instead of null.
        /// </summary>
        public string GetItemValue(string item)
        {
            if (String.IsNullOrEmpty(item)) { throw new ArgumentException("item parameter value cannot be null or empty"); }

            object val = null;
            val = new SQLiteDbHelper(ConnectionString).ExecuteScalar(
                "select [value] from Config where [item]=@item", 
                new SQLiteParameter[] { new SQLiteParameter("@item", item) }
                );

            if ( val == null ) return String.Empty;
            
            return val.ToString();
        }

        public int GetItemIntValue(string item)
        {
            int res = -1;

            var strIntVal = GetItemValue(item);
            // TryParse writes 0 to res when parsing fails, so an absent or non-numeric value
            // returns 0.
            int.TryParse(strIntVal, out res);
            
            return res;
        }

        public long GetItemLongValue(string item)
        {
            long res = -1;

            var strIntVal = GetItemValue(item);
            // The same parsing rule as the int getter applies: unparsable text gives 0.
            long.TryParse(strIntVal, out res);

            return res;
        }

        public Boolean GetItemBoolValue(string item)
        {
            if (String.IsNullOrEmpty(item)) { throw new ArgumentException("item parameter value cannot be null or empty"); }

            var itemVal = GetItemValue(item);
            // The result is true only when the stored text equals the enabled marker, ignoring
            // case; a missing item reads as false.
            Boolean res = Resources.EnabledString.Equals(itemVal, StringComparison.InvariantCultureIgnoreCase);
            
            return res;
        }

        public EngineAutoUpdateSettings GetAntivirusUpdateSettings(string id)
        {
            EngineAutoUpdateSettings result = null;
            
            var getAntivirusUpdateSettings = "SELECT check_hours, check_for_updates, notify_updates_success FROM tb_AntivirusEngines WHERE lower(id) = lower(@id)";
            
            IList<EngineAutoUpdateSettings> _settings = new SQLiteDbHelper(ConnectionString).ReadData<EngineAutoUpdateSettings>(
                (dataReader) =>
                {
                    // The flags are compared against true.ToString(), which is "True", ignoring
                    // case, so stored "true" or "TRUE" both count. CheckInterval comes from column
                    // 0, check_hours.
                    return new EngineAutoUpdateSettings()
                    {
                        Enabled = dataReader["check_for_updates"].ToString().Equals(true.ToString(), StringComparison.InvariantCultureIgnoreCase),
                        NotifySuccessfullUpdates = dataReader["notify_updates_success"].ToString().Equals(true.ToString(), StringComparison.InvariantCultureIgnoreCase),
                        CheckInterval = dataReader.GetInt32(0)                                                               
                    };
                },
                getAntivirusUpdateSettings,
                new SQLiteParameter[] { new SQLiteParameter("@id", id) });

            // Only the first matching row is used; when there is no row, the defaults below apply.
            if (_settings.Count > 0) { result = _settings[0]; }
            else { result = CreateDefaultEngineAutoUpdate(); }
            
            return result;
        }

        #endregion

        #region Private

        /// <summary>
        /// The defaults are updates enabled, success notifications on, and an interval of 2.
        /// </summary>
        private EngineAutoUpdateSettings CreateDefaultEngineAutoUpdate()
        {
            return new EngineAutoUpdateSettings()
            {
                Enabled = true,
                NotifySuccessfullUpdates = true,
                CheckInterval = 2
            };
        }
        #endregion
    }
}
