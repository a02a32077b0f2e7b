/*
 * Describes the system base table sys.sysxsrvs as constants: bracketed full name, object id 43,
 * type code "S" with every IS_ flag true, and ten column ids numbered 1 to 10.
 */
using SelsaRen.Common.Logging;

namespace SelsaRen.Common.SqlServer2012
{
    public static class SysSysxsrvsTraits
    {
        public const string FULL_NAME = "[sys].[sysxsrvs]";
        public const int ID = 43;
        public const string SCHEMA = "sys";
        public const string NAME = "sysxsrvs";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;

        public const int ID_COLUMN_ID = 1;
        public const int NAME_COLUMN_ID = 2;
        public const int PRODUCT_COLUMN_ID = 3;
        public const int PROVIDER_COLUMN_ID = 4;
        public const int STATUS_COLUMN_ID = 5;
        public const int MODATE_COLUMN_ID = 6;
        public const int CATALOG_COLUMN_ID = 7;
        public const int CID_COLUMN_ID = 8;
        /// <summary>
        /// The two timeout columns close the list, CONNECTTIMEOUT at 9 and QUERYTIMEOUT at 10.
        /// </summary>
        public const int CONNECTTIMEOUT_COLUMN_ID = 9;
        public const int QUERYTIMEOUT_COLUMN_ID = 10;
    }
}
