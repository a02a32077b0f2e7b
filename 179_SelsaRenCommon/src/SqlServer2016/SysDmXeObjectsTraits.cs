/*
 * Describes the system view [sys].[dm_xe_objects] as constants: identity fields first, then nine
 * column ordinals from NAME at 1 to TYPE_SIZE at 9.
 */
namespace SelsaRen.Common.SqlServer2016
{
	#region Traits

	public static class SysDmXeObjectsTraits
	{
		public const string FULL_NAME = "[sys].[dm_xe_objects]";
		/// <summary>
		/// C# copies const values into calling assemblies when they compile, so a change to ID or
		/// to any ordinal here reaches those callers only after they are rebuilt.
		/// </summary>
		public const int ID = -15918666;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_xe_objects";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int NAME_COLUMN_ID = 1;
		public const int OBJECT_TYPE_COLUMN_ID = 2;
		public const int PACKAGE_GUID_COLUMN_ID = 3;
		public const int DESCRIPTION_COLUMN_ID = 4;
		public const int CAPABILITIES_COLUMN_ID = 5;
		public const int CAPABILITIES_DESC_COLUMN_ID = 6;
		public const int TYPE_NAME_COLUMN_ID = 7;
		public const int TYPE_PACKAGE_GUID_COLUMN_ID = 8;
		public const int TYPE_SIZE_COLUMN_ID = 9;
	}
	#endregion
}
