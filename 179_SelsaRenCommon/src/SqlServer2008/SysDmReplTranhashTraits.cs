/*
 * Names sys.dm_repl_tranhash and gives its six column positions.
 */
using System.Data.SqlTypes;

namespace SelsaRen.Common.SqlServer2008
{  
    public static class SysDmReplTranhashTraits
    {
      public const string FULL_NAME = @"[sys].[dm_repl_tranhash]";
      public const int ID = -958234993;
      public const string SCHEMA = @"sys";
      public const string NAME = @"dm_repl_tranhash";
      public const string TYPE = @"V";
      public const bool IS_SYSTEM_TABLE = false;
      public const bool IS_TABLE = false;
      public const bool IS_FAKE_TABLE = false;
      public const bool IS_TABLE_FUNCTION = false;
      
      public const int BUCKETS_COLUMN_ID = 1;
      public const int HASHED_TRANS_COLUMN_ID = 2;
      public const int COMPLETED_TRANS_COLUMN_ID = 3;
      public const int COMPENSATED_TRANS_COLUMN_ID = 4;
      /// <summary>
      /// The two LSN columns close the list at 5 and 6, after BUCKETS and the three TRANS columns
      /// at 1 to 4.
      /// </summary>
      public const int FIRST_BEGIN_LSN_COLUMN_ID = 5;
      public const int LAST_COMMIT_LSN_COLUMN_ID = 6;
    }
}
