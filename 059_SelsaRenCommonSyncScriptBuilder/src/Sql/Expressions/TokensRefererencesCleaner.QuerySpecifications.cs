/*
 * Walks ScriptDom syntax trees for data types, multi-part names, CASE and boolean expressions,
 * single SELECTs, select elements and FROM clauses. It reaches every child fragment, so each node
 * also passes through the TSqlFragment-level CleanType overload. Every overload follows one
 * pattern: it returns on null, and when typeTest is true it tests the runtime type against known
 * subclasses and hands off to the most derived overload. Otherwise it cleans the base part by
 * calling the base-type overload with typeTest false, then visits the node's own children with
 * typeTest true. The CleanEnumerable overloads loop over child lists and dispatch each element the
 * same way; no state is shared between calls.
 */
using System.Collections.Generic;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
	/// <summary>
	/// Utility class that destroys links between tokens
	/// </summary>
	/// <remarks>
	/// This class is needed since the script dom parser creates tokens with links
	/// to tokens (each token in the script has a reference to all the tokens
	/// in the script, which means that to GC, everything looks referenced)
	/// </remarks>
    public partial class TokensRefererencesCleaner
    {
        #region Clean methods

        /// <summary>
        /// Entry point for parameterized types. Example: a SqlDataTypeReference arriving here with
        /// typeTest true matches the first test and goes to the SqlDataTypeReference overload,
        /// which calls back here with typeTest false. That call skips the tests, cleans the
        /// DataTypeReference part and then the Parameters list, and the first call returns at once
        /// so nothing is cleaned twice.
        /// </summary>
        private static void CleanType(ParameterizedDataTypeReference statement, bool typeTest)
        {
            // Optional child properties such as an absent clause arrive as null, so every overload
            // returns early instead of failing.
            if (statement == null)
            { return;}

            // Calls coming up from a subclass overload must pass typeTest false; with true, the
            // subclass test would match again and the two overloads would call each other until
            // the stack overflowed.
            if (typeTest)
            {
                // Equality or IsSubclassOf together match the type and anything derived from it;
                // the first matching test wins, and the return keeps the base-level work below
                // from running a second time.
                if (statement.GetType() == typeof (SqlDataTypeReference)
                    || statement.GetType().IsSubclassOf(typeof (SqlDataTypeReference)))
                { CleanType((SqlDataTypeReference) statement, true);return;}

                if (statement.GetType() == typeof (UserDataTypeReference)
                    || statement.GetType().IsSubclassOf(typeof (UserDataTypeReference)))
                { CleanType((UserDataTypeReference) statement, true);return;}

            }

            // Reached either from a subclass overload or for a runtime type not listed above; in
            // both cases the DataTypeReference part is cleaned before this type's own Parameters.
            CleanType((DataTypeReference)statement, false);

            CleanEnumerable(statement.Parameters, true);

        }

        /// <summary>
        /// Adds no children of its own; it gives dispatch a concrete target and forwards with
        /// typeTest false to reach the shared parameterized-type cleanup.
        /// </summary>
        private static void CleanType(SqlDataTypeReference statement, bool typeTest)
        {
            if (statement == null)
            { return;}

            CleanType((ParameterizedDataTypeReference)statement, false);
        }

        private static void CleanType(UserDataTypeReference statement, bool typeTest)
        {
            if (statement == null)
            { return;}

            CleanType((ParameterizedDataTypeReference)statement, false);
        }

        /// <summary>
        /// Each element goes to the Literal overload with typeTest true, so a derived literal is
        /// handled by its runtime type; an empty list does nothing.
        /// </summary>
        private static void CleanEnumerable(IList<Literal> statement, bool typeTest)
        {
            if (statement == null)
            { return; }

            foreach (Literal child in statement)
            {
                CleanType(child, true);
            }

        }

        /// <summary>
        /// Cleans the DataTypeReference part, then the schema collection name, which goes through
        /// the SchemaObjectName dispatch.
        /// </summary>
        private static void CleanType(XmlDataTypeReference statement, bool typeTest)
        {
            if (statement == null)
            { return;}

            CleanType((DataTypeReference)statement, false);

            CleanType(statement.XmlSchemaCollection, true);

        }

        /// <summary>
        /// ChildObjectName and SchemaObjectNameSnippet are routed to their own overloads; any other
        /// name cleans its identifier list through MultiPartIdentifier and then the four named
        /// parts.
        /// </summary>
        private static void CleanType(SchemaObjectName statement, bool typeTest)
        {
            if (statement == null)
            { return;}

            if (typeTest)
            {
                if (statement.GetType() == typeof (ChildObjectName)
                    || statement.GetType().IsSubclassOf(typeof (ChildObjectName)))
                { CleanType((ChildObjectName) statement, true);return;}

                if (statement.GetType() == typeof (SchemaObjectNameSnippet)
                    || statement.GetType().IsSubclassOf(typeof (SchemaObjectNameSnippet)))
                { CleanType((SchemaObjectNameSnippet) statement, true);return;}

            }

            // typeTest false matters here: the MultiPartIdentifier overload would otherwise send
            // this object straight back to the SchemaObjectName dispatch.
            CleanType((MultiPartIdentifier)statement, false);

            // Each named part is handed to the Identifier overload with typeTest true, after the
            // full Identifiers list has been cleaned.
            CleanType(statement.ServerIdentifier, true);

            CleanType(statement.DatabaseIdentifier, true);

            CleanType(statement.SchemaIdentifier, true);

            CleanType(statement.BaseIdentifier, true);

        }

        /// <summary>
        /// The SchemaObjectName pass with typeTest false already cleans the four name parts, so the
        /// explicit calls below visit those identifiers a second time before the ChildIdentifier is
        /// added.
        /// </summary>
        private static void CleanType(ChildObjectName statement, bool typeTest)
        {
            if (statement == null)
            { return;}

            CleanType((SchemaObjectName)statement, false);

            CleanType(((SchemaObjectName)statement).BaseIdentifier, true);

            CleanType(((SchemaObjectName)statement).DatabaseIdentifier, true);

            CleanType(((SchemaObjectName)statement).SchemaIdentifier, true);

            CleanType(((SchemaObjectName)statement).ServerIdentifier, true);

            CleanType(statement.ChildIdentifier, true);

        }

        private static void CleanType(SchemaObjectNameSnippet statement, bool typeTest)
        {
            if (statement == null)
            { return;}

            CleanType((SchemaObjectName)statement, false);

        }

        /// <summary>
        /// The only subclass test is for SchemaObjectName, so a SchemaObjectName passed in under
        /// this type with typeTest true still gets its named parts cleaned.
        /// </summary>
        private static void CleanType(MultiPartIdentifier statement, bool typeTest)
        {
            if (statement == null)
            { return;}

            if (typeTest)
            {
                if (statement.GetType() == typeof (SchemaObjectName)
                    || statement.GetType().IsSubclassOf(typeof (SchemaObjectName)))
                { CleanType((SchemaObjectName) statement, true);return;}

            }

            CleanType((TSqlFragment)statement, false);

            // Each element of the identifier list goes through the Identifier overload after the
            // TSqlFragment part.
            CleanEnumerable(statement.Identifiers, true);
        }

        private static void CleanEnumerable(IList<Identifier> statement, bool typeTest)
        {
            if (statement == null)
            { return; }

            foreach (Identifier child in statement)
            {
                CleanType(child, true);
            }

        }

        /// <summary>
        /// The operand is declared as ScalarExpression, so this call resolves to the
        /// ScalarExpression overload, which then picks the handler for the operand's runtime type.
        /// </summary>
        private static void CleanType(UnaryExpression statement, bool typeTest)
        {
            if (statement == null)
            { return;}

            CleanType((ScalarExpression)statement, false);

            // Overloads are chosen at compile time from the property's declared type; passing
            // typeTest true lets that overload choose again by runtime type.
            CleanType(statement.Expression, true);

        }

        private static void CleanType(ScalarExpressionSnippet statement, bool typeTest)
        {
            if (statement == null)
            { return;}

            CleanType((ScalarExpression)statement, false);

        }

        /// <summary>
        /// Cleans the ScalarExpression part, then the declared Value.
        /// </summary>
        private static void CleanType(SourceDeclaration statement, bool typeTest)
        {
            if (statement == null)
            { return;}

            CleanType((ScalarExpression)statement, false);

            CleanType(statement.Value, true);
        }

        /// <summary>
        /// Visits the TSqlFragment part and then the wrapped MultiPartIdentifier, which may turn
        /// out at runtime to be a SchemaObjectName.
        /// </summary>
        private static void CleanType(EventSessionObjectName statement, bool typeTest)
        {
            if (statement == null)
            { return;}

            CleanType((TSqlFragment)statement, false);

            CleanType(statement.MultiPartIdentifier, true);

        }

        /// <summary>
        /// Cleans the CallTarget part first, then the identifier chain being called on.
        /// </summary>
        private static void CleanType(MultiPartIdentifierCallTarget statement, bool typeTest)
        {
            if (statement == null)
            { return; }

            CleanType((CallTarget) statement, false);

            CleanType(statement.MultiPartIdentifier, true);
        }

        /// <summary>
        /// Same shape as the multi-part call target, but the target is a schema object name and
        /// goes through that dispatch.
        /// </summary>
        private static void CleanType(UserDefinedTypeCallTarget statement, bool typeTest)
        {
            if (statement == null)
            { return;}

            CleanType((CallTarget)statement, false);

            CleanType(statement.SchemaObjectName, true);
        }

        /// <summary>
        /// Simple and searched CASE forms are routed to their overloads; both come back here with
        /// typeTest false, so the PrimaryExpression part and the ELSE expression are cleaned once
        /// per node.
        /// </summary>
        private static void CleanType(CaseExpression statement, bool typeTest)
        {
            if (statement == null)
            { return;}

            if (typeTest)
            {
                if (statement.GetType() == typeof (SimpleCaseExpression)
                    || statement.GetType().IsSubclassOf(typeof (SimpleCaseExpression)))
                { CleanType((SimpleCaseExpression) statement, true);return;}

                if (statement.GetType() == typeof (SearchedCaseExpression)
                    || statement.GetType().IsSubclassOf(typeof (SearchedCaseExpression)))
                { CleanType((SearchedCaseExpression) statement, true);return;}

            }

            CleanType((PrimaryExpression)statement, false);

            CleanType(statement.ElseExpression, true);

        }

        /// <summary>
        /// Cleanup order for a simple CASE: PrimaryExpression part, ELSE, then the input
        /// expression, then each WHEN clause.
        /// </summary>
        private static void CleanType(SimpleCaseExpression statement, bool typeTest)
        {
            if (statement == null)
            { return;}

            CleanType((CaseExpression)statement, false);

            CleanType(statement.InputExpression, true);

            // The WhenClauses list resolves to a CleanEnumerable overload for that list type,
            // whose elements go through the WhenClause dispatch.
            CleanEnumerable(statement.WhenClauses, true);
        }

        /// <summary>
        /// The THEN expression is handled by the WhenClause base pass first; only the compared
        /// value is cleaned here.
        /// </summary>
        private static void CleanType(SimpleWhenClause statement, bool typeTest)
        {
            if (statement == null)
            { return;}

            CleanType((WhenClause)statement, false);

            CleanType(statement.WhenExpression, true);
        }

        /// <summary>
        /// Both WHEN forms share the THEN expression, so it is cleaned in this base pass and each
        /// subclass cleans only its own WhenExpression.
        /// </summary>
        private static void CleanType(WhenClause statement, bool typeTest)
        {
            if (statement == null)
            { return;}

            if (typeTest)
            {
                if (statement.GetType() == typeof (SimpleWhenClause)
                    || statement.GetType().IsSubclassOf(typeof (SimpleWhenClause)))
                { CleanType((SimpleWhenClause) statement, true);return;}

                if (statement.GetType() == typeof (SearchedWhenClause)
                    || statement.GetType().IsSubclassOf(typeof (SearchedWhenClause)))
                { CleanType((SearchedWhenClause) statement, true);return;}

            }

            CleanType((TSqlFragment)statement, false);

            CleanType(statement.ThenExpression, true);

        }

        /// <summary>
        /// WhenExpression here is a boolean condition, so it resolves to the BooleanExpression
        /// dispatch rather than the scalar one used for simple WHEN clauses.
        /// </summary>
        private static void CleanType(SearchedWhenClause statement, bool typeTest)
        {
            if (statement == null)
            { return;}

            CleanType((WhenClause)statement, false);

            CleanType(statement.WhenExpression, true);
        }

        /// <summary>
        /// Boolean expressions are dispatched over fifteen subclasses, tested in the order written;
        /// the first match wins.
        /// </summary>
        private static void CleanType(BooleanExpression statement, bool typeTest)
        {
            if (statement == null)
            { return;}

            if (typeTest)
            {
                if (statement.GetType() == typeof (SubqueryComparisonPredicate)
                    || statement.GetType().IsSubclassOf(typeof (SubqueryComparisonPredicate)))
                { CleanType((SubqueryComparisonPredicate) statement, true);return;}

                if (statement.GetType() == typeof (ExistsPredicate)
                    || statement.GetType().IsSubclassOf(typeof (ExistsPredicate)))
                { CleanType((ExistsPredicate) statement, true);return;}

                if (statement.GetType() == typeof (LikePredicate)
                    || statement.GetType().IsSubclassOf(typeof (LikePredicate)))
                { CleanType((LikePredicate) statement, true);return;}

                if (statement.GetType() == typeof (InPredicate)
                    || statement.GetType().IsSubclassOf(typeof (InPredicate)))
                { CleanType((InPredicate) statement, true);return;}

                if (statement.GetType() == typeof (FullTextPredicate)
                    || statement.GetType().IsSubclassOf(typeof (FullTextPredicate)))
                { CleanType((FullTextPredicate) statement, true);return;}

                if (statement.GetType() == typeof (UpdateCall)
                    || statement.GetType().IsSubclassOf(typeof (UpdateCall)))
                { CleanType((UpdateCall) statement, true);return;}

                if (statement.GetType() == typeof (TSEqualCall)
                    || statement.GetType().IsSubclassOf(typeof (TSEqualCall)))
                { CleanType((TSEqualCall) statement, true);return;}

                if (statement.GetType() == typeof (BooleanNotExpression)
                    || statement.GetType().IsSubclassOf(typeof (BooleanNotExpression)))
                { CleanType((BooleanNotExpression) statement, true);return;}

                if (statement.GetType() == typeof (BooleanParenthesisExpression)
                    || statement.GetType().IsSubclassOf(typeof (BooleanParenthesisExpression)))
                { CleanType((BooleanParenthesisExpression) statement, true);return;}

                if (statement.GetType() == typeof (BooleanComparisonExpression)
                    || statement.GetType().IsSubclassOf(typeof (BooleanComparisonExpression)))
                { CleanType((BooleanComparisonExpression) statement, true);return;}

                if (statement.GetType() == typeof (BooleanBinaryExpression)
                    || statement.GetType().IsSubclassOf(typeof (BooleanBinaryExpression)))
                { CleanType((BooleanBinaryExpression) statement, true);return;}

                if (statement.GetType() == typeof (BooleanIsNullExpression)
                    || statement.GetType().IsSubclassOf(typeof (BooleanIsNullExpression)))
                { CleanType((BooleanIsNullExpression) statement, true);return;}

                if (statement.GetType() == typeof (BooleanTernaryExpression)
                    || statement.GetType().IsSubclassOf(typeof (BooleanTernaryExpression)))
                { CleanType((BooleanTernaryExpression) statement, true);return;}

                if (statement.GetType() == typeof (BooleanExpressionSnippet)
                    || statement.GetType().IsSubclassOf(typeof (BooleanExpressionSnippet)))
                { CleanType((BooleanExpressionSnippet) statement, true);return;}

                if (statement.GetType() == typeof (EventDeclarationCompareFunctionParameter)
                    || statement.GetType().IsSubclassOf(typeof (EventDeclarationCompareFunctionParameter)))
                { CleanType((EventDeclarationCompareFunctionParameter) statement, true);return;}

            }

            // BooleanExpression has no children of its own, so the base pass is only the
            // TSqlFragment cleanup; a runtime type not in the list above gets only this pass and
            // its children are not visited.
            CleanType((TSqlFragment)statement, false);

        }

        /// <summary>
        /// Cleans the boolean base part, the left scalar expression, then the subquery, which
        /// continues through ScalarSubquery into the query expression tree.
        /// </summary>
        private static void CleanType(SubqueryComparisonPredicate statement, bool typeTest)
        {
            if (statement == null)
            { return;}

            CleanType((BooleanExpression)statement, false);

            CleanType(statement.Expression, true);

            CleanType(statement.Subquery, true);
        }

        /// <summary>
        /// The inner query goes through the QueryExpression dispatch, so nested SELECTs are cleaned
        /// recursively to any depth.
        /// </summary>
        private static void CleanType(ScalarSubquery statement, bool typeTest)
        {
            if (statement == null)
            { return;}

            CleanType((PrimaryExpression)statement, false);

            CleanType(statement.QueryExpression, true);

        }

        /// <summary>
        /// Parenthesised, single SELECT and set-operation queries are routed to their overloads;
        /// ORDER BY, OFFSET and FOR clauses belong to every query expression and are cleaned in the
        /// base pass.
        /// </summary>
        private static void CleanType(QueryExpression statement, bool typeTest)
        {
            if (statement == null)
            { return;}

            if (typeTest)
            {
                if (statement.GetType() == typeof (QueryParenthesisExpression)
                    || statement.GetType().IsSubclassOf(typeof (QueryParenthesisExpression)))
                { CleanType((QueryParenthesisExpression) statement, true);return;}

                if (statement.GetType() == typeof (QuerySpecification)
                    || statement.GetType().IsSubclassOf(typeof (QuerySpecification)))
                { CleanType((QuerySpecification) statement, true);return;}

                if (statement.GetType() == typeof (BinaryQueryExpression)
                    || statement.GetType().IsSubclassOf(typeof (BinaryQueryExpression)))
                { CleanType((BinaryQueryExpression) statement, true);return;}

            }

            // Subclasses reach this with typeTest false, so ORDER BY, OFFSET and FOR are cleaned
            // before the subclass's own children.
            CleanType((TSqlFragment)statement, false);

            CleanType(statement.OrderByClause, true);

            CleanType(statement.OffsetClause, true);

            CleanType(statement.ForClause, true);

        }

        /// <summary>
        /// Unwraps one level of parentheses; the inner query is dispatched by runtime type, so
        /// nested parentheses recurse.
        /// </summary>
        private static void CleanType(QueryParenthesisExpression statement, bool typeTest)
        {
            if (statement == null)
            { return;}

            CleanType((QueryExpression)statement, false);

            CleanType(statement.QueryExpression, true);
        }

        /// <summary>
        /// Cleans a single SELECT: the shared query-expression clauses, then TOP, the select list,
        /// FROM, WHERE, GROUP BY and HAVING in that order; a null clause is skipped by its
        /// overload's null check where that overload is in this class.
        /// </summary>
        private static void CleanType(QuerySpecification statement, bool typeTest)
        {
            if (statement == null)
            { return;}

            CleanType((QueryExpression)statement, false);

            CleanType(statement.TopRowFilter, true);

            CleanEnumerable(statement.SelectElements, true);

            CleanType(statement.FromClause, true);

            CleanType(statement.WhereClause, true);

            CleanType(statement.GroupByClause, true);

            CleanType(statement.HavingClause, true);

        }

        /// <summary>
        /// The TOP row count is a scalar expression, so it goes through the ScalarExpression
        /// dispatch.
        /// </summary>
        private static void CleanType(TopRowFilter statement, bool typeTest)
        {
            if (statement == null)
            { return;}

            CleanType((TSqlFragment)statement, false);

            CleanType(statement.Expression, true);
        }

        /// <summary>
        /// Select-list items are scalar columns, star or variable assignments; SelectElement itself
        /// has no children, so its base pass is only TSqlFragment.
        /// </summary>
        private static void CleanType(SelectElement statement, bool typeTest)
        {
            if (statement == null)
            { return; }

            if (typeTest)
            {
                if (statement.GetType() == typeof (SelectScalarExpression)
                    || statement.GetType().IsSubclassOf(typeof (SelectScalarExpression)))
                { CleanType((SelectScalarExpression)statement, true);return;}

                if (statement.GetType() == typeof (SelectStarExpression)
                    || statement.GetType().IsSubclassOf(typeof (SelectStarExpression)))
                { CleanType((SelectStarExpression) statement, true);return;}

                if (statement.GetType() == typeof (SelectSetVariable)
                    || statement.GetType().IsSubclassOf(typeof (SelectSetVariable)))
                { CleanType((SelectSetVariable) statement, true);return;}

            }

            CleanType((TSqlFragment)statement, false);
        }

        /// <summary>
        /// Cleans the expression and then its optional alias, an IdentifierOrValueExpression
        /// handled by the next overload.
        /// </summary>
        private static void CleanType(SelectScalarExpression statement, bool typeTest)
        {
            if (statement == null)
            { return;}

            CleanType((SelectElement)statement, false);

            CleanType(statement.Expression, true);

            CleanType(statement.ColumnName, true);
        }

        /// <summary>
        /// An alias can be an identifier or a value expression; both properties are visited in
        /// turn.
        /// </summary>
        private static void CleanType(IdentifierOrValueExpression statement, bool typeTest)
        {
            if (statement == null)
            { return;}

            CleanType((TSqlFragment)statement, false);

            CleanType(statement.Identifier, true);

            CleanType(statement.ValueExpression, true);

        }

        /// <summary>
        /// The Qualifier is the optional multi-part prefix before the star and goes through the
        /// MultiPartIdentifier dispatch.
        /// </summary>
        private static void CleanType(SelectStarExpression statement, bool typeTest)
        {
            if (statement == null)
            { return;}

            CleanType((SelectElement)statement, false);

            CleanType(statement.Qualifier, true);
        }

        /// <summary>
        /// Cleans the assigned variable, then the expression assigned to it.
        /// </summary>
        private static void CleanType(SelectSetVariable statement, bool typeTest)
        {
            if (statement == null)
            { return;}

            CleanType((SelectElement)statement, false);

            CleanType(statement.Variable, true);

            CleanType(statement.Expression, true);
        }

        /// <summary>
        /// Each select-list item is dispatched by runtime type through the SelectElement overload;
        /// an empty list does nothing.
        /// </summary>
        private static void CleanEnumerable(IList<SelectElement> statement, bool typeTest)
        {
            if (statement == null)
            { return; }

            foreach (SelectElement child in statement)
            {
                CleanType(child, true);
            }

        }

        /// <summary>
        /// The FROM list resolves to a CleanEnumerable overload for table references, each of which
        /// goes through the TableReference dispatch below.
        /// </summary>
        private static void CleanType(FromClause statement, bool typeTest)
        {
            if (statement == null)
            { return;}

            CleanType((TSqlFragment)statement, false);

            CleanEnumerable(statement.TableReferences, true);
        }

        /// <summary>
        /// Table sources are routed to the aliased, join, parenthesised join and ODBC join
        /// overloads by runtime type.
        /// </summary>
        private static void CleanType(TableReference statement, bool typeTest)
        {
            if (statement == null)
            { return;}

            if (typeTest)
            {
                if (statement.GetType() == typeof (TableReferenceWithAlias)
                    || statement.GetType().IsSubclassOf(typeof (TableReferenceWithAlias)))
                { CleanType((TableReferenceWithAlias)statement, true);return;}

                if (statement.GetType() == typeof (JoinTableReference)
                    || statement.GetType().IsSubclassOf(typeof (JoinTableReference)))
                { CleanType((JoinTableReference)statement, true);return;}

                if (statement.GetType() == typeof (JoinParenthesisTableReference)
                    || statement.GetType().IsSubclassOf(typeof (JoinParenthesisTableReference)))
                { CleanType((JoinParenthesisTableReference)statement, true);return;}

                if (statement.GetType() == typeof (OdbcQualifiedJoinTableReference)
                    || statement.GetType().IsSubclassOf(typeof (OdbcQualifiedJoinTableReference)))
                { CleanType((OdbcQualifiedJoinTableReference)statement, true);return;}

            }

            // Reached for subclasses coming back with typeTest false and for any runtime type not
            // listed above; TableReference adds no children of its own.
            CleanType((TSqlFragment)statement, false);

        }
        #endregion
    }
}
