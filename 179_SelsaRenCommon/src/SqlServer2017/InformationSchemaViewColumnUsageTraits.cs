/*
 * Constants for INFORMATION_SCHEMA.VIEW_COLUMN_USAGE: the full name and its parts, the view type
 * code, four flags that are all false, and 1-based ids for seven columns.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class InformationSchemaViewColumnUsageTraits
    {
       public const string FULL_NAME = "[INFORMATION_SCHEMA].[VIEW_COLUMN_USAGE]";
       public const int ID = -729637661;

       public const string SCHEMA = "INFORMATION_SCHEMA";
       public const string NAME = "VIEW_COLUMN_USAGE";
       public const string TYPE = "V";

       public const bool IS_SYSTEM_TABLE = false;
       public const bool IS_TABLE = false;
       public const bool IS_FAKE_TABLE = false;
       public const bool IS_TABLE_FUNCTION = false;

       public const int VIEW_CATALOG_COLUMN_ID = 1;
       public const int VIEW_SCHEMA_COLUMN_ID = 2;
       public const int VIEW_NAME_COLUMN_ID = 3;
       /// <summary>
       /// The referenced table's ids 4–6 follow the view's ids 1–3, and COLUMN_NAME closes the list
       /// at 7.
       /// </summary>
       public const int TABLE_CATALOG_COLUMN_ID = 4;
       public const int TABLE_SCHEMA_COLUMN_ID = 5;
       public const int TABLE_NAME_COLUMN_ID = 6;
       public const int COLUMN_NAME_COLUMN_ID = 7;
    }
}
