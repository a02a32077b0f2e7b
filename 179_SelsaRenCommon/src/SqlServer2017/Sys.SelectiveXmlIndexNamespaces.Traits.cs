namespace SelsaRen.Common.SqlServer2017 {
	/// <summary>
	/// Traits for the [sys].[selective_xml_index_namespaces] view
	/// </summary>
	public static class SysSelectiveXmlIndexNamespacesTraits
	{
		#region Object special value and property constants

		/// <summary>
		/// Full name of the view
		/// </summary>
		public const string FULL_NAME = "[sys].[selective_xml_index_namespaces]";

		/// <summary>
		/// ID of the view
		/// </summary>
		public const int ID = -550;

		/// <summary>
		/// Schema of the view
		/// </summary>
		public const string SCHEMA = "sys";

		/// <summary>
		/// Name of the view
		/// </summary>
		public const string NAME = "selective_xml_index_namespaces";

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
		/// ID of the [index_id] column
		/// </summary>
		public const int INDEX_ID_COLUMN_ID = 2;

		/// <summary>
		/// ID of the [is_default_uri] column
		/// </summary>
		public const int IS_DEFAULT_URI_COLUMN_ID = 3;

		/// <summary>
		/// ID of the [uri] column
		/// </summary>
		public const int URI_COLUMN_ID = 4;

		/// <summary>
		/// ID of the [prefix] column
		/// </summary>
		public const int PREFIX_COLUMN_ID = 5;


		#endregion
	}
}
