/*
 * Constants for INFORMATION_SCHEMA.TABLES: the bracketed full name and its parts, the view type
 * code, four false flags, and 1-based ids for its four columns.
 */
namespace SelsaRen.Common.SqlServer2017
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

       /// <summary>
       /// Ids 1–4 are consecutive, so the last id equals the column count.
       /// </summary>
       public const int TABLE_CATALOG_COLUMN_ID = 1;
       public const int TABLE_SCHEMA_COLUMN_ID = 2;
       public const int TABLE_NAME_COLUMN_ID = 3;
       public const int TABLE_TYPE_COLUMN_ID = 4;
    }
}
