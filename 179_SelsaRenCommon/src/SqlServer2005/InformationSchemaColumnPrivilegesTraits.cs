/*
 * Constants identifying the INFORMATION_SCHEMA.COLUMN_PRIVILEGES view and the 1-based positions of
 * its eight columns, grantor and grantee first, then the table and column, then the privilege.
 */
using System.Xml.Serialization;

using SelsaRen.Common;

namespace SelsaRen.Common.SqlServer2005
{
	public static class InformationSchemaColumnPrivilegesTraits
	{
		public const string FULL_NAME = "[INFORMATION_SCHEMA].[COLUMN_PRIVILEGES]";
		public const int ID = -122239902;
		public const string SCHEMA = "INFORMATION_SCHEMA";
		public const string NAME = "COLUMN_PRIVILEGES";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// If rows are read through a zero-based ordinal API, subtract one from these values:
		/// GRANTEE_COLUMN_ID 2 becomes index 1.
		/// </summary>
		public const int GRANTOR_COLUMN_ID = 1;
		public const int GRANTEE_COLUMN_ID = 2;
		public const int TABLE_CATALOG_COLUMN_ID = 3;
		public const int TABLE_SCHEMA_COLUMN_ID = 4;
		public const int TABLE_NAME_COLUMN_ID = 5;
		public const int COLUMN_NAME_COLUMN_ID = 6;
		public const int PRIVILEGE_TYPE_COLUMN_ID = 7;
		public const int IS_GRANTABLE_COLUMN_ID = 8;
    }
}
