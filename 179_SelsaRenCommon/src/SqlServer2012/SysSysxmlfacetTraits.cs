/*
 * Names the system base table sys.sysxmlfacet: object id 92, type code "S", all IS_ flags true,
 * and five column ids.
 */
using SelsaRen.Common.Logging;

namespace SelsaRen.Common.SqlServer2012
{
    public static class SysSysxmlfacetTraits
    {
        public const string FULL_NAME = "[sys].[sysxmlfacet]";
        public const int ID = 92;
        public const string SCHEMA = "sys";
        public const string NAME = "sysxmlfacet";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;

        /// <summary>
        /// COMPID is column 1 and DFLT is column 5; read in this order with a zero-based ordinal,
        /// KIND (id 3) is ordinal 2.
        /// </summary>
        public const int COMPID_COLUMN_ID = 1;
        public const int ORD_COLUMN_ID = 2;
        public const int KIND_COLUMN_ID = 3;
        public const int STATUS_COLUMN_ID = 4;
        public const int DFLT_COLUMN_ID = 5;
    }
}
