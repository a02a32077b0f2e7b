using System.Linq;

namespace SelsaRen.Common.SqlServer2016
{
  /// <summary>
  /// Provides following information regarding sys.dm_exec_describe_first_result_set_for_object traits:
  /// -FULL_NAME is '[sys].[dm_exec_describe_first_result_set_for_object]'
  /// -ID is set to -725825450
  /// -SCHEMA is 'sys'
  /// -NAME is 'dm_exec_describe_first_result_set_for_object'
  /// -TYPE is 'IF'
  /// -IS_HIDDEN_COLUMN_ID is set to 1
  /// -COLUMN_ORDINAL_COLUMN_ID is set to 2
  /// -NAME_COLUMN_ID is set to 3
  /// -IS_NULLABLE_COLUMN_ID is set to 4
  /// -SYSTEM_TYPE_ID_COLUMN_ID is set to 5
  /// -SYSTEM_TYPE_NAME_COLUMN_ID is set to 6
  /// -MAX_LENGTH_COLUMN_ID is set to 7
  /// -PRECISION_COLUMN_ID is set to 8
  /// -SCALE_COLUMN_ID is set to 9
  /// -COLLATION_NAME_COLUMN_ID is set to 10
  /// -USER_TYPE_ID_COLUMN_ID is set to 11
  /// -USER_TYPE_DATABASE_COLUMN_ID is set to 12
  /// -USER_TYPE_SCHEMA_COLUMN_ID is set to 13
  /// -USER_TYPE_NAME_COLUMN_ID is set to 14
  /// -ASSEMBLY_QUALIFIED_TYPE_NAME_COLUMN_ID is set to 15
  /// -XML_COLLECTION_ID_COLUMN_ID is set to 16
  /// -XML_COLLECTION_DATABASE_COLUMN_ID is set to 17
  /// -XML_COLLECTION_SCHEMA_COLUMN_ID is set to 18
  /// -XML_COLLECTION_NAME_COLUMN_ID is set to 19
  /// -IS_XML_DOCUMENT_COLUMN_ID is set to 20
  /// -IS_CASE_SENSITIVE_COLUMN_ID is set to 21
  /// -IS_FIXED_LENGTH_CLR_TYPE_COLUMN_ID is set to 22
  /// -SOURCE_SERVER_COLUMN_ID is set to 23
  /// -SOURCE_DATABASE_COLUMN_ID is set to 24
  /// -SOURCE_SCHEMA_COLUMN_ID is set to 25
  /// -SOURCE_TABLE_COLUMN_ID is set to 26
  /// -SOURCE_COLUMN_COLUMN_ID is set to 27
  /// -IS_IDENTITY_COLUMN_COLUMN_ID is set to 28
  /// -IS_PART_OF_UNIQUE_KEY_COLUMN_ID is set to 29
  /// -IS_UPDATEABLE_COLUMN_ID is set to 30
  /// -IS_COMPUTED_COLUMN_COLUMN_ID is set to 31
  /// -IS_SPARSE_COLUMN_SET_COLUMN_ID is set to 32
  /// -ORDINAL_IN_ORDER_BY_LIST_COLUMN_ID is set to 33
  /// -ORDER_BY_IS_DESCENDING_COLUMN_ID is set to 34
  /// -ORDER_BY_LIST_LENGTH_COLUMN_ID is set to 35
  /// -ERROR_NUMBER_COLUMN_ID is set to 36
  /// -ERROR_SEVERITY_COLUMN_ID is set to 37
  /// -ERROR_STATE_COLUMN_ID is set to 38
  /// -ERROR_MESSAGE_COLUMN_ID is set to 39
  /// -ERROR_TYPE_COLUMN_ID is set to 40
  /// -ERROR_TYPE_DESC_COLUMN_ID is set to 41
  /// Inferred from 'sys.dm_exec_describe_first_result_set_for_object' function
  /// </summary>
  public static class SysDmExecDescribeFirstResultSetForObjectTraits
  {
    /// <summary>
    /// Bracket-quoted two-part name of the first result set description function.
    /// </summary>
    public const string FULL_NAME = "[sys].[dm_exec_describe_first_result_set_for_object]";
    public const int ID = -725825450;
    public const string SCHEMA = "sys";
    public const string NAME = "dm_exec_describe_first_result_set_for_object";
    /// <summary>
    /// 'IF' marks an inline table-valued function, which takes the object to describe as its
    /// argument.
    /// </summary>
    public const string TYPE = "IF";
    public const bool IS_SYSTEM_TABLE = false;
    public const bool IS_TABLE = false;
    public const bool IS_FAKE_TABLE = false;
    public const bool IS_TABLE_FUNCTION = false;
    /// <summary>
    /// is_hidden comes first at 1, and column_ordinal at 2 is a column of the result, not this
    /// ordinal.
    /// </summary>
    public const int IS_HIDDEN_COLUMN_ID = 1;
    public const int COLUMN_ORDINAL_COLUMN_ID = 2;
    /// <summary>
    /// NAME_COLUMN_ID is the ordinal of the described column's name, not the object NAME.
    /// </summary>
    public const int NAME_COLUMN_ID = 3;
    public const int IS_NULLABLE_COLUMN_ID = 4;
    public const int SYSTEM_TYPE_ID_COLUMN_ID = 5;
    public const int SYSTEM_TYPE_NAME_COLUMN_ID = 6;
    public const int MAX_LENGTH_COLUMN_ID = 7;
    public const int PRECISION_COLUMN_ID = 8;
    public const int SCALE_COLUMN_ID = 9;
    public const int COLLATION_NAME_COLUMN_ID = 10;
    /// <summary>
    /// The user type, xml collection and source groups each list id or database, then schema, then
    /// name. The user type group runs 11 to 14, the xml collection group 16 to 19, and the source
    /// group 23 to 27.
    /// </summary>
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
    /// The three order-by columns take ordinals 33 to 35.
    /// </summary>
    public const int ORDINAL_IN_ORDER_BY_LIST_COLUMN_ID = 33;
    public const int ORDER_BY_IS_DESCENDING_COLUMN_ID = 34;
    public const int ORDER_BY_LIST_LENGTH_COLUMN_ID = 35;
    /// <summary>
    /// The error columns run 36 to 41, with error_type at 40 paired with error_type_desc at 41 as
    /// the last column.
    /// </summary>
    public const int ERROR_NUMBER_COLUMN_ID = 36;
    public const int ERROR_SEVERITY_COLUMN_ID = 37;
    public const int ERROR_STATE_COLUMN_ID = 38;
    public const int ERROR_MESSAGE_COLUMN_ID = 39;
    public const int ERROR_TYPE_COLUMN_ID = 40;
    public const int ERROR_TYPE_DESC_COLUMN_ID = 41;
  } // SysDmExecDescribeFirstResultSetForObjectTraits
}
