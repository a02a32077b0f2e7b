/*
 * Constants for the [sys].[numbered_procedures] view: three ordinals, with object_id and
 * procedure_number at 1 and 2 as in the numbered procedure parameter traits, and definition at 3.
 */
namespace SelsaRen.Common.SqlServer2016 {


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
		public const int OBJECT_ID_COLUMN_ID = 1;
		public const int PROCEDURE_NUMBER_COLUMN_ID = 2;
		public const int DEFINITION_COLUMN_ID = 3;

    }
}
