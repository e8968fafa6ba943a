/*
 * Builds the shared SQLParms from a connection string and backend type, chooses the
 * ISimpleDataAccess implementation for that type and has it create its connection object. The
 * factory and the implementation it returns hold the same SQLParms instance, so settings changed
 * through either are seen by both.
 */
using System;

namespace WPFContribDataAccess
{
    public class DataAccessFactory
    {
        public ISimpleDataAccess DataAccess
        {
            get { return _dataAccess; }
            set { _dataAccess = value; }
        }

        public SQLParms SQLParms
        {
            get { return _sqlParms; }
            set { _sqlParms = value; }
        }

        private ISimpleDataAccess _dataAccess = null;
        private SQLParms _sqlParms = null;

        /// <summary>
        /// The SQLParms fields must be set before GetDataAccess runs, because the implementation is
        /// handed this same instance. SetConnection only creates the connection; opening happens
        /// inside each query call.
        /// </summary>
        public DataAccessFactory(String connectionString, SQLParms.DataAccessType dataAccessType)
        {
            _sqlParms = new SQLParms();
            _sqlParms.SQLConnectionString = connectionString;
            _sqlParms.SQLDataAccessType = dataAccessType;
            _dataAccess = GetDataAccess(dataAccessType);
            _dataAccess.SetConnection();
        }

        /// <summary>
        /// Only OleDB and SQLite produce an object; every other type returns null.
        /// </summary>
        public ISimpleDataAccess GetDataAccess(SQLParms.DataAccessType dataAccessType)
        {
            ISimpleDataAccess dataAccess = null;
            switch (dataAccessType)
            {
                case SQLParms.DataAccessType.OleDB:
                    dataAccess = new OleDBDataAccess(_sqlParms);
                    break;
                case SQLParms.DataAccessType.SQLite:
                    dataAccess = new SQLiteDataAccess(_sqlParms);
                    break;
                case SQLParms.DataAccessType.SQLServer:
                    break;
                case SQLParms.DataAccessType.Oracle:
                    break;
                case SQLParms.DataAccessType.mySQL:
                    break;
                case SQLParms.DataAccessType.postgreSQL:
                    break;
                case SQLParms.DataAccessType.mongoDB:
                    break;
                case SQLParms.DataAccessType.ravenDB:
                    break;
            }
            return dataAccess;
        }
    }

}
