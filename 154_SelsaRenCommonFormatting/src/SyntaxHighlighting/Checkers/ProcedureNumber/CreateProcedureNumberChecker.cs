using System;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Properties;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.ProcedureNumber
{
	/// <summary>
	/// Checker class used for checing the procedure number defined in CREATE PROCEDURE statement for errors.
	/// </summary>
	class CreateProcedureNumberChecker : Checker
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

			Token procedureNameNumber = token.AsNonterminal.FindTokenNonRecursive(Sql.NONTERMINALS.CREATE_PROCEDURE_STATEMENT_BODY);
			if (procedureNameNumber != null)
			{
				CheckProcedureNumber(procedureNameNumber.AsNonterminal.FindTokenNonRecursive(Sql.TERMINALS.INT_CONST), context);
			}
		}

		/// <summary>
		/// This is shared with the EXECUTE checker, and a null token or text that does not fit in
		/// Int32 produces no error.
		/// </summary>
		internal static void CheckProcedureNumber(Token number, CheckerContext context)
		{
			if (number != null)
			{
				int procedureNumber;
				if (Int32.TryParse(number.Text, out procedureNumber))
				{
					// Valid numbers run from 1 to 32767, so 0 and 40000 are reported while 1 is
					// accepted.
					if (procedureNumber < 1 || procedureNumber > 32767)
					{
						context.Highlighter.AddError(new SyntaxError(Resource.ERRORINVALIDPROCEDURENUMBER, procedureNumber, number));
					}
				}
			}
		}
		#endregion
	}
}
