/*
 * Constants that name the [sys].[function_order_columns] view and give its four column ordinals,
 * numbered from 1.
 */
namespace SelsaRen.Common.SqlServer2016 {


    public static class SysFunctionOrderColumnsTraits {

		public const string FULL_NAME = "[sys].[function_order_columns]";
 		public const int ID = -496;
 		public const string SCHEMA = "sys";
 		public const string NAME = "function_order_columns";
 		public const string TYPE = "V";
 		public const bool IS_SYSTEM_TABLE = false;
 		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int OBJECT_ID_COLUMN_ID = 1;
		public const int ORDER_COLUMN_ID_COLUMN_ID = 2;
		/// <summary>
		/// Every ordinal constant ends in _COLUMN_ID, so the one for column_id reads
		/// COLUMN_ID_COLUMN_ID; its value 3 is a position, not an id.
		/// </summary>
		public const int COLUMN_ID_COLUMN_ID = 3;
		public const int IS_DESCENDING_COLUMN_ID = 4;

    }
}
