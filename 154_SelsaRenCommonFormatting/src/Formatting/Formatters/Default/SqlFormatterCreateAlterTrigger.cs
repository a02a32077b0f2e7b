/*
 * Lays out a CREATE or ALTER TRIGGER node by tagging its child tokens for new lines and
 * indentation, anchored on the node's leftmost non-comment terminal. Format first handles the FOR
 * INSERT/UPDATE/DELETE segments, then the AS token and what follows it. It then passes the option
 * list to ProcessOptionsListToken along with the same anchor keyword. When there is no anchor, the
 * DML segments are left untouched and the option list is shifted onto a new line but not indented.
 */
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.MsSQL.Shared.Symbols;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Default
{
    class SqlFormatterCreateAlterTrigger : Formatter
    {
        /// <summary>
        /// Grammar symbol searched for inside the option list; its token gets a one-step keyword
        /// indent and its elements are split at commas.
        /// </summary>
        private const int WithOptionsSymbol = 2138;

        public SqlFormatterCreateAlterTrigger(FormattingOptions options, FormattingLogger logger) : base(options, logger) { }

        public override void Format(Token token, FormattingContext formattingContext)
        {
            var keyword = token.AsNonterminal.LeftmostTerminalNonComment;
            // With no non-comment terminal there is nothing for the relative indent to follow, so
            // the DML segments are skipped; keyword stays null and is still passed on below.
            if (keyword != null)
            {
                //All these non-terminal are DML keyword start, fromat there with the same way
                var triggerDmlActions = token.AsNonterminal.FindTokensNonRecursive(
                    SqlSymbol.FOR_INSERT_UPDATE_DELETE,
                    SqlSymbol.FOR_INSERT_UPDATE_DELETE_INTO);

                foreach (var dmlSegmentToke in triggerDmlActions)
                {
                    // Each segment gets an indent relative to the keyword before it and a
                    // decrement after it, so the extra indent covers only that segment.
                    SqlFormatterHelper.SetIndentTag(dmlSegmentToke, new RelativeIndentTag(keyword,
                            m_options.GeneralIndentSpacesCount, m_options, IndentApplyType.Before));

                    SqlFormatterHelper.SetIndentTag(dmlSegmentToke,
                            new DecrementIndentTag(IndentApplyType.After));

                    SqlFormatterHelper.ShiftTokenOnNewLine(dmlSegmentToke);
                }
            }

            var asToken = token.AsNonterminal.FindTokenNonRecursive(SqlSymbol.AS);
            if (asToken != null)
            {
                SqlFormatterHelper.ShiftTokenOnNewLine(asToken);
                // Both the terminal right after AS and the first non-comment terminal after it are
                // moved to a new line, so when a comment follows AS, the comment and the code
                // after it each start a line.
                var nextToken = asToken.AsTerminal.NextTerminal;
                if (nextToken != null)
                    SqlFormatterHelper.ShiftTokenOnNewLine(nextToken);

                nextToken = asToken.AsTerminal.NextTerminalNonComment;
                if (nextToken != null)
                    SqlFormatterHelper.ShiftTokenOnNewLine(nextToken);
            }

            var optionListToken = token.AsNonterminal.FindTokenNonRecursive(SqlSymbol.OPTION_LIST);
            if (optionListToken != null)
                ProcessOptionsListToken(keyword, optionListToken);
        }

        private void ProcessOptionsListToken(Token commonToken, Token token)
        {
            if (commonToken != null)
            {
                SqlFormatterHelper.SetIndentTag(token, new RelativeIndentTag(commonToken,
                    m_options.GeneralIndentSpacesCount, m_options, IndentApplyType.Before));

                SqlFormatterHelper.SetIndentTag(token,
                    new DecrementIndentTag(IndentApplyType.After));
            }

            SqlFormatterHelper.ShiftTokenOnNewLine(token);

            var withToken = token.AsNonterminal.FindTokenNonRecursive(WithOptionsSymbol);
            if (withToken != null)
            {
                SqlFormatterHelper.SetIndentTag(withToken,
                    new KeywordIndentTag(1, IndentApplyType.Before));

                SqlFormatterHelper.SetIndentTag(withToken,
                    new DecrementIndentTag(IndentApplyType.After));

                SqlFormatterHelper.ShiftListElementByComma(withToken.AsNonterminal);
            }
        }
    }
}
