/*
 * Runs OLE DB queries against the connection, command, adapter and DataSet kept in a shared
 * SQLParms object, casting each stored object back to its OLE DB type. SetConnection must run
 * first. Every query method then opens the connection, runs its query and closes the connection in
 * a finally block, so the connection stays closed between calls. Result rows land in SQLParms.DS
 * and DT, replacing the previous call's results, and row callbacks run only after the connection
 * is closed.
 */
using System;
using System.Data.OleDb;
using System.Data.SQLite;
using System.Globalization;


namespace WPFContribDataAccess
{
    public class OleDBDataAccess : ISimpleDataAccess
    {
        public SQLParms SQLParms
        {
            get { return _sqlParms; }
            set { _sqlParms = value; }
        }

        private SQLParms _sqlParms = null;

        public OleDBDataAccess(SQLParms sqlParms)
        {
            _sqlParms = sqlParms;
        }

        /// <summary>
        /// An existing connection is left in place, so repeated calls create only one; the
        /// connection is not opened here.
        /// </summary>
        public void SetConnection()
        {
            if (_sqlParms.SQLConn == null)
            {
                _sqlParms.SQLConn = new OleDbConnection(_sqlParms.SQLConnectionString);
            }
        }

        /// <summary>
        /// Nulling the reference lets a later SetConnection build a fresh connection.
        /// </summary>
        public void CloseConnection()
        {
            if (_sqlParms.SQLConn != null)
            {
                (_sqlParms.SQLConn as OleDbConnection).Close();
                (_sqlParms.SQLConn as OleDbConnection).Dispose();
                _sqlParms.SQLConn = null;
            }
        }

        public void ExecuteQuery(string txtQuery)
        {
            // Open throws if the connection is already open, which is why each method closes it in
            // finally.
            try
            {
                (_sqlParms.SQLConn as OleDbConnection).Open();
                _sqlParms.SQLCmd = (_sqlParms.SQLConn as OleDbConnection).CreateCommand();
                (_sqlParms.SQLCmd as OleDbCommand).CommandText = txtQuery;
                (_sqlParms.SQLCmd as OleDbCommand).ExecuteNonQuery();
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                (_sqlParms.SQLConn as OleDbConnection).Close();
            }

        }
        /// <summary>
        /// offset and increment are parsed with Int32.Parse, so non-numeric text throws
        /// FormatException. The adapter reads the whole table and keeps increment rows after
        /// skipping offset rows; with offset "20" and increment "10", rows 21 to 30 are kept.
        /// </summary>
        public void LoadData(
            string tableName,
            string offset,
             string increment,
            Action<System.Data.DataRow> loadFrameworkElement)
        {
            try
            {
                _sqlParms.DS.Clear();
                (_sqlParms.SQLConn as OleDbConnection).Open();
                _sqlParms.SQLCmd = (_sqlParms.SQLConn as OleDbConnection).CreateCommand();
                string txtQuery = "SELECT * FROM " + tableName;
                _sqlParms.DB = new OleDbDataAdapter(txtQuery, _sqlParms.SQLConn as OleDbConnection);
                _sqlParms.DS.Reset();
                System.Data.DataTable dt = new System.Data.DataTable();
                // The target table is built in advance from ColumnNames, and the adapter fills its
                // columns by matching names.
                foreach (string name in _sqlParms.ColumnNames)
                {
                    dt.Columns.Add(new System.Data.DataColumn(name));
                }
                _sqlParms.DS.Tables.Add(dt);
                (_sqlParms.DB as OleDbDataAdapter).Fill(Int32.Parse(offset), Int32.Parse(increment), _sqlParms.DS.Tables[0]);
                _sqlParms.DT = _sqlParms.DS.Tables[0];
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                (_sqlParms.SQLConn as OleDbConnection).Close();
            }
            // Callbacks run on the in-memory rows after the connection is closed.
            foreach (System.Data.DataRow dr in _sqlParms.DT.Rows)
            {
                loadFrameworkElement(dr);
            }
        }

        public void LoadSubsetOfNames(string columnName, string tableName, string commaDelimitedList, Action<System.Data.DataRow> loadList)
        {
            try
            {
                (_sqlParms.SQLConn as OleDbConnection).Open();
                _sqlParms.SQLCmd = (_sqlParms.SQLConn as OleDbConnection).CreateCommand();
                OleDbCommand cmd = _sqlParms.SQLCmd as OleDbCommand;
                // OLE DB binds ? placeholders by position, so the @id names play no part in
                // binding and parameters must be added in the same order as the marks. For "1,
                // 'O''Brien', x" the query ends "IN ( ?, ?, ?)" with the values 1, O'Brien and x.
                string[] ids = commaDelimitedList.Split(',');
                string[] marks = new string[ids.Length];
                for (int i = 0; i < ids.Length; i++)
                {
                    marks[i] = "?";
                    cmd.Parameters.AddWithValue("@id" + i.ToString(CultureInfo.InvariantCulture), ParseId(ids[i]));
                }
                string txtQuery = "SELECT " + columnName + " from " + tableName + " WHERE ID IN ( " + string.Join(", ", marks) + ")";
                cmd.CommandText = txtQuery;
                _sqlParms.DB = new OleDbDataAdapter(cmd);
                _sqlParms.DS.Reset();
                (_sqlParms.DB as OleDbDataAdapter).Fill(_sqlParms.DS);
                _sqlParms.DT = _sqlParms.DS.Tables[0];
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                (_sqlParms.SQLConn as OleDbConnection).Close();
            }
            foreach (System.Data.DataRow dr in _sqlParms.DT.Rows)
            {
                loadList(dr);
            }
        }

        /// <summary>
        /// Loads every row of the table and returns how many were read, rather than asking the
        /// database to count.
        /// </summary>
        public long Count(String tableName)
        {
            try
            {
                (_sqlParms.SQLConn as OleDbConnection).Open();
                _sqlParms.SQLCmd = (_sqlParms.SQLConn as OleDbConnection).CreateCommand();
                string txtQuery = "SELECT * FROM " + tableName;
                _sqlParms.DB = new OleDbDataAdapter(txtQuery, _sqlParms.SQLConn as OleDbConnection);
                _sqlParms.DS.Reset();
                (_sqlParms.DB as OleDbDataAdapter).Fill(_sqlParms.DS);
                _sqlParms.DT = _sqlParms.DS.Tables[0];
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                (_sqlParms.SQLConn as OleDbConnection).Close();
            }
            return _sqlParms.DS.Tables[0].Rows.Count;
        }

        /// <summary>
        /// Trims the item, then returns a long if it parses as an integer. A single-quoted item is
        /// returned without its quotes and with doubled quotes collapsed ('It''s' gives It's).
        /// Anything else is returned as the trimmed text.
        /// </summary>
        private static object ParseId(string item)
        {
            string value = item.Trim();
            long number;
            if (long.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
            {
                return number;
            }
            if (value.Length >= 2 && value[0] == '\'' && value[value.Length - 1] == '\'')
            {
                return value.Substring(1, value.Length - 2).Replace("''", "'");
            }
            return value;
        }
    }

}
