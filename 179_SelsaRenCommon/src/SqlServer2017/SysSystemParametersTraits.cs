/*
 * Constants for the view [sys].[system_parameters]: name parts, ID -394, type "V" with all four
 * flags false, and 21 column ordinals from 1 to 21.
 */
namespace SelsaRen.Common.SqlServer2017
{
	public static class SysSystemParametersTraits
	{
		public const string FULL_NAME = "[sys].[system_parameters]";
		public const int ID = -394;
		public const string SCHEMA = "sys";
		public const string NAME = "system_parameters";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		public const int OBJECT_ID_COLUMN_ID = 1;
		public const int NAME_COLUMN_ID = 2;
		public const int PARAMETER_ID_COLUMN_ID = 3;
		public const int SYSTEM_TYPE_ID_COLUMN_ID = 4;
		public const int USER_TYPE_ID_COLUMN_ID = 5;
		public const int MAX_LENGTH_COLUMN_ID = 6;
		public const int PRECISION_COLUMN_ID = 7;
		public const int SCALE_COLUMN_ID = 8;
		public const int IS_OUTPUT_COLUMN_ID = 9;
		public const int IS_CURSOR_REF_COLUMN_ID = 10;
		public const int HAS_DEFAULT_VALUE_COLUMN_ID = 11;
		public const int IS_XML_DOCUMENT_COLUMN_ID = 12;
		/// <summary>
		/// DEFAULT_VALUE is 13 here, while in the system_internals_partition_columns class a
		/// constant of the same name is 28, so each ordinal must be read from its own class.
		/// </summary>
		public const int DEFAULT_VALUE_COLUMN_ID = 13;
		public const int XML_COLLECTION_ID_COLUMN_ID = 14;
		public const int IS_READONLY_COLUMN_ID = 15;
		public const int IS_NULLABLE_COLUMN_ID = 16;
		/// <summary>
		/// The five encryption-related ordinals run 17 to 21, matching names that sit at 28 to 32
		/// in the system_columns class.
		/// </summary>
		public const int ENCRYPTION_TYPE_COLUMN_ID = 17;
		public const int ENCRYPTION_TYPE_DESC_COLUMN_ID = 18;
		public const int ENCRYPTION_ALGORITHM_NAME_COLUMN_ID = 19;
		public const int COLUMN_ENCRYPTION_KEY_ID_COLUMN_ID = 20;
		public const int COLUMN_ENCRYPTION_KEY_DATABASE_NAME_COLUMN_ID = 21;
	}
}
