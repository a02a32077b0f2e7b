/*
 * Supplies const metadata for sys.service_contract_message_usages: quoted and split names, an ID,
 * a type code, kind flags and four column positions.
 */
using System.Diagnostics.CodeAnalysis;



namespace SelsaRen.Common.SqlServer2014
{
    /// <summary>
    /// Static class representing [sys].[service_contract_message_usages] view and its traits (columns, etc.).
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public static class SysServiceContractMessageUsagesTraits
    {
        public const string FULL_NAME = "[sys].[service_contract_message_usages]";

        public const int ID = -443;

        public const string SCHEMA = "sys";
        public const string NAME = "service_contract_message_usages";
        public const string TYPE = "V";

        /// <summary>
        /// All four kind flags are false, in line with TYPE "V".
        /// </summary>
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// The two ID columns lead at 1 and 2 and the two IS_SENT_BY columns follow at 3 and 4, so
        /// four columns are described.
        /// </summary>
        public const int SERVICE_CONTRACT_ID_COLUMN_ID = 1;
        public const int MESSAGE_TYPE_ID_COLUMN_ID = 2;
        public const int IS_SENT_BY_INITIATOR_COLUMN_ID = 3;
        public const int IS_SENT_BY_TARGET_COLUMN_ID = 4;
    }

}
