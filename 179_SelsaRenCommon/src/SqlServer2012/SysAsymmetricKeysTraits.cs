/*
 * Holds constants for [sys].[asymmetric_keys]: its names, ID, type code, flags and sixteen 1-based
 * column numbers.
 */
namespace SelsaRen.Common.SqlServer2012
{
    using System;
    using System.Linq;

    //Generated from Anchor model for database SQL
    public static class SysAsymmetricKeysTraits
    {
        public const string FULL_NAME  = "[sys].[asymmetric_keys]";
        public const Int32  ID  = -469;
        public const string SCHEMA  = "sys";
        public const string NAME  = "asymmetric_keys";
        public const string TYPE  = "V";
        public const Boolean  IS_SYSTEM_TABLE  = false;
        public const Boolean  IS_TABLE  = false;
        public const Boolean  IS_FAKE_TABLE  = false;
        public const Boolean  IS_TABLE_FUNCTION  = false;

        #region Columns

        /// <summary>
        /// Code columns are followed by their _DESC partners: PVT_KEY_ENCRYPTION_TYPE at 4 with
        /// PVT_KEY_ENCRYPTION_TYPE_DESC at 5, and ALGORITHM at 7 with ALGORITHM_DESC at 8.
        /// </summary>
        public const Int32  NAME_COLUMN_ID = 1;
        public const Int32  PRINCIPAL_ID_COLUMN_ID = 2;
        public const Int32  ASYMMETRIC_KEY_ID_COLUMN_ID = 3;
        public const Int32  PVT_KEY_ENCRYPTION_TYPE_COLUMN_ID = 4;
        public const Int32  PVT_KEY_ENCRYPTION_TYPE_DESC_COLUMN_ID = 5;
        public const Int32  THUMBPRINT_COLUMN_ID = 6;
        public const Int32  ALGORITHM_COLUMN_ID = 7;
        public const Int32  ALGORITHM_DESC_COLUMN_ID = 8;
        public const Int32  KEY_LENGTH_COLUMN_ID = 9;
        public const Int32  SID_COLUMN_ID = 10;
        public const Int32  STRING_SID_COLUMN_ID = 11;
        public const Int32  PUBLIC_KEY_COLUMN_ID = 12;
        /// <summary>
        /// ATTESTED_BY at 13 sits between PUBLIC_KEY and the three provider columns at 14 to 16;
        /// CRYPTOGRAPHIC_PROVIDER_ALGID_COLUMN_ID = 16 is the last and equals the column count.
        /// </summary>
        public const Int32  ATTESTED_BY_COLUMN_ID = 13;
        public const Int32  PROVIDER_TYPE_COLUMN_ID = 14;
        public const Int32  CRYPTOGRAPHIC_PROVIDER_GUID_COLUMN_ID = 15;
        public const Int32  CRYPTOGRAPHIC_PROVIDER_ALGID_COLUMN_ID = 16;

        #endregion
    }
}
