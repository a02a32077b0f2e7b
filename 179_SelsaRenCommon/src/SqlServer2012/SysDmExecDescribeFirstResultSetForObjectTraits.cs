/*
 * Holds, as constants, the metadata for [sys].[dm_exec_describe_first_result_set_for_object], of
 * type IF, the sys.objects code for an inline table-valued function, with names, object id, kind
 * flags and the 1-based positions of forty-one result columns. Every column constant here has the
 * same name and value as in SysDmExecDescribeFirstResultSetTraits, so code reading rows from
 * either object can use the ordinals of either class; the two classes differ only in FULL_NAME, ID
 * and NAME.
 */
using Model = SelsaRen.Common.SqlServer2012;
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysDmExecDescribeFirstResultSetForObjectTraits
    {
        public const string FULL_NAME = "[sys].[dm_exec_describe_first_result_set_for_object]";
        public const int ID = -725825450;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_exec_describe_first_result_set_for_object";
        public const string TYPE = "IF";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Positions run 1 to 41 with no gaps; changing one here without the matching class breaks
        /// that one-to-one match.
        /// </summary>
        public const int IS_HIDDEN_COLUMN_ID = 1;
        public const int COLUMN_ORDINAL_COLUMN_ID = 2;
        public const int NAME_COLUMN_ID = 3;
        public const int IS_NULLABLE_COLUMN_ID = 4;
        public const int SYSTEM_TYPE_ID_COLUMN_ID = 5;
        public const int SYSTEM_TYPE_NAME_COLUMN_ID = 6;
        public const int MAX_LENGTH_COLUMN_ID = 7;
        public const int PRECISION_COLUMN_ID = 8;
        public const int SCALE_COLUMN_ID = 9;
        public const int COLLATION_NAME_COLUMN_ID = 10;
        public const int USER_TYPE_ID_COLUMN_ID = 11;
        public const int USER_TYPE_DATABASE_COLUMN_ID = 12;
        public const int USER_TYPE_SCHEMA_COLUMN_ID = 13;
        public const int USER_TYPE_NAME_COLUMN_ID = 14;
        public const int ASSEMBLY_QUALIFIED_TYPE_NAME_COLUMN_ID = 15;
        public const int XML_COLLECTION_ID_COLUMN_ID = 16;
        public const int XML_COLLECTION_DATABASE_COLUMN_ID = 17;
        public const int XML_COLLECTION_SCHEMA_COLUMN_ID = 18;
        public const int XML_COLLECTION_NAME_COLUMN_ID = 19;
        public const int IS_XML_DOCUMENT_COLUMN_ID = 20;
        public const int IS_CASE_SENSITIVE_COLUMN_ID = 21;
        public const int IS_FIXED_LENGTH_CLR_TYPE_COLUMN_ID = 22;
        /// <summary>
        /// The five SOURCE_ columns, 23 to 27, go from server down to column.
        /// </summary>
        public const int SOURCE_SERVER_COLUMN_ID = 23;
        public const int SOURCE_DATABASE_COLUMN_ID = 24;
        public const int SOURCE_SCHEMA_COLUMN_ID = 25;
        public const int SOURCE_TABLE_COLUMN_ID = 26;
        public const int SOURCE_COLUMN_COLUMN_ID = 27;
        public const int IS_IDENTITY_COLUMN_COLUMN_ID = 28;
        public const int IS_PART_OF_UNIQUE_KEY_COLUMN_ID = 29;
        public const int IS_UPDATEABLE_COLUMN_ID = 30;
        public const int IS_COMPUTED_COLUMN_COLUMN_ID = 31;
        public const int IS_SPARSE_COLUMN_SET_COLUMN_ID = 32;
        /// <summary>
        /// The three ORDER BY columns sit at 33 to 35.
        /// </summary>
        public const int ORDINAL_IN_ORDER_BY_LIST_COLUMN_ID = 33;
        public const int ORDER_BY_IS_DESCENDING_COLUMN_ID = 34;
        public const int ORDER_BY_LIST_LENGTH_COLUMN_ID = 35;
        /// <summary>
        /// The six ERROR_ columns close the list at 36 to 41; ERROR_TYPE_DESC at 41 would be index
        /// 40 in a zero-based reader.
        /// </summary>
        public const int ERROR_NUMBER_COLUMN_ID = 36;
        public const int ERROR_SEVERITY_COLUMN_ID = 37;
        public const int ERROR_STATE_COLUMN_ID = 38;
        public const int ERROR_MESSAGE_COLUMN_ID = 39;
        public const int ERROR_TYPE_COLUMN_ID = 40;
        public const int ERROR_TYPE_DESC_COLUMN_ID = 41;
    } // end of public class SysDmExecDescribeFirstResultSetForObjectTraits 
} //end of SelsaRen.Common.SqlServer2012
