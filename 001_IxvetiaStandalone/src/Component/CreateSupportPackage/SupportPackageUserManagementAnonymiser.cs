/*
 * Strips personal data from a copy of a user-management SQLite database. Anonymise opens the file
 * and runs two edits inside one transaction, so either both are committed or neither is: first it
 * nulls the identifying user columns, then it swaps each data source password for the sanitizer's
 * replacement. Each step reports to the sanitizer under the entry name, using a table.column key,
 * before it changes any data. GetColumns reads the live schema, so only columns that exist are
 * touched and a missing table is skipped. A VACUUM after the commit rewrites the file.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using Ixvetia.Shared.Helper;
namespace Ixvetia.Standalone.Component.CreateSupportPackage
{
    public static class SupportPackageUserManagementAnonymiser
    {
        /// <summary>
        /// The SQL below also writes these table names as literals, so changing a constant alone
        /// only changes which table the schema lookup reads.
        /// </summary>
        private const string UserTable = "UM_IMS_USER";
        private const string DataSourceTable = "UM_DATASOURCE";

        // Columns that carry identifying information. Only the ones present in the
        // schema are cleared.
        private static readonly string[] UserColumnsToClear =
        {
            "PWD",
            "PWDSALT",
            "ASSOCIATED_PASSWORD",
            "USER_TOKEN",
            "FIRSTNAME",
            "LASTNAME",
            "PHONE",
            "FAX",
            "EMAIL",
            "MOBILEPHONE",
            "CUSTOM_FIELD1",
            "CUSTOM_FIELD2",
            "CUSTOM_FIELD3",
            "CUSTOM_FIELD4",
            "CUSTOM_FIELD5",
            "CUSTOM_FIELD6",
            "CUSTOM_FIELD7",
            "CUSTOM_FIELD8",
            "CUSTOM_FIELD9",
            "CUSTOM_FIELD10"
        };

        public static void Anonymise(string sqliteFile, SupportPackageSanitizer sanitizer, string entryName)
        {
            // Pooling=False keeps the connection out of a pool after disposal, so the database
            // file is released when this using block ends.
            using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + sqliteFile + ";Pooling=False;"))
            {
                connection.Open();
                using (SQLiteTransaction transaction = connection.BeginTransaction())
                {
                    // Both steps share the connection and the transaction, so neither sees
                    // half-applied changes from outside.
                    ClearUserColumns(connection, transaction, sanitizer, entryName);
                    LabelDataSourcePasswords(connection, transaction, sanitizer, entryName);
                    // If either step throws, Commit is never reached, and disposing the
                    // uncommitted transaction rolls both steps back.
                    transaction.Commit();
                }
                // Cleared values linger inside the SQLite file until a vacuum.
                using (SQLiteCommand command = new SQLiteCommand("VACUUM", connection))
                {
                    // SQLite cannot VACUUM inside an open transaction, so this runs only after the
                    // commit and after the transaction block has closed.
                    command.ExecuteNonQuery();
                }
            }
        }

        private static void ClearUserColumns(SQLiteConnection connection, SQLiteTransaction transaction, SupportPackageSanitizer sanitizer, string entryName)
        {
            HashSet<string> presentColumns = GetColumns(connection, transaction, UserTable);
            // The result keeps the order of UserColumnsToClear, not the schema order, and matching
            // is case-insensitive through GetColumns.
            List<string> columnsToClear = UserColumnsToClear.Where(presentColumns.Contains).ToList();
            if (columnsToClear.Count == 0)
            {
                // With no table, or none of the listed columns, there is nothing to report or
                // clear.
                return;
            }
            foreach (string column in columnsToClear)
            {
                // Counts are taken before the update, because afterwards every value is NULL;
                // empty strings are not counted but are still set to NULL.
                using (SQLiteCommand count = new SQLiteCommand($"SELECT COUNT(*) FROM UM_IMS_USER WHERE {column} IS NOT NULL AND {column} <> ''", connection, transaction))
                {
                    // For example, if 3 users have an email address and 1 has an empty one, the
                    // sanitizer gets 3 under the key UM_IMS_USER.EMAIL.
                    sanitizer.AddReplacements(entryName, "UM_IMS_USER." + column, Convert.ToInt32(count.ExecuteScalar()));
                }
            }
            // When the schema has only PWD and EMAIL, the statement is "UPDATE UM_IMS_USER SET PWD
            // = NULL, EMAIL = NULL", with no WHERE, so it covers every row.
            using (SQLiteCommand clear = new SQLiteCommand("UPDATE UM_IMS_USER SET " + string.Join(", ", columnsToClear.Select(c => c + " = NULL")), connection, transaction))
            {
                clear.ExecuteNonQuery();
            }
        }

        private static void LabelDataSourcePasswords(SQLiteConnection connection, SQLiteTransaction transaction, SupportPackageSanitizer sanitizer, string entryName)
        {
            HashSet<string> columns = GetColumns(connection, transaction, DataSourceTable);
            // A missing table also lands here, because its column set is empty.
            if (!columns.Contains("PWD"))
            {
                return;
            }
            // All rows are buffered and the reader is closed before any update runs on the same
            // connection.
            List<KeyValuePair<object, string>> rows = new List<KeyValuePair<object, string>>();
            using (SQLiteCommand select = new SQLiteCommand("SELECT ID, PWD FROM UM_DATASOURCE WHERE PWD IS NOT NULL AND PWD <> ''", connection, transaction))
            using (SQLiteDataReader reader = select.ExecuteReader())
            {
                while (reader.Read())
                {
                    // The ID is kept as an untyped object, so it goes back into the WHERE clause
                    // with its stored type.
                    rows.Add(new KeyValuePair<object, string>(reader.GetValue(0), Convert.ToString(reader.GetValue(1))));
                }
            }
            foreach (KeyValuePair<object, string> row in rows)
            {
                using (SQLiteCommand update = new SQLiteCommand("UPDATE UM_DATASOURCE SET PWD = @pwd WHERE ID = @id", connection, transaction))
                {
                    // The stored value is replaced with whatever ReplacePassword returns for that
                    // original, entry name and key. Rows with a null or empty PWD were never
                    // selected, so they stay untouched.
                    update.Parameters.AddWithValue("@pwd", sanitizer.ReplacePassword(row.Value, entryName, "UM_DATASOURCE.PWD"));
                    update.Parameters.AddWithValue("@id", row.Key);
                    update.ExecuteNonQuery();
                }
            }
        }

        private static HashSet<string> GetColumns(SQLiteConnection connection, SQLiteTransaction transaction, string table)
        {
            // Case-insensitive, so a column stored as "pwd" still matches the upper-case names
            // used here.
            HashSet<string> columns = new HashSet<string>(System.StringComparer.OrdinalIgnoreCase);
            using (SQLiteCommand command = new SQLiteCommand("PRAGMA table_info(" + table + ")", connection, transaction))
            using (SQLiteDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    columns.Add(Convert.ToString(reader["name"]));
                }
            }
            return columns;
        }
    }
}
