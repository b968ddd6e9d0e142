// Stand-in for the SQLiteDB Unity plug-in (outside code, not available here): only the members the game calls, handing on to Microsoft.Data.Sqlite.
using System;
using Microsoft.Data.Sqlite;

public class SQLiteDB
{
    internal SqliteConnection connection;

    public void Open(string filename)
    {
        if (connection != null) throw new Exception("Database already opened!");
        connection = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = filename }.ToString());
        connection.Open();
    }

    public void Close()
    {
        if (connection == null) return;
        connection.Dispose();
        connection = null;
    }
}

public class SQLiteQuery
{
    private SqliteCommand command;
    private SqliteDataReader reader;

    public SQLiteQuery(SQLiteDB db, string query)
    {
        if (db.connection == null) throw new Exception("Database is not opened!");
        command = db.connection.CreateCommand();
        command.CommandText = query;
    }

    /// <summary>
    /// Moves to the next row; false when there is none.
    /// </summary>
    public bool Step()
    {
        if (reader == null) reader = command.ExecuteReader();
        return reader.Read();
    }

    public string GetString(string field)
    {
        int i = reader.GetOrdinal(field);
        return reader.IsDBNull(i) ? null : reader.GetString(i);
    }

    public int GetInteger(string field)
    {
        int i = reader.GetOrdinal(field);
        return reader.IsDBNull(i) ? 0 : reader.GetInt32(i);
    }

    public void Release()
    {
        if (reader != null) reader.Dispose();
        command.Dispose();
        reader = null;
    }
}
