/*
 * Holds constants naming [sys].[user_token], with ID -651866945 and type "V", and ordinals for its
 * five columns.
 */
using System;

namespace SelsaRen.Common.SqlServer2016
{
    public static class SysUserTokenTraits
    {
        public const string FULL_NAME = "[sys].[user_token]";
        public const Int32 ID = -651866945;
        public const string SCHEMA = "sys";
        public const string NAME = "user_token";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// PRINCIPAL_ID is 1 here but 3 in SysTablesTraits and 5 in SysTypesTraits. An ordinal
        /// holds only within its own class.
        /// </summary>
        public const Int32 PRINCIPAL_ID_COLUMN_ID = 1;
        public const Int32 SID_COLUMN_ID = 2;
        public const Int32 NAME_COLUMN_ID = 3;
        public const Int32 TYPE_COLUMN_ID = 4;
        public const Int32 USAGE_COLUMN_ID = 5;
    }
}
