namespace SelsaRen.Common.SqlServer2017 {
	/// <summary>
	/// Traits for the [sys].[server_principal_credentials] view
	/// </summary>
	public static class SysServerPrincipalCredentialsTraits
	{
		#region Object special value and property constants

		/// <summary>
		/// Full name of the view
		/// </summary>
		public const string FULL_NAME = "[sys].[server_principal_credentials]";

		/// <summary>
		/// ID of the view
		/// </summary>
		public const int ID = -257;

		/// <summary>
		/// Schema of the view
		/// </summary>
		public const string SCHEMA = "sys";

		/// <summary>
		/// Name of the view
		/// </summary>
		public const string NAME = "server_principal_credentials";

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
		/// ID of the [principal_id] column
		/// </summary>
		public const int PRINCIPAL_ID_COLUMN_ID = 1;

		/// <summary>
		/// ID of the [credential_id] column
		/// </summary>
		public const int CREDENTIAL_ID_COLUMN_ID = 2;


		#endregion
	}
}
