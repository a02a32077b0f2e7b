using System;

namespace SelsaRen.Common.SqlServer2016
{
    /// <summary>
    /// Constant traits of the table function [sys].[dm_cryptographic_provider_algorithms], marked
    /// with TYPE "IF".
    /// </summary>
    public static class SysDmCryptographicProviderAlgorithmsTraits
    {
         /// <summary> Full TABLE FUNCTION Name. </summary>
        public const string FULL_NAME = "[sys].[dm_cryptographic_provider_algorithms]";
         /// <summary> Table function id. </summary>
        public const int ID = -187523193;
         /// <summary> Schema name. </summary>
        public const string SCHEMA = @"sys";
         /// <summary> Table function name. </summary>
        public const string NAME = @"dm_cryptographic_provider_algorithms";
         /// <summary> Type. </summary>
        public const string TYPE = "IF";
         /// <summary> Is system TABLE FUNCTION. </summary>
        public const bool IS_SYSTEM_TABLE = false;
        /// <summary>
        /// Is plain table. This is false because the object is a function.
        /// </summary>
        public const bool IS_TABLE = false;
         /// <summary> Is fake TABLE FUNCTION. </summary>
        public const bool IS_FAKE_TABLE = false;
         /// <summary> Is Multy Select Table Function. </summary>
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Column positions of the returned rows are 1-based and consecutive from 1 to 4.
        /// </summary>
        public const int ALGORITHM_ID_COLUMN_ID = 1;
        public const int ALGORITHM_TAG_COLUMN_ID = 2;
        public const int KEY_TYPE_COLUMN_ID = 3;
        public const int KEY_LENGTH_COLUMN_ID = 4;
    }
}
