namespace SelsaRen.Common.SqlServer2017 {
	/// <summary>
	/// Traits for the [sys].[security_predicates] view
	/// </summary>
	public static class SysSecurityPredicatesTraits
	{
		#region Object special value and property constants

		/// <summary>
		/// Full name of the view
		/// </summary>
		public const string FULL_NAME = "[sys].[security_predicates]";

		/// <summary>
		/// ID of the view
		/// </summary>
		public const int ID = -558;

		/// <summary>
		/// Schema of the view
		/// </summary>
		public const string SCHEMA = "sys";

		/// <summary>
		/// Name of the view
		/// </summary>
		public const string NAME = "security_predicates";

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
		/// ID of the [security_predicate_id] column
		/// </summary>
		public const int SECURITY_PREDICATE_ID_COLUMN_ID = 2;

		/// <summary>
		/// ID of the [target_object_id] column
		/// </summary>
		public const int TARGET_OBJECT_ID_COLUMN_ID = 3;

		/// <summary>
		/// ID of the [predicate_definition] column
		/// </summary>
		public const int PREDICATE_DEFINITION_COLUMN_ID = 4;

		/// <summary>
		/// ID of the [predicate_type] column
		/// </summary>
		public const int PREDICATE_TYPE_COLUMN_ID = 5;

		/// <summary>
		/// ID of the [predicate_type_desc] column
		/// </summary>
		public const int PREDICATE_TYPE_DESC_COLUMN_ID = 6;

		/// <summary>
		/// ID of the [operation] column
		/// </summary>
		public const int OPERATION_COLUMN_ID = 7;

		/// <summary>
		/// ID of the [operation_desc] column
		/// </summary>
		public const int OPERATION_DESC_COLUMN_ID = 8;


		#endregion
	}
}
