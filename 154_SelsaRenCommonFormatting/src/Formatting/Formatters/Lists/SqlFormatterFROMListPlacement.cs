using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Enums;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Exceptions;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Lists
{
    /// <summary>
    /// Formatter for FROM list placement
    /// </summary>
    internal class SqlFormatterFROMListPlacement :
        Base.Formatter
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public SqlFormatterFROMListPlacement(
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
            if (!m_options.ListOptions[ListType.Tables].FormatList)
            {
                // Table lists are left untouched unless list formatting is enabled for tables.
                return;
            }

            // Create nonterminal
            Token tokenTable = token.AsNonterminal.FindToken(Scanner.FROM);
            // The table list is expected to be the sibling directly after FROM; a missing FROM or
            // any other shape skips formatting.
            NonterminalToken tableList = (tokenTable as TerminalToken)?.Next as NonterminalToken;

            // Process data only if tableList token exist
            if (tableList is not null)
            {
                // Process depending on fromat list flag
                if (m_options.ListOptions[ListType.Tables].PlaceListOnNewLine)
                {
                    // Make formal call to formatter
                    SqlFormatterFirstColumnPlacement formatter =
                        new SqlFormatterFirstColumnPlacement(
                            this.m_options,
                            this.m_logger,
                            ListType.Tables);

                    // Format
                    formatter.Format(
                        tableList,
                        new FormattingContext(false));
                }

                // Process depending on fromat list flag
                if (m_options.ListOptions[ListType.Tables].PlaceEachItemOnSeparateLine)
                {
                    // Make formal call to formatter
                    SqlFormatterSubsequentColumnsPlacement formatter =
                        new SqlFormatterSubsequentColumnsPlacement(
                            this.m_options,
                            this.m_logger,
                            ListType.Tables);

                    // Format
                    formatter.Format(
                        tableList,
                        new FormattingContext(false));
                }
            }
        }
    }
}
