/*
 * Constants for [sys].[sysfilegroups]: type "V", ID -142, with four column ordinals.
 */
namespace SelsaRen.Common.SqlServer2017
{
	public static class SysSysfilegroupsTraits
	{
		public const string FULL_NAME = "[sys].[sysfilegroups]";
		public const int ID = -142;
		public const string SCHEMA = "sys";
		public const string NAME = "sysfilegroups";
		public const string TYPE = "V";
		/// <summary>
		/// In the classes here, each type "V" object has a negative ID and all four flags false.
		/// Each type "S" object has a positive ID and all four flags true.
		/// </summary>
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int GROUPID_COLUMN_ID = 1;
		public const int ALLOCPOLICY_COLUMN_ID = 2;
		public const int STATUS_COLUMN_ID = 3;
		public const int GROUPNAME_COLUMN_ID = 4;
	}
}
