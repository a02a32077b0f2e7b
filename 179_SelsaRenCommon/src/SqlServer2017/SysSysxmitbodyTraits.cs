/*
 * Constants for [sys].[sysxmitbody]: ID 87, type "S" with every flag true, and three column
 * ordinals.
 */
namespace SelsaRen.Common.SqlServer2017
{
	public static class SysSysxmitbodyTraits
	{
		public const string FULL_NAME = "[sys].[sysxmitbody]";
		public const int ID = 87;
		public const string SCHEMA = "sys";
		public const string NAME = "sysxmitbody";
		public const string TYPE = "S";
		public const bool IS_SYSTEM_TABLE = true;
		public const bool IS_TABLE = true;
		public const bool IS_FAKE_TABLE = true;
		public const bool IS_TABLE_FUNCTION = true;

		/// <summary>
		/// MSGREF, COUNT and MSGBODY take ordinals 1, 2 and 3 in that order.
		/// </summary>
		public const int MSGREF_COLUMN_ID = 1;
		public const int COUNT_COLUMN_ID = 2;
		public const int MSGBODY_COLUMN_ID = 3;
	}
}
