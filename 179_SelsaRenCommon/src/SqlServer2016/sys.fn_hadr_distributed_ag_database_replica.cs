/*
 * Holds constants for [sys].[fn_hadr_distributed_ag_database_replica], type code IF: its bracketed
 * and split names, an Int32 ID, four false flags, and ordinal 1 for its single column,
 * GROUP_DATABASE_ID.
 */
using System;

namespace SelsaRen.Common.SqlServer2016
{
  public static class SysFnHadrDistributedAgDatabaseReplicaTraits
  {
    public const string FULL_NAME = "[sys].[fn_hadr_distributed_ag_database_replica]";
    public const Int32 ID = -530876045;
    public const string SCHEMA = "sys";
    public const string NAME = "fn_hadr_distributed_ag_database_replica";
    public const string TYPE = @"IF";
    public const Boolean IS_SYSTEM_TABLE = false;
    public const Boolean IS_TABLE = false;
    public const Boolean IS_FAKE_TABLE = false;
    public const Boolean IS_TABLE_FUNCTION = false;
    public const Int32 GROUP_DATABASE_ID_COLUMN_ID = 1;
  }
}
