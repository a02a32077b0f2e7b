namespace SelsaRen.Common.SqlServer2017 {
	/// <summary>
	/// Traits for the [sys].[schemas] view
	/// </summary>
	public static class SysSchemasTraits
	{
		#region Object special value and property constants

		/// <summary>
		/// Full name of the view
		/// </summary>
		public const string FULL_NAME = "[sys].[schemas]";

		/// <summary>
		/// ID of the view
		/// </summary>
		public const int ID = -425;

		/// <summary>
		/// Schema of the view
		/// </summary>
		public const string SCHEMA = "sys";

		/// <summary>
		/// Name of the view
		/// </summary>
		public const string NAME = "schemas";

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
		/// ID of the [schema_id] column
		/// </summary>
		public const int SCHEMA_ID_COLUMN_ID = 2;

		/// <summary>
		/// ID of the [principal_id] column
		/// </summary>
		public const int PRINCIPAL_ID_COLUMN_ID = 3;


		#endregion
	}
}
