using System;
using Microsoft.SqlServer.Server;
using System.Data.SqlTypes;

namespace SelsaRen.Common.SqlServer2012
{
    /// <summary>
    /// Structure with names for [sys].[schemas] object
    /// </summary>
    public static class SysSchemasTraits
    {
        /// <summary>
        /// Must stay consistent with SCHEMA and NAME below; lookups may match on either the
        /// bracketed or the split form.
        /// </summary>
        public const string FULL_NAME = "[sys].[schemas]";
        /// <summary>
        /// A negative id marks a system object. Callers embed this const at compile time.
        /// </summary>
        public const Int32 ID = (Int32)(-425);
        public const String SCHEMA = "sys";
        public const String NAME = "schemas";
        /// <summary>
        /// "V" marks a view, so the table and function flags that follow stay false.
        /// </summary>
        public const String TYPE = "V";
        public const Boolean IS_SYSTEM_TABLE = false;
        public const Boolean IS_TABLE = false;
        public const Boolean IS_FAKE_TABLE = false;
        /// <summary>
        /// The three column ids below run 1 to 3 with no gaps. An id minus one is the zero-based
        /// ordinal when columns are read in catalog order.
        /// </summary>
        public const Boolean IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Column ID for name column of [sys].[schemas]
        /// </summary>
        public const Int32 NAME_COLUMN_ID = 1;

        /// <summary>
        /// Column ID for schema_id column of [sys].[schemas]
        /// </summary>
        public const Int32 SCHEMA_ID_COLUMN_ID = 2;

        /// <summary>
        /// Column ID for principal_id column of [sys].[schemas]
        /// </summary>
        public const Int32 PRINCIPAL_ID_COLUMN_ID = 3;
    }
}
