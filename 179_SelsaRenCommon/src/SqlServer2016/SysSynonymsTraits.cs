/*
 * Describes the catalog view [sys].[synonyms] with const identity values and the positions of its
 * 13 columns.
 */
namespace SelsaRen.Common.SqlServer2016
{
	public static class SysSynonymsTraits
	{
		public const string FULL_NAME = @"[sys].[synonyms]";
		public const int ID = -420;
		public const string SCHEMA = @"sys";
		public const string NAME = @"synonyms";
		public const string TYPE = @"V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// Positions 1 to 12 match the service queues class column for column. BASE_OBJECT_NAME at
		/// 13 is the one synonym-specific column.
		/// </summary>
		public const int NAME_COLUMN_ID = 1;
		public const int OBJECT_ID_COLUMN_ID = 2;
		public const int PRINCIPAL_ID_COLUMN_ID = 3;
		public const int SCHEMA_ID_COLUMN_ID = 4;
		public const int PARENT_OBJECT_ID_COLUMN_ID = 5;
		public const int TYPE_COLUMN_ID = 6;
		public const int TYPE_DESC_COLUMN_ID = 7;
		public const int CREATE_DATE_COLUMN_ID = 8;
		public const int MODIFY_DATE_COLUMN_ID = 9;
		public const int IS_MS_SHIPPED_COLUMN_ID = 10;
		public const int IS_PUBLISHED_COLUMN_ID = 11;
		public const int IS_SCHEMA_PUBLISHED_COLUMN_ID = 12;
		public const int BASE_OBJECT_NAME_COLUMN_ID = 13;
	}
}
