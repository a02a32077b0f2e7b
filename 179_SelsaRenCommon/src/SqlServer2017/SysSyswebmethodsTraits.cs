/*
 * Constants for [sys].[syswebmethods]: ID 57, type "S" with every flag true, and five column
 * ordinals.
 */
namespace SelsaRen.Common.SqlServer2017
{
	public static class SysSyswebmethodsTraits
	{
		public const string FULL_NAME = "[sys].[syswebmethods]";
		public const int ID = 57;
		public const string SCHEMA = "sys";
		public const string NAME = "syswebmethods";
		public const string TYPE = "S";
		public const bool IS_SYSTEM_TABLE = true;
		public const bool IS_TABLE = true;
		public const bool IS_FAKE_TABLE = true;
		public const bool IS_TABLE_FUNCTION = true;

		/// <summary>
		/// Ordinals run from ID at 1 to STATUS at 5, with NMSPACE, ALIAS and OBJNAME between them.
		/// </summary>
		public const int ID_COLUMN_ID = 1;
		public const int NMSPACE_COLUMN_ID = 2;
		public const int ALIAS_COLUMN_ID = 3;
		public const int OBJNAME_COLUMN_ID = 4;
		public const int STATUS_COLUMN_ID = 5;
	}
}
