/*
 * Rebuilds system-catalog-style result tables (views, triggers, full-text indexes, constraints,
 * check and default constraints) from the older SysObjects, SysIndexes, SysColumns and
 * SysSqlModules tables. Each method follows the same pipeline: WhereEvaluator filters a source
 * table, then either SelectEvaluator projects and renames its columns, or JoinEvaluator pairs it
 * with a second source under aliases t1 and t2. GetResult runs the pipeline and returns a new
 * OfflineDataTable. The methods share no state beyond the source tables, so they can be called in
 * any order.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Engine;
using SelsaRen.Common.OfflineMetadata;
using SelsaRen.Common.Scripting.Types;
using SelsaRen.Common.OfflineMetadata.Internal;
using SelsaRen.Common.OfflineMetadata.Predicates;
using SelsaRen.Common.OfflineMetadata.Internal.Enums;
using SelsaRen.Common.OfflineMetadata.Evaluators;
using SelsaRen.Common.OfflineMetadata.Expressions;

namespace SelsaRen.Common.OfflineMetadata
{
    public partial class SysViews<TDataSource> where TDataSource : IOfflineDataSource
    {

        /// <summary>
        /// Builds view rows by left-joining the filtered view objects to their indid 0/1
        /// sysindexes rows. A view with no such row gets 0 for view_rows and file_group_id.
        /// </summary>
        private OfflineDataTable LoadViews2000()
        {
           
            // Keeping only indid 0 or 1 leaves at most those two index rows per object id, so the
            // join below usually adds one row per view rather than one per index.
            var sysIndexesEvaluator = new WhereEvaluator(SysIndexes, new InPredicate(new ColumnExpression("indid"), new Expression[]{new ConstExpression(0), new ConstExpression(1)}));
            var predicates = new List<Predicate>();
            // The one-letter type code is written padded with a trailing space to two characters,
            // so the match depends on the stored xtype values being padded the same way.
            predicates.Add(new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("xtype"), new ConstExpression("V ")));
            predicates.Add(new ComparisonPredicate(ComparisonOperator.NotEquals, new ColumnExpression("name"), new ConstExpression("dtproperties")));
            LogicalBinaryOperator logicalOperation = new LogicalBinaryOperator(LogicalOperation.And, predicates);
            var sysObjectsEvaluator = new WhereEvaluator(SysObjects, logicalOperation);
            
      

            var joinEvaluatorPredicates = new List<ColumnSelector>();
            joinEvaluatorPredicates.Add(new ColumnSelector("t1.id", "view_id"));
            // The right-side rowcnt is converted to int before IsNullExpression, so a view with no
            // matching sysindexes row yields 0 rather than null.
            joinEvaluatorPredicates.Add(new ColumnSelector(new JoinExpression(JoinDataSource.Right,
                new IsNullExpression(new ConvertExpression(ColumnType.IntColumn,new ColumnExpression("rowcnt")), 0)), "view_rows", ColumnType.IntColumn));
            joinEvaluatorPredicates.Add(IsNullExpression.CreateJoinColumnSelector(JoinDataSource.Right, "groupid", "file_group_id", 0, ColumnType.IntColumn));
            // file_group_name is always an empty string, because no filegroup table is joined
            // here.
            joinEvaluatorPredicates.Add(new ColumnSelector(new JoinExpression(JoinDataSource.Left, new ConstExpression(string.Empty)), "file_group_name", ColumnType.StringColumn));
            // A left join keeps every filtered view; t1 is the view object and t2 is its index
            // row, both keyed on id.
            return new JoinEvaluator(sysObjectsEvaluator, sysIndexesEvaluator, new JoinConfigurator(JoinType.Left, "id", "id", "t1", "t2", joinEvaluatorPredicates)).GetResult();        
        
        }

        /// <summary>
        /// Projects each trigger object into one row whose flag columns are each built from the
        /// status column and a single mask.
        /// </summary>
        private OfflineDataTable LoadTriggers2000()
        {
            var sysObjectsEvaluator = new WhereEvaluator(SysObjects, new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("xtype"), new ConstExpression("TR")));

            var selectPredicates = new List<ColumnSelector>();
            selectPredicates.Add(new ColumnSelector("id","trigger_id"));
            selectPredicates.Add(new ColumnSelector("parent_obj", "parent_id"));
            // Each flag applies its own mask to status, so one status value can set several flags
            // at once; with masks 1024 and 512 both present, is_insert_trigger and
            // is_update_trigger are both derived from that one value.
            selectPredicates.Add(BitwiseBinaryExpression.CreateSimpleBitwiseExpression("status", 1024, "is_insert_trigger", ColumnType.IntColumn));
            selectPredicates.Add(BitwiseBinaryExpression.CreateSimpleBitwiseExpression("status", 512, "is_update_trigger", ColumnType.IntColumn));
            selectPredicates.Add(BitwiseBinaryExpression.CreateSimpleBitwiseExpression("status", 256, "is_delete_trigger", ColumnType.IntColumn));
            selectPredicates.Add(BitwiseBinaryExpression.CreateSimpleBitwiseExpression("status", 2048, "is_disabled", ColumnType.IntColumn));
            selectPredicates.Add(BitwiseBinaryExpression.CreateSimpleBitwiseExpression("status", 8192, "is_instead_of_trigger", ColumnType.IntColumn));
            selectPredicates.Add(BitwiseBinaryExpression.CreateSimpleBitwiseExpression("status", 0x4000, "is_first_delete", ColumnType.IntColumn));
            selectPredicates.Add(BitwiseBinaryExpression.CreateSimpleBitwiseExpression("status", 0x40000, "is_first_insert", ColumnType.IntColumn));
            selectPredicates.Add(BitwiseBinaryExpression.CreateSimpleBitwiseExpression("status", 0x10000, "is_first_update", ColumnType.IntColumn));
            selectPredicates.Add(BitwiseBinaryExpression.CreateSimpleBitwiseExpression("status", 0x8000, "is_last_delete", ColumnType.IntColumn));
            selectPredicates.Add(BitwiseBinaryExpression.CreateSimpleBitwiseExpression("status", 0x80000, "is_last_insert", ColumnType.IntColumn));
            selectPredicates.Add(BitwiseBinaryExpression.CreateSimpleBitwiseExpression("status", 0x20000, "is_last_update", ColumnType.IntColumn));

            return new SelectEvaluator(sysObjectsEvaluator, selectPredicates).GetResult();

        }

        /// <summary>
        /// Finds index rows whose status carries the 0x02000000 mask and that are not statistics,
        /// then attaches the owning object through an inner join on id.
        /// </summary>
        private OfflineDataTable LoadFulltextIndexes2000()
        {
            var sysObjectsPredicates = new List<Predicate>();
            sysObjectsPredicates.Add(new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("is_statistics"), new ConstExpression(0)));
            // The AND is evaluated as a long column and compared with zero with Greater, so the
            // test only asks whether the masked bit is set.
            sysObjectsPredicates.Add(new ComparisonPredicate(ComparisonOperator.Greater, new BitwiseBinaryExpression(BitwiseBinaryOperation.And, new ColumnExpression("status"), new ConstExpression(0x02000000), ColumnType.LongColumn), new ConstExpression(0)));
            Evaluator sysObjectsEvaluator = new WhereEvaluator(SysIndexes, new LogicalBinaryOperator(LogicalOperation.And, sysObjectsPredicates));

            var joinColumns = new List<ColumnSelector>();
            joinColumns.Add(new ColumnSelector("t1.id", "table_id"));
            joinColumns.Add(new ColumnSelector("t2.indid", "unique_index_id"));
            joinColumns.Add(new ColumnSelector("t1.ftcatid", "fulltext_catalog_id"));
            joinColumns.Add(new ColumnSelector(new JoinExpression(JoinDataSource.Left, new ConstExpression(string.Empty)),
                "fulltext_catalog_name", ColumnType.StringColumn));

            // SysObjects is t1 and the filtered index rows are t2, so a table with two qualifying
            // indexes produces two rows and a table with none produces no row.
            sysObjectsEvaluator = new JoinEvaluator(SysObjects, sysObjectsEvaluator,
                new JoinConfigurator(JoinType.Inner, "id", "id", "t1", "t2", joinColumns));

            return sysObjectsEvaluator.GetResult();
        }


        /// <summary>
        /// Emits rows shaped like the sysconstraints table, one for each constraint object of the
        /// listed types whose status has the 64 bit clear.
        /// </summary>
        private OfflineDataTable LoadSysConstraints2000()
        {
            var syscObjectsPredicates = new List<Predicate>();
            syscObjectsPredicates.Add(new InPredicate(new ColumnExpression("xtype"), new Expression[] { new ConstExpression("C "), new ConstExpression("F "), new ConstExpression("PK"), new ConstExpression("UQ"), new ConstExpression("D ") }));
            syscObjectsPredicates.Add(new ComparisonPredicate(ComparisonOperator.Equals, new BitwiseBinaryExpression(BitwiseBinaryOperation.And, new ColumnExpression("status"), new ConstExpression(64), ColumnType.IntColumn), new ConstExpression(0)));
            Evaluator sysObjectsEvaluator = new WhereEvaluator(SysObjects, new LogicalBinaryOperator(LogicalOperation.And, syscObjectsPredicates));

            var selectPredicates = new List<ColumnSelector>();
            selectPredicates.Add(new ColumnSelector("id", "constid"));
            // parent_obj is renamed to id, so in this output id names the owning table and constid
            // names the constraint.
            selectPredicates.Add(new ColumnSelector("parent_obj", "id"));
            selectPredicates.Add(new ColumnSelector("info", "colid"));
            // spare1, actions and error are constants and are filled in the same way on every row,
            // whatever the source row holds.
            selectPredicates.Add(new ColumnSelector(new ConstExpression((byte)0), "spare1", ColumnType.ByteColumn));
            selectPredicates.Add(new ColumnSelector(new ConstExpression(0x1000), "actions", ColumnType.IntColumn));
            selectPredicates.Add(new ColumnSelector(new ConstExpression(0), "error", ColumnType.IntColumn));

            return new SelectEvaluator(sysObjectsEvaluator, selectPredicates).GetResult();
        }

        /// <summary>
        /// Pairs each check-constraint object with its definition text from SysSqlModules.
        /// </summary>
        private OfflineDataTable LoadCheckConstraints2000()
        {
           
            var sysObjectsEvaluator = new WhereEvaluator(SysObjects, new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("xtype"), new ConstExpression("C ")));
            // Only the module row with colid 1 is kept, so definition holds that single row's text
            // and each constraint matches at most one row.
            Evaluator joinEvaluator = new WhereEvaluator(SysSqlModules, new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("colid"), new ConstExpression(1)));

            var joinColumns = new List<ColumnSelector>();
            joinColumns.Add(new ColumnSelector("t1.id", "check_constraint_id"));
            joinColumns.Add(new ColumnSelector("t1.name", "check_constraint_name"));
            joinColumns.Add(new ColumnSelector("t1.parent_obj", "parent_table_id"));
            // info is read from the constraint object (left side); a null becomes short 0 for
            // parent_column_id.
            joinColumns.Add(IsNullExpression.CreateJoinColumnSelector(JoinDataSource.Left, "info", "parent_column_id", (short)0, ColumnType.ShortColumn));
            joinColumns.Add(new ColumnSelector("t2.text","definition"));
            // These flags take status from t1, the constraint object, not from the module row.
            joinColumns.Add(BitwiseBinaryExpression.CreateSimpleBitwiseExpressionForJoin(JoinDataSource.Left, "status", 256, "is_disabled", ColumnType.IntColumn));
            joinColumns.Add(BitwiseBinaryExpression.CreateSimpleBitwiseExpressionForJoin(JoinDataSource.Left, "status", 1024, "is_not_for_replication", ColumnType.IntColumn));
            joinColumns.Add(BitwiseBinaryExpression.CreateSimpleBitwiseExpressionForJoin(JoinDataSource.Left, "status", 2048, "is_not_trusted", ColumnType.IntColumn));

            // An inner join drops any check constraint that has no colid 1 module row.
            return new JoinEvaluator(sysObjectsEvaluator, joinEvaluator, new JoinConfigurator(JoinType.Inner, "id", "id", "t1", "t2",
                joinColumns)).GetResult();
        }

        /// <summary>
        /// Builds default-constraint rows in two joins: first to the column that uses the default,
        /// then to its definition text.
        /// </summary>
        private OfflineDataTable LoadDefaultConstraints2000()
        {
            var sysObjectsPredicates = new List<Predicate>();
            sysObjectsPredicates.Add(new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("xtype"), new ConstExpression("D ")));
            // Requiring a nonzero parent_obj keeps only defaults attached to a table.
            sysObjectsPredicates.Add(new ComparisonPredicate(ComparisonOperator.NotEquals, new ColumnExpression("parent_obj"), new ConstExpression(0)));
            Evaluator sysObjectsEvaluator = new WhereEvaluator(SysObjects, new LogicalBinaryOperator(LogicalOperation.And, sysObjectsPredicates));

            var joinColumns = new List<ColumnSelector>();
            joinColumns.Add(new ColumnSelector("t1.id", "default_constraint_id"));
            joinColumns.Add(new ColumnSelector("t1.name", "default_constraint_name"));
            joinColumns.Add(new ColumnSelector("t1.parent_obj", "parent_table_id"));
            joinColumns.Add(IsNullExpression.CreateJoinColumnSelector(JoinDataSource.Right, "colid", "parent_column_id", (short)0, ColumnType.ShortColumn));

            // The left join on id = cdefault keeps defaults that no column references, and
            // parent_column_id becomes 0 for them; a default that several columns reference yields
            // one row per column.
            sysObjectsEvaluator = new JoinEvaluator(sysObjectsEvaluator, SysColumns, new JoinConfigurator(JoinType.Left, "id", "cdefault", "t1", "t2", joinColumns));

            Evaluator joinEvaluator = new WhereEvaluator(SysSqlModules, new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("colid"), new ConstExpression(1)));

            joinColumns = new List<ColumnSelector>();
            // t1.* carries every column produced by the first join, so the second join's key
            // default_constraint_id refers to that join's output name.
            joinColumns.Add(new ColumnSelector("t1.*"));
            joinColumns.Add(new ColumnSelector("t2.text", "definition"));
            // The inner join against colid 1 module rows removes defaults that have no definition
            // text.
            return new JoinEvaluator(sysObjectsEvaluator, joinEvaluator, new JoinConfigurator(JoinType.Inner, "default_constraint_id", "id", "t1", "t2",
                joinColumns)).GetResult();
        }

    }
}
