/*
 * Helpers that let autocomplete reason about a parsed token list. They match bracket and other
 * token pairs through TokenPairMatcher, split at top-level commas, map an editor Location to token
 * indices or a partial token text, and rebuild script text from a list that still holds the tokens
 * in s_garbageTokens. Lookups compare a Location with each token's start, or with its end, found
 * by advancing a copy of the start over the token text with ProcessText. The only state is static
 * readonly bitsets and two matcher instances. SplitByComma2 reverses its argument while it runs
 * and restores it before returning, and a small helper builds a hint data source of system
 * variable names.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.SplitByStatement;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using Token = SelsaRen.Common.GrammarParser.Tokens.Token;
using Location = SelsaRen.Common.Formatting.SyntaxHighlighting.Location;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers
{
    internal static class SystemVariableHintHelper
    {
        /// <summary>
        /// Creates one SystemVariableHint per name in StringHelper.SystemVariables, each linked
        /// back to the same CustomHintDataSource it is added to.
        /// </summary>
        internal static Types.DataSources.HintDataSource LoadSystemVariables()
        {
            Types.DataSources.CustomHintDataSource systemVariables = new Types.DataSources.CustomHintDataSource();
            systemVariables.Hints.Clear();

            return GetVariablesDataSource(StringHelper.SystemVariables, systemVariables);
        }


        /// <summary>
        /// Appends rather than replaces, so hints already in the source stay; LoadSystemVariables
        /// clears them before calling this.
        /// </summary>
        private static Types.DataSources.CustomHintDataSource GetVariablesDataSource(IEnumerable<string> listNames, Types.DataSources.CustomHintDataSource systemVariables)
        {
            foreach (string currentName in listNames)
            {
                systemVariables.Hints.Add( new Types.Hints.SystemVariableHint(currentName, systemVariables));
            }

            return systemVariables;
        }


    }


    /// <summary>
    /// Helper class with methods whose primary task is to work with TerminalTokens list.
    /// </summary>
    internal static class TerminalsHelper
    {
        #region Internal Properties

        internal static TokenPairMatcher BracketsMatcher { get { return s_bracketsMatcher; } }
        internal static TokenPairMatcher BeginEndMatcher { get { return s_beginEndMatcher; } }

        #endregion

        #region Fields

        /// <summary>
        /// Token ids used by the helpers below. IsIdentifierToken accepts the first two outright.
        /// </summary>
        private const int ID_CUSTOM_ID = 829;
        private const int AT_ID = 24;
        private const int BRACKET_OPEN_ID = 16;
        private const int BRACKET_CLOSE_ID = 17;
        private const int COMMA_ID = 20;

        /// <summary>
        /// Ids of tokens whose symbol names start with a letter but which IsIdentifierToken must
        /// still reject.
        /// </summary>
        private static readonly BitSet s_nonIdentifierTokens = new BitSet(new int[]
            {
                51, 67, 82, 139, 148, 156, 210, 222, 234, 236, 247, 157, 253, 257, 259, 264, 283, 293, 303, 307,
                309, 316, 323, 330, 338, 353, 416, 419, 434, 464, 542, 547, 557, 560, 265, 305, 333, 420, 543, 567,
                582, 334, 583, 587, 665, 677, 685, 690, 693, 695, 698, 705, 722, 726, 743, 754, 762, 773, 779, 782,
                793, 796, 588, 774, 800, 809, 823, 775, 830, 834, 844, 850, 832, 857, 861, 866, 871, 876, 888, 894,
                905, 915, 921, 1022, 1043, 1053, 1061, 1069, 1077, 1081, 1090, 1094, 1096, 1101, 1108, 1114, 1117, 1143, 1152, 1165,
                1173, 1175, 1204, 1213, 868, 1078, 1098, 1109, 1153, 1167, 1224, 1233, 1236, 1259, 1273, 1099, 1111, 1281, 1283, 1284,
                1289, 1292, 1299, 1311, 1316, 1341, 1318, 1368, 1372, 1387, 1403, 1439, 1470, 1472, 1484, 1491, 1506, 1510, 1514, 1534,
                1541, 1543, 1485, 1507, 1535, 1545, 1549, 1569, 1571, 1493, 1576, 1583, 1589, 1594, 1603, 1591, 1592, 4, 1, 3,
                0, 2
            });

        /// <summary>
        /// Ids checked by IsOperatorInSelectList.
        /// </summary>
        private static readonly BitSet s_operatorsInSelectList = new BitSet(new int[]
            {
                14, 15, 29, 30, 26, 27, 24, 28, 16, 32, 20, 21, 36, 7, 22, 23, 18, 38, 19, 33,
                34, 6, 37, 12, 13, 1341, 1493, 1143, 582, 67
            });

        /// <summary>
        /// Stateless instances behind BracketsMatcher and BeginEndMatcher, shared by every caller.
        /// </summary>
        private static readonly TokenPairMatcher s_bracketsMatcher = new BracketsMatcherImplementation();

        private static readonly TokenPairMatcher s_beginEndMatcher = new BeginEndMatcherImplementation();

        /// <summary>
        /// Ids treated as garbage by IsLocationWithinStatement. Runs of them right after a
        /// statement's last terminal are counted as part of that statement.
        /// </summary>
        private static readonly BitSet s_garbageTokens = new BitSet(new int[] { 2, 4, 5 });

        #endregion



        /// <summary>
        /// Either of the two ids above is accepted without further checks. Any other token counts
        /// only when its symbol name begins with a letter and its id is not in
        /// s_nonIdentifierTokens.
        /// </summary>
        internal static bool IsIdentifierToken(this Token terminalToken)
        {
            return terminalToken.Symbol.Index == ID_CUSTOM_ID
                    || terminalToken.Symbol.Index == AT_ID
                    || char.IsLetter(terminalToken.Symbol.Name[0]) && !s_nonIdentifierTokens.GetBit(terminalToken.Symbol.Index);
        }

        /// <summary>
        /// Returns (First, Second), where -1 means none. First is the index of the terminal that
        /// ends at the location or contains it. Second is the index of the terminal the location is
        /// at the start of or strictly inside. Terminals must be in ascending location order, since
        /// the scan stops at the first one starting past the location. Example: for 'SELECT'
        /// followed directly by '(', a location where '(' begins gives (0, 1). A location in the
        /// middle of 'SELECT' gives (0, 0), and its end, with a gap before the next token, gives
        /// (0, -1).
        /// </summary>
        internal static Pair<int, int> FindTerminalsAtLocation(IList<TerminalToken> terminals, Location location)
        {
            Pair<int, int> result = new Pair<int, int>(-1, -1);
            TerminalToken previousTerminal = null;
            Location previousLocation = null;

            //iterate through all terminals
            for (var i = 0; i < terminals.Count; i++)
            {
                TerminalToken currentTerminal = terminals[i];
                Location currentLocation = new Location(currentTerminal.Location);

                int result1 = location.CompareTo(currentLocation);

                // If location is equal to terminal location we set found index. If we are also at the end of previous terminal, the previous index is set too.
                if (result1 == 0)
                {
                    result.Second = i;
                    // Only a terminal that ends exactly where this one starts also counts as
                    // touching the location.
                    if (previousLocation != null && location.CompareTo(GetEndLocation(previousTerminal, previousLocation)) == 0)
                    {
                        result.First = i - 1;
                    }

                    return result;
                }

                // If location is less than current terminal location we need to check previous terminal location
                if (result1 < 0)
                {
                    // The location lies between the previous terminal's start and this one's
                    // start, so only the previous terminal can contain it. A location before the
                    // first terminal leaves the result at (-1, -1).
                    if (previousLocation != null)
                    {
                        result = CheckTerminalAtLocation(location, previousTerminal, i - 1, previousLocation);
                    }

                    return result;
                }

                previousTerminal = currentTerminal;
                previousLocation = currentLocation;
            }

            //check last terminal
            if (previousLocation != null)
            {
                // Reached when the location is past the start of the last terminal. A location
                // beyond its end, like an empty list, gives (-1, -1).
                result = CheckTerminalAtLocation(location, previousTerminal, terminals.Count - 1, previousLocation);
            }

            return result;
        }




        /// <summary>
        /// Finds the partner of the open or close token at index by counting depth. It scans
        /// forward from an open token or backward from a close token; the token at index brings the
        /// depth to 1, and the partner is where it drops back to 0. Example with brackets '( a ( b
        /// ) )' and index 0: depths run 1,1,2,2,1,0, so 5 is returned. Returns -1 for an
        /// out-of-range index, a token that is neither open nor close, or a missing partner. Open
        /// is checked first.
        /// </summary>
        internal static int GetMatchingTokenIndex(List<TerminalToken> terminals, int index, TokenPairMatcher matcher)
        {
            if (index >= 0 && index < terminals.Count)
            {

                if (matcher.IsOpen(terminals, index))
                {
                    int nValue = 0;
                    for (int i = index; i < terminals.Count; i++)
                    {
                        if (matcher.IsOpen(terminals, i))
                        {
                            nValue++;
                        }
                        else
                            if (matcher.IsClose(terminals, i))
                        {
                            nValue--;
                            if (nValue == 0)
                            {
                                return i;
                            }
                        }
                    }

                    return -1;
                }

                if (matcher.IsClose(terminals, index))
                {
                    int nValue = 0;
                    for (int i = index; i >= 0; i--)
                    {
                        if (matcher.IsClose(terminals, i))
                        {
                            nValue++;
                        }
                        else
                            if (matcher.IsOpen(terminals, i))
                        {
                            nValue--;
                            if (nValue == 0)
                            {
                                return i;
                            }
                        }
                    }

                    return -1;
                }
            }

            return -1;
        }

        /// <summary>
        /// Returns the partner token rather than its index, or null when there is none.
        /// </summary>
        internal static TerminalToken GetMatchingParentheses(List<TerminalToken> terminals, int index)
        {
            int matchingIndex = GetMatchingTokenIndex(terminals, index, BracketsMatcher);
            if (matchingIndex >= 0)
            {
                return terminals[matchingIndex];
            }

            return null;
        }


        /// <summary>
        /// Remove only round brackets
        /// </summary>
        /// <param name="terminalTokens">List of terminals to process</param>
        internal static void RemoveRoundBrackets(List<TerminalToken> terminalTokens)
        {
            // Strips one enclosing pair per pass, but only while the leading '(' matches the very
            // last token. So '((a))' becomes 'a', while '(a) + (b)' is left as is because the
            // first bracket closes before the end.
            while (terminalTokens.Count > 0 && terminalTokens[0].Symbol.Index == BRACKET_OPEN_ID)
            {
                TerminalToken matching = GetMatchingParentheses(terminalTokens, 0);
                if (matching == null || matching != terminalTokens[terminalTokens.Count - 1])
                {
                    break;
                }

                terminalTokens.RemoveAt(0);
                terminalTokens.RemoveAt(terminalTokens.Count - 1);
            }
        }

        /// <summary>
        /// Remove only round brackets
        /// </summary>
        /// <param name="terminalTokens">List of terminals to process</param>
        internal static void RemoveRoundBracket(List<TerminalToken> terminalTokens)
        {
            // Unlike RemoveRoundBrackets, only leading open brackets are dropped and their closing
            // brackets stay, so '((a))' becomes 'a))'.
            while (terminalTokens.Count > 0 && terminalTokens[0].Symbol.Index == BRACKET_OPEN_ID)
            {
                terminalTokens.RemoveAt(0);
            }
        }


        /// <summary>
        /// Removes all terminals up to and including the first terminal with the given token ID
        /// </summary>
        /// <param name="terminalTokens">Terminal tokens</param>
        /// <param name="tokenId">Token ID</param>
        /// <returns>Trimmed list</returns>
        internal static List<TerminalToken> RemoveTerminalsBefore(List<TerminalToken> terminalTokens, int tokenId)
        {
            // Works on a copy, so the caller's list is never changed. When no terminal has
            // tokenId, the copy is returned whole.
            var result = new List<TerminalToken>(terminalTokens);
            for (int i = 0; i < result.Count; i++)
            {
                if (result[i].Symbol.Index == tokenId)
                {
                    result.RemoveRange(0, i + 1);
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Splits at commas outside brackets, dropping those commas but keeping nested ones: 'a , f
        /// ( b , c ) , d' gives [a], [f ( b , c )], [d]. The result always has at least one list,
        /// so an empty input gives one empty list and a trailing comma gives a trailing empty list.
        /// Null entries are skipped.
        /// </summary>
        internal static List<List<TerminalToken>> SplitByComma1(List<TerminalToken> terminals)
        {
            var result = new List<List<TerminalToken>>();
            var terminalsEnumerator = terminals.GetEnumerator();
            result.Add(new List<TerminalToken>()); // first subset
            int bracketLevel = 0;
            while (terminalsEnumerator.MoveNext())
            {
                if (terminalsEnumerator.Current != null)
                {
                    switch (terminalsEnumerator.Current.Symbol.Index)
                    {
                        case BRACKET_OPEN_ID:
                            bracketLevel++;
                            break;
                        case BRACKET_CLOSE_ID:
                            // A stray close bracket at depth 0 leaves the depth at 0 instead of
                            // going negative, so later commas still split.
                            if (bracketLevel > 0)
                            {
                                bracketLevel--;
                            }
                            break;
                        case COMMA_ID:
                            if (bracketLevel == 0 && terminalsEnumerator.Current != null)
                            {
                                result.Add(new List<TerminalToken>());
                                continue;
                            }
                            break;
                    }
                    result[result.Count - 1].Add(terminalsEnumerator.Current);
                }
            }
            return result;
        }

        /// <summary>
        /// Same split as SplitByComma1 but scanning from the end, so unbalanced brackets are judged
        /// from the right. For 'a , ( b , c', SplitByComma1 returns [a], [( b , c] while this
        /// returns [a], [( b], [c]. The input list is reversed in place during the scan and put
        /// back before returning.
        /// </summary>
        internal static List<List<TerminalToken>> SplitByComma2(List<TerminalToken> terminals)
        {
            var result = new List<List<TerminalToken>>();
            terminals.Reverse();
            var terminalsEnumerator = terminals.GetEnumerator();

            result.Add(new List<TerminalToken>()); // first subset
            int bracketLevel = 0;
            while (terminalsEnumerator.MoveNext())
            {
                if (terminalsEnumerator.Current != null)
                {
                    switch (terminalsEnumerator.Current.Symbol.Index)
                    {
                        // Walking backward, a close bracket opens a level and an open bracket
                        // closes one.
                        case BRACKET_OPEN_ID:
                            if (bracketLevel > 0)
                            {
                                bracketLevel--;
                            }
                            break;
                        case BRACKET_CLOSE_ID:
                            bracketLevel++;
                            break;
                        case COMMA_ID:
                            if (bracketLevel == 0)
                            {
                                result.Add(new List<TerminalToken>());
                                continue;
                            }
                            break;
                    }
                    result[result.Count - 1].Add(terminalsEnumerator.Current);
                }
            }


            // Set terminals after the split.
            terminals.Reverse();
            // The lists were built from the end, so both their order and each list's contents are
            // reversed back to source order.
            result.Reverse();
            foreach (List<TerminalToken> tTemp in result)
            {
                tTemp.Reverse();
            }
            return result;
        }


        /// <summary>
        /// Compares only the number of statements and each pair's terminal counts, not the
        /// terminals themselves. Two different statements of the same length therefore count as
        /// equal.
        /// </summary>
        internal static bool ListsAreEquals(List<Statement> list1, List<Statement> list2)
        {
            if (list1.Count != list2.Count)
            {
                return false;
            }

            for (int i = 0; i < list1.Count; i++)
            {

                if (list1[i].Terminals.Count != list2[i].Terminals.Count)
                {
                    return false;
                }
            }

            return true;
        }


        /// <summary>
        /// Matches the tokens starting at startIndex against every id sequence in cases at once. It
        /// returns the index of the last token of the longest sequence matched in full, or
        /// startIndex when none matches. A sequence drops out at its first mismatch or once fully
        /// matched, and the scan stops when all have dropped out. Example: for cases {x, y} and {x,
        /// y, z} and tokens x y z at s, the first completes at s+1 setting max to 1, the second at
        /// s+2 setting max to 2, so s+2 is returned.
        /// </summary>
        internal static int ProcessAllowedTokens(List<TerminalToken> terminals, int startIndex, int[][] cases)
        {
            int max = 0;
            bool[] check = new bool[cases.Length];
            for (int j = 0; j < check.Length; j++)
            {
                check[j] = true;
            }

            int checkNumber = cases.Length;
            for (int i = startIndex; i < terminals.Count; i++)
            {
                for (int j = 0; j < check.Length; j++)
                {
                    if (check[j])
                    {
                        // i - startIndex is the position within each sequence. A sequence is
                        // dropped once fully matched, before it could be indexed past its end.
                        if (cases[j][i - startIndex] == terminals[i].Symbol.Index)
                        {
                            if (i - startIndex == cases[j].Length - 1)
                            {

                                max = cases[j].Length - 1;
                                check[j] = false;
                                checkNumber--;
                            }

                        }
                        else
                        {
                            check[j] = false;
                            checkNumber--;
                        }
                    }
                }

                if (checkNumber == 0)
                {
                    break;
                }

            }

            return startIndex + max;
        }


        /// <summary>
        /// Returns terminal substring for given location.
        /// </summary>
        /// <param name="terminalToken">Terminal symbol.</param>
        /// <param name="location">Location.</param>
        /// <param name="followingChar">Character at <paramref name="location"/></param>
        /// <returns>Substring</returns>
        internal static string GetTerminalPartialText(Token terminalToken, Location location, out char followingChar)
        {
            // Advances a copy of the token start one character at a time until it reaches the
            // location, so the returned prefix holds the characters before it. Example: for
            // 'SELECT' and a location three characters in, 'SEL' is returned with followingChar
            // 'E'. A location at or before the token start gives an empty string and the first
            // character.
            Location nextLocation = new Location(terminalToken.Location);
            char prevChar = '\0';
            int position = 0;
            foreach (char ch in terminalToken.Text)
            {
                if (nextLocation.CompareTo(location) >= 0)
                {
                    followingChar = position < terminalToken.Text.Length ? terminalToken.Text[position] : '\0';
                    return terminalToken.Text.Substring(0, position);
                }
                nextLocation.ProcessSymbol(ch, ref prevChar);
                position++;
            }
            // The location is past the start of every character, so the whole text is returned
            // with '\0'.
            followingChar = '\0';
            return terminalToken.Text;
        }

        /// <summary>
        /// Returns terminal substring for given location.
        /// </summary>
        /// <param name="terminalToken">Terminal symbol.</param>
        /// <param name="location">Location.</param>
        /// <returns>Substring</returns>
        internal static string GetTerminalPartialText(Token terminalToken, Location location)
        {
            char ch;
            return GetTerminalPartialText(terminalToken, location, out ch);
        }


        /// <summary>
        /// Checks if location is within Statement.
        /// </summary>
        /// <param name="statement">Statement</param>
        /// <param name="terminalsWithGarbage">List of terminals</param>
        /// <param name="location">Location to check</param>
        /// <returns>True if location is within Statement</returns>
        internal static bool IsLocationWithinStatement(Statement statement, List<TerminalToken> terminalsWithGarbage, Location location)
        {
            if (statement == null)
            {
                return false;
            }

            // Adding garbage to match terminals list
            var terminals = new List<TerminalToken>(statement.Terminals);
            // Extends a copy of the statement's terminals with the garbage tokens that directly
            // follow its last terminal in terminalsWithGarbage. A location inside that trailing
            // run then still counts as within the statement. If the last terminal is not in the
            // list, nothing is added.
            if (terminals.Count > 0)
            {
                int i = terminalsWithGarbage.IndexOf(terminals[terminals.Count - 1]);
                if (i >= 0)
                {
                    i++;
                    for (; i < terminalsWithGarbage.Count; i++)
                    {
                        // The run ends at the first token whose id is not in s_garbageTokens.
                        if (!s_garbageTokens.GetBit(terminalsWithGarbage[i].Symbol.Index))
                        {
                            break;
                        }
                        terminals.Add(terminalsWithGarbage[i]);
                    }
                }
            }

            return IsLocationInsideStatement(terminals, location);
        }



        /// <summary>
        /// Starting after index, returns the index of the first token at bracket depth 0 whose id
        /// is in SplitByStatementHelper.StatementBegin. Returns the list count when no such token
        /// follows, and a negative index unchanged. Tokens inside brackets are not considered as
        /// statement starts.
        /// </summary>
        internal static int SkipCondition(List<TerminalToken> terminalTokens, int index)
        {
            const int BRACKET_OPEN_ID = 16;
            const int BRACKET_CLOSE_ID = 17;

            if (index < 0)
            {
                return index;
            }

            int bracketLevel = 0;
            int previousIndex = index;
            index++;
            for (; index < terminalTokens.Count; index++)
            {
                switch (terminalTokens[index].Symbol.Index)
                {
                    case BRACKET_OPEN_ID:
                        bracketLevel++;
                        break;
                    case BRACKET_CLOSE_ID:
                        if (bracketLevel > 0)
                        {
                            bracketLevel--;
                        }
                        break;
                    default:
                        if (bracketLevel == 0
                            && SplitByStatementHelper.StatementBegin.GetBit(terminalTokens[index].Symbol.Index))
                        {
                            return index;
                        }
                        break;
                }
            }

            return (bracketLevel >= 0) ? terminalTokens.Count : previousIndex;
        }


        /// <summary>
        /// Returns the terminal before the block's current terminal. For a terminal that
        /// SplitByStatementHelper.IsExtendedTerminal accepts, the lookup is by list position.
        /// Otherwise it takes the last list entry whose position is below the current one's, which
        /// is the nearest preceding terminal when the list is ordered by position. Returns null
        /// when there is no current terminal or nothing precedes it.
        /// </summary>
        internal static TerminalToken GetPreviousTerminal(SplitByGoResult splitByGoResult)
        {
            TerminalToken current = splitByGoResult.CurrentTerminal;
            if (current == null)
            {
                return null;
            }

            if (SplitByStatementHelper.IsExtendedTerminal(current, true))
            {
                // Index 0, and -1 for a terminal not in the list, both give null.
                int index = splitByGoResult.CurrentGoBlockTerminals.IndexOf(current);
                return (index > 0) ? splitByGoResult.CurrentGoBlockTerminals[index - 1] : null;
            }

            for (int i = splitByGoResult.CurrentGoBlockTerminals.Count - 1; i >= 0; i--)
            {
                TerminalToken terminalTemp = splitByGoResult.CurrentGoBlockTerminals[i];
                if (terminalTemp.Location.Position < current.Location.Position)
                {
                    return terminalTemp;
                }
            }
            return null;
        }


        internal static bool IsOperatorInSelectList(Token terminal)
        {
            return s_operatorsInSelectList.GetBit(terminal.Symbol.Index);
        }


        /// <summary>
        /// Concatenates the text of every token from firstTerminal through lastTerminal, including
        /// garbage between them, comparing tokens with ==. If firstTerminal never occurs the result
        /// is empty. If lastTerminal comes first, the loop stops before anything is appended.
        /// </summary>
        internal static StringBuilder GenerateScript(IEnumerable<TerminalToken> terminalWithGarbage, TerminalToken firstTerminal, TerminalToken lastTerminal)
        {
            StringBuilder result = new StringBuilder();
            bool firstTerminalFound = false;
            foreach (TerminalToken terminal in terminalWithGarbage)
            {
                if (terminal == firstTerminal)
                {
                    firstTerminalFound = true;
                }
                if (firstTerminalFound)
                {
                    result.Append(terminal.Text);
                }
                if (terminal == lastTerminal)
                {
                    break;
                }
            }
            return result;
        }


        // Returns the text from beforeTerminal up to lastTerminal, cut off at the specified endLocation.
        internal static StringBuilder GenerateScript(IEnumerable<TerminalToken> terminalWithGarbage, TerminalToken beforeTerminal, TerminalToken lastTerminal, Location endLocation)
        {
            // Like the other overload, but each token's end location is compared with endLocation.
            // Tokens ending before it are appended whole. The first one ending at or after it
            // contributes only the prefix GetTerminalPartialText cuts at endLocation, and then the
            // loop stops.
            StringBuilder result = new StringBuilder();
            bool firstTerminalFound = false;
            foreach (TerminalToken terminal in terminalWithGarbage)
            {
                if (terminal == beforeTerminal)
                {
                    firstTerminalFound = true;
                }

                if (firstTerminalFound)
                {
                    var location = new Location(terminal.Location);
                    char ch = '\0';
                    // location becomes the token's end location.
                    location.ProcessText(terminal.Text, ref ch);
                    if (location.CompareTo(endLocation) < 0)
                    {
                        result.Append(terminal.Text);
                    }
                    else
                    {
                        result.Append(GetTerminalPartialText(terminal, endLocation));
                        break;
                    }

                }
                if (terminal == lastTerminal)
                {
                    break;
                }
            }
            return result;
        }


        #region Private Methods

        /// <summary>
        /// Checks if location is inside the statement
        /// </summary>
        /// <param name="terminalTokens">Statement terminals</param>
        /// <param name="location">Location to check</param>
        /// <returns>True if is inside the statement</returns>
        private static bool IsLocationInsideStatement(IList<TerminalToken> terminalTokens, Location location)
        {
            // A location counts as inside when it is strictly after the first token's start and no
            // later than the last token's end. The first token's own start does not count, and an
            // empty list never matches.
            if (terminalTokens == null || terminalTokens.Count == 0)
            {
                return false;
            }

            if (location.CompareTo(new Location(terminalTokens[0].Location)) <= 0)
            {
                return false;
            }

            var lastLocation = new Location(terminalTokens[terminalTokens.Count - 1].Location);
            // At or before the last token's start the location is already inside.
            if (location.CompareTo(lastLocation) <= 0)
            {
                return true;
            }

            char prevChar = '\0';
            // lastLocation is advanced over the last token's text to its end, which is the
            // inclusive upper bound.
            lastLocation.ProcessText(terminalTokens[terminalTokens.Count - 1].Text, ref prevChar);
            if (location.CompareTo(lastLocation) > 0)
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// Checks if location is in given terminal.
        /// </summary>
        /// <param name="location">Location to check.</param>
        /// <param name="terminal">Terminal symbol.</param>
        /// <param name="terminalIndex">Index of the terminal in terminals list.</param>
        /// <param name="terminalLocation">Location of the terminal.</param>
        /// <returns>Pair of found indexes.</returns>
        private static Pair<int, int> CheckTerminalAtLocation(Location location, Token terminal, int terminalIndex, Location terminalLocation)
        {
            // Example: a location between the terminal's start and end sets both indexes; one
            // exactly at its end sets only First; one past its end sets neither.
            Pair<int, int> result = new Pair<int, int>(-1, -1);

            // Checks if location is not after the end of the terminal and sets first found index to current index.
            int result2 = location.CompareTo(GetEndLocation(terminal, terminalLocation));
            if (result2 <= 0)
            {
                result.First = terminalIndex;
            }

            // Checks if location is before the end of the terminal, so we know that we are inside found terminal
            if (result2 < 0)
            {
                result.Second = terminalIndex;
            }

            return result;
        }


        /// <summary>
        /// Works on a clone so the caller's begin location is not moved.
        /// </summary>
        private static Location GetEndLocation(Token terminal, Location beginLocation)
        {
            char ch = '\0';
            Location endLocation = beginLocation.Clone();
            endLocation.ProcessText(terminal.Text, ref ch);
            return endLocation;
        }
        #endregion

        #region Nested Types

        /// <summary>
        /// Defines which tokens open and close a pair for GetMatchingTokenIndex; IsAny reports
        /// either.
        /// </summary>
        internal abstract class TokenPairMatcher
        {
            public abstract bool IsOpen(IList<TerminalToken> terminals, int index);

            public abstract bool IsClose(IList<TerminalToken> terminals, int index);

            public bool IsAny(List<TerminalToken> terminals, int index)
            {
                return IsOpen(terminals, index) || IsClose(terminals, index);
            }
        }

        /// <summary>
        /// Pairs tokens with BRACKET_OPEN_ID and BRACKET_CLOSE_ID.
        /// </summary>
        private class BracketsMatcherImplementation : TokenPairMatcher
        {
            public override bool IsOpen(IList<TerminalToken> terminals, int index)
            {
                return terminals[index].Symbol.Index == BRACKET_OPEN_ID;
            }

            public override bool IsClose(IList<TerminalToken> terminals, int index)
            {
                return terminals[index].Symbol.Index == BRACKET_CLOSE_ID;
            }
        }

        private class BeginEndMatcherImplementation : TokenPairMatcher
        {
            /// <summary>
            /// Token id 265 always opens. Id 234 opens unless the token after it has one of the ids
            /// listed below, and a 234 at the end of the list opens.
            /// </summary>
            public override bool IsOpen(IList<TerminalToken> terminals, int index)
            {
                int tokenId = terminals[index].Symbol.Index;
                switch (tokenId)
                {
                    case 234:
                        {
                            if (index == int.MaxValue)
                            {
                                return true;
                            }

                            int nextIndex = index + 1;
                            if (nextIndex < terminals.Count)
                            {
                                switch (terminals[nextIndex].Symbol.Index)
                                {
                                    case 343:
                                    case 573:
                                    case 583:
                                    case 1506:
                                    case 1507:
                                        return false;
                                }
                            }

                            return true;
                        }
                    case 265:
                        return true;
                    default:
                        return false;
                }
            }

            /// <summary>
            /// Only token id 677 closes, and not when the next token has id 343. A 677 at the end
            /// of the list closes.
            /// </summary>
            public override bool IsClose(IList<TerminalToken> terminals, int index)
            {
                int tokenId = terminals[index].Symbol.Index;
                if (tokenId == 677)
                {
                    if (index == int.MaxValue)
                    {
                        return true;
                    }

                    int nextIndex = index + 1;
                    if (nextIndex < terminals.Count && terminals[nextIndex].Symbol.Index == 343)
                    {
                        return false;
                    }

                    return true;
                }

                return false;
            }
        }

        #endregion
    }

}
