/*
 * Builds offline equivalents of catalog views for the 2005 metadata layout by chaining evaluator
 * objects. Assemblies are filtered out of SysClsObjs and reshaped with renamed and derived
 * columns. Three successive left joins then widen each row, the last adding clr_name and, on newer
 * versions, is_user_defined. The result is produced by calling GetResult on the final evaluator.
 * Table columns come from two partial loads whose rows are concatenated.
 */
using System.Collections.Generic;

namespace SelsaRen.Common.OfflineMetadata
{
    public partial class SysViews<TDataSource>
    {
        #region methods


        private Internal.OfflineDataTable LoadSysAssemblies2005()
        {
            var r = new Evaluators.WhereEvaluator(SysClsObjs,
                new Predicates.ComparisonPredicate(Internal.Enums.ComparisonOperator.Equals,
                    new Expressions.ColumnExpression("class"),
                    new Expressions.ConstExpression(10))); // class = 10 - assemblies only

            // Renames id to assembly_id, which every later join keys on. is_visible is bit 0 of
            // status, so status 3 yields 1 and status 2 yields 0. permission_set is intprop
            // converted to an int column.
            var s = new Evaluators.SelectEvaluator(r, new List<Evaluators.ColumnSelector>
            {
                new Evaluators.ColumnSelector("name"),
                new Evaluators.ColumnSelector("id", "assembly_id"),
                new Evaluators.ColumnSelector(
                    new Expressions.ConvertExpression(Scripting.Types.ColumnType.IntColumn,
                        new Expressions.ColumnExpression("intprop")), "permission_set",
                    Scripting.Types.ColumnType.IntColumn),
                new Evaluators.ColumnSelector(new Expressions.BitwiseBinaryExpression(
                        Internal.Enums.BitwiseBinaryOperation.And, new Expressions.ColumnExpression("status"),
                        new Expressions.ConstExpression(1), Scripting.Types.ColumnType.BoolColumn), "is_visible",
                    Scripting.Types.ColumnType.BoolColumn),
                new Evaluators.ColumnSelector("created", "create_date"),
                new Evaluators.ColumnSelector("modified", "modify_date")
            });

            // A left join keeps every assembly even when no depid matches. It copies all left
            // columns and takes the right side's indepid as principal_id.
            var ds = new Evaluators.JoinEvaluator(s, ReadSysSingleObjRefsTable(52, 0, 0),
                new Evaluators.JoinConfigurator(Internal.Enums.JoinType.Left, "assembly_id", "depid", "t1", "t2",
                    new List<Evaluators.ColumnSelector>
                    {
                        new Evaluators.ColumnSelector("t1.*"),
                        new Evaluators.ColumnSelector("t2.indepid", "principal_id")
                    }));

            // A second left join on the same key adds indepid, which the final join uses to look
            // up a name in SysQNames.
            var clrObjs = new Evaluators.JoinEvaluator(ds, ReadSysSingleObjRefsTable(26, 0, 0), new Evaluators.JoinConfigurator(
                    Internal.Enums.JoinType.Left, "assembly_id", "depid", "t1", "t2",
                    new[]
                    {
                        new Evaluators.ColumnSelector("t1.*"),
                        new Evaluators.ColumnSelector("t2.indepid", "indepid")
                    }));

            // The final projection reads t1 columns by their earlier aliases, so renaming a
            // selector above means updating the matching t1 entry here.
            var columns = new List<Evaluators.ColumnSelector>
            {
                new Evaluators.ColumnSelector("t1.name", "name"),
                new Evaluators.ColumnSelector("t1.principal_id", "principal_id"),
                new Evaluators.ColumnSelector("t1.assembly_id", "assembly_id"),
                new Evaluators.ColumnSelector("t2.name", "clr_name"),
                new Evaluators.ColumnSelector("t1.permission_set", "permission_set"),
                new Evaluators.ColumnSelector("t1.is_visible", "is_visible"),
                new Evaluators.ColumnSelector("t1.create_date", "create_date"),
                new Evaluators.ColumnSelector("t1.modify_date", "modify_date")
            };

            // Below version 100 the result has no is_user_defined column.
            if ((int)m_dataSource.Version >= 100)
            {
                // Evaluated on the left side: assembly_id below 65536 gives false, otherwise true,
                // so id 1 is not user defined and id 65536 is.
                columns.Add(new Evaluators.ColumnSelector(
                    new Expressions.JoinExpression(Internal.Enums.JoinDataSource.Left,
                        new Expressions.SimpleCaseUnaryExpression(
                            new Predicates.ComparisonPredicate(Internal.Enums.ComparisonOperator.Less,
                                new Expressions.ColumnExpression("assembly_id"),
                                new Expressions.ConstExpression(65536)),
                            new Expressions.ConstExpression(false),
                            new Expressions.ConstExpression(true))),
                    "is_user_defined",
                    Scripting.Types.ColumnType.BoolColumn));
            }

            clrObjs = new Evaluators.JoinEvaluator(clrObjs, SysQNames, new Evaluators.JoinConfigurator(
                Internal.Enums.JoinType.Left,
                "indepid",
                "nid",
                "t1", "t2",
                columns
            ));

            return clrObjs.GetResult();
        }

        private Internal.OfflineDataTable LoadTableColumns2005()
        {
            // Rows from the false call come first, then those from the true call. No deduplication
            // is done, so a row returned by both calls appears twice.
            var ds = PartialLoadTableColumns2005(false);
            var dt = PartialLoadTableColumns2005(true);

            // result is the same table object as ds, so the first partial load is extended in
            // place rather than copied.
            var result = ds;

            foreach(Scripting.Types.SimpleDataRow rw in dt.Rows)
            result.Rows.Add(rw);

            return result;
        }
        #endregion methods
    } // public partial class SysViews
} // namespace SelsaRen.Common.OfflineMetadata
