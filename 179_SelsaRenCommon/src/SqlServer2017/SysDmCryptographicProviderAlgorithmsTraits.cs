/*
 * Constants for the sys.dm_cryptographic_provider_algorithms object and its four columns, with ids
 * 1 to 4.
 */
using SelsaRen.Common.SqlServer2017;

namespace SelsaRen.Common.SqlServer2017
{
	public static class SysDmCryptographicProviderAlgorithmsTraits
	{
		public const string FULL_NAME = "[sys].[dm_cryptographic_provider_algorithms]";
		public const int ID = -187523193;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_cryptographic_provider_algorithms";
		/// <summary>
		/// IF is the SQL Server type code for an inline table-valued function, while the
		/// sys.databases traits and most others here carry V for a view.
		/// </summary>
		public const string TYPE = "IF";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int ALGORITHM_ID_COLUMN_ID = 1;
		public const int ALGORITHM_TAG_COLUMN_ID = 2;
		public const int KEY_TYPE_COLUMN_ID = 3;
		public const int KEY_LENGTH_COLUMN_ID = 4;
	}
}
