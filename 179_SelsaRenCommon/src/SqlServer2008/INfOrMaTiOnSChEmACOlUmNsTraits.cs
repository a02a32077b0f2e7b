/*
 * Holds constants for the [INFORMATION_SCHEMA].[COLUMNS] view: its bracketed full name, object ID,
 * schema, bare name, view type code, four false classification flags and one-based ordinals for
 * its 23 columns, numbered in column order. Since the values are const, they are compiled into
 * every caller.
 */
using System;

namespace SelsaRen.Common.SqlServer2008
{

    public static class INfOrMaTiOnSChEmACOlUmNsTraits
    {
        public const string FULL_NAME = "[INFORMATION_SCHEMA].[COLUMNS]";

        public const Int32 ID = -883068723;

        public const string SCHEMA = "INFORMATION_SCHEMA";

        public const string NAME = "COLUMNS";

        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = (bool)false;

        public const bool IS_TABLE = (bool)false;

        public const bool IS_FAKE_TABLE = (bool)false;

        public const bool IS_TABLE_FUNCTION = (bool)false;


        /// <summary>
        /// The table catalog, schema and name are at 1 to 3 and the column name at 4, the same as
        /// in the constraint column usage traits.
        /// </summary>
        public const int TABLE_CATALOG_COLUMN_ID = 1;

        public const int TABLE_SCHEMA_COLUMN_ID = 2;

        public const int TABLE_NAME_COLUMN_ID = 3;

        public const int COLUMN_NAME_COLUMN_ID = 4;

        /// <summary>
        /// The value 5 is where the ORDINAL_POSITION column sits in the view's rows. It is not a
        /// position value read from that column.
        /// </summary>
        public const int ORDINAL_POSITION_COLUMN_ID = 5;

        public const int COLUMN_DEFAULT_COLUMN_ID = 6;

        public const int IS_NULLABLE_COLUMN_ID = 7;

        public const int DATA_TYPE_COLUMN_ID = 8;

        /// <summary>
        /// Length, precision, scale and datetime precision run without gaps from 9 to 14.
        /// </summary>
        public const int CHARACTER_MAXIMUM_LENGTH_COLUMN_ID = 9;

        public const int CHARACTER_OCTET_LENGTH_COLUMN_ID = 10;

        public const int NUMERIC_PRECISION_COLUMN_ID = 11;

        public const int NUMERIC_PRECISION_RADIX_COLUMN_ID = 12;

        public const int NUMERIC_SCALE_COLUMN_ID = 13;

        public const int DATETIME_PRECISION_COLUMN_ID = 14;

        public const int CHARACTER_SET_CATALOG_COLUMN_ID = 15;

        public const int CHARACTER_SET_SCHEMA_COLUMN_ID = 16;

        public const int CHARACTER_SET_NAME_COLUMN_ID = 17;

        public const int COLLATION_CATALOG_COLUMN_ID = 18;

        public const int COLLATION_SCHEMA_COLUMN_ID = 19;

        public const int COLLATION_NAME_COLUMN_ID = 20;

        /// <summary>
        /// The domain triple is at 21 to 23 here but at 1 to 3 in the column domain usage traits.
        /// </summary>
        public const int DOMAIN_CATALOG_COLUMN_ID = 21;

        public const int DOMAIN_SCHEMA_COLUMN_ID = 22;

        public const int DOMAIN_NAME_COLUMN_ID = 23;

    }

}
