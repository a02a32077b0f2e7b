using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.GrammarParser.Tokens;
using System;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Trigger
{
	/// <summary>
	///     Represent checker which check if UPDATE(column) and COMMIT(column name) is
	///     used outside of the scope of trigger definition
	/// </summary>
	class UpdateFunctionChecker : Checker
	{
		///<summary>
		///     Checks the syntax tree for errors
		///</summary>
		///
		/// <param name="token">Syntax token</param>
		/// <param name="context">Checker context</param>
		/// 
		/// <exception cref="ArgumentNullException">
		///     token
		///     or
		///     context
		/// </exception>
		protected override void Check(Token token, CheckerContext context)
		{
			if (token == null)
				throw new ArgumentNullException("token");
			if (context == null)
				throw new ArgumentNullException("context");

			// Check if UPDATE 
			if (token.Parent.Symbol.Index != 2710)
				return;

			// Check if in scope of update expression at the table level
			if (token.FindParent(1942) != null || token.FindParent(1940) != null)
				return;

			// Check if in scope of update expression at the database level
			if (token.FindParent(1963) != null || token.FindParent(1681) != null || token.FindParent(1680) != null || token.FindParent(1699) != null)
				return;

			// Reached only when the parent is 2710 and none of the six enclosing scopes is found,
			// so UPDATE() inside any of those scopes stays unflagged.
			context.Highlighter.AddError(new SyntaxError(Resource.ERRORUPDATEFUNCTION, token));
		}
	}
}
