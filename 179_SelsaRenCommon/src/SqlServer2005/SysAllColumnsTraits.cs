/*
 * Constants for the sys.all_columns view: bracketed name, signed ID, type code, four flags and
 * 1-based ordinals for 23 columns describing each column's owner, name, type, size, nullability,
 * identity, computed and replication settings.
 */
using System.Xml.Serialization;

using SelsaRen.Common;

namespace SelsaRen.Common.SqlServer2005
{
	public static class SysAllColumnsTraits
	{
		public const string FULL_NAME = "[sys].[all_columns]";
		/// <summary>
		/// ID is a signed int and negative here; keep it as int, not an unsigned type.
		/// </summary>
		public const int ID = -103;
		public const string SCHEMA = "sys";
		public const string NAME = "all_columns";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// Each *_COLUMN_ID is a position in the result set, not a value from it:
		/// COLUMN_ID_COLUMN_ID is 3 because column_id is the third column, and NAME_COLUMN_ID 2 is
		/// unrelated to the NAME constant.
		/// </summary>
		public const int OBJECT_ID_COLUMN_ID = 1;
		public const int NAME_COLUMN_ID = 2;
		public const int COLUMN_ID_COLUMN_ID = 3;
		/// <summary>
		/// System and user type IDs take 4 and 5, followed by size, precision and scale at 6 to 8.
		/// </summary>
		public const int SYSTEM_TYPE_ID_COLUMN_ID = 4;
		public const int USER_TYPE_ID_COLUMN_ID = 5;
		public const int MAX_LENGTH_COLUMN_ID = 6;
		public const int PRECISION_COLUMN_ID = 7;
		public const int SCALE_COLUMN_ID = 8;
		public const int COLLATION_NAME_COLUMN_ID = 9;
		/// <summary>
		/// Boolean-style IS_* columns run from 10 to 20, except COLLATION_NAME at 9 before them.
		/// </summary>
		public const int IS_NULLABLE_COLUMN_ID = 10;
		public const int IS_ANSI_PADDED_COLUMN_ID = 11;
		public const int IS_ROWGUIDCOL_COLUMN_ID = 12;
		public const int IS_IDENTITY_COLUMN_ID = 13;
		public const int IS_COMPUTED_COLUMN_ID = 14;
		public const int IS_FILESTREAM_COLUMN_ID = 15;
		public const int IS_REPLICATED_COLUMN_ID = 16;
		public const int IS_NON_SQL_SUBSCRIBED_COLUMN_ID = 17;
		public const int IS_MERGE_PUBLISHED_COLUMN_ID = 18;
		public const int IS_DTS_REPLICATED_COLUMN_ID = 19;
		public const int IS_XML_DOCUMENT_COLUMN_ID = 20;
		/// <summary>
		/// XML collection, default and rule object IDs close the list at 21 to 23, so 23 is the
		/// column count.
		/// </summary>
		public const int XML_COLLECTION_ID_COLUMN_ID = 21;
		public const int DEFAULT_OBJECT_ID_COLUMN_ID = 22;
		public const int RULE_OBJECT_ID_COLUMN_ID = 23;
    }
}
