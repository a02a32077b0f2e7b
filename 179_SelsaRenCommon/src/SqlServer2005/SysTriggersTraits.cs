/*
 * Holds compile-time constants that describe the [sys].[triggers] catalog view: its bracketed full
 * name, object ID, schema, bare name, object type code, four classification flags, and a one-based
 * ordinal for each result column in column order. Callers can use these in place of literal names
 * and numbers.
 */
using System;

namespace SelsaRen.Common.SqlServer2005
{

    public static class SysTriggersTraits
    {
        /// <summary>
        /// Equals SCHEMA and NAME, each wrapped in square brackets and joined by a dot, so the
        /// three must be edited together.
        /// </summary>
        public const string FULL_NAME = "[sys].[triggers]";

        public const Int32 ID = -412;

        public const string SCHEMA = "sys";

        public const string NAME = "triggers";

        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = (bool)false;

        public const bool IS_TABLE = (bool)false;

        public const bool IS_FAKE_TABLE = (bool)false;

        public const bool IS_TABLE_FUNCTION = (bool)false;


        /// <summary>
        /// Ordinals start at 1 and rise by one in the view's column order, ending at 13.
        /// </summary>
        public const int NAME_COLUMN_ID = 1;

        public const int OBJECT_ID_COLUMN_ID = 2;

        public const int PARENT_CLASS_COLUMN_ID = 3;

        public const int PARENT_CLASS_DESC_COLUMN_ID = 4;

        public const int PARENT_ID_COLUMN_ID = 5;

        public const int TYPE_COLUMN_ID = 6;

        public const int TYPE_DESC_COLUMN_ID = 7;

        public const int CREATE_DATE_COLUMN_ID = 8;

        public const int MODIFY_DATE_COLUMN_ID = 9;

        public const int IS_MS_SHIPPED_COLUMN_ID = 10;

        public const int IS_DISABLED_COLUMN_ID = 11;

        public const int IS_NOT_FOR_REPLICATION_COLUMN_ID = 12;

        public const int IS_INSTEAD_OF_TRIGGER_COLUMN_ID = 13;

    }

}
