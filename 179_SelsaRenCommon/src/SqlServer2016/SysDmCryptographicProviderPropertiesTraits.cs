using System;

namespace SelsaRen.Common.SqlServer2016
{
    /// <summary>
    /// Constant traits of the view [sys].[dm_cryptographic_provider_properties]. Unlike its
    /// neighbouring cryptographic-provider classes, TYPE is "V", not "IF".
    /// </summary>
    public static class SysDmCryptographicProviderPropertiesTraits
    {
         /// <summary> Full View name. </summary>
        public const string FULL_NAME = "[sys].[dm_cryptographic_provider_properties]";
         /// <summary> View id. </summary>
        public const int ID = -438926401;
         /// <summary> Schema name. </summary>
        public const string SCHEMA = @"sys";
         /// <summary> View name. </summary>
        public const string NAME = @"dm_cryptographic_provider_properties";
         /// <summary> Type. </summary>
        public const string TYPE = "V";
         /// <summary> Is system view. </summary>
        public const bool IS_SYSTEM_TABLE = false;
        /// <summary>
        /// Is plain table. This is false for a view.
        /// </summary>
        public const bool IS_TABLE = false;
         /// <summary> Is fake view. </summary>
        public const bool IS_FAKE_TABLE = false;
         /// <summary> Is table function view. </summary>
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Column positions are 1-based and consecutive from 1 to 14. The PERSISTANCE spelling is
        /// kept in the member names, so renaming them would break callers.
        /// </summary>
        public const int PROVIDER_ID_COLUMN_ID = 1;
        public const int GUID_COLUMN_ID = 2;
        public const int PROVIDER_VERSION_COLUMN_ID = 3;
        public const int SQLCRYPT_VERSION_COLUMN_ID = 4;
        public const int FRIENDLY_NAME_COLUMN_ID = 5;
        public const int AUTHENTICATION_TYPE_COLUMN_ID = 6;
        public const int SYMMETRIC_KEY_SUPPORT_COLUMN_ID = 7;
        public const int SYMMETRIC_KEY_PERSISTANCE_COLUMN_ID = 8;
        public const int SYMMETRIC_KEY_EXPORT_COLUMN_ID = 9;
        public const int SYMMETRIC_KEY_IMPORT_COLUMN_ID = 10;
        public const int ASYMMETRIC_KEY_SUPPORT_COLUMN_ID = 11;
        public const int ASYMMETRIC_KEY_PERSISTANCE_COLUMN_ID = 12;
        public const int ASYMMETRIC_KEY_EXPORT_COLUMN_ID = 13;
        public const int ASYMMETRIC_KEY_IMPORT_COLUMN_ID = 14;
    }
}
