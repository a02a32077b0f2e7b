namespace SelsaRen.Common.SqlServer2017 {
	/// <summary>
	/// Traits for the [sys].[server_sql_modules] view
	/// </summary>
	public static class SysServerSqlModulesTraits
	{
		#region Object special value and property constants

		/// <summary>
		/// Full name of the view
		/// </summary>
		public const string FULL_NAME = "[sys].[server_sql_modules]";

		/// <summary>
		/// ID of the view
		/// </summary>
		public const int ID = -238;

		/// <summary>
		/// Schema of the view
		/// </summary>
		public const string SCHEMA = "sys";

		/// <summary>
		/// Name of the view
		/// </summary>
		public const string NAME = "server_sql_modules";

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
		/// ID of the [object_id] column
		/// </summary>
		public const int OBJECT_ID_COLUMN_ID = 1;

		/// <summary>
		/// ID of the [definition] column
		/// </summary>
		public const int DEFINITION_COLUMN_ID = 2;

		/// <summary>
		/// ID of the [uses_ansi_nulls] column
		/// </summary>
		public const int USES_ANSI_NULLS_COLUMN_ID = 3;

		/// <summary>
		/// ID of the [uses_quoted_identifier] column
		/// </summary>
		public const int USES_QUOTED_IDENTIFIER_COLUMN_ID = 4;

		/// <summary>
		/// ID of the [execute_as_principal_id] column
		/// </summary>
		public const int EXECUTE_AS_PRINCIPAL_ID_COLUMN_ID = 5;


		#endregion
	}
}
