/*
 * Adds two columns to the inherited index column list and loads an index query whose text holds a
 * {0} placeholder. That placeholder is filled either with nothing, giving all rows, or with an
 * object_id filter.
 */
using System;
using System.IO;
using System.Reflection;
using System.Collections.ObjectModel;

namespace SelsaRen.Common.Scripting.Metadata
{
    /// <summary>
    /// Collection of SQL queries related to indexes.
    /// </summary>
    public class Indexes2016 : Indexes2014
    {
        internal const int COMPRESSION_DELAY = 31;
        internal const int DATA_COMPRESSION = 32;

        public Indexes2016()
        {
            // Base class constructors run before this body, so these two columns come after every
            // column the inherited constructors added.
            this.columns.Add(new MetadataColumn(COMPRESSION_DELAY, "compression_delay", typeof(int)));
            this.columns.Add(new MetadataColumn(DATA_COMPRESSION, "data_compression", typeof(byte)));            
        }
        private static string GetRawQuery()
        {
            StreamReader sr = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2016.indexes2016.sql"));
            string query = sr.ReadToEnd();
            sr.Close();

            return query;
        }

        /// <summary>
        /// Returns the query.
        /// </summary>        
        public static string GetQuery()
        {
            return GetRawQuery().Replace("{0}", "");
        }

        /// <summary>
        /// Returns the query.
        /// </summary>
        internal static string GetQueryById(int id)
        {
            // Every {0} becomes a filter clause. For id 57 the text gets "and t1.[object_id]=57",
            // so the SQL must alias its source t1 and put {0} where an extra AND condition fits.
            return GetRawQuery().Replace("{0}", "and t1.[object_id]=" + id);
        }
    }
}
