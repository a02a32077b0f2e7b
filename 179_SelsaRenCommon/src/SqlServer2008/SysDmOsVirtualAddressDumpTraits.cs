/*
 * Records the name, schema, object ID and type of sys.dm_os_virtual_address_dump together with its
 * seven column positions.
 */
using System.Data.SqlTypes;

namespace SelsaRen.Common.SqlServer2008
{  
    public static class SysDmOsVirtualAddressDumpTraits
    {
      public const string FULL_NAME = @"[sys].[dm_os_virtual_address_dump]";
      public const int ID = -459990558;
      public const string SCHEMA = @"sys";
      public const string NAME = @"dm_os_virtual_address_dump";
      public const string TYPE = @"V";
      public const bool IS_SYSTEM_TABLE = false;
      public const bool IS_TABLE = false;
      public const bool IS_FAKE_TABLE = false;
      public const bool IS_TABLE_FUNCTION = false;
      
      /// <summary>
      /// Positions start at 1: REGION_SIZE_IN_BYTES_COLUMN_ID 4 is the fourth column, which is
      /// ordinal 3 when read through a zero-based API.
      /// </summary>
      public const int REGION_BASE_ADDRESS_COLUMN_ID = 1;
      public const int REGION_ALLOCATION_BASE_ADDRESS_COLUMN_ID = 2;
      public const int REGION_ALLOCATION_PROTECTION_COLUMN_ID = 3;
      public const int REGION_SIZE_IN_BYTES_COLUMN_ID = 4;
      public const int REGION_STATE_COLUMN_ID = 5;
      public const int REGION_CURRENT_PROTECTION_COLUMN_ID = 6;
      public const int REGION_TYPE_COLUMN_ID = 7;
    }
}
