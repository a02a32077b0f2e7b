/*
 * Holds constants for [sys].[fn_PhysLocCracker], type code TF: its names, an Int32 ID, four false
 * flags, and ordinals 1 to 3 for the file, page and slot columns, in that order.
 */
using System;

namespace SelsaRen.Common.SqlServer2016
{
  public static class SysFnPhysLocCrackerTraits
  {
    public const string FULL_NAME = "[sys].[fn_PhysLocCracker]";
    public const Int32 ID = -795233039;
    public const string SCHEMA = "sys";
    public const string NAME = "fn_PhysLocCracker";
    public const string TYPE = @"TF";
    public const Boolean IS_SYSTEM_TABLE = false;
    public const Boolean IS_TABLE = false;
    public const Boolean IS_FAKE_TABLE = false;
    public const Boolean IS_TABLE_FUNCTION = false;
    public const Int32 FILE_ID_COLUMN_ID = 1;
    public const Int32 PAGE_ID_COLUMN_ID = 2;
    public const Int32 SLOT_ID_COLUMN_ID = 3;
  }
}
