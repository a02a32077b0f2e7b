namespace SelsaRen.Common.SqlServer2017 {
	/// <summary>
	/// Traits for the [sys].[sequences] view
	/// </summary>
	public static class SysSequencesTraits
	{
		#region Object special value and property constants

		/// <summary>
		/// Full name of the view
		/// </summary>
		public const string FULL_NAME = "[sys].[sequences]";

		/// <summary>
		/// ID of the view
		/// </summary>
		public const int ID = -515;

		/// <summary>
		/// Schema of the view
		/// </summary>
		public const string SCHEMA = "sys";

		/// <summary>
		/// Name of the view
		/// </summary>
		public const string NAME = "sequences";

		/// <summary>
		/// Type of the view
		/// </summary>
		public const string TYPE = "V";

		/// <summary>
		/// Determines whether view is system view or not
		/// </summary>
		public const bool IS_SYSTEM_TABLE = false;

		/// <summary>
		/// Determines whether view is table or not
		/// </summary>
		public const bool IS_TABLE = false;

		/// <summary>
		/// Determines whether view is fake table or not
		/// </summary>
		public const bool IS_FAKE_TABLE = false;

		/// <summary>
		/// Determines whether view is table function or not
		/// </summary>
		public const bool IS_TABLE_FUNCTION = false;

		#endregion

		#region Column ID constants

		/// <summary>
		/// ID of the [name] column
		/// </summary>
		public const int NAME_COLUMN_ID = 1;

		/// <summary>
		/// ID of the [object_id] column
		/// </summary>
		public const int OBJECT_ID_COLUMN_ID = 2;

		/// <summary>
		/// ID of the [principal_id] column
		/// </summary>
		public const int PRINCIPAL_ID_COLUMN_ID = 3;

		/// <summary>
		/// ID of the [schema_id] column
		/// </summary>
		public const int SCHEMA_ID_COLUMN_ID = 4;

		/// <summary>
		/// ID of the [parent_object_id] column
		/// </summary>
		public const int PARENT_OBJECT_ID_COLUMN_ID = 5;

		/// <summary>
		/// ID of the [type] column
		/// </summary>
		public const int TYPE_COLUMN_ID = 6;

		/// <summary>
		/// ID of the [type_desc] column
		/// </summary>
		public const int TYPE_DESC_COLUMN_ID = 7;

		/// <summary>
		/// ID of the [create_date] column
		/// </summary>
		public const int CREATE_DATE_COLUMN_ID = 8;

		/// <summary>
		/// ID of the [modify_date] column
		/// </summary>
		public const int MODIFY_DATE_COLUMN_ID = 9;

		/// <summary>
		/// ID of the [is_ms_shipped] column
		/// </summary>
		public const int IS_MS_SHIPPED_COLUMN_ID = 10;

		/// <summary>
		/// ID of the [is_published] column
		/// </summary>
		public const int IS_PUBLISHED_COLUMN_ID = 11;

		/// <summary>
		/// ID of the [is_schema_published] column
		/// </summary>
		public const int IS_SCHEMA_PUBLISHED_COLUMN_ID = 12;

		/// <summary>
		/// ID of the [start_value] column
		/// </summary>
		public const int START_VALUE_COLUMN_ID = 13;

		/// <summary>
		/// ID of the [increment] column
		/// </summary>
		public const int INCREMENT_COLUMN_ID = 14;

		/// <summary>
		/// ID of the [minimum_value] column
		/// </summary>
		public const int MINIMUM_VALUE_COLUMN_ID = 15;

		/// <summary>
		/// ID of the [maximum_value] column
		/// </summary>
		public const int MAXIMUM_VALUE_COLUMN_ID = 16;

		/// <summary>
		/// ID of the [is_cycling] column
		/// </summary>
		public const int IS_CYCLING_COLUMN_ID = 17;

		/// <summary>
		/// ID of the [is_cached] column
		/// </summary>
		public const int IS_CACHED_COLUMN_ID = 18;

		/// <summary>
		/// ID of the [cache_size] column
		/// </summary>
		public const int CACHE_SIZE_COLUMN_ID = 19;

		/// <summary>
		/// ID of the [system_type_id] column
		/// </summary>
		public const int SYSTEM_TYPE_ID_COLUMN_ID = 20;

		/// <summary>
		/// ID of the [user_type_id] column
		/// </summary>
		public const int USER_TYPE_ID_COLUMN_ID = 21;

		/// <summary>
		/// ID of the [precision] column
		/// </summary>
		public const int PRECISION_COLUMN_ID = 22;

		/// <summary>
		/// ID of the [scale] column
		/// </summary>
		public const int SCALE_COLUMN_ID = 23;

		/// <summary>
		/// ID of the [current_value] column
		/// </summary>
		public const int CURRENT_VALUE_COLUMN_ID = 24;

		/// <summary>
		/// ID of the [is_exhausted] column
		/// </summary>
		public const int IS_EXHAUSTED_COLUMN_ID = 25;

		/// <summary>
		/// ID of the [last_used_value] column
		/// </summary>
		public const int LAST_USED_VALUE_COLUMN_ID = 26;


		#endregion
	}
}
