using System.Data.Common;
using System.IO;
using Dapper;
using Microsoft.Data.Sqlite;

namespace Database
{
    /// <summary>
    /// Opens the way to the database: a SQLite file named by the connection string.
    /// </summary>
    public static class DalFactory
    {
        /// <summary>
        /// A new, unopened connection; the caller opens and disposes it.
        /// </summary>
        public static DbConnection GetDbConnection(string connectionString) => new SqliteConnection(connectionString);

        /// <summary>
        /// Creates the tables that are missing (Schema.sql); existing tables and rows stay.
        /// </summary>
        public static void ApplySchema(string connectionString)
        {
            using (var reader = new StreamReader(typeof(DalFactory).Assembly.GetManifestResourceStream("Database.Schema.sql")))
            using (DbConnection conn = GetDbConnection(connectionString))
            {
                conn.Open();
                conn.Execute(reader.ReadToEnd());
            }
        }
    }
}
