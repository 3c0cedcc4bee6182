/*
 * Gives the tests direct access to the site's PostgreSQL database, so they can seed rows and check
 * what the pages wrote. Each call opens its own Npgsql connection, runs one statement with
 * positional parameters and closes the connection, so no state carries over between calls.
 */
using System.Data;
using Npgsql;

namespace WebView.Tests
{
    /// <summary>The site's database, for asserting on rows.</summary>
    public static class Database
    {
        /// <summary>The checkout: two folders above the test assembly's folder.</summary>
        public static readonly string Root = System.IO.Path.GetFullPath(System.IO.Path.Combine(
            System.IO.Path.GetDirectoryName(new System.Uri(typeof(Database).Assembly.CodeBase).LocalPath), "..", ".."));

        public const string ConnectionString = "Host=127.0.0.1;Port=54329;Database=webview;Username=postgres";

        private static T Run<T>(string sql, object[] args, System.Func<NpgsqlCommand, T> run)
        {
            using (var connection = new NpgsqlConnection(ConnectionString))
            {
                connection.Open();
                using (var command = new NpgsqlCommand(sql, connection))
                {
                    for (int i = 0; i < args.Length; i++)
                        command.Parameters.AddWithValue("p" + i, args[i]);
                    return run(command);
                }
            }
        }

        /// <summary>
        /// Returns the first column of the first row. A PostgreSQL count(*) comes back as a long,
        /// which is why the tests compare counts with 0L and 1L.
        /// </summary>
        public static object Scalar(string sql, params object[] args)
        {
            return Run(sql, args, command => command.ExecuteScalar());
        }

        /// <summary>
        /// Returns the number of rows the statement affected.
        /// </summary>
        public static int Execute(string sql, params object[] args)
        {
            return Run(sql, args, command => command.ExecuteNonQuery());
        }
    }
}
