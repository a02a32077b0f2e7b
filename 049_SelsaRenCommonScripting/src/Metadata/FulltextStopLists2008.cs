using System;
using System.Data;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace SelsaRen.Common.Scripting.Metadata
{
	/// <summary>
	/// CLRClass FulltextStopLists2008.
	/// </summary>
	public class FulltextStopLists2008 
	{
		/// <summary>
		/// Table name.
		/// </summary>
		internal const String TABLE_NAME="FulltextStoplist2008";

		/// <summary>
		/// File name.
		/// </summary>
		internal const String FILE_NAME="fulltext_stoplist.sql";


        //!!IMPORTANT This order should be kept for compatability between versions

        /// <summary>ID</summary>
        internal const int ID = 0;
        /// <summary>NAME</summary>
        internal const int NAME = 1;
        /// <summary>CREATE_DATE</summary>
        internal const int CREATE_DATE = 2;
        /// <summary>PRINCIPAL_ID</summary>
        internal const int PRINCIPAL_ID = 3;
        /// <summary>PRINCIPAL_NAME</summary>
        internal const int PRINCIPAL_NAME = 4;


		/// <summary>
		/// Entry i maps to query ordinal i and to the ID, NAME, CREATE_DATE, PRINCIPAL_ID and
		/// PRINCIPAL_NAME constants.
		/// </summary>
		private readonly MetadataColumn[] columns;

		/// <summary>Columns</summary>
		/// <remarks>Must be in order exactly as in the query</remarks>
		public ReadOnlyCollection<MetadataColumn> Columns { get { return Array.AsReadOnly(columns); } }

		/// <summary>
		/// Constructor.
		/// </summary>
		public FulltextStopLists2008()
		{
			//!!IMPORTANT change order only here (and query) if you have to

			columns=new MetadataColumn [] 
                          { 
                              new MetadataColumn(ID, "id", typeof (int)),
                              new MetadataColumn(NAME, "name", typeof (string)),
                              new MetadataColumn(CREATE_DATE, "create_date", typeof (DateTime)),
                              new MetadataColumn(PRINCIPAL_ID, "principal_id", typeof (int)),
                              new MetadataColumn(PRINCIPAL_NAME, "principal_name", typeof (string))
                          };
		}

		/// <summary>
		/// Create schema.
		/// </summary>
		public static DataTable CreateDataTable()
		{
			// This column order and these names follow the constructor list, so ordinal access and
			// name access give the same column.
			DataTable dt=new DataTable(TABLE_NAME);

            dt.Columns.Add("id", Type.GetType("System.Int32"));
            dt.Columns.Add("name", Type.GetType("System.String"));
            dt.Columns.Add("create_date", Type.GetType("System.DateTime"));
            dt.Columns.Add("principal_id", Type.GetType("System.Int32"));
            dt.Columns.Add("principal_name", typeof(string));

            return dt;
        }

		/// <summary>
		/// Returns a query string depending on a DBMS version.
		/// </summary>
		/// <returns>Query string.</returns>
		public static String GetQuery()
		{
			// The resource path must match the embedded file exactly. Otherwise the stream is null
			// and the StreamReader constructor throws.
			StreamReader sr=new StreamReader(Assembly.GetAssembly(typeof(Scripting)).
				GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2008.fulltext_stoplist2008.sql"));
			string sSQL=sr.ReadToEnd();
			sr.Close();

			return sSQL;
		}

        /// <summary>
        /// Returns a query string for specific object ID.
        /// </summary>
        /// <returns>Query string.</returns>
        public static String GetQuery(String id)
        {
            // Only a value that parses as Int32 reaches the SQL text. NumberStyles.Integer allows
            // surrounding whitespace and a leading sign, so " 12 " becomes 12 and "-3" becomes -3.
            // Anything else, including null, "abc" or a value above Int32.MaxValue, becomes NULL.
            Int32 parsedId;
            String idValue = Int32.TryParse(id, NumberStyles.Integer, CultureInfo.InvariantCulture, out parsedId)
                ? parsedId.ToString(CultureInfo.InvariantCulture)
                : "NULL";
            // When the id becomes NULL, the filter reads "stoplist_id =NULL". Under the server's
            // default ANSI null handling this matches no rows, so the result is empty rather than
            // an error. The base query must end with no WHERE clause of its own.
            return (String.Format(CultureInfo.InvariantCulture, "{0}\r\nWHERE t1.stoplist_id ={1}", GetQuery(), idValue));
        }
	}
}
