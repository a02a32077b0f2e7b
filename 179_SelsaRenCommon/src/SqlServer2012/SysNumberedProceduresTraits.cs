/*
 * Defines constants for the [sys].[numbered_procedures] view: its naming values, ID, type code
 * "V", four false flags, and three column ordinals.
 */
namespace SelsaRen.Common.SqlServer2012 {

	/// <summary>
	/// Constants that represent the object info for [sys].[numbered_procedures] view. 
	/// </summary>
	public static class SysNumberedProceduresTraits {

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
		/// There are three contiguous ordinals, and DEFINITION is the last column at 3.
		/// </summary>
		public const int OBJECT_ID_COLUMN_ID = 1;
		public const int PROCEDURE_NUMBER_COLUMN_ID = 2;
		public const int DEFINITION_COLUMN_ID = 3;
	}
}
