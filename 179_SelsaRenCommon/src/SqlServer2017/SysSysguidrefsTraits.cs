/*
 * Constants for [sys].[sysguidrefs]: ID 78, type "S", all flags true, and ordinals 1 to 5 for
 * CLASS, ID, SUBID, GUID and STATUS.
 */
namespace SelsaRen.Common.SqlServer2017
{
	public static class SysSysguidrefsTraits
	{
		public const string FULL_NAME = "[sys].[sysguidrefs]";
		public const int ID = 78;
		public const string SCHEMA = "sys";
		public const string NAME = "sysguidrefs";
		public const string TYPE = "S";
		public const bool IS_SYSTEM_TABLE = true;
		public const bool IS_TABLE = true;
		public const bool IS_FAKE_TABLE = true;
		public const bool IS_TABLE_FUNCTION = true;
		public const int CLASS_COLUMN_ID = 1;
		/// <summary>
		/// ID_COLUMN_ID is 2 here, not 1 as in most classes that declare it, because CLASS comes
		/// first.
		/// </summary>
		public const int ID_COLUMN_ID = 2;
		public const int SUBID_COLUMN_ID = 3;
		public const int GUID_COLUMN_ID = 4;
		public const int STATUS_COLUMN_ID = 5;
	}
}
