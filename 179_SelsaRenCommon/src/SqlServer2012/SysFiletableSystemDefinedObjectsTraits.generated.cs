/*
 * Defines constants for the SQL Server view [sys].[filetable_system_defined_objects], whose two
 * columns are OBJECT_ID at 1 and PARENT_OBJECT_ID at 2.
 */
namespace SelsaRen.Common.SqlServer2012
{
	public static class SysFiletableSystemDefinedObjectsTraits
	{
		public const string FULL_NAME = "[sys].[filetable_system_defined_objects]";
		public const int ID = -517;
		public const string SCHEMA = "sys";
		public const string NAME = "filetable_system_defined_objects";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE        = false;
		public const bool IS_FAKE_TABLE   = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int OBJECT_ID_COLUMN_ID = 1;
		public const int PARENT_OBJECT_ID_COLUMN_ID = 2;
	}
}
