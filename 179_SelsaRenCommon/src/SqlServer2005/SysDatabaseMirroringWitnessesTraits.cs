/*
 * Carries name, type and column-ordinal constants for sys.database_mirroring_witnesses, a view
 * whose 11 columns are numbered 1 to 11.
 */
namespace SelsaRen.Common.SqlServer2005
{
	/// <summary>
	/// Facade to SysDatabaseMirroringWitnesses object.
	/// </summary>
	public static class SysDatabaseMirroringWitnessesTraits
	{
		/// <summary>
		/// Bracket quoting on each part lets this text stand as a T-SQL identifier as it is, and it
		/// must match SCHEMA and NAME below.
		/// </summary>
		public const string FULL_NAME = "[sys].[database_mirroring_witnesses]";
		public const int ID = -214;
		public const string SCHEMA = "sys";
		public const string NAME = "database_mirroring_witnesses";
		public const string TYPE = "V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		#region Column trait constants
		public const int DATABASE_NAME_COLUMN_ID = 1;
		public const int PRINCIPAL_SERVER_NAME_COLUMN_ID = 2;
		public const int MIRROR_SERVER_NAME_COLUMN_ID = 3;
		public const int SAFETY_LEVEL_COLUMN_ID = 4;
		public const int SAFETY_LEVEL_DESC_COLUMN_ID = 5;
		public const int SAFETY_SEQUENCE_NUMBER_COLUMN_ID = 6;
		public const int ROLE_SEQUENCE_NUMBER_COLUMN_ID = 7;
		public const int MIRRORING_GUID_COLUMN_ID = 8;
		public const int FAMILY_GUID_COLUMN_ID = 9;
		/// <summary>
		/// IS_SUSPENDED and its sequence number sit side by side at 10 and 11, and 11 is the last
		/// ordinal of the view.
		/// </summary>
		public const int IS_SUSPENDED_COLUMN_ID = 10;
		public const int IS_SUSPENDED_SEQUENCE_NUMBER_COLUMN_ID = 11;
		#endregion Column trait constants
	}
}
