/*
 * Builds unopened SqlConnection objects for a server and database, using either integrated Windows
 * security or a SQL login and password; the shorter overload always takes the login path.
 */
using System.Data.SqlClient;

namespace SelsaRen.Common.Discovery.Helpers
{
    class ConnectionHelper
    {
        public static SqlConnection Create(string serverName,
            string dbName,
            string login,
            string password)
        {
            return Create(serverName, dbName, false, login, password);
        }

        public static SqlConnection Create(string serverName,
            string dbName,
            bool trusted,
            string login,
            string password)
        {
            // Null names are turned into empty strings, so the builder properties are never set to
            // null.
            var builder = new SqlConnectionStringBuilder
            {
                DataSource = serverName ?? string.Empty,
                InitialCatalog = dbName ?? string.Empty
            };

            // When trusted is true, the login and password arguments are ignored.
            if (trusted)
            {
                builder.IntegratedSecurity = true;
            }
            else
            {
                builder.UserID = login ?? string.Empty;
                builder.Password = password ?? string.Empty;
            }

            // The caller must open and dispose the connection.
            return new SqlConnection(builder.ConnectionString);
        }
    }
}
