/*
 * Constant metadata for the SQL Server system view [sys].[dm_os_stacks]: its name parts,
 * identifier, type code, kind flags and its three column positions.
 */
namespace SelsaRen.Common.SqlServer2016
{
  
    public static class SysDmOsStacksTraits
    {
        public const string FULL_NAME = "[sys].[dm_os_stacks]";
		public const int ID = -723800187;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_os_stacks";

		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// There are three positions, 1 to 3, and the stack address comes first.
		/// </summary>
		public const int STACK_ADDRESS_COLUMN_ID = 1;
		public const int FRAME_INDEX_COLUMN_ID = 2;
		public const int FRAME_ADDRESS_COLUMN_ID = 3;
	}
}
