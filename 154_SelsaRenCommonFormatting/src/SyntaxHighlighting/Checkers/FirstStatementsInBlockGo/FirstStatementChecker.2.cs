using System;
using System.Text;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Properties;
using System.Globalization;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.FirstStatementsInBlockGo
{
	/// <summary>
	/// Checker class used for performing a check for USE and SET statements, which must be
	/// first statements in block if no statement terminator used or after other statement that is used with
	/// statement terminator.
	/// </summary>
	class FirstStatementChecker : Checker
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

			// The error text joins the first two terminals in upper case, for example "use master"
			// gives "USE MASTER".
			if (!context.IsFirstStatementInGo)
			{
				// Error occured.
				StringBuilder stringBuilder = new StringBuilder();
				TerminalToken terminal = token.AsNonterminal.LeftmostTerminalNonComment;
				stringBuilder.Append(terminal.Text.ToUpper(CultureInfo.InvariantCulture) + " ");
				// This assumes a second non-comment terminal always exists, since a null terminal
				// here would throw on the next line.
				terminal = terminal.NextTerminalNonComment;
				stringBuilder.Append(terminal.Text.ToUpperInvariant());
				context.Highlighter.AddError(new SyntaxError(Resource.ERRORMUSTBEFIRSTSTATEMENT, stringBuilder.ToString(), token.AsNonterminal.LeftmostTerminalNonComment));
				// The flag is already false inside this branch, so the assignment leaves the
				// context unchanged.
				context.IsFirstStatementInGo = false;
			}
		}

		#endregion
	}
}
