/*
 * Holds constants for [sys].[fn_listextendedproperty], type code TF: its names, an Int32 ID, four
 * false flags, and ordinals 1 to 4 for the objtype, objname, name and value columns;
 * NAME_COLUMN_ID is 3, unrelated to the NAME string.
 */
using System;

namespace SelsaRen.Common.SqlServer2016
{
  public static class SysFnListextendedpropertyTraits
  {
    public const string FULL_NAME = "[sys].[fn_listextendedproperty]";
    public const Int32 ID = -572068538;
    public const string SCHEMA = "sys";
    public const string NAME = "fn_listextendedproperty";
    public const string TYPE = @"TF";
    public const Boolean IS_SYSTEM_TABLE = false;
    public const Boolean IS_TABLE = false;
    public const Boolean IS_FAKE_TABLE = false;
    public const Boolean IS_TABLE_FUNCTION = false;
    public const Int32 OBJTYPE_COLUMN_ID = 1;
    public const Int32 OBJNAME_COLUMN_ID = 2;
    public const Int32 NAME_COLUMN_ID = 3;
    public const Int32 VALUE_COLUMN_ID = 4;
  }
}
