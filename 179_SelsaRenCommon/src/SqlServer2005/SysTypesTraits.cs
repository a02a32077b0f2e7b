/*
 * Holds constants for the [sys].[types] catalog view: its bracketed full name, object ID, schema,
 * bare name, type code, four false classification flags and one-based ordinals for its columns.
 * Queries and row readers can refer to these values by name.
 */
using System;

namespace SelsaRen.Common.SqlServer2005
{

    public static class SysTypesTraits
    {
        public const string FULL_NAME = "[sys].[types]";

        public const Int32 ID = -423;

        public const string SCHEMA = "sys";

        public const string NAME = "types";

        /// <summary>
        /// "V" is the sys.objects type code for a view, and every class here that describes a
        /// catalog view uses it.
        /// </summary>
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = (bool)false;

        public const bool IS_TABLE = (bool)false;

        public const bool IS_FAKE_TABLE = (bool)false;

        public const bool IS_TABLE_FUNCTION = (bool)false;


        /// <summary>
        /// Ordinals follow column order from 1 to 14. SYSTEM_TYPE_ID is 2 and USER_TYPE_ID is 3,
        /// two separate columns.
        /// </summary>
        public const int NAME_COLUMN_ID = 1;

        public const int SYSTEM_TYPE_ID_COLUMN_ID = 2;

        public const int USER_TYPE_ID_COLUMN_ID = 3;

        public const int SCHEMA_ID_COLUMN_ID = 4;

        public const int PRINCIPAL_ID_COLUMN_ID = 5;

        public const int MAX_LENGTH_COLUMN_ID = 6;

        public const int PRECISION_COLUMN_ID = 7;

        public const int SCALE_COLUMN_ID = 8;

        public const int COLLATION_NAME_COLUMN_ID = 9;

        public const int IS_NULLABLE_COLUMN_ID = 10;

        public const int IS_USER_DEFINED_COLUMN_ID = 11;

        public const int IS_ASSEMBLY_TYPE_COLUMN_ID = 12;

        public const int DEFAULT_OBJECT_ID_COLUMN_ID = 13;

        public const int RULE_OBJECT_ID_COLUMN_ID = 14;

    }

}
