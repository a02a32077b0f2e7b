/*
 * Constants for [sys].[sysobjvalues], object ID 60: six columns by ID from VALCLASS (1) through
 * IMAGEVAL (6), plus schema, name, type code and flags. It has no ID_COLUMN_ID; OBJID is column 2.
 */
namespace SelsaRen.Common.SqlServer2005
{
	public static class SysSysobjvaluesTraits
	{
		public const string FULL_NAME = "[sys].[sysobjvalues]";

		public const int ID = 60;

		public const int IMAGEVAL_COLUMN_ID = 6;

		public const bool IS_FAKE_TABLE = true;

		public const bool IS_SYSTEM_TABLE = true;

		public const bool IS_TABLE = true;

		public const bool IS_TABLE_FUNCTION = true;

		public const string NAME = "sysobjvalues";

		public const int OBJID_COLUMN_ID = 2;

		public const string SCHEMA = "sys";

		public const int SUBOBJID_COLUMN_ID = 3;

		public const string TYPE = "S";

		public const int VALCLASS_COLUMN_ID = 1;

		public const int VALNUM_COLUMN_ID = 4;

		public const int VALUE_COLUMN_ID = 5;
	}
}
