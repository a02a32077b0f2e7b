/*
 * Constants for the top version generators view: name parts, the view type code, four false flags
 * and three column ids.
 */
using System.Diagnostics.CodeAnalysis;


namespace SelsaRen.Common.SqlServer2014
{
    /// <summary>
    /// This class is just a place holder for traits for [sys].[dm_tran_top_version_generatorsTraits].
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class SysDmTranTopVersionGeneratorsTraits
    {
        public const string FULL_NAME = "[sys].[dm_tran_top_version_generators]";
        public const int ID = -905518681;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_tran_top_version_generators";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// DATABASE_ID and ROWSET_ID are 1 and 2 here but 3 and 4 in the version store traits
        /// class, so same-named constants differ between these classes.
        /// </summary>
        public const int DATABASE_ID_COLUMN_ID = 1;
        public const int ROWSET_ID_COLUMN_ID = 2;
        public const int AGGREGATED_RECORD_LENGTH_IN_BYTES_COLUMN_ID = 3;
    }
}
