using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace SelsaRen.Monitor.Crd.Api
{
    public class ServerConnection : IDbConnection
    {
        private readonly SqlConnection m_conn;

        public ServerConnection(string connectionString)
        {
            m_conn = new SqlConnection(connectionString);
        }

        public IDbConnection Conn => m_conn;

        public string ConnectionString { get => m_conn.ConnectionString; set => m_conn.ConnectionString = value; }
        public int ConnectionTimeout => m_conn.ConnectionTimeout;
        public string Database => m_conn.Database;
        public ConnectionState State => m_conn.State;

        public IDbTransaction BeginTransaction() => m_conn.BeginTransaction();
        public IDbTransaction BeginTransaction(IsolationLevel il) => m_conn.BeginTransaction(il);
        public void ChangeDatabase(string databaseName) => m_conn.ChangeDatabase(databaseName);
        public void Close() => m_conn.Close();
        public IDbCommand CreateCommand() => m_conn.CreateCommand();
        public void Open() => m_conn.Open();
        public void Dispose() => m_conn.Dispose();

        public int Execute(string sql, object param = null, IDbTransaction transaction = null)
        {
            return global::Dapper.SqlMapper.Execute(this, sql, param, transaction);
        }

        public IEnumerable<T> Query<T>(string sql, object param = null, IDbTransaction transaction = null)
        {
            return global::Dapper.SqlMapper.Query<T>(this, sql, param, transaction);
        }
    }
}
