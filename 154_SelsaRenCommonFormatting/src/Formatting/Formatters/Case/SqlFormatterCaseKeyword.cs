/*
 * Applies the configured case to keyword tokens; the constructor fixes the token type to Keyword,
 * so camel-case lookups use the keyword name table.
 */
using SelsaRen.Common.Formatting.Formatting.Enums;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;
using System.Collections.Generic;
using static SelsaRen.Common.GrammarParser.Tokens.TerminalToken;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Case
{
    internal class SqlFormatterCaseKeyword : SqlFormatterCase
    {
        public SqlFormatterCaseKeyword(
            CaseType caseAction,
            int properCaseOffset,
            FormattingOptions options,
            FormattingLogger logger)
            : base(caseAction, properCaseOffset, Type.Keyword, options, logger)
        {
        }

        /// <summary>
        /// Only a token that SqlFormatterHelper.IsKeyword accepts is added, and then just that
        /// token.
        /// </summary>
        protected override void PrepareCaseTokens(Token token, ICollection<Token> caseTokens)
        {
            if (SqlFormatterHelper.IsKeyword(token))
                caseTokens.Add(token);
        }
    }
}
