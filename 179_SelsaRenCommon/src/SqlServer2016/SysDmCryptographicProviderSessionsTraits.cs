using System;

namespace SelsaRen.Common.SqlServer2016
{
    /// <summary>
    /// Constant traits of the table function [sys].[dm_cryptographic_provider_sessions], TYPE "IF".
    /// </summary>
    public static class SysDmCryptographicProviderSessionsTraits
    {
         /// <summary> Full TABLE FUNCTION Name. </summary>
        public const string FULL_NAME = "[sys].[dm_cryptographic_provider_sessions]";
         /// <summary> Table function id. </summary>
        public const int ID = -493793556;
         /// <summary> Schema name. </summary>
        public const string SCHEMA = @"sys";
         /// <summary> Table function name. </summary>
        public const string NAME = @"dm_cryptographic_provider_sessions";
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
        /// Column positions are 1-based and consecutive from 1 to 4. PROVIDER_ID is position 1 here
        /// and can be matched with the same-named column of the properties view.
        /// </summary>
        public const int PROVIDER_ID_COLUMN_ID = 1;
        public const int SESSION_HANDLE_COLUMN_ID = 2;
        public const int IDENTITY_COLUMN_ID = 3;
        public const int SPID_COLUMN_ID = 4;
    }
}
