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
	public class XmlIndex2017: IMetadataObject
	{
		/// <summary>
		/// The table name from the INFORMATION_SCHEMA
		/// </summary>
		internal const string TABLE_NAME = "XmlIndexes2017";

		/// <summary>
		/// The name of the .sql file in the program resources that 
		/// contains the query to fill this info
		/// </summary>
		internal const string FILE_NAME = "xml_indexes2017.sql";

		/// <summary>
		/// Positions in the values array that SaveData fills. Each also serves as the index of the
		/// matching column added in the constructor.
		/// </summary>
		internal const int PARENT_OBJECT_ID = 0;
		internal const int INDEX_ID = 1;
		internal const int INDEX_NAME = 2;
		internal const int SECONDARY_TYPE = 3;
		internal const int USING_XML_INDEX_ID = 4;
		internal const int FILL_FACTOR = 5;
		internal const int IS_PADDED = 6;
		internal const int IGNORE_DUP_KEY = 7;
		internal const int NO_RECOMPUTE = 8;
		internal const int ALLOW_ROW_LOCKS = 9;
		internal const int ALLOW_PAGE_LOCKS = 10;
		internal const int COLUMN_ID = 11;
		internal const int IS_DISABLED = 12;
		internal const int XML_INDEX_TYPE = 13;

		public ReadOnlyCollection<MetadataColumn> Columns
		{
			get
			{
				// Creates a new read-only view over the live list on every call; the view is not a
				// copy.
				return new ReadOnlyCollection<MetadataColumn>(columns);
			}
		}	

		protected readonly List<MetadataColumn> columns = new List<MetadataColumn>();

		public XmlIndex2017()
		{
			// The add order must follow the constant values 0 through 13, so that a column's place
			// in the list equals its index.
			this.columns.Add(new MetadataColumn(PARENT_OBJECT_ID, "parent_object_id", typeof(int)));
			this.columns.Add(new MetadataColumn(INDEX_ID, "index_id", typeof(int)));
			this.columns.Add(new MetadataColumn(INDEX_NAME, "index_name", typeof(string)));
			this.columns.Add(new MetadataColumn(SECONDARY_TYPE, "secondary_type", typeof(string)));
			this.columns.Add(new MetadataColumn(USING_XML_INDEX_ID, "using_xml_index_id", typeof(int)));
			this.columns.Add(new MetadataColumn(FILL_FACTOR, "fill_factor", typeof(byte)));
			this.columns.Add(new MetadataColumn(IS_PADDED, "is_padded", typeof(bool)));
			this.columns.Add(new MetadataColumn(IGNORE_DUP_KEY, "ignore_dup_key", typeof(bool)));
			this.columns.Add(new MetadataColumn(NO_RECOMPUTE, "no_recompute", typeof(bool)));
			this.columns.Add(new MetadataColumn(ALLOW_ROW_LOCKS, "allow_row_locks", typeof(bool)));
			this.columns.Add(new MetadataColumn(ALLOW_PAGE_LOCKS, "allow_page_locks", typeof(bool)));
			this.columns.Add(new MetadataColumn(COLUMN_ID, "column_id", typeof(int)));			
			this.columns.Add(new MetadataColumn(IS_DISABLED, "is_disabled", typeof(bool)));
			this.columns.Add(new MetadataColumn(XML_INDEX_TYPE, "xml_index_type", typeof(byte)));			
		}

		/// <summary>
		/// Use to get the query to fill the SchemaMetadata with the
		/// information for the xml indexes. Use with an object_id and not a parent_id!
		/// (To load XMLIndexInfo, which needs an id after loading all XMLIndexes)
		/// </summary>
		/// <returns></returns>
		public static string GetQuery()
		{
			StreamReader reader;
			// If the resource name is not found, the null stream reaches the StreamReader
			// constructor and it throws.
			reader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2017.xml_indexes2017.sql"));
			String query = reader.ReadToEnd();
			reader.Close();
			return query;
		}

		/// <summary>
		/// Do not use for now
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		internal static string GetQueryById(int id)
		{
			// The appended AND assumes the loaded query already ends inside a WHERE clause with
			// its table aliased t1. The invariant culture keeps the id as plain digits, e.g. 1234
			// gives "AND t1.object_id=1234".
			return String.Format(CultureInfo.InvariantCulture, "{0}\r\nAND t1.object_id={1}", GetQuery(), id );
		}

		public string SysTableName
		{
			get { return "[sys].[selective_xml_indexes]"; }
		}
		public bool SaveData(object[] values, object data)
		{
			// Any other type, null included, leaves values untouched and returns false.
			Sql2017XmlIndex xmlIndex = data as Sql2017XmlIndex;
			if (xmlIndex != null)
			{				
				values[PARENT_OBJECT_ID]  = xmlIndex.ParentId;
				values[INDEX_ID]          = xmlIndex.Id;
				values[INDEX_NAME]        = xmlIndex.Name;
				values[SECONDARY_TYPE]    = xmlIndex.SecondaryType; // P, R or V
				values[USING_XML_INDEX_ID] = xmlIndex.UsingXmlIndexId; // -1 if additional PVR indexes
				// The cast stores a byte, to match the byte type declared for fill_factor.
				values[FILL_FACTOR]       = (byte)xmlIndex.FillFactor;
				values[IS_PADDED]         = xmlIndex.IsPadIndex;
				values[IGNORE_DUP_KEY]    = xmlIndex.IgnoreDupKeys;
				values[NO_RECOMPUTE]      = xmlIndex.NoRecompute;
				values[ALLOW_ROW_LOCKS]   = xmlIndex.AllowRowLocks;
				values[ALLOW_PAGE_LOCKS]  = xmlIndex.AllowPageLocks;
				values[COLUMN_ID]         = xmlIndex.ColumnId;
				values[IS_DISABLED]       = xmlIndex.IsDisabled;
				values[XML_INDEX_TYPE]    = xmlIndex.XmlIndexType;  // PRIMARY, SECONDARY_PATH, SECONDARY_PROPERTY or SECONDARY_VALUE
				return true;
			}
			else
				return false;
		}
	};
}
