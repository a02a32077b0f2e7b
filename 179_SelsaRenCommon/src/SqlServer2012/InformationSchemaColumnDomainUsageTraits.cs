/*
 * Describes [INFORMATION_SCHEMA].[COLUMN_DOMAIN_USAGE] with seven column ordinals: three DOMAIN_
 * parts, then three TABLE_ parts, then COLUMN_NAME.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class InformationSchemaColumnDomainUsageTraits
    {
        public const string FULL_NAME = "[INFORMATION_SCHEMA].[COLUMN_DOMAIN_USAGE]";
        public const int ID = -464069102;
        public const string SCHEMA = "INFORMATION_SCHEMA";
        public const string NAME = "COLUMN_DOMAIN_USAGE";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int DOMAIN_CATALOG_COLUMN_ID = 1;
        public const int DOMAIN_SCHEMA_COLUMN_ID = 2;
        public const int DOMAIN_NAME_COLUMN_ID = 3;
        /// <summary>
        /// TABLE_CATALOG is 4 here but 1 in the columns view class, so ordinals for columns with
        /// the same name must come from this class.
        /// </summary>
        public const int TABLE_CATALOG_COLUMN_ID = 4;
        public const int TABLE_SCHEMA_COLUMN_ID = 5;
        public const int TABLE_NAME_COLUMN_ID = 6;
        public const int COLUMN_NAME_COLUMN_ID = 7;
    } //class
} //namespace
