/*
 * Holds, as compile-time constants, the identity and six one-based column IDs of the
 * dbo.spt_values view for the SQL Server 2016 namespace, in the same shape as the other Traits
 * classes.
 */
using System;

namespace SelsaRen.Common.SqlServer2016
{
	public static class DboSptValuesTraits
	{
		public const System.String FULL_NAME = "[dbo].[spt_values]";
		/// <summary>
		/// Positive, unlike the negative IDs of the sys and INFORMATION_SCHEMA views in these
		/// files.
		/// </summary>
		public const System.Int32 ID = 1467152272;
		public const System.String SCHEMA = "dbo";
		public const System.String NAME = "spt_values";
		public const System.String TYPE = "V";
		public const System.Boolean IS_SYSTEM_TABLE = false;
		public const System.Boolean IS_TABLE = false;
		public const System.Boolean IS_FAKE_TABLE = false;
		public const System.Boolean IS_TABLE_FUNCTION = false;

		public const System.Int32 NAME_COLUMN_ID = 1;
		public const System.Int32 NUMBER_COLUMN_ID = 2;
		public const System.Int32 TYPE_COLUMN_ID = 3;
		public const System.Int32 LOW_COLUMN_ID = 4;
		public const System.Int32 HIGH_COLUMN_ID = 5;
		public const System.Int32 STATUS_COLUMN_ID = 6;
	}
}
