/*
 * Constants naming the view [sys].[dm_exec_valid_use_hints], with type "V", four false flags and a
 * single column ordinal.
 */
namespace SelsaRen.Common.SqlServer2017
{
    using System;

    public static class SysDmExecValidUseHintsTraits
    {
        public const string FULL_NAME = "[sys].[dm_exec_valid_use_hints]";

        public const int ID = -804582623;

        public const string SCHEMA = "sys";

        public const string NAME = "dm_exec_valid_use_hints";

        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;

        public const bool IS_TABLE = false;

        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// This is the view's only column. The constant NAME_COLUMN_ID is separate from the
        /// class-level NAME string.
        /// </summary>
        public const Int32 NAME_COLUMN_ID = 1;
    }
}
