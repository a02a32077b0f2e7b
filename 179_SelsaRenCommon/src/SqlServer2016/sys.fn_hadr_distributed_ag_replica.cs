/*
 * Holds constants for [sys].[fn_hadr_distributed_ag_replica], type code IF: its bracketed and
 * split names, an Int32 ID, four false flags, and ordinal 1 for its single column, GROUP_ID.
 */
using System;

namespace SelsaRen.Common.SqlServer2016
{
  public static class SysFnHadrDistributedAgReplicaTraits
  {
    public const string FULL_NAME = "[sys].[fn_hadr_distributed_ag_replica]";
    public const Int32 ID = -319485775;
    public const string SCHEMA = "sys";
    public const string NAME = "fn_hadr_distributed_ag_replica";
    public const string TYPE = @"IF";
    public const Boolean IS_SYSTEM_TABLE = false;
    public const Boolean IS_TABLE = false;
    public const Boolean IS_FAKE_TABLE = false;
    public const Boolean IS_TABLE_FUNCTION = false;
    public const Int32 GROUP_ID_COLUMN_ID = 1;
  }
}
