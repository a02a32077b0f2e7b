/*
 * Constants for the sys.system_columns view: its quoted name, a negative ID with type "V" and all
 * four flags false, then twenty-five column positions numbered from 1 in declaration order.
 */
namespace SelsaRen.Common.SqlServer2012
{
   public static class SysSystemColumnsTraits
   {
       public const string FULL_NAME = "[sys].[system_columns]";
       public const int ID = -392;
       public const string SCHEMA = "sys";
       public const string NAME = "system_columns";
       public const string TYPE = "V";
       public const bool IS_SYSTEM_TABLE = false;
       public const bool IS_TABLE = false;
       public const bool IS_FAKE_TABLE = false;
       public const bool IS_TABLE_FUNCTION = false;

       /// <summary>
       /// Positions are 1-based, so a 0-based reader finds OBJECT_ID at index 0.
       /// </summary>
       public const int OBJECT_ID_COLUMN_ID = 1;

       public const int NAME_COLUMN_ID = 2;

       /// <summary>
       /// COLUMN_ID_COLUMN_ID is the position (3) of the view's column_id column, so a 0-based
       /// reader reads the column_id value at index 2.
       /// </summary>
       public const int COLUMN_ID_COLUMN_ID = 3;

       public const int SYSTEM_TYPE_ID_COLUMN_ID = 4;

       public const int USER_TYPE_ID_COLUMN_ID = 5;

       public const int MAX_LENGTH_COLUMN_ID = 6;

       public const int PRECISION_COLUMN_ID = 7;

       public const int SCALE_COLUMN_ID = 8;

       public const int COLLATION_NAME_COLUMN_ID = 9;

       /// <summary>
       /// Names that begin with IS_ here are column positions like the rest, not flags; compare
       /// IS_TABLE above, which is a bool.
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

       public const int XML_COLLECTION_ID_COLUMN_ID = 21;

       public const int DEFAULT_OBJECT_ID_COLUMN_ID = 22;

       public const int RULE_OBJECT_ID_COLUMN_ID = 23;

       public const int IS_SPARSE_COLUMN_ID = 24;

       /// <summary>
       /// IS_COLUMN_SET at 25 is the last and highest position, equal to the number of columns
       /// listed.
       /// </summary>
       public const int IS_COLUMN_SET_COLUMN_ID = 25;
   }
}
