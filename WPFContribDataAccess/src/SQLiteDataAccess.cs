/*
 * Runs SQLite queries through the shared SQLParms, storing a SQLiteConnection, command and adapter
 * in its object-typed slots. SetConnection must run first. Each query method opens the connection,
 * fills SQLParms.DS and closes the connection in finally before any row callback runs. Paging
 * values and the ID list are sent as parameters, and Count asks the database for the row count
 * instead of reading the whole table.
 */
using System;
using System.Data.SQLite;
using System.Globalization;


namespace WPFContribDataAccess
{
    public class SQLiteDataAccess : ISimpleDataAccess
    {
        public SQLParms SQLParms
        {
            get { return _sqlParms; }
            set { _sqlParms = value; }
        }

        private SQLParms _sqlParms = null;

        public SQLiteDataAccess(SQLParms sqlParms)
        {
            _sqlParms = sqlParms;
        }

        /// <summary>
        /// Creates the connection only when none exists and does not open it.
        /// </summary>
        public void SetConnection()
        {
            if (_sqlParms.SQLConn == null)
            {
                _sqlParms.SQLConn = new SQLiteConnection(_sqlParms.SQLConnectionString);
            }
        }

        /// <summary>
        /// Nulling the reference lets a later SetConnection create a new connection.
        /// </summary>
        public void CloseConnection()
        {
            if (_sqlParms.SQLConn != null)
            {
                (_sqlParms.SQLConn as SQLiteConnection).Close();
                (_sqlParms.SQLConn as SQLiteConnection).Dispose();
                _sqlParms.SQLConn = null;
            }
        }

        public void ExecuteQuery(string txtQuery)
        {
            // Each call opens the connection itself and closes it in finally, since opening an
            // already open connection throws.
            try
            {
                (_sqlParms.SQLConn as SQLiteConnection).Open();
                _sqlParms.SQLCmd = (_sqlParms.SQLConn as SQLiteConnection).CreateCommand();
                (_sqlParms.SQLCmd as SQLiteCommand).CommandText = txtQuery;
                (_sqlParms.SQLCmd as SQLiteCommand).ExecuteNonQuery();
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                (_sqlParms.SQLConn as SQLiteConnection).Close();
            }

        }
        public void LoadData(
            string tableName,
            string offset,
             string increment,
            Action<System.Data.DataRow> loadFrameworkElement)
        {
            try
            {
                // Must clear dataset
                _sqlParms.DS.Clear();
                (_sqlParms.SQLConn as SQLiteConnection).Open();
                _sqlParms.SQLCmd = (_sqlParms.SQLConn as SQLiteConnection).CreateCommand();
                // Paging happens in SQL, with offset and increment bound as the strings passed in.
                // Offset "20" with increment "10" returns the 21st to 30th rows in the order
                // SQLite yields them.
                string txtQuery = "SELECT * FROM " + tableName + " LIMIT @increment OFFSET @offset";
                (_sqlParms.SQLCmd as SQLiteCommand).CommandText = txtQuery;
                (_sqlParms.SQLCmd as SQLiteCommand).Parameters.AddWithValue("@increment", increment);
                (_sqlParms.SQLCmd as SQLiteCommand).Parameters.AddWithValue("@offset", offset);
                _sqlParms.DB = new SQLiteDataAdapter(_sqlParms.SQLCmd as SQLiteCommand);
                _sqlParms.DS.Reset();
                (_sqlParms.DB as SQLiteDataAdapter).Fill(_sqlParms.DS);
                // The result schema comes from the query itself; unlike the OLE DB version, this
                // method does not use ColumnNames.
                _sqlParms.DT = _sqlParms.DS.Tables[0];
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                (_sqlParms.SQLConn as SQLiteConnection).Close();
            }
            // Row callbacks run on the in-memory table after the connection has been closed.
            foreach (System.Data.DataRow dr in _sqlParms.DT.Rows)
            {
                loadFrameworkElement(dr);
            }
        }

        public void LoadSubsetOfNames(string columnName, string tableName, string commaDelimitedList, Action<System.Data.DataRow> loadList)
        {
            try
            {
                (_sqlParms.SQLConn as SQLiteConnection).Open();
                _sqlParms.SQLCmd = (_sqlParms.SQLConn as SQLiteConnection).CreateCommand();
                SQLiteCommand cmd = _sqlParms.SQLCmd as SQLiteCommand;
                // Each list item becomes a named parameter @id0, @id1 and so on, converted by
                // ParseId. For "1, 'O''Brien'" the query ends "IN ( @id0, @id1)" with the values 1
                // and O'Brien. An empty list still yields one parameter holding an empty string.
                string[] ids = commaDelimitedList.Split(',');
                string[] names = new string[ids.Length];
                for (int i = 0; i < ids.Length; i++)
                {
                    names[i] = "@id" + i.ToString(CultureInfo.InvariantCulture);
                    cmd.Parameters.AddWithValue(names[i], ParseId(ids[i]));
                }
                string txtQuery = "SELECT " + columnName + " from " + tableName + " WHERE ID IN ( " + string.Join(", ", names) + ")";
                cmd.CommandText = txtQuery;
                _sqlParms.DB = new SQLiteDataAdapter(cmd);
                _sqlParms.DS.Reset();
                (_sqlParms.DB as SQLiteDataAdapter).Fill(_sqlParms.DS);
                _sqlParms.DT = _sqlParms.DS.Tables[0];
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                (_sqlParms.SQLConn as SQLiteConnection).Close();
            }
            foreach (System.Data.DataRow dr in _sqlParms.DT.Rows)
            {
                loadList(dr);
            }
        }

        public long Count(String tableName)
        {
            try
            {
                (_sqlParms.SQLConn as SQLiteConnection).Open();
                _sqlParms.SQLCmd = (_sqlParms.SQLConn as SQLiteConnection).CreateCommand();
                // Grouping by the constant 1 yields one row holding the count, or no rows at all
                // for an empty table, which is why zero rows is mapped to 0 below.
                string txtQuery = "SELECT 1, COUNT(*) FROM " + tableName + " GROUP BY 1";
                _sqlParms.DB = new SQLiteDataAdapter(txtQuery, _sqlParms.SQLConn as SQLiteConnection);
                _sqlParms.DS.Reset();
                (_sqlParms.DB as SQLiteDataAdapter).Fill(_sqlParms.DS);
                _sqlParms.DT = _sqlParms.DS.Tables[0];
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                (_sqlParms.SQLConn as SQLiteConnection).Close();
            }
            if (_sqlParms.DS.Tables[0].Rows.Count == 0)
            {
                return 0;
            }
            // Column 1 is COUNT(*), which the SQLite provider returns as a 64-bit integer, so the
            // cast to long unboxes it directly.
            return (long)_sqlParms.DS.Tables[0].Rows[0][1];
        }

        /// <summary>
        /// Works the same way as the OLE DB version. An integer becomes a long, a single-quoted
        /// item loses its quotes with '' collapsed to ', and anything else stays as trimmed text.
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
