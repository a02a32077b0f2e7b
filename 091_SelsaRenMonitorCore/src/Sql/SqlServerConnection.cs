/*
 * Wraps one SQL Server connection opened in the constructor and runs Dapper-style queries,
 * statements and GO-separated scripts over it. For NtAuth parameters, InitializeImpersonation runs
 * before the connection opens, and Dispose closes the connection before disposing the base. The
 * single-argument constructor logs open failures and carries on, while the timeout constructor
 * disposes and rethrows. For that reason TestConnection checks the connection state, and
 * TestConnectionWithTimeout only checks that construction succeeded. Callers use using blocks so
 * Dispose runs after each use.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using SelsaRen.Monitoring.Dapper;
using SelsaRen.Common.Logging;

namespace SelsaRen.Monitor.Core.Sql
{
    public class SqlServerConnection : Impersonator
    {
        /// <summary>
        /// Command timeouts in seconds; ExecuteScript uses the long one only for upgrades, and the
        /// other methods leave the timeout to the library.
        /// </summary>
        private const int DEFAULT_SQL_SERVER_COMMAND_TIMEOUT = 100;
        private const int LONG_SQL_SERVER_COMMAND_TIMEOUT = 7200;

        private IDbConnection m_conn;

        /// <summary>
        /// Open failures are only logged, so afterwards m_conn may be null or closed, and later
        /// calls fail where they use it.
        /// </summary>
        public SqlServerConnection(SqlConnectionParams sqlParams)
        {
            if (sqlParams.AuthenticationType == SelsaRen.Monitor.Shared.CRD.Types.ServerAuthenticationType.NtAuth)
            {
                InitializeImpersonation(sqlParams);
            }
            try
            {
                m_conn = new SqlConnection(sqlParams.ConnectionString);
                m_conn.Open();
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }
        /// <summary>
        /// Uses the caller's connection timeout; on failure Dispose runs before the exception is
        /// rethrown, closing any connection and disposing the base.
        /// </summary>
        public SqlServerConnection(SqlConnectionParams sqlParams, int timeout)
        {
            if (sqlParams.AuthenticationType == SelsaRen.Monitor.Shared.CRD.Types.ServerAuthenticationType.NtAuth)
            {
                InitializeImpersonation(sqlParams);
            }
            try
            {
                m_conn = new SqlConnection(sqlParams.GetConnectionStringWithTimeout(timeout));
                m_conn.Open();
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        /// <summary>
        /// Returns false on any exception, including when m_conn is null because the connection
        /// object could not be created.
        /// </summary>
        public static bool TestConnection(SqlConnectionParams sqlParams)
        {
            try
            {
                using (SqlServerConnection conn = new SqlServerConnection(sqlParams))
                    return conn.m_conn.State == ConnectionState.Open;
            }
            catch(Exception)
            {
                return false;
            }
        }

        public static bool TestConnectionWithTimeout(SqlConnectionParams sqlParams, int timeout)
        {
            try
            {
                using (new SqlServerConnection(sqlParams, timeout))
                    return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public override void Dispose()
        {
            if (m_conn != null)
            {
                m_conn.Close();
                m_conn.Dispose();
            }
            m_conn = null;
            base.Dispose();
        }

        /// <summary>
        /// Splits the script into batches and runs them in order on this connection, each with the
        /// same parameters. Returns 0 when every batch succeeds and -1 at the first failure, after
        /// logging the failing batch; batches that ran before it are not undone here.
        /// </summary>
        public virtual int ExecuteScript(string sqlScript, object param = null, bool isUpgrade = false)
        {
            string lastExecutedLine = null;
            try
            {
                int commandTimeout = isUpgrade ? LONG_SQL_SERVER_COMMAND_TIMEOUT : DEFAULT_SQL_SERVER_COMMAND_TIMEOUT;
                // Only Environment.NewLine separates lines, so GO is recognised only at those line
                // breaks.
                var lines = sqlScript.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
                var sb = new StringBuilder();
                foreach (var line in lines)
                {
                    // A line holding only GO, in any case, ends a batch. Text after the last GO
                    // runs as a final batch.
                    if (line.Trim().ToUpper() == "GO")
                    {
                        lastExecutedLine = sb.ToString();
                        SqlMapper.Execute(m_conn, sb.ToString(), param, commandTimeout: commandTimeout);
                        sb.Clear();
                    }
                    else
                    {
                        sb.AppendLine(line);
                    }
                }
                // A remainder that is only whitespace is not sent.
                if (sb.ToString().Trim().Length > 0)
                {
                    lastExecutedLine = sb.ToString();
                    SqlMapper.Execute(m_conn, sb.ToString(), param, commandTimeout: commandTimeout);
                }
                return 0;
            }
            catch (Exception ex)
            {
                Logger.Error("Error appeared while executing query during SelsaRenMonitor database creation or during upgrade: {0}", lastExecutedLine);
                Logger.Exception(ex);
                return -1;
            }
        }

        public virtual int Execute(string sql, object param = null)
        {
            return SqlMapper.Execute(m_conn, sql, param);
        }

        public virtual IEnumerable<T> Query<T>(string sql, object param = null)
        {
            return SqlMapper.Query<T>(m_conn, sql, param);
        }

        /// <summary>
        /// Buffered query with no transaction and the given command timeout in seconds.
        /// </summary>
        public virtual IEnumerable<T> QueryWithExecTimeout<T>(string sql, object param, int execTimeout)
        {
            return SqlMapper.Query<T>(m_conn, sql, param, null, true, execTimeout);
        }

        /// <summary>
        /// Runs the statement inside a transaction and rolls it back, so success shows that it can
        /// run without keeping its changes. On an exception the error is logged and false is
        /// returned, and disposing the uncommitted transaction rolls it back.
        /// </summary>
        public bool TestExecute(string sql, object param = null)
        {
            using(var tran = m_conn.BeginTransaction())
            {
                try
                {
                    SqlMapper.Execute(m_conn, sql, param, tran);
                    tran.Rollback();
                    return true;
                }
                catch(Exception ex)
                {
                    Logger.Exception(ex);
                    return false;
                }
            }
        }

        /// <summary>
        /// Enables connection statistics, resets them, runs the query and returns the ExecutionTime
        /// counter gathered since the reset, so only this query is measured. Requires m_conn to be
        /// a SqlConnection.
        /// </summary>
        public virtual double GetQueryExecutionTime(string sql, object param = null)
        {
            SqlConnection cnn = m_conn as SqlConnection;
            cnn.StatisticsEnabled = true;
            cnn.ResetStatistics();
            SqlMapper.Query<object>(m_conn, sql, param);
            var summary = Convert.ToDouble(cnn.RetrieveStatistics()["ExecutionTime"]);

            return summary;
        }
    }
}
