/*
 * Lays out the body of schema definition statements. Format picks the body child by the
 * statement's symbol index, along with the continuation ids for some groups. It then either moves
 * the body onto a new line or indents a body that starts with symbol 234. After that it indents
 * the block content from a chosen first token. Finally, a body that both starts with 234 and ends
 * with 677 gets its closing terminal indented relative to its opening one.
 */
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Schema
{
    internal class SqlFormatterSchemaStatementsBody : Formatter
    {
        #region Constructor

        public SqlFormatterSchemaStatementsBody(FormattingOptions options, FormattingLogger logger) :
            base(options, logger)
        {
        }

        #endregion //Constructor

        #region Public methods

        /// <summary>
        /// Formats body of table statement
        /// </summary>
        public override void Format(Token token, FormattingContext formattingContext)
        {
            if (!token.IsNonterminal)
            {
                return;
            }
            Token bodyToken = null;
            int[] idsForContinuationLevel = null;
            // The first two groups also pass continuation ids to IndentBlockContent. The 1743/2005
            // group passes null. For 1921 the body is simply the last non-comment child. Unlisted
            // symbols leave bodyToken null, so nothing is changed.
            switch (token.Symbol.Index)
            {
                case 1680:
                case 1681:
                case 1699:
                case 1704:
                case 1940:
                case 1942:
                case 1963:
                case 1970:
                case 1974:
                    bodyToken = token.AsNonterminal.FindTokenNonRecursive(
                        2461);
                    idsForContinuationLevel = new int[]
                        { 2484 };
                    break;
                case 1695:
                case 1957:
                    bodyToken = token.AsNonterminal.FindTokenNonRecursive(
                        2264);
                    idsForContinuationLevel = new int[]
                        { 2272 };
                    break;
                case 1743:
                case 2005:
                    bodyToken = token.AsNonterminal.FindTokenNonRecursive(
                        2568, 2741);
                    break;
                case 1921:
                    bodyToken = token.AsNonterminal.LastTokenNonComment;
                    break;
            }

            if (bodyToken == null)
            {
                return;
            }

            // Marks bodies whose first non-comment terminal is symbol 234.
            bool isStmtBegin = bodyToken.AsNonterminal.LeftmostTerminalNonComment.Symbol.Index == 234;

            // The new-line option takes precedence, so the 234-specific indent below applies only
            // when it is off. In both cases the relative indent is paired with a decrement after
            // the body.
            if (m_options.DefinitionsPlaceBodyOnNewLine)
            {
                SqlFormatterHelper.ShiftTokenOnNewLine(bodyToken);
                SqlFormatterHelper.SetIndentTag(bodyToken, new RelativeIndentTag(token,
                    m_options.DefinitionsPlaceBodyOnNewLineIndent ? m_options.DefinitionsPlaceBodyOnNewLineIndentSize : 0, m_options,
                    IndentApplyType.Before));
                SqlFormatterHelper.SetIndentTag(bodyToken, new DecrementIndentTag(IndentApplyType.After));
            }
            else if (isStmtBegin)
            {
                SqlFormatterHelper.SetIndentTag(bodyToken, new RelativeIndentTag(token,
                    m_options.KeywordsIndentBeginEnd ? m_options.KeywordsIndentBeginEndSpaceCount : 0, m_options,
                    IndentApplyType.Before));
                SqlFormatterHelper.SetIndentTag(bodyToken, new DecrementIndentTag(IndentApplyType.After));
            }

            // The adjustment starts from the new-line indent size, or 0 when that option is off. A
            // 234 body replaces it with the within-block count; for example, with size 4 and the
            // within-block option off, a 234 body gets 0.
            int totalIndentLevelAdjust = (m_options.DefinitionsPlaceBodyOnNewLineIndent == true ? m_options.DefinitionsPlaceBodyOnNewLineIndentSize : 0);
            // A 234 body counts from its own first terminal. Any other body counts from the
            // terminal just before it, which belongs to the statement header.
            Token firstExecLevelToken = (isStmtBegin ? bodyToken.AsNonterminal.LeftmostTerminalNonComment : bodyToken.AsNonterminal.LeftmostTerminalNonComment.PreviousTerminalNonComment);

            if (isStmtBegin)
            {
                totalIndentLevelAdjust = m_options.KeywordsIndentWithinBeginEnd ? m_options.KeywordsIndentWithinBeginEndSpaceCount : 0;
            }

            SqlFormatterHelper.IndentBlockContent(bodyToken, firstExecLevelToken, totalIndentLevelAdjust, idsForContinuationLevel, m_options);

            // A body opened by 234 and closed by 677 gets its last terminal indented with offset 0
            // relative to its first terminal.
            if ((bodyToken.AsNonterminal.LeftmostTerminalNonComment.Symbol.Index == 234)
                && (bodyToken.AsNonterminal.RightmostTerminalNonComment.Symbol.Index == 677))
            {
                SqlFormatterHelper.SetIndentTag(bodyToken.AsNonterminal.RightmostTerminalNonComment,
                    new RelativeIndentTag(bodyToken.AsNonterminal.LeftmostTerminalNonComment, 0, m_options, IndentApplyType.Before));
            }
        }

        #endregion //Public methods
    }
}
