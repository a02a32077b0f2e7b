/*
 * Constants for [##MS_AgentSigningCertificate##].[vAdditionalContactInfo]: full name, ID, schema,
 * name, type code, four false flags and 17 column positions numbered from 1. As consts, the values
 * are inlined into callers at compile time.
 */
namespace SelsaRen.Common.SqlServer2008
{
    /// <summary>
    /// Traits for table or view [##MS_AgentSigningCertificate##].[vAdditionalContactInfo]
    /// </summary>
    public static class MsAgentSigningCertificatevAdditionalContactInfoTraits
    {
        /// <summary>
        /// The schema keeps its ## characters inside the square brackets, while SCHEMA holds the
        /// same text without brackets.
        /// </summary>
        public const string FULL_NAME = "[##MS_AgentSigningCertificate##].[vAdditionalContactInfo]";
        /// <summary>
        /// Positive here, while every INFORMATION_SCHEMA class in this set has a negative ID.
        /// </summary>
        public const int ID = 1357247890;
        public const string SCHEMA = "##MS_AgentSigningCertificate##";
        public const string NAME = "vAdditionalContactInfo";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Positions run from 1 to 17 in declared order.
        /// </summary>
        public const int CONTACTID_COLUMN_ID = 1;
        public const int FIRSTNAME_COLUMN_ID = 2;
        public const int MIDDLENAME_COLUMN_ID = 3;
        public const int LASTNAME_COLUMN_ID = 4;
        public const int TELEPHONENUMBER_COLUMN_ID = 5;
        public const int TELEPHONESPECIALINSTRUCTIONS_COLUMN_ID = 6;
        public const int STREET_COLUMN_ID = 7;
        public const int CITY_COLUMN_ID = 8;
        public const int STATEPROVINCE_COLUMN_ID = 9;
        public const int POSTALCODE_COLUMN_ID = 10;
        public const int COUNTRYREGION_COLUMN_ID = 11;
        public const int HOMEADDRESSSPECIALINSTRUCTIONS_COLUMN_ID = 12;
        public const int EMAILADDRESS_COLUMN_ID = 13;
        public const int EMAILSPECIALINSTRUCTIONS_COLUMN_ID = 14;
        public const int EMAILTELEPHONENUMBER_COLUMN_ID = 15;
        /// <summary>
        /// ROWGUID at 16 and MODIFIEDDATE at 17 close the layout.
        /// </summary>
        public const int ROWGUID_COLUMN_ID = 16;
        public const int MODIFIEDDATE_COLUMN_ID = 17;

    }
}
