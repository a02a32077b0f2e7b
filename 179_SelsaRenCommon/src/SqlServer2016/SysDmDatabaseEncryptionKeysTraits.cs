using System;

namespace SelsaRen.Common.SqlServer2016
{
    /// <summary>
    /// Constant traits of the view [sys].[dm_database_encryption_keys].
    /// </summary>
    public static class SysDmDatabaseEncryptionKeysTraits
    {
         /// <summary> Full View name. </summary>
        public const string FULL_NAME = "[sys].[dm_database_encryption_keys]";
         /// <summary> View id. </summary>
        public const int ID = -770418002;
         /// <summary> Schema name. </summary>
        public const string SCHEMA = @"sys";
         /// <summary> View name. </summary>
        public const string NAME = @"dm_database_encryption_keys";
         /// <summary> Type. </summary>
        public const string TYPE = "V";
         /// <summary> Is system view. </summary>
        public const bool IS_SYSTEM_TABLE = false;
        /// <summary>
        /// Is plain table. This is false for a view.
        /// </summary>
        public const bool IS_TABLE = false;
         /// <summary> Is fake view. </summary>
        public const bool IS_FAKE_TABLE = false;
         /// <summary> Is table function view. </summary>
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Column positions are 1-based and consecutive from 1 to 12. The five date columns sit
        /// together at positions 3 to 7.
        /// </summary>
        public const int DATABASE_ID_COLUMN_ID = 1;
        public const int ENCRYPTION_STATE_COLUMN_ID = 2;
        public const int CREATE_DATE_COLUMN_ID = 3;
        public const int REGENERATE_DATE_COLUMN_ID = 4;
        public const int MODIFY_DATE_COLUMN_ID = 5;
        public const int SET_DATE_COLUMN_ID = 6;
        public const int OPENED_DATE_COLUMN_ID = 7;
        public const int KEY_ALGORITHM_COLUMN_ID = 8;
        public const int KEY_LENGTH_COLUMN_ID = 9;
        public const int ENCRYPTOR_THUMBPRINT_COLUMN_ID = 10;
        public const int ENCRYPTOR_TYPE_COLUMN_ID = 11;
        /// <summary>
        /// This is the last of the 12 columns.
        /// </summary>
        public const int PERCENT_COMPLETE_COLUMN_ID = 12;
    }
}
