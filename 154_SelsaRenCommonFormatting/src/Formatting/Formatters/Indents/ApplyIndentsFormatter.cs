/*
 * Walks a parsed SQL token tree depth-first and rewrites the whitespace before each terminal so it
 * starts at the indent that the tokens' indent tags build up in IndentData, wrapping long lines
 * when enabled. InternalFormat drives the walk: a token's IndentTagBase runs ProcessBefore, a
 * nonterminal opens a keyword level, and a terminal gets SetIndentToTerminal. On the way back out,
 * the level closes and ProcessAfter runs, both inside finally blocks. SetIndentToTerminal first
 * gives WrapTokenIfNeed a chance, and that check relies on a cached running column kept in
 * m_lastCalculatedToken and m_lastCalculatedPosition. Format resets that cache, runs the walk,
 * then executes the queued post-indent tasks.
 */
using SelsaRen.Common.Formatting.Formatting.Enums;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Comments;
using SelsaRen.Common.GrammarParser.Garbages;
using SelsaRen.Common.GrammarParser.Garbages.Types;
using SelsaRen.Common.GrammarParser.Tokens;
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Indents
{
    /// <summary>
    /// Sets the indent for the tokens in parsed tree
    /// </summary>
    internal class ApplyIndentsFormatter : Formatter
    {
        /// <summary>
        /// Symbol indices of terminals; after such a terminal, the column right after it becomes
        /// the keyword indent of the current level.
        /// </summary>
        private static readonly BitSet s_keywords =
            new BitSet(new[]
            {
                //sqlpg.dat symbols with (k__)
                82, 234, 257, 259, 323, 353, 464, 557, 560, 265,
                420, 543, 587, 665, 677, 685, 690, 693, 695, 698,
                722, 726, 754, 762, 779, 782, 793, 796, 588, 800,
                809, 823, 775, 830, 834, 832, 861, 876, 888, 894,
                921, 844, 1094, 1096, 1101, 1108, 1114, 1117, 1143, 1152,
                1165, 1173, 1175, 1204, 1213, 868, 1078, 1098, 1115, 1153,
                1167, 1233, 1236, 1259, 1273, 1111, 1281, 1283, 1284, 1311,
                1316, 1341, 1318, 1347, 1368, 1372, 1387, 1439, 1470, 1506,
                1514, 1534, 1541, 1485, 1507, 1535, 1545, 1549, 1569, 1576,
                1589, 1594, 1591, 1592,
            });

        #region Ctors

        /// <inheritdoc/>
        public ApplyIndentsFormatter(FormattingOptions options, FormattingLogger logger) : base(options, logger)
        {
        }

        #endregion // Ctors

        #region Indent base methods

        /// <inheritdoc />
        public override void Format(Token token, FormattingContext formattingContext)
        {
            // Clears the column cache so that positions from a previous tree are not reused.
            m_lastCalculatedToken = null;
            m_lastCalculatedPosition = 0;
            var indentData = new IndentData();
            InternalFormat(token, indentData, false);
            // Post tasks run only after the whole tree has its final whitespace, so their
            // measurements see the finished layout.
            indentData.ExecutePostIndentTasks(m_options);
            m_lastCalculatedToken = null;
        }

        #endregion // Indent base methods

        #region Other methods

        /// <summary>
        /// Column at which m_lastCalculatedToken starts, with tabs expanded; it is meaningful only
        /// while that token is cached.
        /// </summary>
        private Int32 m_lastCalculatedPosition;
        private TerminalToken m_lastCalculatedToken;

        /// <summary>
        /// Calculate a position of the token in a line.
        /// </summary>
        /// <param name="token">Token for which need calculate a position.</param>
        /// <returns>calculated position.</returns>
        private Int32 CalculateTokenPosition(TerminalToken token)
        {
            // Incremental step: when the token directly follows the cached one, the code advances
            // by the cached token's text and this token's leading garbage instead of measuring
            // again. Example: cached "SELECT" at column 0 followed by one space gives 0 + 6 + 1 =
            // 7.
            if (m_lastCalculatedToken != null && token.PreviousTerminal == m_lastCalculatedToken)
            {
                m_lastCalculatedPosition = IncreasePositionByText(m_lastCalculatedToken.Text, m_lastCalculatedPosition, m_options.GeneralSpaceCountInTab);
                m_lastCalculatedPosition = IncreasePositionByText(token.PrecedingGarbage.Text, m_lastCalculatedPosition, m_options.GeneralSpaceCountInTab);
                m_lastCalculatedToken = token;
            }

            // On the first call, or for a non-adjacent token, the position is measured again by
            // the helper.
            if (token != m_lastCalculatedToken)
            {
                m_lastCalculatedPosition = SqlFormatterHelper.GetLengthFromBeginStringWithTab(token, m_options.GeneralSpaceCountInTab);
                m_lastCalculatedToken = token;
            }

            return m_lastCalculatedPosition;
        }

        /// <summary>
        /// Whole tab stops in an indent; for example indent 10 with 4 spaces per tab gives 2.
        /// </summary>
        private Int32 ConvertSpacesToTabs(Int32 indent)
        {
            return indent / m_options.GeneralSpaceCountInTab;
        }

        /// <summary>
        /// Searches a subtree in order for the last token, at or before position, whose leading
        /// garbage holds a line break. Later children overwrite earlier hits, so the latest
        /// qualifying token wins.
        /// </summary>
        private Token GetPreviousTokenWithNewLine(Token token, Int32 position)
        {
            Token result = null;
            if (token == null)
            {
                return null;
            }

            // Empty-text tokens, and tokens starting after position, are skipped together with
            // their whole subtrees.
            if (String.Equals(token.Text, String.Empty)
                || position < token.Location.Position)
            {
                return null;
            }

            if (token.PrecedingGarbageText.Contains(Environment.NewLine))
            {
                result = token;
            }

            if (token.AsNonterminal == null)
            {
                return result;
            }

            for (int i = 0; i < token.AsNonterminal.Tokens.Length; i++)
            {
                Token currentToken = GetPreviousTokenWithNewLine(token.AsNonterminal.Tokens[i], position);
                if (currentToken != null)
                {
                    result = currentToken;
                }
            }

            return result;
        }

        /// <summary>
        /// Returns rest from divide indent by indent count in tab.
        /// </summary>
        /// <param name="indent">Count of spaces..</param>
        /// <returns>Number of spaces.</returns>
        private Int32 GetSpacesPaddingAfterTabs(Int32 indent)
        {
            // The spaces left over after whole tabs; for example indent 10 with tab size 4 gives
            // 2.
            return indent % m_options.GeneralSpaceCountInTab;
        }

        /// <summary>
        /// Advances a column over text. A tab jumps to the next multiple of tabSize, CR or LF
        /// resets the column to 0, and any other character adds 1. Example: column 5 plus a tab
        /// with size 4 gives 5 + (4 − 1) = 8.
        /// </summary>
        private static Int32 IncreasePositionByText(string text, Int32 position, Int32 tabSize)
        {
            string prevPart = text;
            for (int prevNumberOfChar = 0; prevNumberOfChar < prevPart.Length; prevNumberOfChar++)
            {
                char prevChar = prevPart[prevNumberOfChar];
                switch (prevChar)
                {
                    case '\t':
                        var shifting = (tabSize) - (position % tabSize);
                        position = position + shifting;
                        continue;
                    case '\n':
                    case '\r':
                        position = 0;
                        continue;
                }

                ++position;
            }
            return position;
        }

        private void InternalFormat(Token token, IndentData indentData, Boolean useComment)
        {
            String currentText = token.PrecedingGarbageText;
            // The garbage is rebuilt with ordinary spaces so that width measurements count the
            // characters as plain whitespace.
            if (currentText.Contains("\u00A0")) // Non breaking space
            {
                token.PrecedingGarbage.Initialize(currentText.Replace('\u00A0', ' '));
            }

            if (currentText.Contains("슠"))
            {
                token.PrecedingGarbage.Initialize(currentText.Replace('슠', ' '));
            }

            // Tokens without an indent tag only pass through and inherit the surrounding state.
            var indentTag = token.TagObject as IndentTagBase;
            try
            {
                if (indentTag != null)
                {
                    // ProcessBefore runs before the level opens, so its changes already apply to
                    // this token and to all of its descendants.
                    indentTag.ProcessBefore(indentData);
                }

                if (token.IsNonterminal)
                {
                    // Pushes a copy of the current keyword indent, so a keyword set inside this
                    // nonterminal stays local to it.
                    indentData.StartLevel();
                }

                try
                {
                    if (token.IsTerminal)
                    {
                        // Bug fix: Performing tag on multiple line comment engine hangs
                        if (!token.IsComment || !token.AsComment.IsBlock || token.Text.IndexOfAny(SqlFormatterHelper.ArrayOfCrLf) < 0)
                        {
                            // Block comments containing CR or LF keep their layout; every other
                            // terminal, including single-line comments, is positioned here.
                            SetIndentToTerminal(token.AsTerminal, indentData.CurrentIndent,
                                                useComment, indentData.IsAlignEnabled);
                        }

                        // A listed keyword sets the level's keyword indent to the column after it,
                        // and nested nonterminals inherit that value through StartLevel.
                        if (s_keywords.GetBit(token.Symbol.Index))
                        {
                            indentData.SetKeywordIndentSize(SqlFormatterHelper.GetPositionAfterTokenWithTab(token.AsTerminal, m_options.GeneralSpaceCountInTab));
                        }
                        // Terminals have no children; the finally blocks still close out the tag
                        // handling.
                        return;
                    }

                    for (Int32 i = 0; i < token.AsNonterminal.Tokens.Length; i++)
                    {
                        InternalFormat(token.AsNonterminal.Tokens[i], indentData, useComment);
                    }
                }
                finally
                {
                    if (token.IsNonterminal)
                    {
                        // For this symbol, the keyword indent reached inside the nonterminal
                        // survives: it is read before the pop and then written into the enclosing
                        // level.
                        if (token.Symbol.Index == 2206)
                        {
                            Int32 lastKeywordSize = indentData.LastKeywordSize;
                            indentData.FinishLevel();
                            indentData.SetKeywordIndentSize(lastKeywordSize);
                        }
                        else
                        {
                            indentData.FinishLevel();
                        }
                    }
                }
            }
            finally
            {
                // ProcessAfter runs even when formatting a child throws, so before and after
                // processing always pair up.
                if (indentTag != null)
                {
                    indentTag.ProcessAfter(indentData);
                }
            }
        }

        private void SetIndentToTerminal(TerminalToken terminal, Int32 indent, Boolean useComment, Boolean enableAlign)
        {
            // A wrapped token already got its new line and indent from WrapToken, so it is not
            // indented again.
            if (WrapTokenIfNeed(terminal))
            {
                return;
            }

            // Bug fix: Extra cr/lf added after semicolon + "GO" keyword on the next line
            // Note: Semicolon is comment but after applying the indents the semicolon will be shifted to beginning
            if (terminal == null ||
                (terminal.Symbol.Index == 792)
                || !enableAlign && !SqlFormatterHelper.TokenIsFirstInString(terminal, useComment))
            {
                return;
            }

            Int32 maxCount;
            List<TerminalToken> terminals;
            // In comment mode, the helper collects terminals starting from the previous
            // non-comment terminal. Normally only the first of them is shifted.
            if (useComment)
            {
                TerminalToken terminalComment = terminal.PreviousTerminalNonComment;
                terminals = SqlFormatterHelper.GetIndentTerminal(terminalComment, terminal);

                // Math.Min yields 0 for an empty list, so the loop below never indexes an empty
                // list.
                maxCount = Math.Min(1, terminals.Count);

                // Terminal is after statement terminator
                // In this case next terminals will be shifted
                if (terminalComment.Symbol.Index == 16)
                {
                    maxCount = terminals.Count;
                }
            }
            else
            {
                maxCount = 1;
                terminals = new List<TerminalToken>
                {
                    terminal
                };
            }

            for (int indexToken = 0; indexToken < maxCount; indexToken++)
            {
                TerminalToken currentTokenResult = terminals[indexToken];

                Int32 currentPosition;
                // For a token that starts its line, the trailing whitespace after the last line
                // break is stripped and the indent is measured from column 0.
                if (SqlFormatterHelper.TokenIsFirstInString(terminal, useComment))
                {
                    currentPosition = 0;
                    //The garbage from the end will be deleted because it only generate a new lines. We replace a garbage directly before token.
                    for (var numberOfGarbage = currentTokenResult.PrecedingGarbage.Garbages.Length - 1; numberOfGarbage >= 0; numberOfGarbage--)
                    {
                        if (currentTokenResult.PrecedingGarbage.Garbages[numberOfGarbage].IsLineBreak)
                        {
                            break;
                        }
                        currentTokenResult.PrecedingGarbage.Garbages.RemoveAt(numberOfGarbage);
                    }
                }
                else
                {
                    // For a mid-line token, the indent is measured from the column right after the
                    // previous terminal.
                    currentPosition = terminal.PreviousTerminal != null
                        ? SqlFormatterHelper.GetPositionAfterTokenWithTab(terminal.PreviousTerminal,
                                                                          m_options.GeneralSpaceCountInTab)
                        : 0;

                    // A token already at or past the indent is left alone; this code never pulls a
                    // token leftward.
                    if (indent <= currentPosition)
                    {
                        continue;
                    }
                    // Otherwise the existing gap is replaced entirely by the padding added below.
                    currentTokenResult.PrecedingGarbage.Clear();
                }

                if (m_options.GeneralIndentType == IndentType.Spaces)
                {
                    // Example: indent 8 from column 3 gives 5 spaces.
                    currentTokenResult.PrecedingGarbage.Garbages.Add(
                        new GarbageCharSequence(
                            GarbageType.WhiteSpace,
                            indent - currentPosition
                            )
                        );
                }
                else
                {
                    // Tab mode emits tab stops plus a remainder. Example with tab size 4 and
                    // indent 10: from column 0 this gives 2 tabs and 2 spaces; from column 5 it
                    // gives 1 tab (reaching 8) and 2 spaces.
                    var difference = ConvertSpacesToTabs(indent) - ConvertSpacesToTabs(currentPosition);
                    if (difference != 0)
                    {
                        currentTokenResult.PrecedingGarbage.Garbages.Add(
                        new GarbageCharSequence(
                            GarbageType.Tab,
                                difference
                                )
                            );
                    }

                    var garbage = GetSpacesPaddingAfterTabs(indent);
                    if (garbage != 0)
                    {
                        currentTokenResult.PrecedingGarbage.Garbages.Add(
                        new GarbageCharSequence(
                            GarbageType.WhiteSpace,
                                garbage
                                )
                            );
                    }
                }

                if (currentTokenResult == m_lastCalculatedToken)
                {
                    // Keeps the column cache in step with the token that was just moved.
                    m_lastCalculatedPosition = indent;
                }
            }
        }

        /// <summary>
        /// Returns true only when the token was moved onto a new line; in that case the caller
        /// skips normal indenting.
        /// </summary>
        private bool WrapToken(Token token)
        {
            // Terminal tokens cannot be splitted to two lines.
            if (!token.IsTerminal)
            {
                return false;
            }

            // No comments
            if (token.IsComment)
            {
                return false;
            }

            // No WhiteSpace
            if (token.Symbol.Index == 20)
            {
                return false;
            }

            // No LineComment
            if (token.Symbol.Index == 17)
            {
                return false;
            }

            // Don't wrap if "Don't apply this default format if the result is more/less than X lines."
            if (SqlFormatterHelper.IsNotAppliedDefaultFormat(token, m_options))
            {
                return false;
            }


            // Wraps when the token's end would reach the limit. Example: column 75, length 6,
            // limit 80 gives 81 ≥ 80, so the token wraps.
            if (CalculateTokenPosition(token.AsTerminal) + token.Text.Length >= m_options.GeneralCharactersToWrap)
            {
                // Inside a nonterminal with symbol 2313, the break goes before that construct's
                // leftmost non-comment terminal instead. This does not happen when that terminal
                // is the first in the input or follows symbol 16.
                Token selectSegError = token.FindParent(2313);
                if (selectSegError != null)
                {
                    TerminalToken selectErr = selectSegError.AsNonterminal.LeftmostTerminalNonComment;
                    if (selectErr.AsTerminal.PreviousTerminalNonComment == null
                        || selectErr.AsTerminal.PreviousTerminalNonComment.Symbol.Index == 16)
                    {
                        return false;
                    }
                    selectErr.PrecedingGarbage.Initialize(Environment.NewLine);
                    // An earlier token moved, so the cached column no longer holds.
                    m_lastCalculatedToken = null;
                    return true;
                }

                Token terminalPart = token;
                // Climbs to the nearest ancestor-or-self whose leading garbage starts a new line.
                while (terminalPart != null && !terminalPart.PrecedingGarbageText.Contains(Environment.NewLine))
                {
                    terminalPart = terminalPart.Parent;
                }

                Token prevToken = null;
                if (terminalPart != null)
                {
                    // Finds, inside that ancestor, the latest line-starting token that is not past
                    // this one; its indent is copied below.
                    prevToken = GetPreviousTokenWithNewLine(terminalPart, token.Location.Position);
                }

                if (terminalPart == null || String.Equals(terminalPart.PrecedingGarbageText, String.Empty))
                {
                    // Without any line-starting ancestor, or when that garbage is empty, the token
                    // gets a bare line break at column 0.
                    token.PrecedingGarbage.Initialize(Environment.NewLine);
                    m_lastCalculatedPosition = 0;
                }
                else if (prevToken != null)
                {
                    // Copies the last line break and the whitespace after it, so the wrapped token
                    // lines up with that earlier line; the column is measured from the copied
                    // text.
                    String indents = prevToken.PrecedingGarbage.Text.Substring(prevToken.PrecedingGarbage.Text.LastIndexOf(Environment.NewLine));
                    token.PrecedingGarbage.Initialize(indents);
                    m_lastCalculatedPosition = IncreasePositionByText(token.PrecedingGarbage.Text, 0, m_options.GeneralSpaceCountInTab);
                }
                else
                {
                    // The same as above, but using the ancestor's own indent.
                    String indents = terminalPart.PrecedingGarbage.Text.Substring(terminalPart.PrecedingGarbage.Text.LastIndexOf(Environment.NewLine));
                    token.PrecedingGarbage.Initialize(indents);
                    m_lastCalculatedPosition = IncreasePositionByText(token.PrecedingGarbage.Text, 0, m_options.GeneralSpaceCountInTab);
                }

                return true;
            }

            return false;
        }

        private Boolean WrapTokenIfNeed(Token token)
        {
            // With wrapping turned off, no token is ever moved.
            if (!m_options.GeneralWrapText)
            {
                return false;
            }

            Boolean result = WrapToken(token);
            return result;
        }

        #endregion Other methods
    }
}
