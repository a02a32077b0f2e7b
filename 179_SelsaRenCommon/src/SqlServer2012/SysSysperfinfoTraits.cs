/*
 * Holds compile-time constants for the sys.sysperfinfo view: its bracket-quoted full name, object
 * ID, schema, name and type code, four classification flags that are all false, and the 1-based
 * position of each of its five columns.
 */
namespace SelsaRen.Common.SqlServer2012
{
   public static class SysSysperfinfoTraits
   {
       public const string FULL_NAME = "[sys].[sysperfinfo]";
       public const int ID = -209;
       public const string SCHEMA = "sys";
       public const string NAME = "sysperfinfo";
       public const string TYPE = "V";
       public const bool IS_SYSTEM_TABLE = false;
       public const bool IS_TABLE = false;
       public const bool IS_FAKE_TABLE = false;
       public const bool IS_TABLE_FUNCTION = false;

       public const int OBJECT_NAME_COLUMN_ID = 1;

       public const int COUNTER_NAME_COLUMN_ID = 2;

       public const int INSTANCE_NAME_COLUMN_ID = 3;

       public const int CNTR_VALUE_COLUMN_ID = 4;

       public const int CNTR_TYPE_COLUMN_ID = 5;
   }
}
