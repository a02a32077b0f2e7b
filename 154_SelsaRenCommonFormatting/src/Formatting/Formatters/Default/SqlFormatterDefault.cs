using System;
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Default
{
	/// <summary>
	/// SQL formatter class which takes care of default SQL formatting
	/// </summary>
	internal class SqlFormatterDefault : Formatter
	{
		/// <summary>
		/// The bracket terminals
		/// </summary>
		private static readonly BitSet s_bracketTerminals = new BitSet(new[] { (int)TerminalTokenSymbol.LeftParenthesis, (int)TerminalTokenSymbol.RightParenthesis });

		/// <summary>
		/// The start list terminals
		/// </summary>
		private static readonly BitSet s_startListTerminals = new BitSet(new[] { (int)TerminalTokenSymbol.Costfigure, (int)TerminalTokenSymbol.From, (int)TerminalTokenSymbol.Comma });

		/// <summary>
		/// The is first statement
		/// </summary>
		private readonly bool m_isFirstStatement;
		/// <summary>
		/// The is previous statement semicolon
		/// </summary>
		private readonly bool m_isPreviousStatementSemicolon;
		/// <summary>
		/// The is split by statements
		/// </summary>
		private readonly bool m_isSplitByStatements;

		/// <summary>
		/// Initializes a new instance of the <see cref="SqlFormatterDefault"/> class.
		/// </summary>
		/// <param name="isSplitByStatements">if set to <c>true</c> [is split by statements].</param>
		/// <param name="isPreviousStatementSemicolon">if set to <c>true</c> [is previous statement semicolon].</param>
		/// <param name="isFirstStatement">if set to <c>true</c> [is first statement].</param>
		/// <param name="options">The options.</param>
		/// <param name="logger">The logger.</param>
		public SqlFormatterDefault(bool isSplitByStatements, bool isPreviousStatementSemicolon, bool isFirstStatement, FormattingOptions options, FormattingLogger logger)
			: base(options, logger)
		{
			m_isSplitByStatements = isSplitByStatements;
			m_isPreviousStatementSemicolon = isPreviousStatementSemicolon;
			m_isFirstStatement = isFirstStatement;
		}

		/// <summary>
		/// Override this method in descendant class to perform formatting for token.
		/// </summary>
		/// <param name="token">Token being formatting</param>
		/// <param name="formattingContext">Formatting context</param>
		public override void Format(Token token, FormattingContext formattingContext)
		{
			if (token == null)
			{
				return;
			}

			string precedingGarbageText = null;
			// For the first statement, the leading whitespace is reduced to its line break before
			// default formatting runs and that text is reapplied afterwards, so formatting cannot
			// add space before the script's first token.
			TerminalToken leftmostTerminal = token.AsNonterminal.LeftmostTerminal;
			if (leftmostTerminal != null && m_isFirstStatement)
			{
				leftmostTerminal.PrecedingGarbage.ClearExceptLineBreak();
				precedingGarbageText = leftmostTerminal.PrecedingGarbage.Text;
			}

			bool processDefaultGarbage = true;
			RunDefaultFormatting(token, ref processDefaultGarbage);

			// Other statements keep whatever leading garbage default formatting produced; it is
			// read back only to be rewritten through GarbageManager below.
			if (leftmostTerminal != null && !m_isFirstStatement)
			{
				precedingGarbageText = leftmostTerminal.PrecedingGarbage.Text;
			}

			// Null here means no leftmost terminal exists, so there is nothing to reapply; this
			// also keeps leftmostTerminal non-null below.
			if (precedingGarbageText == null)
			{
				return;
			}

			// A statement that starts with a semicolon gets it attached directly to the preceding
			// text.
			if (leftmostTerminal.Symbol.Index == (int)TerminalTokenSymbol.SemiColon)
			{
				GarbageManager.ClearPrecedingGarbage(leftmostTerminal, new DefaultChangeGarbageDescription());
			}
			else
			{
				GarbageManager.SetPrecedingGarbage(leftmostTerminal, precedingGarbageText, new DefaultChangeGarbageDescription());
			}
		}

		/// <summary>
		/// Returns a <see cref="System.String" /> that represents this instance.
		/// </summary>
		/// <returns>
		/// A <see cref="System.String" /> that represents this instance.
		/// </returns>
		public override string ToString()
		{
			return string.Format(
				System.Globalization.CultureInfo.InvariantCulture,
				"{0} with params: isSplitByStatements = [{1}], isPreviousStatementSemicolon = [{2}]",
				base.ToString(),
				m_isSplitByStatements,
				m_isPreviousStatementSemicolon);
		}

		/// <summary>
		/// Clears the garbage before terminal.
		/// </summary>
		/// <param name="terminalToken">The terminal token.</param>
		private static void ClearGarbageBeforeTerminal(TerminalToken terminalToken)
		{
			// EXCEPT directly under a query expression or term may keep its line break, so set
			// operations stay on separate lines.
			if (terminalToken.Symbol.Index == (int)TerminalTokenSymbol.Except && terminalToken.Parent != null &&
				((terminalToken.Parent.Symbol.Index == (int)NonterminalTokenSymbol.Query_expression) ||
				(terminalToken.Parent.Symbol.Index == (int)NonterminalTokenSymbol.Query_term)))
			{
				GarbageManager.ClearTerminalGarbageExceptLineBreak(terminalToken, new DefaultChangeGarbageDescription());
				return;
			}

			// A statement-opening terminal outside a subquery is forced onto a new line; inside a
			// subquery it is pulled tight to the opening parenthesis.
			if (!terminalToken.IsComment && SqlFormatterHelper.IsFirstTerminalInStatement(terminalToken))
			{
				if (SqlFormatterHelper.IsInSubQuery(terminalToken))
				{
					GarbageManager.ClearTerminalGarbage(terminalToken, new DefaultChangeGarbageDescription());
				}
				else
				{
					GarbageManager.ClearTerminalGarbageExceptLineBreak(terminalToken, new DefaultChangeGarbageDescription());
					GarbageManager.ShiftNonCommentTokenOnNewLine(terminalToken, new DefaultChangeGarbageDescription());
				}
			}
			else
			{
				GarbageManager.ClearTerminalGarbage(terminalToken, new DefaultChangeGarbageDescription());
			}
		}

		/// <summary>
		/// Determines whether [is start of schema statement body] [the specified statement token].
		/// </summary>
		/// <param name="statementToken">The statement token.</param>
		/// <returns>
		///   <c>true</c> if [is start of schema statement body] [the specified statement token]; otherwise, <c>false</c>.
		/// </returns>
		private static bool IsStartOfSchemaStatementBody(Token statementToken)
		{
			// Only a statement with no earlier non-comment sibling can open a schema statement
			// body.
			if (statementToken.PreviousNonComment() != null)
			{
				return false;
			}

			Token parent = statementToken.Parent;
			if (parent == null || (parent.Symbol.Index != (int)NonterminalTokenSymbol.Ddl_body))
			{
				return false;
			}

			parent = parent.Parent;
			return parent != null && parent.Symbol.Index == (int)NonterminalTokenSymbol.Schema_statement;
		}

		/// <summary>
		/// Logs the finish.
		/// </summary>
		/// <param name="methodName">Name of the method.</param>
		/// <param name="token">The token.</param>
		/// <param name="originalTokenText">The original token text.</param>
		[System.Diagnostics.Conditional("TRACE")]
		private void LogFinish(string methodName, Token token, string originalTokenText)
		{
			// Conditional on TRACE, so calls vanish from builds without that symbol; no side
			// effects may be added here.
			if (!m_logger.IsEnabled)
			{
				return;
			}
		}

		/// <summary>
		/// Logs the start.
		/// </summary>
		/// <param name="methodName">Name of the method.</param>
		/// <param name="token">The token.</param>
		/// <param name="originalTokenText">The original token text.</param>
		[System.Diagnostics.Conditional("TRACE")]
		private void LogStart(string methodName, Token token, ref string originalTokenText)
		{
			if (!m_logger.IsEnabled)
			{
				return;
			}

			// Snapshot is taken before edits so the finish log can compare against it.
			originalTokenText = token.TextWithGarbage;
		}

		/// <summary>
		/// Processes the preceding garbage after AS clause.
		/// </summary>
		/// <param name="token">The token.</param>
		private static void ProcessAsClauseGarbage(Token token)
		{
			// The AS parent decides which side receives the space: inside an omittable-AS clause
			// the space goes before, otherwise after.
			if ((token.Parent != null) && (token.Parent.Symbol.Index == (int)NonterminalTokenSymbol.As_can_be_omitted_clause))
			{
				//After id that AS expression is applied
				//to, there must be a space. This will force
				//SELECT (Col1*Col2) AS total
				//into
				//SELECT (Col1*Col2) AS total
				GarbageManager.SetPrecedingGarbage(token, " ", new DefaultChangeGarbageDescription());
			}
			else
			{
				//Between AS and id that AS expression is applied
				//to, there must be a space. This will force
				//SELECT (Col1*Col2) AS total
				//into
				//SELECT (Col1*Col2) AS total
				GarbageManager.SetFollowingGarbage(token, " ", new DefaultChangeGarbageDescription());
			}

			// The set-operator checks below read token.Parent, so a parentless AS stops after the
			// spacing step.
			if (token.Parent == null)
			{
				return;
			}

			var nextToAs = token.Next;

			//Shift operator SET on new line if it is not already on new line
			if (((token.Parent.Symbol.Index) == (int)NonterminalTokenSymbol.Set_operator ||
				token.Parent.Symbol.Index == (int)NonterminalTokenSymbol.Set_operands ||
				token.Parent.Symbol.Index == (int)NonterminalTokenSymbol.Set_column ||
				token.Parent.Symbol.Index == (int)NonterminalTokenSymbol.Set_target ||
				token.Parent.Symbol.Index == (int)NonterminalTokenSymbol.Set_operands_FOR ||
				token.Parent.Symbol.Index == (int)NonterminalTokenSymbol.Set_operands_WHILE)
				&& nextToAs != null && !nextToAs.PrecedingGarbage.IsContainLineBreak())
			{
				GarbageManager.ShiftTokenOnNewLine(nextToAs, new DefaultChangeGarbageDescription());
			}
		}

		/// <summary>
		/// Processes the garbage around first token in statement.
		/// </summary>
		/// <param name="token">The token.</param>
		private static void ProcessFirstStatementToken(Token token)
		{
			// Passing true lets an existing line break count, so only leading spaces are trimmed
			// instead of adding a second break.
			if (SqlFormatterHelper.IsTokenOnNewLine(token, true))
			{
				GarbageManager.ClearExceptLineBreak(token, new DefaultChangeGarbageDescription());
				return;
			}

			GarbageManager.ShiftTokenOnNewLine(token, new DefaultChangeGarbageDescription());
		}

		/// <summary>
		/// Processes the FROM clause
		/// </summary>
		/// <param name="token">Token to process.</param>
		private void ProcessFromClause(NonterminalToken token)
		{
			var originalTokenText = string.Empty;
			if (m_logger.IsEnabled)
			{
				originalTokenText = token.TextWithGarbage;
			}

			// Default spacing is applied first; the loop then overrides spacing around FROM,
			// commas and comments.
			ProcessTokenDefaultGarbageInitialization(token, null);

			// all commas having any start_list token as parent must be on the same line 
			// as comma itself, and following token must be on a new line.
			IEnumerable<TerminalToken> itrFroms = token.FindTokens(s_startListTerminals);
			foreach (TerminalToken tokenFrom in itrFroms)
			{
				// Commas outside table name lists and commented start lists are left to default
				// formatting.
				if (tokenFrom.Symbol.Index == (int)TerminalTokenSymbol.Comma &&
					tokenFrom.Parent != null &&
					tokenFrom.Parent.Symbol.Index != (int)NonterminalTokenSymbol.Table_name_list &&
					tokenFrom.Parent.Symbol.Index != (int)NonterminalTokenSymbol.Start_list_with_comment)
				{
					continue;
				}

				TerminalToken nextTerminal = tokenFrom.AsTerminal.NextTerminal;
				TerminalToken nextTerminalNonComment = tokenFrom.AsTerminal.NextTerminalNonComment;

				if (tokenFrom.Symbol.Index == (int)TerminalTokenSymbol.From && nextTerminalNonComment != null)
				{
					GarbageManager.SetPrecedingGarbage(nextTerminalNonComment, " ", new DefaultChangeGarbageDescription());
				}

				// A comment right after FROM or a comma stays on the same line, one space away.
				if (nextTerminal != null && nextTerminal.IsComment)
				{
					GarbageManager.ClearTerminalGarbage(nextTerminal, new DefaultChangeGarbageDescription());
					GarbageManager.SetPrecedingGarbage(nextTerminal, " ", new DefaultChangeGarbageDescription());
				}

				if (tokenFrom.Symbol.Index == (int)TerminalTokenSymbol.Comma)
				{
					GarbageManager.ClearTerminalGarbage(tokenFrom, new DefaultChangeGarbageDescription());
					GarbageManager.SetPrecedingGarbage(tokenFrom, " ", new DefaultChangeGarbageDescription());

					// Stepping back to the previous non-comment terminal and then forward finds a
					// comment sitting between it and the comma, which is pulled onto the same line
					// too.
					TerminalToken terminalToken = tokenFrom.PreviousTerminalNonComment;
					terminalToken = terminalToken != null ? terminalToken.NextTerminal : null;
					if (terminalToken != null && terminalToken.IsComment)
					{
						GarbageManager.ClearTerminalGarbage(terminalToken, new DefaultChangeGarbageDescription());
						GarbageManager.SetPrecedingGarbage(terminalToken, " ", new DefaultChangeGarbageDescription());
					}
				}
			}
		}

		/// <summary>
		/// Processes the default garbage in nonterminal token.
		/// </summary>
		/// <param name="token">Nonterminal token to process.</param>
		/// <param name="processDefaultGarbage">if set to <c>true</c> [process default garbage].</param>
		/// <returns><c>true</c> if token is processed and child tokens shouldn't be processed; otherwise <c>false</c> </returns>
		private bool ProcessNonterminalToken(Token token, ref bool processDefaultGarbage)
		{
			var originalTokenText = string.Empty;
			if (m_logger.IsEnabled)
			{
				originalTokenText = token.TextWithGarbage;
			}

			bool result = false;
			switch (token.Symbol.Index)
			{
				// Each child is processed with its own copy of the flag, so one child turning it
				// off does not affect its siblings.
				case (int)NonterminalTokenSymbol.Ddl_body_list:	// This is a special case should be handled separately.
					{
						for (int index = 0; index < token.AsNonterminal.Tokens.Length; index++)
						{
							bool processGarbage = processDefaultGarbage;
							ProcessNonterminalToken(token.AsNonterminal.Tokens[index], ref processGarbage);
						}
					}
					break;

				case (int)NonterminalTokenSymbol.Sql_statement:
				case (int)NonterminalTokenSymbol.Variable_assignment:
					ProcessTokenStatement(token);
					break;

				case (int)NonterminalTokenSymbol.Grouping_set_list:
					ProcessTokenGroupingSetList(token);
					break;

				case (int)NonterminalTokenSymbol.Object_name:
				case (int)NonterminalTokenSymbol.Function_name:
					ProcessTokenObjectName(token);
					// Returning true stops RunDefaultFormatting from descending into the children,
					// whose spacing is already set.
					result = true;
					break;

				case (int)NonterminalTokenSymbol.Squared_bracket_delimited_name:
					{
						ProcessTokenDefaultGarbageInitialization(token, s_bracketTerminals);
						result = true;
					}
					break;

				case (int)NonterminalTokenSymbol.Query_specification:
				case (int)NonterminalTokenSymbol.Query_specification_FOR:
				case (int)NonterminalTokenSymbol.With_expression_statement:
					TerminalToken leftmostTerminal = token.AsNonterminal.LeftmostTerminalNonComment;
					if (leftmostTerminal != null)
					{
						ProcessFirstStatementToken(leftmostTerminal);
					}

					if (processDefaultGarbage)
					{
						ProcessTokenDefaultGarbageInitialization(token, null);
					}
					result = true;
					break;

				case (int)NonterminalTokenSymbol.From_clause:
					ProcessFromClause(token.AsNonterminal);
					// Resetting to true lets FROM children be processed with default garbage even
					// if an ancestor had turned it off.
					processDefaultGarbage = true;
					break;

				case (int)NonterminalTokenSymbol.Option_list_using_CNN:
					// When the parent begins with USING, the option list starts on its own line.
					if (token.Parent != null && token.Parent.LeftmostTerminalNonComment.Symbol.Index == (int)TerminalTokenSymbol.Using)
					{
						GarbageManager.ShiftTerminalToNewLine(token.AsNonterminal.LeftmostTerminalNonComment, new DefaultChangeGarbageDescription());
					}
					break;

				// Expression and parameter lists are left untouched and their children are still
				// visited.
				case (int)NonterminalTokenSymbol.Expression_list:
				case (int)NonterminalTokenSymbol.Function_call_params:
					break;

				default:
					if (processDefaultGarbage &&
						SqlFormatterHelper.IsAppliedDefaultFormat(token, m_options))
					{
						//All child tokens are in the same line. In this way, complex expression
						//ConvertedCol * 1.10 + 1.2 
						//will preserve original formatting
						ProcessTokenDefaultGarbageInitialization(token, null);
						// Clearing the flag stops descendants from reprocessing a subtree already
						// formatted as one unit.
						processDefaultGarbage = false;
					}
					break;
			}

			return result;
		}

		/// <summary>
		/// Processes the object name.
		/// </summary>
		/// <param name="token">The token.</param>
		private void ProcessObjectNameInCreate(Token token)
		{
			if (token.Symbol.Index != (int)NonterminalTokenSymbol.Object_name)
			{
				return;
			}

			if (token.Parent == null)
			{
				return;
			}

			if (token.Parent.Symbol.Index == (int)NonterminalTokenSymbol.Schema_name_clause)
			{
				// CREATE SCHEMA CreateSchemaWithOwner AUTHORIZATION [owner];
				return;
			}

			// CREATE PROCEDURE CreateProcedureWithDefaultOptionAndCommonAttributes 
			// CREATE FUNCTION - special case Table-Valued
			// CREATE VIEW CreateViewSingleBaseTableWithSchemaBinding
			// CREATE TYPE - special case EXTERNAL Managed = yes
			if ((token.Parent.Symbol.Name.Contains("create_") && token.Parent.Symbol.Name.Contains("_statement")) ||
				token.Parent.Symbol.Index == (int)NonterminalTokenSymbol.Drop_trigger_object)
			{
				var originalTokenText = string.Empty;

				GarbageManager.SetPrecedingGarbage(token.AsNonterminal.LeftmostTerminalNonComment, " ", new DefaultChangeGarbageDescription());
				// Both leftmost terminals get a space, so a leading comment and the first real
				// name are each separated by one space.
				GarbageManager.SetPrecedingGarbage(token.AsNonterminal.LeftmostTerminal, " ", new DefaultChangeGarbageDescription());
			}
		}

		/// <summary>
		/// Processes the terminal token.
		/// </summary>
		/// <param name="token">The token.</param>
		private void ProcessTerminalToken(Token token)
		{
			var originalTokenText = string.Empty;
			if (m_logger.IsEnabled)
			{
				originalTokenText = token.TextWithGarbage;
			}

			if (token.Symbol.Index == (int)TerminalTokenSymbol.As)
			{
				ProcessAsClauseGarbage(token);
			}
		}

		/// <summary>
		/// Processes the default garbage initialization.
		/// </summary>
		/// <param name="token">The token to format.</param>
		/// <param name="clearTerminals">The clear terminals.</param>
		private void ProcessTokenDefaultGarbageInitialization(Token token, BitSet clearTerminals)
		{
			TerminalToken leftmostTerminal = token.AsNonterminal.LeftmostTerminal;
			TerminalToken rightmostTerminal = token.AsNonterminal.RightmostTerminal;

			// A single-terminal token has no internal gaps to format.
			if (leftmostTerminal == null || leftmostTerminal == rightmostTerminal)
			{
				return;
			}

			var originalTokenText = string.Empty;
			if (m_logger.IsEnabled)
			{
				originalTokenText = token.TextWithGarbage;
			}

			// The walk starts at the second terminal, since the spacing before the first belongs
			// to the enclosing token.
			TerminalToken prevTerminal = leftmostTerminal;
			leftmostTerminal = leftmostTerminal.NextTerminal;
			while (leftmostTerminal != null && prevTerminal != rightmostTerminal)
			{
				// A comment's gap is cleared only when it follows a bracket listed in
				// clearTerminals; otherwise the text around comments is kept as it is.
				if (leftmostTerminal.IsComment)
				{
					if (clearTerminals != null && clearTerminals.GetBit(prevTerminal.Symbol.Index))
					{
						ClearGarbageBeforeTerminal(leftmostTerminal);
					}

					// Do not continue in this case, as formatting depends on whether comment is
					// first token in statement or not
				}
				else
				{
					bool editGarbage = SqlFormatterHelper.IsEditGarbageAfterComment(leftmostTerminal);
					bool clearTerminalGarbage = clearTerminals != null && clearTerminals.GetBit(leftmostTerminal.Symbol.Index);
					// Garbage after a comment is kept unless the terminal is in clearTerminals or
					// the helper requests editing, so line breaks that end comments survive.
					if (!prevTerminal.IsComment || clearTerminalGarbage || editGarbage)
					{
						ClearGarbageBeforeTerminal(leftmostTerminal);
					}

					if (SqlFormatterHelper.IsFirstTerminalInStatement(leftmostTerminal))
					{
						if (SqlFormatterHelper.IsInSubQuery(leftmostTerminal))
						{
							GarbageManager.ClearTerminalGarbage(leftmostTerminal, new DefaultChangeGarbageDescription());
						}
						else if (!leftmostTerminal.IsFirstInString)
						{
							GarbageManager.ShiftNonCommentTokenOnNewLine(leftmostTerminal, new DefaultChangeGarbageDescription());
						}
						else
						{
							GarbageManager.ClearTerminalGarbageExceptLineBreak(leftmostTerminal, new DefaultChangeGarbageDescription());
						}

						prevTerminal = leftmostTerminal;
						leftmostTerminal = leftmostTerminal.NextTerminal;
						// Statement-opening terminals skip the comma and spacing rules below.
						continue;
					}
					else
					{
						// Comma is first terminal in another terminal except case that the current terminal is in another nonterminal 
						// Example of input
						//SELECT
						//  Column1,    Comma is not first token in first line
						//  Column3
						//FROM
						//(SELECT
						//    Column2,  Comma is not first token in first line
						//    Column4
						//) B

						if (prevTerminal.Symbol.Index == (int)TerminalTokenSymbol.Comma)
						{
							// After a comma, the next item moves to a new line except in start
							// lists and cursor API lists, or inside a column name list unless the
							// comma is that list's last terminal.
							if (leftmostTerminal.Parent == null ||
								(leftmostTerminal.Parent.Symbol.Index != (int)NonterminalTokenSymbol.Start_list &&
								leftmostTerminal.Parent.Symbol.Index != (int)NonterminalTokenSymbol.Start_list_API_sp_cursor &&
								leftmostTerminal.Parent.Symbol.Index != (int)NonterminalTokenSymbol.Start_list_API_sp_cursoropen &&
								(leftmostTerminal.Parent.Symbol.Index != (int)NonterminalTokenSymbol.Column_name_list || leftmostTerminal.Parent.RightmostTerminalNonComment == prevTerminal)))
							{
								GarbageManager.ShiftTerminalToNewLine(leftmostTerminal, new DefaultChangeGarbageDescription());
							}
						}
					}

					// A space is added only where the helper requires one and the terminal is not
					// already at a line start.
					if (SqlFormatterHelper.IsRequiredGarbageBeforeTerminal2(leftmostTerminal, editGarbage && !clearTerminalGarbage) &&
						!SqlFormatterHelper.IsTokenOnNewLine(leftmostTerminal, true))
					{
						GarbageManager.SetPrecedingGarbage(leftmostTerminal, " ", new DefaultChangeGarbageDescription());
					}
				}

				// evaluates all parent of binder
				leftmostTerminal.FindParent((int)NonterminalTokenSymbol.Querystructure_term_binder_key);

				prevTerminal = leftmostTerminal;
				leftmostTerminal = leftmostTerminal.NextTerminal;
			}
		}

		/// <summary>
		/// Processes the grouping set list.
		/// </summary>
		/// <param name="token">The token.</param>
		private void ProcessTokenGroupingSetList(Token token)
		{
			var originalTokenText = string.Empty;

			Token prevToken = token.Previous;
			// The parenthesis that opens a grouping set list is attached to the preceding token.
			if (prevToken != null && prevToken.Symbol.Index == (int)TerminalTokenSymbol.LeftParenthesis)
			{
				GarbageManager.ClearPrecedingGarbage(prevToken, new DefaultChangeGarbageDescription());
			}
		}

		/// <summary>
		/// Processes the name of the token object.
		/// </summary>
		/// <param name="token">The token.</param>
		private void ProcessTokenObjectName(Token token)
		{
			var originalTokenText = string.Empty;

			TerminalToken left = token.AsNonterminal.LeftmostTerminalNonComment;
			TerminalToken leftCurrent = left;
			TerminalToken rightmost = token.AsNonterminal.RightmostTerminalNonComment;

			// The leading text of the whole name is saved before the loop clears it, then
			// restored, so only gaps inside the name are removed, e.g. "dbo . Tbl" becomes
			// "dbo.Tbl".
			string prefix = left.PrecedingGarbage.Text;
			while (leftCurrent != null)
			{
				GarbageManager.ClearTerminalGarbage(leftCurrent, new DefaultChangeGarbageDescription());
				if (leftCurrent == rightmost)
				{
					break;
				}

				leftCurrent = leftCurrent.NextTerminal;
			}

			GarbageManager.SetPrecedingGarbage(left, prefix, new DefaultChangeGarbageDescription());
			ProcessObjectNameInCreate(token);
		}

		/// <summary>
		/// Processes the token statement.
		/// </summary>
		/// <param name="token">The token.</param>
		private void ProcessTokenStatement(Token token)
		{
			var originalTokenText = string.Empty;

			TerminalToken leftmostTerminal = token.AsNonterminal.LeftmostTerminal;
			// Leading semicolons, comments and the first statement of a schema body are not moved;
			// a token already on a new line is not given a second break.
			if (leftmostTerminal != null && leftmostTerminal.Symbol.Index != (int)TerminalTokenSymbol.SemiColon &&
				!leftmostTerminal.PrecedingGarbage.IsContainLineBreak() && !leftmostTerminal.IsComment &&
				!IsStartOfSchemaStatementBody(token))
			{
				GarbageManager.ShiftTerminalToNewLine(leftmostTerminal, new DefaultChangeGarbageDescription());
			}

			TerminalToken terminalNoComment = token.AsNonterminal.LeftmostTerminalNonComment;
			if (terminalNoComment != null && terminalNoComment.Symbol.Index == (int)TerminalTokenSymbol.SemiColon)
			{
				terminalNoComment.PrecedingGarbage.Clear();
			}
		}

		/// <summary>
		/// Runs the default formatting.
		/// </summary>
		/// <param name="token">The token.</param>
		/// <param name="processDefaultGarbage">if set to <c>true</c> [process default garbage].</param>
		private void RunDefaultFormatting(Token token, ref bool processDefaultGarbage)
		{
			var originalTokenText = string.Empty;
			if (m_logger.IsEnabled)
			{
				originalTokenText = token.TextWithGarbage;
			}

			if (SqlFormatterHelper.IsNotAppliedDefaultFormat(token, m_options))
			{
				return;
			}

			if (token.IsComment)
			{
				return;
			}

			if (token.IsTerminal)
			{
				ProcessTerminalToken(token);
			}
			else
			{
				bool processChildGarbage = processDefaultGarbage;
				// Children are visited only when the nonterminal was not fully handled, and they
				// share one flag, so turning it off also affects the remaining siblings.
				if (!ProcessNonterminalToken(token, ref processChildGarbage))
				{
					for (int index = 0; index < token.AsNonterminal.Tokens.Length; index++)
					{
						RunDefaultFormatting(token.AsNonterminal.Tokens[index], ref processChildGarbage);
					}
				}
			}
		}
		/// <summary>
		/// Internal changer of garbage
		/// </summary>
		private class DefaultChangeGarbageDescription : ChangeGarbageDescription
		{
			/// <summary>
			/// Allowed change of garbage.
			/// </summary>
			/// <param name="terminal">Terminal for which to check allowed change of garbage</param>
			/// <param name="action">Change action type</param>
			/// <returns><c>true</c> if garbage is allowed to be changed; otherwise <c>false</c></returns>
			internal override bool AllowedChangeGarbage(TerminalToken terminal, ChangeGarbageAction action)
			{
				switch (action)
				{
					case ChangeGarbageAction.ClearPrecedingGarbage:
					case ChangeGarbageAction.SetPrecedingGarbage:
					case ChangeGarbageAction.ClearTerminalGarbage:
					case ChangeGarbageAction.ClearTerminalAndCommentGarbage:
						// Garbage after a comment is never changed, because it may hold the line
						// break that ends a line comment.
						return terminal.PreviousTerminal == null || !terminal.PreviousTerminal.IsComment;
					case ChangeGarbageAction.SetFollowingGarbage:
						// Following garbage is left alone when a comment comes next, so the space
						// before that comment is kept.
						return terminal.NextTerminal == null || !terminal.NextTerminal.IsComment;
					default:
						return true;
				}
			}
		}
	}
}
