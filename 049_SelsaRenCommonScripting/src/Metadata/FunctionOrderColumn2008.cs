using System;
using System.Data;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace SelsaRen.Common.Scripting.Metadata
{
	/// <summary>
	/// CLRClass FunctionOrderColumn2008.
	/// </summary>
	public class FunctionOrderColumn2008
	{
		/// <summary>
		/// Table name.
		/// </summary>
		internal const String TABLE_NAME="FunctionOrderColumns2008";

		/// <summary>
		/// File name.
		/// </summary>
		internal const String FILE_NAME="function_order_column.sql";


		//!!IMPORTANT This order should be kept for compatability between versions

		/// <summary>ORDER_COLUMN_ID</summary>
		internal const int ORDER_COLUMN_ID=0;
		/// <summary>NAME</summary>
		internal const int NAME=1;
		/// <summary>DESCENDING</summary>
		internal const int DESCENDING=2;
		/// <summary>PARENT_ID</summary>
		internal const int PARENT_ID=3;


		/// <summary>
		/// Entry i is query ordinal i and must agree with ORDER_COLUMN_ID, NAME, DESCENDING and
		/// PARENT_ID.
		/// </summary>
		private readonly MetadataColumn [] columns;
		/// <summary>Columns</summary>
		/// <remarks>Must be in order exactly as in the query</remarks>
		public ReadOnlyCollection<MetadataColumn> Columns { get { return Array.AsReadOnly(columns); } }

		/// <summary>
		/// Constructor.
		/// </summary>
		public FunctionOrderColumn2008()
		{
			//!!IMPORTANT change order only here (and query) if you have to

			columns = new [] 
                          { 
                              new MetadataColumn(ORDER_COLUMN_ID, "order_column_id", typeof (int)),
                              new MetadataColumn(NAME, "name", typeof (string)),
                              new MetadataColumn(DESCENDING, "descending", typeof (bool)),
                              new MetadataColumn(PARENT_ID, "parent_id", typeof (int))
                          };
		}

		/// <summary>
		/// Create schema.
		/// </summary>
		public static DataTable CreateDataTable()
		{
			// Column order and names follow the constructor list, so the table can be filled by
			// ordinal.
			DataTable dt=new DataTable(TABLE_NAME);
			dt.Columns.Add("order_column_id", Type.GetType("System.Int32"));
			dt.Columns.Add("name", Type.GetType("System.String"));
			dt.Columns.Add("descending", Type.GetType("System.Boolean"));
			dt.Columns.Add("parent_id", Type.GetType("System.Int32"));

			return dt;
		}

		/// <summary>
		/// Returns a query string depending on a DBMS version.
		/// </summary>
		/// <returns>Query string.</returns>
		public static String GetQuery()
		{
			// The resource path must match the embedded file. A mismatch gives a null stream and
			// an exception from the StreamReader constructor.
			StreamReader sr=new StreamReader(Assembly.GetAssembly(typeof(Scripting)).
				GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2008.function_order_column2008.sql"));
			string sSQL=sr.ReadToEnd();
			sr.Close();

			return sSQL;
		}

		/// <summary>
		/// Returns a query string for specific object ID.
		/// </summary>
		/// <returns>Query string.</returns>
		internal static String GetQueryById(Int32 id)
		{
			// The embedded query must expose t1.object_id and end without a WHERE clause. For id 9
			// this adds "\r\nWHERE t1.object_id=9".
			return (String.Format(CultureInfo.InvariantCulture, "{0}\r\nWHERE t1.object_id={1}", GetQuery(), id));
		}
	}
}
