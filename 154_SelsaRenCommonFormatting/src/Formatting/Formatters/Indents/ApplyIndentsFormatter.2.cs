/*
 * Walks a parsed token tree depth-first and rewrites each terminal's preceding garbage so the
 * terminal starts at the column on top of an indent stack. Indent tags attached to tokens change
 * IndentData before and after their subtree. Each nonterminal opens a keyword-size level, and
 * selected keyword symbols record the column after themselves as that level's keyword size. When
 * text wrapping is on, a terminal that would reach the wrap column is first moved to a new line. A
 * cached token and column avoid rescanning a line for consecutive terminals, and queued
 * post-indent tasks run once the whole walk is done.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Garbages;
using SelsaRen.Common.GrammarParser.Garbages.Types;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Indents
{
    internal class ApplyIndentsFormatter : Formatter
    {
        #region Fields

        /// <summary>
        /// Symbol indexes treated as keywords. After such a terminal is indented, the column just
        /// past it becomes the keyword size of the current level, which KeywordIndentTag adds its
        /// offset to.
        /// </summary>
        private static readonly BitSet s_keywords = new BitSet(new List<int>
        {
            82, 234, 257, 259, 323, 353, 464, 557, 560, 265, 420, 543, 587, 665, 677, 685, //keywords
            690, 693, 695, 698, 722, 726, 754, 762, 779, 782, 793, 796, 588, 800, 809, 823, //keywords
            775, 830, 834, 832, 861, 876, 888, 894, 921, 844, 1094, 1096, 1101, 1108, 1114, 1117, //keywords
            1143, 1152, 1165, 1173, 1175, 1204, 1213, 868, 1078, 1098, 1115, 1153, 1167, 1233, 1236, 1259, //keywords
            1273, 1111, 1281, 1283, 1284, 1311, 1316, 1341, 1318, 1347, 1368, 1372, 1387, 1439, 1470, 1506, //keywords
            1514, 1534, 1541, 1485, 1507, 1535, 1545, 1549, 1569, 1576, 1589, 1594, 1591, 1592 //keywords
        });

        /// <summary>
        /// Start column of m_lastCalculatedToken on its line. It is only meaningful while that
        /// token is non-null and is updated whenever that token is moved.
        /// </summary>
        private int m_lastCalculatedPosition;
        /// <summary>
        /// Terminal whose start column is cached. Null means no cache, which forces
        /// CalculateTokenPosition to measure from the line start.
        /// </summary>
        private TerminalToken m_lastCalculatedToken;

        #endregion Fields


        #region Constructors

        public ApplyIndentsFormatter(FormattingOptions options, FormattingLogger logger) : base(options, logger)
        {
        }

        #endregion Constructors


        #region Methods


        #region Formatter methods

        public override void Format(Token token, FormattingContext formattingContext)
        {
            // Each run starts with an empty column cache and fresh indent state. The top-level
            // call always passes useComment as false.
            m_lastCalculatedToken = null;
            m_lastCalculatedPosition = 0;
            var data = new IndentData();
            InternalFormat(token, data, false);
            // Deferred tasks run only after the whole tree has been indented.
            data.ExecutePostIndentTasks(options);
            // Dropping the cached token at the end keeps no reference to this tree after
            // formatting.
            m_lastCalculatedToken = null;
        }

        #endregion Formatter methods


        /// <summary>
        /// Recursive step. It applies a token's indent tag around its whole subtree, opens a
        /// keyword level for nonterminals, indents terminals, and recurses into children.
        /// </summary>
        private void InternalFormat(Token token, IndentData indentData, bool useComment)
        {
            var tokenPrecedingGarbageText = token.PrecedingGarbageText;
            //Some token text contain space character from another language.
            if (tokenPrecedingGarbageText.Contains("\u00A0"))
            {
                // Initialize replaces the whole garbage with the rewritten text.
                token.PrecedingGarbage.Initialize(tokenPrecedingGarbageText.Replace('\u00A0', ' '));
            }

            // A second character is handled the same way and replaced by a plain space.
            if (tokenPrecedingGarbageText.Contains("슠"))
            {
                token.PrecedingGarbage.Initialize(tokenPrecedingGarbageText.Replace('슠', ' '));
            }

            // A TagObject that is not an IndentTagBase is ignored.
            var indentTag = token.TagObject as IndentTagBase;
            // The nested finally blocks keep the stacks balanced. The level opened for a
            // nonterminal is closed, and the tag's ProcessAfter runs, even if a child throws.
            try
            {
                if (indentTag != null)
                {
                    // ProcessBefore runs before the level opens and before the token is indented,
                    // so a Before tag's indent already applies to this token.
                    indentTag.ProcessBefore(indentData);
                }

                if (token.IsNonterminal)
                {
                    indentData.StartLevel();
                }
                try
                {
                    if (token.IsTerminal)
                    {
                        // Block comments that span several lines keep their own layout. Every
                        // other terminal, including a one-line block comment, is indented.
                        if ((token.IsComment && token.AsComment.IsBlock && token.Text.IndexOfAny(SqlFormatterHelper.ArrayOfCrLf) >= 0) == false)
                        {
                            SetIndentToTerminal(token.AsTerminal, indentData.CurrentIndent, useComment, indentData.IsAlignEnabled);
                        }

                        // The keyword size is taken after indenting, so it reflects the keyword's
                        // new column rather than its old one.
                        if (s_keywords.GetBit(token.Symbol.Index))
                        {
                            indentData.SetKeywordIndentSize(SqlFormatterHelper.GetPositionAfterTokenWithTab(token.AsTerminal, options.GeneralSpaceCountInTab));
                        }
                    }
                    else
                    {
                        // Children are visited left to right, so terminals are indented in text
                        // order. The column cache depends on this order to hit consecutive
                        // terminals.
                        for (var i = 0; i < token.AsNonterminal.Tokens.Length; i++)
                        {
                            InternalFormat(token.AsNonterminal.Tokens[i], indentData, useComment);
                        }
                    }
                }
                finally
                {
                    if (token.IsNonterminal)
                    {
                        var symbolIndex = token.Symbol.Index;
                        // For this one symbol, the keyword size reached inside the level is read
                        // before the pop and written into the enclosing level, so it outlives the
                        // level.
                        if (symbolIndex == 2206)
                        {
                            //DNUG-63251; FB - Unable to align select and from before blocks with singed numbers
                            var lastValue = indentData.LastKeywordSize;
                            indentData.FinishLevel();
                            indentData.SetKeywordIndentSize(lastValue);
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
                if (indentTag != null)
                {
                    indentTag.ProcessAfter(indentData);
                }
            }
        }

        /// <summary>
        /// Writes the garbage in front of a terminal so it starts at column indent. With
        /// useComment, it writes the garbage in front of tokens found between the previous
        /// non-comment terminal and this one.
        /// </summary>
        private void SetIndentToTerminal(TerminalToken terminal, int indent,
            bool useComment, bool enableAlign)
        {
            // A wrapped token already has its new garbage and cached column, so no indent is
            // applied afterwards.
            if (WrapTokenIfNeed(terminal))
            {
                return;
            }

            // Without alignment, only a token that begins a line is indented. A token in mid-line
            // is left where it is.
            if (terminal == null ||
                terminal.Symbol.Index == 792 ||
                enableAlign == false &&
                SqlFormatterHelper.TokenIsFirstInString(terminal, useComment) == false)
            {
                return;
            }

            List<TerminalToken> tokensList;
            int tokensCount;
            if (useComment)
            {
                var prev = terminal.PreviousTerminalNonComment;
                tokensList = SqlFormatterHelper.GetIndentTerminal(prev, terminal);
                // Normally only the first listed token is indented, and an empty list indents
                // nothing.
                tokensCount = Math.Min(1, tokensList.Count);
                // After symbol 16, every listed token gets the indent.
                if (prev.Symbol.Index == 16)
                {
                    tokensCount = tokensList.Count;
                }
            }
            else
            {
                tokensCount = 1;
                tokensList = new List<TerminalToken>() { terminal };
            }
            
            for (var i = 0; i < tokensCount; i++)
            {
                var currentToken = tokensList[i];

                int positionBeforeTerminal;
                // The first-on-line test is made on terminal, not on currentToken.
                if (SqlFormatterHelper.TokenIsFirstInString(terminal, useComment))
                {
                    positionBeforeTerminal = 0;
                    // Garbage after the last line break is removed from the end backwards. The
                    // break survives and the new padding starts at column 0. With no line break,
                    // all of the garbage is removed.
                    for (var j = currentToken.PrecedingGarbage.Garbages.Length - 1; j >= 0; j--)
                    {
                        if (currentToken.PrecedingGarbage.Garbages[j].IsLineBreak)
                        {
                            break;
                        }

                        currentToken.PrecedingGarbage.Garbages.RemoveAt(j);
                    }
                }
                else
                {
                    // For a mid-line token, the padding is counted from the column after the
                    // previous terminal, or 0 if there is none.
                    positionBeforeTerminal = terminal.PreviousTerminal != null ? SqlFormatterHelper.GetPositionAfterTokenWithTab(terminal.PreviousTerminal, options.GeneralSpaceCountInTab) : 0;
                    // Padding cannot move a token left. For example, indent 4 with the previous
                    // token ending at 7 leaves this token's garbage untouched.
                    if (indent <= positionBeforeTerminal)
                    {
                        continue;
                    }
                    // The old garbage is dropped entirely before the padding is added.
                    currentToken.PrecedingGarbage.Clear();
                }

                if (options.GeneralIndentType == IndentType.SpaceChar)
                {
                    // For example, indent 12 with the previous token ending at 9 adds 3 spaces.
                    currentToken.PrecedingGarbage.Garbages.Add(new GarbageCharSequence(GarbageType.Space, indent - positionBeforeTerminal));
                }
                else
                {
                    //indent without spaces.
                    var numberOfTabs = ConvertSpacesToTabs(indent) - ConvertSpacesToTabs(positionBeforeTerminal);
                    // Tabs are counted between tab stops. With tab size 4, indent 10 and previous
                    // end 5 give 10/4 - 5/4 = 1 tab, which moves column 5 to 8.
                    if (numberOfTabs != 0)
                    {
                        currentToken.PrecedingGarbage.Garbages.Add(new GarbageCharSequence(GarbageType.Tab, numberOfTabs));
                    }

                    // The trailing spaces are indent modulo tab size. In the same example, 10 % 4
                    // = 2, which reaches column 10 from the stop at 8.
                    var numberOfSpaces = GetSpacesPaddingAfterTabs(indent);
                    if (numberOfSpaces != 0)
                    {
                        currentToken.PrecedingGarbage.Garbages.Add(new GarbageCharSequence(GarbageType.Space, numberOfSpaces));
                    }
                }

                // If this token's start column is cached, the cache is set to the indent it now
                // starts at.
                if (currentToken == m_lastCalculatedToken)
                {
                    m_lastCalculatedPosition = indent;
                }
            }
        }

        /// <summary>
        /// Counts the whole tab stops in a column. A tab size of zero makes this throw
        /// DivideByZeroException.
        /// </summary>
        private int ConvertSpacesToTabs(int indent)
        {
            return indent / options.GeneralSpaceCountInTab;
        }

        /// <summary>
        /// Columns left over past the last full tab stop.
        /// </summary>
        private int GetSpacesPaddingAfterTabs(int indent)
        {
            return indent % options.GeneralSpaceCountInTab;
        }

        #region Wrap Token

        /// <summary>
        /// Returns true only when wrapping is enabled and WrapToken actually moved a token.
        /// </summary>
        private bool WrapTokenIfNeed(Token token)
        {
            if (options.GeneralWrapText == false)
            {
                return false;
            }

            var ret = WrapToken(token);

            return ret;
        }


        /// <summary>
        /// Breaks the line before a terminal whose end would reach the wrap column. The new line
        /// copies the indentation of the closest earlier line inside the nearest ancestor that
        /// starts on a new line.
        /// </summary>
        private bool WrapToken(Token token)
        {
            if (token.IsTerminal == false ||
                token.IsComment ||
                token.Symbol.Index == 20 ||
                token.Symbol.Index == 17)
            {
                // Nonterminals, comments, and symbols 20 and 17 are never wrapped.
                return false;
            }

            if (SqlFormatterHelper.IsNotAppliedDefaultFormat(token, options))
            {
                return false;
            }

            // The token's end column is checked against the limit. With the limit at 80, a
            // 4-character token at column 75 ends at 79 and stays; a 5-character one ends at 80
            // and wraps.
            if (CalculateTokenPosition(token.AsTerminal) + token.Text.Length < options.GeneralCharactersToWrap)
            {
                return false;
            }

            // Inside node 2313, the node is moved as a whole: its first non-comment terminal is
            // put on a new line instead of the current token.
            var parentNode = token.FindParent(2313);
            if (parentNode != null)
            {
                var firstToken = parentNode.AsNonterminal.LeftmostTerminalNonComment;
                // Nothing is wrapped when that terminal is first in the text or follows symbol 16.
                if (firstToken.AsTerminal.PreviousTerminalNonComment == null
                    || firstToken.AsTerminal.PreviousTerminalNonComment.Symbol.Index == 16)
                {
                    return false;
                }
                // The garbage becomes a bare line break with no indentation. The cache is dropped
                // because the columns of every token after that terminal change.
                firstToken.PrecedingGarbage.Initialize(Environment.NewLine);
                m_lastCalculatedToken = null;
                return true;
            }

            // Climbs from the token through its parents to the nearest one whose garbage contains
            // a line break. The result is null when none does.
            var startTokenWithGarbage = token;
            while (startTokenWithGarbage != null &&
                   startTokenWithGarbage.PrecedingGarbageText.Contains(Environment.NewLine) == false)
            {
                startTokenWithGarbage = startTokenWithGarbage.Parent;
            }

            Token prevTokenWithNewLine = null;
            if (startTokenWithGarbage != null)
            {
                // Within that ancestor, this finds the last token at or before this token's
                // position whose garbage holds a line break, so the copied indentation comes from
                // the closest preceding line.
                prevTokenWithNewLine = GetPreviousTokenWithNewLine(startTokenWithGarbage, token.Location.Position);
            }

            if (startTokenWithGarbage == null ||
                string.Equals(startTokenWithGarbage.PrecedingGarbageText, string.Empty))
            {
                // With no line to copy, the token starts a new line at column 0.
                // m_lastCalculatedToken still refers to this token, because CalculateTokenPosition
                // set it above.
                token.PrecedingGarbage.Initialize(Environment.NewLine);
                m_lastCalculatedPosition = 0;
            }
            else
            {
                if (prevTokenWithNewLine != null)
                {
                    // The text from the last line break onward, meaning the break plus that line's
                    // leading whitespace, becomes the token's garbage.
                    var textBefore = prevTokenWithNewLine.PrecedingGarbage.Text.Substring(
                        prevTokenWithNewLine.PrecedingGarbage.Text.LastIndexOf(Environment.NewLine));
                    token.PrecedingGarbage.Initialize(textBefore);
                }
                else
                {
                    var textBefore = startTokenWithGarbage.PrecedingGarbage.Text
                        .Substring(startTokenWithGarbage.PrecedingGarbage.Text.LastIndexOf(Environment.NewLine));
                    token.PrecedingGarbage.Initialize(textBefore);
                }

                // The new column is measured over the garbage after the break, each tab to its
                // tab stop.
                m_lastCalculatedPosition = IncreasePositionByText(token.PrecedingGarbage.Text, 0, options.GeneralSpaceCountInTab);
            }
            return true;
        }

        /// <summary>
        /// Depth-first search that returns the last token in text order, at or before position,
        /// whose garbage contains a line break. A match found among later children overrides
        /// earlier ones.
        /// </summary>
        private Token GetPreviousTokenWithNewLine(Token token, int position)
        {
            Token resultToken = null;
            if (token == null)
            {
                return null;
            }

            // An empty token, or one that starts after position, ends the search down this branch.
            if (string.Equals(token.Text, string.Empty) || position < token.Location.Position)
            {
                return null;
            }

            if (token.PrecedingGarbageText.Contains(Environment.NewLine))
            {
                resultToken = token;
            }

            // A terminal has no children to search, so its own result is final.
            if (token.AsNonterminal == null)
            {
                return resultToken;
            }

            for (var i = 0; i < token.AsNonterminal.Tokens.Length; i++)
            {
                var newToken = GetPreviousTokenWithNewLine(token.AsNonterminal.Tokens[i], position);
                if (newToken != null)
                {
                    resultToken = newToken;
                }
            }

            return resultToken;
        }

        #endregion Wrap Token

        #region Line position

        /// <summary>
        /// Returns the start column of a terminal on its line. When the terminal directly follows
        /// the cached one, it reuses the cached column instead of rescanning from the line start.
        /// </summary>
        private int CalculateTokenPosition(TerminalToken token)
        {
            if (m_lastCalculatedToken != null && token.PreviousTerminal == m_lastCalculatedToken)
            {
                // The cached token's text and then this token's garbage are added. For example, a
                // cached SELECT at column 0 followed by one space gives 0 + 6 + 1 = 7.
                m_lastCalculatedPosition = IncreasePositionByText(m_lastCalculatedToken.Text,
                    m_lastCalculatedPosition, options.GeneralSpaceCountInTab);
                m_lastCalculatedPosition = IncreasePositionByText(token.PrecedingGarbage.Text,
                    m_lastCalculatedPosition, options.GeneralSpaceCountInTab);
                m_lastCalculatedToken = token;
            }

            // Any other token is measured from the start of its line and becomes the new cache
            // entry.
            if (token != m_lastCalculatedToken)
            {
                m_lastCalculatedPosition = SqlFormatterHelper.GetLengthFromBeginStringWithTab(token, options.GeneralSpaceCountInTab);
                m_lastCalculatedToken = token;
            }

            return m_lastCalculatedPosition;
        }

        /// <summary>
        /// Advances a column over text. A tab moves to the next multiple of tabSize, CR or LF
        /// resets to 0, and any other character adds 1. With tabSize 4, position 5 plus a tab gives
        /// 8, and position 8 plus a tab gives 12.
        /// </summary>
        private static int IncreasePositionByText(string text, int position, int tabSize)
        {
            var localText = text;
            for (var i = 0; i < localText.Length; i++)
            {
                var ch = localText[i];
                switch (ch)
                {
                    case '\t':
                        var numberToAdd = tabSize - (position % tabSize);
                        position += numberToAdd;
                        continue;
                    case '\n':
                    case '\r':
                        position = 0;
                        continue;
                    default:
                        position++;
                        continue;
                }
            }
            return position;
        }

        #endregion Line position

        #endregion Methods

    }
}
