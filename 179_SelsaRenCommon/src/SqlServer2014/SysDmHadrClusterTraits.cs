/*
 * Constants for [sys].[dm_hadr_cluster]: its name parts, ID, view type code, four false flags and
 * five column ordinals.
 */
namespace SelsaRen.Common.SqlServer2014
{
	public static class SysDmHadrClusterTraits
	{
		/// <summary>
		/// Built from the bracketed SCHEMA and NAME.
		/// </summary>
		public const string FULL_NAME = "[sys].[dm_hadr_cluster]";
		public const int ID = -951091328;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_hadr_cluster";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int CLUSTER_NAME_COLUMN_ID = 1;
		/// <summary>
		/// QUORUM_TYPE and QUORUM_STATE are each followed by their _DESC column, at 2 and 3 and at
		/// 4 and 5.
		/// </summary>
		public const int QUORUM_TYPE_COLUMN_ID = 2;
		public const int QUORUM_TYPE_DESC_COLUMN_ID = 3;
		public const int QUORUM_STATE_COLUMN_ID = 4;
		public const int QUORUM_STATE_DESC_COLUMN_ID = 5;
	}
}
