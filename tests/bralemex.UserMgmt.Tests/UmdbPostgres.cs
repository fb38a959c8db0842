using System;
using bralemex.UserMgmt;
using NUnit.Framework;

namespace bralemex.UserMgmt.Tests
{
    /// <summary>
    /// The UMDB on PostgreSQL as .ci/postgres.sh creates it. Host, port, user, password and database come from
    /// UMDB_PG_HOST/PORT/USER/PASSWORD/DATABASE (defaults 127.0.0.1, 55432, umdb, umdb, umdb);
    /// UMDB_PG_DISABLED=1 says there is no database, and the tests are skipped.
    /// </summary>
    internal static class UmdbPostgres
    {
        private static string Setting(string name, string fallback)
        {
            string value = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(value) ? fallback : value;
        }

        internal static string User => Setting("UMDB_PG_USER", "umdb");
        internal static string Password => Setting("UMDB_PG_PASSWORD", "umdb");

        internal static GeoOLEDBPostgreSQL OleDb(string password = null)
        {
            if (Setting("UMDB_PG_DISABLED", "") == "1")
                Assert.Ignore("UMDB_PG_DISABLED=1: no PostgreSQL UMDB");
            return new GeoOLEDBPostgreSQL(Setting("UMDB_PG_HOST", "127.0.0.1"), int.Parse(Setting("UMDB_PG_PORT", "55432")),
                Setting("UMDB_PG_DATABASE", "umdb"), User, password ?? Password);
        }

        // opens the UMDB, runs the job and closes the connection again
        internal static void With(Action<GeoUserMgmt> job)
        {
            var umdb = new GeoUserMgmt(OleDb());
            try { job(umdb); }
            finally { umdb.Dispose(); }
        }

        // names of their own for every run, the database outlives the tests
        internal static string Unique(string prefix) => prefix + "_" + Guid.NewGuid().ToString("N").Substring(0, 12);
    }
}
