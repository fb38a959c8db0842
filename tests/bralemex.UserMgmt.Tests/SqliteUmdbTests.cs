using System.Data.SQLite;
using System.IO;
using System.Linq;
using bralemex.UserMgmt;
using NUnit.Framework;

namespace bralemex.UserMgmt.Tests
{
    [TestFixture]
    public class SqliteUmdbTests
    {
        [Test]
        public void UmdbFileFromTheShippedSqliteSchemaKeepsAUser()
        {
            string file = Path.Combine(Path.GetTempPath(), UmdbPostgres.Unique("umdb") + ".sqlite");
            try
            {
                using (var ddl = new StreamReader(typeof(GeoUserMgmt).Assembly.GetManifestResourceStream("bralemex.UserMgmt.Sql.umdb_sqlite.sql")))
                using (var connection = new SQLiteConnection("Data Source=" + file))
                {
                    connection.Open();
                    using (var command = new SQLiteCommand(ddl.ReadToEnd(), connection))
                        command.ExecuteNonQuery();
                }

                var umdb = new GeoUserMgmt(new GeoOLEDBSQLite(file));
                umdb.CreateUser("File User", "fileuser", "secret");
                umdb.Save();
                umdb.Dispose();

                umdb = new GeoUserMgmt(new GeoOLEDBSQLite(file));
                Assert.That(umdb.ValidateUser("fileuser", "secret").Name, Is.EqualTo("File User"));
                umdb.Dispose();
            }
            finally
            {
                SQLiteConnection.ClearAllPools();
                File.Delete(file);
            }
        }
    }
}
