/*
 * Gives the view [sys].[sysoledbusers] a set of constants: bracketed full name, id, schema, name,
 * type code V with every kind flag false, and 1-based ordinals for its six columns.
 */
namespace SelsaRen.Common.SqlServer2008
{
    #region System.Object Name Constants
    public static partial class SysSysoledbusersTraits
    {
        public const string FULL_NAME = "[sys].[sysoledbusers]";
        public const int ID = -207;

        public const string SCHEMA = "sys";
        public const string NAME = "sysoledbusers";

        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
    }
    #endregion

    #region Object Column Index Constants
    public static partial class SysSysoledbusersTraits
    {
        /// <summary>
        /// Ordinals rise by one from RMTSRVID at 1 to CHANGEDATE at 6, in the declared column
        /// order.
        /// </summary>
        public const int RMTSRVID_COLUMN_ID = 1;
        public const int RMTLOGINAME_COLUMN_ID = 2;
        public const int RMTPASSWORD_COLUMN_ID = 3;
        public const int LOGINSID_COLUMN_ID = 4;
        public const int STATUS_COLUMN_ID = 5;
        public const int CHANGEDATE_COLUMN_ID = 6;
    }
    #endregion

} // SelsaRen.Common.SqlServer2008
