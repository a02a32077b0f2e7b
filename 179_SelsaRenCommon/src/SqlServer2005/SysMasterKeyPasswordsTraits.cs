namespace SelsaRen.Common.SqlServer2005
{
	using System.Diagnostics.CodeAnalysis;
	
	/// The minimal metadata of the [sys].[master_key_passwords] system view.
	public static class SysMasterKeyPasswordsTraits
	{
		/// The qualified name of the system view.
		public const string FULL_NAME = "[sys].[master_key_passwords]";
		/// The ID of the system view.
		public const int ID = -243;
		/// The schema of the system view.
		public const string SCHEMA = "sys";
		/// The name of the system view.
		public const string NAME = "master_key_passwords";
		/// The type of the system view.
		public const string TYPE = "V";
		/// Whether the system view is a system table.
		public const bool IS_SYSTEM_TABLE = false;
		/// Whether the system view is a table.
		public const bool IS_TABLE = false;
		/// Whether the system view is a fake table.
		public const bool IS_FAKE_TABLE = false;
		/// Whether the system view is a table function.
		public const bool IS_TABLE_FUNCTION = false;
		
		/// The column ID for the [credential_id] column.
		public const int CREDENTIAL_ID_COLUMN_ID = 1;
		/// The column ID for the [family_guid] column.
		public const int FAMILY_GUID_COLUMN_ID = 2;
	}
}
