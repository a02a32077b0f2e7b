using System;
using SelsaRen.Common.Formatting.Exceptions;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Enums;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Exceptions;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Lists
{
    /// <summary>
    /// Formatter for where IN values placement
    /// </summary>
    internal class SqlFormatterWhereInValuesListPlacement :
        Base.Formatter
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public SqlFormatterWhereInValuesListPlacement(
            FormattingOptions options,
            FormattingLogger logger) :
            base(options, logger)
        {
        }

        /// <summary>
        /// format token
        /// </summary>
        /// <param name="token">token to format</param>
        /// <param name="formattingContext">formatting context</param>
        public override void Format(
            Token token,
            Base.FormattingContext formattingContext)
        {
            // Check flag
            if (!m_options.ListOptions[ListType.WhereInValues].FormatList)
            {
                // IN value lists are left unformatted unless list formatting is enabled for them.
                return;
            }

            // Iterate all IN tokens
            foreach (TerminalToken inToken in token.AsNonterminal.FindTokens(Scanner.IN))
            {
                // Check whether next exist
                if (inToken?.Next is not null &&
                    inToken.Next.Symbol.Index == Scanner.OPEN_PARENTHESIS)
                {
                    // Check nonterminal
                    NonterminalToken whereInValuesToken = inToken.Next.Next?.AsNonterminal;
                    // Only a nonterminal right after the opening parenthesis counts as the value
                    // list.
                    if (whereInValuesToken is not null)
                    {
                        // Check whether there is nothing else but one primary expression since formatting should not be called for subqueries
                        if (whereInValuesToken.Rule is not null &&
                            whereInValuesToken.Rule.SymbolCount <= 1)
                        {
                            // Return, not continue: a single-element list at any IN stops
                            // processing of every later IN in this token.
                            return;
                        }

                        // Process depending on fromat list flag
                        if (m_options.ListOptions[ListType.WhereInValues].PlaceListOnNewLine)
                        {
                            // Make formal call to formatter
                            SqlFormatterFirstColumnPlacement formatter =
                                new SqlFormatterFirstColumnPlacement(
                                    this.m_options,
                                    this.m_logger,
                                    ListType.WhereInValues);

                            // Format
                            formatter.Format(
                                whereInValuesToken,
                                new FormattingContext(false));
                        }

                        // Process depending on fromat list flag
                        if (m_options.ListOptions[ListType.WhereInValues].PlaceEachItemOnSeparateLine)
                        {
                            // Make formal call to formatter
                            SqlFormatterSubsequentColumnsPlacement formatter =
                                new SqlFormatterSubsequentColumnsPlacement(
                                    this.m_options,
                                    this.m_logger,
                                    ListType.WhereInValues);

                            // Format
                            formatter.Format(
                                whereInValuesToken,
                                new FormattingContext(false));
                        }
                    }
                }
            }
        }
    }
}
