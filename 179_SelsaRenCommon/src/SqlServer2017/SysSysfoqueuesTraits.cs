/*
 * Constants for [sys].[sysfoqueues]: ID 79, type "S", all flags true, and ordinals 1 to 5 for ID,
 * LSN, EPOCH, CSN and CREATED.
 */
namespace SelsaRen.Common.SqlServer2017
{
	public static class SysSysfoqueuesTraits
	{
		public const string FULL_NAME = "[sys].[sysfoqueues]";
		public const int ID = 79;
		public const string SCHEMA = "sys";
		public const string NAME = "sysfoqueues";
		public const string TYPE = "S";
		public const bool IS_SYSTEM_TABLE = true;
		public const bool IS_TABLE = true;
		public const bool IS_FAKE_TABLE = true;
		public const bool IS_TABLE_FUNCTION = true;
		/// <summary>
		/// ID_COLUMN_ID 1 is a column position, not the object ID 79 declared above.
		/// </summary>
		public const int ID_COLUMN_ID = 1;
		public const int LSN_COLUMN_ID = 2;
		public const int EPOCH_COLUMN_ID = 3;
		public const int CSN_COLUMN_ID = 4;
		public const int CREATED_COLUMN_ID = 5;
	}
}
