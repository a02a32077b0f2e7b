/*
 * Describes [sys].[dm_sql_referencing_entities] as constants: its names, ID, type code "IF", four
 * false flags and column ids 1 through 6.
 */
namespace SelsaRen.Common.SqlServer2008
{
  public static class SysDmSqlReferencingEntitiesTraits
  {
    public const string FULL_NAME = "[sys].[dm_sql_referencing_entities]";
    public const int ID = -686951493;
    public const string SCHEMA = "sys";
    public const string NAME = "dm_sql_referencing_entities";
    public const string TYPE = "IF";
    public const bool IS_SYSTEM_TABLE = false;
    public const bool IS_TABLE = false;
    public const bool IS_FAKE_TABLE = false;
    public const bool IS_TABLE_FUNCTION = false;
    public const int REFERENCING_SCHEMA_NAME_COLUMN_ID = 1;
    public const int REFERENCING_ENTITY_NAME_COLUMN_ID = 2;
    public const int REFERENCING_ID_COLUMN_ID = 3;
    public const int REFERENCING_CLASS_COLUMN_ID = 4;
    public const int REFERENCING_CLASS_DESC_COLUMN_ID = 5;
    /// <summary>
    /// IS_CALLER_DEPENDENT is column 6 here but column 11 in SysDmSqlReferencedEntitiesTraits, so
    /// the same column name needs the class that matches the object being read.
    /// </summary>
    public const int IS_CALLER_DEPENDENT_COLUMN_ID = 6;
  }
}
