/*
 * Holds constants naming [sys].[sysxprops], with ID 49 and ordinals 1 to 5 for its five columns.
 */
using System;

namespace SelsaRen.Common.SqlServer2016
{
    public static class SysSysxpropsTraits
    {
        public const string FULL_NAME = "[sys].[sysxprops]";
        public const Int32 ID = 49;
        public const string SCHEMA = "sys";
        public const string NAME = "sysxprops";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;

        public const Int32 CLASS_COLUMN_ID = 1;
        /// <summary>
        /// ID_COLUMN_ID, at 2, is the ordinal of the column named ID. It is not the object
        /// identifier 49, which ID holds.
        /// </summary>
        public const Int32 ID_COLUMN_ID = 2;
        public const Int32 SUBID_COLUMN_ID = 3;
        public const Int32 NAME_COLUMN_ID = 4;
        public const Int32 VALUE_COLUMN_ID = 5;
    }
}
