/*
 * Lays out CREATE/ALTER TRIGGER. The trigger target and action list each start a new line,
 * indented one general step from the statement's first non-comment terminal. AS, and what follows
 * it, start new lines. An option clause is placed on its own line with the same anchor, and its
 * option list is raised one keyword level and split by commas. That first terminal is the shared
 * anchor, and a null anchor only suppresses the relative indents.
 */
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.GrammarParser.SqlGrammar;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Default
{
    internal class SqlFormatterCreateAlterTrigger : Formatter
    {
        public SqlFormatterCreateAlterTrigger(FormattingOptions options, FormattingLogger logger)
            : base(options, logger)
        {
        }

        public override void Format(Token token, FormattingContext formattingContext)
        {
            Token stTrigger = token.AsNonterminal.LeftmostTerminalNonComment;

            if (stTrigger != null)
            {
                // Target and action list are indented alike, each bracketed by a relative indent
                // before and a decrement after.
                foreach (var mem in token.AsNonterminal.FindTokensNonRecursive((int)SqlSymbols.NonterminalTriggerTarget
                                                                       , (int)SqlSymbols.NonterminalTriggerActionList))
                {
                    mem.SetIndentTag(
                        new RelativeIndentTag(stTrigger, options.GeneralIndentSpacesCount, options, IndentApplyType.Before));

                    mem.SetIndentTag(new DecrementIndentTag(IndentApplyType.After));

                    mem.ShiftTokenOnNewLine();
                }
            }

            var asKeyword = token.AsNonterminal.FindTokenNonRecursive((int)SqlSymbols.AS);
            if (asKeyword != null)
            {
                asKeyword.ShiftTokenOnNewLine();

                // Both the next terminal and the next non-comment terminal start new lines. When a
                // comment follows AS, the comment and the first real token each get their own
                // line; without a comment, both lookups reach the same token.
                Token next = asKeyword.AsTerminal.NextTerminal;
                if (next != null)
                {
                    next.ShiftTokenOnNewLine();
                }

                next = asKeyword.AsTerminal.NextTerminalNonComment;
                if (next != null)
                {
                    next.ShiftTokenOnNewLine();
                }
            }

            var optionClause = token.AsNonterminal.FindTokenNonRecursive((int)SqlSymbols.NonterminalTriggerOptionClause);
            if (optionClause != null)
            {
                // The anchor is passed even when null; the helper then skips the relative indent
                // but still breaks the line and formats the option list.
                ProcessOptionsListToken(stTrigger, optionClause);
            }
        }

        /// <summary>
        /// Takes the anchor token and the option clause node, and formats the clause's option list
        /// after placing the clause.
        /// </summary>
        private void ProcessOptionsListToken(Token commonToken, Token token)
        {
            if (commonToken != null)
            {
                token.SetIndentTag(new RelativeIndentTag(commonToken, options.GeneralIndentSpacesCount, options, IndentApplyType.Before));
                token.SetIndentTag(new DecrementIndentTag(IndentApplyType.After));
            }

            token.ShiftTokenOnNewLine();

            // The option list is raised one keyword level before it, lowered after it, and split
            // one element per comma.
            var optionList = token.AsNonterminal.FindTokenNonRecursive((int)SqlSymbols.NonterminalTriggerOptionList);
            if (optionList != null)
            {
                optionList.SetIndentTag(new KeywordIndentTag(1, IndentApplyType.Before));
                optionList.SetIndentTag(new DecrementIndentTag(IndentApplyType.After));
                optionList.AsNonterminal.ShiftListElementByComma();
            }
        }
    }
}
