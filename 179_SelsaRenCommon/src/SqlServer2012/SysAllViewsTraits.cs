/*
 * Describes [sys].[all_views] with constants for its full and split name, ID, type code, four
 * flags and nineteen 1-based column numbers.
 */
namespace SelsaRen.Common.SqlServer2012
{
    using System;
    using System.Linq;

    //Generated from Anchor model for database SQL
    public static class SysAllViewsTraits
    {
        public const string FULL_NAME  = "[sys].[all_views]";
        /// <summary>
        /// A fixed literal; together with -101, -103, -104 and -107 in the other sys.all_ classes,
        /// these values are close but not consecutive, so none can be computed from another.
        /// </summary>
        public const Int32  ID  = -102;
        public const string SCHEMA  = "sys";
        public const string NAME  = "all_views";
        public const string TYPE  = "V";
        public const Boolean  IS_SYSTEM_TABLE  = false;
        public const Boolean  IS_TABLE  = false;
        public const Boolean  IS_FAKE_TABLE  = false;
        public const Boolean  IS_TABLE_FUNCTION  = false;

        #region Columns

        /// <summary>
        /// Numbers 1 to 12 repeat those of SysAllObjectsTraits exactly; only 13 onward belong to
        /// this class alone.
        /// </summary>
        public const Int32  NAME_COLUMN_ID = 1;
        public const Int32  OBJECT_ID_COLUMN_ID = 2;
        public const Int32  PRINCIPAL_ID_COLUMN_ID = 3;
        public const Int32  SCHEMA_ID_COLUMN_ID = 4;
        public const Int32  PARENT_OBJECT_ID_COLUMN_ID = 5;
        public const Int32  TYPE_COLUMN_ID = 6;
        public const Int32  TYPE_DESC_COLUMN_ID = 7;
        public const Int32  CREATE_DATE_COLUMN_ID = 8;
        public const Int32  MODIFY_DATE_COLUMN_ID = 9;
        public const Int32  IS_MS_SHIPPED_COLUMN_ID = 10;
        public const Int32  IS_PUBLISHED_COLUMN_ID = 11;
        public const Int32  IS_SCHEMA_PUBLISHED_COLUMN_ID = 12;
        /// <summary>
        /// IS_REPLICATED is 13 here but 16 in SysAllColumnsTraits, so the constant must come from
        /// the class for the view being read.
        /// </summary>
        public const Int32  IS_REPLICATED_COLUMN_ID = 13;
        public const Int32  HAS_REPLICATION_FILTER_COLUMN_ID = 14;
        public const Int32  HAS_OPAQUE_METADATA_COLUMN_ID = 15;
        public const Int32  HAS_UNCHECKED_ASSEMBLY_DATA_COLUMN_ID = 16;
        public const Int32  WITH_CHECK_OPTION_COLUMN_ID = 17;
        public const Int32  IS_DATE_CORRELATION_VIEW_COLUMN_ID = 18;
        public const Int32  IS_TRACKED_BY_CDC_COLUMN_ID = 19;

        #endregion
    }
}
