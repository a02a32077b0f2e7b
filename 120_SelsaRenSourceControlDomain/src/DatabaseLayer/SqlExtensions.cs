/*
 * Runs SQL text against an MsSQLConnectionInfo session. Scripts are split into batches on CRLF
 * followed by GO. Execute temporarily switches the session's DatabaseName and restores it in a
 * finally block, while ExecuteScalar and Query override Initial Catalog on a copy of the
 * connection string. SqlExceptions are logged (optionally for scalar and query) and rethrown.
 */
using SelsaRen.Common.MsSQL.Db;
using Dapper;
using Microsoft.Data.SqlClient;
using System.Collections.Generic;
using System.Transactions;

namespace SelsaRen.SourceControl.Domain.DatabaseLayer
{
    public static class SqlExtensions
    {

        public static void Execute(this string script, MsSQLConnectionInfo currentSession,
            string useDatabaseName = null, object parameters = null, bool additionalSplit = false)
        {
            // The session object itself is changed. Other code using the same session sees the
            // switched name until the finally block restores it, including when a batch fails.
            var originalDatabaseName = currentSession.DatabaseName;
            try
            {
                if (useDatabaseName != null)
                {
                    currentSession.DatabaseName = useDatabaseName;
                }

                // The connection string is read after the switch, so it reflects useDatabaseName
                // when one is given.
                using var conn = new SqlConnection(currentSession.ConnectionString);
                var batches = additionalSplit == false ? script.SplitToBatches() :  script.SplitToBatches().AdditionalSplitRemoval();
                foreach (var batch in batches)
                {
                    try
                    {
                        // The same parameters object is sent with every batch.
                        conn.Execute(batch, parameters);
                    }
                    catch (SqlException e)
                    {
                        AddinLogger.Instance.Error("Failed to execute on database '" + currentSession.DatabaseName +
                                                   "' with script: " + batch);
                        AddinLogger.Instance.Exception(e);
                        // The first failing batch stops the loop. Batches that already ran are not
                        // undone here.
                        throw;
                    }
                }
            }
            finally
            {
                currentSession.DatabaseName = originalDatabaseName;
            }
        }

        /// <summary>
        /// Drops the two leading characters (the length of CRLF) from any batch that starts with
        /// Environment.NewLine. The array is changed in place and returned. For example,
        /// "\r\nSELECT 1" becomes "SELECT 1".
        /// </summary>
        public static string[] AdditionalSplitRemoval(this string[] batches)
        {
            for (int i = 0; i < batches.Length; i++)
            {
                var sql = batches[i];

                if (sql.IndexOf(System.Environment.NewLine, System.StringComparison.Ordinal) == 0)
                {
                    batches[i] = sql.Substring(2);
                }
            }

            return batches;
        }

        public static void ExecuteTransaction(this string script, MsSQLConnectionInfo currentSession,
            string useDatabaseName = null, object parameters = null, bool additionalSplit = false)
        {
            // Suppress keeps the batches out of any ambient transaction. Each batch commits on its
            // own.
            using var ts = new TransactionScope(TransactionScopeOption.Suppress);
            script.Execute(currentSession,useDatabaseName,parameters,additionalSplit);
            ts.Complete();
        }

        public static object ExecuteScalar(this string script, MsSQLConnectionInfo currentSession,
            string useDatabaseName = null, object parameters = null, bool logException = true)
        {
            // The builder works on a copy, so the session's own database name is never changed.
            var builder = new SqlConnectionStringBuilder(currentSession.ConnectionString);
            if (!string.IsNullOrEmpty(useDatabaseName))
            {
                builder.InitialCatalog = useDatabaseName;
            }
            try
            {
                // The whole script is sent as one command, without splitting on GO.
                using (var conn = new SqlConnection(builder.ConnectionString))
                    return conn.ExecuteScalar(script, parameters);
            }
            catch (SqlException e)
            {
                if (logException)
                {
                    AddinLogger.Instance.Error("Failed to execute scalar on database '" + currentSession.DatabaseName +
                                               "' with script: " + script);
                    AddinLogger.Instance.Exception(e);
                }

                throw;
            }
        }

        public static IEnumerable<T> Query<T>(this string script, MsSQLConnectionInfo currentSession,
            string useDatabaseName = null, object parameters = null, bool logException = true)
        {
            var builder = new SqlConnectionStringBuilder(currentSession.ConnectionString);
            if (!string.IsNullOrEmpty(useDatabaseName))
            {
                builder.InitialCatalog = useDatabaseName;
            }
            using var conn = new SqlConnection(builder.ConnectionString);
            var batches = script.SplitToBatches();

            foreach (var batch in batches)
            {
                try
                {
                    // The return is inside the loop, so only the first batch is run and returned;
                    // later batches are ignored. For example, "A\r\nGO\r\nB" queries only A.
                    // Buffering materialises the rows before the connection is disposed.
                    return conn.Query<T>(batch, parameters, buffered: true);
                }
                catch (SqlException e)
                {
                    if (logException)
                    {
                        AddinLogger.Instance.Error("Failed to execute query on database '" + currentSession.DatabaseName +
                                                   "' with script: " + script);
                        AddinLogger.Instance.Exception(e);
                    }

                    throw;
                }
            }

            // Reached only when splitting leaves no batches, for example with an empty script.
            return null;
        }

        private static string[] SplitToBatches(this string script)
        {
            // Splits only on the exact, case-sensitive sequence CRLF followed by GO, and drops
            // empty pieces. The CRLF after GO stays at the start of the next piece: "A\r\nGO\r\nB"
            // gives "A" and "\r\nB", which is what AdditionalSplitRemoval trims.
            return script.Split(new[] { "\r\nGO" }, System.StringSplitOptions.RemoveEmptyEntries);
        }
    }
}
