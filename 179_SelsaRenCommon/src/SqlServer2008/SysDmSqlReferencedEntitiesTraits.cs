/*
 * Describes [sys].[dm_sql_referenced_entities] as constants: its bracketed full name, ID, schema,
 * name, type code, four false flags and column ids 1 through 12.
 */
namespace SelsaRen.Common.SqlServer2008
{
  public static class SysDmSqlReferencedEntitiesTraits
  {
    public const string FULL_NAME = "[sys].[dm_sql_referenced_entities]";
    public const int ID = -481970182;
    public const string SCHEMA = "sys";
    public const string NAME = "dm_sql_referenced_entities";
    /// <summary>
    /// Holds "IF" instead of the "V" held by the neighbouring classes, so a comparison of TYPE
    /// against "V" is false for this object.
    /// </summary>
    public const string TYPE = "IF";
    public const bool IS_SYSTEM_TABLE = false;
    public const bool IS_TABLE = false;
    public const bool IS_FAKE_TABLE = false;
    public const bool IS_TABLE_FUNCTION = false;
    /// <summary>
    /// Numbering begins at 1 with REFERENCING_MINOR_ID and ends at 12 with IS_AMBIGUOUS, rising by
    /// one per column.
    /// </summary>
    public const int REFERENCING_MINOR_ID_COLUMN_ID = 1;
    public const int REFERENCED_SERVER_NAME_COLUMN_ID = 2;
    public const int REFERENCED_DATABASE_NAME_COLUMN_ID = 3;
    public const int REFERENCED_SCHEMA_NAME_COLUMN_ID = 4;
    public const int REFERENCED_ENTITY_NAME_COLUMN_ID = 5;
    public const int REFERENCED_MINOR_NAME_COLUMN_ID = 6;
    public const int REFERENCED_ID_COLUMN_ID = 7;
    public const int REFERENCED_MINOR_ID_COLUMN_ID = 8;
    public const int REFERENCED_CLASS_COLUMN_ID = 9;
    public const int REFERENCED_CLASS_DESC_COLUMN_ID = 10;
    public const int IS_CALLER_DEPENDENT_COLUMN_ID = 11;
    public const int IS_AMBIGUOUS_COLUMN_ID = 12;
  }
}
