namespace SelsaRen.Common.SqlServer2017 {
	/// <summary>
	/// Traits for the [sys].[securable_classes] view
	/// </summary>
	public static class SysSecurableClassesTraits
	{
		#region Object special value and property constants

		/// <summary>
		/// Full name of the view
		/// </summary>
		public const string FULL_NAME = "[sys].[securable_classes]";

		/// <summary>
		/// ID of the view
		/// </summary>
		public const int ID = -595552097;

		/// <summary>
		/// Schema of the view
		/// </summary>
		public const string SCHEMA = "sys";

		/// <summary>
		/// Name of the view
		/// </summary>
		public const string NAME = "securable_classes";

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
		/// ID of the [class_desc] column
		/// </summary>
		public const int CLASS_DESC_COLUMN_ID = 1;

		/// <summary>
		/// ID of the [class] column
		/// </summary>
		public const int CLASS_COLUMN_ID = 2;


		#endregion
	}
}
