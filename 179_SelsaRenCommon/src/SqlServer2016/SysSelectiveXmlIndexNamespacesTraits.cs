/*
 * Holds static metadata for the sys.selective_xml_index_namespaces view: full and split names, a
 * negative ID, view code V, and five column positions. Object ID and index ID come first, in that
 * order.
 */
#pragma warning disable 1591

namespace SelsaRen.Common.SqlServer2016
{

	public static class SysSelectiveXmlIndexNamespacesTraits
	{
		public const string FULL_NAME = "[sys].[selective_xml_index_namespaces]";
		public const int ID = -550;
		public const string SCHEMA = "sys";
		public const string NAME = "selective_xml_index_namespaces";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		// Columns
		public const int OBJECT_ID_COLUMN_ID = 1;
		public const int INDEX_ID_COLUMN_ID = 2;
		public const int IS_DEFAULT_URI_COLUMN_ID = 3;
		public const int URI_COLUMN_ID = 4;
		public const int PREFIX_COLUMN_ID = 5;
	}

}
