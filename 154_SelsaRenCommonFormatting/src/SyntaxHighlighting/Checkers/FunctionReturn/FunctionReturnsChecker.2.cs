using System;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Properties;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.FunctionReturn
{
	using System.Text.RegularExpressions;
	using SelsaRen.Common.Formatting.Refactoring.Helpers;

	/// <summary>
	/// Check the function return.
	/// </summary>
	class FunctionReturnsChecker : Checker
	{
		#region Base class overrides

		/// <summary>
		/// Performs checking of the specified token.
		/// </summary>
		/// <param name="token">The token to check.</param>
		/// <param name="context">The context of a current checker job.</param>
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

			// Check for CLR variant of CREATE FUNCTION statement.
			Token externalName = token.AsNonterminal.FindTokenNonRecursive(Sql.NONTERMINALS.EXTERNAL_NAME);
			if (externalName == null)
			{
				// No external name found so return.
				return;
			}

			if (externalName.AsNonterminal.FindTokenNonRecursive(Sql.NONTERMINALS.EXTERNAL_METHOD) == null)
			{
				// EXTERNAL KEY word found but no EXTERNAL_METHOD token found so return.
				return;
			}

			// External method name token found.
			Token externalMethodName = token.AsNonterminal.FindTokenNonRecursive(Sql.NONTERMINALS.CLR_METHOD_SPECIFIER);
			if (externalMethodName == null)
			{
				// No external method name token found so return.
				return;
			}

			// Check for invalid method name declaration.
			Token name;
			if (externalMethodName.AsNonterminal.FindTokenNonRecursive(Sql.NONTERMINALS.EXTERNAL_METHOD_NAME) != null)
			{
				// Symbol index 2398 is searched by number, not by a named constant; the regex
				// checks below run only when such a child exists under the method name.
				name = externalMethodName.AsNonterminal.FindTokenNonRecursive(2398);
				if (name != null)
				{
					// Valid parameter names:
					// [X].[Y].[Z]
					// X.[Y].Z
					// X.[Y].[Z]
					// [X].[Y.].Z
					// X.Y.Z
					if (!(((Regex.IsMatch(name.Text, @"^\[.+\]\.\[.+\]\.\[.+\]$")) ||
						(Regex.IsMatch(name.Text, @"^[^\.\[\]]+\.\[.+\]\.[^\.\[\]]+$")) ||
						(Regex.IsMatch(name.Text, @"^[^\.\[\]]+\.\[.+\]\.\[.+\]$")) ||
						(Regex.IsMatch(name.Text, @"^\[.+\]\.\[..+\]\.[^\.\[\]]+$")) ||
						(Regex.IsMatch(name.Text, @"^[^\.\[\]]+\.[^\.\[\]]+\.[^\.\[\]]+$")))))
					{
						// One error per statement is enough, so the later return-clause checks are
						// skipped once the name is rejected.
						context.Highlighter.AddError(new SyntaxError(Resource.ERROR_CLR_METHOD_DECLARATION, name.Text, name));
						return;
					}
				}
			}

			// Check for invalid syntax.
			if (externalMethodName.AsNonterminal.FindTokenNonRecursive(2568, 2741) != null)
			{
				Token leftmostTerminal = externalMethodName.AsNonterminal.LeftmostTerminalNonComment;
				context.Highlighter.AddError(new SyntaxError(Resource.ERRORRETURNFUNCTION, leftmostTerminal));
				return;
			}

			Token selectItemList = externalMethodName.AsNonterminal.FindToken(Sql.NONTERMINALS.SELECT_ITEM_LIST);
			if (selectItemList == null)
			{
				// No select items list found so return.
				return;
			}

			// Check for a function call followed by a variable.
			Token functionCall = selectItemList.AsNonterminal.FindToken(Sql.NONTERMINALS.FUNCTION_CALL);
			// A two-token item list holding a function call counts as "call followed by variable"
			// only when the next token's own text equals its LOCAL_ID child.
			if (selectItemList.AsNonterminal.Tokens.Length == 2 && functionCall != null)
			{
				Token nextTerminal = functionCall.NextNonComment();
				if (nextTerminal != null)
				{
					Token terminal = nextTerminal.AsNonterminal.FindToken(Sql.TERMINALS.LOCAL_ID);
					if (terminal != null && terminal.Text == nextTerminal.Text)
					{
						// Variable usage found so return.
						return;
					}
				}
			}

			// Check for variables.
			Token valueExpression = selectItemList.AsNonterminal.FindToken(Sql.NONTERMINALS.VALUE_EXPRESSION);
			if (valueExpression != null)
			{
				// Value expression found.
				Token selectSublist = valueExpression.AsNonterminal.FindToken(Sql.NONTERMINALS.SELECT_SUBLIST);
				Token variable = valueExpression.AsNonterminal.FindToken(Sql.TERMINALS.LOCAL_ID);

				Token selectList = selectItemList.AsNonterminal.FindToken(2568);
				if (selectList != null)
				{
					Token first = selectList.AsNonterminal.FirstTokenNonComment;
					// A list starting with STUFF is let through when it carries a sublist or a
					// local variable.
					if (first != null && first.Symbol.Index == Sql.TERMINALS.KW_STUFF)
					{
						// Stuff function case, that is defaultly Variable return
						if (selectSublist != null || variable != null)
						{
							return;
						}
					}
				}

				// Check for invalid parameter declaration in function return.
				Token first2 = valueExpression.AsNonterminal.LeftmostTerminal;
				// Expressions starting with a built-in function name are accepted, and anything
				// else reaching this point is reported.
				if (first2 != null &&
					RefactorHelper.IsInternalFunction(first2.Text))
				{
					return;
				}

				context.Highlighter.AddError(new SyntaxError(Resource.ERRORRETURNFUNCTION, selectItemList.AsNonterminal.LeftmostTerminalNonComment));
			}
		}

		#endregion
	}
}
