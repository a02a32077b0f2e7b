/*
 * Constants identifying the INFORMATION_SCHEMA.KEY_COLUMN_USAGE view and 1-based ordinals for its
 * eight columns: constraint identity at 1 to 3, table at 4 to 6, then the column name and its
 * position in the key.
 */
using System.Xml.Serialization;

using SelsaRen.Common;

namespace SelsaRen.Common.SqlServer2005
{
	public static class InformationSchemaKeyColumnUsageTraits
	{
		public const string FULL_NAME = "[INFORMATION_SCHEMA].[KEY_COLUMN_USAGE]";
		public const int ID = -784887024;
		public const string SCHEMA = "INFORMATION_SCHEMA";
		public const string NAME = "KEY_COLUMN_USAGE";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// The first six ordinals name the same fields with the same values as in
		/// TABLE_CONSTRAINTS, so code reading those six can serve either view.
		/// </summary>
		public const int CONSTRAINT_CATALOG_COLUMN_ID = 1;
		public const int CONSTRAINT_SCHEMA_COLUMN_ID = 2;
		public const int CONSTRAINT_NAME_COLUMN_ID = 3;
		public const int TABLE_CATALOG_COLUMN_ID = 4;
		public const int TABLE_SCHEMA_COLUMN_ID = 5;
		public const int TABLE_NAME_COLUMN_ID = 6;
		public const int COLUMN_NAME_COLUMN_ID = 7;
		public const int ORDINAL_POSITION_COLUMN_ID = 8;
    }
}
