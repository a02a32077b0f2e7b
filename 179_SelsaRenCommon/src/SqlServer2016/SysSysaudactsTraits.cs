/*
 * Describes the system table [sys].[sysaudacts] with const identity values, type code S with all
 * four flags true, and the positions of its seven columns.
 */
namespace SelsaRen.Common.SqlServer2016
{
	public static class SysSysaudactsTraits
	{
		public const string FULL_NAME = @"[sys].[sysaudacts]";
		public const int ID = 59;
		public const string SCHEMA = @"sys";
		public const string NAME = @"sysaudacts";
		public const string TYPE = @"S";
		public const bool IS_SYSTEM_TABLE = true;
		public const bool IS_TABLE = true;
		public const bool IS_FAKE_TABLE = true;
		public const bool IS_TABLE_FUNCTION = true;

		public const int CLASS_COLUMN_ID = 1;
		/// <summary>
		/// A column position, 2, distinct from the ID constant 59 that identifies the table itself.
		/// </summary>
		public const int ID_COLUMN_ID = 2;
		public const int SUBID_COLUMN_ID = 3;
		public const int GRANTEE_COLUMN_ID = 4;
		public const int AUDIT_SPEC_ID_COLUMN_ID = 5;
		public const int TYPE_COLUMN_ID = 6;
		public const int STATE_COLUMN_ID = 7;
	}
}
