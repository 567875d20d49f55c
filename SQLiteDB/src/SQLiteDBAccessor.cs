/*
 * Holds one SQLite connection to the DBFile path, opened on demand and released by Close or
 * Dispose. Statements run as non-queries, while queries fill a new DataTable through an adapter.
 */
using System;
using System.Data;
using System.Data.SQLite;

namespace SQLiteDB
{
    public class SQLiteDBAccessor : IDisposable
    {
        protected SQLiteConnection conn;

        protected string dbFile;
        public string DBFile { get { return dbFile; } set { dbFile = value; } }

        /// <summary>
        /// The null check runs first, so a released accessor reports false instead of throwing.
        /// </summary>
        public bool IsOpened { get { return conn != null && conn.State == System.Data.ConnectionState.Open; } }

        public void Open()
        {
            // Returning early keeps the existing open connection rather than replacing it.
            if (IsOpened) return;
            conn = new SQLiteConnection("Data Source = " + dbFile);
            conn.Open();
        }

        public void Create(string creatingSQL)
        {
            if (!IsOpened) Open();

            using (SQLiteCommand cmd = conn.CreateCommand())
            {
                cmd.CommandText = creatingSQL;
                ExecuteCommand(cmd);
            }
        }

        public void Close()
        {
            if (conn == null) return;
            conn.Close();
            // Clearing the field makes IsOpened false, so a later Open builds a new connection.
            conn = null;
        }

        public Int32 ExecuteCommand(SQLiteCommand cmd)
        {
            return cmd.ExecuteNonQuery();
        }

        public DataTable ExecuteQuery(SQLiteCommand cmd)
        {
            DataTable ret = null;
            using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd))
            {
                ret = new DataTable();
                adapter.Fill(ret);
            }

            return ret;
        }


        public void Dispose()
        {
            Close();
        }
    }
}
