/*
 * Compile-time description of the view [sys].[sysconstraints], object ID -132, covering its names,
 * type code V, flags and seven column ordinals.
 */
namespace SelsaRen.Common.SqlServer2014
{
	public static class SysSysconstraintsTraits
	{
		public const string FULL_NAME = "[sys].[sysconstraints]";
		public const int ID = -132;
		public const string SCHEMA = "sys";
		public const string NAME = "sysconstraints";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		public const int CONSTID_COLUMN_ID = 1;
		public const int ID_COLUMN_ID = 2;
		public const int COLID_COLUMN_ID = 3;
		/// <summary>
		/// SPARE1 keeps its own ordinal, 4, so STATUS, ACTIONS and ERROR follow at 5 to 7.
		/// </summary>
		public const int SPARE1_COLUMN_ID = 4;
		public const int STATUS_COLUMN_ID = 5;
		public const int ACTIONS_COLUMN_ID = 6;
		public const int ERROR_COLUMN_ID = 7;
	}
}
