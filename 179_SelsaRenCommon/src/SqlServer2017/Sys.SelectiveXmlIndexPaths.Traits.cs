namespace SelsaRen.Common.SqlServer2017 {
	/// <summary>
	/// Traits for the [sys].[selective_xml_index_paths] view
	/// </summary>
	public static class SysSelectiveXmlIndexPathsTraits
	{
		#region Object special value and property constants

		/// <summary>
		/// Full name of the view
		/// </summary>
		public const string FULL_NAME = "[sys].[selective_xml_index_paths]";

		/// <summary>
		/// ID of the view
		/// </summary>
		public const int ID = -549;

		/// <summary>
		/// Schema of the view
		/// </summary>
		public const string SCHEMA = "sys";

		/// <summary>
		/// Name of the view
		/// </summary>
		public const string NAME = "selective_xml_index_paths";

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
		/// ID of the [path_id] column
		/// </summary>
		public const int PATH_ID_COLUMN_ID = 3;

		/// <summary>
		/// ID of the [path] column
		/// </summary>
		public const int PATH_COLUMN_ID = 4;

		/// <summary>
		/// ID of the [name] column
		/// </summary>
		public const int NAME_COLUMN_ID = 5;

		/// <summary>
		/// ID of the [path_type] column
		/// </summary>
		public const int PATH_TYPE_COLUMN_ID = 6;

		/// <summary>
		/// ID of the [path_type_desc] column
		/// </summary>
		public const int PATH_TYPE_DESC_COLUMN_ID = 7;

		/// <summary>
		/// ID of the [xml_component_id] column
		/// </summary>
		public const int XML_COMPONENT_ID_COLUMN_ID = 8;

		/// <summary>
		/// ID of the [xquery_type_description] column
		/// </summary>
		public const int XQUERY_TYPE_DESCRIPTION_COLUMN_ID = 9;

		/// <summary>
		/// ID of the [is_xquery_type_inferred] column
		/// </summary>
		public const int IS_XQUERY_TYPE_INFERRED_COLUMN_ID = 10;

		/// <summary>
		/// ID of the [xquery_max_length] column
		/// </summary>
		public const int XQUERY_MAX_LENGTH_COLUMN_ID = 11;

		/// <summary>
		/// ID of the [is_xquery_max_length_inferred] column
		/// </summary>
		public const int IS_XQUERY_MAX_LENGTH_INFERRED_COLUMN_ID = 12;

		/// <summary>
		/// ID of the [is_node] column
		/// </summary>
		public const int IS_NODE_COLUMN_ID = 13;

		/// <summary>
		/// ID of the [system_type_id] column
		/// </summary>
		public const int SYSTEM_TYPE_ID_COLUMN_ID = 14;

		/// <summary>
		/// ID of the [user_type_id] column
		/// </summary>
		public const int USER_TYPE_ID_COLUMN_ID = 15;

		/// <summary>
		/// ID of the [max_length] column
		/// </summary>
		public const int MAX_LENGTH_COLUMN_ID = 16;

		/// <summary>
		/// ID of the [precision] column
		/// </summary>
		public const int PRECISION_COLUMN_ID = 17;

		/// <summary>
		/// ID of the [scale] column
		/// </summary>
		public const int SCALE_COLUMN_ID = 18;

		/// <summary>
		/// ID of the [collation_name] column
		/// </summary>
		public const int COLLATION_NAME_COLUMN_ID = 19;


		/// <summary>
		/// ID of the [is_singleton] column
		/// </summary>
		public const int IS_SINGLETON_COLUMN_ID = 20;
		#endregion
	}
}
