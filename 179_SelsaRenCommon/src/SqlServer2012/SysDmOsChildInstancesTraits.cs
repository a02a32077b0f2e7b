/*
 * Compile-time constants for [sys].[dm_os_child_instances], type code "V", holding its bracketed
 * and split names, ID, four false flags and eight column ordinals.
 */
namespace SelsaRen.Common.SqlServer2012
{

	/// <summary>Static metadata and traits for [sys].[dm_os_child_instances]</summary>
	public static class SysDmOsChildInstancesTraits
	{
		public const string FULL_NAME = @"[sys].[dm_os_child_instances]";
		public const int ID = -592772559;
		public const string SCHEMA = @"sys";
		public const string NAME = @"dm_os_child_instances";
		public const string TYPE = @"V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// Ordinals run from 1 to 8 in declaration order with no gaps or repeats.
		/// OWNING_PRINCIPAL_SID and OWNING_PRINCIPAL_SID_BINARY are separate columns, at 2 and 3.
		/// </summary>
		public const int OWNING_PRINCIPAL_NAME_COLUMN_ID = 1;
		public const int OWNING_PRINCIPAL_SID_COLUMN_ID = 2;
		public const int OWNING_PRINCIPAL_SID_BINARY_COLUMN_ID = 3;
		public const int INSTANCE_NAME_COLUMN_ID = 4;
		public const int INSTANCE_PIPE_NAME_COLUMN_ID = 5;
		public const int OS_PROCESS_ID_COLUMN_ID = 6;
		public const int OS_PROCESS_CREATION_DATE_COLUMN_ID = 7;
		public const int HEART_BEAT_COLUMN_ID = 8;
	}
}
