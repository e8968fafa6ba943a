/*
 * Common contract for the backends: SetConnection creates the connection, each query method opens
 * and closes it per call, and CloseConnection disposes it.
 */
using System;
using System.Data;

namespace WPFContribDataAccess
{
    public interface ISimpleDataAccess
    {
        SQLParms SQLParms { get; set; }
        void SetConnection();
        void CloseConnection();
        void ExecuteQuery(String txtQuery);
        void LoadData(string tableName, string offset, string increment, Action<DataRow> loadFrameworkElement);
        void LoadSubsetOfNames(string columnName, string tableName, string commaDelimitedList, Action<DataRow> loadList);
        long Count(String tableName);
    }
}
