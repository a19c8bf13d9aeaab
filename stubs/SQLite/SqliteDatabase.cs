// Stand-in for the game's SQLite plugin (global namespace): opens a database file in
// StreamingAssets and returns each query's rows, handing the work to Mono.Data.Sqlite.
using System;
using System.Collections.Generic;
using System.IO;
using Mono.Data.Sqlite;
using UnityEngine;

public class DataRow
{
    readonly Dictionary<string, object> values = new Dictionary<string, object>();
    public object this[string column] { get { return values[column]; } set { values[column] = value; } }
}

public class DataTable
{
    public readonly List<DataRow> Rows = new List<DataRow>();
}

public class SqliteDatabase
{
    readonly string path;

    public SqliteDatabase(string dbName)
    {
        path = Path.Combine(Application.streamingAssetsPath, dbName);
        if (!File.Exists(path)) throw new SqliteException("database not found: " + path);
    }

    public DataTable ExecuteQuery(string query)
    {
        DataTable table = new DataTable();
        try
        {
            using (SqliteConnection connection = new SqliteConnection("Data Source=" + path + ";Read Only=True"))
            {
                connection.Open();
                using (SqliteCommand command = new SqliteCommand(query, connection))
                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        DataRow row = new DataRow();
                        for (int i = 0; i < reader.FieldCount; i++) row[reader.GetName(i)] = reader.GetValue(i);
                        table.Rows.Add(row);
                    }
                }
            }
        }
        catch (Mono.Data.Sqlite.SqliteException e)
        {
            throw new global::SqliteException(e.Message);
        }
        return table;
    }
}
