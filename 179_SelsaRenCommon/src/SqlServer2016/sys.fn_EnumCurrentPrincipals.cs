/*
 * Holds compile-time constants for the SQL Server 2016 object [sys].[fn_EnumCurrentPrincipals]:
 * its schema and name, both separately and bracketed together, an Int32 ID, the type code TF, four
 * flags that are all false, and ordinals 1 to 4 for its result columns.
 */
using System;

namespace SelsaRen.Common.SqlServer2016
{
  public static class SysFnEnumCurrentPrincipalsTraits
  {
    public const string FULL_NAME = "[sys].[fn_EnumCurrentPrincipals]";
    public const Int32 ID = -485928087;
    public const string SCHEMA = "sys";
    public const string NAME = "fn_EnumCurrentPrincipals";
    public const string TYPE = @"TF";
    public const Boolean IS_SYSTEM_TABLE = false;
    public const Boolean IS_TABLE = false;
    public const Boolean IS_FAKE_TABLE = false;
    public const Boolean IS_TABLE_FUNCTION = false;
    public const Int32 DB_NAME_COLUMN_ID = 1;
    public const Int32 CURRENT_PRINCIPAL_COLUMN_ID = 2;
    public const Int32 MIRRORING_ROLE_COLUMN_ID = 3;
    public const Int32 MIRRORING_STATE_COLUMN_ID = 4;
  }
}
