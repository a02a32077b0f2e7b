/*
 * Constants identifying the INFORMATION_SCHEMA.TABLES view and the 1-based positions of its four
 * columns: catalog, schema and name of each table, then its table type.
 */
using System.Xml.Serialization;

using SelsaRen.Common;

namespace SelsaRen.Common.SqlServer2005
{
	public static class InformationSchemaTablesTraits
	{
		public const string FULL_NAME = "[INFORMATION_SCHEMA].[TABLES]";
		public const int ID = -157756449;
		public const string SCHEMA = "INFORMATION_SCHEMA";
		public const string NAME = "TABLES";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int TABLE_CATALOG_COLUMN_ID = 1;
		public const int TABLE_SCHEMA_COLUMN_ID = 2;
		public const int TABLE_NAME_COLUMN_ID = 3;
		/// <summary>
		/// TABLE_TYPE at 4 is last, after the three naming columns.
		/// </summary>
		public const int TABLE_TYPE_COLUMN_ID = 4;
    }
}
