/*
 * Holds the identity of [sys].[sysschobjs] (object id 34, type code "S") and the 1-based ordinals
 * of its twelve columns. These are const values, which are compiled into any code that uses them.
 */
namespace SelsaRen.Common.SqlServer2016
{
    public static class SysSysschobjsTraits
    {
        public const string FULL_NAME    = "[sys].[sysschobjs]";
        public const int ID              = 34;
        public const string SCHEMA       = "sys";
        public const string NAME         = "sysschobjs";
        public const string TYPE         = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE        = true;
        public const bool IS_FAKE_TABLE   = true;
        public const bool IS_TABLE_FUNCTION = true;

        public const int ID_COLUMN_ID       = 1;
        public const int NAME_COLUMN_ID     = 2;
        public const int NSID_COLUMN_ID     = 3;
        public const int NSCLASS_COLUMN_ID  = 4;
        public const int STATUS_COLUMN_ID   = 5;
        /// <summary>
        /// TYPE_COLUMN_ID is the position of the column named type, not the class's own TYPE code
        /// "S".
        /// </summary>
        public const int TYPE_COLUMN_ID     = 6;
        public const int PID_COLUMN_ID      = 7;
        public const int PCLASS_COLUMN_ID   = 8;
        public const int INTPROP_COLUMN_ID  = 9;
        public const int CREATED_COLUMN_ID  = 10;
        public const int MODIFIED_COLUMN_ID = 11;
        /// <summary>
        /// STATUS2 sits last at 12 and is distinct from STATUS at 5.
        /// </summary>
        public const int STATUS2_COLUMN_ID  = 12;
    }
}
