/*
 * Constants for the INFORMATION_SCHEMA.PARAMETERS view: bracketed name, signed ID, type code,
 * flags and 1-based ordinals for 29 columns covering the owning routine, the parameter's mode and
 * name, its data type details, interval, user-defined type and scope.
 */
using System.Xml.Serialization;

using SelsaRen.Common;

namespace SelsaRen.Common.SqlServer2005
{
	public static class InformationSchemaParametersTraits
	{
		public const string FULL_NAME = "[INFORMATION_SCHEMA].[PARAMETERS]";
		public const int ID = -435799990;
		public const string SCHEMA = "INFORMATION_SCHEMA";
		public const string NAME = "PARAMETERS";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// SPECIFIC_* at 1 to 3 identify the routine that owns the parameter; ORDINAL_POSITION at 4
		/// orders parameters within it.
		/// </summary>
		public const int SPECIFIC_CATALOG_COLUMN_ID = 1;
		public const int SPECIFIC_SCHEMA_COLUMN_ID = 2;
		public const int SPECIFIC_NAME_COLUMN_ID = 3;
		public const int ORDINAL_POSITION_COLUMN_ID = 4;
		public const int PARAMETER_MODE_COLUMN_ID = 5;
		public const int IS_RESULT_COLUMN_ID = 6;
		public const int AS_LOCATOR_COLUMN_ID = 7;
		/// <summary>
		/// PARAMETER_NAME is at 8, after mode, result and locator flags, so name and type are not
		/// adjacent to the routine identity.
		/// </summary>
		public const int PARAMETER_NAME_COLUMN_ID = 8;
		public const int DATA_TYPE_COLUMN_ID = 9;
		public const int CHARACTER_MAXIMUM_LENGTH_COLUMN_ID = 10;
		public const int CHARACTER_OCTET_LENGTH_COLUMN_ID = 11;
		/// <summary>
		/// Collation (12 to 14) precedes character set (15 to 17) here, as in DOMAINS and ROUTINES,
		/// but unlike COLUMNS and ROUTINE_COLUMNS.
		/// </summary>
		public const int COLLATION_CATALOG_COLUMN_ID = 12;
		public const int COLLATION_SCHEMA_COLUMN_ID = 13;
		public const int COLLATION_NAME_COLUMN_ID = 14;
		public const int CHARACTER_SET_CATALOG_COLUMN_ID = 15;
		public const int CHARACTER_SET_SCHEMA_COLUMN_ID = 16;
		public const int CHARACTER_SET_NAME_COLUMN_ID = 17;
		/// <summary>
		/// Precision, radix, scale and datetime precision take 18 to 21, and the interval pair 22
		/// and 23.
		/// </summary>
		public const int NUMERIC_PRECISION_COLUMN_ID = 18;
		public const int NUMERIC_PRECISION_RADIX_COLUMN_ID = 19;
		public const int NUMERIC_SCALE_COLUMN_ID = 20;
		public const int DATETIME_PRECISION_COLUMN_ID = 21;
		public const int INTERVAL_TYPE_COLUMN_ID = 22;
		public const int INTERVAL_PRECISION_COLUMN_ID = 23;
		/// <summary>
		/// User-defined type and scope triples fill 24 to 29; SCOPE_NAME at 29 is the last, so 29
		/// is the column count.
		/// </summary>
		public const int USER_DEFINED_TYPE_CATALOG_COLUMN_ID = 24;
		public const int USER_DEFINED_TYPE_SCHEMA_COLUMN_ID = 25;
		public const int USER_DEFINED_TYPE_NAME_COLUMN_ID = 26;
		public const int SCOPE_CATALOG_COLUMN_ID = 27;
		public const int SCOPE_SCHEMA_COLUMN_ID = 28;
		public const int SCOPE_NAME_COLUMN_ID = 29;
    }
}
