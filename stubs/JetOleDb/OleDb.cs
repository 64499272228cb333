// Stand-in for the Jet 4.0 OLE DB provider (System.Data.OleDb over Microsoft.Jet.OLEDB.4.0), which
// Mono doesn't have. It is compiled into WMCfgUpgradeTool, where these types take the place of the
// framework's: the legacy avapicfg.mdb is read as a SQLite file holding the legacy tables, and the
// tool's own SELECTs run on it unchanged. Only the members the tool calls are here.
using System;
using System.Data.SQLite;
using System.Text.RegularExpressions;

namespace System.Data.OleDb
{
    public sealed class OleDbConnection : IDisposable
    {
        internal readonly SQLiteConnection Connection;

        public OleDbConnection(string connectionString)
        {
            string dataSource = Regex.Match(connectionString, @"Data Source=([^;]*)", RegexOptions.IgnoreCase).Groups[1].Value;
            Connection = new SQLiteConnection("Data Source=" + dataSource + ";Version=3;FailIfMissing=True;Read Only=True");
        }

        public void Open()
        {
            Connection.Open();
        }

        public void Dispose()
        {
            Connection.Dispose();
        }
    }

    public sealed class OleDbCommand
    {
        private readonly SQLiteCommand m_command;

        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            m_command = new SQLiteCommand(cmdText, connection.Connection);
        }

        public OleDbDataReader ExecuteReader()
        {
            return new OleDbDataReader(m_command.ExecuteReader());
        }
    }

    public sealed class OleDbDataReader
    {
        private readonly SQLiteDataReader m_reader;

        internal OleDbDataReader(SQLiteDataReader reader)
        {
            m_reader = reader;
        }

        public bool Read()
        {
            return m_reader.Read();
        }

        public object this[string name]
        {
            get { return m_reader[name]; }
        }

        public void Close()
        {
            m_reader.Close();
        }
    }
}
