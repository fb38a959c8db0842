/*
 * Tests the user-management database on SQLite files built from the schema script embedded in the
 * GeoUserMgmt assembly. WithSqliteUmdb creates the file, runs the job and deletes the file in
 * finally, even when the job fails. One test saves a user and reads it back through a new
 * instance. The other fills a Postgres database through UmdbPostgres and exports it into the file.
 */
using System;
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
        // a new UMDB file made from the shipped SQLite schema, deleted after the job
        private static void WithSqliteUmdb(Action<string> job)
        {
            string file = Path.Combine(Path.GetTempPath(), UmdbPostgres.Unique("umdb") + ".sqlite");
            try
            {
                // GetManifestResourceStream returns null for an unknown resource name, and the
                // StreamReader constructor then throws.
                using (var ddl = new StreamReader(typeof(GeoUserMgmt).Assembly.GetManifestResourceStream("bralemex.UserMgmt.Sql.umdb_sqlite.sql")))
                using (var connection = new SQLiteConnection("Data Source=" + file))
                {
                    connection.Open();
                    // The whole schema script runs as a single command.
                    using (var command = new SQLiteCommand(ddl.ReadToEnd(), connection))
                        command.ExecuteNonQuery();
                }
                job(file);
            }
            finally
            {
                // Pooled connections can keep the file open. Clearing the pools first lets
                // File.Delete remove it.
                SQLiteConnection.ClearAllPools();
                File.Delete(file);
            }
        }

        [Test]
        public void UmdbFileFromTheShippedSqliteSchemaKeepsAUser()
        {
            WithSqliteUmdb(file =>
            {
                var umdb = new GeoUserMgmt(new GeoOLEDBSQLite(file));
                umdb.CreateUser("File User", "fileuser", "secret");
                umdb.Save();
                // The first instance is disposed before the second opens the same file, so the
                // second reads only what was saved.
                umdb.Dispose();

                umdb = new GeoUserMgmt(new GeoOLEDBSQLite(file));
                Assert.That(umdb.ValidateUser("fileuser", "secret").Name, Is.EqualTo("File User"));
                umdb.Dispose();
            });
        }

        [Test]
        public void ExportCopiesThePostgresUmdbIntoAFile()
        {
            string login = UmdbPostgres.Unique("user"), groupName = UmdbPostgres.Unique("group");
            UmdbPostgres.With(umdb =>
            {
                GeoGroup group = umdb.CreateGroup(groupName, "");
                group.AppendUser(umdb.CreateUser("Exported User", login, "secret"));
                umdb.Save();
            });

            WithSqliteUmdb(file =>
            {
                // Casting null picks the Export overload that takes GeoExportReplacements.
                UmdbPostgres.With(umdb => umdb.Export(new GeoOLEDBSQLite(file), (GeoExportReplacements)null));

                var copy = new GeoUserMgmt(new GeoOLEDBSQLite(file));
                GeoUser user = copy.ValidateUser(login, "secret");
                // The group membership is exported along with the user.
                Assert.That(user.Groups.Select(g => g.Name), Is.EqualTo(new[] { groupName }));
                copy.Dispose();
            });
        }
    }
}
