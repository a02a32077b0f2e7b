/*
 * Helpers for the Autocomplete partial class that work out what surrounds the cursor in one GO
 * block of SQL text: the statement holding it, the procedure named by an EXECUTE, a partial or
 * dotted object name being typed, a matching bracket or BEGIN/END pair, the value slot inside a
 * parenthesized list, and the indent before a statement. Most of them read a SplitByGoResult built
 * elsewhere, using its terminal lists, Statements, ActualLocation and CurrentTerminal, and compare
 * Location values while walking those lists forward or backward. The two name scanners walk right
 * to left and push name parts onto a stack, so the top holds the leftmost part;
 * ConvertStackToObjectName then pops them into an ObjectName. GetProcedureName chains the
 * statement helpers, statement analysis, text collection and parser context analysis in that
 * order, each step filling lists or results that the next one reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.SplitByStatement;
using SelsaRen.Common.Formatting.Autocomplete.Extensions;

namespace SelsaRen.Common.Formatting.Autocomplete
{
    public sealed partial class Autocomplete
    {
        #region Methods

        #region Static

        /// <summary>
        /// Finds the procedure named by the EXECUTE statement at the cursor. The block is parsed,
        /// the current and previous statements are located, their text is collected into
        /// actualScripts, and that text goes to the context analyzer. A name is returned only when
        /// the first context definition is an ExecuteParametersList of type
        /// ExecuteStatementContextDefinition; in every other case, including an empty definition
        /// list, the result is null.
        /// </summary>
        private ObjectName GetProcedureName(string text, Location baseLocation, SplitByGoResult splitByGoResult)
        {
            #region Split by GO block
            ParseTerminals(splitByGoResult.CurrentGoBlockAllTerminals, splitByGoResult);
            #endregion

            #region Split by Statment
            Statement currentStatement = null;
            Statement previousStatement = null;

            var splitByPreviousStatementResult = new SplitByStatementResult();
            var splitByStatementResult = new SplitByStatementResult();

            // Sets currentStatement and previousStatement by ref and fills both
            // SplitByStatementResult ranges; both statements start as null because the helper only
            // assigns them when it finds one.
            GetPreviousAndCurrentStatement(baseLocation, splitByGoResult,
                ref currentStatement, ref previousStatement, splitByPreviousStatementResult, splitByStatementResult);

            var actualScripts = new List<string>();
            var actualStatements = new List<Statement>();
            var previousStatements = new List<Statement>();

            AnalyzeStatements(new AnalyzeStatementsParameters(splitByGoResult, splitByStatementResult,
                actualScripts, actualStatements,
                previousStatements));

            // The current statement's text is added first, so it comes before the previous
            // statement's text in actualScripts. The previous range is only filled when a previous
            // statement exists, which is why that second call is guarded.
            AddStatementsText(text, baseLocation, splitByStatementResult, actualScripts);
            if (previousStatement != null)
                AddStatementsText(text, baseLocation, splitByPreviousStatementResult, actualScripts);

            #endregion

            #region Get ParserStack and Missing terminals

            GetParserContextDefinition(actualScripts,
                out var parserStack, out var parserContextDefinition,
                out var missingTerminals);

            #endregion
            
            //return the right context based on the definition

            if (parserContextDefinition.ContextDefinitions.Count > 0
                && parserContextDefinition.ContextDefinitions[0].ContextType ==
                SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.ParserContext.ExecuteParametersList)
            {
                // The as-cast gives null when the first definition is some other type, so the
                // pattern then fails and control falls through to the null return.
                if (parserContextDefinition.ContextDefinitions[0] as Helpers.ParserContextAnalyzer.ContextDefinitions.ExecuteStatementContextDefinition is
                    Helpers.ParserContextAnalyzer.ContextDefinitions.ExecuteStatementContextDefinition scd)
                    return scd.ProcedureName;
            }

            return null;
        }
        
        /// <summary>
        /// Matches the EventHandler signature; the body is empty.
        /// </summary>
        private static void FinishLoadingHintCollection(object sender, EventArgs args)
        {

        }

        /// <summary>
        /// Returns the part of the token at the cursor that lies from the cursor to the token's
        /// end. The first ProcessText pass finds the location just past the token. A second walk
        /// then steps a copy of the start location one character at a time and counts each
        /// character at or after ActualLocation. Example: if each character moves the location by
        /// one column, a token "Orders" at column 10 with the cursor at column 13 counts columns 13
        /// to 15, so length is 3 and "ers" is returned. For a token whose text is exactly "FROM",
        /// length stays 0 and an empty string is returned.
        /// </summary>
        private static string GetUnderlyingText(SplitByGoResult splitByGoResult)
        {
            //get underlying token
            int index = SelsaRen.Common.Formatting.Autocomplete.Helpers.TerminalsHelper.FindTerminalsAtLocation(splitByGoResult.CurrentGoBlockTerminals,
                    splitByGoResult.ActualLocation).Second;
            // A negative index means no terminal was found at or after the cursor.
            if (index < 0)
            {
                return null;
            }
            var terminal = splitByGoResult.CurrentGoBlockTerminals[index];
            // Only extended terminals qualify; any other token type gives null instead of text.
            if (!SplitByStatementHelper.IsExtendedTerminal(terminal, true))
            {
                return null;
            }
            string actualText = terminal.Text;

            char pa = '\0';
            var terminalLocation = new Location(terminal.Location);
            terminalLocation.ProcessText(actualText, ref pa);

            //process terminal text in order to get correct length of underlying text
            pa = '\0';
            int i = 0;
            int length = 0;
            if (!actualText.Equals("FROM"))
            {
                var location = new Location(terminal.Location);
                while (location < terminalLocation)
                {
                    if (location >= splitByGoResult.ActualLocation)
                        length++;
                    location.ProcessSymbol(actualText[i], ref pa);
                    i++;
                }
            }

            return actualText.Substring(actualText.Length - length);
        }

        /// <summary>
        /// Get begin location of current object name that was written by user, needed for replacing
        /// </summary>
        private static Location GetBeginLocationOfCurrentObjectName(HintCollection result, Statement currentNestedStatement,
            SplitByGoResult splitByGoResult)
        {
            // Nothing to replace when there is neither a current object name nor partial text; the
            // method then returns null.
            if (result.CurrentObjectName != null || !String.IsNullOrEmpty(result.PartialName))
            {
                if (currentNestedStatement != null)
                {
                    // Ends as the index of the last terminal that starts at or before the cursor,
                    // or -1 when every terminal starts after it.
                    int tokenIndex = -1;
                    foreach (var terminal in currentNestedStatement.Terminals)
                    {
                        if (splitByGoResult.ActualLocation.CompareTo(new Location(terminal.Location)) < 0)
                        {
                            break;
                        }
                        tokenIndex++;
                    }
                    // Parts are stored right to left: index 0 holds the partial name being typed,
                    // then schema, database and server. The array length is Inputed + 1, so it
                    // tells how many dotted parts the user has typed.
                    string[] curObj;
                    if (result.CurrentObjectName == null)
                    {
                        curObj = new string[] { result.PartialName };
                    }
                    else
                    {
                        curObj = new string[result.CurrentObjectName.Inputed + 1];
                        curObj[0] = result.PartialName;
                        if (curObj.Length > 1)
                        {
                            curObj[1] = result.CurrentObjectName.SchemaName;
                        }
                        if (curObj.Length > 2)
                        {
                            curObj[2] = result.CurrentObjectName.DatabaseName;
                        }
                        if (curObj.Length > 3)
                        {
                            curObj[3] = result.CurrentObjectName.ServerName;
                        }
                    }
                    // When the leftmost typed part is empty, replacement begins at the dot before
                    // it; otherwise it begins at that part's identifier.
                    bool hasLastPart = !String.IsNullOrEmpty(curObj[curObj.Length - 1]);
                    int s = 1;
                    // Walks back from the cursor, and s counts the parts passed so far, rising at
                    // each DOT. Example: for "dbo.Ord" with Inputed 1, curObj is ["Ord", "dbo"].
                    // "Ord" leaves s at 1, the dot makes s 2 but hasLastPart blocks a return
                    // there, and "dbo" matches with s equal to 2, so the location of "dbo" is
                    // returned. If no match occurs before the start of the statement, null is
                    // returned.
                    while (tokenIndex >= 0)
                    {
                        var terminal = currentNestedStatement.Terminals[tokenIndex];
                        if (terminal.Symbol.Index == (int)Misc.GrammarSymbolsIndexes.DOT)
                        {
                            s++;
                            if (curObj.Length == s && !hasLastPart)
                            {
                                return new Location(terminal.Location);
                            }
                        }
                        else
                        {
                            if (SelsaRen.Common.Formatting.Autocomplete.Helpers.TerminalsHelper.IsIdentifierToken(terminal)
                                && curObj.Length == s && hasLastPart)
                            {
                                return new Location(terminal.Location);
                            }
                        }
                        tokenIndex--;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Positions are absolute, so each is shifted by baseLocation.Position to become an offset
        /// into text. Example: base 100, start 105, end 112 gives Substring(5, 7). Null or empty
        /// input, a start before the base, or an empty or reversed range gives an empty string. The
        /// range must lie inside text for Substring to succeed.
        /// </summary>
        private static string GetText(string text, Location baseLocation, Location start, Location end)
        {
            if (string.IsNullOrEmpty(text) || baseLocation == null || start == null || end == null)
            {
                return String.Empty;
            }

            int startNum = start.Position - baseLocation.Position;
            int endNum = end.Position - baseLocation.Position;

            if (startNum < 0 || endNum <= 0 || endNum <= startNum)
            {
                return String.Empty;
            }
            return text.Substring(startNum, endNum - startNum);
        }

        /// <summary>
        /// Finds the bracket or BEGIN/END pair next to the cursor, together with its partner.
        /// Candidates are tried in a fixed order: an opening round bracket after the cursor, a
        /// closing one before it, then a BEGIN/END token after the cursor, then one before it. When
        /// none applies, an empty AssociatedTokenInfo is returned.
        /// </summary>
        private static AssociatedTokenInfo GetAssociatedTokenInfo(string text, Location baseLocation, Location cursorLocation)
        {
            AssociatedTokenInfo result = new AssociatedTokenInfo();

            var splitByGoResult = SplitByStatementHelper.GetTerminalTokensForGoBlock(text, cursorLocation.Clone(), baseLocation);
            var terminals = splitByGoResult.CurrentGoBlockTerminals;

            var pair = TerminalsHelper.FindTerminalsAtLocation(terminals, splitByGoResult.ActualLocation);

            int tokenBeforeIndex = pair.First;
            int tokenAfterIndex = pair.Second;

            //get near token
            int index = tokenAfterIndex >= 0 && TerminalsHelper.BracketsMatcher.IsOpen(terminals, tokenAfterIndex) ? tokenAfterIndex
                : tokenBeforeIndex >= 0 && TerminalsHelper.BracketsMatcher.IsClose(terminals, tokenBeforeIndex) ? tokenBeforeIndex
                : tokenAfterIndex >= 0 && TerminalsHelper.BeginEndMatcher.IsAny(terminals, tokenAfterIndex) ? tokenAfterIndex
                : tokenBeforeIndex >= 0 && TerminalsHelper.BeginEndMatcher.IsAny(terminals, tokenBeforeIndex) ? tokenBeforeIndex : -1;

            if (index < 0)
            {
                return result;
            }

            // GetMatchingTokenIndex can return a negative index when no partner is found; that
            // side of the result is then left unset.
            int openingTokenIndex;
            int closingTokenIndex;
            if (TerminalsHelper.BracketsMatcher.IsOpen(terminals, index))
            {
                openingTokenIndex = index;
                closingTokenIndex = TerminalsHelper.GetMatchingTokenIndex(terminals, index, TerminalsHelper.BracketsMatcher);
            }
            else if (TerminalsHelper.BracketsMatcher.IsClose(terminals, index))
            {
                openingTokenIndex = TerminalsHelper.GetMatchingTokenIndex(terminals, index, TerminalsHelper.BracketsMatcher);
                closingTokenIndex = index;
            }
            else if (TerminalsHelper.BeginEndMatcher.IsOpen(terminals, index))
            {
                openingTokenIndex = index;
                closingTokenIndex = TerminalsHelper.GetMatchingTokenIndex(terminals, index, TerminalsHelper.BeginEndMatcher);
            }
            else if (TerminalsHelper.BeginEndMatcher.IsClose(terminals, index))
            {
                openingTokenIndex = TerminalsHelper.GetMatchingTokenIndex(terminals, index, TerminalsHelper.BeginEndMatcher);
                closingTokenIndex = index;
            }
            else
            {
                return result;
            }

            if (openingTokenIndex >= 0)
            {
                var openingToken = terminals[openingTokenIndex];
                // The third argument marks whether this token is the one beside the cursor rather
                // than its partner.
                result.OpeningTokenInfo = new TokenInfo(openingToken.Location, openingToken.Text.Length, index == openingTokenIndex, false);
            }

            if (closingTokenIndex >= 0)
            {
                var closingToken = terminals[closingTokenIndex];
                // The last argument is true only when the closing token is a round closing
                // bracket.
                result.ClosingTokenInfo = new TokenInfo(closingToken.Location, closingToken.Text.Length, index == closingTokenIndex, closingToken.Symbol.Index == (int)Misc.GrammarSymbolsIndexes.ROUND_BRACKET_CLOSE);
            }

            return result;
        }

        /// <summary>
        /// Finds the possibly dotted name written before the innermost unclosed "(" that precedes
        /// the end of the token list. Walking backward, the code counts each ")" and lets a "("
        /// cancel one of them. A "(" reached at depth 0 starts name collection, and the depth is
        /// then clamped so it cannot drop below zero.
        /// </summary>
        private static SelsaRen.Common.Formatting.Autocomplete.Types.ObjectName GetLastFunctionName(IList<TerminalToken> tokens)
        {
            var stringStack = new Stack<string>();

            bool analyze = false;
            int roundBracket = 0;
            for (int i = tokens.Count - 1; i >= 0; i--)
            {
                // Set when the current name ends. If a non-empty part was collected the scan
                // stops; otherwise the stack is cleared and the scan goes on toward an earlier
                // unclosed "(".
                bool breakLoop = false;
                switch (tokens[i].Symbol.Index)
                {
                    case (int)Misc.GrammarSymbolsIndexes.ROUND_BRACKET_CLOSE:
                        roundBracket++;
                        break;
                    case (int)Misc.GrammarSymbolsIndexes.ROUND_BRACKET_OPEN:
                        if (roundBracket == 0)
                        {
                            analyze = true;
                            breakLoop = true;
                        }
                        roundBracket--;
                        if (roundBracket < 0)
                        {
                            roundBracket = 0;
                        }
                        break;
                    case (int)Misc.GrammarSymbolsIndexes.QUOTES:
                    // Quoted and DBO tokens count as name parts, following the same rules as
                    // identifiers in the default branch.
                    case (int)Misc.GrammarSymbolsIndexes.DBO:
                        if (analyze)
                        {
                            if (stringStack.Count == 0)
                            {
                                stringStack.Push(tokens[i].Text);
                            }
                            else
                            {
                                // An empty top means a dot was just seen, so this part replaces
                                // that placeholder. A second part with no dot in between ends the
                                // name.
                                if (string.IsNullOrEmpty(stringStack.Peek()))
                                {
                                    stringStack.Pop();
                                    stringStack.Push(tokens[i].Text);
                                }
                                else
                                {
                                    analyze = false;
                                    breakLoop = true;
                                }
                            }
                        }
                        break;
                    case (int)Misc.GrammarSymbolsIndexes.DOT:
                        if (analyze)
                        {
                            // An empty string stands for the dot; the next part to the left
                            // replaces it.
                            stringStack.Push(string.Empty);
                        }
                        break;
                    default:
                        if (tokens[i].IsIdentifierToken())
                        {
                            if (analyze)
                            {
                                if (stringStack.Count == 0)
                                {
                                    stringStack.Push(tokens[i].Text);
                                }
                                else
                                {
                                    if (string.IsNullOrEmpty(stringStack.Peek()))
                                    {
                                        stringStack.Pop();
                                        stringStack.Push(tokens[i].Text);
                                    }
                                    else
                                    {
                                        analyze = false;
                                        breakLoop = true;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Any other token met while collecting ends the name. Example: for
                            // tokens "dbo . fn ( 1 , ( 2 ) ,", the inner pair is skipped, the "("
                            // after "fn" starts collection, and the stack ends with "dbo" on top
                            // of "fn".
                            if (analyze)
                            {
                                analyze = false;
                                breakLoop = true;
                            }
                        }
                        break;
                }
                if (breakLoop)
                {
                    if (stringStack.Count != 0 && !string.IsNullOrEmpty(stringStack.Peek()))
                    {
                        break;
                    }
                    stringStack.Clear();
                }
            }
            return ConvertStackToObjectName(stringStack);
        }

        /// <summary>
        /// Builds an ObjectName from a stack whose top is the leftmost part. It returns null when
        /// the stack is empty or holds more than four entries, and a DATABASE or USE entry counts
        /// toward that limit.
        /// </summary>
        private static ObjectName ConvertStackToObjectName(Stack<string> nameParts)
        {
            if (nameParts.Count > 0 && nameParts.Count <= 4)
            {
                var objectName = new ObjectName();

                // The stack top is the leftmost part, so parts are popped from left to right, with
                // MoveLeft called before each name part.
                while (nameParts.Count > 0)
                {
                    var part = nameParts.Pop();

                    // A DATABASE or USE keyword is kept in DatabaseToken only; it is not a name
                    // part.
                    if (String.Equals(part, "DATABASE", StringComparison.OrdinalIgnoreCase)
                        || String.Equals(part, "USE", StringComparison.OrdinalIgnoreCase))
                    {
                        objectName.DatabaseToken = part;
                        continue;
                    }

                    objectName.MoveLeft();
                    // The quote style is removed from the part text and stored separately in
                    // QuoteName.
                    StringHelper.QuoteType quoteTypePart = ObjectName.UnquoteString(ref part);

                    objectName.Name = part;
                    objectName.QuoteName = quoteTypePart;
                }

                return objectName;
            }

            return null;
        }

        /// <summary>
        /// Returns the token's text only when it is a VARIABLE token on the cursor's line that
        /// starts at or before the cursor's column. A cursor on any other line gives null. The
        /// token's end is not checked.
        /// </summary>
        private static string GetCurrentVariableName(TerminalToken token, Location location)
        {
            var tokenLocation = new Location(token.Location);
            if (location.Line.CompareTo(tokenLocation.Line) == 0)
            {
                if (location.Column.CompareTo(tokenLocation.Column) >= 0
                    && token.Symbol.Index == (int)Misc.GrammarSymbolsIndexes.VARIABLE)
                {
                    return token.Text;
                }
            }
            return null;
        }

        /// <summary>
        /// Finds the dotted name at or before the cursor. Tokens are skipped from the end until an
        /// identifier starting at or before the location is found. Parts are then collected
        /// leftward with the same dot-placeholder rule as GetLastFunctionName. A DATABASE or USE
        /// keyword just before the name is kept, so ConvertStackToObjectName stores it in
        /// DatabaseToken. Example: for "USE master" with the cursor after "master", the stack holds
        /// "USE" over "master".
        /// </summary>
        private static ObjectName GetCurrentObjectName(IList<TerminalToken> tokens, Location location)
        {
            var objNameStack = new Stack<string>();
            bool analyze = false;
            for (int i = tokens.Count - 1; i >= 0; i--)
            {
                if (!analyze)
                {
                    if (location.CompareTo(new Location(tokens[i].Location)) >= 0 && tokens[i].IsIdentifierToken())
                    {
                        analyze = true;
                        objNameStack.Push(tokens[i].Text);
                    }
                }
                else
                {
                    bool breakLoop = false;
                    if (tokens[i].Symbol.Index == (int)Misc.GrammarSymbolsIndexes.DOT)
                    {
                        objNameStack.Push(string.Empty);
                    }
                    else if (tokens[i].IsIdentifierToken())
                    {
                        // The stack is never empty here, because collection starts with a push.
                        if (string.IsNullOrEmpty(objNameStack.Peek()))
                        {
                            objNameStack.Pop();
                            objNameStack.Push(tokens[i].Text);
                        }
                        else
                        {
                            breakLoop = true;
                        }
                    }
                    else
                    {
                        bool isDatabase = string.Equals(tokens[i].Text, "DATABASE", StringComparison.OrdinalIgnoreCase);
                        bool isUse = string.Equals(tokens[i].Text, "USE", StringComparison.OrdinalIgnoreCase);
                        if (isDatabase || isUse)
                        {
                            objNameStack.Push(tokens[i].Text);
                        }
                        // Any token that is not a dot or an identifier ends the name, whether or
                        // not it was DATABASE or USE.
                        breakLoop = true;
                    }
                    if (breakLoop)
                    {
                        break;
                    }
                }
            }
            return ConvertStackToObjectName(objNameStack);
        }

        #region Common


        /// <summary>
        /// Picks the last statement that begins at or before the cursor. The first statement is
        /// always counted, so a cursor before it still gives index 0. Null is returned only when
        /// Statements is empty; otherwise the index goes to MergeErrorStatements.
        /// </summary>
        private static Statement GetLastMergedStatement(SplitByGoResult splitByGoResult)
        {
            int index = -1;
            foreach (var statement in splitByGoResult.Statements)
            {
                if (splitByGoResult.ActualLocation.CompareTo(statement.BeginLocation) < 0 && index >= 0)
                {
                    break;
                }
                index++;
            }
            if (index < 0)
            {
                return null;
            }

            return SplitByStatementHelper.MergeErrorStatements(index, splitByGoResult.Statements);
        }

        /// <summary>
        /// Returns the zero-based position of the cursor among the comma-separated values of the
        /// statement's first parenthesized list, or -1 when the cursor is outside that list. Only
        /// commas at depth 1 count, so commas in nested brackets are ignored. Example: in "VALUES
        /// (1, 2, 3)" with the cursor just before "3", two commas are counted and the "3" token at
        /// the cursor returns 2.
        /// </summary>
        private static int GetCurrentValueIndex(Statement list, Location location)
        {
            int roundBracketsCount = 0;
            int currentValueIndex = 0;

            for (int i = 0; i < list.Terminals.Count; i++)
            {
                var terminal = list.Terminals[i];
                var tokenLocation = new Location(terminal.Location);
                if (roundBracketsCount > 0 && tokenLocation.CompareTo(location) >= 0)
                {
                    return currentValueIndex;
                }
                switch (terminal.Symbol.Index)
                {
                    case (int)Misc.GrammarSymbolsIndexes.ROUND_BRACKET_OPEN:
                        // A depth-0 "(" at or after the cursor means the cursor lies before the
                        // list.
                        if (roundBracketsCount == 0 && tokenLocation.CompareTo(location) >= 0)
                        {
                            return -1;
                        }
                        roundBracketsCount++;
                        break;
                    case (int)Misc.GrammarSymbolsIndexes.ROUND_BRACKET_CLOSE:
                        roundBracketsCount--;
                        if (roundBracketsCount > 0)
                        {
                            break;
                        }
                        // The list closed before any token at or after the cursor was reached, so
                        // the cursor lies after it.
                        return -1;
                    case (int)Misc.GrammarSymbolsIndexes.COMMA:
                        if (roundBracketsCount == 1)
                        {
                            currentValueIndex++;
                        }
                        break;
                    default:
                        break;
                }
            }
            // The tokens ran out while the list was still open, for example in unfinished text;
            // the cursor is then inside the list.
            return (roundBracketsCount > 0) ? currentValueIndex : -1;
        }

        /// <summary>
        /// Only when the current terminal is an opening bracket, an error token or a quoted or
        /// bracketed identifier, text around the cursor is parsed by ObjectNameHelper. The partial
        /// name is stored in result, and HintLocation is set to where that partial name starts.
        /// Otherwise null is returned and result is not changed.
        /// </summary>
        private static ObjectName GetObjectNameFromScript(string text, SplitByGoResult splitByGoResult,
            Location baseLocation, HintCollection result)
        {
            ObjectName objectName = null;

            string tempText;

            if (splitByGoResult.CurrentTerminal.Symbol.Index == (int)Misc.GrammarSymbolsIndexes.BRACKET_OPEN
                || splitByGoResult.CurrentTerminal.Symbol.Index == (int)Misc.GrammarSymbolsIndexes.ERROR
                || splitByGoResult.CurrentTerminal.Symbol.Index == (int)Misc.GrammarSymbolsIndexes.QUOTED_IDENTIFIER
                || splitByGoResult.CurrentTerminal.Symbol.Index == (int)Misc.GrammarSymbolsIndexes.BRACKET_IDENTIFIER)
            {

                // The cursor is passed as an offset into text, found by subtracting
                // baseLocation.Position from the absolute position.
                ObjectNameHelper.GetObjectName(text, splitByGoResult.ActualLocation.Position - baseLocation.Position,
                    out objectName, out tempText);

                result.SetPartialNameText(tempText);

                if (!string.IsNullOrEmpty(tempText))
                {
                    // Absolute position where the partial name begins.
                    int absoluteBeginPosition = splitByGoResult.ActualLocation.Position - tempText.Length;

                    TerminalToken partialNameTerminal = null;
                    // Finds the token whose span contains the start of the partial name, with both
                    // ends inclusive. There is no break, so when one token ends where the next
                    // begins, the later token wins.
                    foreach (var token in splitByGoResult.CurrentGoBlockAllTerminals)
                    {
                        if (token.Location.Position <= absoluteBeginPosition
                            && absoluteBeginPosition <= token.Location.Position + token.Text.Length)
                        {
                            partialNameTerminal = token;
                        }
                    }
                    if (partialNameTerminal != null)
                    {
                        Location partialNameLocation = new Location(partialNameTerminal.Location);

                        char log = '\0';

                        var tokenText = partialNameTerminal.Text;

                        // Steps a copy of the token's location character by character until it
                        // reaches the partial name's start, so HintLocation gets a correct line
                        // and column. If that position is never reached, the location ends at the
                        // token's end.
                        foreach (var c in tokenText)
                        {
                            if (partialNameLocation.Position == absoluteBeginPosition)
                            {
                                break;
                            }
                            partialNameLocation.ProcessSymbol(c, ref log);
                        }

                        result.HintLocation = partialNameLocation;
                    }
                }
            }
            return objectName;
        }

        /// <summary>
        /// Time left until the deadline, clamped to zero once it has passed. It uses local time, so
        /// the deadline must be in local time as well.
        /// </summary>
        private static TimeSpan GetTimeout(DateTime deadlineDateTime)
        {
            var result = deadlineDateTime - DateTime.Now;
            if (result < TimeSpan.Zero)
            {
                result = TimeSpan.Zero;
            }
            return result;
        }

        /// <summary>
        /// Builds the indent before a statement by walking the raw text of earlier terminals
        /// backward until a line break. Tabs are kept and every other character becomes a space, so
        /// code sharing the line keeps its width. Example: "  x = 1; " before SELECT on the same
        /// line gives nine spaces. A null statement, or a first terminal not found in the list,
        /// gives an empty string.
        /// </summary>
        private static string GetIndentForStatement(Statement statement, SplitByGoResult goBlock)
        {
            if (statement == null)
            {
                return String.Empty;
            }
            TerminalToken firstTerminal = statement.GetFirstTerminal();
            int index = goBlock.CurrentGoBlockAllTerminals.IndexOf(firstTerminal);
            index--;
            var sb = new StringBuilder();
            for (; index >= 0; index--)
            {
                string currentText = goBlock.CurrentGoBlockAllTerminals[index].TextWithGarbage;
                for (int j = currentText.Length - 1; j >= 0; j--)
                {
                    switch (currentText[j])
                    {
                        case '\n':
                        case '\r':
                            return sb.ToString();
                        case '\t':
                            sb.Insert(0, "\t");
                            break;
                        default:
                            sb.Insert(0, " ");
                            break;
                    }
                }
            }
            return sb.ToString();
        }

        #endregion

        #region Statements

        /// <summary>
        /// Sets currentStatement to the last statement, in list order, that begins at or before the
        /// cursor, and previousStatement to the statement before it. Both are left untouched when
        /// no such statement exists, so callers pass null. The current range starts at the later of
        /// baseLocation and the statement's start.
        /// </summary>
        private static void GetPreviousAndCurrentStatement(Location baseLocation,
                SplitByGoResult splitByGoResult,
                ref Statement currentStatement, ref Statement previousStatement,
                SplitByStatementResult splitByPreviousStatementResult,
                SplitByStatementResult splitByStatementResult)
        {
            int i = 0;
            foreach (var statement in splitByGoResult.Statements)
            {
                if (statement.BeginLocation.CompareTo(splitByGoResult.ActualLocation) <= 0)
                {
                    currentStatement = statement;
                    if (i > 0)
                    {
                        previousStatement = splitByGoResult.Statements[i - 1];
                    }
                }
                i++;
            }

            if (previousStatement != null)
            {
                splitByPreviousStatementResult.BeginLocation = previousStatement.BeginLocation;
                splitByPreviousStatementResult.EndLocation = previousStatement.GetEndLocation();
            }

            if (currentStatement != null)
            {
                splitByStatementResult.BeginLocation = (baseLocation.CompareTo(currentStatement.BeginLocation) > 0) ? baseLocation : currentStatement.BeginLocation;

                Location end;
                // After punctuation the range runs to the cursor itself. For any other token it
                // stops at the start of the token at the cursor, so the word being typed is left
                // out of the range.
                switch (splitByGoResult.CurrentTerminal.Symbol.Index)
                {
                    case (int)Misc.GrammarSymbolsIndexes.ROUND_BRACKET_CLOSE:
                    case (int)Misc.GrammarSymbolsIndexes.ROUND_BRACKET_OPEN:
                    case (int)Misc.GrammarSymbolsIndexes.DOT:
                    case (int)Misc.GrammarSymbolsIndexes.COMMA:
                    case (int)Misc.GrammarSymbolsIndexes.QUOTES:
                        //Use IntelliSense location...
                        end = new Location(splitByGoResult.ActualLocation);
                        break;
                    default:
                        end = new Location(splitByGoResult.CurrentTerminal.Location);
                        break;
                }

                splitByStatementResult.EndLocation = end;
            }
            else
            {
                // With no statement before the cursor, the range covers everything from the base
                // location to the start of the token at the cursor.
                splitByStatementResult.BeginLocation = baseLocation;
                splitByStatementResult.EndLocation = new Location(splitByGoResult.CurrentTerminal.Location);
            }
        }

        /// <summary>
        /// Does the same as GetPreviousAndCurrentStatement without tracking a previous statement.
        /// Here the range always ends at the start of the token at the cursor, whatever that token
        /// is.
        /// </summary>
        private static void GetPreviousAndCurrentStatementForFormatingKeywords(Location baseLocation,
                SplitByGoResult splitByGoResult,
                ref Statement currentStatement,
                SplitByStatementResult splitByStatementResult)
        {
            foreach (var statement in splitByGoResult.Statements)
            {
                if (statement.BeginLocation.CompareTo(splitByGoResult.ActualLocation) <= 0)
                {
                    currentStatement = statement;
                }
            }
            if (currentStatement != null)
            {
                splitByStatementResult.BeginLocation = (baseLocation.CompareTo(currentStatement.BeginLocation) > 0) ? baseLocation : currentStatement.BeginLocation;
                splitByStatementResult.EndLocation = new Location(splitByGoResult.CurrentTerminal.Location);
            }
            else
            {
                splitByStatementResult.BeginLocation = baseLocation;
                splitByStatementResult.EndLocation = new Location(splitByGoResult.CurrentTerminal.Location);
            }
        }

        #endregion

        #endregion

        #endregion
    }
}
