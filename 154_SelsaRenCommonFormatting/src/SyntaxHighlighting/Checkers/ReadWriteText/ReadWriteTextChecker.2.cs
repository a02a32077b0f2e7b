using System;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Properties;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.ReadWriteText
{
	/// <summary>
	/// Checker class used for checing the READTEXT and WRITETEXT statement for errors.
	/// </summary>
	class ReadWriteTextChecker : Checker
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

			// The target must be the second child of the statement, and a shorter token list would
			// throw here.
			Token qualifiedNameNonrecursive = token.AsNonterminal.Tokens[1];

			// Only the exact form identifier.identifier under symbol 2398 passes, so a one-part or
			// three-part name is flagged.
			if (qualifiedNameNonrecursive.Symbol.Index != 2398 ||
				qualifiedNameNonrecursive.AsNonterminal.Tokens.Length != 3 ||
				qualifiedNameNonrecursive.AsNonterminal.Tokens[0].Symbol.Index != Sql.NONTERMINALS.IDENTIFIER ||
				qualifiedNameNonrecursive.AsNonterminal.Tokens[1].Symbol.Index != Sql.TERMINALS.DOT ||
				qualifiedNameNonrecursive.AsNonterminal.Tokens[2].Symbol.Index != Sql.NONTERMINALS.IDENTIFIER)
			{
				context.Highlighter.AddError(new SyntaxError(Resource.ERRORREADWRITETEXTFORMAT, qualifiedNameNonrecursive));
			}
		}

		#endregion
	}
}
