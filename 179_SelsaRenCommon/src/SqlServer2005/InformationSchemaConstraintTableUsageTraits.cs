/*
 * Constants for the INFORMATION_SCHEMA.CONSTRAINT_TABLE_USAGE view: name, ID, type code, flags and
 * ordinals for six columns, table identity first, constraint identity after.
 */
using System.Xml.Serialization;

using SelsaRen.Common;

namespace SelsaRen.Common.SqlServer2005
{
	public static class InformationSchemaConstraintTableUsageTraits
	{
		public const string FULL_NAME = "[INFORMATION_SCHEMA].[CONSTRAINT_TABLE_USAGE]";
		public const int ID = -136776973;
		public const string SCHEMA = "INFORMATION_SCHEMA";
		public const string NAME = "CONSTRAINT_TABLE_USAGE";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int TABLE_CATALOG_COLUMN_ID = 1;
		public const int TABLE_SCHEMA_COLUMN_ID = 2;
		public const int TABLE_NAME_COLUMN_ID = 3;
		/// <summary>
		/// With no COLUMN_NAME column, constraint ordinals start at 4 here rather than 5 as in
		/// CONSTRAINT_COLUMN_USAGE, although TABLE_* at 1 to 3 match.
		/// </summary>
		public const int CONSTRAINT_CATALOG_COLUMN_ID = 4;
		public const int CONSTRAINT_SCHEMA_COLUMN_ID = 5;
		public const int CONSTRAINT_NAME_COLUMN_ID = 6;
    }
}
