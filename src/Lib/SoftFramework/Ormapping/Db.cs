/*
 * Runs parameterized SQL against PostgreSQL through Npgsql and returns rows, affected counts,
 * single values or new ids. Query, Execute and Scalar all go through Run, which wraps each command
 * in InTransaction. The per-thread connection and transaction fields let nested calls join an
 * outer InTransaction so that they commit or roll back together.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using Npgsql;

namespace Prisavia.Ormapping
{
    /// <summary>
    /// The database: PostgreSQL through Npgsql, connection string "WebView" of the config file.
    /// Work started by <see cref="InTransaction"/> shares one connection and transaction; other calls open their own.
    /// </summary>
    public static class Db
    {
        /// <summary>
        /// Each thread keeps its own copy, so concurrent requests never share a connection; a
        /// non-null value means an InTransaction is open on this thread.
        /// </summary>
        [ThreadStatic] private static NpgsqlConnection _connection;
        [ThreadStatic] private static NpgsqlTransaction _transaction;

        public static string ConnectionString
        {
            get { return ConfigurationManager.ConnectionStrings["WebView"].ConnectionString; }
        }

        public static T InTransaction<T>(Func<T> work)
        {
            // Nested work joins the outer transaction. Only the outermost call commits, and an
            // exception thrown inside rolls back the whole outer work.
            if (_connection != null)
                return work();
            using (var connection = new NpgsqlConnection(ConnectionString))
            {
                connection.Open();
                _connection = connection;
                _transaction = connection.BeginTransaction();
                try
                {
                    T result = work();
                    _transaction.Commit();
                    return result;
                }
                catch
                {
                    // Rolls back only if the connection is still open and the transaction has not
                    // already been finished.
                    if (connection.State == ConnectionState.Open && _transaction.Connection != null)
                        _transaction.Rollback();
                    throw;
                }
                finally
                {
                    // Both fields are cleared in every case, so the next call on this thread opens
                    // a fresh connection.
                    _connection = null;
                    _transaction = null;
                }
            }
        }

        public static void InTransaction(Action work)
        {
            InTransaction<object>(() => { work(); return null; });
        }

        private static T Run<T>(string sql, object[] args, Func<NpgsqlCommand, T> run)
        {
            return InTransaction(() =>
            {
                using (var command = new NpgsqlCommand(sql, _connection, _transaction))
                {
                    // DateTime.MinValue is the pages' "no date": stored as null
                    for (int i = 0; i < args.Length; i++)
                        command.Parameters.AddWithValue("p" + i, args[i] == null || DateTime.MinValue.Equals(args[i]) ? DBNull.Value : args[i]);
                    return run(command);
                }
            });
        }

        /// <summary>Runs a query whose arguments are written @p0, @p1, … and returns its rows.</summary>
        public static DataTable Query(string sql, params object[] args)
        {
            return Run(sql, args, command =>
            {
                var table = new DataTable();
                // All rows are loaded before the connection is disposed, so the table stays usable
                // afterwards.
                using (var reader = command.ExecuteReader())
                    table.Load(reader);
                return table;
            });
        }

        public static int Execute(string sql, params object[] args)
        {
            return Run(sql, args, command => command.ExecuteNonQuery());
        }

        public static object Scalar(string sql, params object[] args)
        {
            return Run(sql, args, command => command.ExecuteScalar());
        }

        /// <summary>A new entity Id.</summary>
        public static string NewId()
        {
            // Each call advances the entity_id sequence, even when an outer transaction later
            // rolls back.
            return Convert.ToString(Scalar("select nextval('entity_id')"));
        }
    }
}
