using System;
using System.Data;
using WPFContribDataAccess;

namespace WPFContribDataAccess.Example
{
    /// <summary>
    /// Usage: dotnet run --project WPFContribDataAccess/example -- &lt;database file&gt;
    /// Creates a People table in the given SQLite file, adds a few rows, then prints Count, one
    /// page via LoadData and a subset via LoadSubsetOfNames.
    /// </summary>
    class Program
    {
        static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.WriteLine("Usage: dotnet run --project WPFContribDataAccess/example -- <database file>");
                return 1;
            }
            ISimpleDataAccess data = new DataAccessFactory("Data Source=" + args[0] + ";Version=3", SQLParms.DataAccessType.SQLite).DataAccess;
            data.ExecuteQuery("CREATE TABLE IF NOT EXISTS People (ID INTEGER PRIMARY KEY, Name TEXT)");
            data.ExecuteQuery("INSERT OR REPLACE INTO People (ID, Name) VALUES (1, 'Ada'), (2, 'Brian'), (3, 'Grace'), (4, 'Linus'), (5, 'Margaret')");

            Console.WriteLine("Count: " + data.Count("People"));
            Console.WriteLine("Page (offset 1, 2 rows):");
            data.LoadData("People", "1", "2", (DataRow row) => Console.WriteLine("  " + row["ID"] + " " + row["Name"]));
            Console.WriteLine("Names of IDs 1, 4, 5:");
            data.LoadSubsetOfNames("Name", "People", "1, 4, 5", (DataRow row) => Console.WriteLine("  " + row["Name"]));
            data.CloseConnection();
            return 0;
        }
    }
}
