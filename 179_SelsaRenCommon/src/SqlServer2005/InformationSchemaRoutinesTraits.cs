/*
 * Constants for the INFORMATION_SCHEMA.ROUTINES view: bracketed name, signed ID, "V" type code,
 * four flags and 1-based ordinals for 51 columns covering routine identity, module, return type
 * details, body, behavior flags and timestamps.
 */
using System.Xml.Serialization;

using SelsaRen.Common;

namespace SelsaRen.Common.SqlServer2005
{
	public static class InformationSchemaRoutinesTraits
	{
		public const string FULL_NAME = "[INFORMATION_SCHEMA].[ROUTINES]";
		public const int ID = -693561101;
		public const string SCHEMA = "INFORMATION_SCHEMA";
		public const string NAME = "ROUTINES";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// SPECIFIC_* (1 to 3) and ROUTINE_* (4 to 6) are separate triples; ROUTINE_TYPE follows at
		/// 7.
		/// </summary>
		public const int SPECIFIC_CATALOG_COLUMN_ID = 1;
		public const int SPECIFIC_SCHEMA_COLUMN_ID = 2;
		public const int SPECIFIC_NAME_COLUMN_ID = 3;
		public const int ROUTINE_CATALOG_COLUMN_ID = 4;
		public const int ROUTINE_SCHEMA_COLUMN_ID = 5;
		public const int ROUTINE_NAME_COLUMN_ID = 6;
		public const int ROUTINE_TYPE_COLUMN_ID = 7;
		/// <summary>
		/// Module and UDT triples take 8 to 13, so the return DATA_TYPE is at 14, not at 9 as in
		/// PARAMETERS.
		/// </summary>
		public const int MODULE_CATALOG_COLUMN_ID = 8;
		public const int MODULE_SCHEMA_COLUMN_ID = 9;
		public const int MODULE_NAME_COLUMN_ID = 10;
		public const int UDT_CATALOG_COLUMN_ID = 11;
		public const int UDT_SCHEMA_COLUMN_ID = 12;
		public const int UDT_NAME_COLUMN_ID = 13;
		public const int DATA_TYPE_COLUMN_ID = 14;
		/// <summary>
		/// Return type details follow: lengths 15 and 16, collation 17 to 19 before character set
		/// 20 to 22, then precision, radix, scale and datetime precision at 23 to 26.
		/// </summary>
		public const int CHARACTER_MAXIMUM_LENGTH_COLUMN_ID = 15;
		public const int CHARACTER_OCTET_LENGTH_COLUMN_ID = 16;
		public const int COLLATION_CATALOG_COLUMN_ID = 17;
		public const int COLLATION_SCHEMA_COLUMN_ID = 18;
		public const int COLLATION_NAME_COLUMN_ID = 19;
		public const int CHARACTER_SET_CATALOG_COLUMN_ID = 20;
		public const int CHARACTER_SET_SCHEMA_COLUMN_ID = 21;
		public const int CHARACTER_SET_NAME_COLUMN_ID = 22;
		public const int NUMERIC_PRECISION_COLUMN_ID = 23;
		public const int NUMERIC_PRECISION_RADIX_COLUMN_ID = 24;
		public const int NUMERIC_SCALE_COLUMN_ID = 25;
		public const int DATETIME_PRECISION_COLUMN_ID = 26;
		/// <summary>
		/// Interval pair at 27 and 28, then TYPE_UDT and SCOPE triples at 29 to 34.
		/// </summary>
		public const int INTERVAL_TYPE_COLUMN_ID = 27;
		public const int INTERVAL_PRECISION_COLUMN_ID = 28;
		public const int TYPE_UDT_CATALOG_COLUMN_ID = 29;
		public const int TYPE_UDT_SCHEMA_COLUMN_ID = 30;
		public const int TYPE_UDT_NAME_COLUMN_ID = 31;
		public const int SCOPE_CATALOG_COLUMN_ID = 32;
		public const int SCOPE_SCHEMA_COLUMN_ID = 33;
		public const int SCOPE_NAME_COLUMN_ID = 34;
		public const int MAXIMUM_CARDINALITY_COLUMN_ID = 35;
		public const int DTD_IDENTIFIER_COLUMN_ID = 36;
		/// <summary>
		/// ROUTINE_BODY and ROUTINE_DEFINITION sit together at 37 and 38; external name and
		/// language follow at 39 and 40.
		/// </summary>
		public const int ROUTINE_BODY_COLUMN_ID = 37;
		public const int ROUTINE_DEFINITION_COLUMN_ID = 38;
		public const int EXTERNAL_NAME_COLUMN_ID = 39;
		public const int EXTERNAL_LANGUAGE_COLUMN_ID = 40;
		public const int PARAMETER_STYLE_COLUMN_ID = 41;
		/// <summary>
		/// Behavior and call-related columns run from 41 to 49 with no gaps.
		/// </summary>
		public const int IS_DETERMINISTIC_COLUMN_ID = 42;
		public const int SQL_DATA_ACCESS_COLUMN_ID = 43;
		public const int IS_NULL_CALL_COLUMN_ID = 44;
		public const int SQL_PATH_COLUMN_ID = 45;
		public const int SCHEMA_LEVEL_ROUTINE_COLUMN_ID = 46;
		public const int MAX_DYNAMIC_RESULT_SETS_COLUMN_ID = 47;
		public const int IS_USER_DEFINED_CAST_COLUMN_ID = 48;
		public const int IS_IMPLICITLY_INVOCABLE_COLUMN_ID = 49;
		/// <summary>
		/// CREATED and LAST_ALTERED end the list at 50 and 51, so 51 is the column count.
		/// </summary>
		public const int CREATED_COLUMN_ID = 50;
		public const int LAST_ALTERED_COLUMN_ID = 51;
    }
}
