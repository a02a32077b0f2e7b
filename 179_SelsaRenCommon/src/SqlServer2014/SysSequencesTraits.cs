/*
 * Holds const metadata for the sys.sequences view: bracketed and split names, a negative ID, a
 * type code, four false kind flags and the positions of 25 columns. Callers read the values
 * directly; no method, state or call order is involved.
 */
using System.Diagnostics.CodeAnalysis;



namespace SelsaRen.Common.SqlServer2014
{
    /// <summary>
    /// Static class representing [sys].[sequences] view and its traits (columns, etc.).
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public static class SysSequencesTraits
    {
        public const string FULL_NAME = "[sys].[sequences]";

        public const int ID = -515;

        public const string SCHEMA = "sys";
        public const string NAME = "sequences";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Columns 1 to 12 carry general object data such as name, owner, schema, type and dates;
        /// sequence-specific settings start at START_VALUE_COLUMN_ID 13.
        /// </summary>
        public const int NAME_COLUMN_ID = 1;
        public const int OBJECT_ID_COLUMN_ID = 2;
        public const int PRINCIPAL_ID_COLUMN_ID = 3;
        public const int SCHEMA_ID_COLUMN_ID = 4;
        public const int PARENT_OBJECT_ID_COLUMN_ID = 5;
        public const int TYPE_COLUMN_ID = 6;
        public const int TYPE_DESC_COLUMN_ID = 7;
        public const int CREATE_DATE_COLUMN_ID = 8;
        public const int MODIFY_DATE_COLUMN_ID = 9;
        public const int IS_MS_SHIPPED_COLUMN_ID = 10;
        public const int IS_PUBLISHED_COLUMN_ID = 11;
        public const int IS_SCHEMA_PUBLISHED_COLUMN_ID = 12;
        public const int START_VALUE_COLUMN_ID = 13;
        public const int INCREMENT_COLUMN_ID = 14;
        public const int MINIMUM_VALUE_COLUMN_ID = 15;
        public const int MAXIMUM_VALUE_COLUMN_ID = 16;
        public const int IS_CYCLING_COLUMN_ID = 17;
        public const int IS_CACHED_COLUMN_ID = 18;
        public const int CACHE_SIZE_COLUMN_ID = 19;
        public const int SYSTEM_TYPE_ID_COLUMN_ID = 20;
        public const int USER_TYPE_ID_COLUMN_ID = 21;
        /// <summary>
        /// PRECISION and SCALE at 22 and 23 come straight after the two type IDs at 20 and 21.
        /// </summary>
        public const int PRECISION_COLUMN_ID = 22;
        public const int SCALE_COLUMN_ID = 23;
        public const int CURRENT_VALUE_COLUMN_ID = 24;
        /// <summary>
        /// IS_EXHAUSTED at 25 is the last position, so 25 columns are described and an ordinal
        /// above 25 matches no constant here.
        /// </summary>
        public const int IS_EXHAUSTED_COLUMN_ID = 25;
    }

}
