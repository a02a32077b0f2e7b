/*
 * Constants for [##MS_AgentSigningCertificate##].[vStateProvinceCountryRegion]: full name, ID,
 * schema, name, type code, four false flags and seven column positions.
 */
namespace SelsaRen.Common.SqlServer2008
{
    /// <summary>
    /// Traits for table or view [##MS_AgentSigningCertificate##].[vStateProvinceCountryRegion]
    /// </summary>
    public static class MsAgentSigningCertificatevStateProvinceCountryRegionTraits
    {
        /// <summary>
        /// Equals "[" + SCHEMA + "].[" + NAME + "]".
        /// </summary>
        public const string FULL_NAME = "[##MS_AgentSigningCertificate##].[vStateProvinceCountryRegion]";
        public const int ID = 1581248688;
        public const string SCHEMA = "##MS_AgentSigningCertificate##";
        public const string NAME = "vStateProvinceCountryRegion";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Numbering is 1-based and contiguous. The state-province columns take 1 to 4, TERRITORYID
        /// takes 5, and the country-region columns take 6 and 7.
        /// </summary>
        public const int STATEPROVINCEID_COLUMN_ID = 1;
        public const int STATEPROVINCECODE_COLUMN_ID = 2;
        public const int ISONLYSTATEPROVINCEFLAG_COLUMN_ID = 3;
        public const int STATEPROVINCENAME_COLUMN_ID = 4;
        public const int TERRITORYID_COLUMN_ID = 5;
        public const int COUNTRYREGIONCODE_COLUMN_ID = 6;
        public const int COUNTRYREGIONNAME_COLUMN_ID = 7;

    }
}
