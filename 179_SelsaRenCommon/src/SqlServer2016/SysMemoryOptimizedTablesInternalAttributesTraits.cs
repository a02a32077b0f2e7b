/*
 * Constants for the [sys].[memory_optimized_tables_internal_attributes] view and its five column
 * ordinals.
 */
namespace SelsaRen.Common.SqlServer2016 {


    public static class SysMemoryOptimizedTablesInternalAttributesTraits {

		public const string FULL_NAME = "[sys].[memory_optimized_tables_internal_attributes]";
 		public const int ID = -560;
 		public const string SCHEMA = "sys";
 		public const string NAME = "memory_optimized_tables_internal_attributes";
 		public const string TYPE = "V";
 		public const bool IS_SYSTEM_TABLE = false;
 		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// object_id (1) and xtp_object_id (2) are separate ordinals, type and its description
		/// follow at 3 and 4, and minor_id is last at 5.
		/// </summary>
		public const int OBJECT_ID_COLUMN_ID = 1;
		public const int XTP_OBJECT_ID_COLUMN_ID = 2;
		public const int TYPE_COLUMN_ID = 3;
		public const int TYPE_DESC_COLUMN_ID = 4;
		public const int MINOR_ID_COLUMN_ID = 5;

    }
}
