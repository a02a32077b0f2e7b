namespace SelsaRen.Common.SqlServer2005
{
	using System.Diagnostics.CodeAnalysis;
	
	/// The minimal metadata of the [sys].[key_encryptions] system view.
	public static class SysKeyEncryptionsTraits
	{
		/// The qualified name of the system view.
		public const string FULL_NAME = "[sys].[key_encryptions]";
		/// The ID of the system view.
		public const int ID = -465;
		/// The schema of the system view.
		public const string SCHEMA = "sys";
		/// The name of the system view.
		public const string NAME = "key_encryptions";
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
		
		/// The column ID for the [key_id] column.
		public const int KEY_ID_COLUMN_ID = 1;
		/// The column ID for the [thumbprint] column.
		public const int THUMBPRINT_COLUMN_ID = 2;
		/// The column ID for the [crypt_type] column.
		public const int CRYPT_TYPE_COLUMN_ID = 3;
		/// The column ID for the [crypt_type_desc] column.
		public const int CRYPT_TYPE_DESC_COLUMN_ID = 4;
		/// The column ID for the [crypt_property] column.
		public const int CRYPT_PROPERTY_COLUMN_ID = 5;
	}
}
