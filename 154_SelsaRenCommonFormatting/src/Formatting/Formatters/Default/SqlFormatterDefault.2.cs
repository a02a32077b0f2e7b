using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Default
{
	/// <summary>
	/// Default SQL formatter
	/// </summary>
    internal class SqlFormatterDefault : Formatter
    {
		#region Constants

		/// <summary>
		/// Terminal and symbol indexes must match the grammar tables the parser was built from; a
		/// changed grammar silently breaks every comparison below.
		/// </summary>
		private const int LeftParenTerminal = 16;
		private const int RightParenTerminal = 17;
		private const int SemicolonTerminal = 25;
		private const int AsTerminal = 156;
		private const int CaseListLeadTerminal = 677;
		private const int ListBreakTerminal = 775;
		private const int AndTerminal = 876;
		private const int ListSeparatorTerminal = 1090;
		private const int StarTerminal = 1341;

		private const int AsTypeDefinitionSymbol = 1680;
		private const int QuerySpecificationNoSelectSymbol = 1681;
		private const int XmlTypeDefinitionSymbol = 1699;
		private const int CaseStatementWhenListSymbol = 1812;
		private const int ObjectReferenceSymbol = 1921;
		private const int InsertStatementSymbol = 1940;
		private const int DefineWindowClauseSymbol = 1942;
		private const int TableTypeDefinitionSymbol = 1963;
		private const int CastAsExpressionSymbol = 2008;
		private const int SelectStatementSymbol = 2127;
		private const int SelectIntoStatementSymbol = 2128;
		private const int DecConstantRangeSymbol = 2205;
		private const int OptStatementSemicolonListSymbol = 2242;
		private const int FromClauseSymbol = 2253;
		private const int CaseExpressionWhenListSymbol = 2264;
		private const int StatementSymbol = 2271;
		private const int ExpressionSymbol = 2272;
		private const int GroupingSetsSpecificationSymbol = 2300;
		private const int IdentifierSymbol = 2338;
		private const int JoinSubclauseSymbol = 2341;
		private const int ObjectNameSymbol = 2398;
		private const int ObjectNameListSymbol = 2399;
		private const int OptionalSchemaStatementsSymbol = 2461;
		private const int SchemaStatementSymbol = 2478;
		private const int SchemaStatementsTerminatorSymbol = 2484;
		private const int SelectClausesSymbol = 2485;
		private const int SubquerySymbol = 2550;
		private const int OptDecConstantRangeSymbol = 2572;
		private const int OptDecConstantSymbol = 2573;
		private const int SelectWithoutOrderSymbol = 2595;
		private const int CaseExpressionAfterCaseSymbol = 2616;
		private const int CreateAssemblyStatementSymbol = 2653;
		private const int InListSymbol = 2668;

		/// <summary>
		/// Terminals that start a new list item or condition inside a FROM clause;
		/// ProcessFromClause walks only these.
		/// </summary>
		private static readonly BitSet s_startListTerminals =
			new BitSet(new[] { ListBreakTerminal, AndTerminal, ListSeparatorTerminal });

		/// <summary>
		/// Parentheses get their preceding garbage cleared inside CASE expressions, so no space
		/// appears before or after a bracket.
		/// </summary>
		private static readonly BitSet s_bracketTerminals = new BitSet(new[] { LeftParenTerminal, RightParenTerminal });

		#endregion

		#region Class DefaultChangeGarbageDescription

		/// <summary>
		/// Change garbage description which keeps garbage next to comments, because leading
		/// and trailing comment must belong to the token which contains comment.
		/// </summary>
		private class DefaultChangeGarbageDescription : ChangeGarbageDescription
		{
			/// <summary>
			/// Checks allowed change garbage
			/// </summary>
			/// <param name="terminal">Terminal token</param>
			/// <param name="action">Change garbage action</param>
			/// <returns>True - allowed change garbage, False - not allowed</returns>
			internal override bool AllowedChangeGarbage(TerminalToken terminal, ChangeGarbageAction action)
			{
				// Only actions that clear or replace whitespace are guarded; every other action is
				// always allowed.
				switch (action)
				{
					case ChangeGarbageAction.ClearPrecedingGarbage:
					case ChangeGarbageAction.SetPrecedingGarbage:
					case ChangeGarbageAction.ClearTerminalGarbage:
					case ChangeGarbageAction.ClearTerminalAndCommentGarbage:
					{
						// If previous terminal is comment don't clear garbage
						TerminalToken prevTerminal = terminal.PreviousTerminal;
						// Whitespace after a comment stays as is, so a line comment keeps its line
						// break and a leading comment stays attached to its token.
						return (prevTerminal == null) || !prevTerminal.IsComment;
					}
					case ChangeGarbageAction.SetFollowingGarbage:
					{
						// If next terminal is comment don't clear garbage
						TerminalToken nextTerminal = terminal.NextTerminal;
						return (nextTerminal == null) || !nextTerminal.IsComment;
					}
				}
				
				return true;
			}
		}

		#endregion

		#region Fields

		private readonly bool m_isSplitByStatements;
		private readonly bool m_isPreviousStatementSemicolon;
		private readonly bool m_isFirstStatement;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="SqlFormatterDefault"/> class.
		/// </summary>
		/// <param name="isSplitByStatements"></param>
		/// <param name="isPreviousStatementSemicolon"></param>
		/// <param name="isFirstStatement"></param>
		/// <param name="options">The options.</param>
		/// <param name="logger">The logger.</param>
		public SqlFormatterDefault(
			bool isSplitByStatements,
			bool isPreviousStatementSemicolon,
			bool isFirstStatement,
			FormattingOptions options,
			FormattingLogger logger)
			: base(options, logger)
		{
			m_isSplitByStatements = isSplitByStatements;
			m_isPreviousStatementSemicolon = isPreviousStatementSemicolon;
			m_isFirstStatement = isFirstStatement;
		}

		#endregion

		#region Formatting

		/// <summary>
		/// Formatting statement
		/// </summary>
		/// <param name="token">Default base statement Token</param>
		/// <param name="formattingContext">The formatter source text.</param>
		public override void Format(
			[SuppressMessage("SonarQube", "S2479: Whitespace and control characters in string and char literals need to be explicit.",
				Justification = "GARBAGE is considered a string control character.")] Token token,
			FormattingContext formattingContext)
		{
			// Null token is a no-op so callers can pass optional subtrees without checking.
			if (token == null) return;

			string persistInitialTokenGarbage = null;
			TerminalToken firstTerminalToken = token.AsNonterminal.LeftmostTerminal;

			// For the first statement the leading whitespace is reduced to line breaks before
			// formatting, then restored afterwards so inner rules cannot move the script start.
			if (firstTerminalToken != null && m_isFirstStatement)
			{
				firstTerminalToken.PrecedingGarbage.ClearExceptLineBreak();
				persistInitialTokenGarbage = firstTerminalToken.PrecedingGarbage.Text;
			}

			bool processDefaultGarbage = true;
			RunDefaultFormatting(token, ref processDefaultGarbage);

			// For later statements the leading whitespace is captured only after formatting, so
			// any new line added by the rules is kept.
			if (firstTerminalToken != null && !m_isFirstStatement)
			{
				persistInitialTokenGarbage = firstTerminalToken.PrecedingGarbage.Text;
			}

			if (persistInitialTokenGarbage == null) return;
			
			// A statement that begins with a semicolon gets no whitespace before it, keeping the
			// semicolon glued to the previous statement.
			if (firstTerminalToken.Symbol.Index == SemicolonTerminal)
			{
				GarbageManager.ClearPrecedingGarbage(firstTerminalToken, new DefaultChangeGarbageDescription());
			}
			else
			{
				GarbageManager.SetPrecedingGarbage(firstTerminalToken, persistInitialTokenGarbage, new DefaultChangeGarbageDescription());
			}
		}

		#endregion

		#region Private methods

		private void RunDefaultFormatting(Token token, ref bool processDefaultGarbage)
		{
			// Subtrees excluded by the options are skipped whole, including all their children.
			if (SqlFormatterHelper.IsNotAppliedDefaultFormat(token, options))
			{
				return;
			}

			//nonterminal comment with 1 terminal token in terminal symbols table is garbage
			if (!token.IsComment)
			{
				if (token.IsTerminal)
				{
					ProcessTerminalToken(token);
				}
				else
				{
					// Each child recursion shares one flag, so once a default initialization ran
					// at this level its siblings do not run it again.
					bool processChildGarbage = processDefaultGarbage;
					// A true result means the nonterminal handled its whole subtree and children
					// must not be visited.
					if (!ProcessNonterminalToken(token, ref processChildGarbage))
					{
						for (int counter = 0; counter < token.AsNonterminal.Tokens.Length; counter++)
						{
							RunDefaultFormatting(token.AsNonterminal.Tokens[counter], ref processChildGarbage);
						}
					}
				}
			}
		}

		private void ProcessTerminalToken(Token token)
		{
			int terminalIndex = token.Symbol.Index;
			switch (terminalIndex)
			{
				case AsTerminal:
					ProcessAsClauseGarbage(token);
					break;
			}
		}

		/// <summary>
		/// Process AS terminal garbage 
		/// </summary>
		/// <param name="token">AS terminal token</param>
		private static void ProcessAsClauseGarbage(Token token)
		{
			// For CAST AS and CONVERT AS
			if (token.Parent != null && token.Parent.Symbol.Index == CastAsExpressionSymbol)
			{
				// Inside CAST the space goes before AS, giving "x AS int"; elsewhere the space
				// goes after AS.
				GarbageManager.SetPrecedingGarbage(token, " ", new DefaultChangeGarbageDescription());
			}
			else
			{
				GarbageManager.SetFollowingGarbage(token, " ", new DefaultChangeGarbageDescription());
			}

			// New line after AS in some parent constructs
			if (token.Parent == null) return;

			Token nextToken = token.Next;

			// In these constructs the body after AS starts on a new line, unless the source
			// already has a line break there.
			if ((token.Parent.Symbol.Index == DefineWindowClauseSymbol
				|| token.Parent.Symbol.Index == QuerySpecificationNoSelectSymbol
				|| token.Parent.Symbol.Index == InsertStatementSymbol
				|| token.Parent.Symbol.Index == AsTypeDefinitionSymbol
				|| token.Parent.Symbol.Index == TableTypeDefinitionSymbol
				|| token.Parent.Symbol.Index == XmlTypeDefinitionSymbol)
				&& nextToken != null && !nextToken.PrecedingGarbage.IsContainLineBreak())
			{
				GarbageManager.ShiftTokenOnNewLine(nextToken, new DefaultChangeGarbageDescription());
			}
		}

		/// <summary>
		/// Process default garbage for nonterminal token and its child tokens.
		/// </summary>
		/// <param name="token">Nonterminal token</param>
		/// <param name="processDefaultGarbage">True - garbage of token will be processed by default garbage rules,
		///	False - not process. Used for first token formatting.</param>
		/// <returns>True - found lower level behavior and don't process child tokens</returns>
		[SuppressMessage("SonarQube", "S1871: Branches in this switch section should not have identical implementations",
			Justification = "DefaultGarbageInitialization.")]
		[SuppressMessage("SonarQube", "S1201: Add a default case to this switch",
			Justification = "Default formatting.")]
		private bool ProcessNonterminalToken(Token token, ref bool processDefaultGarbage)
		{
			bool isStopProcessing = false;
			
			switch (token.Symbol.Index)
			{
				case SelectClausesSymbol:
					{
						//Format statement not in select statement
						var selectClause = token.AsNonterminal.Tokens;
						// Each SELECT clause is processed with its own copy of the flag, so one
						// clause turning it off does not affect the next.
						for (int clauseIndex = 0; clauseIndex < selectClause.Length; clauseIndex++)
						{
							bool processSelectClausesGarbage = processDefaultGarbage;
							ProcessNonterminalToken(selectClause[clauseIndex], ref processSelectClausesGarbage);
						}
						break;
					}
				case StatementSymbol:
				case SchemaStatementSymbol:
					ProcessTokenStatement(token);
					break;
				case GroupingSetsSpecificationSymbol:
					ProcessTokenGroupingSetList(token);
					break;
				case ObjectNameSymbol:
				case ObjectNameListSymbol:
					ProcessTokenObjectName(token);
					// Object names are formatted fully here; descending would reinsert spaces
					// between name parts.
					isStopProcessing = true;
					break;
				case CaseExpressionAfterCaseSymbol:
				{
					ProcessTokenDefaultGarbageInitialization(token, s_bracketTerminals);
					isStopProcessing = true;
					break;
				}
				case SelectStatementSymbol:
				case SelectIntoStatementSymbol:
				case SelectWithoutOrderSymbol:
					{
						TerminalToken terminal = token.AsNonterminal.LeftmostTerminalNonComment;
						if (terminal != null)
						{
							ProcessFirstStatementToken(terminal);
						}
						if (processDefaultGarbage)
						{
							ProcessTokenDefaultGarbageInitialization(token, null);
						}
						// The select statement is initialized as a whole, so its children are not
						// visited again.
						isStopProcessing = true;
					}
					break;
				case FromClauseSymbol:
					ProcessFromClause(token.AsNonterminal);
					// The FROM clause resets the flag so following siblings still get default
					// initialization.
					processDefaultGarbage = true;
					break;
				case IdentifierSymbol:
					{
						// An identifier whose parent starts with a star goes on its own line.
						if (token.Parent != null && token.Parent.LeftmostTerminalNonComment.Symbol.Index == StarTerminal)
						{
							GarbageManager.ShiftTerminalToNewLine(token.AsNonterminal.LeftmostTerminalNonComment, new DefaultChangeGarbageDescription());
						}
					}
					break;
				//ignore default initialization for all expressions and subquery tokens
				case ExpressionSymbol:
					break;
				case SubquerySymbol:
					break;
				default:
				{
					// Default initialization runs once per branch: after it runs the flag is
					// cleared so nested nonterminals keep its result.
					if (processDefaultGarbage &&
						SqlFormatterHelper.IsAppliedDefaultFormat(token, options))
					{
						ProcessTokenDefaultGarbageInitialization(token, null);
						processDefaultGarbage = false;
					}

					break;
				}
			}

			return isStopProcessing;
		}

		/// <summary>
		/// Default token formatting:
		///	- Initialize garbage for terminal/nonterminal tokens in simple clauses.
		/// ex. ORDER n BY, FROM n t1, n t2, WHERE,...
		/// - add garbage after and before - - else term
		/// ex. Column_Name n
		///	- add special garbage in subquery
		///		ex. SELECT (n SELECT)
		/// </summary>
		/// <param name="token">Nonterminal token</param>
		/// <param name="clearTerminals">Terminals whose preceding garbage is always cleared, or null.</param>
		[SuppressMessage("SonarQube", "S1201: Add a default case to this switch",
			Justification = "Default formatting.")]
		private void ProcessTokenDefaultGarbageInitialization(Token token, BitSet clearTerminals)
		{
			TerminalToken currentTerminal = token.AsNonterminal.LeftmostTerminal;
			TerminalToken endLeftmostTerm = token.AsNonterminal.RightmostTerminal;

			// Nothing to do for an empty token or one with a single terminal; the first terminal's
			// preceding whitespace is never touched here.
			if (currentTerminal == null || currentTerminal == endLeftmostTerm)
				return;

			TerminalToken previousTerminal = currentTerminal;
			currentTerminal = currentTerminal.NextTerminal;

			while (currentTerminal != null && previousTerminal != endLeftmostTerm)
			{
				if (currentTerminal.IsComment)
				{
					// if prev term is in clear terminals
					// remove trailing garbage for comment
					if (clearTerminals != null && clearTerminals.GetBit(previousTerminal.Symbol.Index))
					{
						ClearGarbageBeforeTerminal(currentTerminal);
					}
				}
				else
				{
					bool isEditGarbageAfterComment = SqlFormatterHelper.IsEditGarbageAfterComment(currentTerminal);
					bool clearPrecedingGarbage = clearTerminals != null && clearTerminals.GetBit(currentTerminal.Symbol.Index);

					// to avoid setting new line before terminal when it is after comment
					if (!previousTerminal.IsComment || clearPrecedingGarbage || isEditGarbageAfterComment)
					{
						ClearGarbageBeforeTerminal(currentTerminal);
					}

					// A terminal that begins a statement is placed on a new line, or glued to its
					// bracket inside a subquery, and skips the spacing rules below.
					if (SqlFormatterHelper.IsFirstTerminalInStatement(currentTerminal))
					{
						if (SqlFormatterHelper.IsInSubQuery(currentTerminal))
						{
							GarbageManager.ClearTerminalGarbage(currentTerminal,
								new DefaultChangeGarbageDescription());
						}
						else 
						{
							if (currentTerminal.IsFirstInString)
							{
								GarbageManager.ClearTerminalGarbageExceptLineBreak(
									currentTerminal, new DefaultChangeGarbageDescription());
							}
							else
							{
								GarbageManager.ShiftNonCommentTokenOnNewLine(currentTerminal,
									new DefaultChangeGarbageDescription());
							}
						}
						previousTerminal = currentTerminal;
						currentTerminal = currentTerminal.NextTerminal;
						continue;
					}

					// After a semicolon a new line is forced, except inside semicolon lists and
					// decimal constant ranges where the semicolon separates values rather than
					// statements.
					if (previousTerminal.Symbol.Index == SemicolonTerminal)
					{
						if (currentTerminal.Parent == null ||
							(currentTerminal.Parent.Symbol.Index != OptStatementSemicolonListSymbol
							&& currentTerminal.Parent.Symbol.Index != OptDecConstantSymbol
							&& currentTerminal.Parent.Symbol.Index != OptDecConstantRangeSymbol
							&& (currentTerminal.Parent.Symbol.Index != DecConstantRangeSymbol || currentTerminal.Parent.RightmostTerminalNonComment == previousTerminal)))
						{
							GarbageManager.ShiftTerminalToNewLine(
								currentTerminal, new DefaultChangeGarbageDescription());
						}
					}

					//Set required garbage before terminal
					if (SqlFormatterHelper.IsRequiredGarbageBeforeTerminal2(
							currentTerminal, isEditGarbageAfterComment && !clearPrecedingGarbage) &&
						!SqlFormatterHelper.IsTokenOnNewLine(currentTerminal, true))
					{
						GarbageManager.SetPrecedingGarbage(
							currentTerminal, " ", new DefaultChangeGarbageDescription());
					}
				}

				previousTerminal = currentTerminal;
				currentTerminal = currentTerminal.NextTerminal;
			}
		}

		/// <summary>
		/// Format statement garbage. Add new line at the beginning and clear garbage at the end.
		/// </summary>
		private void ProcessTokenStatement(Token token)
		{
			TerminalToken leftmostTerm = token.AsNonterminal.LeftmostTerminal;

			// Existing line breaks, comments and semicolons are left in place, and the first
			// statement of a schema body stays on the header line.
			if (leftmostTerm != null &&
				leftmostTerm.Symbol.Index != SemicolonTerminal &&
				!leftmostTerm.PrecedingGarbage.IsContainLineBreak() &&
				!leftmostTerm.IsComment &&
				!IsStartOfSchemaStatementBody(token))
			{
				//New line for all statements except specified
				GarbageManager.ShiftTerminalToNewLine(
					leftmostTerm, new DefaultChangeGarbageDescription());
			}
			TerminalToken garbageTerminalToken = token.AsNonterminal.LeftmostTerminalNonComment;
			// A statement led by a semicolon has its whitespace removed so the semicolon ends the
			// previous line.
			if (garbageTerminalToken != null && garbageTerminalToken.Symbol.Index == SemicolonTerminal)
			{
				garbageTerminalToken.PrecedingGarbage.Clear();
			}
		}

		/// <summary>
		/// Checks that statement token is the first statement in a schema statements body.
		/// </summary>
		/// <param name="statementToken">Token which contains statement.</param>
		/// <returns>True - if statement starts a schema statements body, False - otherwise.</returns>
		private static bool IsStartOfSchemaStatementBody(Token statementToken)
		{
			// Only a statement with no non-comment token before it can start the body.
			if(statementToken.PreviousNonComment() != null)
			return false;
			Token parent = statementToken.Parent;
			if (parent == null || parent.Symbol.Index != SchemaStatementsTerminatorSymbol)
				return false;

			parent = parent.Parent;
			return parent != null && parent.Symbol.Index == OptionalSchemaStatementsSymbol;
		}

		/// <summary>
		/// Process Terminal token Garbage in GrupingSet list
		/// </summary>
		/// <param name="token">Token</param>
		private void ProcessTokenGroupingSetList(Token token)
		{
			Token prevToken = token.Previous;
			// Removes the space before the opening parenthesis of a grouping sets list, e.g.
			// "GROUPING SETS(".
			if (prevToken != null && (prevToken.Symbol.Index == LeftParenTerminal))
			{
				GarbageManager.ClearPrecedingGarbage(prevToken, new DefaultChangeGarbageDescription());
			}
		}

		/// <summary>
		/// Process garbage in object name token.
		/// Clean all garbage between object name tokens.
		/// Initialize garbage to previous value.
		/// </summary>
		/// <param name="token">Token</param>
		private void ProcessTokenObjectName(Token token)
		{
			TerminalToken firstTerm = token.AsNonterminal.LeftmostTerminalNonComment;
			TerminalToken currentToken = firstTerm;
			TerminalToken lastTerm = token.AsNonterminal.RightmostTerminalNonComment;

			// The name's own leading whitespace is saved first because the loop below clears it
			// along with the inner gaps; e.g. " dbo . t" becomes " dbo.t".
			string previousGarbageText = firstTerm.PrecedingGarbage.Text;
			while (currentToken != null)
			{
				GarbageManager.ClearTerminalGarbage(currentToken, new DefaultChangeGarbageDescription());
				if (currentToken == lastTerm)
				{
					break;
				}
				currentToken = currentToken.NextTerminal;
			}
			GarbageManager.SetPrecedingGarbage(firstTerm, previousGarbageText, new DefaultChangeGarbageDescription());

			ProcessObjectNameInCreate(token);
		}

		/// <summary>
		/// Process Terminal object name token Garbage in create statement
		/// </summary>
		/// <param name="token">Token</param>
		private void ProcessObjectNameInCreate(Token token)
		{
			if (token.Symbol.Index != ObjectNameSymbol)
				return;

			if (token.Parent == null)
				return;

			if (token.Parent.Symbol.Index == ObjectReferenceSymbol)
				return;
			
			// In CREATE statements the name is always separated from the keyword by exactly one
			// space, even if it was on a new line.
			if (token.Parent.Symbol.Name.Contains("create_") && token.Parent.Symbol.Name.Contains("_statement") ||
				token.Parent.Symbol.Index == CreateAssemblyStatementSymbol)
			{
				GarbageManager.SetPrecedingGarbage(token.AsNonterminal.LeftmostTerminalNonComment,
					" ", new DefaultChangeGarbageDescription());
				// Set on both the first terminal and the first non-comment terminal, so a leading
				// comment also gets one space.
				GarbageManager.SetPrecedingGarbage(token.AsNonterminal.LeftmostTerminal,
					" ", new DefaultChangeGarbageDescription());
			}
		}

		/// <summary>
		/// Process Terminal token Garbage in statements.
		/// Clean garbage and shift token on new line.
		/// </summary>
		/// <param name="token">Token</param>
		private static void ProcessFirstStatementToken(Token token)
		{
			if (SqlFormatterHelper.IsTokenOnNewLine(token, true))
			{
				GarbageManager.ClearExceptLineBreak(token, new DefaultChangeGarbageDescription());
			}
			else
			{
				GarbageManager.ShiftTokenOnNewLine(token, new DefaultChangeGarbageDescription());
			}
		}

		/// <summary>
		/// Clear garbage before terminal.
		/// ex. SELECT (n SELECT n), FROM n t1,n t2,n WHERE col > 10
		/// </summary>
		/// <param name="terminalToken">Terminal token</param>
		private static void ClearGarbageBeforeTerminal(TerminalToken terminalToken)
		{
			// WHEN items of CASE keep their line breaks so each branch can stay on its own line.
			if (terminalToken.Symbol.Index == CaseListLeadTerminal &&
				terminalToken.Parent != null)
			{
				if (terminalToken.Parent.Symbol.Index == CaseStatementWhenListSymbol || 
					terminalToken.Parent.Symbol.Index == CaseExpressionWhenListSymbol)
				{
					GarbageManager.ClearTerminalGarbageExceptLineBreak(
						terminalToken, new DefaultChangeGarbageDescription());
					return;
				}
			}
			
			// if IS FIRST TOKEN then  ShiftNonCommentTokenOnNewLine
			if (!terminalToken.IsComment && SqlFormatterHelper.IsFirstTerminalInStatement(terminalToken))
			{
				if (SqlFormatterHelper.IsInSubQuery(terminalToken))
				{
					GarbageManager.ClearTerminalGarbage(terminalToken, new DefaultChangeGarbageDescription());
				}
				else
				{
					GarbageManager.ClearTerminalGarbageExceptLineBreak(terminalToken, new DefaultChangeGarbageDescription());
					GarbageManager.ShiftNonCommentTokenOnNewLine(
						terminalToken, new DefaultChangeGarbageDescription());
				}
			}
			else
			{
				GarbageManager.ClearTerminalGarbage(
					terminalToken, new DefaultChangeGarbageDescription());
			}
		}

		/// <summary>
		/// Process Terminal token Garbage in FROM clause, inner join, outer join, on clause, etc
		/// </summary>
		/// <param name="token">Token</param>
		private void ProcessFromClause(NonterminalToken token)
		{
			ProcessTokenDefaultGarbageInitialization(token, null);

			foreach (TerminalToken lfToken in token.FindTokens(s_startListTerminals))
			{
				//process separator only outside parents or in join subclause and in list
				if (lfToken.Symbol.Index == ListSeparatorTerminal && lfToken.Parent != null &&
					lfToken.Parent.Symbol.Index != JoinSubclauseSymbol &&
					lfToken.Parent.Symbol.Index != InListSymbol)
				{
					continue;
				}

				TerminalToken lfNextTerm = lfToken.AsTerminal.NextTerminal;
				TerminalToken lfNextNonCommentTerm = lfToken.AsTerminal.NextTerminalNonComment;

				//set grabage befo AND terminal in BETWEEN condition
				if (lfToken.Symbol.Index == AndTerminal && lfNextNonCommentTerm != null)
				{
					GarbageManager.SetPrecedingGarbage(
						lfNextNonCommentTerm, " ", new DefaultChangeGarbageDescription());
				}

				//behind keyword set space before comment
				if (lfNextTerm != null && lfNextTerm.IsComment)
				{
					GarbageManager.ClearTerminalGarbage(lfNextTerm, new DefaultChangeGarbageDescription());
					GarbageManager.SetPrecedingGarbage(
						lfNextTerm, " ", new DefaultChangeGarbageDescription());
				}

				// Commas get one space before them, and any comment before a comma is moved to one
				// space after the preceding term.
				if (lfToken.Symbol.Index == ListSeparatorTerminal)
				{
					//clear garbage and set space before
					GarbageManager.ClearTerminalGarbage(lfToken, new DefaultChangeGarbageDescription());
					GarbageManager.SetPrecedingGarbage(
						lfToken, " ", new DefaultChangeGarbageDescription());

					TerminalToken lfPrevNonCommentTerm = lfToken.PreviousTerminalNonComment;
					if (lfPrevNonCommentTerm != null)
					{
						lfNextTerm = lfPrevNonCommentTerm.NextTerminal;
						if (lfNextTerm != null && lfNextTerm.IsComment)
						{
							GarbageManager.ClearTerminalGarbage(lfNextTerm,
								new DefaultChangeGarbageDescription());
							GarbageManager.SetPrecedingGarbage(
								lfNextTerm, " ", new DefaultChangeGarbageDescription());
						}
					}
				}
			}
		}

		#endregion

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, 
				"{0} with params: isSplitByStatements = [{1}], isPreviousStatementSemicolon = [{2}]",
				base.ToString(), m_isSplitByStatements, m_isPreviousStatementSemicolon);
		}

		[Conditional("TRACE")]
		private void LogFinish(string methodName, Token token, string originalTokenText)
		{
		}

		[Conditional("TRACE")]
		private void LogStart(string methodName, Token token, ref string originalTokenText)
		{
			// The token text is read only when logging is on, avoiding the cost of building it
			// otherwise.
			if (logger.IsEnabled)
			{
				originalTokenText = token.TextWithGarbage;
			}
		}
	}
}
