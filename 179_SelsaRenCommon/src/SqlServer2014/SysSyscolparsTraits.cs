/*
 * Describes with constants the SQL Server 2014 system table [sys].[syscolpars], object ID 41, and
 * gives the 1-based ordinals of its sixteen columns, from ID through IDTVAL.
 */
namespace SelsaRen.Common.SqlServer2014
{
	public static class SysSyscolparsTraits
	{
		public const string FULL_NAME = "[sys].[syscolpars]";
		public const int ID = 41;
		public const string SCHEMA = "sys";
		public const string NAME = "syscolpars";
		public const string TYPE = "S";
		public const bool IS_SYSTEM_TABLE = true;
		public const bool IS_TABLE = true;
		public const bool IS_FAKE_TABLE = true;
		public const bool IS_TABLE_FUNCTION = true;

		/// <summary>
		/// These are const fields, so the C# compiler copies their values into calling code, and a
		/// changed ordinal only takes effect in callers after they are recompiled.
		/// </summary>
		public const int ID_COLUMN_ID = 1;
		public const int NUMBER_COLUMN_ID = 2;
		public const int COLID_COLUMN_ID = 3;
		public const int NAME_COLUMN_ID = 4;
		public const int XTYPE_COLUMN_ID = 5;
		public const int UTYPE_COLUMN_ID = 6;
		public const int LENGTH_COLUMN_ID = 7;
		public const int PREC_COLUMN_ID = 8;
		public const int SCALE_COLUMN_ID = 9;
		public const int COLLATIONID_COLUMN_ID = 10;
		public const int STATUS_COLUMN_ID = 11;
		public const int MAXINROW_COLUMN_ID = 12;
		public const int XMLNS_COLUMN_ID = 13;
		public const int DFLT_COLUMN_ID = 14;
		public const int CHK_COLUMN_ID = 15;
		public const int IDTVAL_COLUMN_ID = 16;
	}
}
