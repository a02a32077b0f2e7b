/*
 * Supplies constants for the sys.crypt_properties catalog view and the positions of its seven
 * columns, 1 through 7. Coded columns and their _DESC partners sit side by side: CLASS at 1 with
 * CLASS_DESC at 2, and CRYPT_TYPE at 5 with CRYPT_TYPE_DESC at 6. In this class, a _DESC ordinal
 * is always its partner plus one.
 */
namespace SelsaRen.Common.SqlServer2014
{
	public static class SysCryptPropertiesTraits
	{
		public const string FULL_NAME                = "[sys].[crypt_properties]";
		public const int    ID                       = -466;
		public const string SCHEMA                   = "sys";
		public const string NAME                     = "crypt_properties";
		public const string TYPE                     = "V";
		public const bool   IS_SYSTEM_TABLE          = false;
		public const bool   IS_TABLE                 = false;
		public const bool   IS_FAKE_TABLE            = false;
		public const bool   IS_TABLE_FUNCTION        = false;

		public const int CLASS_COLUMN_ID                         = 1;
		public const int CLASS_DESC_COLUMN_ID                    = 2;
		public const int MAJOR_ID_COLUMN_ID                      = 3;
		public const int THUMBPRINT_COLUMN_ID                    = 4;
		public const int CRYPT_TYPE_COLUMN_ID                    = 5;
		public const int CRYPT_TYPE_DESC_COLUMN_ID               = 6;
		public const int CRYPT_PROPERTY_COLUMN_ID                = 7;
	}
}
