/*
 * Holds, as constants, the metadata for [sys].[dm_exec_query_plan], of type IF, the inline
 * table-valued function code, with names, object id, kind flags and the 1-based positions of five
 * result columns.
 */
using Model = SelsaRen.Common.SqlServer2012;
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysDmExecQueryPlanTraits
    {
        public const string FULL_NAME = "[sys].[dm_exec_query_plan]";
        public const int ID = -430121581;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_exec_query_plan";
        public const string TYPE = "IF";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int DBID_COLUMN_ID = 1;
        public const int OBJECTID_COLUMN_ID = 2;
        public const int NUMBER_COLUMN_ID = 3;
        public const int ENCRYPTED_COLUMN_ID = 4;
        /// <summary>
        /// The plan column is last, at 5, after the four columns DBID, OBJECTID, NUMBER and
        /// ENCRYPTED.
        /// </summary>
        public const int QUERY_PLAN_COLUMN_ID = 5;
    } // end of public class SysDmExecQueryPlanTraits 
} //end of SelsaRen.Common.SqlServer2012
