/*
 * Holds constants for [sys].[fn_get_sql], type code IF: its names, an Int32 ID, four false flags,
 * and ordinals 1 to 5 for the dbid, objectid, number, encrypted and text columns, in that order.
 */
using System;

namespace SelsaRen.Common.SqlServer2016
{
  public static class SysFnGetSqlTraits
  {
    public const string FULL_NAME = "[sys].[fn_get_sql]";
    public const Int32 ID = -432442948;
    public const string SCHEMA = "sys";
    public const string NAME = "fn_get_sql";
    public const string TYPE = @"IF";
    public const Boolean IS_SYSTEM_TABLE = false;
    public const Boolean IS_TABLE = false;
    public const Boolean IS_FAKE_TABLE = false;
    public const Boolean IS_TABLE_FUNCTION = false;
    public const Int32 DBID_COLUMN_ID = 1;
    public const Int32 OBJECTID_COLUMN_ID = 2;
    public const Int32 NUMBER_COLUMN_ID = 3;
    public const Int32 ENCRYPTED_COLUMN_ID = 4;
    public const Int32 TEXT_COLUMN_ID = 5;
  }
}
