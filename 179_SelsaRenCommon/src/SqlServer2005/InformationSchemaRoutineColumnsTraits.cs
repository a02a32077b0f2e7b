/*
 * Constants for the INFORMATION_SCHEMA.ROUTINE_COLUMNS view: bracketed name, signed ID, type code,
 * flags and 1-based ordinals for 23 columns.
 */
using System.Xml.Serialization;

using SelsaRen.Common;

namespace SelsaRen.Common.SqlServer2005
{
	public static class InformationSchemaRoutineColumnsTraits
	{
		public const string FULL_NAME = "[INFORMATION_SCHEMA].[ROUTINE_COLUMNS]";
		public const int ID = -986174672;
		public const string SCHEMA = "INFORMATION_SCHEMA";
		public const string NAME = "ROUTINE_COLUMNS";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// These 23 ordinals have the same names and values as in the COLUMNS class, from
		/// TABLE_CATALOG at 1 to DOMAIN_NAME at 23, so a reader written against one lines up with
		/// the other.
		/// </summary>
		public const int TABLE_CATALOG_COLUMN_ID = 1;
		public const int TABLE_SCHEMA_COLUMN_ID = 2;
		public const int TABLE_NAME_COLUMN_ID = 3;
		/// <summary>
		/// COLUMN_NAME at 4 and ORDINAL_POSITION at 5 follow the three TABLE_* fields, which here
		/// name the routine rather than a table.
		/// </summary>
		public const int COLUMN_NAME_COLUMN_ID = 4;
		public const int ORDINAL_POSITION_COLUMN_ID = 5;
		public const int COLUMN_DEFAULT_COLUMN_ID = 6;
		public const int IS_NULLABLE_COLUMN_ID = 7;
		public const int DATA_TYPE_COLUMN_ID = 8;
		public const int CHARACTER_MAXIMUM_LENGTH_COLUMN_ID = 9;
		public const int CHARACTER_OCTET_LENGTH_COLUMN_ID = 10;
		public const int NUMERIC_PRECISION_COLUMN_ID = 11;
		public const int NUMERIC_PRECISION_RADIX_COLUMN_ID = 12;
		public const int NUMERIC_SCALE_COLUMN_ID = 13;
		public const int DATETIME_PRECISION_COLUMN_ID = 14;
		/// <summary>
		/// Character set (15 to 17) precedes collation (18 to 20), matching COLUMNS but not
		/// DOMAINS, PARAMETERS or ROUTINES.
		/// </summary>
		public const int CHARACTER_SET_CATALOG_COLUMN_ID = 15;
		public const int CHARACTER_SET_SCHEMA_COLUMN_ID = 16;
		public const int CHARACTER_SET_NAME_COLUMN_ID = 17;
		public const int COLLATION_CATALOG_COLUMN_ID = 18;
		public const int COLLATION_SCHEMA_COLUMN_ID = 19;
		public const int COLLATION_NAME_COLUMN_ID = 20;
		public const int DOMAIN_CATALOG_COLUMN_ID = 21;
		public const int DOMAIN_SCHEMA_COLUMN_ID = 22;
		public const int DOMAIN_NAME_COLUMN_ID = 23;
    }
}
