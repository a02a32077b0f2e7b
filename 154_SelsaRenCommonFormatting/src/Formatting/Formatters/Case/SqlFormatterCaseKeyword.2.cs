using System.Collections.Generic;
using SelsaRen.Common.Formatting.Formatting.Enums;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Case
{
    /// <summary>
    /// Implementation of the case formatting by the keyword.
    /// </summary>
    internal class SqlFormatterCaseKeyword : SqlFormatterCase
    {
        /// <summary>
        /// Constructing the object.
        /// </summary>
        /// <param name="caseAction">Specify the type of case need to apply.</param>
        /// <param name="properCaseOffset">Proper case offset.</param>
        /// <param name="options">Instance of the sql formatter.</param>
        /// <param name="logger">Instance of the formatting logger</param>
        public SqlFormatterCaseKeyword(
            CaseType caseAction, int properCaseOffset, FormattingOptions options, FormattingLogger logger)
            : base(caseAction, properCaseOffset, TerminalToken.Type.Unknown, options, logger)
        {
        }

        /// <summary>
        /// Prepare case tokens, if current token is keyword.
        /// </summary>
        /// <param name="token">Token to be formatted.</param>
        /// <param name="caseTokens">[out] collection of the tokens to be case changed.</param>
        protected override void PrepareCaseTokens(Token token, ICollection<Token> caseTokens)
        {
            // Any token the helper calls a keyword is taken as it is, without looking at its
            // parent in the parse tree.
            if (SqlFormatterHelper.IsKeyword(token))
            {
                caseTokens.Add(token);
            }
        }
    }
}
