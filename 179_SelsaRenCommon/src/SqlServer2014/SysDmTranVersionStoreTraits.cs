/*
 * Constants for the version store view: name parts, the view type code, four false flags and ten
 * column ids from 1 to 10.
 */
using System.Diagnostics.CodeAnalysis;


namespace SelsaRen.Common.SqlServer2014
{
    /// <summary>
    /// This class is just a place holder for traits for [sys].[dm_tran_version_storeTraits].
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class SysDmTranVersionStoreTraits
    {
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
        /// The two sequence numbers lead as columns 1 and 2, before database id and rowset id at 3
        /// and 4.
        /// </summary>
        public const int TRANSACTION_SEQUENCE_NUM_COLUMN_ID = 1;
        public const int VERSION_SEQUENCE_NUM_COLUMN_ID = 2;
        public const int DATABASE_ID_COLUMN_ID = 3;
        public const int ROWSET_ID_COLUMN_ID = 4;
        public const int STATUS_COLUMN_ID = 5;
        /// <summary>
        /// Lengths and images alternate from 6 to 10: the minimum length, then the first part's
        /// length and image, then the second part's length and image.
        /// </summary>
        public const int MIN_LENGTH_IN_BYTES_COLUMN_ID = 6;
        public const int RECORD_LENGTH_FIRST_PART_IN_BYTES_COLUMN_ID = 7;
        public const int RECORD_IMAGE_FIRST_PART_COLUMN_ID = 8;
        public const int RECORD_LENGTH_SECOND_PART_IN_BYTES_COLUMN_ID = 9;
        public const int RECORD_IMAGE_SECOND_PART_COLUMN_ID = 10;
    }
}
