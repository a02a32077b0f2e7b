/*
 * Walks the table-source part of a ScriptDom syntax tree and passes every node and child to the
 * class's CleanType overloads. This covers table hints, derived tables, OPENROWSET BULK options,
 * and the INSERT, UPDATE and DELETE specifications nested in table sources. An overload called
 * with typeTest true first sends the node to the handler of its most specific listed subtype. That
 * handler calls its base-type handler with typeTest false, so the base does its shared work
 * instead of routing back down, and then visits its own children with typeTest true.
 * CleanEnumerable overloads feed list elements one by one into the same path. C# binds overloads
 * by static type at compile time, so the casts on arguments decide where each child enters the
 * dispatch.
 */
using Microsoft.SqlServer.TransactSql.ScriptDom;
using System.Collections;
using System.Collections.Generic;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
    public partial class TokensRefererencesCleaner
    {
        /// <summary>
        /// Handles any aliased table reference by routing on its runtime type. For example, a
        /// NamedTableReference arriving with typeTest true matches the first test and goes to its
        /// own handler. That handler calls back here with typeTest false, so the tests are skipped
        /// and only the shared TableReference part and the alias are visited. Control then returns
        /// there for the schema object, hints and sample. If the callback passed true, the two
        /// methods would call each other until the stack overflows.
        /// </summary>
        private static void CleanType(TableReferenceWithAlias statement, bool typeTest)
        {
            // Every overload returns on null, so callers can pass optional children such as Alias,
            // TableSampleClause or OverClause without checking them first.
            if (statement == null)
                return;

            // Only a caller that has not yet dispatched passes true. Subtype handlers always pass
            // false when they delegate upward.
            if (typeTest)
            {
                // Each test accepts the exact type or any subclass of it, and the first match
                // wins. A subclass of a listed type therefore lands in that type's handler, which
                // runs its own tests to reach a more specific handler.
                if (statement.GetType() == typeof(NamedTableReference) || statement.GetType().IsSubclassOf(typeof(NamedTableReference)))
                {
                    TokensRefererencesCleaner.CleanType((NamedTableReference)statement, true);
                    return;
                }

                // This catches every reference that also carries a column list. The
                // TableReferenceWithAliasAndColumns handler then sorts these into derived tables,
                // function calls, bulk rowsets and the like.
                if (statement.GetType() == typeof(TableReferenceWithAliasAndColumns) || statement.GetType().IsSubclassOf(typeof(TableReferenceWithAliasAndColumns)))
                {
                    TokensRefererencesCleaner.CleanType((TableReferenceWithAliasAndColumns)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(FullTextTableReference) || statement.GetType().IsSubclassOf(typeof(FullTextTableReference)))
                {
                    TokensRefererencesCleaner.CleanType((FullTextTableReference)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(SemanticTableReference) || statement.GetType().IsSubclassOf(typeof(SemanticTableReference)))
                {
                    TokensRefererencesCleaner.CleanType((SemanticTableReference)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(OpenXmlTableReference) || statement.GetType().IsSubclassOf(typeof(OpenXmlTableReference)))
                {
                    TokensRefererencesCleaner.CleanType((OpenXmlTableReference)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(OpenRowsetTableReference) || statement.GetType().IsSubclassOf(typeof(OpenRowsetTableReference)))
                {
                    TokensRefererencesCleaner.CleanType((OpenRowsetTableReference)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(InternalOpenRowset) || statement.GetType().IsSubclassOf(typeof(InternalOpenRowset)))
                {
                    TokensRefererencesCleaner.CleanType((InternalOpenRowset)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(OpenQueryTableReference) || statement.GetType().IsSubclassOf(typeof(OpenQueryTableReference)))
                {
                    TokensRefererencesCleaner.CleanType((OpenQueryTableReference)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(AdHocTableReference) || statement.GetType().IsSubclassOf(typeof(AdHocTableReference)))
                {
                    TokensRefererencesCleaner.CleanType((AdHocTableReference)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(BuiltInFunctionTableReference) || statement.GetType().IsSubclassOf(typeof(BuiltInFunctionTableReference)))
                {
                    TokensRefererencesCleaner.CleanType((BuiltInFunctionTableReference)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(PivotedTableReference) || statement.GetType().IsSubclassOf(typeof(PivotedTableReference)))
                {
                    TokensRefererencesCleaner.CleanType((PivotedTableReference)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(UnpivotedTableReference) || statement.GetType().IsSubclassOf(typeof(UnpivotedTableReference)))
                {
                    TokensRefererencesCleaner.CleanType((UnpivotedTableReference)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(VariableTableReference) || statement.GetType().IsSubclassOf(typeof(VariableTableReference)))
                {
                    TokensRefererencesCleaner.CleanType((VariableTableReference)statement, true);
                    return;
                }
            }

            // Reached in two cases: typeTest is false because a subtype handler is delegating, or
            // no listed type matched. In the second case only the base part and the alias are
            // visited. A new subtype that needs its children walked must get its own branch above.
            TokensRefererencesCleaner.CleanType((TableReference)statement, false);
            // The alias identifier is visited after the base part, whichever branch led here.
            TokensRefererencesCleaner.CleanType(statement.Alias, true);
        }

        private static void CleanType(NamedTableReference statement, bool typeTest)
        {
            if (statement == null)
                return;

            // The base part is handled first with typeTest false to avoid re-dispatch. Then the
            // object name, its hints and any TABLESAMPLE clause are visited in that order.
            TokensRefererencesCleaner.CleanType((TableReferenceWithAlias)statement, false);
            TokensRefererencesCleaner.CleanType(statement.SchemaObject, true);
            TokensRefererencesCleaner.CleanEnumerable((IList<TableHint>)statement.TableHints, true);
            // The cast binds the TableSampleClause overload, which visits the sample number and
            // the repeat seed.
            TokensRefererencesCleaner.CleanType((TableSampleClause)statement.TableSampleClause, true);
        }

        /// <summary>
        /// Sorts table hints into the three kinds that carry children. A hint of any other kind
        /// only gets the fragment-level step.
        /// </summary>
        private static void CleanType(TableHint statement, bool typeTest)
        {
            if (statement == null)
                return;

            if (typeTest)
            {
                if (statement.GetType() == typeof(IndexTableHint) || statement.GetType().IsSubclassOf(typeof(IndexTableHint)))
                {
                    TokensRefererencesCleaner.CleanType((IndexTableHint)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(LiteralTableHint) || statement.GetType().IsSubclassOf(typeof(LiteralTableHint)))
                {
                    TokensRefererencesCleaner.CleanType((LiteralTableHint)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(ForceSeekTableHint) || statement.GetType().IsSubclassOf(typeof(ForceSeekTableHint)))
                {
                    TokensRefererencesCleaner.CleanType((ForceSeekTableHint)statement, true);
                    return;
                }
            }

            // Reached by a hint of no listed kind, or by a listed kind delegating with typeTest
            // false.
            TokensRefererencesCleaner.CleanType((TSqlFragment)statement, false);
        }

        /// <summary>
        /// An index hint lists the indexes it names. Each entry goes through the list overload as
        /// an IdentifierOrValueExpression, so identifiers and values share one path.
        /// </summary>
        private static void CleanType(IndexTableHint statement, bool typeTest)
        {
            if (statement == null)
                return;

            TokensRefererencesCleaner.CleanType((TableHint)statement, false);
            TokensRefererencesCleaner.CleanEnumerable((IList<IdentifierOrValueExpression>)statement.IndexValues, true);
        }

        private static void CleanEnumerable(IList<IdentifierOrValueExpression> statement, bool typeTest)
        {
            if (statement == null)
                return;

            // The non-generic enumerator yields object, so each Current is cast back to the
            // element type to bind the matching overload. An empty list runs no iterations, and a
            // null element is passed on and stops at the callee's null check.
            IEnumerator enumerator = statement.GetEnumerator();
            while (enumerator.MoveNext())
                TokensRefererencesCleaner.CleanType((IdentifierOrValueExpression)enumerator.Current, true);
        }

        private static void CleanType(LiteralTableHint statement, bool typeTest)
        {
            if (statement == null)
                return;

            // The literal value of the hint is visited after the shared hint part.
            TokensRefererencesCleaner.CleanType((TableHint)statement, false);
            TokensRefererencesCleaner.CleanType(statement.Value, true);
        }

        private static void CleanType(ForceSeekTableHint statement, bool typeTest)
        {
            if (statement == null)
                return;

            // A FORCESEEK hint can carry an index and a list of columns. Either may be absent, and
            // the null checks in the callees absorb that.
            TokensRefererencesCleaner.CleanType((TableHint)statement, false);
            TokensRefererencesCleaner.CleanType(statement.IndexValue, true);
            TokensRefererencesCleaner.CleanEnumerable((IList<ColumnReferenceExpression>)statement.ColumnValues, true);
        }

        /// <summary>
        /// A column reference is handled as a PrimaryExpression first, then its multi-part name is
        /// visited.
        /// </summary>
        private static void CleanType(ColumnReferenceExpression statement, bool typeTest)
        {
            if (statement == null)
                return;

            TokensRefererencesCleaner.CleanType((PrimaryExpression)statement, false);
            TokensRefererencesCleaner.CleanType(statement.MultiPartIdentifier, true);
        }

        private static void CleanEnumerable(IList<ColumnReferenceExpression> statement, bool typeTest)
        {
            if (statement == null)
                return;

            // Each element is cast to ColumnReferenceExpression so the overload above is bound and
            // its identifier gets visited.
            IEnumerator enumerator = statement.GetEnumerator();
            while (enumerator.MoveNext())
                TokensRefererencesCleaner.CleanType((ColumnReferenceExpression)enumerator.Current, true);
        }

        private static void CleanEnumerable(IList<TableHint> statement, bool typeTest)
        {
            if (statement == null)
                return;

            // Each hint is passed with typeTest true so the TableHint overload can route it by
            // kind.
            IEnumerator enumerator = statement.GetEnumerator();
            while (enumerator.MoveNext())
                TokensRefererencesCleaner.CleanType((TableHint)enumerator.Current, true);
        }

        private static void CleanType(TableSampleClause statement, bool typeTest)
        {
            if (statement == null)
                return;

            TokensRefererencesCleaner.CleanType((TSqlFragment)statement, false);
            // Both values are cast to ScalarExpression so the dispatching scalar overload is
            // bound. A missing repeat seed is null and returns at once.
            TokensRefererencesCleaner.CleanType((ScalarExpression)statement.SampleNumber, true);
            TokensRefererencesCleaner.CleanType((ScalarExpression)statement.RepeatSeed, true);
        }

        /// <summary>
        /// Routes references that carry a column list to their specific handlers. Trace for a
        /// QueryDerivedTable: the test at 23 sends it here with true, and the test below sends it
        /// to its handler. That handler calls back here with false, which goes through
        /// TableReferenceWithAlias (base and alias) and then the column list. Control returns to
        /// visit the inner query.
        /// </summary>
        private static void CleanType(TableReferenceWithAliasAndColumns statement, bool typeTest)
        {
            if (statement == null)
                return;

            if (typeTest)
            {
                // The same first-match rule applies here: an unlisted subclass of one of these
                // types is handled by the branch of its listed ancestor.
                if (statement.GetType() == typeof(SchemaObjectFunctionTableReference) || statement.GetType().IsSubclassOf(typeof(SchemaObjectFunctionTableReference)))
                {
                    TokensRefererencesCleaner.CleanType((SchemaObjectFunctionTableReference)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(QueryDerivedTable) || statement.GetType().IsSubclassOf(typeof(QueryDerivedTable)))
                {
                    TokensRefererencesCleaner.CleanType((QueryDerivedTable)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(InlineDerivedTable) || statement.GetType().IsSubclassOf(typeof(InlineDerivedTable)))
                {
                    TokensRefererencesCleaner.CleanType((InlineDerivedTable)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(BulkOpenRowset) || statement.GetType().IsSubclassOf(typeof(BulkOpenRowset)))
                {
                    TokensRefererencesCleaner.CleanType((BulkOpenRowset)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(DataModificationTableReference) || statement.GetType().IsSubclassOf(typeof(DataModificationTableReference)))
                {
                    TokensRefererencesCleaner.CleanType((DataModificationTableReference)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(ChangeTableChangesTableReference) || statement.GetType().IsSubclassOf(typeof(ChangeTableChangesTableReference)))
                {
                    TokensRefererencesCleaner.CleanType((ChangeTableChangesTableReference)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(ChangeTableVersionTableReference) || statement.GetType().IsSubclassOf(typeof(ChangeTableVersionTableReference)))
                {
                    TokensRefererencesCleaner.CleanType((ChangeTableVersionTableReference)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(VariableMethodCallTableReference) || statement.GetType().IsSubclassOf(typeof(VariableMethodCallTableReference)))
                {
                    TokensRefererencesCleaner.CleanType((VariableMethodCallTableReference)statement, true);
                    return;
                }
            }

            // Shared work for all references with columns: the aliased-reference part first, then
            // the column name list.
            TokensRefererencesCleaner.CleanType((TableReferenceWithAlias)statement, false);
            // Column names are Identifier nodes, walked one by one by the Identifier list
            // overload.
            TokensRefererencesCleaner.CleanEnumerable((IList<Identifier>)statement.Columns, true);
        }

        private static void CleanType(SchemaObjectFunctionTableReference statement, bool typeTest)
        {
            if (statement == null)
                return;

            // A table-valued function call visits the inherited alias and columns, then the
            // function's schema-qualified name, then each argument.
            TokensRefererencesCleaner.CleanType((TableReferenceWithAliasAndColumns)statement, false);
            TokensRefererencesCleaner.CleanType(statement.SchemaObject, true);
            TokensRefererencesCleaner.CleanEnumerable((IList<ScalarExpression>)statement.Parameters, true);
        }

        /// <summary>
        /// Each argument is passed as ScalarExpression with typeTest true, so the scalar overload
        /// picks the concrete expression handler.
        /// </summary>
        private static void CleanEnumerable(IList<ScalarExpression> statement, bool typeTest)
        {
            if (statement == null)
                return;

            IEnumerator enumerator = statement.GetEnumerator();
            while (enumerator.MoveNext())
                TokensRefererencesCleaner.CleanType((ScalarExpression)enumerator.Current, true);
        }

        private static void CleanType(QueryDerivedTable statement, bool typeTest)
        {
            if (statement == null)
                return;

            TokensRefererencesCleaner.CleanType((TableReferenceWithAliasAndColumns)statement, false);
            // The nested query is visited with typeTest true so its concrete query type is
            // resolved by the QueryExpression overload.
            TokensRefererencesCleaner.CleanType(statement.QueryExpression, true);
        }

        private static void CleanType(InlineDerivedTable statement, bool typeTest)
        {
            if (statement == null)
                return;

            TokensRefererencesCleaner.CleanType((TableReferenceWithAliasAndColumns)statement, false);
            // An inline derived table holds one RowValue per row of its VALUES list. Each row then
            // walks its own column values.
            TokensRefererencesCleaner.CleanEnumerable((IList<RowValue>)statement.RowValues, true);
        }

        private static void CleanType(RowValue statement, bool typeTest)
        {
            if (statement == null)
                return;

            TokensRefererencesCleaner.CleanType((TSqlFragment)statement, false);
            // Each cell of the row is a scalar expression and is dispatched like any other.
            TokensRefererencesCleaner.CleanEnumerable((IList<ScalarExpression>)statement.ColumnValues, true);
        }

        private static void CleanEnumerable(IList<RowValue> statement, bool typeTest)
        {
            if (statement == null)
                return;

            // Rows are visited in list order. An empty VALUES list visits nothing beyond the
            // shared part.
            IEnumerator enumerator = statement.GetEnumerator();
            while (enumerator.MoveNext())
                TokensRefererencesCleaner.CleanType((RowValue)enumerator.Current, true);
        }

        private static void CleanType(BulkOpenRowset statement, bool typeTest)
        {
            if (statement == null)
                return;

            // OPENROWSET(BULK ...) holds the data file literals and a list of bulk options. The
            // options are dispatched one by one because they can be literal or ORDER options.
            TokensRefererencesCleaner.CleanType((TableReferenceWithAliasAndColumns)statement, false);
            // The data files are walked with a plain foreach rather than a CleanEnumerable
            // overload. Each is passed with typeTest true.
            foreach (var dataFile in statement.DataFiles)
                TokensRefererencesCleaner.CleanType(dataFile, true);
            TokensRefererencesCleaner.CleanEnumerable((IList<BulkInsertOption>)statement.Options, true);
        }

        /// <summary>
        /// Sorts bulk options into literal-valued and ORDER options. Any other option kind only
        /// gets the fragment-level step.
        /// </summary>
        private static void CleanType(BulkInsertOption statement, bool typeTest)
        {
            if (statement == null)
                return;

            if (typeTest)
            {
                if (statement.GetType() == typeof(LiteralBulkInsertOption) || statement.GetType().IsSubclassOf(typeof(LiteralBulkInsertOption)))
                {
                    TokensRefererencesCleaner.CleanType((LiteralBulkInsertOption)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(OrderBulkInsertOption) || statement.GetType().IsSubclassOf(typeof(OrderBulkInsertOption)))
                {
                    TokensRefererencesCleaner.CleanType((OrderBulkInsertOption)statement, true);
                    return;
                }
            }

            TokensRefererencesCleaner.CleanType((TSqlFragment)statement, false);
        }

        private static void CleanType(LiteralBulkInsertOption statement, bool typeTest)
        {
            if (statement == null)
                return;

            // The shared option part is handled first, then the option's literal value.
            TokensRefererencesCleaner.CleanType((BulkInsertOption)statement, false);
            TokensRefererencesCleaner.CleanType(statement.Value, true);
        }

        private static void CleanType(OrderBulkInsertOption statement, bool typeTest)
        {
            if (statement == null)
                return;

            TokensRefererencesCleaner.CleanType((BulkInsertOption)statement, false);
            // An ORDER option lists columns with their sort direction. Each column is visited
            // through ColumnWithSortOrder.
            TokensRefererencesCleaner.CleanEnumerable((IList<ColumnWithSortOrder>)statement.Columns, true);
        }

        private static void CleanType(ColumnWithSortOrder statement, bool typeTest)
        {
            if (statement == null)
                return;

            TokensRefererencesCleaner.CleanType((TSqlFragment)statement, false);
            // Only the column reference is walked. The sort direction is a plain value with no
            // node to visit.
            TokensRefererencesCleaner.CleanType(statement.Column, true);
        }

        private static void CleanEnumerable(IList<ColumnWithSortOrder> statement, bool typeTest)
        {
            if (statement == null)
                return;

            IEnumerator enumerator = statement.GetEnumerator();
            while (enumerator.MoveNext())
                TokensRefererencesCleaner.CleanType((ColumnWithSortOrder)enumerator.Current, true);
        }

        private static void CleanEnumerable(IList<BulkInsertOption> statement, bool typeTest)
        {
            if (statement == null)
                return;

            IEnumerator enumerator = statement.GetEnumerator();
            // Each option goes in with typeTest true, so the BulkInsertOption overload can route
            // it by kind.
            while (enumerator.MoveNext())
                TokensRefererencesCleaner.CleanType((BulkInsertOption)enumerator.Current, true);
        }

        /// <summary>
        /// Handles a data modification used as a table source, such as an INSERT or DELETE with
        /// OUTPUT inside FROM. The shared reference part comes first, then the modification itself.
        /// </summary>
        private static void CleanType(DataModificationTableReference statement, bool typeTest)
        {
            if (statement == null)
                return;

            TokensRefererencesCleaner.CleanType((TableReferenceWithAliasAndColumns)statement, false);
            TokensRefererencesCleaner.CleanType(statement.DataModificationSpecification, true);
        }

        /// <summary>
        /// Routes a modification specification to its concrete handler.
        /// UpdateDeleteSpecificationBase is tested first, and its handler splits it further into
        /// DELETE and UPDATE.
        /// </summary>
        private static void CleanType(DataModificationSpecification statement, bool typeTest)
        {
            if (statement == null)
                return;

            if (typeTest)
            {
                if (statement.GetType() == typeof(UpdateDeleteSpecificationBase) || statement.GetType().IsSubclassOf(typeof(UpdateDeleteSpecificationBase)))
                {
                    TokensRefererencesCleaner.CleanType((UpdateDeleteSpecificationBase)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(InsertSpecification) || statement.GetType().IsSubclassOf(typeof(InsertSpecification)))
                {
                    TokensRefererencesCleaner.CleanType((InsertSpecification)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(MergeSpecification) || statement.GetType().IsSubclassOf(typeof(MergeSpecification)))
                {
                    TokensRefererencesCleaner.CleanType((MergeSpecification)statement, true);
                    return;
                }
            }

            // Parts common to every modification kind, reached through the typeTest false chain.
            // Trace for an UpdateSpecification: its handler calls UpdateDeleteSpecificationBase
            // with false, which calls here with false. This visits the fragment, Target, TOP,
            // OUTPUT INTO and OUTPUT. Control then unwinds to visit FROM and WHERE, and finally
            // the SET clauses.
            TokensRefererencesCleaner.CleanType((TSqlFragment)statement, false);
            // Target is cast to TableReference so the top-level table-reference overload resolves
            // its concrete kind.
            TokensRefererencesCleaner.CleanType((TableReference)statement.Target, true);
            TokensRefererencesCleaner.CleanType(statement.TopRowFilter, true);
            TokensRefererencesCleaner.CleanType(statement.OutputIntoClause, true);
            TokensRefererencesCleaner.CleanType(statement.OutputClause, true);
        }

        /// <summary>
        /// Splits the shared DELETE/UPDATE base into its two concrete handlers. After the common
        /// modification parts, it adds the FROM and WHERE clauses that both kinds share.
        /// </summary>
        private static void CleanType(UpdateDeleteSpecificationBase statement, bool typeTest)
        {
            if (statement == null)
                return;

            if (typeTest)
            {
                if (statement.GetType() == typeof(DeleteSpecification) || statement.GetType().IsSubclassOf(typeof(DeleteSpecification)))
                {
                    TokensRefererencesCleaner.CleanType((DeleteSpecification)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(UpdateSpecification) || statement.GetType().IsSubclassOf(typeof(UpdateSpecification)))
                {
                    TokensRefererencesCleaner.CleanType((UpdateSpecification)statement, true);
                    return;
                }
            }

            TokensRefererencesCleaner.CleanType((DataModificationSpecification)statement, false);
            TokensRefererencesCleaner.CleanType(statement.FromClause, true);
            TokensRefererencesCleaner.CleanType(statement.WhereClause, true);
        }

        private static void CleanType(DeleteSpecification statement, bool typeTest)
        {
            if (statement == null)
                return;

            // A DELETE carries nothing beyond the shared base, so delegating is all it needs.
            TokensRefererencesCleaner.CleanType((UpdateDeleteSpecificationBase)statement, false);
        }

        private static void CleanType(UpdateSpecification statement, bool typeTest)
        {
            if (statement == null)
                return;

            TokensRefererencesCleaner.CleanType((UpdateDeleteSpecificationBase)statement, false);
            // The SET clauses are walked after the common parts, so each assignment is visited
            // last.
            TokensRefererencesCleaner.CleanEnumerable((IList<SetClause>)statement.SetClauses, true);
        }

        /// <summary>
        /// Sorts SET clauses into assignments and mutator function calls. Any other kind only gets
        /// the fragment-level step.
        /// </summary>
        private static void CleanType(SetClause statement, bool typeTest)
        {
            if (statement == null)
                return;

            if (typeTest)
            {
                if (statement.GetType() == typeof(AssignmentSetClause) || statement.GetType().IsSubclassOf(typeof(AssignmentSetClause)))
                {
                    TokensRefererencesCleaner.CleanType((AssignmentSetClause)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(FunctionCallSetClause) || statement.GetType().IsSubclassOf(typeof(FunctionCallSetClause)))
                {
                    TokensRefererencesCleaner.CleanType((FunctionCallSetClause)statement, true);
                    return;
                }
            }

            TokensRefererencesCleaner.CleanType((TSqlFragment)statement, false);
        }

        private static void CleanType(AssignmentSetClause statement, bool typeTest)
        {
            if (statement == null)
                return;

            TokensRefererencesCleaner.CleanType((SetClause)statement, false);
            // An assignment may target a variable, a column or both. A missing one is null and
            // returns at its callee's null check, and the new value is visited last.
            TokensRefererencesCleaner.CleanType(statement.Variable, true);
            TokensRefererencesCleaner.CleanType(statement.Column, true);
            TokensRefererencesCleaner.CleanType(statement.NewValue, true);
        }

        private static void CleanType(FunctionCallSetClause statement, bool typeTest)
        {
            if (statement == null)
                return;

            TokensRefererencesCleaner.CleanType((SetClause)statement, false);
            // The mutator is a FunctionCall, so its target, name, arguments and window clauses are
            // walked by the overload below.
            TokensRefererencesCleaner.CleanType(statement.MutatorFunction, true);
        }

        private static void CleanType(FunctionCall statement, bool typeTest)
        {
            if (statement == null)
                return;

            // A function call is handled as a PrimaryExpression first. Then its call target, name,
            // each argument, and any OVER or WITHIN GROUP clause are visited in that order.
            TokensRefererencesCleaner.CleanType((PrimaryExpression)statement, false);
            TokensRefererencesCleaner.CleanType(statement.CallTarget, true);
            TokensRefererencesCleaner.CleanType(statement.FunctionName, true);
            TokensRefererencesCleaner.CleanEnumerable((IList<ScalarExpression>)statement.Parameters, true);
            // Both clauses are null when the call has none, which ends the walk of that branch at
            // once.
            TokensRefererencesCleaner.CleanType((OverClause)statement.OverClause, true);
            TokensRefererencesCleaner.CleanType((WithinGroupClause)statement.WithinGroupClause, true);
        }

        private static void CleanType(OverClause statement, bool typeTest)
        {
            if (statement == null)
                return;

            TokensRefererencesCleaner.CleanType((TSqlFragment)statement, false);
            // Each PARTITION BY expression is visited before the ORDER BY and the window frame.
            TokensRefererencesCleaner.CleanEnumerable((IList<ScalarExpression>)statement.Partitions, true);
            TokensRefererencesCleaner.CleanType((OrderByClause)statement.OrderByClause, true);
            TokensRefererencesCleaner.CleanType((WindowFrameClause)statement.WindowFrameClause, true);
        }

        private static void CleanType(OrderByClause statement, bool typeTest)
        {
            if (statement == null)
                return;

            TokensRefererencesCleaner.CleanType((TSqlFragment)statement, false);
            // Sort elements are walked through ExpressionWithSortOrder, which reaches the sorted
            // expression itself.
            TokensRefererencesCleaner.CleanEnumerable((IList<ExpressionWithSortOrder>)statement.OrderByElements, true);
        }

        private static void CleanType(ExpressionWithSortOrder statement, bool typeTest)
        {
            if (statement == null)
                return;

            TokensRefererencesCleaner.CleanType((TSqlFragment)statement, false);
            // The expression is passed with typeTest true so its concrete scalar kind is
            // dispatched.
            TokensRefererencesCleaner.CleanType(statement.Expression, true);
        }

        private static void CleanEnumerable(IList<ExpressionWithSortOrder> statement, bool typeTest)
        {
            if (statement == null)
                return;

            IEnumerator enumerator = statement.GetEnumerator();
            // Elements keep their ORDER BY order, and an empty list visits nothing.
            while (enumerator.MoveNext())
                TokensRefererencesCleaner.CleanType((ExpressionWithSortOrder)enumerator.Current, true);
        }

        private static void CleanType(WindowFrameClause statement, bool typeTest)
        {
            if (statement == null)
                return;

            TokensRefererencesCleaner.CleanType((TSqlFragment)statement, false);
            // The frame's two bounds are walked in turn, and either may be null.
            TokensRefererencesCleaner.CleanType((WindowDelimiter)statement.Top, true);
            TokensRefererencesCleaner.CleanType((WindowDelimiter)statement.Bottom, true);
        }

        private static void CleanType(WindowDelimiter statement, bool typeTest)
        {
            if (statement == null)
                return;

            TokensRefererencesCleaner.CleanType((TSqlFragment)statement, false);
            // A bound without an offset has a null OffsetValue, which returns at once.
            TokensRefererencesCleaner.CleanType((ScalarExpression)statement.OffsetValue, true);
        }

        private static void CleanType(WithinGroupClause statement, bool typeTest)
        {
            if (statement == null)
                return;

            TokensRefererencesCleaner.CleanType((TSqlFragment)statement, false);
            // WITHIN GROUP reuses the ORDER BY overload, so its sort elements follow the same path
            // as an OVER clause's.
            TokensRefererencesCleaner.CleanType((OrderByClause)statement.OrderByClause, true);
        }

        private static void CleanEnumerable(IList<SetClause> statement, bool typeTest)
        {
            if (statement == null)
                return;

            IEnumerator enumerator = statement.GetEnumerator();
            // Each SET clause is passed with typeTest true so the SetClause overload can route it.
            while (enumerator.MoveNext())
                TokensRefererencesCleaner.CleanType((SetClause)enumerator.Current, true);
        }

        private static void CleanType(WhereClause statement, bool typeTest)
        {
            if (statement == null)
                return;

            TokensRefererencesCleaner.CleanType((TSqlFragment)statement, false);
            // A WHERE clause holds either a search condition or a cursor for WHERE CURRENT OF. The
            // absent one is null and returns at its null check.
            TokensRefererencesCleaner.CleanType((BooleanExpression)statement.SearchCondition, true);
            TokensRefererencesCleaner.CleanType((CursorId)statement.Cursor, true);
        }

        private static void CleanType(CursorId statement, bool typeTest)
        {
            if (statement == null)
                return;

            TokensRefererencesCleaner.CleanType((TSqlFragment)statement, false);
            // Only the cursor's name is visited, through the overload for its declared type.
            TokensRefererencesCleaner.CleanType(statement.Name, true);
        }

        /// <summary>
        /// An INSERT first gets the common modification parts through the false chain. Then its
        /// source is visited, and then the target column list through the ColumnReferenceExpression
        /// list overload.
        /// </summary>
        private static void CleanType(InsertSpecification statement, bool typeTest)
        {
            if (statement == null)
                return;

            TokensRefererencesCleaner.CleanType((DataModificationSpecification)statement, false);
            TokensRefererencesCleaner.CleanType(statement.InsertSource, true);
            TokensRefererencesCleaner.CleanEnumerable((IList<ColumnReferenceExpression>)statement.Columns, true);
        }
    }
}
