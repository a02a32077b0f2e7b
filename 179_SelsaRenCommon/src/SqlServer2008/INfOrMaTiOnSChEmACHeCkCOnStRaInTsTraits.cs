/*
 * Holds constants for the [INFORMATION_SCHEMA].[CHECK_CONSTRAINTS] view: its bracketed full name,
 * object ID, schema, bare name, view type code, flags and one-based ordinals for its four columns.
 */
using System;

namespace SelsaRen.Common.SqlServer2008
{

    public static class INfOrMaTiOnSChEmACHeCkCOnStRaInTsTraits
    {
        public const string FULL_NAME = "[INFORMATION_SCHEMA].[CHECK_CONSTRAINTS]";

        public const Int32 ID = -266402733;

        public const string SCHEMA = "INFORMATION_SCHEMA";

        public const string NAME = "CHECK_CONSTRAINTS";

        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = (bool)false;

        public const bool IS_TABLE = (bool)false;

        public const bool IS_FAKE_TABLE = (bool)false;

        public const bool IS_TABLE_FUNCTION = (bool)false;


        /// <summary>
        /// The constraint is identified by catalog, schema and name at 1 to 3, followed by its
        /// clause at 4.
        /// </summary>
        public const int CONSTRAINT_CATALOG_COLUMN_ID = 1;

        public const int CONSTRAINT_SCHEMA_COLUMN_ID = 2;

        public const int CONSTRAINT_NAME_COLUMN_ID = 3;

        public const int CHECK_CLAUSE_COLUMN_ID = 4;

    }

}
