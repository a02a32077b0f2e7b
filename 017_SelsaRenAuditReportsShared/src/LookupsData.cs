/*
 * Reads eight string lists from the database over one connection, one list per audit field such as
 * ApplicationName or ServerName, and holds them in a serializable object. Only GetLookupsData
 * fills the list properties. Each list is the result of a query on a view named after its field,
 * sorted by that field.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace SelsaRen.Audit.Reports.Shared
{
    [Serializable]
    public class LookupsData
    {
        public LookupsData() { }

        public List<string> ApplicationName { get; set; }
        public List<string> ClientHostName { get; set; }
        public List<string> ColumnName { get; set; }
        public List<string> DatabaseName { get; set; }
        public List<string> LoginName { get; set; }
        public List<string> ObjectName { get; set; }
        public List<string> SchemaName { get; set; }
        public List<string> ServerName { get; set; }

        public static LookupsData GetLookupsData(string crdConnectionString)
        {
            // The using block disposes the connection even when a query throws; in that case no
            // partly filled LookupsData is returned and the exception reaches the caller.
            using (SqlConnection crdConnection = new SqlConnection(crdConnectionString))
            {
                crdConnection.Open();

                LookupsData lookupsData = new Reports.Shared.LookupsData();

                lookupsData.ApplicationName = GetLookupValues("ApplicationName", crdConnection);
                lookupsData.ClientHostName = GetLookupValues("ClientHostName", crdConnection);
                lookupsData.DatabaseName = GetLookupValues("DatabaseName", crdConnection);
                lookupsData.LoginName = GetLookupValues("LoginName", crdConnection);
                lookupsData.ObjectName = GetLookupValues("ObjectName", crdConnection);
                lookupsData.SchemaName = GetLookupValues("SchemaName", crdConnection);
                lookupsData.ServerName = GetLookupValues("ServerName", crdConnection);
                lookupsData.ColumnName = GetLookupValues("ColumnName", crdConnection);

                crdConnection.Close();

                return lookupsData;
            }
        }

        /// <summary>
        /// Builds the query from lookupName and doubles any ] so the name stays inside the
        /// bracketed identifiers. For "ServerName" it reads [ServerName] from
        /// SelsaRen.[ServerNameProxyView], ordered by [ServerName]; "a]b" becomes [a]]b]. A null
        /// name becomes the empty string. GetLookupsData opens the connection before it makes these
        /// calls.
        /// </summary>
        public static List<string> GetLookupValues(string lookupName, SqlConnection crdConnection)
        {
            string quotedName = (lookupName ?? string.Empty).Replace("]", "]]");
            // Only the first column is read, through GetString, and ToList gathers the rows in the
            // order the query returns them.
            return SqlHelper.GetData(crdConnection, string.Format("SELECT [{0}] FROM SelsaRen.[{0}ProxyView] ORDER BY [{0}]", quotedName), m => m.GetString(0), 30).ToList();
        }
    }
}
