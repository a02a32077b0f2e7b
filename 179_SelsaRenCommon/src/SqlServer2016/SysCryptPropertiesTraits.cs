/*
 * Constants for the sys.crypt_properties view: its names, the view type code, the kind flags and
 * seven column ordinals.
 */
#pragma warning disable 1591

namespace SelsaRen.Common.SqlServer2016
{
	public static partial class SysCryptPropertiesTraits
	{
		public const string FULL_NAME = "[sys].[crypt_properties]";
		public const int ID = -466;
		public const string SCHEMA = "sys";
		public const string NAME = "crypt_properties";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// CLASS at 1 pairs with CLASS_DESC at 2, just as CRYPT_TYPE at 5 pairs with
		/// CRYPT_TYPE_DESC at 6.
		/// </summary>
		public const int CLASS_COLUMN_ID = 1;
		public const int CLASS_DESC_COLUMN_ID = 2;
		public const int MAJOR_ID_COLUMN_ID = 3;
		/// <summary>
		/// THUMBPRINT is ordinal 4 here and 14 in SysCertificatesTraits.
		/// </summary>
		public const int THUMBPRINT_COLUMN_ID = 4;
		public const int CRYPT_TYPE_COLUMN_ID = 5;
		public const int CRYPT_TYPE_DESC_COLUMN_ID = 6;
		public const int CRYPT_PROPERTY_COLUMN_ID = 7;
	} // class SysCryptPropertiesTraits
} // namespace SelsaRen.Common.SqlServer2016

#pragma warning restore 1591
