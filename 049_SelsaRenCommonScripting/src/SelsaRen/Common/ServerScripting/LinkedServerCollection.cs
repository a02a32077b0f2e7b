/*
 * Reads linked servers from the metadata source's connection and adds a LinkedServer for each row,
 * keyed by class and name. A full reload uses a version-specific metadata query, optionally
 * narrowed to given names; otherwise a shorter list query runs. The names go in as numbered SQL
 * parameters, not as literal text.
 */
using System.Text;
using System.Collections.Specialized;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.ServerScripting
{
    /// <summary>
    /// Container class for holding, filling and accessing linked servers
    /// </summary>
    public class LinkedServerCollection : SqlObjectsCollection
    {
        /// <summary>
        /// Initilizes new instance of LinkedServerCollection class
        /// </summary>
        public LinkedServerCollection()
            : base("LinkedServers")
        {
        }

        internal bool Fill(SqlMetadataSource metadataSource, bool fullReload, StringCollection list, IScriptFormatProvider formatProvider)
        {
            DataTable table;
            SqlCommand cmd = metadataSource.Connection.CreateCommand();
            cmd.CommandType = CommandType.Text;
            if (fullReload)
            {
                StringBuilder builder = new StringBuilder();
                // A null list adds no srvname clause, so the query runs without a name filter.
                if (list == null)
                {
                    builder.Append(string.Empty);
                }
                else if (list.Count == 0)
                {
                    // An empty list still adds a clause, one that matches only an empty name,
                    // instead of falling back to the unfiltered query.
                    builder.Append("and srv.srvname in ('')");
                }
                else
                {
                    builder.Append("and srv.srvname in (");
                    for (int i = 0; i < list.Count; i++)
                    {
                        // For three names the clause becomes "and srv.srvname in
                        // (@srvname0,@srvname1,@srvname2)".
                        string parameterName = string.Format(CultureInfo.InvariantCulture, "@srvname{0}", i);
                        builder.Append(parameterName);
                        cmd.Parameters.AddWithValue(parameterName, list[i]);
                        if (i != list.Count - 1)
                        {
                            builder.Append(",");
                        }
                    }
                    builder.Append(")");
                }
                // The clause is placed into the query text with string.Format. Version 70 or lower
                // picks the 7.0 query and anything higher the 8.0 one.
                cmd.CommandText = string.Format(CultureInfo.InvariantCulture,
                    (metadataSource.ServerVersion <= 70) ? QueryConstants.ReloadMetadataLinkedServer70 : QueryConstants.ReloadMetadataLinkedServer80, builder);
            }
            else
            {
                cmd.CommandText = QueryConstants.ReloadListLinkedServer;
            }
            table = new DataTable();
            SqlDataAdapter adapter = new SqlDataAdapter(cmd);

            adapter.Fill(table);
            adapter.Dispose();
            cmd.Dispose();

            foreach (DataRow row in table.Rows)
            {
                LinkedServer linkedserver = new LinkedServer();
                // When fullReload is false, Init reads only Name, which fits the shorter list
                // query.
                linkedserver.Init(row, fullReload);
                linkedserver.Formater = formatProvider;
                Add(linkedserver.Key, linkedserver);
            }
            return true;
        }
    }
}
