namespace SelsaRen.Common.SqlServer2005
{
	/// <summary>
	/// Returns stack information for all SQLOS controllers and for all commands that are in the SQLOS sys.dm_os_memory_objects table.
	/// </summary>
	public static class SysDmOsStacksTraits
	{
/// <summary>
/// Title: sys.dm_os_stacks (Transact-SQL)
/// URI: http://msdn.microsoft.com/en-us/library/ms191644.aspx
/// 
/// Requires VIEW SERVER STATE permission.
/// </summary>
		public const string FULL_NAME = "[sys].[dm_os_stacks]";
		/// <summary>
		/// This ID identifies this view only.
		/// </summary>
		public const int ID = -723800187;
		public const string SCHEMA = "sys"; 
		public const string NAME = "dm_os_stacks"; 
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int STACK_ADDRESS_COLUMN_ID = 1;
		/// <summary>
		/// The frame index orders the frames of one stack, so rows with the same stack address must
		/// be sorted by this column to rebuild the stack.
		/// </summary>
		public const int FRAME_INDEX_COLUMN_ID = 2;
		public const int FRAME_ADDRESS_COLUMN_ID = 3;
	} //class SysDmOsStacksTraits
} //namespace
