/*
 * Holds constants for the [INFORMATION_SCHEMA].[CONSTRAINT_TABLE_USAGE] view: its bracketed full
 * name, object ID, schema, bare name, view type code, flags and one-based ordinals for its six
 * columns.
 */
using System;

namespace SelsaRen.Common.SqlServer2008
{

    public static class INfOrMaTiOnSChEmACOnStRaInTTaBlEUsAgETraits
    {
        public const string FULL_NAME = "[INFORMATION_SCHEMA].[CONSTRAINT_TABLE_USAGE]";

        public const Int32 ID = -136776973;

        public const string SCHEMA = "INFORMATION_SCHEMA";

        public const string NAME = "CONSTRAINT_TABLE_USAGE";

        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = (bool)false;

        public const bool IS_TABLE = (bool)false;

        public const bool IS_FAKE_TABLE = (bool)false;

        public const bool IS_TABLE_FUNCTION = (bool)false;


        public const int TABLE_CATALOG_COLUMN_ID = 1;

        public const int TABLE_SCHEMA_COLUMN_ID = 2;

        public const int TABLE_NAME_COLUMN_ID = 3;

        /// <summary>
        /// This view has no column name column, so the constraint triple starts at 4, one lower
        /// than in the constraint column usage traits.
        /// </summary>
        public const int CONSTRAINT_CATALOG_COLUMN_ID = 4;

        public const int CONSTRAINT_SCHEMA_COLUMN_ID = 5;

        public const int CONSTRAINT_NAME_COLUMN_ID = 6;

    }

}
