/*
 * Describes the system view [sys].[endpoint_webmethods] as constants: names, object id, type code,
 * kind flags and eight column ordinals numbered 1 to 8.
 */
namespace SelsaRen.Common.SqlServer2016
{
	#region Traits

	public static class SysEndpointWebmethodsTraits
	{
		public const string FULL_NAME = "[sys].[endpoint_webmethods]";
		public const int ID = -232;
		public const string SCHEMA = "sys";
		public const string NAME = "endpoint_webmethods";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int ENDPOINT_ID_COLUMN_ID = 1;
		public const int NAMESPACE_COLUMN_ID = 2;
		public const int METHOD_ALIAS_COLUMN_ID = 3;
		public const int OBJECT_NAME_COLUMN_ID = 4;
		/// <summary>
		/// RESULT_SCHEMA and RESULT_FORMAT each have a _DESC neighbour one ordinal higher: 5 with
		/// 6, and 7 with 8.
		/// </summary>
		public const int RESULT_SCHEMA_COLUMN_ID = 5;
		public const int RESULT_SCHEMA_DESC_COLUMN_ID = 6;
		public const int RESULT_FORMAT_COLUMN_ID = 7;
		public const int RESULT_FORMAT_DESC_COLUMN_ID = 8;
	}
	#endregion
}
