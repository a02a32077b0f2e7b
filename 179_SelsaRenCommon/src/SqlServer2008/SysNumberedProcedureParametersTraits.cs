/*
 * Holds compile-time constants for the sys.numbered_procedure_parameters view: quoted and split
 * names, an object id, the type code "V", four false flags and ids for 11 columns. There is no
 * state or behaviour to set up.
 */
namespace SelsaRen.Common.SqlServer2008
{
	/// <summary>
	/// 					Metadata for sys.numbered_procedure_parameters
	/// This metadata describes the sys.numbered_procedure_parameters TABLE_VALUED database object.
	/// 				
	/// </summary>
	public static class SysNumberedProcedureParametersTraits
	{
		/// <summary>
		/// FULL_NAME must agree with SCHEMA and NAME; change them together.
		/// </summary>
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
		/// PROCEDURE_NUMBER sits at 2, so every id after it is one higher than the same-named
		/// column in SysParametersTraits. For example, IS_OUTPUT is 10 here and 9 there.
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
