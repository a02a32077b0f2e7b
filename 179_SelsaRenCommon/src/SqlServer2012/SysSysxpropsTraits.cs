/*
 * Identifies the system base table sys.sysxprops: object id 49, type code "S", all IS_ flags true,
 * and five column ids from 1 to 5.
 */
using SelsaRen.Common.Logging;

namespace SelsaRen.Common.SqlServer2012
{
    public static class SysSysxpropsTraits
    {
        public const string FULL_NAME = "[sys].[sysxprops]";
        public const int ID = 49;
        public const string SCHEMA = "sys";
        public const string NAME = "sysxprops";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;

        /// <summary>
        /// CLASS, ID and SUBID lead at 1 to 3, as CLASS, IDMAJOR and SUBID do in
        /// SysSystypedsubobjsTraits, and NAME is 4 in both.
        /// </summary>
        public const int CLASS_COLUMN_ID = 1;
        public const int ID_COLUMN_ID = 2;
        public const int SUBID_COLUMN_ID = 3;
        public const int NAME_COLUMN_ID = 4;
        public const int VALUE_COLUMN_ID = 5;
    }
}
