using System;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.GrammarParser.Symbols;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.ProcedureNumber
{
    /// <summary>
    /// Checker that used for create statement for procedure
    /// </summary>
    class CreateProcedureNumberChecker : Checker
    {
        /// <summary>
        /// Check
        /// </summary>
        /// <param name="token">Current token</param>
        /// <param name="context">Context checker</param>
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

            // Only a CREATE with a group-number clause is checked; without one nothing is
            // reported.
            Token groupNumber = token.AsNonterminal.FindTokenNonRecursive(2573);
            if (groupNumber != null)
            {
                CheckProcedureNumber(groupNumber.AsNonterminal.FindTokenNonRecursive(SqlConstants.INTEGER_CONSTANT), context);
            }
        }

        /// <summary>
        /// Check procedure number
        /// </summary>
        /// <param name="number">Current number</param>
        /// <param name="context">Context checker</param>
        internal static void CheckProcedureNumber(Token number, CheckerContext context)
        {
            int num;
            if (number != null && Int32.TryParse(number.Text, out num))
            {
                // The allowed range is 1 to 32767; 0 and 32768 are both reported, and the parsed
                // value appears in the message.
                if (num < 1 || num > 32767)
                {
                    context.Highlighter.AddError(new SyntaxError(Resource.ERRORINVALIDPROCEDURENUMBER, num, number));
                }
            }
        }
    }

    /// <summary>
    /// Checker that used for execute statement for procedure
    /// </summary>
    class ExecuteProcedureNumberChecker : Checker
    {
        /// <summary>
        /// Check
        /// </summary>
        /// <param name="token">Current token</param>
        /// <param name="context">Context checker</param>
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

            // EXECUTE passes the integer constant directly under the statement to the same range
            // check, and when there is none nothing is reported.
            CreateProcedureNumberChecker.CheckProcedureNumber(token.AsNonterminal.FindTokenNonRecursive(SqlConstants.INTEGER_CONSTANT), context);
        }
    }
}
