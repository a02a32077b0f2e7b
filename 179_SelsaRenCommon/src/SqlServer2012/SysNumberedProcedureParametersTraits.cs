/*
 * Supplies constants for the [sys].[numbered_procedure_parameters] view: its bracketed and split
 * names, ID, type code "V", four flags that are all false, and eleven column ordinals. Each member
 * is const, so code that uses these values must be rebuilt to pick up any edit.
 */
namespace SelsaRen.Common.SqlServer2012 {

	/// <summary>
	/// Constants that represent the object info for [sys].[numbered_procedure_parameters] view. 
	/// </summary>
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

		/// <summary>
		/// The ordinals run from 1 to 11 with no gaps. OBJECT_ID is 1 and NAME is 3 here, so a
		/// position follows this view's own column order and cannot be assumed from the column
		/// name.
		/// </summary>
		public const int OBJECT_ID_COLUMN_ID = 1;
		public const int PROCEDURE_NUMBER_COLUMN_ID = 2;
		public const int NAME_COLUMN_ID = 3;
		public const int PARAMETER_ID_COLUMN_ID = 4;
		public const int SYSTEM_TYPE_ID_COLUMN_ID = 5;
		public const int USER_TYPE_ID_COLUMN_ID = 6;
		public const int MAX_LENGTH_COLUMN_ID = 7;
		public const int PRECISION_COLUMN_ID = 8;
		public const int SCALE_COLUMN_ID = 9;
		public const int IS_OUTPUT_COLUMN_ID = 10;
		public const int IS_CURSOR_REF_COLUMN_ID = 11;
	}
}
