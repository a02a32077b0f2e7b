/*
 * Holds constants for the [INFORMATION_SCHEMA].[COLUMN_DOMAIN_USAGE] view: its bracketed full
 * name, object ID, schema, bare name, view type code, flags and one-based ordinals for its seven
 * columns.
 */
using System;

namespace SelsaRen.Common.SqlServer2008
{

    public static class INfOrMaTiOnSChEmACOlUmNDoMaInUSaGeTraits
    {
        public const string FULL_NAME = "[INFORMATION_SCHEMA].[COLUMN_DOMAIN_USAGE]";

        public const Int32 ID = -464069102;

        public const string SCHEMA = "INFORMATION_SCHEMA";

        public const string NAME = "COLUMN_DOMAIN_USAGE";

        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = (bool)false;

        public const bool IS_TABLE = (bool)false;

        public const bool IS_FAKE_TABLE = (bool)false;

        public const bool IS_TABLE_FUNCTION = (bool)false;


        /// <summary>
        /// The domain's catalog, schema and name take 1 to 3. The table's catalog, schema and name
        /// take 4 to 6, and the column name is 7.
        /// </summary>
        public const int DOMAIN_CATALOG_COLUMN_ID = 1;

        public const int DOMAIN_SCHEMA_COLUMN_ID = 2;

        public const int DOMAIN_NAME_COLUMN_ID = 3;

        public const int TABLE_CATALOG_COLUMN_ID = 4;

        public const int TABLE_SCHEMA_COLUMN_ID = 5;

        public const int TABLE_NAME_COLUMN_ID = 6;

        public const int COLUMN_NAME_COLUMN_ID = 7;

    }

}
