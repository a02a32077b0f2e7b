/*
 * Holds constants for the [INFORMATION_SCHEMA].[COLUMN_PRIVILEGES] view: its bracketed full name,
 * object ID, schema, bare name, view type code, flags and one-based ordinals for its eight
 * columns.
 */
using System;

namespace SelsaRen.Common.SqlServer2008
{

    public static class INfOrMaTiOnSChEmACOlUmNPrIvIlEgEsTraits
    {
        public const string FULL_NAME = "[INFORMATION_SCHEMA].[COLUMN_PRIVILEGES]";

        public const Int32 ID = -122239902;

        public const string SCHEMA = "INFORMATION_SCHEMA";

        public const string NAME = "COLUMN_PRIVILEGES";

        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = (bool)false;

        public const bool IS_TABLE = (bool)false;

        public const bool IS_FAKE_TABLE = (bool)false;

        public const bool IS_TABLE_FUNCTION = (bool)false;


        /// <summary>
        /// The grantor and grantee come first. This shifts the table triple to 3 to 5, compared
        /// with 1 to 3 in the columns view.
        /// </summary>
        public const int GRANTOR_COLUMN_ID = 1;

        public const int GRANTEE_COLUMN_ID = 2;

        public const int TABLE_CATALOG_COLUMN_ID = 3;

        public const int TABLE_SCHEMA_COLUMN_ID = 4;

        public const int TABLE_NAME_COLUMN_ID = 5;

        public const int COLUMN_NAME_COLUMN_ID = 6;

        public const int PRIVILEGE_TYPE_COLUMN_ID = 7;

        public const int IS_GRANTABLE_COLUMN_ID = 8;

    }

}
