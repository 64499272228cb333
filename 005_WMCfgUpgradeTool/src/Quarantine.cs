/*
 * Defines a holder for quarantine entries and a class whose constructor makes sure the SQLite
 * quarantine database and its table exist under an install folder. The constructor builds the file
 * path and opens a connection inside a using block. CreateQuarantineDB then creates an empty file
 * if needed, opens the connection and runs CREATE TABLE IF NOT EXISTS, so a second run keeps
 * existing rows.
 */
using System;
using System.IO;
using System.Data.SQLite;

namespace WMCfgUpgradeTool
{
    /// <summary>
    /// Property names mirror most quarantine table columns; Insert corresponds to the inserted
    /// column, and ntodo, ntadmins and ntuser have no property.
    /// </summary>
    public class QuarantineItem
    {
        private string url;
        public string Url
        {
            get
            {
                return url;
            }
            set
            {
                url = value;
            }
        }

        private string filename;
        public string Filename
        {
            get
            {
                return filename;
            }
            set
            {
                filename = value;
            }
        }

        private string ip;
        public string Ip
        {
            get
            {
                return ip;
            }
            set
            {
                ip = value;
            }
        }

        private string user;
        public string User
        {
            get
            {
                return user;
            }
            set
            {
                user = value;
            }
        }

        private int rid;
        public int Rid
        {
            get
            {
                return rid;
            }
            set
            {
                rid = value;
            }
        }

        private string reason;
        public string Reason
        {
            get
            {
                return reason;
            }
            set
            {
                reason = value;
            }
        }

        private string email;
        public string Email
        {
            get
            {
                return email;
            }
            set
            {
                email = value;
            }
        }

        /// <summary>
        /// Read-only, with no backing field, so it reports 1 for every item and nothing can change
        /// it.
        /// </summary>
        public  int Action 
        {
            get 
            {
                return 1; //value must remain as is. Temporary quarantine anyway.
            }
        }

        private string aemails;
        public string Aemails
        {
            get
            {
                return aemails;
            }
            set
            {
                aemails = value;
            }
        }

        /// <summary>
        /// Insert and Destruct hold DateTime.MinValue until they are set.
        /// </summary>
        private DateTime insert;
        public DateTime Insert
        {
            get
            {
                return insert;
            }
            set
            {
                insert = value;
            }

        }

        private DateTime destruct;
        public DateTime Destruct
        {
            get
            {
                return destruct;
            }
            set
            {
                destruct = value;
            }

        }
    }


    /// <summary>
    /// Creates the quarantine db file and its table.
    /// </summary>
    public class Quarantine
    {
        public Quarantine(string quardbPath)
        {
            // The suffix begins with a backslash, so "C:\WM" yields
            // "C:\WM\Interface\App_Data\quarantine.db".
            string sqlLiteDBPath = quardbPath + @"\Interface\App_Data\quarantine.db";

            // The using block disposes the connection once the table exists, and also when
            // creation throws.
            using (SQLiteConnection sqlc = new SQLiteConnection("Data Source=" + sqlLiteDBPath + ";Version=3"))
            {
                CreateQuarantineDB(sqlLiteDBPath, sqlc);
            }
        }

        /// <summary>
        /// Here quardbPath is the full database file path, not the install root.
        /// </summary>
        private void CreateQuarantineDB(string quardbPath, SQLiteConnection conn)
        {
            // A zero-length file is a valid empty SQLite database; a missing App_Data folder makes
            // File.Create throw.
            if (!File.Exists(quardbPath))
            {
                FileStream fs = File.Create(quardbPath);
                // Closing releases the file handle before the connection opens the same file.
                fs.Close();
            }

            // The connection must be open before ExecuteNonQuery; the caller's using block closes
            // it afterwards.
            conn.Open();

            //This syntax maintains case of the column name in the create table.
            string strCreate = @"CREATE TABLE IF NOT EXISTS quarantine("
                             + "url  TEXT, "
                             + "filename TEXT, "
                             + "ip TEXT, "
                             + "user TEXT, "
                             + "rid INTEGER, "
                             + "reason TEXT, "
                             + "ntodo INTEGER, "
                             + "ntadmins TEXT, "
                             + "ntuser TEXT, "
                             + "email TEXT, "
                             + "aemails TEXT, "
                             + "action INTEGER, "
                             + "inserted TEXT, "
                             + "destruct TEXT);";

            // IF NOT EXISTS makes this a no-op on an existing table, even if its columns differ
            // from this list.
            SQLiteCommand cmd = new SQLiteCommand(strCreate, conn);
            cmd.ExecuteNonQuery();            
        }
    }
}
