/*
 * Describes the catalog view [sys].[spatial_index_tessellations] with const identity values and
 * the positions of its 16 columns.
 */
namespace SelsaRen.Common.SqlServer2016
{
	public static class SysSpatialIndexTessellationsTraits
	{
		public const string FULL_NAME = @"[sys].[spatial_index_tessellations]";
		public const int ID = -498;
		public const string SCHEMA = @"sys";
		public const string NAME = @"spatial_index_tessellations";
		public const string TYPE = @"V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		public const int OBJECT_ID_COLUMN_ID = 1;
		public const int INDEX_ID_COLUMN_ID = 2;
		public const int TESSELLATION_SCHEME_COLUMN_ID = 3;
		/// <summary>
		/// The bounding box fills positions 4 to 7 in the order xmin, ymin, xmax, ymax, so the
		/// bounds are grouped as minimums then maximums rather than by axis.
		/// </summary>
		public const int BOUNDING_BOX_XMIN_COLUMN_ID = 4;
		public const int BOUNDING_BOX_YMIN_COLUMN_ID = 5;
		public const int BOUNDING_BOX_XMAX_COLUMN_ID = 6;
		public const int BOUNDING_BOX_YMAX_COLUMN_ID = 7;
		/// <summary>
		/// Each of the four grid levels takes two adjacent positions, value then description, at 8
		/// + 2 × (level − 1). For example, level 3 is at 12 and its description at 13.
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
