/*
 * Holds constants for [sys].[sysxmlcomponent]: the full bracketed name, ID 91, the schema and name
 * parts, type code "S" with every flag true, and ordinals 1 to 12 for its columns.
 */
using System;

namespace SelsaRen.Common.SqlServer2016
{
    public static class SysSysxmlcomponentTraits
    {
        public const string FULL_NAME = "[sys].[sysxmlcomponent]";
        public const Int32 ID = 91;
        public const string SCHEMA = "sys";
        public const string NAME = "sysxmlcomponent";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;

        /// <summary>
        /// ID_COLUMN_ID is the ordinal of the column named ID. It is separate from the object's own
        /// ID constant above, and the two are easy to confuse.
        /// </summary>
        public const Int32 ID_COLUMN_ID = 1;
        public const Int32 XSDID_COLUMN_ID = 2;
        public const Int32 URIORD_COLUMN_ID = 3;
        public const Int32 QUAL_COLUMN_ID = 4;
        public const Int32 NAMEID_COLUMN_ID = 5;
        public const Int32 SYMSPACE_COLUMN_ID = 6;
        public const Int32 NMSCOPE_COLUMN_ID = 7;
        public const Int32 KIND_COLUMN_ID = 8;
        public const Int32 DERIV_COLUMN_ID = 9;
        public const Int32 STATUS_COLUMN_ID = 10;
        public const Int32 ENUM_COLUMN_ID = 11;
        public const Int32 DEFVAL_COLUMN_ID = 12;
    }
}
