/*
 * Moves the 1594 child of the formatted token onto a new line. It indents that child relative to
 * the nearest ancestor of the listed kinds and gives the following content one keyword-level
 * indent.
 */
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Schema
{
    /// <summary>
    /// CONSTRAINT statement with option formatter
    /// </summary>
    internal class SqlFormatterConstraintWithOption : Formatter
    {
        #region Constructor

        public SqlFormatterConstraintWithOption(FormattingOptions options, FormattingLogger logger) :
            base(options, logger)
        {
        }

        #endregion //Constructor

        #region Public methods

        public override void Format(Token token, FormattingContext formattingContext)
        {
            // Tokens without a direct 1594 child are left untouched.
            Token indentToken = token.AsNonterminal.FindTokenNonRecursive(1594);
            if (indentToken == null)
            {
                return;
            }

            //Indents
            Token rootToken = SqlFormatterHelper.FindParent(token,
                2645,
                2684,
                1896,
                2654);
            if (rootToken != null)
            {
                // The relative indent of GeneralIndentSpacesCount is added only when an ancestor
                // of one of the four listed symbols exists.
                SqlFormatterHelper.SetIndentTag(indentToken, new RelativeIndentTag(rootToken,
                        m_options.GeneralIndentSpacesCount, m_options, IndentApplyType.Before));
            }
            SqlFormatterHelper.SetIndentTag(indentToken, new KeywordIndentTag(1,
                IndentApplyType.After));
            // One decrement is always set after the token, matching the keyword indent. A second
            // decrement is added only when the relative tag was set, so the count follows the tags
            // placed on indentToken.
            SqlFormatterHelper.SetIndentTag(token, new DecrementIndentTag(IndentApplyType.After));
            if (rootToken != null)
            {
                SqlFormatterHelper.SetIndentTag(token, new DecrementIndentTag(IndentApplyType.After));
            }
            // The shift happens even when no ancestor was found.
            SqlFormatterHelper.ShiftTokenOnNewLine(indentToken);
        }

        #endregion //Public methods
    }
}
