/*
 * Holds the state shared by a factory and its backend: the backend type, the connection string,
 * the current connection, command and adapter, and the DataSet, table and column names used for
 * results. Connection, command and adapter are typed as object so either backend can store its own
 * provider types, and each backend casts them back.
 */
using System.Collections.Generic;

namespace WPFContribDataAccess
{
    public class SQLParms
    {
        public enum DataAccessType { OleDB, SQLite, SQLServer, Oracle, mySQL, postgreSQL, mongoDB, ravenDB };

        private DataAccessType _data_access_type;
        public DataAccessType SQLDataAccessType
        {
            get { return _data_access_type; }
            set { _data_access_type = value; }
        }

        private string _sql_con_str;
        public string SQLConnectionString
        {
            get { return _sql_con_str; }
            set { _sql_con_str = value; }
        }

        /// <summary>
        /// Each query replaces the contents of DS and points DT at DS.Tables[0]. ColumnNames is
        /// read only by the OLE DB LoadData.
        /// </summary>
        private System.Data.DataSet _DS = new System.Data.DataSet();
        private System.Data.DataTable _DT = new System.Data.DataTable();
        private List<string> _columnNames = new List<string>();
        private object _sql_con;
        public object SQLConn
        {
            get { return _sql_con; }
            set { _sql_con = value; }
        }

        private object sql_cmd;
        public object SQLCmd
        {
            get { return sql_cmd; }
            set { sql_cmd = value; }
        }

        private object _DB;
        public object DB
        {
            get { return _DB; }
            set { _DB = value; }
        }

        public System.Data.DataSet DS
        {
            get { return _DS; }
            set { _DS = value; }
        }

        public System.Data.DataTable DT
        {
            get { return _DT; }
            set { _DT = value; }
        }

        public List<string> ColumnNames
        {
            get { return _columnNames; }
            set { _columnNames = value; }
        }




    }

}
