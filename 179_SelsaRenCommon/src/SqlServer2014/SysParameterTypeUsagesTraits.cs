/*
 * Constants for the SQL Server 2014 view sys.parameter_type_usages, with ordinals for its three
 * columns.
 */
#pragma warning disable CS1591

namespace SelsaRen.Common.SqlServer2014
{
    public static class SysParameterTypeUsagesTraits
    {
        public const string FULL_NAME = "[sys].[parameter_type_usages]";
        public const int ID = -480;
        public const string SCHEMA = "sys";
        public const string NAME = "parameter_type_usages";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int OBJECT_ID_COLUMN_ID = 1;
        public const int PARAMETER_ID_COLUMN_ID = 2;
        /// <summary>
        /// This is column 3 here, whereas USER_TYPE_ID is column 5 in SysParametersTraits, so each
        /// class's ordinals apply only to its own view.
        /// </summary>
        public const int USER_TYPE_ID_COLUMN_ID = 3;
    }
}

#pragma warning restore CS1591
