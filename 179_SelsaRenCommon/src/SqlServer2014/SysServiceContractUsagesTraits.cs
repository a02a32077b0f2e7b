/*
 * Fixed metadata for the two-column [sys].[service_contract_usages] view: its bracket-quoted full
 * name with schema and name parts, type code "V", four table-kind flags that are all false, and
 * one-based column ordinals.
 */
namespace SelsaRen.Common.SqlServer2014
{
    #region Usings


    #endregion
    public static class SysServiceContractUsagesTraits
    {
        public const string FULL_NAME = "[sys].[service_contract_usages]";
		public const int ID = -445;
		public const string SCHEMA = "sys";
		public const string NAME = "service_contract_usages";
		public const string TYPE = "V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

        public const int SERVICE_ID_COLUMN_ID = 1;
        public const int SERVICE_CONTRACT_ID_COLUMN_ID = 2;
    }
}
