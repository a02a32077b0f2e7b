/*
 * Holds, as constants, the metadata for the view [sys].[dm_db_uncontained_entities]: names, object
 * id, type code, kind flags and the 1-based positions of nine columns.
 */
using Model = SelsaRen.Common.SqlServer2012;
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysDmDbUncontainedEntitiesTraits
    {
        public const string FULL_NAME = "[sys].[dm_db_uncontained_entities]";
        public const int ID = -657753107;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_db_uncontained_entities";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// CLASS, CLASS_DESC and MAJOR_ID sit at 1 to 3 just as in
        /// SysDmDbObjectsDisabledOnCompatibilityLevelChangeTraits; from position 4 on the two
        /// classes differ.
        /// </summary>
        public const int CLASS_COLUMN_ID = 1;
        public const int CLASS_DESC_COLUMN_ID = 2;
        public const int MAJOR_ID_COLUMN_ID = 3;
        public const int STATEMENT_LINE_NUMBER_COLUMN_ID = 4;
        /// <summary>
        /// Begin and end offsets are adjacent, at 5 and 6.
        /// </summary>
        public const int STATEMENT_OFFSET_BEGIN_COLUMN_ID = 5;
        public const int STATEMENT_OFFSET_END_COLUMN_ID = 6;
        public const int STATEMENT_TYPE_COLUMN_ID = 7;
        public const int FEATURE_NAME_COLUMN_ID = 8;
        public const int FEATURE_TYPE_NAME_COLUMN_ID = 9;
    } // end of public class SysDmDbUncontainedEntitiesTraits 
} //end of SelsaRen.Common.SqlServer2012
