/*
 * Runs paged and filtered reads, counts and write statements against one SQLite database through a
 * SQLParms object that carries the connection, last command, adapter and results between calls.
 * SetConnection must run first, because every query method opens SQLParms.SQLConn directly. Each
 * query opens the connection, works, and closes it again in a finally block. The read methods fill
 * the shared DataSet, point DT at its first table, and then pass each row to a caller-supplied
 * callback.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Data.SQLite;
using System.Data;

namespace WPFContrib
{
    /// <summary>
    /// Mutable state shared by the DataAccess calls: each query replaces SQLCmd and DB, and read
    /// queries empty and refill DS and repoint DT, so results from one call do not survive the
    /// next.
    /// </summary>
    public class SQLParms
    {
        private SQLiteConnection _sql_con;
        private SQLiteCommand sql_cmd;
        private SQLiteDataAdapter _DB;
        public SQLiteConnection SQLConn
        {
            get { return _sql_con; }
            set { _sql_con = value; }
        }

        public SQLiteCommand SQLCmd
        {
            get { return sql_cmd; }
            set { sql_cmd = value; }
        }

        public SQLiteDataAdapter DB
        {
            get { return _DB; }
            set { _DB = value; }
        }
        /// <summary>
        /// Created up front so the first Reset and Fill in a read method work without any setup.
        /// </summary>
        private DataSet _DS = new DataSet();

        public DataSet DS
        {
            get { return _DS; }
            set { _DS = value; }
        }
        private DataTable _DT = new DataTable();

        public DataTable DT
        {
            get { return _DT; }
            set { _DT = value; }
        }
    }

    public static class DataAccess
    {
        /// <summary>
        /// Builds a connection only when none is set, so repeated calls keep the existing one; it
        /// is not opened here, since each query method opens and closes it itself.
        /// </summary>
        public static void SetConnection(SQLParms sqlParms)
        {
            if (sqlParms.SQLConn == null) { sqlParms.SQLConn = new SQLiteConnection("Data Source=test;Version=3;SetDefaults=true"); }
        }

        /// <summary>
        /// Setting SQLConn back to null after disposing lets a later SetConnection create a fresh
        /// connection instead of reusing a disposed one.
        /// </summary>
        public static void CloseConnection(SQLParms sqlParms)
        {
            if (sqlParms.SQLConn != null) { sqlParms.SQLConn.Close(); sqlParms.SQLConn.Dispose(); sqlParms.SQLConn = null; }
        }

        /// <summary>
        /// Execute an SQL Write Statement like INSERT / UPDATE / DELETE
        /// </summary>
        /// <param name="txtQuery"></param>
        public static void ExecuteQuery(SQLParms sqlParms, string txtQuery)
        {
            // The finally block below closes the connection even when the statement throws, so the
            // next call can open it again.
            sqlParms.SQLConn.Open();
            try
            {
                sqlParms.SQLCmd = sqlParms.SQLConn.CreateCommand();
                sqlParms.SQLCmd.CommandText = txtQuery;
                sqlParms.SQLCmd.ExecuteNonQuery();
            }
            finally
            {
                sqlParms.SQLConn.Close();
            }
        }

        public static void LoadData(SQLParms sqlParms, string offset, string increment, Action<DataRow> loadFrameworkElement)
        {
            sqlParms.SQLConn.Open();
            try
            {
                sqlParms.SQLCmd = sqlParms.SQLConn.CreateCommand();
                // The paging values are bound as parameters, so increment 10 and offset 20 skip 20
                // rows and return at most the next 10.
                string query = "SELECT * FROM SECDATA LIMIT @increment OFFSET @offset";
                sqlParms.DB = new SQLiteDataAdapter(query, sqlParms.SQLConn);
                sqlParms.DB.SelectCommand.Parameters.AddWithValue("@increment", increment);
                sqlParms.DB.SelectCommand.Parameters.AddWithValue("@offset", offset);
                // Reset drops the tables from the previous load, so Tables[0] below is this
                // query's result rather than an older one.
                sqlParms.DS.Reset();
                sqlParms.DB.Fill(sqlParms.DS);
                sqlParms.DT = sqlParms.DS.Tables[0];
            }
            finally
            {
                // The connection is closed before the callbacks run, so a callback may start another
                // call on the same SQLParms, and also when the query fails.
                sqlParms.SQLConn.Close();
            }
            foreach (DataRow row in sqlParms.DT.Rows)
            {
                loadFrameworkElement(row);
            }
        }
        public static void LoadSubsetOfNames(SQLParms sqlParms, string commaDelimitedList, Action<DataRow> loadList)
        {
            sqlParms.SQLConn.Open();
            try
            {
                sqlParms.SQLCmd = sqlParms.SQLConn.CreateCommand();
                // For "3, 7,,9" the empty entry is dropped and the ids "3", "7" and "9" are bound
                // to @id0, @id1 and @id2 after trimming. The query then reads "IN ( @id0, @id1,
                // @id2)", so the id text never becomes part of the SQL.
                string[] ids = (commaDelimitedList ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                string[] parameterNames = new string[ids.Length];
                for (int i = 0; i < ids.Length; i++) { parameterNames[i] = "@id" + i; }
                string query = "SELECT Series_Name from SECDATA WHERE ID IN ( " + string.Join(", ", parameterNames) + ")";
                sqlParms.DB = new SQLiteDataAdapter(query, sqlParms.SQLConn);
                for (int i = 0; i < ids.Length; i++) { sqlParms.DB.SelectCommand.Parameters.AddWithValue(parameterNames[i], ids[i].Trim()); }
                sqlParms.DS.Reset();
                sqlParms.DB.Fill(sqlParms.DS);
                sqlParms.DT = sqlParms.DS.Tables[0];
            }
            finally
            {
                sqlParms.SQLConn.Close();
            }
            // As in LoadData, the callbacks run only after the connection is closed.
            foreach (DataRow row in sqlParms.DT.Rows)
            {
                loadList(row);
            }
        }

        public static long Count(SQLParms sqlParms)
        {
            sqlParms.SQLConn.Open();
            try
            {
                sqlParms.SQLCmd = sqlParms.SQLConn.CreateCommand();
                // Column 0 holds the grouping constant and column 1 the count.
                string query = "SELECT 1, COUNT(*) FROM SECDATA GROUP BY 1";
                sqlParms.DB = new SQLiteDataAdapter(query, sqlParms.SQLConn);
                sqlParms.DS.Reset();
                sqlParms.DB.Fill(sqlParms.DS);
                sqlParms.DT = sqlParms.DS.Tables[0];
            }
            finally
            {
                sqlParms.SQLConn.Close();
            }
            // The grouped query returns no row at all for an empty table, which counts as 0;
            // otherwise column 1 holds the count as a 64-bit integer, which is why the cast is to
            // long.
            if (sqlParms.DS.Tables[0].Rows.Count == 0)
            {
                return 0;
            }
            return (long)sqlParms.DS.Tables[0].Rows[0][1];
        }
    }
}
