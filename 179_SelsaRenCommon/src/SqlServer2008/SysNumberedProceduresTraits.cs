/*
 * Holds compile-time constants for the sys.numbered_procedures view: names, an object id, the type
 * code "V", four false flags and three column ids.
 */
namespace SelsaRen.Common.SqlServer2008
{
	/// <summary>
	/// 					Metadata for sys.numbered_procedures
	/// This metadata describes the sys.numbered_procedures TABLE_VALUED database object.
	/// 				
	/// </summary>
	public static class SysNumberedProceduresTraits
	{
		/// <summary>
		/// FULL_NAME is the bracketed form of SCHEMA plus NAME.
		/// </summary>
		public const string FULL_NAME = "[sys].[numbered_procedures]";
		public const int ID = -418;

		public const string SCHEMA = "sys";
		public const string NAME = "numbered_procedures";
		public const string TYPE = "V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// Ids are 1-based, so DEFINITION_COLUMN_ID 3 is zero-based ordinal 2.
		/// </summary>
		public const int OBJECT_ID_COLUMN_ID = 1;
		public const int PROCEDURE_NUMBER_COLUMN_ID = 2;
		public const int DEFINITION_COLUMN_ID = 3;
	}
}
