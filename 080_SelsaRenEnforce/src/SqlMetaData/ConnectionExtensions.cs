using System;
using Microsoft.Data.SqlClient;

namespace SelsaRen.Enforce.SqlMetaData
{
    /// <summary>
    /// Runs a batch on an open connection, for rule conditions and script checks.
    /// </summary>
    public static class ConnectionExtensions
    {
        public static void Execute(this SqlConnection connection, string sql)
        {
            using (SqlCommand command = new SqlCommand(sql, connection))
            {
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The first column of the first row as a string, or null when there is none.
        /// </summary>
        public static string ExecuteString(this SqlConnection connection, string sql)
        {
            using (SqlCommand command = new SqlCommand(sql, connection))
            {
                object value = command.ExecuteScalar();
                return value == null || value == DBNull.Value ? null : Convert.ToString(value);
            }
        }
    }
}
