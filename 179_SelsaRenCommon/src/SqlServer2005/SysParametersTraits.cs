namespace SelsaRen.Common.SqlServer2005
{
	using System.Diagnostics.CodeAnalysis;
	
	/// The minimal metadata of the [sys].[parameters] system view.
	public static class SysParametersTraits
	{
		/// The qualified name of the system view.
		public const string FULL_NAME = "[sys].[parameters]";
		/// The ID of the system view.
		public const int ID = -393;
		/// The schema of the system view.
		public const string SCHEMA = "sys";
		/// The name of the system view.
		public const string NAME = "parameters";
		/// The type of the system view.
		public const string TYPE = "V";
		/// Whether the system view is a system table.
		public const bool IS_SYSTEM_TABLE = false;
		/// Whether the system view is a table.
		public const bool IS_TABLE = false;
		/// Whether the system view is a fake table.
		public const bool IS_FAKE_TABLE = false;
		/// Whether the system view is a table function.
		public const bool IS_TABLE_FUNCTION = false;
		
		/// The column ID for the [object_id] column.
		public const int OBJECT_ID_COLUMN_ID = 1;
		/// The column ID for the [name] column.
		public const int NAME_COLUMN_ID = 2;
		/// The column ID for the [parameter_id] column.
		public const int PARAMETER_ID_COLUMN_ID = 3;
		/// The column ID for the [system_type_id] column.
		public const int SYSTEM_TYPE_ID_COLUMN_ID = 4;
		/// The column ID for the [user_type_id] column.
		public const int USER_TYPE_ID_COLUMN_ID = 5;
		/// The column ID for the [max_length] column.
		public const int MAX_LENGTH_COLUMN_ID = 6;
		/// The column ID for the [precision] column.
		public const int PRECISION_COLUMN_ID = 7;
		/// The column ID for the [scale] column.
		public const int SCALE_COLUMN_ID = 8;
		/// The column ID for the [is_output] column.
		public const int IS_OUTPUT_COLUMN_ID = 9;
		/// The column ID for the [is_cursor_ref] column.
		public const int IS_CURSOR_REF_COLUMN_ID = 10;
		/// The column ID for the [has_default_value] column.
		public const int HAS_DEFAULT_VALUE_COLUMN_ID = 11;
		/// The column ID for the [is_xml_document] column.
		public const int IS_XML_DOCUMENT_COLUMN_ID = 12;
		/// The column ID for the [default_value] column.
		public const int DEFAULT_VALUE_COLUMN_ID = 13;
		/// The column ID for the [xml_collection_id] column.
		public const int XML_COLLECTION_ID_COLUMN_ID = 14;
	}
}
