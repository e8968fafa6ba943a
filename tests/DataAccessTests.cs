/*
 * Tests ISimpleDataAccess as built by DataAccessFactory, once for each access type, against a temp
 * SQLite file. Each test calls Open first, which stores the access object in _data and fills
 * People with IDs 1 to 5; Dispose then closes that connection, clears the SQLite pools and deletes
 * the file. Names turns a loading call into the list of Name values its callback received, in
 * callback order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using WPFContribDataAccess;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The four jobs of WPFContribDataAccess through DataAccessFactory, as a caller uses it, for SQLite and for OleDB
    /// (on non-Windows systems OleDB runs on the stand-in in stubs/, which hands on to SQLite). Each
    /// test gets a fresh temp database file holding People(ID, Name) with IDs 1..5.
    /// </summary>
    public class DataAccessTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own empty file. SQLite
        /// opens a zero-byte file as a new, empty database.
        /// </summary>
        private string _file = Path.GetTempFileName();
        private ISimpleDataAccess _data;

        private ISimpleDataAccess Open(SQLParms.DataAccessType type)
        {
            // Both strings point at the same temp file; only the OleDB one carries a Provider
            // part.
            string connectionString = type == SQLParms.DataAccessType.OleDB
                ? "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + _file
                : "Data Source=" + _file + ";Version=3";
            _data = new DataAccessFactory(connectionString, type).DataAccess;
            // There is no IF NOT EXISTS here, so Open may run only once per instance: a second
            // call would throw because People already exists.
            _data.ExecuteQuery("CREATE TABLE People (ID INTEGER, Name TEXT)");
            _data.ExecuteQuery("INSERT INTO People (ID, Name) VALUES (1, 'Ada'), (2, 'Brian'), (3, 'Grace'), (4, 'Linus'), (5, 'Margaret')");
            return _data;
        }

        public void Dispose()
        {
            if (_data != null)
            {
                // _data is null only if the test never reached Open.
                _data.CloseConnection();
            }
            // Pooled SQLite connections can keep the file open; clearing them first lets the
            // delete go through.
            SQLiteConnection.ClearAllPools();
            File.Delete(_file);
        }

        /// <summary>
        /// The rows are collected only while load runs, so the list is complete once load returns.
        /// </summary>
        private static List<string> Names(Action<Action<DataRow>> load)
        {
            List<string> names = new List<string>();
            load(row => names.Add(row["Name"].ToString()));
            return names;
        }

        [Theory]
        [InlineData(SQLParms.DataAccessType.SQLite)]
        [InlineData(SQLParms.DataAccessType.OleDB)]
        public void ExecuteQuery_CreatesInsertsAndUpdates(SQLParms.DataAccessType type)
        {
            ISimpleDataAccess data = Open(type);
            data.ExecuteQuery("UPDATE People SET Name = 'Barbara' WHERE ID = 2");

            Assert.Equal(5, data.Count("People"));
            // Asking for ID 2 alone shows that the UPDATE reached the stored row.
            Assert.Equal(new[] { "Barbara" }, Names(add => data.LoadSubsetOfNames("Name", "People", "2", add)));
        }

        [Theory]
        [InlineData(SQLParms.DataAccessType.SQLite)]
        [InlineData(SQLParms.DataAccessType.OleDB)]
        public void Count_CountsRowsAndGivesZeroOnEmptyTable(SQLParms.DataAccessType type)
        {
            ISimpleDataAccess data = Open(type);
            data.ExecuteQuery("CREATE TABLE Empty (ID INTEGER)");

            Assert.Equal(5, data.Count("People"));
            Assert.Equal(0, data.Count("Empty"));
        }

        [Theory]
        [InlineData(SQLParms.DataAccessType.SQLite)]
        [InlineData(SQLParms.DataAccessType.OleDB)]
        public void LoadSubsetOfNames_PicksIdsFromNumberAndQuotedTextLists(SQLParms.DataAccessType type)
        {
            ISimpleDataAccess data = Open(type);
            data.ExecuteQuery("CREATE TABLE Codes (ID TEXT, Name TEXT)");
            data.ExecuteQuery("INSERT INTO Codes (ID, Name) VALUES ('a', 'Alpha'), ('O''Neil', 'Irish'), ('c', 'Gamma')");

            // The uneven spacing in "1, 3,5" still picks the rows with IDs 1, 3 and 5.
            Assert.Equal(new[] { "Ada", "Grace", "Margaret" }, Names(add => data.LoadSubsetOfNames("Name", "People", "1, 3,5", add)));
            Assert.Equal(new[] { "Irish", "Gamma" }, Names(add => data.LoadSubsetOfNames("Name", "Codes", "'O''Neil', 'c'", add)));
        }

        [Fact]
        public void SQLite_LoadData_HandsOnePageToCallback()
        {
            ISimpleDataAccess data = Open(SQLParms.DataAccessType.SQLite);

            // Offset "1" skips Ada and increment "2" takes the next two rows, Brian and Grace.
            Assert.Equal(new[] { "Brian", "Grace" }, Names(add => data.LoadData("People", "1", "2", add)));
            Assert.Equal(new[] { "ID", "Name" }, ColumnNamesOf(data.SQLParms.DT));
        }

        [Fact]
        public void OleDB_LoadData_HandsOnePageShapedByColumnNames()
        {
            ISimpleDataAccess data = Open(SQLParms.DataAccessType.OleDB);
            data.SQLParms.ColumnNames = new List<string> { "Name", "ID" };

            Assert.Equal(new[] { "Brian", "Grace" }, Names(add => data.LoadData("People", "1", "2", add)));
            Assert.Equal(new[] { "Name", "ID" }, ColumnNamesOf(data.SQLParms.DT));
        }

        [Fact]
        public void SQLite_LoadData_OffsetNotANumber_ThrowsAndClosesConnection()
        {
            ISimpleDataAccess data = Open(SQLParms.DataAccessType.SQLite);

            Assert.Throws<SQLiteException>(() => data.LoadData("People", "one", "2", row => { }));
            // Count still returns 5 after the failure, so the connection can be used again.
            Assert.Equal(5, data.Count("People"));
        }

        [Fact]
        public void OleDB_LoadData_OffsetNotANumber_ThrowsFormatExceptionAndClosesConnection()
        {
            ISimpleDataAccess data = Open(SQLParms.DataAccessType.OleDB);
            data.SQLParms.ColumnNames = new List<string> { "ID", "Name" };

            // On this path a non-numeric offset surfaces as FormatException, not as the
            // SQLiteException that the SQLite path gives.
            Assert.Throws<FormatException>(() => data.LoadData("People", "one", "2", row => { }));
            Assert.Equal(5, data.Count("People"));
        }

        private static List<string> ColumnNamesOf(DataTable table)
        {
            List<string> names = new List<string>();
            foreach (DataColumn column in table.Columns)
            {
                names.Add(column.ColumnName);
            }
            return names;
        }
    }
}
