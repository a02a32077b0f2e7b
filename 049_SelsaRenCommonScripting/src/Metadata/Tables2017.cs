using System;
using System.IO;
using System.Reflection;
using System.Globalization;

namespace SelsaRen.Common.Scripting.Metadata
{
    /// <summary>
    /// Summary description for Tables2017.
    /// </summary>
    public class Tables2017 : Tables2016
    {
        #region Constants

        /// <summary>
        /// Continues after Tables2016, whose last ordinal is 47.
        /// </summary>
        internal const int IS_NODE = 48;
        internal const int IS_EDGE = 49;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="Tables2017"/> class.
        /// </summary>
        public Tables2017()
        {
            this.columns.Add(new MetadataColumn(IS_NODE, "is_node", typeof(bool)));
            this.columns.Add(new MetadataColumn(IS_EDGE, "is_edge", typeof(bool)));
        }

        /// <summary>
        /// Returns the SQL query which is used to retrieve
        /// metadata for the files.
        /// </summary>
        public static string GetQuery()
        {
            // Hides Tables2016.GetQuery; callers get the 2017 text only when they name Tables2017.
            StreamReader sr = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2017.tables2017.sql"));

            string query = sr.ReadToEnd();
            sr.Close();

            return query;
        }

        /// <summary>
        /// Returns the query.
        /// </summary>
        /// <param name="id">The table identifier.</param>
        internal static string GetQueryById(int id)
        {
            // The 2017 query must accept a trailing WHERE on alias t1.
            return String.Format(CultureInfo.InvariantCulture, "{0}\r\nWHERE t1.object_id={1}", GetQuery(), id);
        }
    }
}
