/*
 * Holds the const name parts, type code, four false flags and 1-based column positions, 1 to 10,
 * for the log-info function in the sys schema.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysDmDbLogInfoTraits
    {
        /// <summary>
        /// Equals "[" + SCHEMA + "].[" + NAME + "]".
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_db_log_info]";

        public const int ID = -526971907;

        public const string SCHEMA = "sys";
    
        public const string NAME = @"dm_db_log_info";
    
        public const string TYPE = @"IF";

        public const bool IS_SYSTEM_TABLE = false;

        public const bool IS_TABLE = false;

        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// The database and file ids come first, at 1 and 2.
        /// </summary>
        public const int DATABASE_ID_COLUMN_ID = 1;

        public const int FILE_ID_COLUMN_ID = 2;

        /// <summary>
        /// Every position from 3 to 10 belongs to a column whose name starts with VLF; the two LSN
        /// columns end the list at 9 and 10.
        /// </summary>
        public const int VLF_BEGIN_OFFSET_COLUMN_ID = 3;

        public const int VLF_SIZE_MB_COLUMN_ID = 4;

        public const int VLF_SEQUENCE_NUMBER_COLUMN_ID = 5;

        public const int VLF_ACTIVE_COLUMN_ID = 6;

        public const int VLF_STATUS_COLUMN_ID = 7;

        public const int VLF_PARITY_COLUMN_ID = 8;

        public const int VLF_FIRST_LSN_COLUMN_ID = 9;

        public const int VLF_CREATE_LSN_COLUMN_ID = 10;

    } /* SysDmDbLogInfoTraits */

} /* SelsaRen.Common.SqlServer2017 */
