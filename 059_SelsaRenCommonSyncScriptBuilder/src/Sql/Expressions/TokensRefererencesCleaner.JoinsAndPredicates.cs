/*
 * Walks a parsed T-SQL syntax tree one node at a time, covering join and pivot table sources,
 * GROUP BY, HAVING, OFFSET and FOR clauses, boolean predicates, built-in call expressions and
 * EXECUTE targets. Each CleanType overload handles one node type: it returns on null, may redirect
 * to the overload for the node's runtime subtype, then passes the node to its base-type overload
 * and recurses into its child properties. The typeTest flag sets the order of calls: true asks for
 * dispatch by runtime type, while false means the caller is already the most specific overload and
 * wants only the base-type work. CleanEnumerable overloads send every list element back in with
 * typeTest true.
 */
using Microsoft.SqlServer.TransactSql.ScriptDom;
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
	public partial class TokensRefererencesCleaner
	{
		/// <summary>
		/// PIVOT source: the alias part goes through the TableReferenceWithAlias overload with
		/// typeTest false, then the source table, IN columns, pivot column, value columns and
		/// aggregate name are visited with dispatch enabled.
		/// </summary>
		private static void CleanType(PivotedTableReference statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			// The cast only chooses the overload at compile time; the object itself is unchanged.
			CleanType((TableReferenceWithAlias)statement, false);
			CleanType(statement.TableReference, true);
			CleanEnumerable(statement.InColumns, true);
			CleanType(statement.PivotColumn, true);
			CleanEnumerable(statement.ValueColumns, true);
			CleanType(statement.AggregateFunctionIdentifier, true);
		}

		/// <summary>
		/// Same order as the PIVOT overload, but an UNPIVOT has a single ValueColumn instead of a
		/// list and no aggregate function.
		/// </summary>
		private static void CleanType(UnpivotedTableReference statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((TableReferenceWithAlias)statement, false);
			CleanType(statement.TableReference, true);
			CleanEnumerable(statement.InColumns, true);
			CleanType(statement.PivotColumn, true);
			CleanType(statement.ValueColumn, true);
		}

		private static void CleanType(VariableTableReference statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((TableReferenceWithAlias)statement, false);
			CleanType(statement.Variable, true);
		}

		/// <summary>
		/// With typeTest true, a QualifiedJoin or UnqualifiedJoin is sent to its own overload,
		/// which calls back here with false; if it passed true, the redirect would fire again and
		/// the two methods would recurse without end.
		/// </summary>
		private static void CleanType(JoinTableReference statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			if (typeTest)
			{
				// The exact-type-or-subclass test matches an "is" check; any other
				// JoinTableReference subtype falls through and is handled as a plain join.
				if (statement.GetType() == typeof(UnqualifiedJoin) || statement.GetType().IsSubclassOf(typeof(UnqualifiedJoin)))
				{
					CleanType((UnqualifiedJoin)statement, true);
					return;
				}
				if (statement.GetType() == typeof(QualifiedJoin) || statement.GetType().IsSubclassOf(typeof(QualifiedJoin)))
				{
					CleanType((QualifiedJoin)statement, true);
					return;
				}
			}
			// Nested joins recurse here: in (A JOIN B) JOIN C the outer FirstTableReference is
			// itself a join, so it re-enters dispatch and its own operands are visited in turn.
			CleanType((TableReference)statement, false);
			CleanType(statement.FirstTableReference, true);
			CleanType(statement.SecondTableReference, true);
		}

		/// <summary>
		/// Adds no child of its own; the two table operands are visited by the JoinTableReference
		/// overload.
		/// </summary>
		private static void CleanType(UnqualifiedJoin statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((JoinTableReference)statement, false);
		}

		/// <summary>
		/// The operands are visited through the base overload first, then the ON condition enters
		/// the BooleanExpression dispatch.
		/// </summary>
		private static void CleanType(QualifiedJoin statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((JoinTableReference)statement, false);
			CleanType(statement.SearchCondition, true);
		}

		/// <summary>
		/// The inner Join is passed with typeTest true so it can reach a join overload by its
		/// runtime type.
		/// </summary>
		private static void CleanType(JoinParenthesisTableReference statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((TableReference)statement, false);
			CleanType(statement.Join, true);
		}

		/// <summary>
		/// An ODBC escaped join wraps a single table reference, visited after the base part.
		/// </summary>
		private static void CleanType(OdbcQualifiedJoinTableReference statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((TableReference)statement, false);
			CleanType(statement.TableReference, true);
		}

		/// <summary>
		/// A null list returns at once and an empty one does nothing; each element is passed with
		/// typeTest true so it can be dispatched by its runtime type.
		/// </summary>
		private static void CleanEnumerable(IList<TableReference> statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			var enumerator = statement.GetEnumerator();
			while (enumerator.MoveNext())
			{
				CleanType((TableReference)enumerator.Current, true);
			}
		}

		/// <summary>
		/// GROUP BY: base part first, then each grouping specification through the list overload.
		/// </summary>
		private static void CleanType(GroupByClause statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((TSqlFragment)statement, false);
			CleanEnumerable(statement.GroupingSpecifications, true);
		}

		/// <summary>
		/// The checks run in order and the first match returns, so each node is handled by one
		/// overload; a GroupingSpecification of none of these types gets only the TSqlFragment
		/// handling.
		/// </summary>
		private static void CleanType(GroupingSpecification statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			if (typeTest)
			{
				if (statement.GetType() == typeof(ExpressionGroupingSpecification) || statement.GetType().IsSubclassOf(typeof(ExpressionGroupingSpecification)))
				{
					CleanType((ExpressionGroupingSpecification)statement, true);
					return;
				}
				if (statement.GetType() == typeof(CompositeGroupingSpecification) || statement.GetType().IsSubclassOf(typeof(CompositeGroupingSpecification)))
				{
					CleanType((CompositeGroupingSpecification)statement, true);
					return;
				}
				if (statement.GetType() == typeof(CubeGroupingSpecification) || statement.GetType().IsSubclassOf(typeof(CubeGroupingSpecification)))
				{
					CleanType((CubeGroupingSpecification)statement, true);
					return;
				}
				if (statement.GetType() == typeof(RollupGroupingSpecification) || statement.GetType().IsSubclassOf(typeof(RollupGroupingSpecification)))
				{
					CleanType((RollupGroupingSpecification)statement, true);
					return;
				}
				if (statement.GetType() == typeof(GrandTotalGroupingSpecification) || statement.GetType().IsSubclassOf(typeof(GrandTotalGroupingSpecification)))
				{
					CleanType((GrandTotalGroupingSpecification)statement, true);
					return;
				}
				if (statement.GetType() == typeof(GroupingSetsGroupingSpecification) || statement.GetType().IsSubclassOf(typeof(GroupingSetsGroupingSpecification)))
				{
					CleanType((GroupingSetsGroupingSpecification)statement, true);
					return;
				}
			}
			// Reached both for unmatched subtypes and when a derived overload calls with typeTest
			// false; in the latter case it supplies the shared base handling.
			CleanType((TSqlFragment)statement, false);
		}

		/// <summary>
		/// For GROUP BY a + b, the base part goes through the GroupingSpecification overload with
		/// false, straight to the TSqlFragment handling, and then a + b goes into the expression
		/// overloads.
		/// </summary>
		private static void CleanType(ExpressionGroupingSpecification statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((GroupingSpecification)statement, false);
			CleanType(statement.Expression, true);
		}

		/// <summary>
		/// A composite item such as (a, b) feeds its Items back through the list overload, so
		/// nesting is walked to any depth.
		/// </summary>
		private static void CleanType(CompositeGroupingSpecification statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((GroupingSpecification)statement, false);
			CleanEnumerable(statement.Items, true);
		}

		/// <summary>
		/// Each element is passed with true, so a cube, rollup or composite element reaches its own
		/// overload instead of only the base handling.
		/// </summary>
		private static void CleanEnumerable(IList<GroupingSpecification> statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			var enumerator = statement.GetEnumerator();
			while (enumerator.MoveNext())
			{
				CleanType((GroupingSpecification)enumerator.Current, true);
			}
		}

		/// <summary>
		/// CUBE(a, b): the arguments are themselves grouping specifications and go through
		/// dispatch.
		/// </summary>
		private static void CleanType(CubeGroupingSpecification statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((GroupingSpecification)statement, false);
			CleanEnumerable(statement.Arguments, true);
		}

		/// <summary>
		/// ROLLUP follows the same steps as CUBE.
		/// </summary>
		private static void CleanType(RollupGroupingSpecification statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((GroupingSpecification)statement, false);
			CleanEnumerable(statement.Arguments, true);
		}

		/// <summary>
		/// The empty grouping () has no children, so only the base part is visited.
		/// </summary>
		private static void CleanType(GrandTotalGroupingSpecification statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((GroupingSpecification)statement, false);
		}

		/// <summary>
		/// GROUPING SETS: each set goes through the list overload, so a composite set such as (a,
		/// b) recurses into its items.
		/// </summary>
		private static void CleanType(GroupingSetsGroupingSpecification statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((GroupingSpecification)statement, false);
			CleanEnumerable(statement.Sets, true);
		}

		/// <summary>
		/// The HAVING search condition enters the BooleanExpression dispatch after the base part.
		/// </summary>
		private static void CleanType(HavingClause statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((TSqlFragment)statement, false);
			CleanType(statement.SearchCondition, true);
		}

		/// <summary>
		/// Either side may itself be a binary query, so A UNION B UNION C recurses through the
		/// nested operand.
		/// </summary>
		private static void CleanType(BinaryQueryExpression statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((QueryExpression)statement, false);
			CleanType(statement.FirstQueryExpression, true);
			CleanType(statement.SecondQueryExpression, true);
		}

		/// <summary>
		/// FetchExpression is null when there is no FETCH; the callee's null check absorbs that.
		/// </summary>
		private static void CleanType(OffsetClause statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((TSqlFragment)statement, false);
			CleanType(statement.OffsetExpression, true);
			CleanType(statement.FetchExpression, true);
		}

		/// <summary>
		/// Same dispatch pattern as for joins: the first matching subtype wins, and an unmatched
		/// ForClause gets only the TSqlFragment handling.
		/// </summary>
		private static void CleanType(ForClause statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			if (typeTest)
			{
				if (statement.GetType() == typeof(BrowseForClause) || statement.GetType().IsSubclassOf(typeof(BrowseForClause)))
				{
					CleanType((BrowseForClause)statement, true);
					return;
				}
				if (statement.GetType() == typeof(ReadOnlyForClause) || statement.GetType().IsSubclassOf(typeof(ReadOnlyForClause)))
				{
					CleanType((ReadOnlyForClause)statement, true);
					return;
				}
				if (statement.GetType() == typeof(XmlForClause) || statement.GetType().IsSubclassOf(typeof(XmlForClause)))
				{
					CleanType((XmlForClause)statement, true);
					return;
				}
				if (statement.GetType() == typeof(XmlForClauseOption) || statement.GetType().IsSubclassOf(typeof(XmlForClauseOption)))
				{
					CleanType((XmlForClauseOption)statement, true);
					return;
				}
				if (statement.GetType() == typeof(UpdateForClause) || statement.GetType().IsSubclassOf(typeof(UpdateForClause)))
				{
					CleanType((UpdateForClause)statement, true);
					return;
				}
			}
			CleanType((TSqlFragment)statement, false);
		}

		/// <summary>
		/// FOR BROWSE has no children of its own.
		/// </summary>
		private static void CleanType(BrowseForClause statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((ForClause)statement, false);
		}

		/// <summary>
		/// FOR READ ONLY has no children of its own.
		/// </summary>
		private static void CleanType(ReadOnlyForClause statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((ForClause)statement, false);
		}

		/// <summary>
		/// FOR XML: the base part through the ForClause overload with false, then each option
		/// through the XmlForClauseOption list overload.
		/// </summary>
		private static void CleanType(XmlForClause statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((ForClause)statement, false);
			CleanEnumerable(statement.Options, true);
		}

		/// <summary>
		/// The option's Value is visited after the base part; passing false to the ForClause
		/// overload keeps it from redirecting back here.
		/// </summary>
		private static void CleanType(XmlForClauseOption statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((ForClause)statement, false);
			CleanType(statement.Value, true);
		}

		/// <summary>
		/// A null list returns; each option goes to the XmlForClauseOption overload.
		/// </summary>
		private static void CleanEnumerable(IList<XmlForClauseOption> statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			var enumerator = statement.GetEnumerator();
			while (enumerator.MoveNext())
			{
				CleanType((XmlForClauseOption)enumerator.Current, true);
			}
		}

		/// <summary>
		/// FOR UPDATE OF: the listed columns are visited after the base part.
		/// </summary>
		private static void CleanType(UpdateForClause statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((ForClause)statement, false);
			CleanEnumerable(statement.Columns, true);
		}

		/// <summary>
		/// EXISTS: only the subquery is a child.
		/// </summary>
		private static void CleanType(ExistsPredicate statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((BooleanExpression)statement, false);
			CleanType(statement.Subquery, true);
		}

		/// <summary>
		/// EscapeExpression is null when there is no ESCAPE, and the callee then returns at once.
		/// </summary>
		private static void CleanType(LikePredicate statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((BooleanExpression)statement, false);
			CleanType(statement.FirstExpression, true);
			CleanType(statement.SecondExpression, true);
			CleanType(statement.EscapeExpression, true);
		}

		/// <summary>
		/// An IN predicate uses either a subquery or a value list; the absent one does nothing,
		/// because a null child returns at once and an empty list never loops.
		/// </summary>
		private static void CleanType(InPredicate statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((BooleanExpression)statement, false);
			CleanType(statement.Expression, true);
			CleanType(statement.Subquery, true);
			CleanEnumerable(statement.Values, true);
		}

		/// <summary>
		/// CONTAINS or FREETEXT: column list, search value, then LanguageTerm and PropertyName,
		/// which are null when omitted.
		/// </summary>
		private static void CleanType(FullTextPredicate statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((BooleanExpression)statement, false);
			CleanEnumerable(statement.Columns, true);
			CleanType(statement.Value, true);
			CleanType(statement.LanguageTerm, true);
			CleanType(statement.PropertyName, true);
		}

		/// <summary>
		/// UPDATE(column) inside a trigger: the column identifier is the only child.
		/// </summary>
		private static void CleanType(UpdateCall statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((BooleanExpression)statement, false);
			CleanType(statement.Identifier, true);
		}

		/// <summary>
		/// Both compared expressions are visited, left first.
		/// </summary>
		private static void CleanType(TSEqualCall statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((BooleanExpression)statement, false);
			CleanType(statement.FirstExpression, true);
			CleanType(statement.SecondExpression, true);
		}

		/// <summary>
		/// NOT: the negated expression goes back through boolean dispatch.
		/// </summary>
		private static void CleanType(BooleanNotExpression statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((BooleanExpression)statement, false);
			CleanType(statement.Expression, true);
		}

		/// <summary>
		/// The parenthesized expression goes back through boolean dispatch, so nested parentheses
		/// recurse.
		/// </summary>
		private static void CleanType(BooleanParenthesisExpression statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((BooleanExpression)statement, false);
			CleanType(statement.Expression, true);
		}

		/// <summary>
		/// For a = 1, the column reference and the literal go through scalar expression dispatch in
		/// order.
		/// </summary>
		private static void CleanType(BooleanComparisonExpression statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((BooleanExpression)statement, false);
			CleanType(statement.FirstExpression, true);
			CleanType(statement.SecondExpression, true);
		}

		/// <summary>
		/// For a = 1 AND b IS NULL, the left side reaches the comparison overload and the right
		/// side the IS NULL overload.
		/// </summary>
		private static void CleanType(BooleanBinaryExpression statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((BooleanExpression)statement, false);
			CleanType(statement.FirstExpression, true);
			CleanType(statement.SecondExpression, true);
		}

		/// <summary>
		/// The tested expression is the only child.
		/// </summary>
		private static void CleanType(BooleanIsNullExpression statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((BooleanExpression)statement, false);
			CleanType(statement.Expression, true);
		}

		/// <summary>
		/// Three operands, as in x BETWEEN lo AND hi, are visited left to right.
		/// </summary>
		private static void CleanType(BooleanTernaryExpression statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((BooleanExpression)statement, false);
			CleanType(statement.FirstExpression, true);
			CleanType(statement.SecondExpression, true);
			CleanType(statement.ThirdExpression, true);
		}

		/// <summary>
		/// A snippet has no parsed children, so only the base part is visited.
		/// </summary>
		private static void CleanType(BooleanExpressionSnippet statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((BooleanExpression)statement, false);
		}

		/// <summary>
		/// Visits Name, SourceDeclaration and EventValue after the base part.
		/// </summary>
		private static void CleanType(EventDeclarationCompareFunctionParameter statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((BooleanExpression)statement, false);
			CleanType(statement.Name, true);
			CleanType(statement.SourceDeclaration, true);
			CleanType(statement.EventValue, true);
		}

		/// <summary>
		/// A null list returns; each simple WHEN clause goes to its own overload.
		/// </summary>
		private static void CleanEnumerable(IList<SimpleWhenClause> statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			var enumerator = statement.GetEnumerator();
			while (enumerator.MoveNext())
			{
				CleanType((SimpleWhenClause)enumerator.Current, true);
			}
		}

		/// <summary>
		/// The base part goes through the CaseExpression overload, then the WHEN clauses through
		/// the SearchedWhenClause list overload.
		/// </summary>
		private static void CleanType(SearchedCaseExpression statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((CaseExpression)statement, false);
			CleanEnumerable(statement.WhenClauses, true);
		}

		/// <summary>
		/// Each searched WHEN clause is passed with typeTest true.
		/// </summary>
		private static void CleanEnumerable(IList<SearchedWhenClause> statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			var enumerator = statement.GetEnumerator();
			while (enumerator.MoveNext())
			{
				CleanType((SearchedWhenClause)enumerator.Current, true);
			}
		}

		/// <summary>
		/// NULLIF(a, b): both arguments in order.
		/// </summary>
		private static void CleanType(NullIfExpression statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((PrimaryExpression)statement, false);
			CleanType(statement.FirstExpression, true);
			CleanType(statement.SecondExpression, true);
		}

		/// <summary>
		/// COALESCE takes any number of arguments, visited through the expression list overload.
		/// </summary>
		private static void CleanType(CoalesceExpression statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((PrimaryExpression)statement, false);
			CleanEnumerable(statement.Expressions, true);
		}

		/// <summary>
		/// IIF: the predicate enters boolean dispatch, while the then and else branches go through
		/// scalar expression dispatch.
		/// </summary>
		private static void CleanType(IIfCall statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((PrimaryExpression)statement, false);
			CleanType(statement.Predicate, true);
			CleanType(statement.ThenExpression, true);
			CleanType(statement.ElseExpression, true);
		}

		/// <summary>
		/// CONVERT: Style is null when omitted, which the callee's null check absorbs.
		/// </summary>
		private static void CleanType(ConvertCall statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((PrimaryExpression)statement, false);
			CleanType(statement.DataType, true);
			CleanType(statement.Parameter, true);
			CleanType(statement.Style, true);
		}

		/// <summary>
		/// Same children as CONVERT.
		/// </summary>
		private static void CleanType(TryConvertCall statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((PrimaryExpression)statement, false);
			CleanType(statement.DataType, true);
			CleanType(statement.Parameter, true);
			CleanType(statement.Style, true);
		}

		/// <summary>
		/// PARSE: Culture is null when there is no USING, and the callee returns at once.
		/// </summary>
		private static void CleanType(ParseCall statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((PrimaryExpression)statement, false);
			CleanType(statement.StringValue, true);
			CleanType(statement.DataType, true);
			CleanType(statement.Culture, true);
		}

		/// <summary>
		/// Same children as PARSE.
		/// </summary>
		private static void CleanType(TryParseCall statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((PrimaryExpression)statement, false);
			CleanType(statement.StringValue, true);
			CleanType(statement.DataType, true);
			CleanType(statement.Culture, true);
		}

		/// <summary>
		/// CAST: target type, then the value being cast.
		/// </summary>
		private static void CleanType(CastCall statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((PrimaryExpression)statement, false);
			CleanType(statement.DataType, true);
			CleanType(statement.Parameter, true);
		}

		/// <summary>
		/// Same children as CAST.
		/// </summary>
		private static void CleanType(TryCastCall statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((PrimaryExpression)statement, false);
			CleanType(statement.DataType, true);
			CleanType(statement.Parameter, true);
		}

		/// <summary>
		/// Arguments are visited through the expression list overload.
		/// </summary>
		private static void CleanType(LeftFunctionCall statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((PrimaryExpression)statement, false);
			CleanEnumerable(statement.Parameters, true);
		}

		/// <summary>
		/// Same steps as the LEFT overload.
		/// </summary>
		private static void CleanType(RightFunctionCall statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((PrimaryExpression)statement, false);
			CleanEnumerable(statement.Parameters, true);
		}

		/// <summary>
		/// Database name, function name, then the arguments, in that order.
		/// </summary>
		private static void CleanType(PartitionFunctionCall statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((PrimaryExpression)statement, false);
			CleanType(statement.DatabaseName, true);
			CleanType(statement.FunctionName, true);
			CleanEnumerable(statement.Parameters, true);
		}

		/// <summary>
		/// Has no arguments, so only the base part is visited.
		/// </summary>
		private static void CleanType(ParameterlessCall statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((PrimaryExpression)statement, false);
		}

		/// <summary>
		/// The function name, then its arguments.
		/// </summary>
		private static void CleanType(OdbcFunctionCall statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((PrimaryExpression)statement, false);
			CleanType(statement.Name, true);
			CleanEnumerable(statement.Parameters, true);
		}

		/// <summary>
		/// The inner expression goes back through dispatch, so nested parentheses recurse.
		/// </summary>
		private static void CleanType(ParenthesisExpression statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((PrimaryExpression)statement, false);
			CleanType(statement.Expression, true);
		}

		/// <summary>
		/// OverClause is null when absent, and the callee then returns.
		/// </summary>
		private static void CleanType(NextValueForExpression statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((PrimaryExpression)statement, false);
			CleanType(statement.SequenceName, true);
			CleanType(statement.OverClause, true);
		}

		/// <summary>
		/// EXECUTE AS: the principal is the only child.
		/// </summary>
		private static void CleanType(ExecuteContext statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((TSqlFragment)statement, false);
			CleanType(statement.Principal, true);
		}

		/// <summary>
		/// As with joins, the subtypes call back here with false; the fall-through then handles the
		/// base part and Parameters, so every executable entity has its parameters visited once.
		/// </summary>
		private static void CleanType(ExecutableEntity statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			if (typeTest)
			{
				if (statement.GetType() == typeof(ExecutableProcedureReference) || statement.GetType().IsSubclassOf(typeof(ExecutableProcedureReference)))
				{
					CleanType((ExecutableProcedureReference)statement, true);
					return;
				}
				if (statement.GetType() == typeof(ExecutableStringList) || statement.GetType().IsSubclassOf(typeof(ExecutableStringList)))
				{
					CleanType((ExecutableStringList)statement, true);
					return;
				}
			}
			CleanType((TSqlFragment)statement, false);
			CleanEnumerable(statement.Parameters, true);
		}

		private static void CleanType(ExecutableProcedureReference statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((ExecutableEntity)statement, false);
			CleanType(statement.ProcedureReference, true);
			CleanType(statement.AdHocDataSource, true);
		}

		/// <summary>
		/// Either a named procedure or a variable holding the name is set; the absent child returns
		/// at once.
		/// </summary>
		private static void CleanType(ProcedureReferenceName statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((TSqlFragment)statement, false);
			CleanType(statement.ProcedureReference, true);
			CleanType(statement.ProcedureVariable, true);
		}

		/// <summary>
		/// Name, then Number, which is null unless the reference carries a ;n suffix.
		/// </summary>
		private static void CleanType(ProcedureReference statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((TSqlFragment)statement, false);
			CleanType(statement.Name, true);
			CleanType(statement.Number, true);
		}

		private static void CleanType(ExecutableStringList statement, bool typeTest)
		{
			if (statement == null)
			{
				return;
			}
			CleanType((ExecutableEntity)statement, false);
			CleanEnumerable(statement.Strings, true);
		}
	}
}
