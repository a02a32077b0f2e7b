/*
 * Constants for the INFORMATION_SCHEMA.COLUMNS view: bracketed name, ID, type code, flags, and
 * 1-based ordinals for 23 columns grouped as table identity, column basics, type sizes, character
 * set, collation and domain.
 */
using System.Xml.Serialization;

using SelsaRen.Common;

namespace SelsaRen.Common.SqlServer2005
{
	public static class InformationSchemaColumnsTraits
	{
		public const string FULL_NAME = "[INFORMATION_SCHEMA].[COLUMNS]";
		/// <summary>
		/// ID is a signed int and is negative here; code comparing it must keep the sign rather
		/// than treat it as unsigned.
		/// </summary>
		public const int ID = -883068723;
		public const string SCHEMA = "INFORMATION_SCHEMA";
		public const string NAME = "COLUMNS";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// Ordinals 1 to 3 locate the owning table by catalog, schema and name; together with
		/// COLUMN_NAME at 4 they identify one column row.
		/// </summary>
		public const int TABLE_CATALOG_COLUMN_ID = 1;
		public const int TABLE_SCHEMA_COLUMN_ID = 2;
		public const int TABLE_NAME_COLUMN_ID = 3;
		public const int COLUMN_NAME_COLUMN_ID = 4;
		public const int ORDINAL_POSITION_COLUMN_ID = 5;
		public const int COLUMN_DEFAULT_COLUMN_ID = 6;
		public const int IS_NULLABLE_COLUMN_ID = 7;
		public const int DATA_TYPE_COLUMN_ID = 8;
		/// <summary>
		/// Character lengths sit at 9 and 10 and numeric precision, radix and scale at 11 to 13, so
		/// a type-detail reader spans ordinals 9 through 14.
		/// </summary>
		public const int CHARACTER_MAXIMUM_LENGTH_COLUMN_ID = 9;
		public const int CHARACTER_OCTET_LENGTH_COLUMN_ID = 10;
		public const int NUMERIC_PRECISION_COLUMN_ID = 11;
		public const int NUMERIC_PRECISION_RADIX_COLUMN_ID = 12;
		public const int NUMERIC_SCALE_COLUMN_ID = 13;
		public const int DATETIME_PRECISION_COLUMN_ID = 14;
		/// <summary>
		/// In this class the character set block (15 to 17) comes before collation (18 to 20);
		/// other classes in this namespace order these differently, so ordinals cannot be copied
		/// between them.
		/// </summary>
		public const int CHARACTER_SET_CATALOG_COLUMN_ID = 15;
		public const int CHARACTER_SET_SCHEMA_COLUMN_ID = 16;
		public const int CHARACTER_SET_NAME_COLUMN_ID = 17;
		public const int COLLATION_CATALOG_COLUMN_ID = 18;
		public const int COLLATION_SCHEMA_COLUMN_ID = 19;
		public const int COLLATION_NAME_COLUMN_ID = 20;
		/// <summary>
		/// Domain columns close the list at 21 to 23, making 23 the column count.
		/// </summary>
		public const int DOMAIN_CATALOG_COLUMN_ID = 21;
		public const int DOMAIN_SCHEMA_COLUMN_ID = 22;
		public const int DOMAIN_NAME_COLUMN_ID = 23;
    }
}
