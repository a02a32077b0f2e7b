/*
 * Holds compile-time constants for the sys.parameters view: quoted and split names, an object id,
 * the type code "V", four false flags and ids for 15 columns. There is nothing to initialise and
 * nothing runs.
 */
namespace SelsaRen.Common.SqlServer2008
{
	/// <summary>
	/// 					Metadata for sys.parameters
	/// This metadata describes the sys.parameters TABLE_VALUED database object.
	/// 				
	/// </summary>
	public static class SysParametersTraits
	{
		/// <summary>
		/// FULL_NAME repeats SCHEMA and NAME in bracketed form; all three must match.
		/// </summary>
		public const string FULL_NAME = "[sys].[parameters]";
		public const int ID = -393;

		public const string SCHEMA = "sys";
		public const string NAME = "parameters";
		public const string TYPE = "V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// Ids run 1 to 15 with no gaps. SysNumberedProcedureParametersTraits shifts the shared
		/// names up by one, so these ids cannot be swapped with its ids.
		/// </summary>
		public const int OBJECT_ID_COLUMN_ID = 1;
		public const int NAME_COLUMN_ID = 2;
		public const int PARAMETER_ID_COLUMN_ID = 3;
		public const int SYSTEM_TYPE_ID_COLUMN_ID = 4;
		public const int USER_TYPE_ID_COLUMN_ID = 5;
		public const int MAX_LENGTH_COLUMN_ID = 6;
		public const int PRECISION_COLUMN_ID = 7;
		public const int SCALE_COLUMN_ID = 8;
		public const int IS_OUTPUT_COLUMN_ID = 9;
		public const int IS_CURSOR_REF_COLUMN_ID = 10;
		public const int HAS_DEFAULT_VALUE_COLUMN_ID = 11;
		public const int IS_XML_DOCUMENT_COLUMN_ID = 12;
		public const int DEFAULT_VALUE_COLUMN_ID = 13;
		public const int XML_COLLECTION_ID_COLUMN_ID = 14;
		/// <summary>
		/// IS_READONLY_COLUMN_ID 15 is the last id, which is zero-based ordinal 14.
		/// </summary>
		public const int IS_READONLY_COLUMN_ID = 15;
	}
}
