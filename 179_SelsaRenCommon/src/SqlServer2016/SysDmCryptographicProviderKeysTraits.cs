using System;

namespace SelsaRen.Common.SqlServer2016
{
    /// <summary>
    /// Constant traits of the table function [sys].[dm_cryptographic_provider_keys], TYPE "IF".
    /// </summary>
    public static class SysDmCryptographicProviderKeysTraits
    {
         /// <summary> Full TABLE FUNCTION Name. </summary>
        public const string FULL_NAME = "[sys].[dm_cryptographic_provider_keys]";
         /// <summary> Table function id. </summary>
        public const int ID = -968697804;
         /// <summary> Schema name. </summary>
        public const string SCHEMA = @"sys";
         /// <summary> Table function name. </summary>
        public const string NAME = @"dm_cryptographic_provider_keys";
         /// <summary> Type. </summary>
        public const string TYPE = "IF";
         /// <summary> Is system TABLE FUNCTION. </summary>
        public const bool IS_SYSTEM_TABLE = false;
        /// <summary>
        /// Is plain table. This is false for a function.
        /// </summary>
        public const bool IS_TABLE = false;
         /// <summary> Is fake TABLE FUNCTION. </summary>
        public const bool IS_FAKE_TABLE = false;
         /// <summary> Is Multy Select Table Function. </summary>
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Column positions are 1-based and consecutive from 1 to 7. ALGORITHM_ID is 4 here but 1
        /// in SysDmCryptographicProviderAlgorithmsTraits.
        /// </summary>
        public const int KEY_ID_COLUMN_ID = 1;
        public const int KEY_NAME_COLUMN_ID = 2;
        public const int KEY_THUMBPRINT_COLUMN_ID = 3;
        public const int ALGORITHM_ID_COLUMN_ID = 4;
        public const int ALGORITHM_TAG_COLUMN_ID = 5;
        public const int KEY_TYPE_COLUMN_ID = 6;
        public const int KEY_LENGTH_COLUMN_ID = 7;
    }
}
