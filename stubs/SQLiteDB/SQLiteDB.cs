// Stand-in for the SQLiteDB Unity plug-in (outside code, not available here): only the members the game calls, handing on to Microsoft.Data.Sqlite and its raw SQLite API.
using System;
using Microsoft.Data.Sqlite;
using SQLitePCL;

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

/// <summary>
/// One prepared statement on the raw SQLite handle, as the plug-in does: Bind fills the ? marks in order.
/// </summary>
public class SQLiteQuery
{
    private sqlite3 handle;
    private sqlite3_stmt stmt;
    private int bound;

    public SQLiteQuery(SQLiteDB db, string query)
    {
        if (db.connection == null) throw new Exception("Database is not opened!");
        handle = db.connection.Handle;
        if (raw.sqlite3_prepare_v2(handle, query, out stmt) != raw.SQLITE_OK) throw new Exception(raw.sqlite3_errmsg(handle).utf8_to_string());
    }

    public void Bind(string value)
    {
        raw.sqlite3_bind_text(stmt, ++bound, value);
    }

    /// <summary>
    /// Moves to the next row; false when there is none.
    /// </summary>
    public bool Step()
    {
        int rc = raw.sqlite3_step(stmt);
        if (rc == raw.SQLITE_ROW) return true;
        if (rc == raw.SQLITE_DONE) return false;
        throw new Exception(raw.sqlite3_errmsg(handle).utf8_to_string());
    }

    public string GetString(string field)
    {
        int i = Column(field);
        return raw.sqlite3_column_type(stmt, i) == raw.SQLITE_NULL ? null : raw.sqlite3_column_text(stmt, i).utf8_to_string();
    }

    public int GetInteger(string field)
    {
        return raw.sqlite3_column_int(stmt, Column(field));
    }

    private int Column(string field)
    {
        for (int i = 0; i < raw.sqlite3_column_count(stmt); i++)
            if (raw.sqlite3_column_name(stmt, i).utf8_to_string() == field) return i;
        throw new Exception("No such field: " + field);
    }

    public void Release()
    {
        stmt.Dispose();
    }
}
