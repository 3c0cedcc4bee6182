using System.Data;
using Npgsql;

namespace WebView.Tests
{
    /// <summary>The site's database, for asserting on rows.</summary>
    public static class Database
    {
        public const string ConnectionString = "Host=127.0.0.1;Port=54329;Database=webview;Username=postgres";

        public static object Scalar(string sql, params object[] args)
        {
            using (var connection = new NpgsqlConnection(ConnectionString))
            {
                connection.Open();
                using (var command = new NpgsqlCommand(sql, connection))
                {
                    for (int i = 0; i < args.Length; i++)
                        command.Parameters.AddWithValue("p" + i, args[i]);
                    return command.ExecuteScalar();
                }
            }
        }

        public static int Execute(string sql, params object[] args)
        {
            using (var connection = new NpgsqlConnection(ConnectionString))
            {
                connection.Open();
                using (var command = new NpgsqlCommand(sql, connection))
                {
                    for (int i = 0; i < args.Length; i++)
                        command.Parameters.AddWithValue("p" + i, args[i]);
                    return command.ExecuteNonQuery();
                }
            }
        }
    }
}
