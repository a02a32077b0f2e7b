/*
 * Describes the sys.security_predicates view by name, ID and type, and numbers its eight columns.
 * The predicate type and the operation each appear as a code column followed directly by its
 * description column.
 */
#pragma warning disable 1591

namespace SelsaRen.Common.SqlServer2016
{

	public static class SysSecurityPredicatesTraits
	{
		public const string FULL_NAME = "[sys].[security_predicates]";
		public const int ID = -558;
		public const string SCHEMA = "sys";
		public const string NAME = "security_predicates";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		// Columns
		public const int OBJECT_ID_COLUMN_ID = 1;
		/// <summary>
		/// Object ID at 1 and target object ID at 3 are separate positions, not two names for one
		/// column.
		/// </summary>
		public const int SECURITY_PREDICATE_ID_COLUMN_ID = 2;
		public const int TARGET_OBJECT_ID_COLUMN_ID = 3;
		public const int PREDICATE_DEFINITION_COLUMN_ID = 4;
		public const int PREDICATE_TYPE_COLUMN_ID = 5;
		public const int PREDICATE_TYPE_DESC_COLUMN_ID = 6;
		public const int OPERATION_COLUMN_ID = 7;
		public const int OPERATION_DESC_COLUMN_ID = 8;
	}

}
