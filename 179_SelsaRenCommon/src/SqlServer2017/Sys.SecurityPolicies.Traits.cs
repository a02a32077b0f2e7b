namespace SelsaRen.Common.SqlServer2017 {
	/// <summary>
	/// Traits for the [sys].[security_policies] view
	/// </summary>
	public static class SysSecurityPoliciesTraits
	{
		#region Object special value and property constants

		/// <summary>
		/// Full name of the view
		/// </summary>
		public const string FULL_NAME = "[sys].[security_policies]";

		/// <summary>
		/// ID of the view
		/// </summary>
		public const int ID = -557;

		/// <summary>
		/// Schema of the view
		/// </summary>
		public const string SCHEMA = "sys";

		/// <summary>
		/// Name of the view
		/// </summary>
		public const string NAME = "security_policies";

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
		/// ID of the [is_enabled] column
		/// </summary>
		public const int IS_ENABLED_COLUMN_ID = 11;

		/// <summary>
		/// ID of the [is_not_for_replication] column
		/// </summary>
		public const int IS_NOT_FOR_REPLICATION_COLUMN_ID = 12;

		/// <summary>
		/// ID of the [uses_database_collation] column
		/// </summary>
		public const int USES_DATABASE_COLLATION_COLUMN_ID = 13;

		/// <summary>
		/// ID of the [is_schema_bound] column
		/// </summary>
		public const int IS_SCHEMA_BOUND_COLUMN_ID = 14;


		#endregion
	}
}
