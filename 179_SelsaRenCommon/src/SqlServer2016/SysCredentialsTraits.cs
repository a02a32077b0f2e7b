/*
 * Holds the identity of the sys.credentials view and the 1-based ordinals of its seven columns as
 * const values.
 */
#pragma warning disable 1591

namespace SelsaRen.Common.SqlServer2016
{
	public static partial class SysCredentialsTraits
	{
		public const string FULL_NAME = "[sys].[credentials]";
		public const int ID = -240;
		public const string SCHEMA = "sys";
		public const string NAME = "credentials";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// NAME is ordinal 2 here, after CREDENTIAL_ID at 1. In SysCertificatesTraits, by contrast,
		/// NAME comes first.
		/// </summary>
		public const int CREDENTIAL_ID_COLUMN_ID = 1;
		public const int NAME_COLUMN_ID = 2;
		public const int CREDENTIAL_IDENTITY_COLUMN_ID = 3;
		public const int CREATE_DATE_COLUMN_ID = 4;
		public const int MODIFY_DATE_COLUMN_ID = 5;
		public const int TARGET_TYPE_COLUMN_ID = 6;
		/// <summary>
		/// TARGET_TYPE and TARGET_ID close the list at 6 and 7.
		/// </summary>
		public const int TARGET_ID_COLUMN_ID = 7;
	} // class SysCredentialsTraits
} // namespace SelsaRen.Common.SqlServer2016

#pragma warning restore 1591
