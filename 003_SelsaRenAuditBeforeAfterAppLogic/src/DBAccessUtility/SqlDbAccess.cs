/*
 * Runs raw SQL against one target database over a single SqlConnection, optionally inside one
 * SqlTransaction. Connect must come before any query. StartTransaction sets m_Transaction, and
 * every command after that is enlisted in it until CommitTransaction or RollbackTransaction clears
 * the field. SqlDBAccessFactory builds connection strings whose Initial Catalog is replaced by a
 * given database name, and can return an instance that is already connected.
 */
using System;
using System.Data.SqlClient;
using System.Data;

namespace SelsaRen.Audit.BeforeAfter.AppLogic.DBAccessUtility
{
    public class SqlDbAccess : IDBAccess
    {
        SqlConnection m_TargetDBConnection = null;
        SqlTransaction m_Transaction = null;

        /// <summary>
        /// Does nothing when no transaction is active. Clearing the field makes later commands run
        /// without a transaction.
        /// </summary>
        public void CommitTransaction()
        {
            if (m_Transaction != null)
            {
                m_Transaction.Commit();
                m_Transaction = null;
            }
        }

        public void Connect(string connectionString)
        {
            m_TargetDBConnection = new SqlConnection(connectionString);
            m_TargetDBConnection.Open();
        }

        /// <summary>
        /// ClearPool empties the pool tied to this connection, so the physical connection is not
        /// kept for reuse. This is done only when the connection is open.
        /// </summary>
        public void Dispose()
        {
            if (m_TargetDBConnection != null)
            {
                if (m_TargetDBConnection.State == ConnectionState.Open)
                {
                    m_TargetDBConnection.Close();
                    SqlConnection.ClearPool(m_TargetDBConnection);
                }
                m_TargetDBConnection.Dispose();
                m_TargetDBConnection = null;
            }
        }

        /// <summary>
        /// Runs in the current transaction if one was started, and in autocommit mode otherwise.
        /// </summary>
        public void ExecNonQuery(string p)
        {
            using (SqlCommand cmd = new SqlCommand(p, m_TargetDBConnection, m_Transaction))
            {
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Returns the first row of QueryTable. That method returns null when there are no rows, so
        /// an empty result raises a NullReferenceException here.
        /// </summary>
        public DataRow QueryRow(string query)
        {
            DataTable dt = QueryTable(query);

            return dt.Rows[0];            
        }

        /// <summary>
        /// Returns the first column of the first row, or null when there are no rows. A database
        /// NULL comes back as DBNull.Value, not null.
        /// </summary>
        public object QuerySingleValue(string query)
        {
            using (SqlCommand cmd = MakeSqlCommand(query))
            {
                using (SqlDataReader dr = cmd.ExecuteReader())
                {
                    if (dr.Read())
                    {
                        return dr.GetValue(0);
                    }
                    return null;
                }
            }             
        }

        /// <summary>
        /// Returns null rather than an empty table when the query yields no rows, so callers must
        /// check for null.
        /// </summary>
        public DataTable QueryTable(string query)
        {
            using (SqlCommand cmd = MakeSqlCommand(query))
            {
                using (SqlDataReader dr = cmd.ExecuteReader())
                {
                    if (dr.HasRows == false)
                        return null;

                    DataTable dtSchema = new DataTable();
                    dtSchema.Load(dr);

                    return dtSchema;
                }
            }
        }

        /// <summary>
        /// True when the query returns at least one row; the row contents are never read.
        /// </summary>
        public bool RecordPresent(string query)
        {
            using (SqlCommand cmd = MakeSqlCommand(query))
            {
                using (SqlDataReader dr = cmd.ExecuteReader())
                {
                    return dr.HasRows;
                }
            }
        }

        public void RollbackTransaction()
        {
            if (m_Transaction != null)
            {
                m_Transaction.Rollback();
                m_Transaction = null;
            }
        }

        /// <summary>
        /// Needs an open connection from Connect. All commands that follow join this transaction.
        /// </summary>
        public void StartTransaction()
        {
            m_Transaction = m_TargetDBConnection.BeginTransaction();
        }

        SqlCommand MakeSqlCommand(string query)
        {
            return new SqlCommand(query, m_TargetDBConnection, m_Transaction);
        }
    }

    public static class SqlDBAccessFactory
    {
        /// <summary>
        /// Replaces the catalog before opening. For example, a server string with dbName "Sales"
        /// opens a connection whose Initial Catalog is Sales.
        /// </summary>
        public static SqlDbAccess CreateConnection(string connectionString, string dbName)
        {
            SqlDbAccess dba = new SqlDbAccess();

            SqlConnectionStringBuilder b = new SqlConnectionStringBuilder(connectionString);
            b.InitialCatalog = dbName;

            dba.Connect(b.ConnectionString);
            return dba;
        }

        /// <summary>
        /// Returns the rewritten string without opening anything.
        /// </summary>
        public static string CreateConnectionString(string connectionString, string dbName)
        {
            SqlDbAccess dba = new SqlDbAccess();

            SqlConnectionStringBuilder b = new SqlConnectionStringBuilder(connectionString);
            b.InitialCatalog = dbName;

            return b.ConnectionString;
        }

    }
}
