/*
 * Constants for the INFORMATION_SCHEMA.DOMAINS view: bracketed name, signed ID, type code, flags
 * and 1-based ordinals for 17 columns describing a domain's identity, data type, sizes, collation,
 * character set, precision and default.
 */
using System.Xml.Serialization;

using SelsaRen.Common;

namespace SelsaRen.Common.SqlServer2005
{
	public static class InformationSchemaDomainsTraits
	{
		public const string FULL_NAME = "[INFORMATION_SCHEMA].[DOMAINS]";
		public const int ID = -1013821813;
		public const string SCHEMA = "INFORMATION_SCHEMA";
		public const string NAME = "DOMAINS";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// Domain identity takes 1 to 3 and DATA_TYPE 4, so type details begin at 5 here, not at 9
		/// as in the COLUMNS class.
		/// </summary>
		public const int DOMAIN_CATALOG_COLUMN_ID = 1;
		public const int DOMAIN_SCHEMA_COLUMN_ID = 2;
		public const int DOMAIN_NAME_COLUMN_ID = 3;
		public const int DATA_TYPE_COLUMN_ID = 4;
		public const int CHARACTER_MAXIMUM_LENGTH_COLUMN_ID = 5;
		public const int CHARACTER_OCTET_LENGTH_COLUMN_ID = 6;
		/// <summary>
		/// Collation (7 to 9) precedes character set (10 to 12) in this class, the opposite of
		/// COLUMNS, where character set is 15 to 17 and collation 18 to 20.
		/// </summary>
		public const int COLLATION_CATALOG_COLUMN_ID = 7;
		public const int COLLATION_SCHEMA_COLUMN_ID = 8;
		public const int COLLATION_NAME_COLUMN_ID = 9;
		public const int CHARACTER_SET_CATALOG_COLUMN_ID = 10;
		public const int CHARACTER_SET_SCHEMA_COLUMN_ID = 11;
		public const int CHARACTER_SET_NAME_COLUMN_ID = 12;
		public const int NUMERIC_PRECISION_COLUMN_ID = 13;
		public const int NUMERIC_PRECISION_RADIX_COLUMN_ID = 14;
		public const int NUMERIC_SCALE_COLUMN_ID = 15;
		public const int DATETIME_PRECISION_COLUMN_ID = 16;
		/// <summary>
		/// DOMAIN_DEFAULT is last at 17, which is also the number of columns described.
		/// </summary>
		public const int DOMAIN_DEFAULT_COLUMN_ID = 17;
    }
}
