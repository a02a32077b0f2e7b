/*
 * Fixed metadata for the [sys].[service_contracts] view: its quoted full name and parts, type code
 * "V", all-false table-kind flags, and one-based ordinals for three columns.
 */
namespace SelsaRen.Common.SqlServer2014
{
    #region Usings


    #endregion
    public static class SysServiceContractsTraits
    {
        public const string FULL_NAME = "[sys].[service_contracts]";
		public const int ID = -442;
		public const string SCHEMA = "sys";
		public const string NAME = "service_contracts";
		public const string TYPE = "V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// NAME_COLUMN_ID is the position of a column called name; the view's own name is the
        /// separate NAME constant.
        /// </summary>
        public const int NAME_COLUMN_ID = 1;
        public const int SERVICE_CONTRACT_ID_COLUMN_ID = 2;
        public const int PRINCIPAL_ID_COLUMN_ID = 3;
    }
}
