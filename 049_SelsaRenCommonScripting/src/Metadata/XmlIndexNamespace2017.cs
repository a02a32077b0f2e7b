using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;

using System.IO;
using System.Reflection;
using System.Globalization;

namespace SelsaRen.Common.Scripting.Metadata
{
	/// <summary>
	/// Column layout and query for the namespace rows of selective XML indexes, keyed by object_id
	/// and index_id.
	/// </summary>
	public class XmlIndexNamespace2017 : IMetadataObject
	{	
		/// <summary>
		/// The table name from the INFORMATION_SCHEMA
		/// </summary>
		public const string TABLE_NAME = "XmlIndexNamespace2017";
		/// <summary>
		/// The name of the .sql file in the program resources that 
		/// contains the query to fill this info
		/// </summary>
		public const string FILE_NAME = "xml_sel_index_ns.sql";

		/// <summary>
		/// Slots in the values array; they must match the order of the columns added in the
		/// constructor.
		/// </summary>
		internal const int OBJECT_ID = 0;
		internal const int INDEX_ID = 1;
		internal const int IS_DEFAULT_URI = 2;
		internal const int URI = 3;
		internal const int PREFIX = 4;

		public ReadOnlyCollection<MetadataColumn> Columns
		{
			get
			{
				return new ReadOnlyCollection<MetadataColumn>(columns);
			}
		}	

		protected readonly List<MetadataColumn> columns = new List<MetadataColumn>();

		/// <summary>
		///  Constructor
		/// </summary>
		public XmlIndexNamespace2017()
		{
			this.columns.Add(new MetadataColumn(OBJECT_ID,	"object_id", typeof(int)));
			this.columns.Add(new MetadataColumn(INDEX_ID,	"index_id", typeof(int)));
			this.columns.Add(new MetadataColumn(IS_DEFAULT_URI,	"is_default_uri", typeof(bool)));
			this.columns.Add(new MetadataColumn(URI,	"uri", typeof(string)));
			this.columns.Add(new MetadataColumn(PREFIX,	"prefix", typeof(string)));
		}

		/// <summary>
		/// Use to get the query to fill the SchemaMetadata with the
		/// information for the xml indexes namespaces for specific id
		/// (To load XMLIndexInfo, which needs an id after loading all XMLIndexes)
		/// </summary>
		/// <returns></returns>
		public static string GetQuery()
		{
			StreamReader reader;
			reader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2017.xml_sel_index_ns.sql"));
			String query = reader.ReadToEnd();
			reader.Close();
			return query;
		}

		/// <summary>
		/// Use to get the query to fill the SchemaMetadata with the
		/// information for the xml indexes namespaces for specific string id.
		/// </summary>
		/// <returns></returns>
		internal static string GetQuery(string id)
		{
			// Adds its own WHERE, so the loaded query must not have one. The id text is parsed
			// as an integer, so it has to be a numeric literal.
			return String.Format( CultureInfo.InvariantCulture, "{0}\r\nWHERE object_id={1}", GetQuery(), int.Parse(id, NumberStyles.Integer, CultureInfo.InvariantCulture) );
		}

		/// <summary>
		/// Use to get the query to fill the SchemaMetadata with the
		/// information for the xml indexes namespaces for specific int id
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		internal static string GetQuery(int id)
		{
			// Delegates to the string overload, so both overloads build the same query text.
			return GetQuery(id.ToString());
		}

		public string SysTableName
		{
			get { return "[sys].[selective_xml_index_namespaces]"; }
		}
		
		public bool SaveData(object[] values, object data)
		{
			Sql2017XmlIndexNamespace ns = data as Sql2017XmlIndexNamespace;
			if (ns != null)
			{
				// object_id comes from the owner of the parent index, and index_id from the parent
				// index itself.
				values[OBJECT_ID] = ns.ParentOwnerId;
				values[INDEX_ID] = ns.ParentId;
				values[IS_DEFAULT_URI] = ns.IsDefaultUri;
				values[URI] = ns.Uri;
				values[PREFIX] = ns.Prefix;
				return true;
			}
			else
				return false;
		}
	};
}
