/*
 * Places CASE-related keywords (WHEN, THEN, ELSE, BEGIN, END) on their own lines and indents them
 * relative to an enclosing construct. Format looks for the nearest block list, statement or query
 * statement above the token, and stops if none is found. It then moves the token onto a new line
 * unless its parent is a subquery. ProcessTokenIndent tags both the token and the token after it,
 * measuring indents from the leftmost non-comment terminal of that enclosing construct.
 */
using System;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Keywords
{
    /// <summary>
    /// Formatter for case keywords
    /// </summary>
    internal class SqlFormatterCaseKeywords :
        Base.Formatter
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public SqlFormatterCaseKeywords(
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
            // Find base parent for that token. It could be any query keyword or block list or some inner case keyword (then, else)
            Token baseParent = token.FindParent(Scanner.BLOCK_LIST);
            // Parents are tried in a fixed order: block list, then statement, then query
            // statement. Without any of them there is no base token to indent from, so the token
            // is left unchanged.
            if (baseParent is null)
            {
                baseParent = token.FindParent(Scanner.STATEMENT);
                if (baseParent is null)
                {
                    baseParent = token.FindParent(Scanner.QUERY_STATEMENT);
                    if (baseParent is null)
                    {
                        // Exit
                        return;
                    }
                }
            }

            // Shift token on new line
            if (((Token) token.Parent).Symbol.Index != Scanner.SUB_QUERY)
            {
                // A keyword sitting directly under a subquery keeps its current line position.
                SqlFormatterHelper.ShiftTokenOnNewLine(
                    token);
            }

            // Take leftmost not comment token
            Token leftMostNonTerminalToken =
                baseParent.AsNonterminal.LeftmostTerminalNonComment;

            // Process token
            ProcessTokenIndent(
                token,
                leftMostNonTerminalToken);

            // Process next token
            if (token.Next is not null)
            {
                // The following token is processed too, so for example a BEGIN or END right after
                // this keyword also gets its indent tags.
                ProcessTokenIndent(
                    token.Next,
                    leftMostNonTerminalToken);
            }
        }

        // Processes the token indent
        private void ProcessTokenIndent(
            Token token,
            Token baseToken)
        {
            // Start with negative value
            int indentCount = -1;

            // Process depends on token
            switch (token.Symbol.Index)
            {
                // indentCount stays -1 for any symbol not handled here, or when its option is off,
                // and then no indent tags are set.
                case Scanner.WHEN:
                    {
                        if (m_options.KeywordsIndentWhenEx)
                        {
                            // The configured count is an offset from the base token; a count of 4
                            // places WHEN four positions in from where that token starts.
                            indentCount = m_options.KeywordsIndentWhenSpaceCount;
                        }
                    }
                    break;
                case Scanner.THEN:
                    {
                        if (m_options.KeywordsIndentThenEx)
                        {
                            indentCount = m_options.KeywordsIndentThenSpaceCount;
                        }
                    }
                    break;
                case Scanner.ELSE:
                    {
                        if (m_options.KeywordsIndentElseEx)
                        {
                            indentCount = m_options.KeywordsIndentElseSpaceCount;
                        }
                    }
                    break;
                case Scanner.BEGIN:
                    {
                        // && binds tighter than ||, so this reads (option on and base is not CASE)
                        // or (path contains a block list). A BEGIN inside a block list is
                        // therefore aligned with the base token even when the option is off.
                        if (m_options.KeywordsIndentBeginEnd &&
                            baseToken.Symbol.Index != Scanner.CASE ||
                            token.FullPath.Contains(Scanner.BLOCK_LIST.ToString()))
                        {
                            indentCount = 0;
                        }
                    }
                    break;
                case Scanner.END:
                    {
                        // An END that directly follows ELSE reuses the ELSE count, so it lines up
                        // with ELSE. The code assumes END always has a previous token.
                        if (token.Previous!.Symbol.Index == Scanner.ELSE && m_options.KeywordsIndentElseEx)
                        {
                            indentCount = m_options.KeywordsIndentElseSpaceCount;
                        }
                    }
                    break;
            }

            // Check whether process is needed
            if (indentCount != -1)
            {
                // Add indent relative to 0th position
                SqlFormatterHelper.SetIndentTag(
                    token,
                    new RelativeIndentTag(
                        baseToken,
                        indentCount,
                        m_options,
                        IndentApplyType.Before));
                // The relative indent applied before the token is paired with a decrement applied
                // after it, the same tag pairing the list formatters use.
                SqlFormatterHelper.SetIndentTag(
                    token,
                    new DecrementIndentTag(IndentApplyType.After));
            }
        }
    }
}
