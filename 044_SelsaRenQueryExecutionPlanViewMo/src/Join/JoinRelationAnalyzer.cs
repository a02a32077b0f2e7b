/*
 * Builds a list of join conditions from a statement's query execution plan by walking its tree of
 * relational operators. LoadJoinConditions starts a recursive walk (SerchJoins) that shares one
 * JoinContext across the whole tree. Join operators with hash or merge descriptors yield column
 * pairs from their key lists, and index seeks yield pairs from seek prefixes whose range
 * expression is a column reference. Each pair becomes its own JoinCondition with one column per
 * side, tagged with the kind of match that produced it. Tables are deduplicated in the context by
 * database, schema, name and alias, so conditions naming the same table share one TTable.
 */
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Join;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Model;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.QueryExecutionPlan.ViewModel.Join
{
    public class JoinRelationAnalyzer
    {
        /// <summary>
        /// Logical operators treated as joins during the walk; a matching operator's type is handed
        /// to its direct children and used for seek predicates found there. Parallelism and
        /// Right_Inner_Join have no case in GetJoinType, so anything labelled with them maps to
        /// Inner_Join.
        /// </summary>
        private static LogicalOpType[] joinTypes = new LogicalOpType[] { LogicalOpType.Inner_Join, LogicalOpType.Left_Anti_Semi_Join, LogicalOpType.Left_Outer_Join, LogicalOpType.Left_Semi_Join, LogicalOpType.Full_Outer_Join, LogicalOpType.Parallelism, LogicalOpType.Right_Anti_Semi_Join, LogicalOpType.Right_Inner_Join, LogicalOpType.Right_Outer_Join, LogicalOpType.Right_Semi_Join };

        /// <summary>
        /// Returns an empty list when the statement has no plan view model, its base statement is
        /// not a StmtSimpleType, or it has no query plan; otherwise the conditions are in the order
        /// the depth-first walk found them.
        /// </summary>
        public static List<JoinCondition> LoadJoinConditions(StatmentViewModel statementVeiewModel)
        {
            JoinContext ctx = new JoinContext();

            var stmt = statementVeiewModel.QueryPlanViewModel == null ? null : statementVeiewModel.QueryPlanViewModel.BaseStmtInfo as StmtSimpleType;

            if (stmt != null && stmt.QueryPlan != null)
            {
                // The root has no parent, so a seek at the root that is not itself a join gets a
                // null type, which GetJoinType turns into Inner_Join.
                SerchJoins(ctx, stmt.QueryPlan.RelOp, null);
            }

            return ctx.JoinConditions;
        }

        /// <summary>
        /// Holds the state of one analysis: the tables met so far and the conditions collected,
        /// both appended to as the walk proceeds.
        /// </summary>
        class JoinContext
        {
            public List<TColumn> DefinedColumns = new List<TColumn>();

            public List<TTable> DefinedTables = new List<TTable>();

            /// <summary>
            /// Always creates a new TColumn and appends it to the matching table's column list, so
            /// a column met in several conditions appears once per occurrence; returns null only
            /// when FindOrCreateTable does.
            /// </summary>
            public TColumn FindOrCreateColumn(string database, string schema, string table, string alias, string column)
            {
                TColumn col = null;
                TTable tab = this.FindOrCreateTable(database, schema, table, alias);

                if (tab != null)
                {
                    col = new TColumn() { ColumnName = column, Table = tab };
                    tab.TableColumns.Add(col);
                }

                return col;
            }

            /// <summary>
            /// Returns null only when database, schema and table are all null; the alias is not
            /// part of that check. A table is reused only if all four strings match exactly
            /// (ordinal, case-sensitive string equality), so the same table under two aliases gives
            /// two TTable entries.
            /// </summary>
            public TTable FindOrCreateTable(string database, string schema, string table, string alias)
            {
                if (database == null && schema == null && table == null)
                    return null;

                TTable tab = this.DefinedTables.Where((t) => { return t.DatabaseName == database && t.SchemaName == schema && t.TableName == table && t.TableAlias == alias; }).FirstOrDefault();

                if (tab == null)
                {
                    tab = new TTable() { DatabaseName = database, SchemaName = schema, TableName = table, TableAlias = alias };
                    this.DefinedTables.Add(tab);
                }

                return tab;
            }

            public List<JoinCondition> JoinConditions = new List<JoinCondition>();
        }

        /// <summary>
        /// Handles a seek prefix: RangeColumns[i] is paired with RangeExpressions[i] at the same
        /// index, up to the shorter array, so with 3 columns and 2 expressions only indices 0 and 1
        /// are checked. A pair is kept only when the expression item is an IdentType carrying a
        /// column reference; any other expression type is skipped.
        /// </summary>
        private static void AddJoin(JoinContext ctx, ScanRangeType prefix, JoinType type)
        {
            if (ctx != null && prefix != null)
            {
                for (int i = 0; i < Math.Min(prefix.RangeColumns.Length, prefix.RangeExpressions.Length); i++)
                {
                    var leftSideColumn = prefix.RangeColumns[i];
                    var rightSideExpr = prefix.RangeExpressions[i].Item as IdentType;

                    if (rightSideExpr != null && rightSideExpr.ColumnReference != null)
                    {
                        var rightSideColumn = rightSideExpr.ColumnReference;
                        // ValidateColumn guarantees database, schema and table are non-null, so
                        // FindOrCreateTable cannot return null here and c1 and c2 are never null.
                        if (ValidateColumn(leftSideColumn) && ValidateColumn(rightSideColumn))
                        {
                            var c1 = ctx.FindOrCreateColumn(leftSideColumn.Database, leftSideColumn.Schema, leftSideColumn.Table, leftSideColumn.Alias, leftSideColumn.Column);
                            var c2 = ctx.FindOrCreateColumn(rightSideColumn.Database, rightSideColumn.Schema, rightSideColumn.Table, rightSideColumn.Alias, rightSideColumn.Column);

                            // Every column pair produces a separate condition, so a two-column key
                            // yields two conditions rather than one with two columns on each side.
                            JoinCondition condition = new JoinCondition(type);
                            condition.LeftColumns.Add(c1);
                            condition.LeftTable = c1.Table;
                            condition.Oregin = "Scan Range Match";
                            condition.RighColumns.Add(c2);
                            condition.RightTable = c2.Table;
                            ctx.JoinConditions.Add(condition);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Merge join: inner-side column i is paired with outer-side column i, up to the shorter
        /// list; the inner side becomes the left of the condition and the outer side the right.
        /// </summary>
        private static void AddJoin(JoinContext ctx, MergeType mergeType, JoinType type)
        {
            if (ctx != null && mergeType != null)
            {
                for (int i = 0; i < Math.Min(mergeType.InnerSideJoinColumns.Length, mergeType.OuterSideJoinColumns.Length); i++)
                {
                    var leftSideColumn = mergeType.InnerSideJoinColumns[i];
                    var rightSideColumn = mergeType.OuterSideJoinColumns[i];

                    if (ValidateColumn(leftSideColumn) && ValidateColumn(rightSideColumn))
                    {
                        var c1 = ctx.FindOrCreateColumn(leftSideColumn.Database, leftSideColumn.Schema, leftSideColumn.Table, leftSideColumn.Alias, leftSideColumn.Column);
                        var c2 = ctx.FindOrCreateColumn(rightSideColumn.Database, rightSideColumn.Schema, rightSideColumn.Table, rightSideColumn.Alias, rightSideColumn.Column);

                        JoinCondition condition = new JoinCondition(type);
                        condition.LeftColumns.Add(c1);
                        condition.LeftTable = c1.Table;
                        condition.Oregin = "Merge Match";
                        condition.RighColumns.Add(c2);
                        condition.RightTable = c2.Table;
                        ctx.JoinConditions.Add(condition);
                    }
                }
            }
        }

        /// <summary>
        /// Hash join: build key i is paired with probe key i, up to the shorter list; build keys go
        /// on the left side of the condition, probe keys on the right.
        /// </summary>
        private static void AddJoin(JoinContext ctx, HashType hashType, JoinType type)
        {
            if (ctx != null && hashType != null)
            {
                for (int i = 0; i < Math.Min(hashType.HashKeysBuild.Length, hashType.HashKeysProbe.Length); i++)
                {
                    var leftSideColumn = hashType.HashKeysBuild[i];
                    var rightSideColumn = hashType.HashKeysProbe[i];

                    if (ValidateColumn(leftSideColumn) && ValidateColumn(rightSideColumn))
                    {
                        var c1 = ctx.FindOrCreateColumn(leftSideColumn.Database, leftSideColumn.Schema, leftSideColumn.Table, leftSideColumn.Alias, leftSideColumn.Column);
                        var c2 = ctx.FindOrCreateColumn(rightSideColumn.Database, rightSideColumn.Schema, rightSideColumn.Table, rightSideColumn.Alias, rightSideColumn.Column);

                        JoinCondition condition = new JoinCondition(type);
                        condition.LeftColumns.Add(c1);
                        condition.LeftTable = c1.Table;
                        condition.RighColumns.Add(c2);
                        condition.RightTable = c2.Table;
                        condition.Oregin = "Hash Match";
                        ctx.JoinConditions.Add(condition);
                    }
                }
            }
        }

        /// <summary>
        /// Maps a plan logical operator to the coarser JoinType: semi, anti-semi and outer variants
        /// collapse to Left_Join or Right_Join by side, and Full_Outer_Join becomes Full_Join. Null
        /// and any operator without a case fall through to the Inner_Join default.
        /// </summary>
        private static JoinType GetJoinType(LogicalOpType? value)
        {
            JoinType type = JoinType.Inner_Join;

            if (value.HasValue)
            {
                switch (value.Value)
                {
                    case LogicalOpType.Cross_Join:
                        type = JoinType.Cross_Join;
                        break;
                    case LogicalOpType.Full_Outer_Join:
                        type = JoinType.Full_Join;
                        break;
                    case LogicalOpType.Inner_Join:
                        type = JoinType.Inner_Join;
                        break;
                    case LogicalOpType.Left_Anti_Semi_Join:
                        type = JoinType.Left_Join;
                        break;
                    case LogicalOpType.Left_Outer_Join:
                        type = JoinType.Left_Join;
                        break;
                    case LogicalOpType.Left_Semi_Join:
                        type = JoinType.Left_Join;
                        break;
                    case LogicalOpType.Right_Anti_Semi_Join:
                        type = JoinType.Right_Join;
                        break;
                    case LogicalOpType.Right_Outer_Join:
                        type = JoinType.Right_Join;
                        break;
                    case LogicalOpType.Right_Semi_Join:
                        type = JoinType.Right_Join;
                        break;
                }
            }

            return type;
        }

        /// <summary>
        /// Depth-first walk over the operator tree. parentOpType is the type of the immediate
        /// parent only, because children receive currentOpType, which stays null for non-join
        /// operators; a join type therefore reaches just one level down. Example: a Left Outer Join
        /// whose direct child is an Index Seek with a column-reference prefix records that seek as
        /// Left_Join, but with any non-join operator in between the seek gets null and is recorded
        /// as Inner_Join.
        /// </summary>
        private static void SerchJoins(JoinContext ctx, RelOpType relOp, LogicalOpType? parentOpType)
        {
            LogicalOpType? currentOpType = null;

            if (relOp != null)
            {
                var desc = relOp.Item;

                // Join operators with other descriptor kinds add nothing at this step; their
                // conditions can only come from seeks among their children.
                if (joinTypes.Contains(relOp.LogicalOp))
                {
                    currentOpType = relOp.LogicalOp;

                    var hashType = desc as HashType;
                    if (hashType != null)
                    {
                        AddJoin(ctx, hashType, GetJoinType(relOp.LogicalOp));
                    }

                    var mergeType = desc as MergeType;
                    if (mergeType != null)
                    {
                        AddJoin(ctx, mergeType, GetJoinType(relOp.LogicalOp));
                    }
                }

                // Checked for every operator, join or not. The seek uses its own operator's join
                // type if that is in joinTypes, otherwise the type passed down from its parent.
                var indexScanType = desc as IndexScanType;

                if (indexScanType != null && indexScanType.SeekPredicates != null && indexScanType.SeekPredicates.Items != null)
                {
                    foreach (var seekPredicateNewPrefix in indexScanType.SeekPredicates.Items)
                    {
                        // Seek predicates come in two shapes: one holds several seek keys, each
                        // with its own prefix, the other holds a single prefix. AddJoin ignores a
                        // null prefix.
                        if (seekPredicateNewPrefix is SeekPredicateNewType)
                        {
                            foreach (var predicate in (seekPredicateNewPrefix as SeekPredicateNewType).SeekKeys)
                            {
                                AddJoin(ctx, predicate.Prefix, GetJoinType(currentOpType == null ? parentOpType : currentOpType));
                            }
                        }
                        else if (seekPredicateNewPrefix is SeekPredicateType)
                        {
                            var predicate = seekPredicateNewPrefix as SeekPredicateType;

                            AddJoin(ctx, predicate.Prefix, GetJoinType(currentOpType == null ? parentOpType : currentOpType));
                        }
                    }
                }

                // A descriptor with one child relation is visited through IOperatable and one with
                // several through IOperatableArray; the checks are not exclusive, so a descriptor
                // implementing both has both visited.
                if (desc != null)
                {
                    if (desc is IOperatable)
                    {
                        SerchJoins(ctx, (desc as IOperatable).RelOp, currentOpType);
                    }

                    if (desc is IOperatableArray)
                    {
                        foreach (var rel in (desc as IOperatableArray).RelOp)
                        {
                            SerchJoins(ctx, rel, currentOpType);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A reference counts only if database, schema and table are all set; alias and column name
        /// may be null. When either side of a pair fails this check, no condition is made for that
        /// pair.
        /// </summary>
        private static bool ValidateColumn(ColumnReferenceType rc)
        {
            if (rc == null)
                return false;
            if (rc.Database == null)
                return false;
            if (rc.Schema == null)
                return false;
            if (rc.Table == null)
                return false;
            return true;
        }
    }
}
