/*
 * Holds constants for the sys.selective_xml_index_paths view: identifying strings, a negative ID,
 * type V, false kind flags and twenty one-based column positions.
 */
#pragma warning disable 1591

namespace SelsaRen.Common.SqlServer2016
{

	public static class SysSelectiveXmlIndexPathsTraits
	{
		public const string FULL_NAME = "[sys].[selective_xml_index_paths]";
		public const int ID = -549;
		public const string SCHEMA = "sys";
		public const string NAME = "selective_xml_index_paths";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		// Columns
		public const int OBJECT_ID_COLUMN_ID = 1;
		/// <summary>
		/// Object ID and index ID lead at 1 and 2, the same order as in the selective XML index
		/// namespaces traits.
		/// </summary>
		public const int INDEX_ID_COLUMN_ID = 2;
		public const int PATH_ID_COLUMN_ID = 3;
		public const int PATH_COLUMN_ID = 4;
		public const int NAME_COLUMN_ID = 5;
		public const int PATH_TYPE_COLUMN_ID = 6;
		public const int PATH_TYPE_DESC_COLUMN_ID = 7;
		public const int XML_COMPONENT_ID_COLUMN_ID = 8;
		public const int XQUERY_TYPE_DESCRIPTION_COLUMN_ID = 9;
		public const int IS_XQUERY_TYPE_INFERRED_COLUMN_ID = 10;
		public const int XQUERY_MAX_LENGTH_COLUMN_ID = 11;
		public const int IS_XQUERY_MAX_LENGTH_INFERRED_COLUMN_ID = 12;
		public const int IS_NODE_COLUMN_ID = 13;
		/// <summary>
		/// Columns 14 to 19 describe the SQL type of the path separately from the XQuery type
		/// fields at 9 to 12. For example, precision is 17 and scale is 18.
		/// </summary>
		public const int SYSTEM_TYPE_ID_COLUMN_ID = 14;
		public const int USER_TYPE_ID_COLUMN_ID = 15;
		public const int MAX_LENGTH_COLUMN_ID = 16;
		public const int PRECISION_COLUMN_ID = 17;
		public const int SCALE_COLUMN_ID = 18;
		public const int COLLATION_NAME_COLUMN_ID = 19;
		public const int IS_SINGLETON_COLUMN_ID = 20;
	}

}
