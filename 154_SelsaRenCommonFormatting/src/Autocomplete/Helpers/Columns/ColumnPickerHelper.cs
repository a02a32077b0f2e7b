/*
 * Builds column-picker autocomplete hints for SQL statements by feeding an AliasHintDataSource
 * with destination tables, CTE aliases and FROM/USING data sources. GenerateColumnPickerHints
 * walks the split statements in order and dispatches on statement kind. Each data source is
 * rendered as a synthetic "SELECT * FROM ..." text, reparsed with GrammarParserHelper, and the
 * resulting tree goes to AliasHints with per-statement state held in fields (current unqualified
 * destination, WITH flag, query level). That state is read when sources are added, so within a
 * statement the destination is handled before the FROM or USING sources. MayShowColumnWildcard
 * separately decides from the parser context whether "*" may be offered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.SplitByStatement;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Shared;
using SelsaRen.Common.MsSQL.Parsing;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.Columns
{
	internal class ColumnPickerHelper
	{
		#region Not Wildcard Sub-Contexts

		/// <summary>
		/// MayShowColumnWildcard checks these sub-contexts in this order and the first one present
		/// decides, so their order matters.
		/// </summary>
		private static readonly ParserSubContext[] s_notWildcardSubContexts = new[]
		                                                                              	{
		                                                                              		ParserSubContext.QualifiedFunctionCall,
		                                                                              		ParserSubContext.CaseFunction,
		                                                                              		ParserSubContext.Assigning,
		                                                                              		ParserSubContext.ArithmeticOperator,
		                                                                              		ParserSubContext.AggregateDistinctColumn,
		                                                                              		ParserSubContext.OverOrderByExpression,
		                                                                              		ParserSubContext.BracketInExpression,
		                                                                              		ParserSubContext.LogicalOperator
		                                                                              	};
		#endregion
		
		#region Fields
		
		private readonly ParserContext m_contextType;
		private readonly CreateAlterTriggerStatement m_createAlterTriggerStatement;
		/// <summary>
		/// Holds the sysName token under the star select element of the last reparsed synthetic
		/// SELECT. It is cleared before each data source, so a source that fails to parse leaves it
		/// null rather than holding the previous source's token.
		/// </summary>
		private Token m_fromStarColumnToken;
		/// <summary>
		/// Per-statement flags passed to AliasHints: whether the statement's hints are wanted, and,
		/// for a DELETE WHERE context, that only the destination source is wanted.
		/// </summary>
		private bool m_generateHintsForStatement;
		private bool m_generateOnlyDestinationDs;
		/// <summary>
		/// Destination name, kept only while it has no schema, database or server part (MERGE
		/// checks only schema and database). It is passed to AliasHints with every later source of
		/// the same statement and reset to null for each statement.
		/// </summary>
		private ObjectName m_indefiniteDs;
		/// <summary>
		/// Incremented once per non-empty statement and never reset here, so it keeps growing
		/// across calls on the same instance.
		/// </summary>
		private int m_queryLevel;
		/// <summary>
		/// Set once a WITH statement is seen and stays true for the remaining statements of that
		/// call.
		/// </summary>
		private bool m_withProcessing;
		
		#endregion
		
		#region Constructors
		
		public ColumnPickerHelper(
			Autocomplete autoComplete,
			ColumnPickerHelperData columnPickerHelperData,
			bool isManualMode)
		{
			m_contextType = columnPickerHelperData.ContextType;
			AliasHints = new AliasHintDataSource(
				autoComplete,
				columnPickerHelperData.MetadataScriptingHintDataSource,
				m_contextType,
				columnPickerHelperData.TabKey,
				columnPickerHelperData.Location,
				isManualMode);
			// ShowColumnAstericks is copied only here, so later changes on the data object do not
			// reach AliasHints.
			AliasHints.ShowColumnAstericks = columnPickerHelperData.ShowColumnAstericks;
			m_createAlterTriggerStatement = columnPickerHelperData.CreateAlterTriggerStatement;
		}

		#endregion
		
		#region Properties
		
		internal AliasHintDataSource AliasHints { get; }

		private bool IsCreateAlterTriggerStatement => (m_createAlterTriggerStatement != null);
		
		internal bool IsOutputClause
		{
			get
			{
				return m_contextType == ParserContext.OutputClauseDmlSelectList ||
					   m_contextType == ParserContext.OutputClauseDmlSelectList2;
			}
		}
		
		#endregion

		#region Methods
		
		/// <summary>
		/// Statements are processed in list order, and each one reconfigures the per-statement
		/// fields before its sources are added, so every source reaches AliasHints with the state
		/// of the statement it came from. Trigger aliases are added once, before any statement.
		/// </summary>
		internal void GenerateColumnPickerHints(
			List<DataSourceProcessingStatement> processingStatements,
			ObjectName enteredParent, ParserStack parserStack)
		{
			m_withProcessing = false;

			AliasHints.EnteredObjectName = enteredParent;
			
			if (IsCreateAlterTriggerStatement)
			{
				AliasHints.AddTriggerAliases(m_createAlterTriggerStatement.DataSourceName);
			}

			foreach (DataSourceProcessingStatement dsps in processingStatements)
			{
				m_queryLevel++;

				Statement statement = dsps.Statement;

				if (statement != null)
				{
					m_generateOnlyDestinationDs = false;
					m_generateHintsForStatement = dsps.GenerateHints;

					// InitializeChilds is called before any clause property (Destination,
					// FromClause, UsingClause) is read.
					statement.InitializeChilds();

					m_indefiniteDs = null;

					if (statement as SelectStatement != null)
					{
						GenerateColumnPickerForSelectHints(statement as SelectStatement);
					}
					else if (statement is InsertStatement)
					{
						// An INSERT contributes only in OUTPUT clause contexts, where its
						// destination is exposed under the INSERTED alias; none of its other
						// clauses are analysed.
						if (IsOutputClause)
						{
							ProcessDestinationClause(((statement as InsertStatement).Destination), new[] {"INSERTED"});
						}
					}
					else if (statement is DeleteStatement)
					{
						var deleteStatement = statement as DeleteStatement;

						// Inside a DELETE WHERE condition the sources are flagged so that only the
						// destination is hinted.
						if (m_contextType == ParserContext.DeleteWhereCondition)
						{
							m_generateOnlyDestinationDs = true;
						}

						if (deleteStatement.Destination != null)
						{
							// The destination is skipped when the context is the DELETE
							// destination itself; the FROM clause below is processed whatever
							// GenerateHints says.
							if (m_generateHintsForStatement &&
							    m_contextType != ParserContext.DeleteDestination)
							{
								ProcessDestinationClause(deleteStatement.Destination,
									(IsOutputClause ? new[] {"DELETED"} : new string[0]));
							}
						}

						ProcessFromClause(deleteStatement.FromClause as FromClause);
					}
					else if (statement is UpdateStatement)
					{
						var updateStatement = statement as UpdateStatement;

						if (updateStatement.Destination != null)
						{
							if (m_generateHintsForStatement &&
							    m_contextType != ParserContext.UpdateDestination)
							{
								// An UPDATE OUTPUT clause can reference both pseudo-tables, so
								// both aliases are attached.
								ProcessDestinationClause(updateStatement.Destination,
									(IsOutputClause ? new[] {"INSERTED", "DELETED"} : new string[0]));
							}
						}

						ProcessFromClause(updateStatement.FromClause as FromClause);
					}
					else if (statement is MergeStatement)
					{
						MergeStatement mergeStatement = statement as MergeStatement;

						// The INTO target is registered only when a USING clause exists, and
						// before USING, so m_indefiniteDs is already set when the USING sources
						// are added.
						if (m_generateHintsForStatement && mergeStatement.UsingClause != null)
						{
							ProcessMergeIntoClause(mergeStatement.IntoClause, parserStack);
						}

						ProcessMergeUsingClause(mergeStatement.UsingClause);
					}
					else if (statement is WithStatement)
					{
						var withStatement = statement as WithStatement;

						m_withProcessing = true;

						// Only the CTEs are registered as aliases; the statement following the
						// WITH is not walked here.
						GenerateHintForWithAliases(withStatement);
					}
					else if (statement is FromClause)
					{
						ProcessFromClause(statement as FromClause);
					}
				}
			}
		}

		/// <summary>
		/// OUTPUT select lists always allow the wildcard. For SELECT lists and FOR UPDATE OF, the
		/// first listed sub-context present decides: QualifiedFunctionCall or CaseFunction allow
		/// it, any other blocks it, and none present allows it. Example: a definition holding both
		/// Assigning and CaseFunction returns true because CaseFunction is checked first. Any other
		/// context returns false. Only ContextDefinitions[0] is examined.
		/// </summary>
		internal static bool MayShowColumnWildcard(ParserContextDefinition contextDefinition)
		{
			ParserContext context = contextDefinition.ContextDefinitions[0].ContextType;
			if (context == ParserContext.OutputClauseDmlSelectList ||
				context == ParserContext.OutputClauseDmlSelectList2)
			{
				return true;
			}

			if (context == ParserContext.SelectList ||
				context == ParserContext.ForClauseUpdateOf)
			{
				#region SELECT <hint>

				foreach (var wildcardOff in s_notWildcardSubContexts)
				{
					if (contextDefinition.ContainsSubcontext(wildcardOff))
					{
						if (wildcardOff == ParserSubContext.QualifiedFunctionCall ||
							wildcardOff == ParserSubContext.CaseFunction)
						{
							return true;
						}
						return false;
					}
				}

				return true;

				#endregion
			}

			return false;
		}

		/// <summary>
		/// Each source is reparsed as "SELECT * FROM &lt;source&gt;". If that text does not parse,
		/// its nested DataSources are tried one level down through AnalyzeDataSources, which has no
		/// further fallback.
		/// </summary>
		private void AnalyzeComplexDataSources(IEnumerable<ComplexDataSource> dataSources)
		{
			foreach (var complexDataSource in dataSources)
			{
				m_fromStarColumnToken = null;

				var fromParsedStatement = GrammarParserHelper.ParseWholeText(GenerateSelectTextForTableSource(complexDataSource));

				if (fromParsedStatement != null)
				{
					ProcessTableSource(fromParsedStatement, false);
				}
				else if (complexDataSource.DataSources.Count > 0)
				{
					AnalyzeDataSources(complexDataSource.DataSources);
				}
			}
		}

		private void AnalyzeDataSources(IEnumerable<SplitByStatement.DataSource> dataSources)
		{
			foreach (var dataSource in dataSources)
			{
				m_fromStarColumnToken = null;

				var fromParsedStatement = GrammarParserHelper.ParseWholeText(GenerateSelectTextForTableSource(dataSource));

				if (fromParsedStatement != null)
				{
					ProcessTableSource(fromParsedStatement, false);
				}
			}
		}

		/// <summary>
		/// Columns1 and Columns2 are analysed independently and the list with more recognised
		/// columns wins; on a tie Columns1 is used. A null clause gives an empty list.
		/// </summary>
		private static List<SelectedColumn> AnalyzeSelectedColumns(SelectListClause selectListClause)
		{
			if (selectListClause == null)
			{
				return new List<SelectedColumn>();
			}

			var result = AnalyzeSelectedColumns(selectListClause.Columns1);
			var resultPadded = AnalyzeSelectedColumns(selectListClause.Columns2);

			if (result.Count < resultPadded.Count)
			{
				return resultPadded;
			}

			return result;
		}

		/// <summary>
		/// Each column's terminals are reparsed as "SELECT &lt;terminals&gt;". Columns that fail to
		/// parse or have no select element are dropped, so the result can be shorter than the
		/// input.
		/// </summary>
		private static List<SelectedColumn> AnalyzeSelectedColumns(IEnumerable<Statement> columns)
		{
			var result = new List<SelectedColumn>();
			foreach (var column in columns)
			{
				var selectColumnsParsedStatement = GrammarParserHelper.ParseWholeText(GenerateSelectTextForColumns(column.Terminals));

				if (selectColumnsParsedStatement != null)
				{
					var selectedColumn = FindColumn(selectColumnsParsedStatement);

					if (selectedColumn != null)
					{
						result.Add(selectedColumn);
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Treats the CTE body as a derived table named after the alias, so ProcessTableSource
		/// handles it like a FROM source, with isWithExpression set.
		/// </summary>
		private void AnalyzeWithExpression(Statement selectStatement, string aliasName)
		{
			var fromParsedStatement = GrammarParserHelper.ParseWholeText(GenerateSelectTextForWithExpression(selectStatement, aliasName));

			if (fromParsedStatement != null)
			{
				ProcessTableSource(fromParsedStatement, true);
			}
		}

		/// <summary>
		/// With a parser stack, the name comes from the first multipartObjectName token on the
		/// stack: the first and last non-comment tokens of its tableOrViewName joined by ".". The
		/// clause terminals are then ignored. Without a stack, the terminal texts are concatenated,
		/// e.g. "dbo", ".", "t" gives "dbo.t". A null clause or one without terminals gives null.
		/// </summary>
		private static ObjectName ConvertTargetTableClauseToObjectName(Statement targetTableClause, ParserStack parserStack)
		{
			if (targetTableClause == null)
			{
				return null;
			}

			var tokensCount = targetTableClause.Terminals.Count;
			if (tokensCount == 0)
			{
				return null;
			}
		
			var mergeTableName = string.Empty;
			if (parserStack != null)
			{
				var tokens = GrammarParserHelper.GetTokensFromStack(parserStack, parserStack.Tokens.Count());
				foreach (var objectTokenName in tokens)
				{
					if (objectTokenName.AsNonterminal != null && objectTokenName.AsNonterminal.Symbol.Index == (int)SqlConstants.WordIndexes2008.multipartObjectName)
					{
						var id = objectTokenName.AsNonterminal.FindToken((int)SqlConstants.WordIndexes2008.tableOrViewName);
						try
						{
							// If tableOrViewName is missing or lacks tokens this throws, and the
							// catch retries with the sysName child.
							mergeTableName = id.AsNonterminal.FirstTokenNonComment.Text + "." + id.AsNonterminal.LastTokenNonComment.Text;
							break;
						}
						catch
						{
							id = objectTokenName.AsNonterminal.FindToken((int)SqlConstants.WordIndexes2008.sysName);
							mergeTableName = id.AsNonterminal.FirstTokenNonComment.Text + "." + id.AsNonterminal.LastTokenNonComment.Text;
							break;
						}
					}
				}
				 
				return new ObjectName(mergeTableName);
			}
			
			foreach (TerminalToken terminal in targetTableClause.Terminals)
			{
				mergeTableName += terminal.Text;
			}

			return new ObjectName(mergeTableName);
		}

		/// <summary>
		/// The reparsed column text is searched for its select element, and the alias
		/// (optionalAlias, then versionSpecificAlias2008 or sysName) is recorded when present. A
		/// SelectedColumn is returned even without an alias or expression; null comes back only
		/// when no select element exists.
		/// </summary>
		private static SelectedColumn FindColumn(NonterminalToken root)
		{
			Token selectColumnsToken = root.FindToken((int)SqlConstants.WordIndexes2008.selectElementsListStar);
			if (selectColumnsToken == null)
			{
				return null;
			}

			var selectedColumn = new SelectedColumn();

			var columnAlias = selectColumnsToken.AsNonterminal.FindTokenNonRecursive((int)SqlConstants.WordIndexes2008.optionalAlias)?.AsNonterminal.FindTokenNonRecursive(
				(int)SqlConstants.WordIndexes2008.versionSpecificAlias2008, (int)SqlConstants.WordIndexes2008.sysName);

			if (columnAlias != null)
			{
				selectedColumn.ColumnAlias = columnAlias.Text;
			}

			Token columnExpression = selectColumnsToken.AsNonterminal.FindTokenNonRecursive((int)SqlConstants.WordIndexes2008.expression2008);
			if (columnExpression == null)
			{
				return selectedColumn;
			}

			// Path from the expression down to a plain name; a node with more than one child
			// anywhere along it stops the match.
			var singleChildTokens = new[] { (int)SqlConstants.WordIndexes2008.simpleExpression, (int)SqlConstants.WordIndexes2008.divExprPart2SimpleExpr,
				(int)SqlConstants.WordIndexes2008.primaryExpressionWithoutCaseAndGroup, (int)SqlConstants.WordIndexes2008.simpleObjectName,
				(int)SqlConstants.WordIndexes2008.sysName };
			var columnToken = FindTokenInSingleChildTree(columnExpression, singleChildTokens);
			if (columnToken == null)
			{
				return selectedColumn;
			}

			var objectName = ObjectName.GetObjectName(columnToken);
			objectName.MoveRight();

			return selectedColumn;
		}

		/// <summary>
		/// Descends one listed id per step and fails as soon as the current node has more than one
		/// child or the next id is not a direct child. A chain of single children from
		/// expression2008 down to sysName returns the sysName node. The children of the final token
		/// are not checked.
		/// </summary>
		private static Token FindTokenInSingleChildTree(Token parent, IEnumerable<int> itemIds)
		{
			Token token = parent;

			foreach (int itemId in itemIds)
			{
				if (token.AsNonterminal.Tokens.Length > 1)
				{
					return null;
				}

				token = token.AsNonterminal.FindTokenNonRecursive(itemId);

				if (token == null)
				{
					return null;
				}
			}

			return token;
		}

		/// <summary>
		/// SelectedColumns are set before the FROM sources are added.
		/// </summary>
		private void GenerateColumnPickerForSelectHints(SelectStatement selectStatement)
		{
			AliasHints.SelectedColumns = AnalyzeSelectedColumns(selectStatement.SelectList as SelectListClause);

			ProcessFromClause(selectStatement.FromClause as FromClause);
		}

		/// <summary>
		/// For each CTE with a readable alias, an explicit column list is collected by
		/// GetColumnNames; otherwise the body is analysed as a derived table. Only explicit column
		/// lists go through AddWithAlias, possibly more than once for one CTE.
		/// </summary>
		private void GenerateHintForWithAliases(WithStatement with)
		{
			if (with.CommonTableExpressions == null)
			{
				return;
			}

			foreach (Statement omittedExpression in with.CommonTableExpressions.GetChilds())
			{
				var cte = omittedExpression as CommonTableExpression;
				if (cte != null)
				{
					ObjectName alias = null;
					List<string> columns = null;
					if (cte.Alias != null && cte.Alias.Terminals.Count > 0)
					{
						alias = GetDestinationObjectName(cte.Alias);
					}

					if (alias != null)
					{
						if (cte.Columns != null && cte.Columns.Terminals.Count > 0)
						{
							columns = GetColumnNames(cte.Columns);
						}
						else if ((cte.SelectStatement != null && cte.SelectStatement.Terminals.Count > 0))
						{
							AnalyzeWithExpression(cte.SelectStatement, alias.Name);
						}

						if (columns != null && columns.Count > 0)
						{
							// This return leaves the whole method, so later CTEs in the same WITH
							// are not processed.
							if (cte.SelectStatement == null)
							{
								return;
							}
							
							var childs = cte.SelectStatement.GetChilds();

							var withInBrackets = false;
							// True when the actual location lies inside the bracketed CTE body.
							if (cte.SelectStatementWitBrackets != null &&
							    TerminalsHelper.IsLocationWithinStatement(cte.SelectStatementWitBrackets, cte.SelectStatementWitBrackets.Terminals,
								    cte.SelectStatementWitBrackets.SplitByGoResult.ActualLocation))
							{
								withInBrackets = true;
							}

							foreach (Statement child in childs)
							{
								// Adds the alias once for each union branch that starts before the
								// actual location, so several earlier branches add it several
								// times.
								if (cte.SelectStatement.IsUnion(child) && child.SplitByGoResult.ActualLocation > child.BeginLocation)
								{
									AliasHints.AddWithAlias(alias, columns);
								}
							}

							// The alias is also added for a top-level CTE when the location is
							// outside its bracketed body.
							if (!withInBrackets && cte.CurrentLevel == 0)
							{
								AliasHints.AddWithAlias(alias, columns);
							}
						}
					}
				}
			}
		}

		private static string GenerateSelectTextForColumns(IEnumerable<TerminalToken> tokens)
		{
			var builder = new StringBuilder();
			builder.Append("SELECT ");

			foreach (TerminalToken terminalToken in tokens)
			{
				builder.AppendFormat("{0} ", terminalToken.Text);
			}

			return builder.ToString();
		}

		/// <summary>
		/// For a join, only the joined-in source is rendered. Tokens are space-separated, e.g.
		/// "dbo", ".", "t", "x" gives "SELECT * FROM dbo . t x ". Returns an empty string when
		/// there is no source or no terminals.
		/// </summary>
		private static string GenerateSelectTextForTableSource(Statement complexDataSource)
		{
			var builder = new StringBuilder();
			builder.Append("SELECT * FROM ");

			var joinDataSource = complexDataSource as JoinDataSource;
			var source = joinDataSource != null ? joinDataSource.JoinedDatasource : complexDataSource;

			if (source == null || source.Terminals == null)
			{
				return string.Empty;
			}

			foreach (TerminalToken terminalToken in source.Terminals)
			{
				builder.AppendFormat("{0} ", terminalToken.Text);
			}

			return builder.ToString();
		}

		/// <summary>
		/// Wraps the CTE body as a derived table: "SELECT * FROM ( &lt;tokens&gt; ) AS
		/// &lt;alias&gt;".
		/// </summary>
		private static string GenerateSelectTextForWithExpression(Statement selectStatement, string aliasName)
		{
			var builder = new StringBuilder();
			builder.Append("SELECT * FROM (");

			if (selectStatement == null || selectStatement.Terminals == null)
			{
				return string.Empty;
			}

			foreach (TerminalToken terminalToken in selectStatement.Terminals)
			{
				var lastTerminalToken = selectStatement.Terminals.Last();
				// Stops at the first "union" (any case) only when the body ends in a UNION
				// keyword; e.g. "select a from t union" with alias c gives "SELECT * FROM (select
				// a from t ) AS c". Otherwise all tokens, inner UNIONs included, are kept.
				if (terminalToken.Text.ToLower() == "union" && lastTerminalToken.Symbol.Index == (int)SqlConstants.WordIndexes2008.unionKw)
				{
					break;
				}
				builder.AppendFormat("{0} ", terminalToken.Text);
			}

			builder.AppendFormat(") AS {0}", aliasName);

			return builder.ToString();
		}

		/// <summary>
		/// Takes the first terminal at the start and after each comma, passed through
		/// StringHelper.UnquoteObjectName; any further terminals before the next comma are ignored.
		/// Example: terminals "a", ",", "b" give a and b.
		/// </summary>
		private static List<string> GetColumnNames(Statement columns)
		{
			var result = new List<string>();

			var hasToGetColumn = true;
			foreach (var columnTerminalToken in columns.Terminals)
			{
				if (columnTerminalToken.Symbol.Index == (int)SqlConstants.SpecialTerminals.Comma)
				{
					hasToGetColumn = true;
				}
				else if (hasToGetColumn)
				{
					result.Add(StringHelper.UnquoteObjectName(columnTerminalToken.Text));
					hasToGetColumn = false;
				}
			}

			return result;
		}

		private static ObjectName GetDestinationObjectName(Statement updateDestination)
		{
			//helper that checks if the update destination statement has "WITH(" part, in which case we want it removed			
			var builder = new StringBuilder();
			var containsWithOptionsDefined = false;
			//Now loop through all terminal tokens until "WITH" is found 
			foreach (var terminalToken in updateDestination.Terminals)
			{
				// Equal, open parenthesis, query and close paren tokens are dropped. The
				// withTableHints token ends the scan and is not appended itself, so terminals dbo,
				// ., t followed by it give "dbo.t".
				switch (terminalToken.Symbol.Index)
				{
					case (int)SqlConstants.WordIndexes2008.withTableHints:
						containsWithOptionsDefined = true;
						break;
					case (int)SqlConstants.SpecialTerminals.Equal:
						break;
					case (int)SqlConstants.SpecialTerminals.OpenParenthesis:
						break;
					case (int)SqlConstants.WordIndexes2008.query:
						break;
					case (int)SqlConstants.WordIndexes2008.closeParen:
						break;
					default:
						builder.Append(terminalToken.Text);
						break;
				}
				//if this is the case, then stop adding the string builder; we have the entire destination object name
				//minus the "WITH(" part
				if (containsWithOptionsDefined)
				{
					break;
				}
			}
			//if string builder content is not empty, then return the correct destination object name
			if (builder.Length > 0)
			{
				return new ObjectName(builder.ToString());
			}
			return null;
		}

		private void ProcessDestinationClause(Statement destination, IEnumerable<string> aliases)
		{
			ProcessDestinationClause(GetDestinationObjectName(destination), aliases);
		}

		/// <summary>
		/// Registers the destination with its aliases, then keeps it as m_indefiniteDs only when it
		/// has no schema, database or server part. A null name clears m_indefiniteDs and adds
		/// nothing.
		/// </summary>
		private void ProcessDestinationClause(ObjectName objectName, IEnumerable<string> aliases)
		{
			m_indefiniteDs = objectName;

			if (m_indefiniteDs == null)
			{
				return;
			}

			AliasHints.AddDestinationDs(m_indefiniteDs, aliases);

			if (!string.IsNullOrEmpty(m_indefiniteDs.SchemaName) ||
			    !string.IsNullOrEmpty(m_indefiniteDs.DatabaseName) ||
			    !string.IsNullOrEmpty(m_indefiniteDs.ServerName))
			{
				m_indefiniteDs = null;
			}
		}

		private void ProcessFromClause(FromClause fromClause)
		{
			if (fromClause == null)
			{
				return;
			}

			AnalyzeComplexDataSources(fromClause.DataSources);
		}

		/// <summary>
		/// The alias list is the first terminal of the table alias clause, plus INSERTED and
		/// DELETED in OUTPUT contexts. Unlike ProcessDestinationClause, only schema and database
		/// are checked, and a null name leaves m_indefiniteDs unchanged.
		/// </summary>
		private void ProcessMergeIntoClause(IntoClause intoClause, ParserStack parserStack)
		{
			if (intoClause == null)
			{
				return;
			}

			var objectName = ConvertTargetTableClauseToObjectName(intoClause.TargetTableClause, parserStack);

			if (objectName == null)
			{
				return;
			}

			var tableAliasClause = intoClause.TableAliasClause;
			var aliasList = new List<string>();
			if (tableAliasClause != null)
			{
				aliasList.Add(tableAliasClause.Terminals[0].Text);
			}

			if (IsOutputClause)
			{
				aliasList.AddRange(new[] {"INSERTED", "DELETED"});
			}

			AliasHints.AddDestinationDs(objectName, aliasList);

			if (string.IsNullOrEmpty(objectName.SchemaName) && string.IsNullOrEmpty(objectName.DatabaseName))
			{
				m_indefiniteDs = objectName;
			}
			else
			{
				m_indefiniteDs = null;
			}
		}

		private void ProcessMergeUsingClause(UsingClause usingClause)
		{
			var ds = usingClause?.Datasource;
			if (ds != null)
			{
				AnalyzeComplexDataSources(new[] {ds});
			}
		}

		/// <summary>
		/// Finds the star select element of the synthetic SELECT and the sysName token under it. It
		/// then passes the first data-source-list or join node found, with the current field state,
		/// to AliasHints. Nothing is added if the star element, its sysName or that node is
		/// missing. isWithExpression routes CTE bodies to AddWithProcessingItems.
		/// </summary>
		private void ProcessTableSource(NonterminalToken root, bool isWithExpression)
		{
			Token fromClause = root.FindToken((int) SqlConstants.WordIndexes2008.selectElementsListStar);
			if (fromClause == null)
				return;

			m_fromStarColumnToken = fromClause.AsNonterminal.FindToken((int) SqlConstants.WordIndexes2008.sysName);
			if (m_fromStarColumnToken == null)
				return;

			var singleChildTokens = new[]
			{
				(int) SqlConstants.WordIndexes2008.dataSourceList,
				(int) SqlConstants.WordIndexes2008.multipartTableDataSourceList2000, //cross apply and outer apply
				(int) SqlConstants.WordIndexes2008.multipartDataSource,
				(int) SqlConstants.WordIndexes2008.fullJoinedTable,
				(int) SqlConstants.WordIndexes2008.leftJoinedTable,
				(int) SqlConstants.WordIndexes2008.innerJoinedTable
			};
			Token expressionToken = root.FindToken(singleChildTokens);

			if (expressionToken != null)
			{
				if (isWithExpression)
				{
					AliasHints.AddWithProcessingItems(expressionToken.AsNonterminal, m_fromStarColumnToken, m_indefiniteDs, m_withProcessing, m_generateOnlyDestinationDs, m_generateHintsForStatement, m_queryLevel);
					return;
				}

				AliasHints.AddProcessingItems(expressionToken.AsNonterminal, m_fromStarColumnToken, m_indefiniteDs, m_withProcessing, m_generateOnlyDestinationDs, m_generateHintsForStatement, m_queryLevel);
			}
		}

		#endregion
	}
}
