/*
 * Runs several grammar checks on the first 2486 node beneath the token. Most errors are anchored
 * on the 1341 child, or else on the leftmost non-comment terminal. First, a select list containing
 * 2309 with no non-empty INTO clause is flagged. Next, each 2567 source is classified. An
 * assignment source is an error when INTO is non-empty, and a mix of assignment and plain sources
 * is an error. Last, each plain source in a select without FROM is flagged unless 2211 or 2387
 * appears, or a 829 token is the last token.
 */
using System;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.GrammarParser.Grammars;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.SelectStatement
{
	/// <summary>
	/// Checks grammar errors for the select statement
	/// </summary>
	internal class SelectGrammarChecker : Checker
	{
		protected override void Check(Token token, CheckerContext context)
		{
			if (token == null)
			{
				throw new ArgumentNullException("token");
			}

			if (context == null)
			{
				throw new ArgumentNullException("context");
			}

			Token querySpecification = token.AsNonterminal.FindToken(2486);
			if (querySpecification == null)
				return;

			Token selectList = querySpecification.AsNonterminal.FindTokenNonRecursive(2566);
			Token intoClause = querySpecification.AsNonterminal.FindTokenNonRecursive(2338);
			Token selectExpression = querySpecification.AsNonterminal.FindTokenNonRecursive(1341);
			if (selectExpression == null)
				selectExpression = querySpecification.AsNonterminal.LeftmostTerminalNonComment;

			if (selectList.AsNonterminal.FindToken(2309) != null)
			{
				if (IsEmptyInto(intoClause))
					context.Highlighter.AddError(new SyntaxError(Resource.ERRORIDENTITYINSELECT, selectExpression));
			}

			int[] search = { 2567 };
			// Collects the 2567 source nodes of the select list. The same list is walked twice
			// below.
			System.Collections.Generic.List<Token> listOfSelectList = selectList.AsNonterminal.FindTokens(search, new []{ 2566, 2565 }, search);

			bool hasAssignExpresson = false;
			bool hasNotAssignExpression = false;
			foreach (NonterminalToken selectSource in listOfSelectList)
			{
				// A source counts as an assignment only when both tests hold.
				if (IsAssignmentOperation(selectSource) && HasAssignVariable(selectSource))
				{
					hasAssignExpresson = true;

					// An assignment with no non-empty INTO is accepted, and the loop moves on to
					// the next source.
					if (IsEmptyInto(intoClause))
						continue;

					context.Highlighter.AddError(new SyntaxError(Resource.ERRORASSIGNVARIABLEWITHINTO, selectExpression));
					// After the INTO error the loop stops and the flag is cleared, so the mixing
					// error below is not added as well.
					hasAssignExpresson = false;
					break;
				}

				// Reached only by sources that fail the assignment test, because assignment
				// sources either continue or break.
				hasNotAssignExpression = true;
			}

			// One source passing both assignment tests plus one failing them sets both flags and
			// triggers this error.
			if (hasAssignExpresson && hasNotAssignExpression)
				context.Highlighter.AddError(new SyntaxError(Resource.ERRORSELECTLISTOPERATIONS, selectExpression));

			Token fromClause = querySpecification.AsNonterminal.FindTokenNonRecursive(2253);

			foreach (NonterminalToken selectSource in listOfSelectList)
			{
				// The error is added once per qualifying source, so two plain sources in a
				// FROM-less select produce two errors.
				if (!IsAssignmentOperation(selectSource) && !HasAssignVariable(selectSource) && !IsAnExpression(selectSource))
				{
					if(IsEmptyFrom(fromClause) && token.AsNonterminal.FindToken(2211) == null)
					{
						Token orderByToken = token.AsNonterminal.FindToken(829);
						// Skipped when the 829 token is the last token, or when 2387 is present.
						if ((orderByToken == null || !orderByToken.AsTerminal.IsLastToken) && token.AsNonterminal.FindToken(2387) == null)
							context.Highlighter.AddError(new SyntaxError(Resource.ERRORMUSTSPECIFYTABLE, querySpecification));
					}
				}
			}
		}

		private static bool IsAssignmentOperation(NonterminalToken selectSource)
		{
			// True when 36 or 1757 is a direct child.
			return selectSource.FindTokenNonRecursive(36, 1757) != null;
		}

		private static bool HasAssignVariable(NonterminalToken selectSource)
		{
			// Only a source with exactly two 1650 children can qualify, and only the first of them
			// is examined.
			var derivedColumns = selectSource.FindTokensNonRecursive(1650);
			if (derivedColumns.Count == 2)
			{
				int[] assignmentTokens = { 6, 33, 32, 1814, 2384 };
				var assignClauseToken = derivedColumns[0].AsNonterminal;

				// Any of these five symbols below the first part rules out a variable assignment.
				// This test comes before the 1570 test.
				if (assignClauseToken.FindToken(assignmentTokens) != null)
					return false;

				if (assignClauseToken.FindToken(1570) != null)
					return true;
			}

			return false;
		}

		private static bool IsEmptyFrom(Token fromClause)
		{
			return fromClause == null || fromClause.AsNonterminal.Empty;
		}

		private static bool IsEmptyInto(Token intoClause)
		{
			if (intoClause == null || intoClause.AsNonterminal.Empty)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns true when the first 1650 part contains 40 or 2476, or a 1904 node that contains
		/// 863 or 1069. It also returns true when the part contains 1570 and none of the five
		/// assignment symbols.
		/// </summary>
		private bool IsAnExpression(NonterminalToken selectSource)
		{ 
			//http://msdn.microsoft.com/en-us/library/ms188037(v=sql.105).aspx
			var derivedColumns = selectSource.FindTokensNonRecursive(1650);
			int[] assignmentTokens = { 6, 33, 32, 1814, 2384 };
			NonterminalToken derivedColumn = derivedColumns[0].AsNonterminal;
			
			if (derivedColumn.FindToken(40) != null)
				return true;

			if (derivedColumn.FindToken(2476) != null)
				return true;

			Token caseStatementExpression = ((Token)derivedColumn).AsNonterminal.FindToken(1904);
			if (((Token)derivedColumn).AsNonterminal.FindToken(1904) != null)
			{
				if (caseStatementExpression.AsNonterminal.FindToken(863) != null ||
				    caseStatementExpression.AsNonterminal.FindToken(1069) != null)
					return true;
			}

			if (derivedColumn.FindToken(assignmentTokens) != null)
				return false;

			if (derivedColumn.FindToken(1570) != null)
				return true;

			return false;
		}
	}
}
