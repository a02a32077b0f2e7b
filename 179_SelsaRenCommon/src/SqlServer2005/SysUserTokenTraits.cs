/*
 * Holds constants for the [sys].[user_token] view: its names, object ID, view type code, flags and
 * one-based column ordinals.
 */
using System;

namespace SelsaRen.Common.SqlServer2005
{

    public static class SysUserTokenTraits
    {
        public const string FULL_NAME = "[sys].[user_token]";

        public const Int32 ID = -651866945;

        public const string SCHEMA = "sys";

        public const string NAME = "user_token";

        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = (bool)false;

        public const bool IS_TABLE = (bool)false;

        public const bool IS_FAKE_TABLE = (bool)false;

        public const bool IS_TABLE_FUNCTION = (bool)false;


        /// <summary>
        /// Here the principal ID is first and the name third, unlike most views in this namespace,
        /// where the name comes first.
        /// </summary>
        public const int PRINCIPAL_ID_COLUMN_ID = 1;

        public const int SID_COLUMN_ID = 2;

        public const int NAME_COLUMN_ID = 3;

        public const int TYPE_COLUMN_ID = 4;

        public const int USAGE_COLUMN_ID = 5;

    }

}
