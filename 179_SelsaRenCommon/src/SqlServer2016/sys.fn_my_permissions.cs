/*
 * Holds constants for [sys].[fn_my_permissions], type code TF: its bracketed and split names, an
 * Int32 ID, four false flags, and ordinals 1 to 3 for the entity, subentity and permission name
 * columns, in that order.
 */
using System;

namespace SelsaRen.Common.SqlServer2016
{
  public static class SysFnMyPermissionsTraits
  {
    public const string FULL_NAME = "[sys].[fn_my_permissions]";
    public const Int32 ID = -462384620;
    public const string SCHEMA = "sys";
    public const string NAME = "fn_my_permissions";
    public const string TYPE = @"TF";
    public const Boolean IS_SYSTEM_TABLE = false;
    public const Boolean IS_TABLE = false;
    public const Boolean IS_FAKE_TABLE = false;
    public const Boolean IS_TABLE_FUNCTION = false;
    public const Int32 ENTITY_NAME_COLUMN_ID = 1;
    public const Int32 SUBENTITY_NAME_COLUMN_ID = 2;
    public const Int32 PERMISSION_NAME_COLUMN_ID = 3;
  }
}
