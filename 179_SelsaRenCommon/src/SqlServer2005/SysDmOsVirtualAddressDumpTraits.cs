namespace SelsaRen.Common.SqlServer2005
{
	/// <summary>
	/// Returns a dump of the virtual address space for the current process.
	/// </summary>
	public static class SysDmOsVirtualAddressDumpTraits
	{
/// <summary>
/// The sys.dm_os_virtual_address_dump Transact-SQL is a developer-review tool only.
/// Requires VIEW SERVER STATE permission.
/// </summary>
		public const string FULL_NAME = "[sys].[dm_os_virtual_address_dump]";
		/// <summary>
		/// This ID identifies this view only.
		/// </summary>
		public const int ID = -459990558;
		public const string SCHEMA = "sys"; 
		public const string NAME = "dm_os_virtual_address_dump"; 
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int REGION_BASE_ADDRESS_COLUMN_ID = 1;
		public const int REGION_ALLOCATION_BASE_ADDRESS_COLUMN_ID = 2;
		public const int REGION_ALLOCATION_PROTECTION_COLUMN_ID = 3;
		/// <summary>
		/// The region size at 4 is in bytes.
		/// </summary>
		public const int REGION_SIZE_IN_BYTES_COLUMN_ID = 4;
		public const int REGION_STATE_COLUMN_ID = 5;
		public const int REGION_CURRENT_PROTECTION_COLUMN_ID = 6;
		/// <summary>
		/// This is the last of the 7 columns.
		/// </summary>
		public const int REGION_TYPE_COLUMN_ID = 7;
	} //class SysDmOsVirtualAddressDumpTraits
} //namespace
