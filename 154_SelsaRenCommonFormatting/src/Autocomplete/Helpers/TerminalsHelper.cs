using SelsaRen.Common.Formatting.Autocomplete.Helpers.SplitByStatement;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using System.Text;
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers
{
    /// <summary>
    /// Represent helper which is mainly used for working with T-SQL terminals
    /// </summary>
    internal static class TerminalsHelper
    {
        /// <summary>
        /// Symbols counted as trailing garbage after a statement's last terminal.
        /// </summary>
        private static readonly BitSet s_garbageTokens = new BitSet(new[]
        {
            2, 4, 5
        });

        private static readonly BitSet s_nonIdentifierTokens = new BitSet(new[]
        {
            51, 67, 82, 139, 148, 156, 210, 222, 234, 236, 247, 157, 253, 257, 259, 264, 283, 293, 303, 307,
            309, 316, 323, 330, 338, 353, 416, 419, 434, 464, 542, 547, 557, 560, 265, 305, 333, 420, 543, 567,
            582, 334, 583, 587, 665, 677, 685, 690, 693, 695, 698, 705, 722, 726, 743, 754, 762, 773, 779, 782,
            793, 796, 588, 774, 800, 809, 823, 775, 830, 834, 844, 850, 832, 857, 861, 866, 871, 876, 888, 894,
            905, 915, 921, 1022, 1043, 1053, 1061, 1069, 1077, 1081, 1090, 1094, 1096, 1101, 1108, 1114, 1117, 1143, 1152, 1165,
            1173, 1175, 1204, 1213, 868, 1078, 1098, 1109, 1153, 1167, 1224, 1233, 1236, 1259, 1273, 1099, 1111, 1281, 1283, 1284,
            1289, 1292, 1299, 1311, 1316, 1341, 1318, 1368, 1372, 1387, 1403, 1439, 1470, 1472, 1484, 1491, 1506, 1510, 1514, 1534,
            1541, 1543, 1485, 1507, 1535, 1545, 1549, 1569, 1571, 1493, 1576, 1583, 1589, 1594, 1603, 1591, 1592,

            4, 1, 3, 0, 2
        });

        private static readonly BitSet s_operatorsInSelectList = new BitSet(new int[]
        {
            14, 15, 29, 30, 26, 27, 24, 28, 16, 32,
            20, 21, 36, 7, 22, 23, 18, 38, 19, 33,
            34, 6, 37, 12, 13, 1341, 1493, 1143, 582, 67
        });

        /// <summary>
        /// Get begin/end pair matcher
        /// </summary>
        internal static TokenPairMatcher BeginEndMatcher { get; } = new BeginEndMatcherImplementation();

        /// <summary>
        /// Get parentheses pair matcher
        /// </summary>
        internal static TokenPairMatcher BracketsMatcher { get; } = new BracketsMatcherImplementation();

        /// <summary>
        /// Pair matcher which could be applied for pairable tokens like begin/end or parentheses
        /// </summary>
        internal abstract class TokenPairMatcher
        {
            /// <summary>
            /// Determines whether token by specified index is close token of pair
            /// </summary>
            /// <param name="terminals">List of terminals</param>
            /// <param name="index">Index of terminal</param>
            public abstract bool IsClose(IList<TerminalToken> terminals, int index);

            /// <summary>
            /// Determines whether token by specified index is open token of pair
            /// </summary>
            /// <param name="terminals">List of terminals</param>
            /// <param name="index">Index of terminal</param>
            public abstract bool IsOpen(IList<TerminalToken> terminals, int index);

            /// <summary>
            /// Determines whether token by specified index is open or close token of pair 
            /// </summary>
            /// <param name="terminals">List of terminals</param>
            /// <param name="index">Index of terminal</param>
            public bool IsAny(List<TerminalToken> terminals, int index)
            {
                return IsOpen(terminals, index) || IsClose(terminals, index);
            }
        }

        /// <summary>
        /// BEGIN/END matcher implementation
        /// </summary>
        private class BeginEndMatcherImplementation : TokenPairMatcher
        {
            /// <summary>
            /// Determines whether token by specified index is close token of pair or not
            /// </summary>
            /// <param name="terminals">List of terminals</param>
            /// <param name="index">Index of terminal</param>
            public override bool IsClose(IList<TerminalToken> terminals, int index)
            {
                if (terminals[index].Symbol.Index == SqlToken.END)
                {
                    // This guard can only be true when index is int.MaxValue; for any other index
                    // the next terminal is looked at.
                    if (index == int.MaxValue)
                    {
                        return true;
                    }

                    var nextTokenIndex = index + 1;
                    // END followed by CONVERSATION is not a block close, so it does not pair with
                    // BEGIN or CASE.
                    if (nextTokenIndex < terminals.Count && terminals[nextTokenIndex].Symbol.Index == SqlToken.CONVERSATION)
                    {
                        return false;
                    }

                    return true;
                }

                return false;
            }

            /// <summary>
            /// Determines whether token by specified index is open token of pair or not
            /// </summary>
            /// <param name="terminals">List of terminals</param>
            /// <param name="index">Index of terminal</param>
            public override bool IsOpen(IList<TerminalToken> terminals, int index)
            {
                switch (terminals[index].Symbol.Index)
                {
                    case SqlToken.BEGIN:
                        if (index == int.MaxValue)
                        {
                            return true;
                        }

                        var nextTokenIndex = index + 1;
                        // BEGIN followed by CONVERSATION or one of the listed symbols does not
                        // open a block, so it is not counted as an opener; a BEGIN as the last
                        // terminal still opens one.
                        if (nextTokenIndex < terminals.Count)
                        {
                            switch (terminals[nextTokenIndex].Symbol.Index)
                            {
                                case SqlToken.CONVERSATION:
                                case 573:
                                case 583:
                                case 1506:
                                case 1507:
                                    return false;
                            }
                        }

                        return true;
                    // CASE opens a block closed by END, so BEGIN and CASE share one nesting
                    // counter.
                    case SqlToken.CASE:
                        return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Bracket matcher implementation - applicable to parentheses
        /// </summary>
        private class BracketsMatcherImplementation : TokenPairMatcher
        {
            /// <summary>
            /// Determines whether token by specified index is close token of pair or not
            /// </summary>
            /// <param name="terminals">List of terminals</param>
            /// <param name="index">Index of terminal</param>
            public override bool IsClose(IList<TerminalToken> terminals, int index)
            {
                return terminals[index].Symbol.Index == SqlToken.RPAREN;
            }

            /// <summary>
            /// Determines whether token by specified index is open token of pair or not
            /// </summary>
            /// <param name="terminals">List of terminals</param>
            /// <param name="index">Index of terminal</param>
            public override bool IsOpen(IList<TerminalToken> terminals, int index)
            {
                return terminals[index].Symbol.Index == SqlToken.LPAREN;
            }
        }

        /// <summary>
        /// Finds terminals which is before/after the specified location and which is inside specified statement
        /// </summary>
        /// <param name="terminals">List of terminals</param>
        /// <param name="location">Zero-based location in statement terminals text</param>
        /// <returns>Pair of indexes which represent indexes of found terminals from <paramref name="terminals"/></returns>
        internal static Pair<int, int> FindTerminalsAtLocation(IList<TerminalToken> terminals, Location location)
        {
            // Both indexes start at -1, meaning no terminal before (First) or at (Second) the
            // location; either or both may stay -1.
            var result = new Pair<int, int>(-1, -1);
            TerminalToken previousTerminal = null;
            Location previousBeginLocation = null;

            for (var i = 0; i < terminals.Count; i++)
            {
                var currentTerminal = terminals[i];
                var compareLocation = new Location(currentTerminal.Location);

                var compareResult = location.CompareTo(compareLocation);
                // The location sits exactly on the start of terminal i, so i is the terminal at
                // the cursor; the previous terminal is also reported when it ends right there with
                // no gap, as with "a(" where the cursor is between the two tokens.
                if (compareResult == 0)
                {
                    result.Second = i;

                    if (previousBeginLocation != null && location.CompareTo(GetEndLocation(previousTerminal, previousBeginLocation)) == 0)
                    {
                        result.First = i - 1;
                    }

                    return result;
                }

                // Terminals are walked in ascending location order, so the first terminal that
                // starts past the location ends the search; only the previous terminal can still
                // contain or touch the location.
                if (compareResult < 0)
                {
                    if (previousBeginLocation != null)
                    {
                        result = CheckTerminalAtLocation(location, previousTerminal, i - 1, previousBeginLocation);
                    }

                    return result;
                }

                previousBeginLocation = compareLocation;
                previousTerminal = currentTerminal;
            }

            // The location lies at or after the start of the last terminal, so only that terminal
            // is checked against it.
            if (previousBeginLocation != null)
            {
                result = CheckTerminalAtLocation(location, previousTerminal, terminals.Count - 1, previousBeginLocation);
            }

            return result;
        }

        /// <summary>
        /// Generates SQL script from specified terminals
        /// </summary>
        /// <param name="terminalWithGarbage">Collection of terminals from which the script should be generated</param>
        /// <param name="firstTerminal">First terminal from which the script should be generated</param>
        /// <param name="lastTerminal">Last terminal with which the script should be ended</param>
        /// <returns>Generated SQL code</returns>
        internal static StringBuilder GenerateScript(IEnumerable<TerminalToken> terminalWithGarbage, TerminalToken firstTerminal, TerminalToken lastTerminal)
        {
            StringBuilder result = new StringBuilder();
            bool canAppenTerminals = false;

            // The bounds are compared by reference, so firstTerminal and lastTerminal must be the
            // same instances held in the collection. If firstTerminal is absent the result is
            // empty; lastTerminal is included, and if it is absent the text runs to the end.
            foreach (TerminalToken currentToken in terminalWithGarbage)
            {
                if (currentToken == firstTerminal)
                {
                    canAppenTerminals = true;
                }

                if (canAppenTerminals)
                {
                    result.Append(currentToken.Text);
                }

                if (currentToken == lastTerminal)
                {
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Generates SQL script from specified terminals to the specified location
        /// </summary>
        /// <param name="terminalWithGarbage">Collection of terminals from which the script should be generated</param>
        /// <param name="beforeTerminal">First terminal from which the script should be generated</param>
        /// <param name="lastTerminal">Last terminal with which the script should be ended</param>
        /// <param name="endLocation">Location to which the script should be generated</param>
        /// <returns>Generated SQL script to the specified location</returns>
        internal static StringBuilder GenerateScript(IEnumerable<TerminalToken> terminalWithGarbage, TerminalToken beforeTerminal, TerminalToken lastTerminal, Location endLocation)
        {
            StringBuilder result = new StringBuilder();
            bool beforeTermFound = false;
            char notUsed = '\0';

            foreach (TerminalToken currentToken in terminalWithGarbage)
            {
                if (currentToken == beforeTerminal)
                {
                    beforeTermFound = true;
                }

                if (beforeTermFound)
                {
                    // The end of each token is computed from its start and text, so a token ending
                    // exactly at endLocation is cut through the partial-text path, which returns
                    // it whole.
                    Location currentLocation = new Location(currentToken.Location);
                    currentLocation.ProcessText(currentToken.Text, ref notUsed);

                    if (currentLocation.CompareTo(endLocation) < 0)
                    {
                        result.Append(currentToken.Text);
                    }
                    else
                    {
                        // The first token reaching endLocation is cut at that point and the loop
                        // stops, so the text never runs past endLocation.
                        result.Append(GetTerminalPartialText(currentToken, endLocation));
                        break;
                    }
                }

                if (currentToken == lastTerminal)
                {
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Gets matching parentheses token for the specified token bt its index
        /// </summary>
        /// <param name="terminals">List of terminal tokens</param>
        /// <param name="index">Index of parenthese for which the matching parentheses should be found</param>
        /// <returns>Matching parenthese for the token found by the specified index</returns>
        internal static TerminalToken GetMatchingParentheses(List<TerminalToken> terminals, int index)
        {
            var parenthesesIndex = GetMatchingTokenIndex(terminals, index, BracketsMatcher);

            return parenthesesIndex < 0 ? null : terminals[parenthesesIndex];
        }

        /// <summary>
        /// Gets index of matching token for specified token by its index
        /// </summary>
        /// <param name="terminals">List of tokens</param>
        /// <param name="index">Index of token for which the matching token should be found</param>
        /// <param name="matcher">Token pair matcher</param>
        /// <returns>Index of matching token</returns>
        internal static int GetMatchingTokenIndex(List<TerminalToken> terminals, int index, TokenPairMatcher matcher)
        {
            // An index outside the list, or a token that is neither an opener nor a closer, gives
            // -1.
            if (index >= 0 && index < terminals.Count)
            {
                if (matcher.IsOpen(terminals, index))
                {
                    var parenthesesCount = 0;

                    // The scan starts at the opener itself, so the count is 1 after the first step
                    // and the matching close brings it back to 0; with ( ( ) ) from index 0 the
                    // result is 3.
                    for (var i = index; i < terminals.Count; i++)
                    {
                        if (matcher.IsOpen(terminals, i))
                        {
                            parenthesesCount++;
                        }
                        else if (matcher.IsClose(terminals, i))
                        {
                            parenthesesCount--;
                            if (parenthesesCount == 0)
                            {
                                return i;
                            }
                        }
                    }

                    // The list ended before the opener was balanced, so there is no match.
                    return -1;
                }

                if (matcher.IsClose(terminals, index))
                {
                    var parenthesesCount = 0;

                    // Mirrors the forward scan, walking backwards from the closer and counting
                    // closers up and openers down.
                    for (var i = index; i >= 0; i--)
                    {
                        if (matcher.IsClose(terminals, i))
                        {
                            parenthesesCount++;
                        }
                        else if (matcher.IsOpen(terminals, i))
                        {
                            parenthesesCount--;

                            if (parenthesesCount == 0)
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
        /// Gets a terminal before the first terminal of statement at the end of <paramref name="splitByGoResult"/>
        /// </summary>
        /// <param name="splitByGoResult">The result of splitting</param>
        /// <returns>The terminal before the first terminal of statement at the end of <paramref name="splitByGoResult"/>
        /// or null if there's no such terminal</returns>
        internal static TerminalToken GetPreviousTerminal(SplitByGoResult splitByGoResult)
        {
            TerminalToken statementBeginTerm = splitByGoResult.CurrentTerminal;

            if (statementBeginTerm == null)
            {
                return null;
            }
            else if (SplitByStatementHelper.IsExtendedTerminal(statementBeginTerm, true))
            {
                // Extended terminals are looked up by position in the GO block list, so the
                // terminal just before them in that list is returned; index 0 or absent gives
                // null.
                int index = splitByGoResult.CurrentGoBlockTerminals.IndexOf(statementBeginTerm);

                if (index <= 0)
                {
                    return null;
                }

                return splitByGoResult.CurrentGoBlockTerminals[index - 1];
            }

            // Otherwise the last terminal of the block whose position is less than the statement
            // start is returned, scanning from the end.
            for (int i = splitByGoResult.CurrentGoBlockTerminals.Count - 1; i >= 0; i--)
            {
                TerminalToken token = splitByGoResult.CurrentGoBlockTerminals[i];

                if (token.Location.Position < statementBeginTerm.Location.Position)
                {
                    return token;
                }
            }

            return null;
        }

        /// <summary>
        /// Gets terminal partial text from beginning to the specified location
        /// </summary>
        /// <param name="terminalToken">Terminal from which the partial text should be returned</param>
        /// <param name="location">Location</param>
        /// <param name="followingChar">A following char</param>
        /// <returns>Partial text which are collected before location</returns>
        internal static string GetTerminalPartialText(Token terminalToken, Location location, out char followingChar)
        {
            Location currentLocation = new Location(terminalToken.Location);

            char previousChar = '\0';
            int currentPosition = 0;
            string terminalText = terminalToken.Text;

            for (var l = 0; l < terminalText.Length; l++)
            {
                char currentChar = terminalText[l];

                // The location is checked before each character, so the returned prefix holds
                // exactly the characters before it, and followingChar is the first character at or
                // after it.
                if (currentLocation.CompareTo(location) >= 0)
                {
                    followingChar = currentPosition < terminalToken.Text.Length ? terminalToken.Text[currentPosition] : '\0';
                    return terminalToken.Text.Substring(0, currentPosition);
                }

                currentLocation.ProcessSymbol(currentChar, ref previousChar);
                currentPosition++;
            }

            // The location is at or past the token end, so the whole text is returned with no
            // following char.
            followingChar = '\0';
            return terminalToken.Text;
        }

        /// <summary>
        /// Gets terminal partial text from beginning to the specified location
        /// </summary>
        /// <param name="terminalToken">Terminal from which the partial text should be returned</param>
        /// <param name="location">Location</param>
        /// <returns>Partial text which are collected before location</returns>
        internal static string GetTerminalPartialText(Token terminalToken, Location location)
        {
            char notUsed;
            return GetTerminalPartialText(terminalToken, location, out notUsed);
        }

        /// <summary>
        /// Determines whether a terminal is identifier or not
        /// </summary>
        /// <param name="terminalToken">Terminal to check</param>
        /// <returns>True: terminal is identifier. False: otherwise</returns>
        internal static bool IsIdentifierToken(Token terminalToken)
        {
            // Symbol 829 and symbol 24 always count as identifiers; any other symbol counts only
            // when its name starts with a letter and it is not in the non-identifier set.
            return terminalToken.Symbol.Index == 829 || terminalToken.Symbol.Index == 24 ||
                char.IsLetter(terminalToken.Symbol.Name[0]) && !s_nonIdentifierTokens.GetBit(terminalToken.Symbol.Index);
        }

        /// <summary>
        /// Checks if location is within specified statement
        /// </summary>
        /// <param name="statement">Statement</param>
        /// <param name="terminalsWithGarbage">List of terminals including garbage</param>
        /// <param name="location">Location</param>
        /// <returns>True: location is within statement. False: otherwise.</returns>
        internal static bool IsLocationWithinStatement(Statement statement, List<TerminalToken> terminalsWithGarbage, Location location)
        {
            if (statement == null)
            {
                return false;
            }

            // A copy is taken so that trailing garbage tokens can be appended without changing the
            // statement.
            var terminals = new List<TerminalToken>(statement.Terminals);

            if (terminals.Count > 0)
            {
                var lastIndex = terminalsWithGarbage.IndexOf(terminals[terminals.Count - 1]);
                
                if (lastIndex >= 0)
                {
                    lastIndex++;
                    // Garbage tokens right after the statement are added so that a cursor inside
                    // them still counts as within the statement.
                    while (lastIndex < terminalsWithGarbage.Count)
                    {
                        if (s_garbageTokens.GetBit(terminalsWithGarbage[lastIndex].Symbol.Index))
                        {
                            terminals.Add(terminalsWithGarbage[lastIndex]);
                            lastIndex++;
                        }
                        else
                        {
                            break;
                        }
                    }
                }
            }

            return IsLocationInsideStatement(terminals, location);
        }

        internal static bool IsOperatorInSelectList(Token terminal)
        {
            return s_operatorsInSelectList.GetBit(terminal.Symbol.Index);
        }

        /// <summary>
        /// Check if two statement lists are equals
        /// </summary>
        /// <param name="list1">First list</param>
        /// <param name="list2">Second list</param>
        /// <returns>True: lists are equal. False: otherwise</returns>
        internal static bool ListsAreEquals(List<Statement> list1, List<Statement> list2)
        {
            // Only the statement counts and per-statement terminal counts are compared, not the
            // tokens themselves.
            if (list1.Count != list2.Count)
            {
                return false;
            }

            for (var i = 0; i < list1.Count; i++)
            {
                if (list1[i].Terminals.Count != list2[i].Terminals.Count)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Checks if statement contains one of the allowed sequence of tokens
        /// </summary>
        /// <param name="terminals">Terminal list</param>
        /// <param name="startIndex">Index from which the sequence is searched</param>
        /// <param name="cases">Allowed sequences of tokens</param>
        /// <returns>Index of the last element of the matched sequence</returns>
        internal static int ProcessAllowedTokens(List<TerminalToken> terminals, int startIndex, int[][] cases)
        {
            // *** This function actually search for the sequence of tokens which matches at least one of the cases
            // *** described in the "cases" parameter. Return value is an index of the last element of the sequence.

            var tokenIndex = 0; // *** Number of elements of matched sequence
            // One flag per case; a flag turns false once its case has either fully matched or
            // failed on some element.
            var testCondition = new bool[cases.Length]; // *** Shows if at least one element matched for the each case

            // *** At the start all possible cases have have the potential to match - all are satisfy the test condition
            for (int i = 0; i < testCondition.Length; i++)
            {
                testCondition[i] = true;
            }

            // Counts cases still in play; it only goes down, once per case, when that case
            // completes or fails.
            int counter = cases.Length; // *** The number of cases for which was never matched any element

            // *** Iterate through terminals for all the cases
            for (int i = startIndex; i < terminals.Count; i++)
            {
                for (int j = 0; j < testCondition.Length; j++)
                {
                    if (testCondition[j])
                    {
                        // *** If the current terminal match to a corresponding element of a case - we should check condition for that case
                        // *** If not - that case will be marked as case for which no element matched
                        if (cases[j][i - startIndex] == terminals[i].Symbol.Index)
                        {
                            // *** If terminal sequence matched the current case full - that is a case with the number of elements that matched,
                            // *** Also the case should be marked as one "no element matched"
                            if (i - startIndex == cases[j].Length - 1)
                            {
                                // When several cases match fully, the one completed last wins;
                                // with cases {A} and {A, B} over A B, tokenIndex ends as 1, so the
                                // result is startIndex + 1.
                                tokenIndex = cases[j].Length - 1;
                                testCondition[j] = false;
                                counter--;
                            }
                        }
                        else
                        {
                            testCondition[j] = false;
                            // A case whose element differs from the current terminal drops out and
                            // is counted once, so counter reaches zero when every case has either
                            // matched fully or failed.
                            counter--;
                        }
                    }
                }

                // *** If all cases are marked as cases for which no elements matched - break the cycle
                if (counter == 0)
                {
                    break;
                }
            }

            // If no case matches fully, tokenIndex stays 0 and the result is startIndex itself,
            // the same value as a one-element match, so callers cannot tell the two apart from the
            // return value.
            return startIndex + tokenIndex;
        }

        /// <summary>
        /// Removes round bracket (opened bracket) from the beginning on terminal list
        /// </summary>
        /// <param name="terminalTokens">Terminal list</param>
        internal static void RemoveRoundBracket(List<TerminalToken> terminalTokens)
        {
            while (terminalTokens.Count > 0 && terminalTokens[0].Symbol.Index == SqlToken.LPAREN)
            {
                terminalTokens.RemoveAt(0);
            }
        }

        /// <summary>
        /// Removes bracket pairs from the terminal list
        /// </summary>
        /// <param name="terminalTokens">Terminal list</param>
        internal static void RemoveRoundBrackets(List<TerminalToken> terminalTokens)
        {
            while (terminalTokens.Count > 0 && terminalTokens[0].Symbol.Index == SqlToken.LPAREN)
            {
                TerminalToken closedParentheses = GetMatchingParentheses(terminalTokens, 0);

                // A pair is stripped only when the leading "(" closes at the very last token. For
                // "(a) + (b)" the "(" matches ")" at index 2, not the last token, so nothing is
                // removed.
                if (closedParentheses == null || closedParentheses != terminalTokens[terminalTokens.Count - 1])
                {
                    break;
                }

                terminalTokens.RemoveAt(0);
                terminalTokens.RemoveAt(terminalTokens.Count - 1);
            }
        }

        /// <summary>
        /// Remove all terminals before occurrence of terminal with specified terminal token
        /// </summary>
        /// <param name="terminalTokens">Terminal list</param>
        /// <param name="tokenId">Terminal token</param>
        /// <returns>Terminal list without skipped terminals</returns>
        internal static List<TerminalToken> RemoveTerminalsBefore(List<TerminalToken> terminalTokens, int tokenId)
        {
            // The input list is left unchanged. If tokenId is never found, the copy is returned
            // whole; otherwise the found token is removed along with everything before it.
            List<TerminalToken> terminalTokensCopy = new List<TerminalToken>(terminalTokens);

            for (int i = 0; i < terminalTokensCopy.Count; i++)
            {
                if (terminalTokensCopy[i].Symbol.Index == tokenId)
                {
                    terminalTokensCopy.RemoveRange(0, i + 1);
                    break;
                }
            }

            return terminalTokensCopy;
        }

        /// <summary>
        /// Search for the index of the first element after the parentheses block.
        /// </summary>
        /// <param name="terminalTokens">The list of terminals</param>
        /// <param name="index">The index of open parentheses</param>
        /// <returns>The index of the first element that follows the closing parentheses.</returns>
        internal static int SkipCondition(List<TerminalToken> terminalTokens, int index)
        {
            if (index < 0)
            {
                return index;
            }

            int parCount = 0;
            int initialIndex = index;
            // The scan starts after the token at index. A stray ")" never drives the count below
            // zero, so the first statement-beginning token at depth 0 ends the skip.
            index++;

            for (; index < terminalTokens.Count; index++)
            {
                switch (terminalTokens[index].Symbol.Index)
                {
                    case SqlToken.LPAREN: // *** Increase balance for each open bracket
                        parCount++;
                        
                        break;
                    case SqlToken.RPAREN: // *** Decrease balance for each closing bracket
                        if (parCount > 0)
                            parCount--;
                        
                        break;
                    default:
                        if (parCount == 0 && SplitByStatementHelper.StatementBegin.GetBit(terminalTokens[index].Symbol.Index))
                        {
                            return index;
                        }
                        break;
                }
            }

            // ** If we reach the end of the list with opened bracket not closed
            // ** this is the case we should return list size as response
            return parCount >= 0 ? terminalTokens.Count : initialIndex;
        }

        /// <summary>
        /// Split terminal list into parts which are being separated by comma. 
        /// Considering parentheses.
        /// </summary>
        /// <param name="terminals">Terminal list</param>
        /// <returns>List of terminal list splitted by comma</returns>
        internal static List<List<TerminalToken>> SplitByComma1(List<TerminalToken> terminals)
        {
            List<List<TerminalToken>> results = new List<List<TerminalToken>>(32);
            var terminalsEnum = terminals.GetEnumerator();
            results.Add(new List<TerminalToken>(32));
            int parCount = 0;

            while (terminalsEnum.MoveNext())
            {
                // Null entries are skipped and never placed in any part.
                if (terminalsEnum.Current != null)
                {
                    switch (terminalsEnum.Current.Symbol.Index)
                    {
                            case SqlToken.LPAREN: // *** Increase balance for each open bracket
                                parCount += 1;
                                break;
                            case SqlToken.RPAREN: // *** Decrease balance for each closing bracket
                                if (parCount > 0)
                                    parCount -= 1;
                                break;
                            case SqlToken.COMMA: // *** Split result by comma if we are not inside brackets 
                                // Top-level commas are dropped and start a new part, so n such
                                // commas always give n + 1 parts, some possibly empty; "a, f(b,
                                // c)" gives [a] and [f(b, c)].
                                if (parCount == 0)
                                {
                                    results.Add((new List<TerminalToken>(32)));
                                    // The continue keeps the separating comma out of both parts.
                                    continue;
                                }

                                break;
                    }

                    results[results.Count - 1].Add(terminalsEnum.Current);
                }
            }
            
            return results;
        }

        /// <summary>
        /// Split terminal list into parts which are being separated by comma. 
        /// Considering parentheses.
        /// </summary>
        /// <param name="terminals">Terminal list</param>
        /// <returns>List of terminal list splitted by comma</returns>
        internal static List<List<TerminalToken>> SplitByComma2(List<TerminalToken> terminals)
        {
            List<List<TerminalToken>> results = new List<List<TerminalToken>>(32);
            // The caller's list is reversed in place and restored at the end, so it must not be
            // read or enumerated elsewhere meanwhile. Scanning backwards means an unclosed "("
            // near the end does not swallow the commas that follow it.
            terminals.Reverse();
            var terminalsEnum = terminals.GetEnumerator();
            results.Add(new List<TerminalToken>(32));
            int parCount = 0;

            while (terminalsEnum.MoveNext())
            {
                if (terminalsEnum.Current != null)
                {
                    switch (terminalsEnum.Current.Symbol.Index)
                    {
                            case SqlToken.LPAREN: // *** Decrease balance for each open bracket
                                if (parCount > 0)
                                    parCount -= 1;
                                break;
                            case SqlToken.RPAREN: // *** Increase balance for each closing bracket
                                parCount += 1;
                                break;
                            case SqlToken.COMMA: // *** Split result by comma if we are not inside brackets 
                                if (parCount == 0)
                                {
                                    results.Add((new List<TerminalToken>(32)));
                                    continue;
                                }
                                break;
                    }

                    results[results.Count - 1].Add(terminalsEnum.Current);
                }
            }
            terminals.Reverse();
            // The parts and the tokens inside them are reversed back, so the output keeps the
            // source order.
            results.Reverse();
            foreach (var terminalList in results)
                terminalList.Reverse();
            return results;
        }

        /// <summary>
        /// Checks if the terminal description is contained in a terminal at the specified location
        /// </summary>
        /// <param name="location">The location to check</param>
        /// <param name="terminal">The represented terminal token</param>
        /// <param name="terminalIndex">The index of the terminal</param>
        /// <param name="terminalLocation">The begin location of the terminal</param>
        /// <returns>The pair with indexes if the cursor is on the beginning of the terminal, ending of the terminal, or in the terminal</returns>
        private static Pair<int, int> CheckTerminalAtLocation(Location location, Token terminal, int terminalIndex, Location terminalLocation)
        {
            var result = new Pair<int, int>(-1, -1);
            // Compared with the end of the terminal: before the end means inside it, so it is both
            // before and at the cursor; exactly at the end means it is only before the cursor;
            // past the end leaves both -1.
            var locationCompareResult = location.CompareTo(GetEndLocation(terminal, terminalLocation));

            if (locationCompareResult <= 0)
            {
                result.First = terminalIndex;
            }

            if (locationCompareResult < 0)
            {
                result.Second = terminalIndex;
            }

            return result;
        }

        /// <summary>
        /// Works on a clone so the begin location held by the caller is not moved by ProcessText.
        /// </summary>
        private static Location GetEndLocation(Token terminal, Location beginLocation)
        {
            char unused = '\0';
            Location result = beginLocation.Clone();
            result.ProcessText(terminal.Text, ref unused);

            return result;
        }

        private static bool IsLocationInsideStatement(IList<TerminalToken> terminalTokens, Location location)
        {
            if (terminalTokens == null || terminalTokens.Count == 0)
            {
                return false;
            }

            Location beginLocation = new Location(terminalTokens[0].Location);

            // A location equal to the statement start is outside, while a location equal to its
            // end is inside, so a cursor right after the last token belongs to the statement.
            if (location.CompareTo(beginLocation) <= 0)
            {
                return false;
            }

            Location endLocation = new Location(terminalTokens[terminalTokens.Count - 1].Location);

            if (location.CompareTo(endLocation) <= 0)
            {
                return true;
            }

            char notUsed = '\0';
            endLocation.ProcessText(terminalTokens[terminalTokens.Count - 1].Text, ref notUsed);

            if (location.CompareTo(endLocation) > 0)
            {
                return false;
            }

            return true;
        }
    }
}
