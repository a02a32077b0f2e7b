/*
 * Constants for [sys].[syscolpars], object ID 41, with the column IDs of all sixteen of its
 * columns, 1 to 16 without gaps. Members are sorted by name, not by column ID: ID is column 1,
 * NUMBER is 2, COLID is 3 and IDTVAL is last at 16.
 */
namespace SelsaRen.Common.SqlServer2005
{
	public static class SysSyscolparsTraits
	{
		public const int CHK_COLUMN_ID = 15;

		public const int COLID_COLUMN_ID = 3;

		public const int COLLATIONID_COLUMN_ID = 10;

		public const int DFLT_COLUMN_ID = 14;

		public const string FULL_NAME = "[sys].[syscolpars]";

		public const int ID = 41;

		public const int ID_COLUMN_ID = 1;

		public const int IDTVAL_COLUMN_ID = 16;

		public const bool IS_FAKE_TABLE = true;

		public const bool IS_SYSTEM_TABLE = true;

		public const bool IS_TABLE = true;

		public const bool IS_TABLE_FUNCTION = true;

		public const int LENGTH_COLUMN_ID = 7;

		public const int MAXINROW_COLUMN_ID = 12;

		public const string NAME = "syscolpars";

		public const int NAME_COLUMN_ID = 4;

		public const int NUMBER_COLUMN_ID = 2;

		public const int PREC_COLUMN_ID = 8;

		public const int SCALE_COLUMN_ID = 9;

		public const string SCHEMA = "sys";

		public const int STATUS_COLUMN_ID = 11;

		/// <summary>
		/// Type code S, the object type SQL Server assigns to system tables.
		/// </summary>
		public const string TYPE = "S";

		public const int UTYPE_COLUMN_ID = 6;

		public const int XMLNS_COLUMN_ID = 13;

		public const int XTYPE_COLUMN_ID = 5;
	}
}
