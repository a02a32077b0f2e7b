/*
 * Builds a short text report about a SQL Server connection. It holds the server version string,
 * the server collation and the collation of the connection's current database, each on its own
 * line.
 */
using System;
using System.Data;
using System.Text;

using Microsoft.Data.SqlClient;

// ReSharper disable once CheckNamespace
namespace SelsaRen.Common.Documenter.Classes.Objects
{
    /// <summary>
    /// Reads server version and collation information.
    /// </summary>
    internal class SqlCommon
    {
        public static string GetCollationInfo(SqlConnection connection)
        {
            bool openingConnection = false;
            var sb = new StringBuilder();
            try
            {
                // An already open connection is used as is, while one opened here is remembered so
                // it is closed again after the queries.
                if (connection.State != ConnectionState.Open)
                {
                    connection.Open();
                    openingConnection = true;
                }

                var command = connection.CreateCommand();
                // Each query may run for up to 15 seconds.
                command.CommandTimeout = 15;

                command.CommandText = "SELECT @@VERSION";
                command.CommandType = CommandType.Text;
                object objCollation = command.ExecuteScalar();

                if (!string.IsNullOrEmpty(objCollation.ToString()))
                {
                    // Line feeds in the version text become platform newlines, and tabs are
                    // removed.
                    sb.Append(objCollation.ToString().Replace("\n", Environment.NewLine).Replace("\t", ""));
                    sb.Append(Environment.NewLine);
                }

                command.CommandText = "SELECT SERVERPROPERTY('Collation') c";
                objCollation = command.ExecuteScalar();
                if (!string.IsNullOrEmpty(objCollation.ToString()))
                {
                    sb.Append("Collation of SQL-server: ");
                    sb.Append(objCollation);
                    sb.Append(Environment.NewLine);
                }

                // db_name() refers to the database the connection is currently using.
                command.CommandText = "SELECT DATABASEPROPERTYEX(db_name(),'Collation') c";
                objCollation = command.ExecuteScalar();
                if (!string.IsNullOrEmpty(objCollation.ToString()))
                {
                    sb.Append("    Collation of current database: ");
                    sb.Append(objCollation);
                    sb.Append(Environment.NewLine);
                }

                if (openingConnection)
                {
                    connection.Close();
                }
            }
            catch
            {
            }
            // Any exception ends the queries early, and the text gathered up to that point is
            // returned, possibly empty.
            return sb.ToString();
        }   
    }
}
