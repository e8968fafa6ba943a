// Stand-in for System.Data.OleDb on non-Windows systems, handing on to SQLite.
// Why: the System.Data.OleDb package restores everywhere but works on Windows only, and the OLE DB
// providers it drives are Windows components. So that WPFContribDataAccess's OleDBDataAccess builds
// and runs on other systems, WPFContribDataAccess references this project there instead of the
// package. It declares only the types and members OleDBDataAccess calls, and each one hands its work
// on to System.Data.SQLite: the OLE DB connection string keeps only its Data Source (the database
// file), and "?" placeholders bind by position, as in OLE DB, with the parameter names ignored.
using System;
using System.Data.Common;
using System.Data.SQLite;

namespace System.Data.OleDb
{
    public class OleDbConnection : IDisposable
    {
        internal SQLiteConnection _conn;

        public OleDbConnection(string connectionString)
        {
            // "Provider=...;Data Source=<file>" becomes "Data Source=<file>"; Provider and the rest
            // have no meaning for SQLite.
            DbConnectionStringBuilder oleDb = new DbConnectionStringBuilder();
            oleDb.ConnectionString = connectionString;
            DbConnectionStringBuilder sqlite = new DbConnectionStringBuilder();
            sqlite["Data Source"] = oleDb["Data Source"];
            _conn = new SQLiteConnection(sqlite.ConnectionString);
        }

        public void Open()
        {
            _conn.Open();
        }

        public void Close()
        {
            _conn.Close();
        }

        public void Dispose()
        {
            _conn.Dispose();
        }

        public OleDbCommand CreateCommand()
        {
            return new OleDbCommand(_conn.CreateCommand());
        }
    }

    public class OleDbCommand
    {
        internal SQLiteCommand _cmd;
        private OleDbParameterCollection _parameters;

        internal OleDbCommand(SQLiteCommand cmd)
        {
            _cmd = cmd;
            _parameters = new OleDbParameterCollection(cmd.Parameters);
        }

        public string CommandText
        {
            get { return _cmd.CommandText; }
            set { _cmd.CommandText = value; }
        }

        public OleDbParameterCollection Parameters
        {
            get { return _parameters; }
        }

        public int ExecuteNonQuery()
        {
            return _cmd.ExecuteNonQuery();
        }
    }

    public class OleDbParameterCollection
    {
        private SQLiteParameterCollection _parameters;

        internal OleDbParameterCollection(SQLiteParameterCollection parameters)
        {
            _parameters = parameters;
        }

        /// <summary>
        /// The name is dropped, as OLE DB ignores it: the value binds to the next "?" in order.
        /// </summary>
        public void AddWithValue(string parameterName, object value)
        {
            _parameters.Add(new SQLiteParameter { Value = value });
        }
    }

    public class OleDbDataAdapter
    {
        private SQLiteDataAdapter _adapter;

        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
        {
            _adapter = new SQLiteDataAdapter(selectCommandText, selectConnection._conn);
        }

        public OleDbDataAdapter(OleDbCommand selectCommand)
        {
            _adapter = new SQLiteDataAdapter(selectCommand._cmd);
        }

        public int Fill(DataSet dataSet)
        {
            return _adapter.Fill(dataSet);
        }

        public int Fill(int startRecord, int maxRecords, DataTable dataTable)
        {
            return _adapter.Fill(startRecord, maxRecords, dataTable);
        }
    }
}
