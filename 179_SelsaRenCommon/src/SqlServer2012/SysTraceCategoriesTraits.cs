/*
 * Names the view sys.trace_categories: bracketed full name, object id, type code "V" with all four
 * IS_ flags false, and three column ids.
 */
using SelsaRen.Common.Logging;

namespace SelsaRen.Common.SqlServer2012
{
    public static class SysTraceCategoriesTraits
    {
        public const string FULL_NAME = "[sys].[trace_categories]";
        public const int ID = -255560655;
        public const string SCHEMA = "sys";
        public const string NAME = "trace_categories";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int CATEGORY_ID_COLUMN_ID = 1;
        public const int NAME_COLUMN_ID = 2;
        /// <summary>
        /// TYPE_COLUMN_ID (3) is a column id, separate from the TYPE constant "V", which classifies
        /// the view itself.
        /// </summary>
        public const int TYPE_COLUMN_ID = 3;
    }
}
