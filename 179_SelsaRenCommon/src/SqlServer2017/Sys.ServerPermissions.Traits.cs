namespace SelsaRen.Common.SqlServer2017 {
    /// <summary>
    /// Traits for the [sys].[server_permissions] view
    /// </summary>
    public static class SysServerPermissionsTraits
    {
        #region Object special value and property constants

        /// <summary>
        /// Full name of the view
        /// </summary>
        public const string FULL_NAME = "[sys].[server_permissions]";

        /// <summary>
        /// ID of the view
        /// </summary>
        public const int ID = -219;

        /// <summary>
        /// Schema of the view
        /// </summary>
        public const string SCHEMA = "sys";

        /// <summary>
        /// Name of the view
        /// </summary>
        public const string NAME = "server_permissions";

        /// <summary>
        /// Type of the view
        /// </summary>
        public const string TYPE = "V";

        /// <summary>
        /// Determines whether view is system view or not
        /// </summary>
        public const bool IS_SYSTEM_TABLE = false;

        /// <summary>
        /// Determines whether view is table or not
        /// </summary>
        public const bool IS_TABLE = false;

        /// <summary>
        /// Determines whether view is fake table or not
        /// </summary>
        public const bool IS_FAKE_TABLE = false;

        /// <summary>
        /// Determines whether view is table function or not
        /// </summary>
        public const bool IS_TABLE_FUNCTION = false;

        #endregion

        #region Column ID constants

        /// <summary>
        /// ID of the [class] column
        /// </summary>
        public const int CLASS_COLUMN_ID = 1;

        /// <summary>
        /// ID of the [class_desc] column
        /// </summary>
        public const int CLASS_DESC_COLUMN_ID = 2;

        /// <summary>
        /// ID of the [major_id] column
        /// </summary>
        public const int MAJOR_ID_COLUMN_ID = 3;

        /// <summary>
        /// ID of the [minor_id] column
        /// </summary>
        public const int MINOR_ID_COLUMN_ID = 4;

        /// <summary>
        /// ID of the [grantee_principal_id] column
        /// </summary>
        public const int GRANTEE_PRINCIPAL_ID_COLUMN_ID = 5;

        /// <summary>
        /// ID of the [grantor_principal_id] column
        /// </summary>
        public const int GRANTOR_PRINCIPAL_ID_COLUMN_ID = 6;

        /// <summary>
        /// ID of the [type] column
        /// </summary>
        public const int TYPE_COLUMN_ID = 7;

        /// <summary>
        /// ID of the [permission_name] column
        /// </summary>
        public const int PERMISSION_NAME_COLUMN_ID = 8;

        /// <summary>
        /// ID of the [state] column
        /// </summary>
        public const int STATE_COLUMN_ID = 9;

        /// <summary>
        /// ID of the [state_desc] column
        /// </summary>
        public const int STATE_DESC_COLUMN_ID = 10;


        #endregion
    }
}
