/*
 * Flags a FILLFACTOR index option whose integer value falls outside 1 to 100, and reports it
 * through the highlighter. A node without a FILLFACTOR keyword or without an unsigned integer
 * constant is left alone.
 */
using System;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.GrammarParser.Symbols;
using SelsaRen.Common.GrammarParser.Tokens;
using SymbolType = SelsaRen.Common.Formatting.GrammarSymbols.SymbolType;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.IndexOption
{
	/// <summary>
	/// Checker for Transact-SQL query and TABLE
	/// </summary>
	internal class FillfactorChecker : Checker
	{
		/// <summary>
		/// Runs the check
		/// </summary>
		/// <param name="token">The token for check</param>
		/// <param name="context">The check context</param>
		protected override void Check(Token token, CheckerContext context)
		{
			if (token == null)
				throw new ArgumentNullException("token");
			if (context == null)
				throw new ArgumentNullException("context");
			if (token.AsNonterminal.FindTokenNonRecursive(SymbolType.FILLFACTOR) == null)
				return;
			var actionTypeToken = token.AsNonterminal.FindTokenNonRecursive(SymbolType.UnsignedIntegralConstant);
			if (actionTypeToken == null)
				return;
			int fillfactor;
			// Text that does not fit in an int, such as a very long digit string, fails TryParse
			// and is skipped without an error.
			if (!int.TryParse(actionTypeToken.Text, out fillfactor)) return;
			// Both ends are valid, so 1 and 100 pass, while 0 or 101 each add one error that
			// carries the value and the whole option token.
			if (fillfactor < 1 || fillfactor > 100)
				context.Highlighter.AddError(new SyntaxError(Resource.ERRORFILLFACTORVALUE, fillfactor, token));
		}
	}
}
