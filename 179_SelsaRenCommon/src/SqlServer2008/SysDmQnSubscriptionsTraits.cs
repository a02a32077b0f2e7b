/*
 * Names sys.dm_qn_subscriptions and numbers its seven columns 1 to 7.
 */
using System.Data.SqlTypes;

namespace SelsaRen.Common.SqlServer2008
{  
    public static class SysDmQnSubscriptionsTraits
    {
      public const string FULL_NAME = @"[sys].[dm_qn_subscriptions]";
      public const int ID = -948333171;
      public const string SCHEMA = @"sys";
      public const string NAME = @"dm_qn_subscriptions";
      public const string TYPE = @"V";
      public const bool IS_SYSTEM_TABLE = false;
      public const bool IS_TABLE = false;
      public const bool IS_FAKE_TABLE = false;
      public const bool IS_TABLE_FUNCTION = false;
      
      /// <summary>
      /// ID_COLUMN_ID is the position of the view's id column, 1, not the object ID held in ID
      /// above; mixing the two would pass a large negative number where a column position is
      /// expected.
      /// </summary>
      public const int ID_COLUMN_ID = 1;
      public const int DATABASE_ID_COLUMN_ID = 2;
      public const int SID_COLUMN_ID = 3;
      public const int OBJECT_ID_COLUMN_ID = 4;
      public const int CREATED_COLUMN_ID = 5;
      public const int TIMEOUT_COLUMN_ID = 6;
      public const int STATUS_COLUMN_ID = 7;
    }
}
