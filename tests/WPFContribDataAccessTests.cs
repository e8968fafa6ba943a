using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using WPFContrib;
using Xunit;

namespace Tests
{
    /// <summary>
    /// WPFContrib's DataAccess as MainWindow and SquaresNavigator call it, on the shipped SECDATA database
    /// (1234 rows, IDs 1..1234), which the build copies beside the test assembly. DataAccess opens
    /// "test" in the working directory, so each test sets the connection to the file's full path.
    /// </summary>
    public class WPFContribDataAccessTests : IDisposable
    {
        private SQLParms _parms = new SQLParms();
        private string _emptyFile;

        private SQLParms Open(string file)
        {
            _parms.SQLConn = new SQLiteConnection("Data Source=" + file + ";Version=3");
            return _parms;
        }

        private SQLParms OpenShipped()
        {
            return Open(Path.Combine(AppContext.BaseDirectory, "test"));
        }

        public void Dispose()
        {
            DataAccess.CloseConnection(_parms);
            SQLiteConnection.ClearAllPools();
            if (_emptyFile != null)
            {
                File.Delete(_emptyFile);
            }
        }

        [Fact]
        public void Count_CountsSecdata()
        {
            Assert.Equal(1234, DataAccess.Count(OpenShipped()));
        }

        [Fact]
        public void Count_IsZeroOnAnEmptyTable()
        {
            _emptyFile = Path.GetTempFileName();
            SQLParms parms = Open(_emptyFile);
            DataAccess.ExecuteQuery(parms, "CREATE TABLE SECDATA (ID INTEGER PRIMARY KEY, Series_Name TEXT)");

            Assert.Equal(0, DataAccess.Count(parms));
        }

        [Fact]
        public void LoadData_LoadsTheLastPageAsThePagingHandlersAskForIt()
        {
            // Page 5: fromNum 1000, toNum 1250, passed as offset "1000" and increment "250"; only
            // 234 records are left.
            int fromNum = 1000;
            int toNum = 1250;
            List<long> ids = new List<long>();
            DataAccess.LoadData(OpenShipped(), fromNum.ToString(), (toNum - fromNum).ToString(), dr => ids.Add((long)dr[0]));

            Assert.Equal(234, ids.Count);
            Assert.Equal(1001, ids[0]);
            Assert.Equal(1234, ids[233]);
        }

        [Fact]
        public void LoadSubsetOfNames_ReadsTheSeriesNamesOfTheListedIds()
        {
            // The first IDs of the navigator's first three tiles, against column 4 of those rows.
            SQLParms parms = OpenShipped();
            List<string> expected = new List<string>();
            foreach (string offset in new[] { "0", "198", "396" })
            {
                DataAccess.LoadData(parms, offset, "1", dr => expected.Add(dr[4].ToString()));
            }
            List<string> names = new List<string>();
            DataAccess.LoadSubsetOfNames(parms, "1,199,397", dr => names.Add(dr[0].ToString()));

            Assert.Equal(expected, names);
            Assert.All(names, name => Assert.EndsWith(" Fund", name));
        }
    }
}
