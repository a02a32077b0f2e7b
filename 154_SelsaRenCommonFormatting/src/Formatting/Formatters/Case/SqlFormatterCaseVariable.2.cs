using System.Collections.Generic;
using SelsaRen.Common.Formatting.Formatting.Enums;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Case
{
    /// <summary>
    /// Implementation of the case formatting by the variable.
    /// </summary>
    internal class SqlFormatterCaseVariable : SqlFormatterCase
    {
        /// <summary>
        /// Constructing the object.
        /// </summary>
        /// <param name="caseAction">Specify the type of case need to apply.</param>
        /// <param name="properCaseOffset">Proper case offset.</param>
        /// <param name="tokenType">Token type.</param>
        /// <param name="options">Instance of the sql formatter.</param>
        /// <param name="logger">Instance of the formatting logger</param>
        public SqlFormatterCaseVariable(
            CaseType caseAction, int properCaseOffset, TerminalToken.Type tokenType, FormattingOptions options,
            FormattingLogger logger)
            : base(caseAction, properCaseOffset, tokenType, options, logger)
        {
        }

        /// <summary>
        /// Prepare case tokens, if current token is variable token.
        /// </summary>
        /// <param name="token">Token to be formatted.</param>
        /// <param name="caseTokens">[out] collection of the tokens to be case changed.</param>
        protected override void PrepareCaseTokens(Token token, ICollection<Token> caseTokens)
        {
            // Every token passed in is a variable, so it is always added as it is.
            caseTokens.Add(token);
        }
    }
}
