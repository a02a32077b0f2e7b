/*
 * Holds the identity constants of the sys.database_mirroring_witnesses catalog view and the
 * ordinals of its 13 columns, consecutive from 1.
 */
namespace SelsaRen.Common.SqlServer2014
{
	public static class SysDatabaseMirroringWitnessesTraits
	{
		public const string FULL_NAME                = "[sys].[database_mirroring_witnesses]";
		public const int    ID                       = -214;
		public const string SCHEMA                   = "sys";
		public const string NAME                     = "database_mirroring_witnesses";
		public const string TYPE                     = "V";
		public const bool   IS_SYSTEM_TABLE          = false;
		public const bool   IS_TABLE                 = false;
		public const bool   IS_FAKE_TABLE            = false;
		public const bool   IS_TABLE_FUNCTION        = false;

		/// <summary>
		/// Unlike SysDatabaseMirroringTraits, which starts with DATABASE_ID, this view's first
		/// column is DATABASE_NAME. Its only column with the MIRRORING_ prefix is MIRRORING_GUID at
		/// 8.
		/// </summary>
		public const int DATABASE_NAME_COLUMN_ID                         = 1;
		public const int PRINCIPAL_SERVER_NAME_COLUMN_ID                = 2;
		public const int MIRROR_SERVER_NAME_COLUMN_ID                   = 3;
		public const int SAFETY_LEVEL_COLUMN_ID                          = 4;
		public const int SAFETY_LEVEL_DESC_COLUMN_ID                    = 5;
		/// <summary>
		/// SAFETY_SEQUENCE_NUMBER at 6 and ROLE_SEQUENCE_NUMBER at 7 come in the opposite order to
		/// the role and safety sequence columns of SysDatabaseMirroringTraits (7 and 10), so the
		/// two classes' ordinals cannot be mapped one to one.
		/// </summary>
		public const int SAFETY_SEQUENCE_NUMBER_COLUMN_ID                = 6;
		public const int ROLE_SEQUENCE_NUMBER_COLUMN_ID                  = 7;
		public const int MIRRORING_GUID_COLUMN_ID                        = 8;
		public const int FAMILY_GUID_COLUMN_ID                           = 9;
		public const int IS_SUSPENDED_COLUMN_ID                          = 10;
		public const int IS_SUSPENDED_SEQUENCE_NUMBER_COLUMN_ID          = 11;
		public const int PARTNER_SYNC_STATE_COLUMN_ID                    = 12;
		public const int PARTNER_SYNC_STATE_DESC_COLUMN_ID              = 13;
	}
}
