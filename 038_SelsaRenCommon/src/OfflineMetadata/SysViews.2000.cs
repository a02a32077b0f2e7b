/*
 * Builds four metadata tables (permissions, role members, indexes and procedure or function
 * parameters) from the raw system tables that the rest of this partial class exposes, such as
 * SysPermissions, SysObjects and SysTypes. Each loader builds a pipeline by wrapping one evaluator
 * in the next: filters, joins on key columns, column projections and orderings. Calling GetResult
 * on the outermost evaluator returns the finished table. In each join, t1 names the left input and
 * t2 the right. Column selectors both rename source columns and compute new ones from the joined
 * rows.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.OfflineMetadata.Evaluators;
using SelsaRen.Common.OfflineMetadata.Expressions;
using SelsaRen.Common.OfflineMetadata.Internal;
using SelsaRen.Common.OfflineMetadata.Internal.Enums;
using SelsaRen.Common.OfflineMetadata.Predicates;
using SelsaRen.Common.Scripting.Types;
using SelsaRen.Engine;

namespace SelsaRen.Common.OfflineMetadata
{
  public partial class SysViews<TDataSource> where TDataSource : IOfflineDataSource
  {
    /// <summary>
    /// Returns one row per permission entry, with the principal's name attached where one exists.
    /// </summary>
    private OfflineDataTable LoadPermissions2000()
    {
      var columns = new List<ColumnSelector>
      {
        new ColumnSelector("t1.id", "id_of_object"),
        new ColumnSelector("t1.uid", "id_of_user"),
        IsNullExpression.CreateJoinColumnSelector(JoinDataSource.Right, "name", "name_of_user", string.Empty,
          ColumnType.StringColumn),
        new ColumnSelector("t1.action", "permission_type"),
        new ColumnSelector("t1.protecttype", "permission_state"),
        IsNullExpression.CreateJoinColumnSelector(JoinDataSource.Left, "columns", "object_columns", new byte[1],
          ColumnType.BytesColumn)
      };

      // Left join on uid keeps every permission row, even when SysDatabasePrincipals has no
      // matching uid. In that case name_of_user falls back to the empty string given above. If
      // object_columns is null on the permission row, it falls back to a one-byte array.
      Evaluator ev =
        new JoinEvaluator(SysPermissions, SysDatabasePrincipals, new JoinConfigurator(JoinType.Left, "uid", "uid", "t1", "t2", columns));
      return ev.GetResult();
    }

    /// <summary>
    /// Projects SysRoleMembers down to member and group ids, with no filtering or ordering.
    /// </summary>
    private OfflineDataTable LoadRoleMembers2000()
    {
      var columns = new List<ColumnSelector>
      {
        new ColumnSelector("memberuid", "member_id"),
        new ColumnSelector("groupuid", "group_id")
      };

      Evaluator ev = new SelectEvaluator(SysRoleMembers, columns);
      return ev.GetResult();
    }

    private OfflineDataTable LoadIndexes2000()
    {
      // All four criteria must hold, because they are joined with And below. Unlike the other
      // InPredicate calls here, the indid test passes a trailing true flag. The other three tests
      // keep only rows whose hypothetical and statistics flags are zero.
      var additionalIndexCriteria = new List<Predicate>
      {
        new InPredicate(new ColumnExpression("indid"), new[] {new ConstExpression(0), new ConstExpression(255)}, true),
        new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("is_hypothetical"), new ConstExpression(0)),
        new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("is_statistics"), new ConstExpression(0)),
        new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("is_auto_statistics"), new ConstExpression(0))
      };

      var additionalIndexCriteriaPredicate = new LogicalBinaryOperator(LogicalOperation.And, additionalIndexCriteria);

      Evaluator ev =
        new WhereEvaluator(SysIndexes,
          additionalIndexCriteriaPredicate);

      // The xtype codes are space-padded two-character values, so they must be compared exactly as
      // written here.
      Evaluator ev2 = new WhereEvaluator(SysObjects,
        new InPredicate(new ColumnExpression("xtype"), new[] {new ConstExpression("U "), new ConstExpression("V "), new ConstExpression("S ")}));

      // Each computed flag column ANDs the left row's status with a mask and yields 1 when the
      // result is non-zero, otherwise 0. For example, with status 0x800, is_pk is 1 and is_uk is
      // 0. The is_index mask 0x1800 is 0x800 | 0x1000, and the comparison is Equals rather than
      // NotEquals. So is_index is 1 only when neither the is_pk bit nor the is_uk bit is set; with
      // status 0x800 it is 0. The file_group_name column is always the empty string.
      var columns = new List<ColumnSelector>
      {
        new ColumnSelector("t1.id", "parent_table_id"),
        new ColumnSelector("t1.indid", "index_id"),
        new ColumnSelector("t1.name", "index_name"),
        new ColumnSelector("t1.is_unique", "is_unique"),
        new ColumnSelector("t1.is_clustered", "is_clustered"),
        new ColumnSelector("t1.rowcnt", "row_count"),
        new ColumnSelector("t1.OrigFillFactor", "fill_factor"),
        new ColumnSelector("t1.is_padded", "is_padded"),
        new ColumnSelector(new JoinExpression(JoinDataSource.Left,
            new SimpleCaseUnaryExpression(
              new ComparisonPredicate(ComparisonOperator.NotEquals,
                new BitwiseBinaryExpression(BitwiseBinaryOperation.And, new ColumnExpression("status"),
                  new ConstExpression(1), ColumnType.IntColumn), new ConstExpression(0)),
              new ConstExpression(1), new ConstExpression(0))), "ignore_duplicate_key",
          ColumnType.IntColumn),
        new ColumnSelector(new JoinExpression(JoinDataSource.Left,
            new SimpleCaseUnaryExpression(
              new ComparisonPredicate(ComparisonOperator.NotEquals,
                new BitwiseBinaryExpression(BitwiseBinaryOperation.And, new ColumnExpression("status"),
                  new ConstExpression(16777216), ColumnType.IntColumn), new ConstExpression(0)),
              new ConstExpression(1), new ConstExpression(0))), "no_recompute", ColumnType.IntColumn),
        new ColumnSelector("t1.groupid", "file_group_id"),
        new ColumnSelector(new JoinExpression(JoinDataSource.Left,
            new SimpleCaseUnaryExpression(
              new ComparisonPredicate(ComparisonOperator.NotEquals,
                new BitwiseBinaryExpression(BitwiseBinaryOperation.And, new ColumnExpression("status"),
                  new ConstExpression(0x800), ColumnType.IntColumn), new ConstExpression(0)),
              new ConstExpression(1), new ConstExpression(0))), "is_pk",
          ColumnType.IntColumn),
        new ColumnSelector(new JoinExpression(JoinDataSource.Left,
            new SimpleCaseUnaryExpression(
              new ComparisonPredicate(ComparisonOperator.NotEquals,
                new BitwiseBinaryExpression(BitwiseBinaryOperation.And, new ColumnExpression("status"),
                  new ConstExpression(0x1000), ColumnType.IntColumn), new ConstExpression(0)),
              new ConstExpression(1), new ConstExpression(0))), "is_uk",
          ColumnType.IntColumn),
        new ColumnSelector(new JoinExpression(JoinDataSource.Left,
            new SimpleCaseUnaryExpression(
              new ComparisonPredicate(ComparisonOperator.Equals,
                new BitwiseBinaryExpression(BitwiseBinaryOperation.And, new ColumnExpression("status"),
                  new ConstExpression(0x1800), ColumnType.IntColumn), new ConstExpression(0)),
              new ConstExpression(1), new ConstExpression(0))), "is_index",
          ColumnType.IntColumn),
        new ColumnSelector(new JoinExpression(JoinDataSource.Left, new ConstExpression(string.Empty)), "file_group_name", ColumnType.StringColumn)
      };

      // The inner join drops any index row whose id has no object among the filtered xtypes.
      ev = new JoinEvaluator(ev, ev2, new JoinConfigurator(JoinType.Inner, "id", "id", "t1", "t2", columns));

      // Orders first by table id, then by index id within each table.
      ev = new OrderByEvaluator(ev, new OrderByConfigurator(new[] {new OrderByExpression(true, "parent_table_id"), new OrderByExpression(true, "index_id")}));
      
      return ev.GetResult();
    }

    /// <summary>
    /// Returns one row per parameter of objects whose xtype is FN, TF, IF or P, with type names
    /// resolved through SysTypes.
    /// </summary>
    private OfflineDataTable LoadParameters2000()
    {
      // Skips rows whose colid is 0.
      Evaluator ev =
        new WhereEvaluator(SysColumns, new ComparisonPredicate(ComparisonOperator.NotEquals, new ColumnExpression("colid"),
          new ConstExpression(0)));

      Evaluator ev2 =
        new WhereEvaluator(SysObjects,
          new InPredicate(new ColumnExpression("xtype"),
            new[] {new ConstExpression("FN"), new ConstExpression("TF"), new ConstExpression("IF"), new ConstExpression("P ")}));

      var columns = new List<ColumnSelector>
      {
        new ColumnSelector("t1.id", "parent_id"),
        new ColumnSelector("t1.colid", "parameter_id"),
        new ColumnSelector("t1.colorder", "parameter_order"),
        new ColumnSelector("t1.name", "parameter_name"),
        new ColumnSelector("t1.xtype", "system_type_id"),
        new ColumnSelector("t1.xusertype", "user_type_id"),
        IsNullExpression.CreateJoinColumnSelector(JoinDataSource.Left, "prec", "parameter_precision", (short) 0,
          ColumnType.ShortColumn),
        IsNullExpression.CreateJoinColumnSelector(JoinDataSource.Left, "scale", "parameter_scale", 0, ColumnType.IntColumn),
        new ColumnSelector("t1.is_outparam", "is_output"),
        new ColumnSelector("t1.length", "max_length"),
        new ColumnSelector("t1.number", "number"),
        new ColumnSelector("t2.xtype", "xtype"),
      };


      // Inner join keeps only columns belonging to the filtered objects. The right-hand xtype is
      // carried along because the filter further down needs it.
      ev = new JoinEvaluator(ev, ev2, new JoinConfigurator(JoinType.Inner, "id", "id", "t1", "t2", columns));

      // t1.* passes every column from the previous join through unchanged and adds user_type_name.
      columns = new List<ColumnSelector>
      {
        new ColumnSelector("t1.*"),
        IsNullExpression.CreateJoinColumnSelector(JoinDataSource.Right, "name", "user_type_name", "",
          ColumnType.StringColumn)
      };

      // Left join, so a parameter whose user type has no SysTypes row is kept, with user_type_name
      // set to "".
      ev = new JoinEvaluator(ev, SysTypes, new JoinConfigurator(JoinType.Left, "user_type_id", "xusertype",
        "t1", "t2", columns));

      // The columns are listed one by one here, carrying number and xtype forward for the filter
      // below, and native_type_name is resolved from system_type_id.
      columns = new List<ColumnSelector>
      {
        new ColumnSelector("t1.parent_id", "parent_id"),
        new ColumnSelector("t1.parameter_id", "parameter_id"),
        new ColumnSelector("t1.parameter_order", "parameter_order"),
        new ColumnSelector("t1.parameter_name", "parameter_name"),
        new ColumnSelector("t1.system_type_id", "system_type_id"),
        new ColumnSelector("t1.user_type_id", "user_type_id"),
        new ColumnSelector("t1.user_type_name", "user_type_name"),
        IsNullExpression.CreateJoinColumnSelector(JoinDataSource.Right, "name", "native_type_name",
          "", ColumnType.StringColumn),
        new ColumnSelector("t1.parameter_precision", "parameter_precision"),
        new ColumnSelector("t1.parameter_scale", "parameter_scale"),
        new ColumnSelector("t1.is_output", "is_output"),
        new ColumnSelector("t1.max_length", "max_length"),
        new ColumnSelector("t1.number", "number"),
        new ColumnSelector("t1.xtype", "xtype")
      };

      // SysTypes is joined a second time, this time matching system_type_id against xusertype.
      ev = new JoinEvaluator(ev, SysTypes, new JoinConfigurator(JoinType.Left, "system_type_id", "xusertype", "t1",
        "t2", columns));

      //adjustment for number of parameters (needed for example for FN_VIRTUALFILESTATS built-in function)
      Predicate pred1 = new InPredicate(new ColumnExpression("xtype"), new[] {new ConstExpression("FN"), new ConstExpression("P ")});
      // Rows pass when the object is FN or P, or when number is non-zero. For example, a TF row
      // with number 0 is dropped, while a P row with number 0 is kept.
      Predicate pred2 = new ComparisonPredicate(ComparisonOperator.NotEquals, new ColumnExpression("number"), new ConstExpression((short)0));
      Predicate pred = new LogicalBinaryOperator(LogicalOperation.Or, pred1, pred2);

      ev = new WhereEvaluator(ev, pred);

      columns = new List<ColumnSelector>
      {
        new ColumnSelector("parent_id"),
        new ColumnSelector("parameter_id"),
        new ColumnSelector("parameter_order"),
        new ColumnSelector("parameter_name"),
        new ColumnSelector("system_type_id"),
        new ColumnSelector("user_type_id"),
        new ColumnSelector("user_type_name"),
        new ColumnSelector("native_type_name"),
        new ColumnSelector("parameter_precision"),
        new ColumnSelector("parameter_scale"),
        new ColumnSelector("is_output"),
        new ColumnSelector("max_length")
      };

      // This projection removes number and xtype, which were needed only by the filter above.
      ev = new SelectEvaluator(ev, columns);

      var orderByExpressions = new List<OrderByExpression>
      {
        new OrderByExpression(true, "parent_id"),
        new OrderByExpression(true, "parameter_id"),
        new OrderByExpression(true, "parameter_name")
      };

      // Sorts by parent, then by parameter id, and then by name to break ties.
      ev = new OrderByEvaluator(ev, new OrderByConfigurator(orderByExpressions));

      return ev.GetResult();
    }
  }
}
