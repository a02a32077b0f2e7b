namespace SelsaRen.Common.SqlServer2017
{
    /// <summary>
    /// 
    /// Documentation:
    /// https://learn.microsoft.com/en-us/sql/relational-databases/system-catalog-views/sys-trigger-event-types-transact-sql?view=sql-server-ver16
    /// 
    /// Returns a row for each event or event group on which a trigger can fire.
    /// </summary>
    public static class SysTriggerEventTypesTraits
    {
        /// <summary>
        /// Bracketed form of SCHEMA and NAME. It must stay in step with both.
        /// </summary>
        public const string FULL_NAME = "[sys].[trigger_event_types]";
        /// <summary>
        /// Large negative id. It fits only in an int.
        /// </summary>
        public const int ID = -895863199;
        public const string SCHEMA = "sys";
        public const string NAME = "trigger_event_types";
        public const string TYPE = "V";
        /// <summary>
        /// A view: all four flags false.
        /// </summary>
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Three columns. parent_type at position 3 refers to the type column of another row in
        /// this same view.
        /// </summary>
        public const int TYPE_COLUMN_ID = 1;
        public const int TYPE_NAME_COLUMN_ID = 2;
        public const int PARENT_TYPE_COLUMN_ID = 3;
    }
}
