/*
 * Names the sys.column_encryption_keys view and lists its four column ordinals, with NAME first
 * and MODIFY_DATE last.
 */
#pragma warning disable 1591

namespace SelsaRen.Common.SqlServer2016
{
	public static partial class SysColumnEncryptionKeysTraits
	{
		public const string FULL_NAME = "[sys].[column_encryption_keys]";
		public const int ID = -563;
		public const string SCHEMA = "sys";
		public const string NAME = "column_encryption_keys";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// Ordinals belong to one view only: NAME is 1 here but 2 in SysColumnsTraits.
		/// </summary>
		public const int NAME_COLUMN_ID = 1;
		public const int COLUMN_ENCRYPTION_KEY_ID_COLUMN_ID = 2;
		public const int CREATE_DATE_COLUMN_ID = 3;
		public const int MODIFY_DATE_COLUMN_ID = 4;
	} // class SysColumnEncryptionKeysTraits
} // namespace SelsaRen.Common.SqlServer2016

#pragma warning restore 1591
