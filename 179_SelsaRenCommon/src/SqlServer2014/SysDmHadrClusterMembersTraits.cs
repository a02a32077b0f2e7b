/*
 * Constants for [sys].[dm_hadr_cluster_members]: its name parts, ID, view type code, four false
 * flags and six column ordinals.
 */
namespace SelsaRen.Common.SqlServer2014
{
	public static class SysDmHadrClusterMembersTraits
	{
		/// <summary>
		/// Joins the bracketed SCHEMA and NAME with a dot.
		/// </summary>
		public const string FULL_NAME = "[sys].[dm_hadr_cluster_members]";
		public const int ID = -661340934;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_hadr_cluster_members";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int MEMBER_NAME_COLUMN_ID = 1;
		/// <summary>
		/// Both type and state codes sit next to their _DESC columns, at 2 and 3 and at 4 and 5.
		/// </summary>
		public const int MEMBER_TYPE_COLUMN_ID = 2;
		public const int MEMBER_TYPE_DESC_COLUMN_ID = 3;
		public const int MEMBER_STATE_COLUMN_ID = 4;
		public const int MEMBER_STATE_DESC_COLUMN_ID = 5;
		public const int NUMBER_OF_QUORUM_VOTES_COLUMN_ID = 6;
	}
}
