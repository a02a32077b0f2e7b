/*
 * Holds constants for [sys].[fn_helpcollations], type code IF: its names, an Int32 ID, four false
 * flags, and ordinals 1 and 2 for its columns. NAME_COLUMN_ID, not NAME, holds the ordinal of the
 * name column.
 */
using System;

namespace SelsaRen.Common.SqlServer2016
{
  public static class SysFnHelpcollationsTraits
  {
    public const string FULL_NAME = "[sys].[fn_helpcollations]";
    public const Int32 ID = -852794453;
    public const string SCHEMA = "sys";
    public const string NAME = "fn_helpcollations";
    public const string TYPE = @"IF";
    public const Boolean IS_SYSTEM_TABLE = false;
    public const Boolean IS_TABLE = false;
    public const Boolean IS_FAKE_TABLE = false;
    public const Boolean IS_TABLE_FUNCTION = false;
    public const Int32 NAME_COLUMN_ID = 1;
    public const Int32 DESCRIPTION_COLUMN_ID = 2;
  }
}
