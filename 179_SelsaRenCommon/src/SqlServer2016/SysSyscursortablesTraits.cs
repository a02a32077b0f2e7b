/*
 * Constants identifying the [sys].[syscursortables] view (ID -201, type V, all flags false) and
 * 1-based ordinals for its nine listed columns.
 */
namespace SelsaRen.Common.SqlServer2016
{
    public static class SysSyscursortablesTraits
    {
        public const string FULL_NAME="[sys].[syscursortables]";
        public const int ID=-201;
        public const string SCHEMA="sys";
        public const string NAME="syscursortables";
        public const string TYPE="V";
        public const bool IS_SYSTEM_TABLE=false;
        public const bool IS_TABLE=false;
        public const bool IS_FAKE_TABLE=false;
        public const bool IS_TABLE_FUNCTION=false;

        public const int CURSOR_HANDLE_COLUMN_ID=1;
        public const int TABLE_OWNER_COLUMN_ID=2;
        public const int TABLE_NAME_COLUMN_ID=3;
        public const int OPTIMIZER_HINT_COLUMN_ID=4;
        public const int LOCK_TYPE_COLUMN_ID=5;
        public const int SERVER_NAME_COLUMN_ID=6;
        /// <summary>
        /// OBJECTID is 7 here but 13 in SysSyscursorcolumnsTraits; each class's ordinals hold only
        /// for its own object.
        /// </summary>
        public const int OBJECTID_COLUMN_ID=7;
        public const int DBID_COLUMN_ID=8;
        public const int DBNAME_COLUMN_ID=9;
    }
}
