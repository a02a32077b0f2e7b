
/*
 * Describes sys.fn_helpdatatypemap as constants: its bracketed name, ID, schema, type code "TF",
 * four false flags and 22 column IDs numbered 1 to 22. MAPPING_ID comes first, then the SOURCE and
 * DESTINATION runs, and DATALOSS and IS_DEFAULT come last.
 */
namespace SelsaRen.Common.SqlServer2008
{
	public static class SysFnHelpdatatypemapTraits
	{
		public const string FULL_NAME = "[sys].[fn_helpdatatypemap]";
		public const int ID = -705212384;
		public const string SCHEMA = "sys";
		public const string NAME = "fn_helpdatatypemap";
		public const string TYPE = "TF";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;


		public const int MAPPING_ID_COLUMN_ID = 1;

		/// <summary>
		/// SOURCE columns span 2 to 12 and DESTINATION columns 13 to 20. DBMS, VERSION and TYPE sit
		/// 11 apart (2 and 13, 3 and 14, 4 and 15), but NULLABLE and CREATEPARAMS sit only 8 apart
		/// (11 and 19, 12 and 20), because the source side has MIN and MAX pairs for length,
		/// precision and scale, while the destination side has single values.
		/// </summary>
		public const int SOURCE_DBMS_COLUMN_ID = 2;

		public const int SOURCE_VERSION_COLUMN_ID = 3;

		public const int SOURCE_TYPE_COLUMN_ID = 4;

		public const int SOURCE_LENGTH_MIN_COLUMN_ID = 5;

		public const int SOURCE_LENGTH_MAX_COLUMN_ID = 6;

		public const int SOURCE_PRECISION_MIN_COLUMN_ID = 7;

		public const int SOURCE_PRECISION_MAX_COLUMN_ID = 8;

		public const int SOURCE_SCALE_MIN_COLUMN_ID = 9;

		public const int SOURCE_SCALE_MAX_COLUMN_ID = 10;

		public const int SOURCE_NULLABLE_COLUMN_ID = 11;

		public const int SOURCE_CREATEPARAMS_COLUMN_ID = 12;

		public const int DESTINATION_DBMS_COLUMN_ID = 13;

		public const int DESTINATION_VERSION_COLUMN_ID = 14;

		public const int DESTINATION_TYPE_COLUMN_ID = 15;

		public const int DESTINATION_LENGTH_COLUMN_ID = 16;

		public const int DESTINATION_PRECISION_COLUMN_ID = 17;

		public const int DESTINATION_SCALE_COLUMN_ID = 18;

		public const int DESTINATION_NULLABLE_COLUMN_ID = 19;

		public const int DESTINATION_CREATEPARAMS_COLUMN_ID = 20;

		/// <summary>
		/// DATALOSS at 21 and IS_DEFAULT at 22 follow the destination run, so 22 is the column
		/// count.
		/// </summary>
		public const int DATALOSS_COLUMN_ID = 21;

		public const int IS_DEFAULT_COLUMN_ID = 22;

	}
}
