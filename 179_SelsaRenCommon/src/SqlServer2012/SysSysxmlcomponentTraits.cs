/*
 * Gives the system base table sys.sysxmlcomponent its name, object id 91, type code "S" and IS_
 * flags, all true, plus twelve column ids numbered from 1.
 */
using SelsaRen.Common.Logging;

namespace SelsaRen.Common.SqlServer2012
{
    public static class SysSysxmlcomponentTraits
    {
        public const string FULL_NAME = "[sys].[sysxmlcomponent]";
        public const int ID = 91;
        public const string SCHEMA = "sys";
        public const string NAME = "sysxmlcomponent";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;

        /// <summary>
        /// The first column is named id, so ID_COLUMN_ID is 1 while ID holds the object id 91;
        /// DEFVAL ends the list at 12.
        /// </summary>
        public const int ID_COLUMN_ID = 1;
        public const int XSDID_COLUMN_ID = 2;
        public const int URIORD_COLUMN_ID = 3;
        public const int QUAL_COLUMN_ID = 4;
        public const int NAMEID_COLUMN_ID = 5;
        public const int SYMSPACE_COLUMN_ID = 6;
        public const int NMSCOPE_COLUMN_ID = 7;
        public const int KIND_COLUMN_ID = 8;
        public const int DERIV_COLUMN_ID = 9;
        public const int STATUS_COLUMN_ID = 10;
        public const int ENUM_COLUMN_ID = 11;
        public const int DEFVAL_COLUMN_ID = 12;
    }
}
