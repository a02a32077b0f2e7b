/*
 * Compile-time constants for the sys.dm_tran_version_store view: names, id, type code, flags and
 * the 1-based positions of its ten columns. Being consts, they are copied into callers when those
 * compile.
 */
using SelsaRen.Common;
using System.Data.Common;
using System.Linq.Expressions;
using System.Security.Permissions;
using SelsaRen.Common.SqlServer2005;

namespace SelsaRen.Common.SqlServer2005 {
    public static class SysDmTranVersionStoreTraits {
        
        public const string FULL_NAME = "[sys].[dm_tran_version_store]";
        public const int ID = -42590756;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_tran_version_store";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Ids run 1 to 10 without gaps.
        /// </summary>
        public const int TRANSACTION_SEQUENCE_NUM_COLUMN_ID = 1;
        public const int VERSION_SEQUENCE_NUM_COLUMN_ID = 2;
        public const int DATABASE_ID_COLUMN_ID = 3;
        public const int ROWSET_ID_COLUMN_ID = 4;
        public const int STATUS_COLUMN_ID = 5;
        public const int MIN_LENGTH_IN_BYTES_COLUMN_ID = 6;
        /// <summary>
        /// The length and image columns alternate, with the first part at 7 and 8 and the second
        /// part at 9 and 10; each length comes directly before its image.
        /// </summary>
        public const int RECORD_LENGTH_FIRST_PART_IN_BYTES_COLUMN_ID = 7;
        public const int RECORD_IMAGE_FIRST_PART_COLUMN_ID = 8;
        public const int RECORD_LENGTH_SECOND_PART_IN_BYTES_COLUMN_ID = 9;
        public const int RECORD_IMAGE_SECOND_PART_COLUMN_ID = 10;
    }
}
