/*
 * Checks SQLiteDBAccessor against a real SQLite file in the temp folder, named with a new GUID so
 * runs share no database. Create makes the table and leaves the accessor open. ExecuteCommand and
 * ExecuteQuery then run commands built on a second connection to the same file, and Close leaves
 * the accessor closed.
 */
using System.Data.SQLite;
using System.IO;
using SQLiteDB;
using Xunit;

namespace Tests.Base
{
    public class SQLiteDBAccessorTests
    {
        [Fact]
        public void TableCreatedFilledAndQueried()
        {
            string file = Path.Combine(Path.GetTempPath(), "sqlitedb-" + System.Guid.NewGuid() + ".db");
            using (var db = new SQLiteDBAccessor { DBFile = file })
            {
                db.Create("CREATE TABLE pen (id INTEGER PRIMARY KEY, color TEXT)");
                Assert.True(db.IsOpened);
                using (var conn = new SQLiteConnection("Data Source = " + file))
                {
                    conn.Open();
                    var insert = new SQLiteCommand("INSERT INTO pen (color) VALUES (@c)", conn);
                    insert.Parameters.AddWithValue("@c", "red");
                    Assert.Equal(1, db.ExecuteCommand(insert));
                    var query = new SQLiteCommand("SELECT color FROM pen WHERE id = @id", conn);
                    // The first row of a new table with an INTEGER PRIMARY KEY gets id 1, so this
                    // finds the row inserted above.
                    query.Parameters.AddWithValue("@id", 1);
                    var table = db.ExecuteQuery(query);
                    Assert.Equal("red", table.Rows[0]["color"]);
                }
                db.Close();
                Assert.False(db.IsOpened);
            }
            File.Delete(file);
        }
    }
}
