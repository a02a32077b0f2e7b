using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;

using System.IO;
using System.Reflection;
using System.Globalization;

namespace SelsaRen.Common.Scripting.Metadata
{
	/// <summary>
	/// A class that contains all the needed 
	/// </summary>
	public class XmlIndexPath2017: IMetadataObject
	{   
		/// <summary>
		/// The table name from the INFORMATION_SCHEMA
		/// </summary>
		public const string TABLE_NAME = "XmlIndexPath2017";
		/// <summary>
		/// The name of the .sql file in the program resources that 
		/// contains the query to fill this info
		/// </summary>
		public const string FILE_NAME = "xml_sel_index_paths.sql";

		/// <summary>
		/// Slots in the values array, 0 through 20. They match the order of the columns added in
		/// the constructor.
		/// </summary>
		internal const int OBJECT_ID = 0;
		internal const int INDEX_ID = 1;
		internal const int PATH_ID = 2;
		internal const int PATH = 3;
		internal const int NAME = 4;
		internal const int PATH_TYPE = 5;
		internal const int PATH_TYPE_DESC = 6;
		internal const int XML_COMPONENT_ID = 7;
		internal const int XQUERY_TYPE_DESCRIPTION = 8;
		internal const int IS_XQUERY_TYPE_INFERRED = 9;
		internal const int XQUERY_MAX_LENGTH = 10;
		internal const int IS_XQUERY_MAX_LENGTH_INFERRED = 11;
		internal const int IS_NODE = 12;
		internal const int SYSTEM_TYPE_ID = 13;
		internal const int USER_TYPE_ID = 14;
		internal const int MAX_LENGTH = 15;
		internal const int PRECISION = 16;
		internal const int SCALE = 17;
		internal const int COLLATION_NAME = 18;
		internal const int IS_SINGLETON = 19;
		internal const int SQLNAME = 20;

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
		public XmlIndexPath2017()
		{
			// The add order must follow the constants, so that a column's list position equals its
			// index; SaveData writes by these same indexes.
			this.columns.Add(new MetadataColumn(OBJECT_ID, "object_id", typeof(int)));
			this.columns.Add(new MetadataColumn(INDEX_ID, "index_id", typeof(int)));
			this.columns.Add(new MetadataColumn(PATH_ID, "path_id", typeof(int)));
			this.columns.Add(new MetadataColumn(PATH, "path", typeof(string)));
			this.columns.Add(new MetadataColumn(NAME, "name", typeof(string)));
			this.columns.Add(new MetadataColumn(PATH_TYPE, "path_type", typeof(byte)));
			this.columns.Add(new MetadataColumn(PATH_TYPE_DESC, "path_type_desc", typeof(string)));
			this.columns.Add(new MetadataColumn(XML_COMPONENT_ID, "xml_component_id", typeof(int)));
			this.columns.Add(new MetadataColumn(XQUERY_TYPE_DESCRIPTION, "xquery_type_description", typeof(string)));
			this.columns.Add(new MetadataColumn(IS_XQUERY_TYPE_INFERRED, "is_xquery_type_inferred", typeof(bool)));
			this.columns.Add(new MetadataColumn(XQUERY_MAX_LENGTH, "xquery_max_length", typeof(int)));
			this.columns.Add(new MetadataColumn(IS_XQUERY_MAX_LENGTH_INFERRED, "is_xquery_max_length_inferred", typeof(bool)));
			this.columns.Add(new MetadataColumn(IS_NODE, "is_node", typeof(bool)));
			this.columns.Add(new MetadataColumn(SYSTEM_TYPE_ID, "system_type_id", typeof(byte)));
			this.columns.Add(new MetadataColumn(USER_TYPE_ID, "user_type_id", typeof(byte)));
			this.columns.Add(new MetadataColumn(MAX_LENGTH, "max_length", typeof(short)));
			this.columns.Add(new MetadataColumn(PRECISION, "precision", typeof(byte)));
			this.columns.Add(new MetadataColumn(SCALE, "scale", typeof(byte)));
			this.columns.Add(new MetadataColumn(COLLATION_NAME, "collation_name", typeof(string)));
			this.columns.Add(new MetadataColumn(IS_SINGLETON, "is_singleton", typeof(bool)));
			this.columns.Add(new MetadataColumn(SQLNAME, "sqlname", typeof(string)));
		}

		/// <summary>
		/// Use to get the query to fill the SchemaMetadata with the
		/// information for the xml indexes paths for specific id
		/// (To load XMLIndexInfo, which needs an id after loading all XMLIndexes)
		/// </summary>
		/// <returns></returns>
		public static string GetQuery()
		{
			StreamReader reader;
			reader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2017.xml_sel_index_paths.sql"));
			String query = reader.ReadToEnd();
			reader.Close();
			return query;
		}

		/// <summary>
		/// Use to get the query to fill the SchemaMetadata with the
		/// information for the xml indexes paths for specific string id.
		/// </summary>
		/// <returns></returns>
		internal static string GetQuery(string id)
		{
			// The WHERE filter assumes the loaded query has no WHERE clause of its own and aliases
			// its table t1.
			return String.Format( CultureInfo.InvariantCulture, "{0}\r\nWHERE t1.object_id={1}", GetQuery(), int.Parse(id, NumberStyles.Integer, CultureInfo.InvariantCulture) );
		}

		/// <summary>
		/// Use to get the query to fill the SchemaMetadata with the
		/// information for the xml indexes paths for specific int id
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
			get { return "[sys].[selective_xml_index_paths]"; }
		}
		
		public bool SaveData(object[] values, object data)
		{
			Sql2017XmlIndexPath path = data as Sql2017XmlIndexPath;
			// Any other type, null included, leaves values untouched and returns false.
			if (path != null)
			{
				values[OBJECT_ID] = path.ParentOwnerId;
				values[INDEX_ID] = path.ParentId;
				values[PATH_ID] = path.Id;
				values[PATH] = path.Path;
				values[NAME] = path.Name;
				values[PATH_TYPE] = path.PathType;
				// Columns with no source on the path object are set to null. They keep their
				// slots, so all 21 positions still line up with the column list.
				values[PATH_TYPE_DESC] = null;
				values[XML_COMPONENT_ID] = null;
				values[XQUERY_TYPE_DESCRIPTION] = path.XqueryTypeDescription;
				values[IS_XQUERY_TYPE_INFERRED] = null;
				values[XQUERY_MAX_LENGTH] = path.XqueryMaxLength;
				values[IS_XQUERY_MAX_LENGTH_INFERRED] = null;
				values[IS_NODE] = path.IsNode;
				values[SYSTEM_TYPE_ID] = path.SystemTypeId;
				values[USER_TYPE_ID] = path.UserTypeId;
				values[MAX_LENGTH] = path.MaxLength;
				values[PRECISION] = path.Precision;
				values[SCALE] = path.Scale;
				values[COLLATION_NAME] = null;
				values[IS_SINGLETON] = path.IsSingleton;
				// sqlname takes the SQL type description of the path.
				values[SQLNAME] = path.SqlTypeDescription;
				return true;
			}
			else
				return false;
		}
	};
}
