/*
 * Provides constants that name the SQL Server view [sys].[dm_db_uncontained_entities] and number
 * its nine columns from 1.
 */
using System;

namespace SelsaRen.Common.SqlServer2014
{
    public static class SysDmDbUncontainedEntitiesTraits
    {
        public const String FULL_NAME = "[sys].[dm_db_uncontained_entities]";
        public const int ID = -657753107;
        public const String SCHEMA = "sys";
        public const String NAME = "dm_db_uncontained_entities";
        public const String TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// CLASS, CLASS_DESC and MAJOR_ID take the same ordinals, 1 to 3, as in
        /// SysDmDbObjectsDisabledOnCompatibilityLevelChangeTraits. After that the two lists differ.
        /// </summary>
        public const int CLASS_COLUMN_ID = 1;
        public const int CLASS_DESC_COLUMN_ID = 2;
        public const int MAJOR_ID_COLUMN_ID = 3;
        /// <summary>
        /// The statement line number and begin and end offsets fill ordinals 4 to 6, and the
        /// statement type is at 7.
        /// </summary>
        public const int STATEMENT_LINE_NUMBER_COLUMN_ID = 4;
        public const int STATEMENT_OFFSET_BEGIN_COLUMN_ID = 5;
        public const int STATEMENT_OFFSET_END_COLUMN_ID = 6;
        public const int STATEMENT_TYPE_COLUMN_ID = 7;
        public const int FEATURE_NAME_COLUMN_ID = 8;
        public const int FEATURE_TYPE_NAME_COLUMN_ID = 9;
    }
}
