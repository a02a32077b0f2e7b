/*
 * Constants for the [sys].[numbered_procedure_parameters] view and its 11 column ordinals,
 * numbered from 1.
 */
namespace SelsaRen.Common.SqlServer2016 {


    public static class SysNumberedProcedureParametersTraits {

		public const string FULL_NAME = "[sys].[numbered_procedure_parameters]";
 		public const int ID = -419;
 		public const string SCHEMA = "sys";
 		public const string NAME = "numbered_procedure_parameters";
 		public const string TYPE = "V";
 		public const bool IS_SYSTEM_TABLE = false;
 		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int OBJECT_ID_COLUMN_ID = 1;
		/// <summary>
		/// procedure_number at 2 sits between object_id and name, and SysNumberedProceduresTraits
		/// uses the same ordinals 1 and 2 for these columns.
		/// </summary>
		public const int PROCEDURE_NUMBER_COLUMN_ID = 2;
		public const int NAME_COLUMN_ID = 3;
		public const int PARAMETER_ID_COLUMN_ID = 4;
		public const int SYSTEM_TYPE_ID_COLUMN_ID = 5;
		public const int USER_TYPE_ID_COLUMN_ID = 6;
		public const int MAX_LENGTH_COLUMN_ID = 7;
		public const int PRECISION_COLUMN_ID = 8;
		public const int SCALE_COLUMN_ID = 9;
		/// <summary>
		/// The two flags, is_output and is_cursor_ref, close the list at 10 and 11.
		/// </summary>
		public const int IS_OUTPUT_COLUMN_ID = 10;
		public const int IS_CURSOR_REF_COLUMN_ID = 11;

    }
}
