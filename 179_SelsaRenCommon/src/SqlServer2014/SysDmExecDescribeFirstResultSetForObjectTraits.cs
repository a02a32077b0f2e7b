/*
 * Holds constants that name [sys].[dm_exec_describe_first_result_set_for_object] and give
 * one-based ids to its forty-one columns. TYPE is "IF". Every member is a const, so assemblies
 * that read these values copy them at compile time and keep stale numbers until they are rebuilt.
 * The columns fall into runs of related fields, and the comments below give their id ranges so
 * that a maintainer adding or moving a column can see which ids shift.
 */
namespace SelsaRen.Common.SqlServer2014
{
    using System;

    /// <summary>
    /// Defines an object with traits from the current version
    /// </summary>
    public static class SysDmExecDescribeFirstResultSetForObjectTraits
    {
        /// <summary>
        /// Kept by hand equal to "[" + SCHEMA + "].[" + NAME + "]". No code checks this.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_exec_describe_first_result_set_for_object]";
        public const Int32 ID = -725825450;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_exec_describe_first_result_set_for_object";
        /// <summary>
        /// "IF" is the sys.objects code for an inline table-valued function.
        /// </summary>
        public const string TYPE = "IF";
        public const Boolean IS_SYSTEM_TABLE = false;
        public const Boolean IS_TABLE = false;
        public const Boolean IS_FAKE_TABLE = false;
        public const Boolean IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Ids run from 1 to 41 with no gaps.
        /// </summary>
        public const Int32 IS_HIDDEN_COLUMN_ID = 1;
        /// <summary>
        /// The id of the column_ordinal column is 2. Do not confuse it with the ordinal values that
        /// column holds.
        /// </summary>
        public const Int32 COLUMN_ORDINAL_COLUMN_ID = 2;
        /// <summary>
        /// This is the id of the "name" column at 3. It is separate from the NAME const above.
        /// </summary>
        public const Int32 NAME_COLUMN_ID = 3;
        public const Int32 IS_NULLABLE_COLUMN_ID = 4;
        public const Int32 SYSTEM_TYPE_ID_COLUMN_ID = 5;
        public const Int32 SYSTEM_TYPE_NAME_COLUMN_ID = 6;
        public const Int32 MAX_LENGTH_COLUMN_ID = 7;
        public const Int32 PRECISION_COLUMN_ID = 8;
        public const Int32 SCALE_COLUMN_ID = 9;
        public const Int32 COLLATION_NAME_COLUMN_ID = 10;
        /// <summary>
        /// The four user type columns fill 11 to 14.
        /// </summary>
        public const Int32 USER_TYPE_ID_COLUMN_ID = 11;
        public const Int32 USER_TYPE_DATABASE_COLUMN_ID = 12;
        public const Int32 USER_TYPE_SCHEMA_COLUMN_ID = 13;
        public const Int32 USER_TYPE_NAME_COLUMN_ID = 14;
        public const Int32 ASSEMBLY_QUALIFIED_TYPE_NAME_COLUMN_ID = 15;
        /// <summary>
        /// The four XML collection columns fill 16 to 19.
        /// </summary>
        public const Int32 XML_COLLECTION_ID_COLUMN_ID = 16;
        public const Int32 XML_COLLECTION_DATABASE_COLUMN_ID = 17;
        public const Int32 XML_COLLECTION_SCHEMA_COLUMN_ID = 18;
        public const Int32 XML_COLLECTION_NAME_COLUMN_ID = 19;
        public const Int32 IS_XML_DOCUMENT_COLUMN_ID = 20;
        public const Int32 IS_CASE_SENSITIVE_COLUMN_ID = 21;
        public const Int32 IS_FIXED_LENGTH_CLR_TYPE_COLUMN_ID = 22;
        /// <summary>
        /// The five source columns fill 23 to 27.
        /// </summary>
        public const Int32 SOURCE_SERVER_COLUMN_ID = 23;
        public const Int32 SOURCE_DATABASE_COLUMN_ID = 24;
        public const Int32 SOURCE_SCHEMA_COLUMN_ID = 25;
        public const Int32 SOURCE_TABLE_COLUMN_ID = 26;
        public const Int32 SOURCE_COLUMN_COLUMN_ID = 27;
        public const Int32 IS_IDENTITY_COLUMN_COLUMN_ID = 28;
        public const Int32 IS_PART_OF_UNIQUE_KEY_COLUMN_ID = 29;
        public const Int32 IS_UPDATEABLE_COLUMN_ID = 30;
        public const Int32 IS_COMPUTED_COLUMN_COLUMN_ID = 31;
        public const Int32 IS_SPARSE_COLUMN_SET_COLUMN_ID = 32;
        /// <summary>
        /// The three ORDER BY columns fill 33 to 35.
        /// </summary>
        public const Int32 ORDINAL_IN_ORDER_BY_LIST_COLUMN_ID = 33;
        public const Int32 ORDER_BY_IS_DESCENDING_COLUMN_ID = 34;
        public const Int32 ORDER_BY_LIST_LENGTH_COLUMN_ID = 35;
        /// <summary>
        /// The six error columns close the list at 36 to 41. ERROR_TYPE at 40 is followed by its
        /// _DESC text at 41.
        /// </summary>
        public const Int32 ERROR_NUMBER_COLUMN_ID = 36;
        public const Int32 ERROR_SEVERITY_COLUMN_ID = 37;
        public const Int32 ERROR_STATE_COLUMN_ID = 38;
        public const Int32 ERROR_MESSAGE_COLUMN_ID = 39;
        public const Int32 ERROR_TYPE_COLUMN_ID = 40;
        public const Int32 ERROR_TYPE_DESC_COLUMN_ID = 41;
    }
}
