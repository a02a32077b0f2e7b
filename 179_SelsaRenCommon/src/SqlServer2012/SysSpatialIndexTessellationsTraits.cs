/*
 * Constants for the [sys].[spatial_index_tessellations] view: its name, object ID and type code,
 * and ordinals for 16 columns.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysSpatialIndexTessellationsTraits
    {
        public const string FULL_NAME = "[sys].[spatial_index_tessellations]";
        public const int ID = -498;
        public const string SCHEMA = "sys";
        public const string NAME = "spatial_index_tessellations";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int OBJECT_ID_COLUMN_ID = 1;
        public const int INDEX_ID_COLUMN_ID = 2;
        public const int TESSELLATION_SCHEME_COLUMN_ID = 3;
        /// <summary>
        /// The four bounding box columns take ordinals 4 through 7 in the order XMIN, YMIN, XMAX,
        /// YMAX.
        /// </summary>
        public const int BOUNDING_BOX_XMIN_COLUMN_ID = 4;
        public const int BOUNDING_BOX_YMIN_COLUMN_ID = 5;
        public const int BOUNDING_BOX_XMAX_COLUMN_ID = 6;
        public const int BOUNDING_BOX_YMAX_COLUMN_ID = 7;
        /// <summary>
        /// Each grid level has a value column followed directly by its DESC column, so level n's
        /// value sits at 2n+6 and its DESC at 2n+7; for level 3 that gives 12 and 13.
        /// </summary>
        public const int LEVEL_1_GRID_COLUMN_ID = 8;
        public const int LEVEL_1_GRID_DESC_COLUMN_ID = 9;
        public const int LEVEL_2_GRID_COLUMN_ID = 10;
        public const int LEVEL_2_GRID_DESC_COLUMN_ID = 11;
        public const int LEVEL_3_GRID_COLUMN_ID = 12;
        public const int LEVEL_3_GRID_DESC_COLUMN_ID = 13;
        public const int LEVEL_4_GRID_COLUMN_ID = 14;
        public const int LEVEL_4_GRID_DESC_COLUMN_ID = 15;
        public const int CELLS_PER_OBJECT_COLUMN_ID = 16;
    }
}
