/*
 * Loads alerts from the server into the collection. Fill picks one of two queries: a list query,
 * or a metadata query whose WHERE clause is built from the requested names as numbered SQL
 * parameters. It runs the query through a data adapter into one table, then turns every returned
 * row into an Alert, gives it the caller's format provider and stores it under its key, which
 * Alert builds from its class and numeric id, such as "Alert.12".
 */
using System.Collections.Specialized;
using System.Data;
using System.Globalization;
using System.Text;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.ServerScripting
{
    /// <summary>
    /// Alert collection
    /// </summary>
    public class AlertCollection : SqlObjectsCollection
    {
        #region constructor
        /// <summary>
        /// ctor
        /// </summary>
        public AlertCollection()
            : base("JobAlerts")
        {
        }
        #endregion

        #region internal methods
        /// <summary>
        /// fills the collection
        /// </summary>
        /// <param name="connection">the server</param>
        /// <param name="fullReload">full load (with metadata) or not</param>
        /// <param name="list">the list of alert names to be fetch</param>
        /// <returns>true if it succeds</returns>
        internal bool Fill(System.Data.SqlClient.SqlConnection connection, bool fullReload, StringCollection list, Scripting.IScriptFormatProvider formatProvider)
        {
            System.Data.SqlClient.SqlCommand cmd = connection.CreateCommand();
            // The timeout is in seconds, so 7200 lets a large metadata query run for up to two
            // hours before ADO.NET stops it.
            cmd.CommandTimeout = 7200;
            cmd.CommandType = System.Data.CommandType.Text;
            DataTable tbl;
            if (fullReload)
            {
                StringBuilder bld = new StringBuilder();
                // A null list means no name filter, so the metadata query returns all alerts. An
                // empty list still gets a WHERE clause, so it does not fall back to all alerts.
                if (list == null)
                {
                    bld.Append(string.Empty);
                }
                else if (list.Count == 0)
                {
                    bld.Append("WHERE sa.name in ('')");
                }
                else
                {
                    bld.Append("WHERE sa.name in (");
                    for (int i = 0; i < list.Count; i++)
                    {
                        // For names ["a", "b"] this builds "WHERE sa.name in
                        // (@alert_name0,@alert_name1)". Names are bound as values rather than
                        // pasted into the SQL, and a null entry is bound as an empty string.
                        string parameterName = string.Format(CultureInfo.InvariantCulture, "@alert_name{0}", i);
                        bld.Append(parameterName);
                        cmd.Parameters.AddWithValue(parameterName, list[i] ?? string.Empty);
                        if (i != list.Count - 1)
                            bld.Append(",");
                    }
                    bld.Append(")");
                }

                // The metadata query is a format template whose {0} slot takes the WHERE clause,
                // or nothing when list is null.
                cmd.CommandText = string.Format(CultureInfo.InvariantCulture, QueryConstants.ReloadMetadataAlert, bld);
            }
            else
            {
                // list is not used on this path. Each Alert then gets only its id, name and key,
                // because Init skips the other columns when fullReload is false.
                cmd.CommandText = QueryConstants.ReloadListAlert;
            }
            tbl = new DataTable();

            System.Data.SqlClient.SqlDataAdapter adp = new System.Data.SqlClient.SqlDataAdapter(cmd);
            adp.Fill(tbl);
            adp.Dispose();
            cmd.Dispose();

            foreach (DataRow row in tbl.Rows)
            {
                Alert al = new Alert();
                al.Init(row, fullReload);
                al.Formater = formatProvider;
                // Key is read after Init because Init rebuilds it from the id it has just set.
                this.Add(al.Key, al);
            }

            return true;
        }
        #endregion
    }
}
