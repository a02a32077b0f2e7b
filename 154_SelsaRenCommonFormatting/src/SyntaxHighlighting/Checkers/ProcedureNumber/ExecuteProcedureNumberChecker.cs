using System;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.ProcedureNumber
{
	/// <summary>
	/// Checker class used for checing the procedure number defined in EXEC[UTE] statement for errors.
	/// </summary>
	class ExecuteProcedureNumberChecker : Checker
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

			// The first INT_CONST directly under the EXEC statement is taken as the procedure
			// number.
			CreateProcedureNumberChecker.CheckProcedureNumber(token.AsNonterminal.FindTokenNonRecursive(Sql.TERMINALS.INT_CONST), context);
		}

		#endregion
	}
}
