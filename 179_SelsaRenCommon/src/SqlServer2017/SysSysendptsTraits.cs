/*
 * Compile-time constants for [sys].[sysendpts]: a bracketed full name, ID, schema, name, type
 * code, four flags and a 1-based ordinal for each of its 20 columns. There is no code to run, so
 * no call order applies.
 */
namespace SelsaRen.Common.SqlServer2017
{
	public static class SysSysendptsTraits
	{
		public const string FULL_NAME = "[sys].[sysendpts]";
		public const int ID = 56;
		public const string SCHEMA = "sys";
		public const string NAME = "sysendpts";
		public const string TYPE = "S";
		public const bool IS_SYSTEM_TABLE = true;
		public const bool IS_TABLE = true;
		public const bool IS_FAKE_TABLE = true;
		public const bool IS_TABLE_FUNCTION = true;
		/// <summary>
		/// The ordinals go up by one from 1 in declaration order, so a zero-based position is the
		/// value minus one. For example, NAME_COLUMN_ID 2 gives position 1.
		/// </summary>
		public const int ID_COLUMN_ID = 1;
		public const int NAME_COLUMN_ID = 2;
		public const int PROTOCOL_COLUMN_ID = 3;
		public const int TYPE_COLUMN_ID = 4;
		public const int BSTAT_COLUMN_ID = 5;
		public const int AFFINITY_COLUMN_ID = 6;
		public const int PSTAT_COLUMN_ID = 7;
		public const int TSTAT_COLUMN_ID = 8;
		public const int TYPEINT_COLUMN_ID = 9;
		public const int PORT1_COLUMN_ID = 10;
		public const int PORT2_COLUMN_ID = 11;
		public const int SITE_COLUMN_ID = 12;
		public const int DFLTNS_COLUMN_ID = 13;
		public const int WSDLPROC_COLUMN_ID = 14;
		public const int DFLTDB_COLUMN_ID = 15;
		public const int AUTHREALM_COLUMN_ID = 16;
		public const int DFLTDM_COLUMN_ID = 17;
		public const int MAXCONN_COLUMN_ID = 18;
		public const int ENCALG_COLUMN_ID = 19;
		public const int AUTHTYPE_COLUMN_ID = 20;
	}
}
