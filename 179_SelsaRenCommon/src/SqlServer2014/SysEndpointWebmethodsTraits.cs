/*
 * Constants describe sys.endpoint_webmethods: the name parts, an ID, the view type code and flags,
 * and the positions of its eight columns.
 */
namespace SelsaRen.Common.SqlServer2014{
	public static class SysEndpointWebmethodsTraits  {
		public const string FULL_NAME = "[sys].[endpoint_webmethods]";
		public const int ID = -232;
		public const string SCHEMA = "sys";
		public const string NAME = "endpoint_webmethods";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// The endpoint ID, namespace and method alias come first at 1 to 3, followed by the object
		/// name at 4.
		/// </summary>
		public const int ENDPOINT_ID_COLUMN_ID = 1;
		public const int NAMESPACE_COLUMN_ID = 2;
		public const int METHOD_ALIAS_COLUMN_ID = 3;
		public const int OBJECT_NAME_COLUMN_ID = 4;
		/// <summary>
		/// From 5 on, each result setting appears as a code followed by its description: result
		/// schema at 5 and 6, result format at 7 and 8.
		/// </summary>
		public const int RESULT_SCHEMA_COLUMN_ID = 5;
		public const int RESULT_SCHEMA_DESC_COLUMN_ID = 6;
		public const int RESULT_FORMAT_COLUMN_ID = 7;
		public const int RESULT_FORMAT_DESC_COLUMN_ID = 8;
	}
}
