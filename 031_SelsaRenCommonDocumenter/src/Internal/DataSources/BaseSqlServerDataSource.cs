using System;
using Microsoft.Data.SqlClient;

namespace SelsaRen.Common.Documenter.Internal.DataSources
{
    /// <summary>
    /// Base of the data sources read from a SQL Server connection: one connection per
    /// source, opened on the first query, and the typed readers of a result column that turn NULL into a default.
    /// </summary>
    internal abstract class BaseSqlServerDataSource : IDisposable
    {
        private readonly string m_connectionString;
        private SqlConnection m_connection;

        protected BaseSqlServerDataSource(string connectionString)
        {
            m_connectionString = connectionString;
        }

        internal string ConnectionString => m_connectionString;

        internal SqlDataReader ExecuteQuery(string query)
        {
            if (m_connection == null)
            {
                m_connection = new SqlConnection(m_connectionString);
                m_connection.Open();
            }
            using (SqlCommand command = new SqlCommand(query, m_connection))
            {
                return command.ExecuteReader();
            }
        }

        internal int ExecuteNonquery(string query)
        {
            using (SqlDataReader reader = ExecuteQuery(query))
            {
                return reader.RecordsAffected;
            }
        }

        public static string GetStringData(System.Data.IDataRecord reader, int index)
        {
            return reader.IsDBNull(index) ? string.Empty : Convert.ToString(reader.GetValue(index), System.Globalization.CultureInfo.InvariantCulture);
        }

        public static bool GetBoolData(System.Data.IDataRecord reader, int index)
        {
            return !reader.IsDBNull(index) && Convert.ToBoolean(reader.GetValue(index), System.Globalization.CultureInfo.InvariantCulture);
        }

        public static int GetIntData(System.Data.IDataRecord reader, int index)
        {
            return reader.IsDBNull(index) ? 0 : Convert.ToInt32(reader.GetValue(index), System.Globalization.CultureInfo.InvariantCulture);
        }

        public static DateTime GetDateTime(System.Data.IDataRecord reader, int index)
        {
            return reader.IsDBNull(index) ? DateTime.MinValue : Convert.ToDateTime(reader.GetValue(index), System.Globalization.CultureInfo.InvariantCulture);
        }

        public static short GetShortData(System.Data.IDataRecord reader, int index)
        {
            return reader.IsDBNull(index) ? (short)0 : Convert.ToInt16(reader.GetValue(index), System.Globalization.CultureInfo.InvariantCulture);
        }

        public virtual void Dispose()
        {
            if (m_connection != null)
            {
                m_connection.Dispose();
                m_connection = null;
            }
        }
    }
}
