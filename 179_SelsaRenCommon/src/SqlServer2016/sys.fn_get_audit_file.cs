/*
 * Gives the fixed metadata of [sys].[fn_get_audit_file], type code IF, as const fields: its names,
 * an Int32 ID, four false flags, and ordinals 1 to 33 for its result columns, each one above the
 * last.
 */
using System;

namespace SelsaRen.Common.SqlServer2016
{
  public static class SysFnGetAuditFileTraits
  {
    public const string FULL_NAME = "[sys].[fn_get_audit_file]";
    public const Int32 ID = -647968877;
    public const string SCHEMA = "sys";
    public const string NAME = "fn_get_audit_file";
    public const string TYPE = @"IF";
    public const Boolean IS_SYSTEM_TABLE = false;
    public const Boolean IS_TABLE = false;
    public const Boolean IS_FAKE_TABLE = false;
    public const Boolean IS_TABLE_FUNCTION = false;
    /// <summary>
    /// A zero-based position is the ordinal minus one, so EVENT_TIME 1 sits at 0 and TRANSACTION_ID
    /// 33 at 32.
    /// </summary>
    public const Int32 EVENT_TIME_COLUMN_ID = 1;
    public const Int32 SEQUENCE_NUMBER_COLUMN_ID = 2;
    public const Int32 ACTION_ID_COLUMN_ID = 3;
    public const Int32 SUCCEEDED_COLUMN_ID = 4;
    public const Int32 PERMISSION_BITMASK_COLUMN_ID = 5;
    public const Int32 IS_COLUMN_PERMISSION_COLUMN_ID = 6;
    public const Int32 SESSION_ID_COLUMN_ID = 7;
    /// <summary>
    /// The numeric principal IDs take 8 to 11, and the principal names and SIDs take 14 to 20;
    /// SESSION_SERVER_PRINCIPAL_NAME 14 is a separate column from SERVER_PRINCIPAL_NAME 15.
    /// </summary>
    public const Int32 SERVER_PRINCIPAL_ID_COLUMN_ID = 8;
    public const Int32 DATABASE_PRINCIPAL_ID_COLUMN_ID = 9;
    public const Int32 TARGET_SERVER_PRINCIPAL_ID_COLUMN_ID = 10;
    public const Int32 TARGET_DATABASE_PRINCIPAL_ID_COLUMN_ID = 11;
    public const Int32 OBJECT_ID_COLUMN_ID = 12;
    public const Int32 CLASS_TYPE_COLUMN_ID = 13;
    public const Int32 SESSION_SERVER_PRINCIPAL_NAME_COLUMN_ID = 14;
    public const Int32 SERVER_PRINCIPAL_NAME_COLUMN_ID = 15;
    public const Int32 SERVER_PRINCIPAL_SID_COLUMN_ID = 16;
    public const Int32 DATABASE_PRINCIPAL_NAME_COLUMN_ID = 17;
    public const Int32 TARGET_SERVER_PRINCIPAL_NAME_COLUMN_ID = 18;
    public const Int32 TARGET_SERVER_PRINCIPAL_SID_COLUMN_ID = 19;
    public const Int32 TARGET_DATABASE_PRINCIPAL_NAME_COLUMN_ID = 20;
    public const Int32 SERVER_INSTANCE_NAME_COLUMN_ID = 21;
    public const Int32 DATABASE_NAME_COLUMN_ID = 22;
    public const Int32 SCHEMA_NAME_COLUMN_ID = 23;
    public const Int32 OBJECT_NAME_COLUMN_ID = 24;
    public const Int32 STATEMENT_COLUMN_ID = 25;
    public const Int32 ADDITIONAL_INFORMATION_COLUMN_ID = 26;
    public const Int32 FILE_NAME_COLUMN_ID = 27;
    public const Int32 AUDIT_FILE_OFFSET_COLUMN_ID = 28;
    public const Int32 USER_DEFINED_EVENT_ID_COLUMN_ID = 29;
    public const Int32 USER_DEFINED_INFORMATION_COLUMN_ID = 30;
    public const Int32 AUDIT_SCHEMA_VERSION_COLUMN_ID = 31;
    public const Int32 SEQUENCE_GROUP_ID_COLUMN_ID = 32;
    /// <summary>
    /// TRANSACTION_ID is 33 here but 4 in SysFnDumpDblogTraits, so matching names across classes do
    /// not carry matching ordinals.
    /// </summary>
    public const Int32 TRANSACTION_ID_COLUMN_ID = 33;
  }
}
