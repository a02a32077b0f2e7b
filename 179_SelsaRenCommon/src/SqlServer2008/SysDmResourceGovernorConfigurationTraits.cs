/*
 * Names sys.dm_resource_governor_configuration and numbers its two columns, CLASSIFIER_FUNCTION_ID
 * at 1 and IS_RECONFIGURATION_PENDING at 2, next to the shared identity constants and the false
 * kind flags.
 */
using System.Data.SqlTypes;

namespace SelsaRen.Common.SqlServer2008
{  
    public static class SysDmResourceGovernorConfigurationTraits
    {
      public const string FULL_NAME = @"[sys].[dm_resource_governor_configuration]";
      public const int ID = -422060983;
      public const string SCHEMA = @"sys";
      public const string NAME = @"dm_resource_governor_configuration";
      public const string TYPE = @"V";
      public const bool IS_SYSTEM_TABLE = false;
      public const bool IS_TABLE = false;
      public const bool IS_FAKE_TABLE = false;
      public const bool IS_TABLE_FUNCTION = false;
      
      public const int CLASSIFIER_FUNCTION_ID_COLUMN_ID = 1;
      public const int IS_RECONFIGURATION_PENDING_COLUMN_ID = 2;
    }
}
