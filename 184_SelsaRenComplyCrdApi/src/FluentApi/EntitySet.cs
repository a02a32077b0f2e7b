/*
 * Holds a lazily loaded, filterable collection of entities from one mapped table and writes
 * changes back as appended, hash-stamped rows. Filters, output columns, ordering and paging are
 * collected first. The first enumeration or Count then builds a parameterized SELECT, runs it
 * through ExecuteCommand and fills the list via ReadEntites. Save, called with the caller's
 * connection and transaction, only issues INSERTs: new items get a CONST row (updatable tables
 * only) plus a VAR row, and changed or removed items get a new VAR row. When ChainHashes is set,
 * each row is hashed against the newest existing row. CheckDataIntegrity rereads every row in
 * RowVersion order and recomputes the hashes to report tampering.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using SelsaRen.Comply.Crd.Api.Mappings;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Types;
using SelsaRen.Comply.Shared.Types.Entities;

namespace SelsaRen.Comply.Crd.Api.FluentApi
{
  /// <summary>
  /// Entities live in m_entities, wrapped in EntityWrapper with an IsNew flag. m_needsReset marks
  /// the loaded list as stale so the next read reloads it. The filter methods, Reset and Clear
  /// raise that flag; the OrderByColumns and OutputColumns setters do not.
  /// </summary>
  public class EntitySet<T> : ICollection<T>, IEntitySet where T : IBaseEntity
  {
    /// <summary>
    /// Serves as the alias of the ROW_NUMBER() value in paged queries and as the mapped column that
    /// receives it, so both uses must keep the same name.
    /// </summary>
    public const string ROW_NUMBER_COLUMN_NAME = "RowNumber";
    private const string SELECT_COUNT = "SELECT COUNT(*) FROM ";
    private const string INSERT_INTO = "INSERT INTO {0} ({1}) VALUES ({2})";
    /// <summary>
    /// HOLDLOCK keeps a range lock until the surrounding transaction ends, so no other writer can
    /// add a row between reading the newest hash and inserting the row chained to it.
    /// </summary>
    private const string TOP_MOST_ROW_SELECT = "SELECT TOP 1 RowHash, RowVersion FROM {0}  WITH (HOLDLOCK) ORDER BY RowVersion DESC";

    private const string IdKey = "Id";
    private const string SurrogateKey = "SurrogateId";
    private const string RowHashKey = "RowHash";

    private const string IdParamKey = "@Id";

    private const string RowHashParamKey = "@RowHash";

    /// <summary>
    /// Column filters, joined with AND in CreateWherePart; a filter's list index also makes its
    /// parameter name unique.
    /// </summary>
    private List<EntitySetColumnFilter> m_filters = new List<EntitySetColumnFilter>();
    private List<EntityWrapper> m_entities = new List<EntityWrapper>();
    /// <summary>
    /// Items taken out by Remove; Save writes them as new versions with Deleted set rather than
    /// deleting rows.
    /// </summary>
    private List<EntityWrapper> m_deletedEntities = new List<EntityWrapper>();

    private IEnumerable<ComplyColumn> m_constColumns;
    private IEnumerable<ComplyColumn> m_varColumns;
    private SqlCommand m_insertConstCommand;
    private SqlCommand m_insertVarCommand;

    private ComplyTable<T> m_complyTable;
    private bool m_needsReset;
    private string m_RawFilterExpression;
    private List<SqlParameter> m_RawFilterExpressionParameters;
    /// <summary>
    /// When null, ExecuteCommand opens its own connection from m_connectionString for every
    /// command.
    /// </summary>
    private SqlConnection m_connection;
    private SqlTransaction m_transaction;
    private string m_connectionString;
    private ManagerContext m_managerContext;
    private EntitySetTableFilter m_entityTableFilter;

    //used only in computing rowNumber for events. 
    protected long m_entityCounterForRowNumber = 0;

    /// <summary>
    /// Sums the rows of the CONST table (updatable tables only) and of the VAR or plain table,
    /// without filters. These are the same tables CheckDataIntegrity reads in full, so the sum can
    /// serve as its progress total.
    /// </summary>
    public long GetDataIntegrityCount()
    {
      long result = 0;

      if (m_complyTable.IsUpdatable)
      {
        using (SqlCommand cmd = CreateConstCountStatement())
        {
          // The block returns nothing, so it binds to the Action overload; the cast expects
          // COUNT(*) to come back as int.
          ExecuteCommand(cmd, command => { result = (int)cmd.ExecuteScalar(); });
        }
      }

      using (SqlCommand cmd = CreateVarCountStatement())
      {
        ExecuteCommand(cmd, command => { result += (int)cmd.ExecuteScalar(); });
      }

      return result;
    }

    /// <summary>
    /// Calculates hashes of all rows and compares outputs
    /// </summary>
    /// <param name="progressDispatcher">ProgressDispatcher.</param>
    public void CheckDataIntegrity(ProgressDispatcher progressDispatcher)
    {
      // Each table is checked on its own, so every check starts again with no previous row.
      if (m_complyTable.IsUpdatable)
      {
        // Create select statement
        using (SqlCommand cmd = CreateConstSelectStatement())
        {
          // Execute
          ExecuteCommand(cmd, command => { CalculatHashes(command, progressDispatcher, true); return true; });
        }
      }

      // Create select statement
      using (SqlCommand cmd = CreateVarSelectStatement())
      {
        // Execute
        ExecuteCommand(cmd, command => { CalculatHashes(command, progressDispatcher, false); return true; });
      }
    }

    /// <summary>
    /// Rows arrive in RowVersion order, and each is hashed against the row before it. Example: rows
    /// A, B and C are checked as hash(A, none), hash(B, A) and hash(C, B). Any result that differs
    /// from the stored RowHash reports that row.
    /// </summary>
    private void CalculatHashes(SqlCommand command, ProgressDispatcher progressDispatcher, bool constTable)
    {
      IBaseEntity previousRow = null;
      foreach (var entity in ReadEntites(command))
      {
        // Cancelling stops at once; rows already reported stay reported and later rows are not
        // checked.
        if (progressDispatcher.Cancel)
          return;

        byte[] calculatedHash = constTable ? ComplyDataIntegrity.CalculateProprietaryConstHash(entity, previousRow) : ComplyDataIntegrity.CalculateProprietaryVarHash(entity, previousRow);

        if (!entity.RowHash.SequenceEqual(calculatedHash))
        {
          // There is a tampering
          progressDispatcher.SignalTamperedEntity(new TamperedEntity(entity));
        }

        previousRow = entity;
        progressDispatcher.IncrementProgress();
      }
    }

    /// <summary>
    /// Gets number of objects returned from SELECT <code>SELECT COUNT(*) FROM TABLE</code>.
    /// </summary>
    public int GetSelectStatemenetCount()
    {
      // Uses the same FROM and WHERE parts as CreateSelectStatement but no paging, so it returns
      // the total filtered row count, for instance to size pages.
      SqlCommand cmd = new SqlCommand();
      string filterPart = CreateWherePart(cmd);
      string fromPart = CreateFromPart();
      string sql = string.Format("SELECT COUNT(*) FROM {0} {1}", fromPart, filterPart);
      cmd.CommandText = sql;

      int result = 0;
      using (cmd)
      {
        ExecuteCommand(cmd, command => { result = (int)cmd.ExecuteScalar(); });
      }

      return result;
    }

    internal SqlCommand CreateSelectStatement()
    {
      SqlCommand cmd = new SqlCommand();
      // Zero removes the command timeout, so long reads are not cut off.
      cmd.CommandTimeout = 0;

      string filterPart = CreateWherePart(cmd);
      string fromPart = CreateFromPart();
      string orderByClause = GetOrderByClause();

      // Only paged queries number their rows. GetOrderByClause throws here if paging is set
      // without ordering columns, because ROW_NUMBER() OVER needs an ORDER BY.
      string rowFilter = m_entityTableFilter != null ? String.Format("ROW_NUMBER() OVER ({0}) AS [{1}], ", GetOrderByClause(), ROW_NUMBER_COLUMN_NAME) : String.Empty;

      string innerQuery = String.Format("SELECT {0} {1} FROM {2} {3}", rowFilter, CreateColumnPart(true), fromPart, filterPart);

      if (m_entityTableFilter != null)
      {
        // Row numbers start at 1; @rowFrom is exclusive and @rowTo inclusive. Example: From 20 and
        // To 30 return RowNumber 21 through 30, ten rows. The inner query is built with
        // CreateColumnPart(true), which adds the ordering columns so the outer ORDER BY can read
        // them.
        string SQL = String.Format("WITH PagedResults AS ({0}) SELECT {1} FROM PagedResults WHERE [{3}] > @rowFrom AND [{3}] <= @rowTo {2}", innerQuery, CreateColumnPart(false), orderByClause, ROW_NUMBER_COLUMN_NAME);

        cmd.CommandText = SQL;
        cmd.Parameters.Add(new SqlParameter("@rowFrom", m_entityTableFilter.From));
        cmd.Parameters.Add(new SqlParameter("@rowTo", m_entityTableFilter.To));
      }
      else
      {
        cmd.CommandText = innerQuery;
      }
      return cmd;
    }

    /// <summary>
    /// Wraps the action as a function returning true, so both overloads share one connection path.
    /// </summary>
    internal void ExecuteCommand(SqlCommand cmd, Action<SqlCommand> target)
    {
      ExecuteCommand(cmd, t =>
      {
        target(t);
        return true;
      });
    }

    /// <summary>
    /// With a supplied connection the caller owns the transaction, and nothing is committed here.
    /// Otherwise a new connection and transaction are opened for each call and committed only after
    /// target returns; if target throws, disposing the transaction rolls it back. Lazy results must
    /// be consumed inside target, because the connection is closed afterwards.
    /// </summary>
    internal B ExecuteCommand<B>(SqlCommand cmd, Func<SqlCommand, B> target)
    {
      // Use the supplied connection and transaction when available
      if (m_connection != null)
      {
        cmd.Connection = m_connection;
        cmd.Transaction = m_transaction;
        cmd.CommandTimeout = 0;

        return target(cmd);
      }
      else
      {
        // Otherwise create a new connection
        using (SqlConnection connection = new SqlConnection(m_connectionString))
        {
          connection.Open();
          using (SqlTransaction tran = connection.BeginTransaction())
          {
            cmd.Connection = connection;
            cmd.Transaction = tran;

            var result = target(cmd);

            tran.Commit();
            return result;
          }
        }
      }
    }

    /// <summary>
    /// Lazy: the query runs when enumeration starts, and the reader stays open until enumeration
    /// ends, so the result must be consumed while cmd's connection is open. T needs a public
    /// parameterless constructor.
    /// </summary>
    internal IEnumerable<T> ReadEntites(SqlCommand cmd)
    {
      using (SqlDataReader reader = cmd.ExecuteReader())
      {
        // Restarted for every read, so generated row numbers begin at 1 for each query.
        m_entityCounterForRowNumber = 0;
        while (reader.Read())
        {
          var columnSetter = new
                  {
                    record = reader
                  };

          T entity = (T)Activator.CreateInstance(typeof(T));
          // The default context is not assigned to the entity.
          if (ManagerContext != ManagerContext.Default)
          {
            entity.ManagerContext = ManagerContext;
          }
          for (int i = 0; i < columnSetter.record.FieldCount; i++)
          {
            // Matches each result column to a mapped column by name. Every selected column must be
            // mapped, because the matched property is used without a check.
            var column = m_complyTable.Columns
                .FirstOrDefault(p => p.Value.ColumnName == columnSetter.record.GetName(i));

            object value = columnSetter.record.GetValue(i);
            // DBNull becomes null, so nullable columns need properties that accept null.
            if (value is DBNull)
            {
              column.Value.Property.SetValue(entity, null, null);
            }
            else
            {
              column.Value.Property.SetValue(entity, value, null);
            }
          }

          //if U are passing rows as an event handler, there is no ROW_NUMBER computed.
          if (typeof(T) == typeof(EventView) && m_entityTableFilter == null)
          {
            // Without paging, EventView rows get sequential numbers 1, 2, 3 in read order instead
            // of the ROW_NUMBER() value a paged query supplies.
            m_complyTable.Columns[ROW_NUMBER_COLUMN_NAME].Property.SetValue(entity, ++m_entityCounterForRowNumber, null);
          }

          yield return entity;
        }
      }
    }

    IComplyTable IEntitySet.ComplyTable
    {
      get { return m_complyTable; }
    }

    public ComplyTable<T> ComplyTable
    {
      get { return m_complyTable; }
    }

    /// <summary>
    /// The set starts stale, so the first enumeration or Count queries the database.
    /// </summary>
    public EntitySet(ComplyTable<T> table)
    {
      if (table == null)
      {
        throw new ArgumentNullException("table");
      }

      m_complyTable = table;
      m_needsReset = true;
    }

    /// <summary>
    /// Without output columns, lists SurrogateId (updatable tables only), then Id, then every other
    /// mapped column, separated by commas. With output columns, it hands the work to
    /// GetOutputColumnsClause.
    /// </summary>
    private string CreateColumnPart(bool isInnerQuery)
    {
      if (OutputColumns == null || OutputColumns.Count() == 0)
      {
        StringBuilder sb = new StringBuilder();
        if (m_complyTable.IsUpdatable)
        {
          sb.Append(SurrogateKey);
          sb.Append(",");
        }

        sb.Append(IdKey);

        // Add fields
        var columns = m_complyTable.Columns.Values.Where(c => c.ColumnName != IdKey && c.ColumnName != SurrogateKey);
        foreach (var field in columns)
        {
          sb.Append(", ");
          sb.Append(field.ColumnName);
        }

        return sb.ToString();
      }
      else
      {
        return GetOutputColumnsClause(isInnerQuery);
      }
    }

    private SqlCommand CreateConstCountStatement()
    {
      SqlCommand cmd = new SqlCommand();
      StringBuilder sb = new StringBuilder();

      sb.Append(SELECT_COUNT);
      sb.Append(m_complyTable.ConstName);

      cmd.CommandText = sb.ToString();

      return cmd;
    }

    /// <summary>
    /// Reads only the CONST columns, oldest version first, in the order they were chained.
    /// </summary>
    private SqlCommand CreateConstSelectStatement()
    {
      SqlCommand cmd = new SqlCommand();
      StringBuilder sb = new StringBuilder();

      sb.Append("SELECT Id, RowTime, RowHash, RowVersion FROM ");
      sb.Append(m_complyTable.ConstName);
      sb.Append(" ORDER BY RowVersion");

      cmd.CommandText = sb.ToString();

      return cmd;
    }

    private string CreateFromPart()
    {
      StringBuilder sb = new StringBuilder();

      string prefix = m_complyTable.IsUpdatable ? m_complyTable.VarName : m_complyTable.TableName;
      sb.Append(prefix);
      sb.Append(" AS source ");
      if(m_complyTable.IsUpdatable)
      {

        if(m_complyTable.IsDeletable)
        {
          // Picks, for each Id, the newest version by RowVersion and drops any Id that has a
          // version with Deleted = 1. Example: versions v1 (Deleted 0) and v2 (Deleted 1) of one
          // Id give MAX = 1, so that Id is left out. The join matches on RowVersion alone, so
          // RowVersion values must be distinct across the table.
          sb.Append(
            string.Format(  @"INNER JOIN (SELECT MAX([RowVersion]) AS maxRowVersion FROM {0} GROUP BY Id HAVING MAX(CASE WHEN Deleted = 1 THEN 1 ELSE 0 END) = 0) AS filtered ON filtered.maxRowVersion = source.[RowVersion]"
                          , prefix));
        }
        else
        {
          // Makes the same newest-version pick without the deletion filter.
          sb.Append(
            string.Format(  @"INNER JOIN (SELECT MAX([RowVersion]) AS maxRowVersion FROM {0} GROUP BY Id) AS filtered ON filtered.maxRowVersion = source.[RowVersion]"
                          , prefix));
        }
        
      }
      else
      {
        if(m_complyTable.IsDeletable)
        {
          // Plain tables are filtered in place: the join keeps rows whose Id has a row with
          // Deleted = 0.
          sb.Append(string.Format
                        (@" INNER JOIN (SELECT Id AS CID FROM {0} WHERE Deleted = 0) AS deleted ON deleted.CID = source.ID", prefix));
        }
      }
      
      return sb.ToString();
    }

    private SqlCommand CreateVarCountStatement()
    {
      SqlCommand cmd = new SqlCommand();
      StringBuilder sb = new StringBuilder();

      sb.Append(SELECT_COUNT);
      sb.Append(m_complyTable.IsUpdatable ? m_complyTable.VarName : m_complyTable.TableName);

      cmd.CommandText = sb.ToString();
      return cmd;
    }

    /// <summary>
    /// Reads the whole VAR or plain table without filters, in RowVersion order, so CalculatHashes
    /// sees rows in chain order.
    /// </summary>
    private SqlCommand CreateVarSelectStatement()
    {
      SqlCommand cmd = new SqlCommand();
      StringBuilder sb = new StringBuilder();

      sb.Append("SELECT ");
      sb.Append(IdKey);

      // Add fields
      var columns = m_complyTable.Columns.Values.Where(c => c.ColumnName != IdKey);
      foreach (var field in columns)
      {
        sb.Append(", ");
        sb.Append(field.ColumnName);
      }

      sb.Append(" FROM ");
      sb.Append(m_complyTable.IsUpdatable ? m_complyTable.VarName : m_complyTable.TableName);
      sb.Append(" ORDER BY RowVersion");

      cmd.CommandText = sb.ToString();
      return cmd;
    }

    /// <summary>
    /// Adds parameters to cmd while it builds the text, so the returned string is valid only with
    /// that command.
    /// </summary>
    private string CreateWherePart(SqlCommand cmd)
    {
      StringBuilder sb = new StringBuilder();
      if (m_filters.Count > 0)
      {
        sb.Append(" WHERE ");
      }

      for (int i = 0; i < m_filters.Count; i++)
      {
        EntitySetColumnFilter filter = m_filters[i];

        SqlParameter param = new SqlParameter();
        param.SqlDbType = filter.Column.SqlType;
        // Example: two filters on Name yield @NameParam0 and @NameParam1, so filtering the same
        // column twice causes no clash.
        param.ParameterName = string.Format("{0}Param{1}", filter.Column.ColumnName, i);
        param.Size = filter.Column.Size;
        param.Value = filter.Value;

        cmd.Parameters.Add(param);

        sb.AppendLine();
        sb.Append("\t");

        sb.Append(EscapeSqlIdentifier(filter.Column.ColumnName));

        // Only filters that can use it receive ManagerContext's case-sensitivity setting; all
        // others get null.
        sb.Append(filter.CanBeCaseSensitive()
          ? Mappings.Mappings.GetSqlOperator(filter.FilterConstant, ManagerContext.CaseSensitive)
          : Mappings.Mappings.GetSqlOperator(filter.FilterConstant, null));
        sb.Append("@" + param.ParameterName);

        if (i < m_filters.Count - 1)
        {
          sb.Append(" AND  ");
        }
      }

      // Add raw filters
      if (!string.IsNullOrEmpty(m_RawFilterExpression))
      {
        if (m_filters.Count == 0)
        {
          sb.Append(" WHERE ");
        }
        else
        {
          sb.Append(" AND ");
        }
        // Wrapping the raw expression in parentheses keeps its own OR terms from binding with the
        // column filters.
        sb.Append("(").Append(m_RawFilterExpression).Append(")");

        if (m_RawFilterExpressionParameters != null)
        {
          foreach (SqlParameter sqlParam in m_RawFilterExpressionParameters)
          {
            // Copies are added because a SqlParameter can belong to only one parameter collection
            // at a time, so the stored list can feed both the count command and the select
            // command.
            SqlParameter param = new SqlParameter
            {
              ParameterName = sqlParam.ParameterName,
              SqlDbType = sqlParam.SqlDbType,
              Value = sqlParam.Value
            };

            cmd.Parameters.Add(param);
          }
        }
      }

      return sb.ToString();
    }

    /// <summary>
    /// Brackets the name and doubles any closing bracket; for example, a]b becomes [a]]b].
    /// </summary>
    private string EscapeSqlIdentifier(string identifier)
    {
      return "[" + identifier.Replace("]", "]]") + "]";
    }

    private void FillParameters(SqlCommand cmd, T item)
    {
      foreach (var column in m_complyTable.Columns.Values)
      {
        string paramName = string.Format("@{0}", column.ColumnName);

        if (cmd.Parameters.Contains(paramName))
        {
          var value = column.Property.GetValue(item, null);
          cmd.Parameters[paramName].Value = value ?? DBNull.Value;
        }
      }
    }

    /// <summary>
    /// Builds a reusable template that callers Clone and fill for each row. At least one column
    /// must remain after timestamps and identities are skipped, because the trailing separator is
    /// always trimmed.
    /// </summary>
    private SqlCommand GenerateInsertCommand(IEnumerable<ComplyColumn> columns, string tableName)
    {
      SqlCommand cmd = new SqlCommand();

      StringBuilder columnNames = new StringBuilder();
      StringBuilder valueNames = new StringBuilder();

      // Skip timestamps
      foreach (var column in columns.Where(c => c.SqlType != SqlDbType.Timestamp && !c.IsIdentity))
      {
        var parameter = new SqlParameter();
        parameter.SqlDbType = column.SqlType;
        parameter.Size = column.Size;
        parameter.IsNullable = column.IsNullable;
        parameter.ParameterName = string.Format("@{0}", column.ColumnName);
        parameter.SourceColumn = column.ColumnName;

        cmd.Parameters.Add(parameter);

        columnNames.Append(column.ColumnName);
        columnNames.Append(", ");

        valueNames.Append(parameter.ParameterName);
        valueNames.Append(", ");
      }

      columnNames.Remove(columnNames.Length - 2, 2);
      valueNames.Remove(valueNames.Length - 2, 2);

      string sql = string.Format(INSERT_INTO, tableName, columnNames.ToString(), valueNames.ToString());

      if (m_complyTable.HasIdentityColumn())
      {
        // SCOPE_IDENTITY() returns the key generated by this insert; LogicalUpdate reads it with
        // ExecuteScalar.
        sql += "; SELECT SCOPE_IDENTITY()";
      }

      cmd.CommandText = sql;

      return cmd;
    }

    /// <summary>
    /// Returns text starting with ORDER BY, used both inside ROW_NUMBER() OVER and after the paged
    /// query; property names are resolved to escaped column names.
    /// </summary>
    private string GetOrderByClause()
    {
      if (m_entityTableFilter != null)
      {
        if (OrderByColumns == null || OrderByColumns.Count() == 0)
        {
          throw new ApplicationException("If paging filter is set, order by columns must not be empty.");
        }
      }
      if (OrderByColumns != null)
      {
        return " ORDER BY " + string.Join(", ",
                                          OrderByColumns.Select(
                                            c =>
                                            String.Format("{0}{1}", EscapeSqlIdentifier(m_complyTable.Column(c.PropertyName).ColumnName), c.Descending ? " DESC" : string.Empty)).ToArray());
      }
      return string.Empty;
    }

    private string GetOutputColumnsClause(bool isInnerQuery)
    {
      const string separator = ", ";

      if (OutputColumns == null)
      {
        return @"*";
      }

      // put query property in output columns when doing the inner query (result query we get from navigating by index
      // which is ROW_NUMBER function in above query implementation)
      IEnumerable<Expression<Func<T, object>>> outputSelect =
      OutputColumns.Union((OrderByColumns ?? Enumerable.Empty<EntitySetOrderByColumn<T>>()).Where(c => isInnerQuery).Select(c => c.PropertyName));

      // remove all ROW_NUMBER query properties on outer query
      outputSelect = outputSelect.Where(c => !isInnerQuery || m_complyTable.Column(c).ColumnName != ROW_NUMBER_COLUMN_NAME);

      // Union compares expressions by reference, so Distinct on the escaped names is what removes
      // duplicate columns.
      return String.Join(separator, outputSelect.Select(c => EscapeSqlIdentifier(m_complyTable.Column(c).ColumnName)).Distinct().ToArray());
    }

    /// <summary>
    /// Returns null when the table is empty, so the first row is hashed without a predecessor. Only
    /// RowHash and RowVersion are filled. It must run in the writing transaction so the HOLDLOCK
    /// lasts until the insert commits.
    /// </summary>
    private IBaseEntity GetPreviousRow(SqlTransaction tran, SqlConnection connection, string tableName)
    {
      BaseEntity<Guid> previousRow = null;

      using (SqlCommand cmd = new SqlCommand())
      {
        cmd.CommandText = String.Format(TOP_MOST_ROW_SELECT, tableName);
        cmd.Connection = connection;
        cmd.Transaction = tran;
        using (SqlDataReader reader = cmd.ExecuteReader())
        {
          if (reader.Read())
          {
            previousRow = new BaseEntity<Guid>();
            var record = reader;
            previousRow.RowHash = (byte[])record[0];
            previousRow.RowVersion = (byte[])record[1];
          }
        }
      }

      return previousRow;
    }

    /// <summary>
    /// Updatable tables are split in two: a CONST table with Id, RowTime and RowHash, written once
    /// per entity, and a VAR table with every column, written once per version. Other tables get a
    /// single insert into TableName without SurrogateId. In that case m_insertConstCommand stays
    /// null, which tells LogicalInsert to skip the CONST row.
    /// </summary>
    private void InitializeCommands()
    {
      if (m_complyTable.IsUpdatable)
      {
        m_constColumns = m_complyTable.Columns
          .Where(c =>
                 c.Key == Meta.GetName<BaseEntity<Guid>>(p => p.Id) ||
                 c.Key == Meta.GetName<BaseEntity<Guid>>(p => p.RowTime) ||
                 c.Key == Meta.GetName<BaseEntity<Guid>>(p => p.RowHash)).Select(c => c.Value);

        m_insertConstCommand = GenerateInsertCommand(m_constColumns, m_complyTable.ConstName);

        m_varColumns = m_complyTable.Columns.Values;
        m_insertVarCommand = GenerateInsertCommand(m_varColumns, m_complyTable.VarName);
      }
      else
      {
        m_varColumns = m_complyTable.Columns.Where(c => c.Key != Meta.GetName<BaseEntity<Guid>>(p => p.SurrogateId)).Select(c => c.Value);
        m_insertVarCommand = GenerateInsertCommand(m_varColumns, m_complyTable.TableName);
      }
    }

    /// <summary>
    /// Performs a LOGICAL insert: writes the CONST row (when the table has one)
    /// with its computed hash, then writes the VAR row.
    /// </summary>
    /// <param name="tran">The tran.</param>
    /// <param name="connection">The connection.</param>
    /// <param name="item">The item.</param>
    private void LogicalInsert(SqlTransaction tran, SqlConnection connection, EntityWrapper item)
    {
      if (m_insertConstCommand != null)
      {
        // Cloning leaves the template untouched, so each row gets its own parameter values.
        using (SqlCommand cmd = m_insertConstCommand.Clone())
        {
          cmd.Connection = connection;
          cmd.Transaction = tran;

          // Get the previous CONST row and use its row hash
          IBaseEntity previousRow = null;
          if (m_complyTable.ChainHashes)
          {
            previousRow = GetPreviousRow(tran, connection, m_complyTable.ConstName);
          }

          // This hash goes into the CONST row; LogicalUpdate then overwrites item's RowHash with
          // the VAR hash.
          item.Item.RowHash = ComplyDataIntegrity.CalculateProprietaryConstHash(item.Item, previousRow);

          FillParameters(cmd, (T)(object)item.Item);

          cmd.ExecuteNonQuery();
        }
      }

      LogicalUpdate(tran, connection, item);
    }

    /// <summary>
    /// Appends one VAR or plain-table row for the entity's current state; it never issues an
    /// UPDATE.
    /// </summary>
    private void LogicalUpdate(SqlTransaction tran, SqlConnection connection, EntityWrapper item)
    {
      using (SqlCommand cmd = m_insertVarCommand.Clone())
      {
        cmd.Connection = connection;
        cmd.Transaction = tran;

        if (m_complyTable.IsUpdatable)
        {
          // A fresh SurrogateId for each version gives every appended row its own key, while all
          // versions share the same Id.
          item.Item.SurrogateId = Guid.NewGuid();
        }

        // Get the previous VAR row and use its row hash
        IBaseEntity previousRow = null;
        if (m_complyTable.ChainHashes)
        {
          previousRow = GetPreviousRow(tran, connection, m_complyTable.IsUpdatable ? m_complyTable.VarName : m_complyTable.TableName);
        }

        // RowHash is set on the item before FillParameters, so the stored row carries it.
        item.Item.RowHash = ComplyDataIntegrity.CalculateProprietaryVarHash(item.Item, previousRow);
        FillParameters(cmd, (T)(object)item.Item);

        if (m_complyTable.HasIdentityColumn())
        {

          // SCOPE_IDENTITY() comes back as a decimal; Convert turns it into the long ObjectID.
          object primaryKey = cmd.ExecuteScalar();
          item.Item.ObjectID = Convert.ToInt64(primaryKey);
        }
        else
        {
          cmd.ExecuteNonQuery();
        }
      }
    }

    private void RetrieveEntites()
    {
      using (SqlCommand cmd = CreateSelectStatement())
      {
        ExecuteCommand(cmd, command =>
        {
          foreach (var item in ReadEntites(command))
          {
            EntityWrapper wrapped = AddInternal(item, false);
            // Clears the dirty flag after loading, so Save does not write unchanged loaded rows
            // back.
            wrapped.Item.IsDirty = false;
          }
        });
      }
    }

    #region IEntitySet members

    /// <summary>
    /// Runs inside the caller's transaction and commits nothing. Removals are written first, as new
    /// versions with Deleted set and a fresh RowTime. New items then get LogicalInsert and changed
    /// ones LogicalUpdate. The removal list is emptied only after all writes succeed.
    /// </summary>
    void IEntitySet.Save(SqlTransaction tran, SqlConnection connection)
    {
      lock (m_entities)
      {
        foreach (var item in m_deletedEntities)
        {
          item.Item.RowTime = DateTimeOffset.Now;
          item.Item.Deleted = true;
          LogicalUpdate(tran, connection, item);
        }

        foreach (EntityWrapper item in m_entities)
        {
          if (item.IsNew)
          {
            item.Item.RowTime = DateTimeOffset.Now;
            LogicalInsert(tran, connection, item);
          }
          else if (item.Item.IsDirty)
          {
            item.Item.RowTime = DateTimeOffset.Now;
            LogicalUpdate(tran, connection, item);
          }

          item.IsNew = false;
          item.Item.IsDirty = false;
        }
        m_deletedEntities.Clear();
      }
    }

    /// <summary>
    /// Resets
    /// </summary>
    public void Reset()
    {
      // Clears column filters only; raw filters, paging and ordering remain. Loaded items stay
      // until the next read reloads them.
      m_filters.Clear();
      m_needsReset = true;
    }

    /// <summary>
    /// Appends the filter RAW in expression
    /// </summary>
    /// <param name="expression">Expression</param>
    /// <param name="parameters">Parameters to add to command</param>
    public void AppendFilterRaw(string expression, List<SqlParameter> parameters)
    {
      // Filters accumulate. Example: appending x = @a and then y = @b gives (x = @a) AND (y = @b).
      // The first parameter list is kept by reference, so later lists are added into that caller's
      // list.
      if (string.IsNullOrEmpty(m_RawFilterExpression))
      {
        m_RawFilterExpression = expression;
        m_RawFilterExpressionParameters = parameters;
      }
      else
      {
        m_RawFilterExpression = String.Format("({0}) AND ({1})", m_RawFilterExpression, expression);
        if (m_RawFilterExpressionParameters == null)
        {
          m_RawFilterExpressionParameters = parameters;
        }
        else
        {
          m_RawFilterExpressionParameters.AddRange(parameters);
        }
      }

      m_needsReset = true;
    }

    #endregion

    /// <summary>
    /// Must run before Save, because it builds the insert templates. A null connection makes reads
    /// open their own connections from connectionString.
    /// </summary>
    void IEntitySet.InitializeEntitySet(SqlConnection connection, SqlTransaction transaction, string connectionString)
    {
      m_connection = connection;
      m_transaction = transaction;

      InitializeCommands();

      m_connectionString = connectionString;
    }

    public bool IsReadOnly
    {
      get { return false; }
    }

    /// <summary>
    /// Columns used to with OrderBy SQL clause.
    /// </summary>
    public IEnumerable<EntitySetOrderByColumn<T>> OrderByColumns
    {
      // Changing this does not mark the set stale; a reload needs a filter change or Reset.
      get;
      set;
    }

    /// <summary>
    /// Output columns in select statement.
    /// </summary>
    public IEnumerable<Expression<Func<T, object>>> OutputColumns
    {
      // Like OrderByColumns, setting this alone does not trigger a reload.
      get;
      set;
    }

    IEnumerator<T> IEnumerable<T>.GetEnumerator()
    {
      // The lock is held for the whole iteration, until it finishes or the enumerator is disposed,
      // so other threads calling locked members wait meanwhile.
      lock (m_entities)
      {
        // A pending reload discards unsaved additions in m_entities.
        LoadEntites();

        foreach (var wrapper in m_entities)
        {
          yield return (T)(object)wrapper.Item;
        }
      }
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return ((IEnumerable<T>)this).GetEnumerator();
    }

    /// <summary>
    /// Gets or sets the manager context of entity set.
    /// </summary>
    public ManagerContext ManagerContext
    {
      // A null context falls back to ManagerContext.Default.
      get { return m_managerContext ?? ManagerContext.Default; }
      set { m_managerContext = value; }
    }

    /// <summary>
    /// Gets the amount of elements this collection contains.
    /// </summary>
    public int Count
    {
      get
      {
        lock (m_entities)
        {
          LoadEntites();
          return m_entities.Count();
        }
      }
    }

    /// <summary>
    /// Does not load from the database first, and compares by ObjectID only, so an item whose
    /// ObjectID is already in the loaded list is ignored. It throws through Contains when a paging
    /// filter is set.
    /// </summary>
    public void Add(T item)
    {
      lock (m_entities)
      {
        if (!Contains(item))
        {
          AddInternal(item, true);
        }
      }
    }

    public EntitySet<T> AppendFilter(Expression<Func<T, object>> propertyName, EntitySetFilterConstants filter, object value)
    {
      // Resolves the property to its mapped column and returns the set for chaining.
      string name = Meta.GetName(propertyName);

      ComplyColumn column = m_complyTable.Columns[name];
      if(column.SqlType == SqlDbType.DateTimeOffset &&
        ManagerContext.ShowTimeAsUtc)
      {
        // With UTC display on, the value must be a DateTime; its clock value is kept and tagged
        // with a zero offset, whatever its original Kind.
        DateTimeOffset dto = new DateTimeOffset(DateTime.SpecifyKind((DateTime)value, DateTimeKind.Utc));
        value = dto;
      }
      m_filters.Add(new EntitySetColumnFilter(column, filter, value));

      m_needsReset = true;
      return this;
    }

    /// <summary>
    /// Appends paging filter.
    /// </summary>
    /// <param name="from">Paging starting index- zero based. </param>
    /// <param name="to">Paging upper bound.</param>
    public void AppendFilter(int from, int to)
    {
      // Replaces any earlier page. From is exclusive and To inclusive as row numbers, as traced in
      // CreateSelectStatement.
      m_entityTableFilter = new EntitySetTableFilter();
      m_entityTableFilter.From = from;
      m_entityTableFilter.To = to;
      m_needsReset = true;
    }

    public void Clear()
    {
      lock (m_entities)
      {
        // Unlike Reset, drops every kind of filter, the loaded items and the pending removals.
        m_entityTableFilter = null;
        m_filters.Clear();
        m_entities.Clear();
        m_deletedEntities = new List<EntityWrapper>();
        m_RawFilterExpression = null;
        m_RawFilterExpressionParameters = null;
        m_needsReset = true;
      }
    }

    public bool Contains(T item)
    {
      bool result;
      lock (m_entities)
      {
        // A page holds only part of the rows, so failing to find an item there could not show that
        // it is absent from the table.
        if (m_entityTableFilter != null)
        {
          throw new ApplicationException("Contains method is invalid for filtered queries.");
        }
        result = m_entities.Any(p => p.Item.ObjectID == item.ObjectID);
      }
      return result;
    }

    /// <summary>
    /// Copies loaded items without loading first; the array must have room from arrayIndex for all
    /// of them.
    /// </summary>
    public void CopyTo(T[] array, int arrayIndex)
    {
      lock (m_entities)
      {
        for (int i = 0; i < m_entities.Count; i++)
        {
          array[arrayIndex + i] = (T)(object)m_entities[i].Item;
        }
      }
    }

    public bool Remove(T item)
    {
      // Only records the removal, which Save later writes as a Deleted version. Matching is by
      // ObjectID, and items not in the loaded list return false.
      if (m_complyTable.IsDeletable)
      {
        if (item == null)
        {
          return false;
        }

        var entityToDelete = m_entities.FirstOrDefault(p => p.Item.ObjectID.Equals(item.ObjectID));
        if (entityToDelete != null)
        {
          m_entities.Remove(entityToDelete);
          m_deletedEntities.Add(entityToDelete);
          return true;
        }
        else
        {
          return false;
        }
      }
      else
      {
        throw new ArgumentException("Deleting on this type is not supported");
      }
    }

    private EntityWrapper AddInternal(T item, bool isNew)
    {
      var wrapped = new EntityWrapper(item, isNew);
      m_entities.Add(wrapped);
      return wrapped;
    }

    private void LoadEntites()
    {
      // Reloads only when stale; between changes, repeated enumeration and Count reuse the loaded
      // list.
      if (m_needsReset)
      {
        m_entities.Clear();
        RetrieveEntites();
        m_needsReset = false;
      }
    }
  }
}
