/*
 * Constants for sys.sysrowsetrefs, typed "S" with all four flags true, and 1-based positions for
 * its six columns; CLASS, OBJID and INDEXID come before ROWSETNUM, ROWSETID and STATUS.
 */
namespace SelsaRen.Common.SqlServer2012
{
   public static class SysSysrowsetrefsTraits
   {
       public const string FULL_NAME = "[sys].[sysrowsetrefs]";
       public const int ID = 65;
       public const string SCHEMA = "sys";
       public const string NAME = "sysrowsetrefs";
       public const string TYPE = "S";
       public const bool IS_SYSTEM_TABLE = true;
       public const bool IS_TABLE = true;
       public const bool IS_FAKE_TABLE = true;
       public const bool IS_TABLE_FUNCTION = true;

       public const int CLASS_COLUMN_ID = 1;

       public const int OBJID_COLUMN_ID = 2;

       public const int INDEXID_COLUMN_ID = 3;

       public const int ROWSETNUM_COLUMN_ID = 4;

       public const int ROWSETID_COLUMN_ID = 5;

       public const int STATUS_COLUMN_ID = 6;
   }
}
