/*
 * Constant metadata for the SQL Server system view [sys].[dm_os_sublatches]: its name parts,
 * identifier, type code, kind flags and its three column positions.
 */
namespace SelsaRen.Common.SqlServer2016
{
  
    public static class SysDmOsSublatchesTraits
    {
        public const string FULL_NAME = "[sys].[dm_os_sublatches]";
		public const int ID = -824946312;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_os_sublatches";

		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// There are three positions, 1 to 3, with the superlatch address at 1 and the partition at
		/// 3.
		/// </summary>
		public const int SUPERLATCH_ADDRESS_COLUMN_ID = 1;
		public const int SUBLATCH_ADDRESS_COLUMN_ID = 2;
		public const int PARTITION_ID_COLUMN_ID = 3;
	}
}
