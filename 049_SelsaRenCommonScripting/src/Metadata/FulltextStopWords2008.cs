using System;
using System.Data;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace SelsaRen.Common.Scripting.Metadata
{
	/// <summary>
	/// CLRClass FulltextStopWords2008.
	/// </summary>
	public class FulltextStopWords2008 
	{
        /// <summary>
        /// Table name.
        /// </summary>
        internal const String TABLE_NAME = "FulltextStopWords2008";

		/// <summary>
		/// File name.
		/// </summary>
		internal const String FILE_NAME="fulltext_stopwords2008.sql";


		//!!IMPORTANT This order should be kept for compatability between versions

		/// <summary>STOPLIST_ID</summary>
		internal const int STOPLIST_ID=0;
		/// <summary>STOPWORD</summary>
		internal const int STOPWORD=1;
		/// <summary>LANGUAGE_ID</summary>
		internal const int LANGUAGE_ID=2;


        /// <summary>
        /// The ordinals are written as literals here. They must stay equal to STOPLIST_ID, STOPWORD
        /// and LANGUAGE_ID, because readers use those constants.
        /// </summary>
        private readonly MetadataColumn[] columns;
		/// <summary>Columns</summary>
		/// <remarks>Must be in order exactly as in the query</remarks>
		public ReadOnlyCollection<MetadataColumn> Columns { get { return Array.AsReadOnly(columns); } }

		/// <summary>
		/// Constructor.
		/// </summary>
		public FulltextStopWords2008()
		{
            //!!IMPORTANT change order only here (and query) if you have to
            columns = new[]
                          { 
                              new MetadataColumn(0, "stoplist_id", typeof (int)), 
                              new MetadataColumn(1, "stopword", typeof (string)), 
                              new MetadataColumn(2, "language_id", typeof (int))
                          };
		}

		/// <summary>
		/// Create schema.
		/// </summary>
		public static DataTable CreateDataTable()
		{
            // Columns are added in the same order as the constructor list.
            DataTable dt = new DataTable(TABLE_NAME);
            dt.Columns.Add("stoplist_id", Type.GetType("System.Int32"));
            dt.Columns.Add("stopword", Type.GetType("System.String"));
            dt.Columns.Add("language_id", Type.GetType("System.Int32"));

            return dt;
        }

		/// <summary>
		/// Returns a query string depending on a DBMS version.
		/// </summary>
		/// <returns>Query string.</returns>
		public static String GetQuery()
		{
            // A missing or misnamed resource yields a null stream, and the StreamReader
            // constructor then throws ArgumentNullException.
            StreamReader sr = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).
                GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2008.fulltext_stopwords2008.sql"));
            string sSQL = sr.ReadToEnd();
            sr.Close();

            return sSQL;
        }

		/// <summary>
		/// Returns a query string for specific object ID.
		/// </summary>
		/// <returns>Query string.</returns>
		public static String GetQueryById(Int32 id)
		{
			// This appends a WHERE clause on t1.stoplist_id. The embedded query must alias the
			// table holding that column as t1 and must not already end in a WHERE clause. For id 5
			// this adds "\r\nWHERE t1.stoplist_id=5".
			return (String.Format(CultureInfo.InvariantCulture, "{0}\r\nWHERE t1.stoplist_id={1}", GetQuery(), id));
		}
	}
}
