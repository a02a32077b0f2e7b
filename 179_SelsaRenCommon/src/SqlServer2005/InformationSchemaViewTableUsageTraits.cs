/*
 * Constants for the INFORMATION_SCHEMA.VIEW_TABLE_USAGE view: its name, ID, type code, flags and
 * 1-based ordinals for six columns naming a view and a table it uses.
 */
using System.Xml.Serialization;

using SelsaRen.Common;

namespace SelsaRen.Common.SqlServer2005
{
	public static class InformationSchemaViewTableUsageTraits
	{
		public const string FULL_NAME = "[INFORMATION_SCHEMA].[VIEW_TABLE_USAGE]";
		public const int ID = -445705453;
		public const string SCHEMA = "INFORMATION_SCHEMA";
		public const string NAME = "VIEW_TABLE_USAGE";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// VIEW_* triple at 1 to 3 names the view; TABLE_* at 4 to 6 names the table, with no
		/// column-level entry.
		/// </summary>
		public const int VIEW_CATALOG_COLUMN_ID = 1;
		public const int VIEW_SCHEMA_COLUMN_ID = 2;
		public const int VIEW_NAME_COLUMN_ID = 3;
		public const int TABLE_CATALOG_COLUMN_ID = 4;
		public const int TABLE_SCHEMA_COLUMN_ID = 5;
		public const int TABLE_NAME_COLUMN_ID = 6;
    }
}
