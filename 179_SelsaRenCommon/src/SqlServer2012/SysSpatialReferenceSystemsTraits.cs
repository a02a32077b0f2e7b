/*
 * Constants for the [sys].[spatial_reference_systems] view, with ordinals 1 to 6 for its columns.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysSpatialReferenceSystemsTraits
    {
        public const string FULL_NAME = "[sys].[spatial_reference_systems]";
        /// <summary>
        /// This negative ID lies far outside the -192 to -498 range the other view classes use. It
        /// is a plain int constant and nothing here derives it.
        /// </summary>
        public const int ID = -50028427;
        public const string SCHEMA = "sys";
        public const string NAME = "spatial_reference_systems";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int SPATIAL_REFERENCE_ID_COLUMN_ID = 1;
        public const int AUTHORITY_NAME_COLUMN_ID = 2;
        public const int AUTHORIZED_SPATIAL_REFERENCE_ID_COLUMN_ID = 3;
        public const int WELL_KNOWN_TEXT_COLUMN_ID = 4;
        public const int UNIT_OF_MEASURE_COLUMN_ID = 5;
        public const int UNIT_CONVERSION_FACTOR_COLUMN_ID = 6;
    }
}
