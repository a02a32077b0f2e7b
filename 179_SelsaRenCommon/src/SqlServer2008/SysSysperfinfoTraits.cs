/*
 * Describes the view [sys].[sysperfinfo] through constants for its full bracketed name, id,
 * schema, name, type code V and four false kind flags, plus ordinals for its five columns.
 */
namespace SelsaRen.Common.SqlServer2008
{
    #region System.Object Name Constants
    public static partial class SysSysperfinfoTraits
    {
        public const string FULL_NAME = "[sys].[sysperfinfo]";
        public const int ID = -209;

        public const string SCHEMA = "sys";
        public const string NAME = "sysperfinfo";

        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
    }
    #endregion

    #region Object Column Index Constants
    public static partial class SysSysperfinfoTraits
    {
        /// <summary>
        /// OBJECT_NAME through CNTR_TYPE take ordinals 1 to 5 in order, with no gaps.
        /// </summary>
        public const int OBJECT_NAME_COLUMN_ID = 1;
        public const int COUNTER_NAME_COLUMN_ID = 2;
        public const int INSTANCE_NAME_COLUMN_ID = 3;
        public const int CNTR_VALUE_COLUMN_ID = 4;
        public const int CNTR_TYPE_COLUMN_ID = 5;
    }
    #endregion

} // SelsaRen.Common.SqlServer2008
