/*
 * Constants for sys.sysrowsets, an "S" object with positive ID 5 and every classification flag
 * true, followed by eighteen column positions numbered from 1 in declaration order.
 */
namespace SelsaRen.Common.SqlServer2012
{
   public static class SysSysrowsetsTraits
   {
       public const string FULL_NAME = "[sys].[sysrowsets]";
       public const int ID = 5;
       public const string SCHEMA = "sys";
       public const string NAME = "sysrowsets";
       public const string TYPE = "S";
       public const bool IS_SYSTEM_TABLE = true;
       public const bool IS_TABLE = true;
       public const bool IS_FAKE_TABLE = true;
       public const bool IS_TABLE_FUNCTION = true;

       /// <summary>
       /// Positions are 1-based; with a 0-based reader, ROWSETID is at index 0 and RCROWS, at 8, is
       /// at index 7.
       /// </summary>
       public const int ROWSETID_COLUMN_ID = 1;

       public const int OWNERTYPE_COLUMN_ID = 2;

       public const int IDMAJOR_COLUMN_ID = 3;

       public const int IDMINOR_COLUMN_ID = 4;

       public const int NUMPART_COLUMN_ID = 5;

       public const int STATUS_COLUMN_ID = 6;

       public const int FGIDFS_COLUMN_ID = 7;

       public const int RCROWS_COLUMN_ID = 8;

       public const int CMPRLEVEL_COLUMN_ID = 9;

       public const int FILLFACT_COLUMN_ID = 10;

       public const int MAXNULLBIT_COLUMN_ID = 11;

       public const int MAXLEAF_COLUMN_ID = 12;

       public const int MAXINT_COLUMN_ID = 13;

       public const int MINLEAF_COLUMN_ID = 14;

       public const int MININT_COLUMN_ID = 15;

       public const int RSGUID_COLUMN_ID = 16;

       public const int LOCKRES_COLUMN_ID = 17;

       /// <summary>
       /// SCOPE_ID at 18 is the last and highest position, matching the eighteen columns listed.
       /// </summary>
       public const int SCOPE_ID_COLUMN_ID = 18;
   }
}
