/*
 * Holds constants for [sys].[fn_MSxe_read_event_stream], type code IF: its schema and name, both
 * separately and bracketed together, an Int32 ID, four false flags, and ordinals 1 and 2 for its
 * two result columns.
 */
using System;

namespace SelsaRen.Common.SqlServer2016
{
  public static class SysFnMSxeReadEventStreamTraits
  {
    public const string FULL_NAME = "[sys].[fn_MSxe_read_event_stream]";
    public const Int32 ID = -966223978;
    public const string SCHEMA = "sys";
    public const string NAME = "fn_MSxe_read_event_stream";
    public const string TYPE = @"IF";
    public const Boolean IS_SYSTEM_TABLE = false;
    public const Boolean IS_TABLE = false;
    public const Boolean IS_FAKE_TABLE = false;
    public const Boolean IS_TABLE_FUNCTION = false;
    public const Int32 TYPE_COLUMN_ID = 1;
    public const Int32 DATA_COLUMN_ID = 2;
  }
}
