/*
 * Extracts join conditions from a statement's execution plan by walking its operator tree
 * recursively from the root. SerchJoins visits every operator, and for hash and merge joins it
 * pairs each build/probe or inner/outer key column into its own JoinCondition. It also treats each
 * index seek whose range expression is another column as a join, tagging it with the join type of
 * the seek's own or immediately enclosing join operator. A private JoinContext, created fresh for
 * each LoadJoinConditions call, gathers the conditions and reuses one TTable per distinct
 * database, schema, table and alias. That lets the conditions of one plan share table objects.
 */
using SelsaRen.ExecutionPlanModel;
using SelsaRen.ExecutionPlanModel.Join;
using SelsaRen.ExecutionPlanModel.DataModel;
using SelsaRen.ExecutionPlanModel.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Plan.ViewModel.Join
{
    public class JoinRelationAnalyzer
    {
        /// <summary>
        /// The nine logical operators treated as joins. Only a node whose LogicalOp is in this list
        /// passes a join type to its children. Hash and merge keys are read only from nodes in this
        /// list.
        /// </summary>
        private static LogicalOpType[] joinTypes = new LogicalOpType[] 
        { 
            LogicalOpType.Inner_Join, LogicalOpType.Left_Anti_Semi_Join, LogicalOpType.Left_Outer_Join, LogicalOpType.Left_Semi_Join, 
            LogicalOpType.Right_Anti_Semi_Join, LogicalOpType.Right_Outer_Join, LogicalOpType.Right_Semi_Join,
            LogicalOpType.Outer_Join, LogicalOpType.Adaptive_Join
        };
        /// <summary>
        /// Returns an empty list when the view model does not wrap a simple statement or the
        /// statement has no query plan. Otherwise it returns the conditions in the order the
        /// depth-first walk found them.
        /// </summary>
        public static List<JoinCondition> LoadJoinConditions(StatmentViewModel statementVeiewModel)
        {
            JoinContext ctx = new JoinContext();
            StmtSimpleType stmt = (statementVeiewModel.QueryPlanViewModel as BaseStmtInfoViewModel)?.BaseStmtInfo as StmtSimpleType;
            if (stmt?.QueryPlan != null)
            {
                // The root has no parent join, so the walk starts with no inherited join type.
                SerchJoins(ctx, stmt.QueryPlan.RelOp,null);
            }
            return ctx.JoinConditions;
        }

        /// <summary>
        /// parentOpType is the join type of the direct parent only. A node that is not a join
        /// passes null to its children, so a seek two levels below a join gets no inherited type.
        /// </summary>
        private static void SerchJoins(JoinContext ctx, RelOpType relOp, LogicalOpType? parentOpType)
        {
            // Stays null unless this node is itself a join, and it is what the children receive as
            // their parent type.
            LogicalOpType? logicalOpType = null;
            if (relOp != null)
            {
                RelOpBaseType relOpBaseType = relOp.Item; 

                if(joinTypes.Contains(relOp.LogicalOp))
                {
                    logicalOpType = relOp.LogicalOp;
                    // Keys are read only when the physical item is a hash or merge operator. Other
                    // join items, such as nested loops, add nothing here but still pass their
                    // logical type down to a seek beneath them.
                    if (relOpBaseType is HashType hashType)
                    {
                        AddJoin(ctx, hashType, GetJoinType(relOp.LogicalOp));
                    }
                    if (relOpBaseType is MergeType merge)
                    {
                        AddJoin(ctx, merge, GetJoinType(relOp.LogicalOp));
                    }
                }
                if (relOpBaseType is IndexScanType indexScan)
                {
                    if (indexScan.SeekPredicates != null && indexScan.SeekPredicates.Items !=null)
                    {
                        foreach (var item in indexScan.SeekPredicates.Items.OfType<SeekPredicateNewType>())
                        {
                            foreach (var pe in item.SeekKeys)
                            {
                                // The seek's own join type wins over the parent's. If neither is
                                // set, GetJoinType falls back to its default.
                                AddJoin(ctx, pe.Prefix,GetJoinType(logicalOpType?? parentOpType));
                            }
                        }
                    }
                }
                // The walk descends through both child shapes. An item that implements both
                // interfaces has its single child and its array children visited.
                if (relOpBaseType != null)
                {
                    if (relOpBaseType is IOperatable relBase)
                    {
                        SerchJoins(ctx, relBase.RelOp,logicalOpType);
                    }
                    if(relOpBaseType is IOperatableArray ciom)
                    {
                        foreach (var relOpType in ciom.RelOp)
                        {
                            SerchJoins(ctx, relOpType, logicalOpType);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps a logical join operator onto the view's JoinType through a fixed table. Null, or
        /// any operator outside the switch, keeps the initial Equal. For example, Left_Semi_Join
        /// gives OuterJoinRight2 and Adaptive_Join gives OuterJoinRight.
        /// </summary>
        private static JoinType GetJoinType(LogicalOpType? value)
        {
            JoinType joinType = JoinType.Equal;

            if (value!=null)
            {
                switch (value)
                {
                    case LogicalOpType.Inner_Join:
                        joinType = JoinType.None;
                        break;
                    case LogicalOpType.Left_Anti_Semi_Join:
                        joinType = JoinType.LeftRight;
                        break;
                    case LogicalOpType.Left_Outer_Join:
                        joinType = JoinType.Equal;
                        break;
                    case LogicalOpType.Left_Semi_Join:
                        joinType = JoinType.OuterJoinRight2;
                        break;
                    case LogicalOpType.Right_Anti_Semi_Join:
                        joinType = JoinType.OuterJoinRight2;
                        break;
                    case LogicalOpType.Right_Outer_Join:
                        joinType = JoinType.OuterJoinRight2;
                        break;
                    case LogicalOpType.Right_Semi_Join:
                        joinType = JoinType.OuterJoinRight;
                        break;
                    case LogicalOpType.Outer_Join:
                        joinType = JoinType.OuterJoinRight;
                        break;
                    case LogicalOpType.Adaptive_Join:
                        joinType = JoinType.OuterJoinRight;
                        break;
                    default:
                        break;
                }
            }

            return joinType;
        }

        /// <summary>
        /// Builds one condition per seek range column whose matching range expression is a plain
        /// column reference. Constant or computed expressions are skipped. The range column becomes
        /// the left side and the referenced column the right side.
        /// </summary>
        private static void AddJoin(JoinContext ctx, ScanRangeType prefix, JoinType type)
        {
            if(ctx !=null &&  prefix!=null)
            {
                // Pairs are taken by position up to the shorter array. With 3 range columns and 2
                // expressions, only indexes 0 and 1 are checked.
                for (int i = 0; i < Math.Min(prefix.RangeColumns.Length, prefix.RangeExpressions.Length); i++)
                {
                    ColumnReferenceType rc1 = prefix.RangeColumns[i];

                    // Only an expression that resolves to a column can describe a relation between
                    // two tables.
                    if (prefix.RangeExpressions[i].Item is IdentType ident && ident.ColumnReference != null)
                    {
                        ColumnReferenceType rc2 = ident.ColumnReference;
                        
                        if (ValidateColumn(rc1) && ValidateColumn(rc2))
                        {
                            TColumn leftColumn = ctx.FindOrCreateColumn(rc1.Database, rc1.Schema, rc1.Table, rc1.Alias, rc1.Column);
                            TColumn rightColumn = ctx.FindOrCreateColumn(rc2.Database, rc2.Schema, rc2.Table, rc2.Alias, rc2.Column);
                            JoinCondition join = new JoinCondition(type);
                            join.LeftColumns.Add(leftColumn);
                            join.LeftTable = leftColumn.Table;
                            join.Oregin = "Scan Range Match";
                            join.RighColumns.Add(rightColumn);
                            join.RightTable = rightColumn.Table;

                            ctx.JoinConditions.Add(join);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each inner-side key becomes the left column and the outer-side key at the same index
        /// becomes the right column. Every pair yields a separate single-column condition, so a
        /// two-key merge produces two conditions.
        /// </summary>
        private static void AddJoin(JoinContext ctx, MergeType mergeType, JoinType type)
        {
            if (ctx != null && mergeType != null)
            {
                // Bounded by the shorter key list, so unmatched trailing keys are dropped.
                for (int i = 0; i < Math.Min(mergeType.InnerSideJoinColumns.Length, mergeType.OuterSideJoinColumns.Length); i++)
                {
                    ColumnReferenceType leftColumnType = mergeType.InnerSideJoinColumns[i];
                    ColumnReferenceType rightColumnType = mergeType.OuterSideJoinColumns[i];

                    if (ValidateColumn(leftColumnType) && ValidateColumn(rightColumnType))
                    {
                        TColumn leftColumn = ctx.FindOrCreateColumn(leftColumnType.Database, leftColumnType.Schema, leftColumnType.Table, leftColumnType.Alias, leftColumnType.Column);
                        TColumn rightColumn = ctx.FindOrCreateColumn(rightColumnType.Database, rightColumnType.Schema, rightColumnType.Table, rightColumnType.Alias, rightColumnType.Column);
                        JoinCondition join = new JoinCondition(type);
                        join.LeftColumns.Add(leftColumn);
                        join.LeftTable = leftColumn.Table;
                        join.Oregin = "Merge Match";
                        join.RighColumns.Add(rightColumn);
                        join.RightTable = rightColumn.Table;

                        ctx.JoinConditions.Add(join);
                    }
                }
            }
        }

        /// <summary>
        /// Build keys become the left side and probe keys the right side, paired by index like the
        /// merge overload. For example, build keys (a, b) and probe keys (x, y) give two
        /// conditions, a=x and b=y.
        /// </summary>
        private static void AddJoin(JoinContext ctx, HashType hashType, JoinType type)
        {
            if (ctx != null && hashType != null)
            {
                // Bounded by the shorter key list, so unmatched trailing keys are dropped.
                for (int i = 0; i < Math.Min(hashType.HashKeysBuild.Length, hashType.HashKeysProbe.Length); i++)
                {
                    ColumnReferenceType leftColumnType = hashType.HashKeysBuild[i];
                    ColumnReferenceType rightColumnType = hashType.HashKeysProbe[i];

                    if (ValidateColumn(leftColumnType) && ValidateColumn(rightColumnType))
                    {
                        TColumn leftColumn = ctx.FindOrCreateColumn(leftColumnType.Database, leftColumnType.Schema, leftColumnType.Table, leftColumnType.Alias, leftColumnType.Column);
                        TColumn rightColumn = ctx.FindOrCreateColumn(rightColumnType.Database, rightColumnType.Schema, rightColumnType.Table, rightColumnType.Alias, rightColumnType.Column);
                        JoinCondition join = new JoinCondition(type);
                        join.LeftColumns.Add(leftColumn);
                        join.LeftTable = leftColumn.Table;
                        join.RighColumns.Add(rightColumn);
                        join.RightTable = rightColumn.Table;
                        join.Oregin = "Hash Match";

                        ctx.JoinConditions.Add(join);
                    }
                }
            }
        }

        /// <summary>
        /// A reference counts only when database, schema and table are all named. Alias and column
        /// may be null. Because this check runs before FindOrCreateColumn, the table lookup on
        /// these paths never hits its all-null early return.
        /// </summary>
        private static bool ValidateColumn(ColumnReferenceType rc)
        {
            if(rc == null)
            {
                return false;
            }
            if(rc.Database == null)
            {
                return false;
            }
            if (rc.Schema == null)
            {
                return false;
            }
            if (rc.Table == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Holds the state for one walk. Tables are de-duplicated across the whole plan, while
        /// conditions accumulate in discovery order.
        /// </summary>
        private class JoinContext
        {
            public List<TTable> DefinedTables = new List<TTable>();
            public List<TColumn> DefinedColumns = new List<TColumn>();
            public List<JoinCondition> JoinConditions = new List<JoinCondition>();

            /// <summary>
            /// Returns null only when database, schema and table are all null. Otherwise it reuses
            /// the first table with the same four values or appends a new one.
            /// </summary>
            public TTable FindOrCreateTable(string database, string schema, string table, string alias)
            {
                if (database == null && schema == null && table == null)
                {
                    return null;
                }
                // The alias is part of the match. The same table joined under two aliases
                // therefore yields two separate TTable objects, which keeps self-joins apart.
                TTable tTable = DefinedTables.Where(t => t.DatabaseName == database && t.SchemaName == schema && t.TableName == table && t.TableAlias == alias).FirstOrDefault();
                if (tTable == null)
                {
                    tTable = new TTable()
                    {
                        DatabaseName = database,
                        SchemaName = schema,
                        TableName = table,
                        TableAlias = alias
                    };
                    DefinedTables.Add(tTable);
                }
                return tTable;
            }

            /// <summary>
            /// Always creates a new TColumn and appends it to the table's column list, without
            /// checking for an existing column of that name. A column used in three conditions
            /// therefore appears three times in TableColumns. Returns null only when the table
            /// lookup returns null.
            /// </summary>
            public TColumn FindOrCreateColumn(string database, string schema, string table, string alias, string column)
            {
                TColumn tColumn = null;
                TTable tTable = FindOrCreateTable(database, schema, table, alias);
                if (tTable != null)
                {
                    tColumn = new TColumn() { ColumnName = column, Table = tTable };
                    tTable.TableColumns.Add(tColumn);
                }
                return tColumn;
            }
        }
    }
}
