namespace SelsaRen.Common.SqlServer2005
{
	/// <summary>
	/// Returns the SUBLATCH_ADDRESSes for superlatches in sys.dm_os_memory_objects of the Microsoft SQL Server instance.
	/// </summary>
	public static class SysDmOsSublatchesTraits
	{
/// <summary>
/// Title: sys.dm_os_sublatches (Transact-SQL)
/// URI: http://msdn.microsoft.com/en-us/library/ms188686.aspx
/// 
/// Requires VIEW SERVER STATE permission.
/// </summary>
		public const string FULL_NAME = "[sys].[dm_os_sublatches]";
		/// <summary>
		/// This ID identifies this view only.
		/// </summary>
		public const int ID = -824946312;
		public const string SCHEMA = "sys"; 
		public const string NAME = "dm_os_sublatches"; 
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int SUPERLATCH_ADDRESS_COLUMN_ID = 1;
		public const int SUBLATCH_ADDRESS_COLUMN_ID = 2;
		/// <summary>
		/// The view has 3 columns. One superlatch at 1 can have many sublatch rows, told apart by
		/// the columns at 2 and 3.
		/// </summary>
		public const int PARTITION_ID_COLUMN_ID = 3;
	} //class SysDmOsSublatchesTraits
} //namespace
