/*
 * Constants for the INFORMATION_SCHEMA.SCHEMATA view: its bracketed name, signed ID, type code,
 * flags and 1-based ordinals for six columns, catalog and schema name at 1 and 2, owner at 3,
 * default character set at 4 to 6.
 */
using System.Xml.Serialization;

using SelsaRen.Common;

namespace SelsaRen.Common.SqlServer2005
{
	public static class InformationSchemaSchemataTraits
	{
		public const string FULL_NAME = "[INFORMATION_SCHEMA].[SCHEMATA]";
		public const int ID = -987659372;
		public const string SCHEMA = "INFORMATION_SCHEMA";
		public const string NAME = "SCHEMATA";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int CATALOG_NAME_COLUMN_ID = 1;
		public const int SCHEMA_NAME_COLUMN_ID = 2;
		public const int SCHEMA_OWNER_COLUMN_ID = 3;
		/// <summary>
		/// Default character set catalog, schema and name take the last three ordinals, 4 to 6,
		/// with no gaps.
		/// </summary>
		public const int DEFAULT_CHARACTER_SET_CATALOG_COLUMN_ID = 4;
		public const int DEFAULT_CHARACTER_SET_SCHEMA_COLUMN_ID = 5;
		public const int DEFAULT_CHARACTER_SET_NAME_COLUMN_ID = 6;
    }
}
