/*
 * Identifies [sys].[sysxmlfacet] by name and by ID 92, and fixes the 1-based ordinals of its five
 * columns.
 */
using System;

namespace SelsaRen.Common.SqlServer2016
{
    public static class SysSysxmlfacetTraits
    {
        public const string FULL_NAME = "[sys].[sysxmlfacet]";
        public const Int32 ID = 92;
        public const string SCHEMA = "sys";
        public const string NAME = "sysxmlfacet";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;

        /// <summary>
        /// Ordinals follow declaration order, with COMPID first at 1 and DFLT last at 5, and leave
        /// no gaps between them.
        /// </summary>
        public const Int32 COMPID_COLUMN_ID = 1;
        public const Int32 ORD_COLUMN_ID = 2;
        public const Int32 KIND_COLUMN_ID = 3;
        public const Int32 STATUS_COLUMN_ID = 4;
        public const Int32 DFLT_COLUMN_ID = 5;
    }
}
