using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Text;
using System;

namespace SelsaRen.Comply.Shared.Reports
{
    /// <summary>
    /// Holds one sorted list per lookup column. Each list comes from a view named after the
    /// property plus "ProxyView".
    /// </summary>
    [Serializable]
    public class LookupsData
    {       
        #region Properties

        /// <summary>
        /// Gets or sets list of applications extracted from SelsaRen_Comply_Data_Master.
        /// </summary>
        /// <value>The list of applications.</value>
        public List<string> ApplicationName { get; set; }

        /// <summary>
        /// Gets or sets list of client hosts extracted from SelsaRen_Comply_Data_Master.
        /// </summary>
        /// <value>The list of client hosts.</value>
        public List<string> ClientHostName { get; set; }

        /// <summary>
        /// Gets or sets list of databases extracted from SelsaRen_Comply_Data_Master.
        /// </summary>
        /// <value>The list of databases.</value>
        public List<string> DatabaseName { get; set; }

        /// <summary>
        /// Gets or sets list of logins extracted from SelsaRen_Comply_Data_Master.
        /// </summary>
        /// <value>The list of logins.</value>
        public List<string> LoginName { get; set; }

        /// <summary>
        /// Gets or sets list of object extracted from SelsaRen_Comply_Data_Master.
        /// </summary>
        /// <value>The list of objects.</value>
        public List<string> ObjectName { get; set; }

        /// <summary>
        /// Gets or sets list of schemas extracted from SelsaRen_Comply_Data_Master.
        /// </summary>
        /// <value>The list of schemas.</value>
        public List<string> SchemaName { get; set; }

        /// <summary>
        /// Gets or sets list of server instances extracted from SelsaRen_Comply_Data_Master.
        /// </summary>
        /// <value>The list of instance names.</value>
        public List<string> ServerName { get; set; }

        public List<string> ColumnName { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Loads all lookups data from database.
        /// </summary>
        public static LookupsData GetLookupsData(string crdConnectionString)
        {
            // All eight queries share one open connection. The first query that fails throws out
            // of the using block, and the connection is disposed.
            using (var crdConnection = new SqlConnection(crdConnectionString))
            {
                crdConnection.Open();

                var lookupData = new LookupsData
                {
                    ApplicationName = GetLookupValues("ApplicationName", crdConnection),
                    ClientHostName = GetLookupValues("ClientHostName", crdConnection),
                    DatabaseName = GetLookupValues("DatabaseName", crdConnection),
                    LoginName = GetLookupValues("LoginName", crdConnection),
                    ObjectName = GetLookupValues("ObjectName", crdConnection),
                    SchemaName = GetLookupValues("SchemaName", crdConnection),
                    ServerName = GetLookupValues("ServerName", crdConnection),
                    ColumnName = GetLookupValues("ColumnName", crdConnection)
                };

                crdConnection.Close();

                return lookupData;
            }
        }

        /// <summary>
        /// Gets the lookup values.
        /// </summary>
        /// <param name="lookupName">Lookup name.</param>
        /// <param name="crdConnection">Comply Report Data Master Database connection.</param>
        /// <returns>List of lookup values.</returns>
        public static List<string> GetLookupValues(string lookupName, SqlConnection crdConnection)
        {
            var localCrdConnection = crdConnection;
            // For example, "LoginName" gives SELECT [LoginName] FROM SelsaRen.[LoginNameProxyView]
            // ORDER BY [LoginName].
            string textCommand = string.Format("SELECT {0} FROM SelsaRen.{1} ORDER BY {0}", QuoteIdentifier(lookupName), QuoteIdentifier(lookupName + "ProxyView"));
            // GetString throws on a NULL value, so the views must not return NULL in this column.
            return SqlHelper.GetData(localCrdConnection, textCommand, r => r.GetString(0), 30).ToList();
        }

        /// <summary>
        /// Wraps the name in brackets and doubles any "]" so it cannot close the identifier early.
        /// For example, "a]b" becomes "[a]]b]", and null becomes "[]".
        /// </summary>
        private static string QuoteIdentifier(string name)
        {
            return "[" + (name ?? string.Empty).Replace("]", "]]") + "]";
        }
        #endregion
    }
}
