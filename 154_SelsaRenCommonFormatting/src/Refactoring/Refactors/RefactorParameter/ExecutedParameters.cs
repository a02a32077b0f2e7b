/*
 * Detaches and reattaches the comments and the alignment whitespace around each argument of a
 * parsed call, so that its argument list can be rewritten and re-laid out. The constructor wraps
 * each argument token in a ParameterTokenItem. If any argument carries a field name, it also
 * builds a name-to-position map and marks the call as named. Callers then look arguments up by
 * position for positional calls, or by name for named ones. ProcessParameterComments moves the
 * comments before the first argument and around every argument into the items and removes them
 * from the tree. ProcessParametersGarbage records, for each argument that starts on its own line,
 * the whitespace needed to align it again.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.GrammarParser.Symbols;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorParameter
{
    internal class ExecutedParameters
    {
        /// <summary>
        /// One argument of the call plus what travels with it when arguments are moved: the
        /// comments that were detached before and after it, and the indentation to restore.
        /// </summary>
        internal class ParameterTokenItem
        {
            internal ParameterTokenItem(Token parameter)
            {
                ParameterToken = parameter;
                PreviousComments = new List<TerminalToken>();
                NextComments = new List<TerminalToken>();
            }

            internal Token ParameterToken { get; }
            internal ParameterTokenGarbage GarbageToAlign { get; set; }
            internal List<TerminalToken> PreviousComments { get; }
            internal List<TerminalToken> NextComments { get; }
        }

        /// <summary>
        /// Indentation captured for one argument. Text is the whitespace from the line start up to
        /// the argument's name, and TextWithNewLine is the same text preceded by
        /// Environment.NewLine. IsNewLineOptional is set when a neighbouring argument has a
        /// single-line comment before its name (see ProcessParametersGarbage).
        /// </summary>
        internal class ParameterTokenGarbage
        {
            internal ParameterTokenGarbage(string text, bool isNewLineOptional)
            {
                Text = text;
                TextWithNewLine = string.Format(CultureInfo.InvariantCulture, "{0}{1}", Environment.NewLine, text);
                IsNewLineOptional = isNewLineOptional;
            }

            internal bool IsNewLineOptional { get; }
            internal string Text { get; }
            internal string TextWithNewLine { get; }

            public override string ToString()
            {
                return Text;
            }
        }

        internal ExecutedParameters(IEnumerable<Token> parameters, MetadataHelper helper)
        {
            m_parameters = CreateParameterTokenList(parameters);
            // The map compares names with the MetadataHelper, which must act as an IComparer of
            // string. A name given twice makes SortedDictionary.Add throw ArgumentException.
            m_parametersByName = new SortedDictionary<string, int>(helper);
            int parameterIndex = 0;
            foreach (Token parameter in parameters)
            {
                Token parameterToken = ((NonterminalToken)parameter).FindToken(SQLGrammarSymbols.fieldDefinitionName, false);
                if (parameterToken != null)
                {
                    string name = parameterToken.Text;
                    // The index counts every argument, so it matches the position in the
                    // argument list even when positional arguments come first.
                    m_parametersByName.Add(name, parameterIndex);
                    // A single named argument is enough to switch every lookup in this object to
                    // name-based mode.
                    IsNamedParameters = true;
                }
                parameterIndex++;
            }

            if (!IsNamedParameters)
                m_parametersByName = null;
        }

        internal int Count => m_parameters.Count;

        public bool IsNamedParameters { get; }

        /// <summary>
        /// Returns the argument position for a name, or -1 when the call is positional or the name
        /// is absent.
        /// </summary>
        internal int FindIndexParamByName(string name)
        {
            if (IsNamedParameters && m_parametersByName.TryGetValue(name, out int result))
                return result;

            return -1;
        }

        /// <summary>
        /// Position lookup is refused for named calls, because positions there don't match the
        /// callee's parameter order. Out-of-range indexes also give null.
        /// </summary>
        internal NonterminalToken GetParameterByIndex(int index)
        {
            if (!IsNamedParameters && index >= 0 && index < m_parameters.Count)
                return m_parameters[index].ParameterToken as NonterminalToken;

            return null;
        }

        /// <summary>
        /// Position lookup regardless of mode, used internally to reach a neighbouring argument.
        /// </summary>
        internal ParameterTokenItem GetParameterByIndexOnly(int index)
        {
            if (index >= 0 && index < m_parameters.Count)
                return m_parameters[index];

            return null;
        }

        internal NonterminalToken GetParameterByName(string name)
        {
            return GetParameterByName(name, out _);
        }

        /// <summary>
        /// actualIndex is the argument's position in the call list. It is -1 when nothing is found.
        /// </summary>
        internal NonterminalToken GetParameterByName(string name, out int actualIndex)
        {
            if (IsNamedParameters && m_parametersByName.TryGetValue(name, out actualIndex))
                return m_parameters[actualIndex].ParameterToken as NonterminalToken;

            actualIndex = -1;
            return null;
        }

        internal ParameterTokenItem GetParameterItemByIndex(int index)
        {
            if (!IsNamedParameters && index >= 0 && index < m_parameters.Count)
                return m_parameters[index];

            return null;
        }

        /// <summary>
        /// Chooses the lookup by mode. For named calls, index is ignored and actualIndex comes from
        /// the name map. For positional calls, actualIndex echoes index even when it is out of
        /// range and the result is null.
        /// </summary>
        internal ParameterTokenItem GetParameterItemByIndexOrName(int index, string name, out int actualIndex)
        {
            if (IsNamedParameters)
                return GetParameterItemByName(name, out actualIndex);

            actualIndex = index;
            return GetParameterItemByIndex(index);
        }

        internal ParameterTokenItem GetParameterItemByName(string name, out int actualIndex)
        {
            if (IsNamedParameters && m_parametersByName.TryGetValue(name, out actualIndex))
                return m_parameters[actualIndex];

            actualIndex = -1;
            return null;
        }

        /// <summary>
        /// Comments before the first argument are gathered first, then the comments between each
        /// pair of arguments are split between them. Only after all collection are the comment
        /// tokens removed, so every walk above still sees the full token chain.
        /// </summary>
        internal void ProcessParameterComments()
        {
            if (m_parameters.Count <= 0)
                return;

            for (int scriptParameterIndex = 0; scriptParameterIndex < m_parameters.Count; scriptParameterIndex++)
            {
                CollectPrecendingComments(m_parameters[scriptParameterIndex], scriptParameterIndex);
                CollectPostComments(m_parameters[scriptParameterIndex], scriptParameterIndex);
            }

            ClearAllStartAndEndComments();
        }

        /// <summary>
        /// Fills GarbageToAlign for each argument that begins on a different line from its
        /// neighbour; arguments sharing a line keep it null. The neighbour is the previous
        /// argument, or the next one for the first argument. A lone argument has no neighbour and
        /// always gets its indentation recorded, with IsNewLineOptional false.
        /// </summary>
        internal void ProcessParametersGarbage()
        {
            for (int scriptParameterIndex = 0; scriptParameterIndex < m_parameters.Count; scriptParameterIndex++)
            {
                ParameterTokenItem parameter = m_parameters[scriptParameterIndex];
                bool isNextParameter = true;
                ParameterTokenItem siblingParameter = null;
                if (scriptParameterIndex - 1 >= 0)
                    siblingParameter = m_parameters[scriptParameterIndex - 1];
                else if (scriptParameterIndex + 1 < m_parameters.Count)
                {
                    siblingParameter = m_parameters[scriptParameterIndex + 1];
                    isNextParameter = false;
                }

                TerminalToken terminal = parameter.ParameterToken.AsNonterminal.FindTokenNonRecursive(SQLGrammarSymbols.fieldDefinitionName) as TerminalToken;
                bool isNewLineOptional = false;
                if (siblingParameter != null)
                {
                    TerminalToken prevTerminal = siblingParameter.ParameterToken.AsNonterminal.FindTokenNonRecursive(SQLGrammarSymbols.fieldDefinitionName) as TerminalToken;
                    // The order of the arguments to FindEnterBetweenTerminals keeps the left
                    // terminal earlier in the text. It is previous-then-current, or
                    // current-then-next for the first argument.
                    if (!(isNextParameter ? FindEnterBetweenTerminals(prevTerminal, terminal) : FindEnterBetweenTerminals(terminal, prevTerminal)))
                        continue;

                    // Against the previous argument, the flag looks at the following argument, and
                    // is false for the last one. For the first argument, it looks at the next one.
                    isNewLineOptional = isNextParameter ?
                        scriptParameterIndex + 1 < m_parameters.Count && HasPreviousSingleLineComment(m_parameters[scriptParameterIndex + 1].ParameterToken.AsNonterminal) :
                        HasPreviousSingleLineComment(siblingParameter.ParameterToken.AsNonterminal);
                }

                string text = GetStringIndentFromLineStart(terminal);
                parameter.GarbageToAlign = new ParameterTokenGarbage(text, isNewLineOptional);
            }
        }

        private void ClearAllStartAndEndComments()
        {
            // Only comment tokens are removed. NextComments may also hold the comma token made in
            // CollectPostComments, which stays untouched.
            foreach (ParameterTokenItem parameter in m_parameters)
            {
                foreach (TerminalToken token in parameter.PreviousComments)
                    if (token.IsComment)
                        token.RemoveToken(false);

                foreach (TerminalToken token in parameter.NextComments)
                    if (token.IsComment)
                        token.RemoveToken(false);
            }
        }

        /// <summary>
        /// Splits the comments after an argument between it and the next argument. After the last
        /// argument, every comment up to the next non-comment terminal belongs to it.
        /// </summary>
        private void CollectPostComments(ParameterTokenItem parameter, int scriptParameterIndex)
        {
            NonterminalToken curParameter = parameter.ParameterToken.AsNonterminal;
            if (curParameter == null)
                return;

            ParameterTokenItem siblingParameter;
            if (scriptParameterIndex == m_parameters.Count - 1)
            {
                TerminalToken currentComment = curParameter.RightmostTerminalNonComment.NextTerminal;
                for (; currentComment != null && currentComment.IsComment; currentComment = currentComment.NextTerminal)
                    parameter.NextComments.Add(currentComment);

                return;
            }

            siblingParameter = GetParameterByIndexOnly(scriptParameterIndex + 1);
            NonterminalToken siblingToken = siblingParameter.ParameterToken.AsNonterminal;
            TerminalToken firstTerminal = curParameter.RightmostTerminalNonComment;
            TerminalToken lastTerminal = siblingToken.LeftmostTerminalNonComment;

            List<LineItem> lines = SeparateByLines(firstTerminal, lastTerminal);
            // Everything between the two arguments is on one line. Trailing comments of the
            // current argument go to it, followed by a fresh comma token, and leading comments of
            // the next argument go to that argument.
            if (lines.Count <= 1)
            {
                TerminalToken currentParamEndTerminal = curParameter.RightmostTerminal;
                TerminalToken currentComment = firstTerminal.NextTerminal;
                for (; currentComment != null && currentComment.IsComment; currentComment = currentComment.NextTerminal)
                {
                    parameter.NextComments.Add(currentComment);
                    if (currentComment == currentParamEndTerminal)
                        break;
                }

                parameter.NextComments.Add(Signature.GetCommaToken(null).AsTerminal);

                currentComment = siblingToken.LeftmostTerminal;
                for (; currentComment != null && currentComment.IsComment; currentComment = currentComment.NextTerminal)
                {
                    siblingParameter.PreviousComments.Add(currentComment);
                    if (currentComment == lastTerminal)
                        break;
                }

                return;
            }

            int currentParamValueIndent = curParameter.LeftmostTerminalNonComment.GetIndentOfString(true, SQLGrammarSymbols.Comma);
            for (int i = 0; i < lines.Count; i++)
            {
                if (i == 0)
                {
                    parameter.NextComments.AddRange(lines[i].Tokens);
                    continue;
                }
                if (lines[i].Indent != currentParamValueIndent && currentParamValueIndent > 0 || i == lines.Count - 1)
                {
                    siblingParameter.PreviousComments.AddRange(lines[i].Tokens);
                    continue;
                }
                parameter.NextComments.AddRange(lines[i].Tokens);
            }
        }

        /// <summary>
        /// Acts only for the first argument, walking backwards over the comments directly in front
        /// of it, nearest first. Comments in front of later arguments are handled by
        /// CollectPostComments of the argument before them.
        /// </summary>
        private static void CollectPrecendingComments(ParameterTokenItem parameter, int scriptParameterIndex)
        {
            if (scriptParameterIndex != 0)
                return;

            NonterminalToken curParameter = parameter.ParameterToken.AsNonterminal;
            if (curParameter == null)
                return;

            TerminalToken currentComment = curParameter.LeftmostTerminalNonComment.PreviousTerminal;
            for (; currentComment.IsComment; currentComment = currentComment.PreviousTerminal)
                parameter.PreviousComments.Add(currentComment);
        }

        private static List<ParameterTokenItem> CreateParameterTokenList(IEnumerable<Token> parameters)
        {
            List<ParameterTokenItem> list = new List<ParameterTokenItem>();
            foreach (Token parameterToken in parameters)
                list.Add(new ParameterTokenItem(parameterToken));

            return list;
        }

        /// <summary>
        /// Walks from just after left up to right. The result is true as soon as a terminal starts
        /// a new line or a comment spans a line break, and otherwise whether right itself starts a
        /// new line. If right is never reached, the result is false.
        /// </summary>
        private static bool FindEnterBetweenTerminals(TerminalToken left, TerminalToken right)
        {
            TerminalToken currentRightTerminal = left.NextTerminal;
            for (; currentRightTerminal != null && currentRightTerminal != right; currentRightTerminal = currentRightTerminal.NextTerminal)
                if (currentRightTerminal.IsTokenOnNewLine(false) || IsCommentWithNewLine(currentRightTerminal))
                    return true;
            return currentRightTerminal != null && currentRightTerminal.IsTokenOnNewLine(false);
        }

        /// <summary>
        /// Returns the text after the last CR or LF. Example: "\r\n    " gives four spaces. The
        /// result is empty when there is no break or the break is the last character.
        /// </summary>
        private static string GetGarbageBeforeNewLine(string garbage)
        {
            int indexNewLine = garbage.LastIndexOfAny(SqlFormatterHelper.ArrayOfCrLf);
            if (indexNewLine >= 0 && indexNewLine + 1 < garbage.Length)
                return garbage.Substring(indexNewLine + 1);
            return string.Empty;
        }

        private static string GetStringIndentFromLineStart(TerminalToken token)
        {
            if (token.PrecedingGarbage.IsContainLineBreak())
                return GetGarbageBeforeNewLine(token.PrecedingGarbageText);

            StringBuilder builder = new StringBuilder(token.PrecedingGarbageText);
            TerminalToken current = token;
            while ((current = current.PreviousTerminal) != null)
            {
                if (IsCommentWithNewLine(current))
                {
                    string temp = GetGarbageBeforeNewLine(current.Text).Replace("*/", " ");
                    builder.Insert(0, GetWhiteSpacesString(temp));
                    return builder.ToString();
                }

                if (current.IsComment)
                    builder.Insert(0, GetWhiteSpacesString(current.Text));
                else
                {
                    int countSpaces = current.Symbol.Index == SQLGrammarSymbols.label ? 5 : current.Text.Length;
                    builder.Insert(0, " ", countSpaces);
                }

                if (current.PrecedingGarbage.IsContainLineBreak())
                {
                    builder.Insert(0, GetGarbageBeforeNewLine(current.PrecedingGarbageText));
                    return builder.ToString();
                }
                builder.Insert(0, current.PrecedingGarbageText);
            }
            return builder.ToString();
        }

        /// <summary>
        /// Keeps whitespace characters as they are and turns every other character into a space, so
        /// the width is kept.
        /// </summary>
        private static string GetWhiteSpacesString(IEnumerable<char> text)
        {
            StringBuilder builder = new StringBuilder();
            foreach (char c in text)
                builder.Append(char.IsWhiteSpace(c) ? c : ' ');
            return builder.ToString();
        }

        /// <summary>
        /// True when a single-line comment occurs inside the argument before its name terminal.
        /// Comments after the name don't count.
        /// </summary>
        private static bool HasPreviousSingleLineComment(NonterminalToken parameterToken)
        {
            for (TerminalToken currentTerminal = parameterToken.LeftmostTerminal; currentTerminal != null && currentTerminal.Symbol.Index != SQLGrammarSymbols.fieldDefinitionName; currentTerminal = currentTerminal.NextTerminal)
            {
                if (currentTerminal.IsComment && currentTerminal.AsComment.IsSingleline)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// A comment ends its line either by being single-line or by containing CR or LF in its
        /// text.
        /// </summary>
        private static bool IsCommentWithNewLine(Token token)
        {
            return token.IsComment && (token.AsComment.IsSingleline || token.Text.LastIndexOfAny(SqlFormatterHelper.ArrayOfCrLf) >= 0);
        }

        /// <summary>
        /// Groups the terminals from firstTerminal up to, but not including, lastTerminal into
        /// lines, keeping only comments and commas. The result always has at least one line. A
        /// single-line comment closes its line, so whatever follows starts a new item.
        /// </summary>
        private static List<LineItem> SeparateByLines(TerminalToken firstTerminal, TerminalToken lastTerminal)
        {
            List<LineItem> result = new List<LineItem>();
            TerminalToken temp = firstTerminal;

            LineItem item = new LineItem();
            result.Add(item);
            for (; temp != null && temp != lastTerminal; temp = temp.NextTerminal)
            {
                if (temp.IsTerminalOnNewLine())
                {
                    item = new LineItem();
                    result.Add(item);
                }
                // Indent is rewritten for each terminal until the line gets its first kept token,
                // so it ends up as the position of the first comment or comma.
                if (item.Tokens.Count == 0)
                    item.Indent = temp.GetLengthFromBeginString();

                if (temp.IsComment || temp.Symbol.Index == SQLGrammarSymbols.Comma)
                    item.AddToken(temp);
                if (temp.IsComment && temp.AsComment.IsSingleline)
                {
                    item = new LineItem();
                    result.Add(item);
                }
            }
            return result;
        }

        /// <summary>
        /// One text line between two arguments: its kept comments and commas, and the start
        /// position of the first of them.
        /// </summary>
        class LineItem
        {
            internal LineItem()
            {
                Tokens = new List<TerminalToken>();
            }

            internal int Indent { get; set; }
            internal List<TerminalToken> Tokens { get; }

            internal void AddToken(TerminalToken token)
            {
                Tokens.Add(token);
            }
        }

        /// <summary>
        /// One item per argument, in the order the arguments appear in the call; positions in the
        /// name map index into this list.
        /// </summary>
        private readonly List<ParameterTokenItem> m_parameters;
        /// <summary>
        /// Null for positional calls.
        /// </summary>
        private readonly SortedDictionary<string, int> m_parametersByName;
    }
}
