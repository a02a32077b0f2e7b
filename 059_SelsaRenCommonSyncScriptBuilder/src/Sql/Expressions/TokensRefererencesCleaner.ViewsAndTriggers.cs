/*
 * Walks ScriptDom syntax trees for view and trigger definitions, along with the execute options,
 * SELECT and data-modification statements, CTEs, optimizer hints and trigger parts reachable from
 * them. Each node overload first narrows the node to the most derived subtype it knows. It then
 * calls its base-type overload with typeTest false, so the shared fields are handled once, and
 * finally recurses into its own child properties with typeTest true. List overloads pass each
 * element on the same way. The four public Clean methods for ALTER and CREATE VIEW and TRIGGER are
 * this part's entry points.
 */
using Microsoft.SqlServer.TransactSql.ScriptDom;
using System.Collections.Generic;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
    public partial class TokensRefererencesCleaner
    {
        /// <summary>
        /// A null list returns at once. Each element always goes on with typeTest true, whatever
        /// this method received, so the ValueExpression overload can pick its path by runtime type.
        /// </summary>
        private static void CleanEnumerable(IList<ValueExpression> statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            foreach (ValueExpression varValueExpression in statement)
            {
                TokensRefererencesCleaner.CleanType(varValueExpression, true);
            }
        }

        /// <summary>
        /// ExecuteParameter has no subtype checks here. After the fragment-level step, it walks the
        /// parameter's variable and then its value, each with typeTest true so those overloads can
        /// narrow to the node's runtime type.
        /// </summary>
        private static void CleanType(ExecuteParameter statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            
            // The cast selects the TSqlFragment overload instead of this one. Passing false
            // follows the convention of every overload shown here, where false skips the subtype
            // checks.
            TokensRefererencesCleaner.CleanType((TSqlFragment) statement, false);
            TokensRefererencesCleaner.CleanType(statement.Variable, true);
            TokensRefererencesCleaner.CleanType(statement.ParameterValue, true);
        }

        private static void CleanEnumerable(IList<ExecuteParameter> statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            foreach (ExecuteParameter varExecuteParameter in statement)
            {
                TokensRefererencesCleaner.CleanType(varExecuteParameter, true);
            }
        }

        /// <summary>
        /// With typeTest true, a ResultSetsExecuteOption, or any subclass of it, is handed to its
        /// own overload and this call ends. Any other option, or any call with false, gets only the
        /// fragment-level step, because a plain ExecuteOption walks no child fragments here.
        /// </summary>
        private static void CleanType(ExecuteOption statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            if (typeTest)
            {
                // Comparing GetType for equality or calling IsSubclassOf on it matches the same
                // non-null objects as an "is ResultSetsExecuteOption" test would.
                if (statement.GetType() == typeof(ResultSetsExecuteOption) || statement.GetType().IsSubclassOf(typeof(ResultSetsExecuteOption)))
                {
                    TokensRefererencesCleaner.CleanType((ResultSetsExecuteOption) statement, true);
                    return;
                }
            }
            TokensRefererencesCleaner.CleanType((TSqlFragment) statement, false);
        }

        /// <summary>
        /// This overload is reached from the dispatch above. It climbs back to the ExecuteOption
        /// overload with false, so that overload takes its fallthrough path instead of routing the
        /// node back here, which would recurse without end. It then walks the result-set
        /// definitions.
        /// </summary>
        private static void CleanType(ResultSetsExecuteOption statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            TokensRefererencesCleaner.CleanType((ExecuteOption) statement, false);
            TokensRefererencesCleaner.CleanEnumerable(statement.Definitions, true);
        }

        private static void CleanType(ResultSetDefinition statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            if (typeTest)
            {
                if (statement.GetType() == typeof(InlineResultSetDefinition) || statement.GetType().IsSubclassOf(typeof(InlineResultSetDefinition)))
                {
                    TokensRefererencesCleaner.CleanType((InlineResultSetDefinition) statement, true);
                    return;
                }
                if (statement.GetType() == typeof(SchemaObjectResultSetDefinition) || statement.GetType().IsSubclassOf(typeof(SchemaObjectResultSetDefinition)))
                {
                    TokensRefererencesCleaner.CleanType((SchemaObjectResultSetDefinition) statement, true);
                    return;
                }
            }
            TokensRefererencesCleaner.CleanType((TSqlFragment) statement, false);
        }

        /// <summary>
        /// This climbs with false so the ResultSetDefinition overload does not send the node
        /// straight back here. It then visits each inline column definition.
        /// </summary>
        private static void CleanType(InlineResultSetDefinition statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            TokensRefererencesCleaner.CleanType((ResultSetDefinition) statement, false);
            TokensRefererencesCleaner.CleanEnumerable(statement.ResultColumnDefinitions, true);
        }

        /// <summary>
        /// There is no subtype dispatch. It runs the fragment step, then the column definition,
        /// then its nullability node, both children with typeTest true.
        /// </summary>
        private static void CleanType(ResultColumnDefinition statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            TokensRefererencesCleaner.CleanType((TSqlFragment) statement, false);
            TokensRefererencesCleaner.CleanType(statement.ColumnDefinition, true);
            TokensRefererencesCleaner.CleanType(statement.Nullable, true);
        }

        /// <summary>
        /// A null list is skipped. Each column definition is passed with typeTest true, although
        /// its overload checks no subtypes.
        /// </summary>
        private static void CleanEnumerable(IList<ResultColumnDefinition> statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            foreach (ResultColumnDefinition varResultColumnDefinition in statement)
            {
                TokensRefererencesCleaner.CleanType(varResultColumnDefinition, true);
            }
        }

        /// <summary>
        /// This climbs to the base definition overload with false and then walks the schema object
        /// name that the result set refers to.
        /// </summary>
        private static void CleanType(SchemaObjectResultSetDefinition statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            TokensRefererencesCleaner.CleanType((ResultSetDefinition) statement, false);
            TokensRefererencesCleaner.CleanType(statement.Name, true);
        }

        /// <summary>
        /// Each element goes to the ResultSetDefinition overload with typeTest true, which is what
        /// selects the inline or schema-object branch for it.
        /// </summary>
        private static void CleanEnumerable(IList<ResultSetDefinition> statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            foreach (ResultSetDefinition varResultSetDefinition in statement)
            {
                TokensRefererencesCleaner.CleanType(varResultSetDefinition, true);
            }
        }

        /// <summary>
        /// Each option is sent with typeTest true. Without that, a ResultSetsExecuteOption would
        /// never reach its own overload and its Definitions list would be left unvisited.
        /// </summary>
        private static void CleanEnumerable(IList<ExecuteOption> statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            foreach (ExecuteOption varExecuteOption in statement)
            {
                TokensRefererencesCleaner.CleanType(varExecuteOption, true);
            }
        }

        /// <summary>
        /// ALTER and CREATE views leave through the public Clean methods, which come back here with
        /// false. The shared walk below then runs once per node. Any other ViewStatementBody
        /// subtype skips both branches and goes straight to that walk.
        /// </summary>
        private static void CleanType(ViewStatementBody statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            if (typeTest)
            {
                if (statement.GetType() == typeof(AlterViewStatement) || statement.GetType().IsSubclassOf(typeof(AlterViewStatement)))
                {
                    TokensRefererencesCleaner.Clean((AlterViewStatement) statement, true);
                    return;
                }
                if (statement.GetType() == typeof(CreateViewStatement) || statement.GetType().IsSubclassOf(typeof(CreateViewStatement)))
                {
                    TokensRefererencesCleaner.Clean((CreateViewStatement) statement, true);
                    return;
                }
            }
            // The shared walk runs the statement-level step first, then the view's schema object
            // name, its column list, its view options and finally its SELECT statement.
            TokensRefererencesCleaner.CleanType((TSqlStatement) statement, false);
            TokensRefererencesCleaner.CleanType(statement.SchemaObjectName, true);
            TokensRefererencesCleaner.CleanEnumerable(statement.Columns, true);
            TokensRefererencesCleaner.CleanEnumerable(statement.ViewOptions, true);
            TokensRefererencesCleaner.CleanType(statement.SelectStatement, true);
        }

        /// <summary>
        /// This is the entry point for an ALTER VIEW tree. Whatever typeTest holds, the node goes
        /// to the shared body walk with false, so that walk does not route it back to this method.
        /// </summary>
        public static void Clean(AlterViewStatement statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            TokensRefererencesCleaner.CleanType((ViewStatementBody) statement, false);
        }

        /// <summary>
        /// This is the entry point for a CREATE VIEW tree. It behaves like the ALTER VIEW method
        /// and gives the node to the shared body walk with false to avoid re-dispatching here.
        /// </summary>
        public static void Clean(CreateViewStatement statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            TokensRefererencesCleaner.CleanType((ViewStatementBody) statement, false);
        }

        /// <summary>
        /// There are no subtype checks, so typeTest has no effect. A view option only gets the
        /// fragment-level step.
        /// </summary>
        private static void CleanType(ViewOption statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            TokensRefererencesCleaner.CleanType((TSqlFragment) statement, false);
        }

        /// <summary>
        /// Each view option is passed with true. A null list, or a null element through the null
        /// guard above, does nothing.
        /// </summary>
        private static void CleanEnumerable(IList<ViewOption> statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            foreach (ViewOption varViewOption in statement)
            {
                TokensRefererencesCleaner.CleanType(varViewOption, true);
            }
        }

        /// <summary>
        /// For example, a SelectStatementSnippet reaching the CTE overload with true is caught by
        /// that overload's IsSubclassOf test and comes here. It is then sent to its own overload,
        /// which returns here with false. From there it climbs to the CTE step and walks the query
        /// expression, the INTO target and the COMPUTE clauses.
        /// </summary>
        private static void CleanType(SelectStatement statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            if (typeTest)
            {
                if (statement.GetType() == typeof(SelectStatementSnippet) || statement.GetType().IsSubclassOf(typeof(SelectStatementSnippet)))
                {
                    TokensRefererencesCleaner.CleanType((SelectStatementSnippet) statement, true);
                    return;
                }
            }
            // The cast passes false, because the StatementWithCtesAndXmlNamespaces overload would
            // otherwise recognise this node as a SelectStatement and send it straight back here.
            TokensRefererencesCleaner.CleanType((StatementWithCtesAndXmlNamespaces) statement, false);
            TokensRefererencesCleaner.CleanType(statement.QueryExpression, true);
            TokensRefererencesCleaner.CleanType(statement.Into, true);
            TokensRefererencesCleaner.CleanEnumerable(statement.ComputeClauses, true);
        }

        /// <summary>
        /// A snippet walks no children of its own. It re-enters the SelectStatement overload with
        /// false so the ordinary SELECT walk runs on it once.
        /// </summary>
        private static void CleanType(SelectStatementSnippet statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            TokensRefererencesCleaner.CleanType((SelectStatement) statement, false);
        }

        /// <summary>
        /// SELECT is tested before data-modification statements. Subclasses of either, such as a
        /// SelectStatementSnippet or any of the four DML types, reach the matching overload through
        /// IsSubclassOf and are narrowed further there.
        /// </summary>
        private static void CleanType(StatementWithCtesAndXmlNamespaces statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            if (typeTest)
            {
                if (statement.GetType() == typeof(SelectStatement) || statement.GetType().IsSubclassOf(typeof(SelectStatement)))
                {
                    TokensRefererencesCleaner.CleanType((SelectStatement) statement, true);
                    return;
                }
                if (statement.GetType() == typeof(DataModificationStatement) || statement.GetType().IsSubclassOf(typeof(DataModificationStatement)))
                {
                    TokensRefererencesCleaner.CleanType((DataModificationStatement) statement, true);
                    return;
                }
            }
            // This is the fallthrough path and the shared part for every statement that climbs
            // back here. It runs the statement-level step, then the WITH clause holding the CTEs
            // and XML namespaces, then the optimizer hints.
            TokensRefererencesCleaner.CleanType((TSqlStatement) statement, false);
            TokensRefererencesCleaner.CleanType(statement.WithCtesAndXmlNamespaces, true);
            TokensRefererencesCleaner.CleanEnumerable(statement.OptimizerHints, true);
        }

        /// <summary>
        /// This routes DELETE, INSERT, UPDATE and MERGE statements to their overloads. Any other
        /// data-modification statement, or a call with false, continues to the CTE-level walk,
        /// since this level adds no children of its own.
        /// </summary>
        private static void CleanType(DataModificationStatement statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            if (typeTest)
            {
                if (statement.GetType() == typeof(DeleteStatement) || statement.GetType().IsSubclassOf(typeof(DeleteStatement)))
                {
                    TokensRefererencesCleaner.CleanType((DeleteStatement) statement, true);
                    return;
                }
                if (statement.GetType() == typeof(InsertStatement) || statement.GetType().IsSubclassOf(typeof(InsertStatement)))
                {
                    TokensRefererencesCleaner.CleanType((InsertStatement) statement, true);
                    return;
                }
                if (statement.GetType() == typeof(UpdateStatement) || statement.GetType().IsSubclassOf(typeof(UpdateStatement)))
                {
                    TokensRefererencesCleaner.CleanType((UpdateStatement) statement, true);
                    return;
                }
                if (statement.GetType() == typeof(MergeStatement) || statement.GetType().IsSubclassOf(typeof(MergeStatement)))
                {
                    TokensRefererencesCleaner.CleanType((MergeStatement) statement, true);
                    return;
                }
            }
            TokensRefererencesCleaner.CleanType((StatementWithCtesAndXmlNamespaces) statement, false);
        }

        /// <summary>
        /// This climbs with false so the data-modification dispatch is not repeated, then walks the
        /// DELETE specification.
        /// </summary>
        private static void CleanType(DeleteStatement statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            TokensRefererencesCleaner.CleanType((DataModificationStatement) statement, false);
            TokensRefererencesCleaner.CleanType(statement.DeleteSpecification, true);
        }

        /// <summary>
        /// This climbs to the shared statement walk with false, then visits the INSERT
        /// specification with typeTest true.
        /// </summary>
        private static void CleanType(InsertStatement statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            TokensRefererencesCleaner.CleanType((DataModificationStatement) statement, false);
            TokensRefererencesCleaner.CleanType(statement.InsertSpecification, true);
        }

        /// <summary>
        /// This runs the shared data-modification and CTE walk once through the false flag, then
        /// visits the UPDATE specification.
        /// </summary>
        private static void CleanType(UpdateStatement statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            TokensRefererencesCleaner.CleanType((DataModificationStatement) statement, false);
            TokensRefererencesCleaner.CleanType(statement.UpdateSpecification, true);
        }

        /// <summary>
        /// This climbs without dispatch, then walks the MERGE specification. The specification
        /// overloads are chosen by the declared property types.
        /// </summary>
        private static void CleanType(MergeStatement statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            TokensRefererencesCleaner.CleanType((DataModificationStatement) statement, false);
            TokensRefererencesCleaner.CleanType(statement.MergeSpecification, true);
        }

        /// <summary>
        /// After the fragment step, this walks the XML namespaces declaration, each common table
        /// expression and the change-tracking context, in that order. Any of them may be null and
        /// is then skipped by its overload's guard.
        /// </summary>
        private static void CleanType(WithCtesAndXmlNamespaces statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            TokensRefererencesCleaner.CleanType((TSqlFragment) statement, false);
            TokensRefererencesCleaner.CleanType(statement.XmlNamespaces, true);
            TokensRefererencesCleaner.CleanEnumerable(statement.CommonTableExpressions, true);
            TokensRefererencesCleaner.CleanType(statement.ChangeTrackingContext, true);
        }

        /// <summary>
        /// This walks the fragment itself and then its namespace elements. Each element is narrowed
        /// by runtime type through the element overload.
        /// </summary>
        private static void CleanType(XmlNamespaces statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            TokensRefererencesCleaner.CleanType((TSqlFragment) statement, false);
            TokensRefererencesCleaner.CleanEnumerable(statement.XmlNamespacesElements, true);
        }

        /// <summary>
        /// Default and alias elements are sent to their own overloads, which return here with
        /// false. Every element therefore ends on the fallthrough path below, which walks its
        /// namespace string.
        /// </summary>
        private static void CleanType(XmlNamespacesElement statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            if (typeTest)
            {
                if (statement.GetType() == typeof(XmlNamespacesDefaultElement) || statement.GetType().IsSubclassOf(typeof(XmlNamespacesDefaultElement)))
                {
                    TokensRefererencesCleaner.CleanType((XmlNamespacesDefaultElement) statement, true);
                    return;
                }
                if (statement.GetType() == typeof(XmlNamespacesAliasElement) || statement.GetType().IsSubclassOf(typeof(XmlNamespacesAliasElement)))
                {
                    TokensRefererencesCleaner.CleanType((XmlNamespacesAliasElement) statement, true);
                    return;
                }
            }
            TokensRefererencesCleaner.CleanType((TSqlFragment) statement, false);
            TokensRefererencesCleaner.CleanType(statement.String, true);
        }

        /// <summary>
        /// A default element has nothing extra to walk, so it only climbs with false to reach the
        /// shared string walk.
        /// </summary>
        private static void CleanType(XmlNamespacesDefaultElement statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            TokensRefererencesCleaner.CleanType((XmlNamespacesElement) statement, false);
        }

        /// <summary>
        /// This climbs first so that the shared string walk runs, then walks the alias identifier.
        /// </summary>
        private static void CleanType(XmlNamespacesAliasElement statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            TokensRefererencesCleaner.CleanType((XmlNamespacesElement) statement, false);
            TokensRefererencesCleaner.CleanType(statement.Identifier, true);
        }

        /// <summary>
        /// Each namespace element is passed with true so the default and alias branches above can
        /// be chosen.
        /// </summary>
        private static void CleanEnumerable(IList<XmlNamespacesElement> statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            foreach (XmlNamespacesElement varXmlNamespacesElement in statement)
            {
                TokensRefererencesCleaner.CleanType(varXmlNamespacesElement, true);
            }
        }

        /// <summary>
        /// This runs the fragment step, then walks the CTE name, its optional column list and the
        /// query that defines it.
        /// </summary>
        private static void CleanType(CommonTableExpression statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            TokensRefererencesCleaner.CleanType((TSqlFragment) statement, false);
            TokensRefererencesCleaner.CleanType(statement.ExpressionName, true);
            TokensRefererencesCleaner.CleanEnumerable(statement.Columns, true);
            TokensRefererencesCleaner.CleanType(statement.QueryExpression, true);
        }

        /// <summary>
        /// Each CTE is passed in list order with typeTest true. A null list returns without doing
        /// anything.
        /// </summary>
        private static void CleanEnumerable(IList<CommonTableExpression> statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            foreach (CommonTableExpression varCommonTableExpression in statement)
            {
                TokensRefererencesCleaner.CleanType(varCommonTableExpression, true);
            }
        }

        /// <summary>
        /// This has three subtype branches. A hint of any other class, or a call with false, gets
        /// only the fragment-level step, because a plain OptimizerHint walks no children here.
        /// </summary>
        private static void CleanType(OptimizerHint statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            if (typeTest)
            {
                if (statement.GetType() == typeof(LiteralOptimizerHint) || statement.GetType().IsSubclassOf(typeof(LiteralOptimizerHint)))
                {
                    TokensRefererencesCleaner.CleanType((LiteralOptimizerHint) statement, true);
                    return;
                }
                if (statement.GetType() == typeof(TableHintsOptimizerHint) || statement.GetType().IsSubclassOf(typeof(TableHintsOptimizerHint)))
                {
                    TokensRefererencesCleaner.CleanType((TableHintsOptimizerHint) statement, true);
                    return;
                }
                if (statement.GetType() == typeof(OptimizeForOptimizerHint) || statement.GetType().IsSubclassOf(typeof(OptimizeForOptimizerHint)))
                {
                    TokensRefererencesCleaner.CleanType((OptimizeForOptimizerHint) statement, true);
                    return;
                }
            }
            TokensRefererencesCleaner.CleanType((TSqlFragment) statement, false);
        }

        /// <summary>
        /// This climbs with false so the OptimizerHint dispatch above is not re-entered, then walks
        /// the hint's literal value.
        /// </summary>
        private static void CleanType(LiteralOptimizerHint statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            TokensRefererencesCleaner.CleanType((OptimizerHint) statement, false);
            TokensRefererencesCleaner.CleanType(statement.Value, true);
        }

        /// <summary>
        /// This climbs to the base hint step, then walks the object name the table hints apply to
        /// and each table hint in the list.
        /// </summary>
        private static void CleanType(TableHintsOptimizerHint statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            TokensRefererencesCleaner.CleanType((OptimizerHint) statement, false);
            TokensRefererencesCleaner.CleanType(statement.ObjectName, true);
            TokensRefererencesCleaner.CleanEnumerable(statement.TableHints, true);
        }

        /// <summary>
        /// This climbs to the base hint step, then walks each variable and value pair of the
        /// OPTIMIZE FOR hint.
        /// </summary>
        private static void CleanType(OptimizeForOptimizerHint statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            TokensRefererencesCleaner.CleanType((OptimizerHint) statement, false);
            TokensRefererencesCleaner.CleanEnumerable(statement.Pairs, true);
        }

        /// <summary>
        /// This has no subtype checks. After the fragment step, it walks the variable and then its
        /// value.
        /// </summary>
        private static void CleanType(VariableValuePair statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            TokensRefererencesCleaner.CleanType((TSqlFragment) statement, false);
            TokensRefererencesCleaner.CleanType(statement.Variable, true);
            TokensRefererencesCleaner.CleanType(statement.Value, true);
        }

        /// <summary>
        /// Each pair is passed with typeTest true. A null list or null element is ignored through
        /// the guards.
        /// </summary>
        private static void CleanEnumerable(IList<VariableValuePair> statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            foreach (VariableValuePair varVariableValuePair in statement)
            {
                TokensRefererencesCleaner.CleanType(varVariableValuePair, true);
            }
        }

        /// <summary>
        /// Each hint goes in with true, so literal, table-hints and optimize-for hints reach the
        /// overloads that walk their children.
        /// </summary>
        private static void CleanEnumerable(IList<OptimizerHint> statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            foreach (OptimizerHint varOptimizerHint in statement)
            {
                TokensRefererencesCleaner.CleanType(varOptimizerHint, true);
            }
        }

        /// <summary>
        /// This runs the fragment step, then walks every compute function and then every BY
        /// expression of the clause.
        /// </summary>
        private static void CleanType(ComputeClause statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            TokensRefererencesCleaner.CleanType((TSqlFragment) statement, false);
            TokensRefererencesCleaner.CleanEnumerable(statement.ComputeFunctions, true);
            TokensRefererencesCleaner.CleanEnumerable(statement.ByExpressions, true);
        }

        /// <summary>
        /// This runs the fragment step, then walks the single expression that the compute function
        /// applies to.
        /// </summary>
        private static void CleanType(ComputeFunction statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            TokensRefererencesCleaner.CleanType((TSqlFragment) statement, false);
            TokensRefererencesCleaner.CleanType(statement.Expression, true);
        }

        /// <summary>
        /// Each compute function is passed with typeTest true. A null list is a no-op.
        /// </summary>
        private static void CleanEnumerable(IList<ComputeFunction> statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            foreach (ComputeFunction varComputeFunction in statement)
            {
                TokensRefererencesCleaner.CleanType(varComputeFunction, true);
            }
        }

        /// <summary>
        /// Each COMPUTE clause of a SELECT is walked in list order with typeTest true.
        /// </summary>
        private static void CleanEnumerable(IList<ComputeClause> statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            foreach (ComputeClause varComputeClause in statement)
            {
                TokensRefererencesCleaner.CleanType(varComputeClause, true);
            }
        }

        /// <summary>
        /// This mirrors the view body overload. ALTER and CREATE triggers leave through the public
        /// Clean methods and come back with false. The shared walk then handles the trigger's name,
        /// target object, options, actions, statement body and method specifier in that order.
        /// </summary>
        private static void CleanType(TriggerStatementBody statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            if (typeTest)
            {
                if (statement.GetType() == typeof(AlterTriggerStatement) || statement.GetType().IsSubclassOf(typeof(AlterTriggerStatement)))
                {
                    TokensRefererencesCleaner.Clean((AlterTriggerStatement) statement, true);
                    return;
                }
                if (statement.GetType() == typeof(CreateTriggerStatement) || statement.GetType().IsSubclassOf(typeof(CreateTriggerStatement)))
                {
                    TokensRefererencesCleaner.Clean((CreateTriggerStatement) statement, true);
                    return;
                }
            }
            TokensRefererencesCleaner.CleanType((TSqlStatement) statement, false);
            TokensRefererencesCleaner.CleanType(statement.Name, true);
            TokensRefererencesCleaner.CleanType(statement.TriggerObject, true);
            TokensRefererencesCleaner.CleanEnumerable(statement.Options, true);
            TokensRefererencesCleaner.CleanEnumerable(statement.TriggerActions, true);
            TokensRefererencesCleaner.CleanType(statement.StatementList, true);
            TokensRefererencesCleaner.CleanType(statement.MethodSpecifier, true);
        }

        /// <summary>
        /// This is the entry point for an ALTER TRIGGER tree. Whatever typeTest holds, it enters
        /// the shared trigger body walk with false, so that walk does not dispatch back here.
        /// </summary>
        public static void Clean(AlterTriggerStatement statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            TokensRefererencesCleaner.CleanType((TriggerStatementBody) statement, false);
        }

        /// <summary>
        /// This is the entry point for a CREATE TRIGGER tree. It goes to the shared trigger body
        /// walk with false, just as the ALTER TRIGGER method does.
        /// </summary>
        public static void Clean(CreateTriggerStatement statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            TokensRefererencesCleaner.CleanType((TriggerStatementBody) statement, false);
        }

        /// <summary>
        /// This runs the fragment step, then walks the name of the object the trigger is attached
        /// to.
        /// </summary>
        private static void CleanType(TriggerObject statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            TokensRefererencesCleaner.CleanType((TSqlFragment) statement, false);
            TokensRefererencesCleaner.CleanType(statement.Name, true);
        }

        /// <summary>
        /// Only ExecuteAsTriggerOption is singled out. Other trigger options stop after the
        /// fragment-level step.
        /// </summary>
        private static void CleanType(TriggerOption statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            if (typeTest)
            {
                if (statement.GetType() == typeof(ExecuteAsTriggerOption) || statement.GetType().IsSubclassOf(typeof(ExecuteAsTriggerOption)))
                {
                    TokensRefererencesCleaner.CleanType((ExecuteAsTriggerOption) statement, true);
                    return;
                }
            }
            TokensRefererencesCleaner.CleanType((TSqlFragment) statement, false);
        }

        /// <summary>
        /// This climbs with false to run the fragment step once, then walks the EXECUTE AS clause.
        /// </summary>
        private static void CleanType(ExecuteAsTriggerOption statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            TokensRefererencesCleaner.CleanType((TriggerOption) statement, false);
            TokensRefererencesCleaner.CleanType(statement.ExecuteAsClause, true);
        }

        /// <summary>
        /// This runs the fragment step, then walks the clause's literal.
        /// </summary>
        private static void CleanType(ExecuteAsClause statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            TokensRefererencesCleaner.CleanType((TSqlFragment) statement, false);
            TokensRefererencesCleaner.CleanType(statement.Literal, true);
        }

        /// <summary>
        /// Each trigger option is passed with true. Without that, EXECUTE AS options would skip
        /// their clause walk.
        /// </summary>
        private static void CleanEnumerable(IList<TriggerOption> statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            foreach (TriggerOption varTriggerOption in statement)
            {
                TokensRefererencesCleaner.CleanType(varTriggerOption, true);
            }
        }

        /// <summary>
        /// This runs the fragment step, then walks the action's event type or event group
        /// container.
        /// </summary>
        private static void CleanType(TriggerAction statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            TokensRefererencesCleaner.CleanType((TSqlFragment) statement, false);
            TokensRefererencesCleaner.CleanType(statement.EventTypeGroup, true);
        }

        /// <summary>
        /// Both container subtypes are routed to their overloads, which return here with false.
        /// Every container therefore ends with only the fragment-level step, since neither subtype
        /// walks children of its own.
        /// </summary>
        private static void CleanType(EventTypeGroupContainer statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            if (typeTest)
            {
                if (statement.GetType() == typeof(EventTypeContainer) || statement.GetType().IsSubclassOf(typeof(EventTypeContainer)))
                {
                    TokensRefererencesCleaner.CleanType((EventTypeContainer) statement, true);
                    return;
                }
                if (statement.GetType() == typeof(EventGroupContainer) || statement.GetType().IsSubclassOf(typeof(EventGroupContainer)))
                {
                    TokensRefererencesCleaner.CleanType((EventGroupContainer) statement, true);
                    return;
                }
            }
            TokensRefererencesCleaner.CleanType((TSqlFragment) statement, false);
        }

        /// <summary>
        /// This has nothing specific to walk. It climbs with false to avoid being sent back from
        /// the container dispatch.
        /// </summary>
        private static void CleanType(EventTypeContainer statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            TokensRefererencesCleaner.CleanType((EventTypeGroupContainer) statement, false);
        }

        /// <summary>
        /// This, too, only climbs to the container overload with false.
        /// </summary>
        private static void CleanType(EventGroupContainer statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            TokensRefererencesCleaner.CleanType((EventTypeGroupContainer) statement, false);
        }

        /// <summary>
        /// Each trigger action is passed with typeTest true. A null list is skipped.
        /// </summary>
        private static void CleanEnumerable(IList<TriggerAction> statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            foreach (TriggerAction varTriggerAction in statement)
            {
                TokensRefererencesCleaner.CleanType(varTriggerAction, true);
            }
        }

        /// <summary>
        /// A StatementListSnippet is sent to its own overload. Any other list, or a call with
        /// false, runs the fragment step and then walks each contained statement.
        /// </summary>
        private static void CleanType(StatementList statement, bool typeTest)
        {
            if (statement == null)
            {
                return;
            }
            if (typeTest)
            {
                if (statement.GetType() == typeof(StatementListSnippet) || statement.GetType().IsSubclassOf(typeof(StatementListSnippet)))
                {
                    TokensRefererencesCleaner.CleanType((StatementListSnippet) statement, true);
                    return;
                }
            }
            TokensRefererencesCleaner.CleanType((TSqlFragment) statement, false);
            TokensRefererencesCleaner.CleanEnumerable(statement.Statements, true);
        }
    }
}
