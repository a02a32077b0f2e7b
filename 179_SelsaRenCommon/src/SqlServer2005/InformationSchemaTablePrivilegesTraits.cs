/*
 * Constants for the INFORMATION_SCHEMA.TABLE_PRIVILEGES view: bracketed name, signed ID, type
 * code, flags and ordinals for seven columns, grantor and grantee, table identity, privilege type
 * and grantability.
 */
using System.Xml.Serialization;

using SelsaRen.Common;

namespace SelsaRen.Common.SqlServer2005
{
	public static class InformationSchemaTablePrivilegesTraits
	{
		public const string FULL_NAME = "[INFORMATION_SCHEMA].[TABLE_PRIVILEGES]";
		public const int ID = -1072372588;
		public const string SCHEMA = "INFORMATION_SCHEMA";
		public const string NAME = "TABLE_PRIVILEGES";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int GRANTOR_COLUMN_ID = 1;
		public const int GRANTEE_COLUMN_ID = 2;
		public const int TABLE_CATALOG_COLUMN_ID = 3;
		public const int TABLE_SCHEMA_COLUMN_ID = 4;
		public const int TABLE_NAME_COLUMN_ID = 5;
		/// <summary>
		/// Without a COLUMN_NAME column, PRIVILEGE_TYPE is 6 and IS_GRANTABLE 7 here, one less than
		/// in COLUMN_PRIVILEGES, though ordinals 1 to 5 match.
		/// </summary>
		public const int PRIVILEGE_TYPE_COLUMN_ID = 6;
		public const int IS_GRANTABLE_COLUMN_ID = 7;
    }
}
