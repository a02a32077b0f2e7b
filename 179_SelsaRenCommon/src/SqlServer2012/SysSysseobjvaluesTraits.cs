/*
 * Constants for sys.sysseobjvalues, an "S" object with ID 9 and all four flags true, plus 1-based
 * positions for its six columns, VALCLASS at 1 through IMAGEVAL at 6.
 */
namespace SelsaRen.Common.SqlServer2012
{
   public static class SysSysseobjvaluesTraits
   {
       public const string FULL_NAME = "[sys].[sysseobjvalues]";
       public const int ID = 9;
       public const string SCHEMA = "sys";
       public const string NAME = "sysseobjvalues";
       public const string TYPE = "S";
       public const bool IS_SYSTEM_TABLE = true;
       public const bool IS_TABLE = true;
       public const bool IS_FAKE_TABLE = true;
       public const bool IS_TABLE_FUNCTION = true;

       public const int VALCLASS_COLUMN_ID = 1;

       public const int ID_COLUMN_ID = 2;

       public const int SUBID_COLUMN_ID = 3;

       public const int VALNUM_COLUMN_ID = 4;

       public const int VALUE_COLUMN_ID = 5;

       public const int IMAGEVAL_COLUMN_ID = 6;
   }
}
