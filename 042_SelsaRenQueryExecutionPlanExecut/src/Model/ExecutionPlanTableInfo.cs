using gudusoft.gsqlparser;

namespace SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Model
{
  /// <summary>
  /// Table info class
  /// </summary>
  public class TableInfo
  {
    /// <summary>
    /// Database
    /// </summary>
    public TSourceToken database;

    /// <summary>
    /// Schema
    /// </summary>
    public TSourceToken schema;

    /// <summary>
    /// Table
    /// </summary>
    public TSourceToken table;

    /// <summary>
    /// Table alias
    /// </summary>
    public TSourceToken tableAlias;

    /// <summary>
    /// Statement
    /// </summary>
    public TCustomSqlStatement stmt;

    /// <summary>
    /// Ctor
    /// </summary>
    /// <param name="s"></param>
    public TableInfo(TCustomSqlStatement s)
    {
      this.stmt = s;
    }

    /// <summary>
    /// Gets database name
    /// </summary>
    /// <returns></returns>
    public string getDatabaseName()
    {
      // Each getter returns an empty string, never null, when its token is unset.
      if (database == null)
        return "";
      return database.AsText;
    }

    /// <summary>
    /// Gets schema name
    /// </summary>
    /// <returns></returns>
    public string getSchemaName()
    {
      if (schema == null)
        return "";
      return schema.AsText;
    }

    /// <summary>
    /// Gets table alias name
    /// </summary>
    /// <returns></returns>
    public string getTableAliasName()
    {
      if (tableAlias == null)
        return "";

      return tableAlias.AsText;
    }

    /// <summary>
    /// Gets table name
    /// </summary>
    /// <returns></returns>
    public string getTableName()
    {
      if ((table == null))
        return "";
      return table.AsText;
    }
  }

  /// <summary>
  /// Column information class
  /// </summary>
  public class ColumnInfo
  {
    /// <summary>
    /// Column token
    /// </summary>
    public TSourceToken column = null;

    /// <summary>
    /// Column alias
    /// </summary>
    public string columnAlias;

    /// <summary>
    /// Column expression
    /// </summary>
    public TLzExpression columnExpr = null;

    /// <summary>
    /// Column location
    /// </summary>
    public TLzOwnerLocation location;

    /// <summary>
    /// Table information
    /// </summary>
    public TableInfo table;

    /// <summary>
    /// Ctor
    /// </summary>
    /// <param name="t">Table information</param>
    public ColumnInfo(TableInfo t)
    {
      // Builds its own TableInfo instead of keeping t, so reassigning t's fields later does not
      // change this column's table. The tokens and the statement are shared, not cloned. A null t
      // throws.
      table = new TableInfo(t.stmt);
      table.database = t.database;
      table.schema = t.schema;
      table.table = t.table;
      table.tableAlias = t.tableAlias;
    }
  }
}
