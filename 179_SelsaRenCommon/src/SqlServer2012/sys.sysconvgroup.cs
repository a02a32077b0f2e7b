/*
 * Constants for [sys].[sysconvgroup], a type "S" object with all four kind flags true, and the ids
 * of its four columns.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysSysconvgroupTraits
    {
        public const string FULL_NAME = "[sys].[sysconvgroup]";
        public const int ID = 71;
        public const string SCHEMA = "sys";
        public const string NAME = "sysconvgroup";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
        
        public const int ID_COLUMN_ID = 1;
        /// <summary>
        /// Ids run from 1 to 4 in declaration order, so SERVICE_ID is the second column, after ID.
        /// </summary>
        public const int SERVICE_ID_COLUMN_ID = 2;
        public const int STATUS_COLUMN_ID = 3;
        public const int REFCOUNT_COLUMN_ID = 4;
    }
}
