/*
 * Constants for sys.all_parameters: the bracketed full name and its parts, the view type code,
 * four flags that are all false, and 1-based ids for its 21 columns. There is no logic or state,
 * and callers inline the values at compile time.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysAllParametersTraits
    {
       public const string FULL_NAME = "[sys].[all_parameters]";
       public const int ID = -104;

       public const string SCHEMA = "sys";
       public const string NAME = "all_parameters";
       public const string TYPE = "V";

       public const bool IS_SYSTEM_TABLE = false;
       public const bool IS_TABLE = false;
       public const bool IS_FAKE_TABLE = false;
       public const bool IS_TABLE_FUNCTION = false;

       /// <summary>
       /// Ids 1–8 line up with the first eight ids of SysAllColumnsTraits, except that id 3 is
       /// PARAMETER_ID here rather than COLUMN_ID.
       /// </summary>
       public const int OBJECT_ID_COLUMN_ID = 1;
       public const int NAME_COLUMN_ID = 2;
       public const int PARAMETER_ID_COLUMN_ID = 3;
       public const int SYSTEM_TYPE_ID_COLUMN_ID = 4;
       public const int USER_TYPE_ID_COLUMN_ID = 5;
       public const int MAX_LENGTH_COLUMN_ID = 6;
       public const int PRECISION_COLUMN_ID = 7;
       public const int SCALE_COLUMN_ID = 8;
       public const int IS_OUTPUT_COLUMN_ID = 9;
       public const int IS_CURSOR_REF_COLUMN_ID = 10;
       public const int HAS_DEFAULT_VALUE_COLUMN_ID = 11;
       public const int IS_XML_DOCUMENT_COLUMN_ID = 12;
       public const int DEFAULT_VALUE_COLUMN_ID = 13;
       public const int XML_COLLECTION_ID_COLUMN_ID = 14;
       public const int IS_READONLY_COLUMN_ID = 15;
       public const int IS_NULLABLE_COLUMN_ID = 16;
       /// <summary>
       /// The encryption ids 17–21 cover the same five column names as SysAllColumnsTraits ids
       /// 28–32, shifted down by 11: ENCRYPTION_TYPE is 28 there and 17 here.
       /// </summary>
       public const int ENCRYPTION_TYPE_COLUMN_ID = 17;
       public const int ENCRYPTION_TYPE_DESC_COLUMN_ID = 18;
       public const int ENCRYPTION_ALGORITHM_NAME_COLUMN_ID = 19;
       public const int COLUMN_ENCRYPTION_KEY_ID_COLUMN_ID = 20;
       public const int COLUMN_ENCRYPTION_KEY_DATABASE_NAME_COLUMN_ID = 21;
    }
}
