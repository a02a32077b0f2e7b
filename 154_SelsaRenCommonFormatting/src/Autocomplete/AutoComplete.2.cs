/*
 * Exposes the editor-facing entry points of the autocomplete engine, each taking a tab key and a
 * cursor Location. Each entry point gets the tab's text through GetText, and most then tokenize
 * the GO block around the cursor with SplitByStatementHelper before acting. GenerateHints builds a
 * HintCollection, narrows it with filter conditions drawn from Options, and picks a generator by
 * AutocompleteType. It then registers the collection and waits on it until one deadline derived
 * from Options.MaxWaitTime. The INSERT helpers, CursorToBeginEnd and GetParametersToolTip also run
 * ParseTerminals to find the statement under the cursor, then act through the SelectTextRange and
 * SetCursor callbacks or return tooltip text. ProcessPair and CursorToAssociatedToken use
 * GetAssociatedTokenInfo to highlight paired tokens or jump between them.
 */
using SelsaRen.Common.Formatting.Autocomplete.DataStorage;
using SelsaRen.Common.Formatting.Autocomplete.DataStorage.Entities;
using SelsaRen.Common.Formatting.Autocomplete.DataStorage.Entities.DBSElements;
using SelsaRen.Common.Formatting.Autocomplete.FunctionDefinitions;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.Catalogs;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.CTETables;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.FormatterUtil;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.LinkedServers;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.SplitByStatement;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.Formatting.Types.Language;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.MsSQL;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Scripting;
using Microsoft.Data.SqlClient;
using System;
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.ContextDefinitions;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.TreeCreator;
using SelsaRen.Common.Formatting.Autocomplete.Types.Snippet;
using SelsaRen.Common.Formatting.Autocomplete.Types.Filter;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ConnectionManaging;
using SelsaRen.Common.Undocumented;
using Location = SelsaRen.Common.Formatting.SyntaxHighlighting.Location;
using ObjectName = SelsaRen.Common.Formatting.Autocomplete.Types.ObjectName;

namespace SelsaRen.Common.Formatting.Autocomplete
{
    public sealed partial class Autocomplete : IDisposable
    {
        /// <summary>
        /// Send a request for loading data for current server in concrete tab
        /// </summary>
        public void PrepareTab(object tabKey)
        {
            BaseAutoCompleteTab tab = GetTab(tabKey);
            // When GetTab yields null for the key, nothing is requested.
            if (tab != null)
            {
                var connection = tab.CurrentConnection;
                // The connection string is parsed only to read its InitialCatalog, which is the
                // database passed to the manager.
                SqlConnectionStringBuilder sqlConnection = new SqlConnectionStringBuilder(connection);
                // The returned data is ignored; the call is made only for its effect of asking the
                // manager about this connection and catalog, with LoadingTypes.None as the loading
                // type.
                DatabaseConnectionManager.GetDatabaseConnectionData(connection, sqlConnection.InitialCatalog, DatabaseConnectionManager.LoadingTypes.None);
            }
        }

        /// <summary>
        /// Generate list of hints for given location in editor tab
        /// </summary>
        /// <param name="tabKey">Key for concrete tab. Could be null for non ide tabs.</param>
        /// <param name="inLocation">Actual Location from editor</param>
        /// <param name="autoCompleteType">Autocomplete type</param>
        public HintCollection GenerateHints(object tabKey, Location inLocation, AutocompleteType autoCompleteType)
        {
            if (inLocation == null)
            {
                throw new ArgumentNullException(nameof(inLocation));
            }

            // Recorded before any processing, so calls that return early below still update the
            // last location.
            m_lastLocationForGeneratedHints = inLocation;

            // One deadline serves the whole call: every later wait passes
            // GetTimeout(expirationTime), so the filter update, the wait and the manual retry
            // share Options.MaxWaitTime instead of each getting its own. With MaxWaitTime 500 and
            // a filter update taking 300 ms, about 200 ms remain for WaitFor.
            var expirationTime = System.DateTime.Now.AddMilliseconds(Options.MaxWaitTime);

            var text = GetText(tabKey, inLocation, out var CursorPosition);
            // Later calls get this copy, not the caller's inLocation instance.
            var location = inLocation.Clone();

            // The collection also receives the deadline, and the generators below fill it.
            HintCollection hints = new HintCollection(this, tabKey, expirationTime);

            // Only the GO block holding the cursor is tokenized; result supplies the current
            // terminal, that block's terminals and the actual location used below.
            var result = SplitByStatementHelper.GetTerminalTokensForGoBlock(text, location, CursorPosition);
            ObjectName objectName = null;

            // Each option that is switched off adds its condition through AddFalseCondition, so
            // matching hints are excluded, in the same way as the suppress-by-type condition
            // below.
            if (!Options.ShowTemporaryTableAutocomplete)
            {
                hints.Filter.AddFalseCondition(new FilterConditionTemporaryTables());
            }

            if (!Options.ShowSystemTables)
            {
                hints.Filter.AddFalseCondition(new FilterConditionSystemTables());
            }

            // System functions are excluded when either option is off: member lists disabled or
            // system functions hidden.
            if (!Options.ShowProcedureAndFunctionsMemberLists || !Options.ShowSystemFunctions)
            {
                hints.Filter.AddFalseCondition(new FilterConditionSystemFunctions());
            }

            // Only a non-null condition is added to the filter.
            var filterCondition = Filter.GetFilterConditionForSuppressHintByTypes(this);
            if (filterCondition != null)
            {
                hints.Filter.AddFalseCondition(filterCondition);
            }

            // The underlying text is set from the split result before any generator runs.
            hints.SetUnderlyingText(GetUnderlyingText(result));

            // With no current terminal this whole block is skipped: no partial name, no object
            // name, no early return, and HintLocation stays unset.
            TerminalToken currentTerminal = result.CurrentTerminal;
            ObjectName linkedServerObject = null;
            if (currentTerminal != null)
            {
                var index = currentTerminal.Symbol.Index;

                // For an extended terminal, the text up to the actual location becomes the partial
                // name, stored with the separator char returned alongside it.
                if (SplitByStatementHelper.IsExtendedTerminal(currentTerminal))
                {
                    var partialText =
                        TerminalsHelper.GetTerminalPartialText(currentTerminal, result.ActualLocation,
                            out var separatorChar);
                    hints.SetPartialNameText(partialText, separatorChar);
                    // Anchors the hints at the terminal's own location, so the ActualLocation
                    // fallback below does not apply.
                    hints.HintLocation = new Location(currentTerminal.Location);

                    if (Options.ShowLinkedServersHints)
                    {
                        // Looks at the terminal just before the current one; a dot there means a
                        // name is being typed after a qualifier.
                        int tmpCurTermIndex = result.CurrentGoBlockTerminals.IndexOf(currentTerminal);
                        TerminalToken before = tmpCurTermIndex > 0 ? result.CurrentGoBlockTerminals[tmpCurTermIndex - 1] : null;
                        if (before?.Symbol.Index == TerminalIndex.TOKEN_Dot)
                        {
                            int tmpBeforeIndex = result.CurrentGoBlockTerminals.IndexOf(before);
                            string query = before.Text;
                            // Walks backwards from the token before the dot, prepending each
                            // identifier or dot, and stops at the first other token. For
                            // [FROM][srv][.][db][.] before the current terminal, query grows from
                            // '.' to 'db.', '.db.' and 'srv.db.', then stops at FROM.
                            for (int i = tmpBeforeIndex - 1; i > 0; i--)
                            {
                                var term = result.CurrentGoBlockTerminals[i];
                                if (term?.Symbol.Index != TerminalIndex.TOKEN_Squarebracketedquotedidentifier &&
                                    term?.Symbol.Index != TerminalIndex.TOKEN_Regularidentifier &&
                                    term?.Symbol.Index != TerminalIndex.TOKEN_Dot)
                                {
                                    break;
                                }
                                query = term.Text + query;
                            }
                            // The collected qualifier becomes the linked-server object handed to
                            // the generators below.
                            linkedServerObject = new ObjectName(query);
                        }
                    }
                }
                else
                {
                    // A non-extended terminal gets its object name from the script around the
                    // cursor; the hints collection is passed in as well.
                    objectName = GetObjectNameFromScript(text, result, CursorPosition, hints);

                    //if current token is dot and previous is variable
                    if (objectName == null && index == TerminalIndex.TOKEN_Dot)
                    {
                        int tmpCurTermIndex = result.CurrentGoBlockTerminals.IndexOf(currentTerminal);
                        TerminalToken before = tmpCurTermIndex > 0 ? result.CurrentGoBlockTerminals[tmpCurTermIndex - 1] : null;
                        // A dot directly after a local variable, as in '@t.', makes the variable
                        // itself the object, flagged with IsVariable.
                        if (before?.Symbol.Index == TerminalIndex.TOKEN_Localvariable)
                        {
                            objectName = ObjectName.GetObjectName(before);
                            objectName.IsVariable = true;
                        }
                        else if (Options.ShowLinkedServersHints && before != null)
                        {
                            // A dot after an identifier starts the same backward walk, but it
                            // begins at the identifier, so no trailing dot is kept. For
                            // [srv][.][db] before the current dot, query goes 'db', '.db',
                            // 'srv.db'.
                            if (before.Symbol.Index == TerminalIndex.TOKEN_Squarebracketedquotedidentifier || before.Symbol.Index == TerminalIndex.TOKEN_Regularidentifier)
                            {
                                int tmpBeforeIndex = result.CurrentGoBlockTerminals.IndexOf(before);
                                string query = before.Text;
                                for (int i = tmpBeforeIndex - 1; i > 0; i--)
                                {
                                    var term = result.CurrentGoBlockTerminals[i];
                                    if (term?.Symbol.Index != TerminalIndex.TOKEN_Squarebracketedquotedidentifier &&
                                        term?.Symbol.Index != TerminalIndex.TOKEN_Regularidentifier &&
                                        term?.Symbol.Index != TerminalIndex.TOKEN_Dot)
                                    {
                                        break;
                                    }
                                    query = term.Text + query;
                                }
                                linkedServerObject = new ObjectName(query);
                            }
                        }
                    }
                }
                // Falls back to the cursor's actual location when no branch above set an anchor.
                if (hints.HintLocation == null)
                {
                    hints.HintLocation = result.ActualLocation;
                }
                // Automatic triggers can end here: such returns mark the collection as not loading
                // the current database and skip registration, filtering, waiting and the finish
                // handler.
                switch (autoCompleteType)
                {
                    case AutocompleteType.Auto:
                    case AutocompleteType.OnlyVariables:
                        // m_notAllowedTerminalsForAuto is read as a bit set indexed by symbol
                        // index; a set bit stops Auto and OnlyVariables requests on that terminal.
                        if (m_notAllowedTerminalsForAuto.GetBit(index))
                        {
                            hints.DoNotLoadCurrentDatabase();
                            return hints;
                        }
                        break;
                    case AutocompleteType.AfterKeyword:
                        // After a keyword, hints go on only when the current symbol index is 2 or
                        // 24; any other terminal returns the collection without generating hints.
                        if (index != 2 && index != 24)
                        {
                            hints.DoNotLoadCurrentDatabase();
                            return hints;
                        }
                        break;
                }
            }

            // Only the keyword-only and snippet-only cases turn this off.
            var loadCurrentDatabase = true;
            switch (autoCompleteType)
            {
                case AutocompleteType.Auto:
                case AutocompleteType.AfterKeyword:
                case AutocompleteType.OnlyVariables:
                    GenerateAutoHints(autoCompleteType, hints, tabKey, text, CursorPosition, result, objectName, linkedServerObject);
                    break;
                case AutocompleteType.Manual:
                    // Manual requests with an object name go to the string-name generator; without
                    // one they use the general generator with a null object name.
                    if (objectName != null)
                    {
                        GenerateAutoHintsForStringName(hints, tabKey, result, objectName, linkedServerObject);
                    }
                    else
                    {
                        GenerateAutoHints(autoCompleteType, hints, tabKey, text, CursorPosition, result, null, linkedServerObject);
                    }
                    break;
                case AutocompleteType.OnlyKeywords:
                    GenerateOnlyKeywords(hints, text, CursorPosition, result, tabKey);
                    loadCurrentDatabase = false;
                    break;
                case AutocompleteType.AllTypes:
                    GenerateAllTypesHints(hints, tabKey);
                    break;
                case AutocompleteType.AllSystemProcedures:
                    GenerateAllSystemProceduresHints(hints, tabKey);
                    break;
                case AutocompleteType.OnlyObjects:
                    GenerateOnlyObjectsForSnippets(hints, tabKey);
                    break;
                case AutocompleteType.OnlySnippets:
                    // Snippets get an empty partial name and a NUL separator, replacing any
                    // partial name set above, so the token under the cursor does not narrow them.
                    hints.SetPartialNameText(string.Empty, '\x0');
                    GenerateOnlySnippets(hints);
                    loadCurrentDatabase = false;
                    break;
            }

            // Registered under the tab key before database loading is started or refused.
            RegisterHintCollection(tabKey, hints);
            if (loadCurrentDatabase)
            {
                hints.StartLoadCurrentDatabase();
            }
            else
            {
                hints.DoNotLoadCurrentDatabase();
            }

            // Applies the filter with whatever time remains before the shared deadline.
            hints.UpdateFilter(GetTimeout(expirationTime));

            //In case of manual autocomplete, the hints are displayed even if there is no items in the filtered list
            var successful = hints.WaitFor(GetTimeout(expirationTime));
            // On a successful wait with no hint left, loaded sub hint types and filter are
            // cleared, default sub hint types are restored, and a default filter with empty
            // strings is built. The collection is then filtered again within the same deadline.
            if (autoCompleteType == AutocompleteType.Manual && successful && hints.GetHints().Count == 0)
            {
                hints.ClearLoadedSubHintType();
                hints.Filter.Clear();

                AutoCompleteHelper.InitializeDefaultSubHintTypes(hints);
                InitializeDefaultFilter(hints, null, string.Empty, string.Empty, string.Empty);

                hints.UpdateFilter(GetTimeout(expirationTime));
            }

            // The finish handler is attached only after all waiting above; the early returns
            // earlier in the method never attach it.
            hints.FinishLoadingEvent += FinishLoadingHintCollection;

            return hints;
        }

        /// <summary>
        /// Select Value for corresponding column for location in INSERT statement.
        /// </summary>
        /// <param name="tabKey">Key for concrete tab. Could be null for non ide tabs.</param>
        /// <param name="inLocation">At what cursor position in editor</param>
        public bool SelectValue(object tabKey, Location inLocation)
        {
            if (inLocation == null)
            {
                throw new ArgumentNullException(nameof(inLocation));
            }

            var text = GetText(tabKey, inLocation, out var cursorPosition);
            var location = inLocation.Clone();

            var result = SplitByStatementHelper.GetTerminalTokensForGoBlock(text, location, cursorPosition);
            // All terminals of the block are parsed before the statement under the cursor is
            // looked up.
            ParseTerminals(result.CurrentGoBlockAllTerminals, result);

            var statement = GetLastMergedStatement(result);
            if (statement == null)
            {
                return false;
            }

            // Only INSERT without INTO is handled: 'INSERT t (a, b) VALUES (1, 2)' passes, while
            // 'INSERT INTO t ...' and statements not starting with INSERT return false.
            if (!statement.FirstTerminalsAre(TerminalIndex.TOKEN_INSERT)
                || statement.FirstTerminalsAre(TerminalIndex.TOKEN_INSERT, TerminalIndex.TOKEN_INTO))
            {
                return false;
            }

            var insertStatement = new InsertStatement(statement);
            insertStatement.InitializeChilds();

            // The cursor must be in the column list: GetCurrentValueIndex gives a position within
            // Destination, and a negative result means none and returns false.
            var currentValueIndex = GetCurrentValueIndex(insertStatement.Destination, location);
            if (currentValueIndex < 0)
            {
                return false;
            }

            var codeSectionNumber = 0;

            var valueStatement = insertStatement.Values;
            TerminalToken valueTerminal = null;
            // Counts sections in the VALUES part: terminals with index 1569 and opening brackets
            // are skipped, each terminal with index 20 raises the counter, and the first other
            // terminal met while the counter equals the column index is taken. For terminals A, X,
            // B with X of index 20 and column index 1, A is passed at 0, X raises the counter to 1
            // and B is chosen.
            for (var i = 0; i < valueStatement.Terminals.Count - 1; i++)
            {
                if ((valueStatement.Terminals[i].Symbol.Index == 1569) ||
                    (valueStatement.Terminals[i].Symbol.Index == TerminalIndex.TOKEN_Openroundbracket))
                {
                    continue;
                }

                if (codeSectionNumber == currentValueIndex)
                {
                    valueTerminal = valueStatement.Terminals[i];
                    break;
                }

                if (valueStatement.Terminals[i].Symbol.Index == 20)
                {
                    codeSectionNumber++;
                }
            }

            // The selection spans the found terminal: end starts at its location and ProcessText
            // advances it over the terminal's text.
            if (valueTerminal != null)
            {
                Location begin = new Location(valueTerminal.Location);
                Location end = new Location(valueTerminal.Location);
                char previousChar = '\0';
                end.ProcessText(valueTerminal.Text, ref previousChar);

                SelectTextRange(begin, end);
            }

            // Returns true once the statement qualified, even when no value terminal was found to
            // select.
            return true;
        }

        /// <summary>
        /// Select Column for corresponding value for location in INSERT statement.
        /// </summary>
        /// <param name="tabKey">Key for concrete tab. Could be null for non ide tabs.</param>
        /// <param name="inLocation">At what cursor position in editor</param>
        public bool SelectColumn(object tabKey, Location inLocation)
        {
            if (inLocation == null)
            {
                throw new ArgumentNullException(nameof(inLocation));
            }

            var text = GetText(tabKey, inLocation, out var cursorPosition);
            var location = inLocation.Clone();

            var result = SplitByStatementHelper.GetTerminalTokensForGoBlock(text, location, cursorPosition);
            ParseTerminals(result.CurrentGoBlockAllTerminals, result);

            var statement = GetLastMergedStatement(result);
            if (statement == null)
            {
                return false;
            }

            if (!statement.FirstTerminalsAre(TerminalIndex.TOKEN_INSERT)
                || statement.FirstTerminalsAre(TerminalIndex.TOKEN_INSERT, TerminalIndex.TOKEN_INTO))
            {
                return false;
            }

            var insertStatement = new InsertStatement(statement);
            insertStatement.InitializeChilds();

            // The counting runs in the other direction: the index now comes from the VALUES part
            // and is matched within the column list of Destination.
            var currentValueIndex = GetCurrentValueIndex(insertStatement.Values, location);
            if (currentValueIndex < 0)
            {
                return false;
            }

            var codeSectionNumber = 0;

            var destinationStatement = insertStatement.Destination;
            TerminalToken valueTerminal = null;
            var inTableNameSection = false;
            // Terminals before the first opening bracket belong to the table name and are ignored;
            // after it, counting works as in SelectValue, with index 20 starting a new section.
            for (int i = 0; i < destinationStatement.Terminals.Count - 1; i++)
            {
                if (destinationStatement.Terminals[i].Symbol.Index == TerminalIndex.TOKEN_Openroundbracket)
                {
                    inTableNameSection = true;
                }
                else if (inTableNameSection)
                {
                    if (codeSectionNumber == currentValueIndex)
                    {
                        valueTerminal = destinationStatement.Terminals[i];
                        break;
                    }

                    if (destinationStatement.Terminals[i].Symbol.Index == 20)
                    {
                        codeSectionNumber++;
                    }
                }
            }
            // As in SelectValue, the found terminal's text is selected from its start to where
            // ProcessText ends.
            if (valueTerminal != null)
            {
                Location begin = new Location(valueTerminal.Location);
                Location end = new Location(valueTerminal.Location);
                char previousChar = '\0';
                end.ProcessText(valueTerminal.Text, ref previousChar);

                SelectTextRange(begin, end);
            }
            return false;
        }

        /// <summary>
        /// Put cursor to begin/end for Begin - End statement
        /// </summary>
        /// <param name="tabKey">Key for concrete tab. Could be null for non ide tabs.</param>
        /// <param name="inLocation">At what cursor position in editor</param>
        public bool CursorToBeginEnd(object tabKey, Location inLocation)
        {
            if (inLocation == null)
            {
                throw new ArgumentNullException(nameof(inLocation));
            }

            var text = GetText(tabKey, inLocation, out var cursorPosition);
            var location = inLocation.Clone();

            var result = SplitByStatementHelper.GetTerminalTokensForGoBlock(text, location, cursorPosition);

            // Works only when the cursor is on a terminal with index 234 or on END; anything else
            // returns false before parsing.
            if (result.CurrentTerminal == null ||
                result.CurrentTerminal.Symbol.Index != 234 &&
                result.CurrentTerminal.Symbol.Index != TerminalIndex.TOKEN_Keyend)
            {
                return false;
            }

            ParseTerminals(result.CurrentGoBlockAllTerminals, result);

            Statement previousStatement = null;
            Statement currentStatement = null;
            var tmpResult = new SplitByStatementResult();
            var backupResult = new SplitByStatementResult();
            GetPreviousAndCurrentStatement(cursorPosition, result, ref previousStatement, ref currentStatement,
                tmpResult, backupResult);

            var currentStatementNumber = -1;
            foreach (var st in result.Statements)
            {
                if (result.ActualLocation.CompareTo(st.BeginLocation) < 0)
                {
                    if (currentStatementNumber >= 0)
                    {
                        break;
                    }
                }
                currentStatementNumber++;
            }

            // The counter stays -1 only when there are no statements.
            if (currentStatementNumber < 0)
            {
                return false;
            }

            // Error statements around that index are merged into one, which
            // ProcessCurrentStatement then reworks; a null merge returns false.
            var mergedErrorStatements =
                SplitByStatementHelper.MergeErrorStatements(currentStatementNumber, result.Statements);

            var stmtsQueue = new Stack<Statement>();
            if (mergedErrorStatements != null)
            {
                mergedErrorStatements = ProcessCurrentStatement(mergedErrorStatements);
                stmtsQueue.Push(mergedErrorStatements);
            }
            else
            {
                return false;
            }

            // Descends through child statements with a stack, pushing each child that contains the
            // actual location; deepestMerged takes every pushed child, so it ends as the last one
            // found to contain the location.
            var deepestMerged = mergedErrorStatements;
            while (stmtsQueue.Count > 0)
            {
                var statement = stmtsQueue.Pop();
                if (statement != null)
                {
                    statement.InitializeChilds();
                    foreach (var child in statement.GetChilds())
                    {
                        if (child != null && TerminalsHelper.IsLocationWithinStatement(child,
                            result.CurrentGoBlockAllTerminals, result.ActualLocation))
                        {
                            stmtsQueue.Push(child);
                            deepestMerged = child;
                        }
                    }
                }
            }

            // The chosen statement must start with index 234; when a second terminal exists and
            // has index 343, 573, 583, 1506 or 1507, the method returns false without moving the
            // cursor.
            var firstTerm = deepestMerged.GetFirstTerminals(2);
            if (firstTerm[0].Symbol.Index != 234)
            {
                return false;
            }
            if (firstTerm.Count > 1)
            {
                switch (firstTerm[1].Symbol.Index)
                {
                    case 343:
                    case 573:
                    case 583:
                    case 1506:
                    case 1507:
                        return false;
                }
            }

            var lastStmtTerminal = deepestMerged.Terminals[deepestMerged.Terminals.Count - 1];

            // On the 234 terminal the cursor goes to the statement's last terminal; on END it goes
            // back to the statement's first terminal.
            if (result.CurrentTerminal.Symbol.Index == 234)
            {
                var newCursLoc = new Location(lastStmtTerminal.Location);
                SetCursor(tabKey, newCursLoc);
            }

            if (result.CurrentTerminal.Symbol.Index == TerminalIndex.TOKEN_Keyend)
            {
                var newCursLoc = new Location(firstTerm[0].Location);
                SetCursor(tabKey, newCursLoc);
            }

            return true;
        }

        /// <summary>
        /// Highlights both tokens of the pair at the cursor through the HighlightText callback;
        /// returns false when no callback is set or either side of the pair is missing.
        /// </summary>
        public bool ProcessPair(object tabKey, Location cursorLocation)
        {
            if (HighlightText == null)
            {
                return false;
            }
            var text = GetText(tabKey, cursorLocation, out var cursorPosition);
            var curTokenInfo = GetAssociatedTokenInfo(text, cursorPosition, cursorLocation);

            if (curTokenInfo.ClosingTokenInfo == null || curTokenInfo.OpeningTokenInfo == null)
            {
                return false;
            }

            // The closing token is highlighted first, then the opening one, each over its own
            // begin and end locations.
            HighlightText(tabKey, curTokenInfo.ClosingTokenInfo.BeginLocation, curTokenInfo.ClosingTokenInfo.EndLocation);
            HighlightText(tabKey, curTokenInfo.OpeningTokenInfo.BeginLocation, curTokenInfo.OpeningTokenInfo.EndLocation);
            return true;
        }

        /// <summary>
        /// Put cursor before/after associated - (), begin/end keyword pair
        /// </summary>
        /// <param name="tabKey">Key for concrete tab. Could be null for non ide tabs.</param>
        /// <param name="cursorLocation">At what cursor position in editor</param>
        public bool CursorToAssociatedToken(object tabKey, Location cursorLocation)
        {
            var text = GetText(tabKey, cursorLocation, out var cursorPosition);
            // GetText has already run when this check fails, so a missing SetCursor callback still
            // costs a text read.
            if (SetCursor == null)
            {
                return false;
            }

            var curTokenInfo = GetAssociatedTokenInfo(text, cursorPosition, cursorLocation);

            if (curTokenInfo.OpeningTokenInfo == null || curTokenInfo.ClosingTokenInfo == null)
            {
                return false;
            }

            // Jumps to the other side of the pair: when the opening token is the current one the
            // cursor goes to the closing token's snap location, otherwise to the opening token's.
            var location = curTokenInfo.OpeningTokenInfo.IsCurrent
                ? curTokenInfo.ClosingTokenInfo.SnapLocation
                : curTokenInfo.OpeningTokenInfo.SnapLocation;
            SetCursor(tabKey, location);
            return true;
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            // Dispose(true) does the cleanup, and SuppressFinalize stops a finalizer from running
            // for this object afterwards.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Unload SQL parser, free memory used by database tree
        /// </summary>
        public void UnloadGrammar()
        {
            // Unloads the grammar, then forces a garbage collection so the memory it held is
            // reclaimed now rather than at the next collection.
            GrammarLoader.UnloadGrammar();
            GC.Collect();
        }

        /// <summary>
        /// Get all parameter names with types of concrete function/procedure.
        /// </summary>
        /// <param name="tabKey">Key for concrete tab. Could be null for non ide tabs.</param>
        /// <param name="inLocation">At what cursor position in editor</param>
        /// <returns>null if there is no valid procedure or function name at cursor position</returns>
        public string[] GetParametersToolTip(object tabKey, Location inLocation)
        {
            // The tab lookup comes first, so an unknown tab returns null before inLocation is even
            // checked.
            BaseAutoCompleteTab tab = GetTab(tabKey);
            if (tab == null)
            {
                return null;
            }

            if (inLocation == null)
            {
                throw new ArgumentNullException(nameof(inLocation));
            }

            var connectionString = tab.CurrentConnection;

            var text = GetText(tabKey, inLocation, out var cursorPosition);
            var location = inLocation.Clone();
            var result = SplitByStatementHelper.GetTerminalTokensForGoBlock(text, location, cursorPosition);
            ParseTerminals(result.CurrentGoBlockAllTerminals, result);

            // The database returned for this location is passed with the connection string to
            // every tooltip lookup below.
            string activeDatabase = tab.GetUseDatabase(location);
            Statement previousStatement = null;
            Statement currentStatement = null;
            var tmpResult = new SplitByStatementResult();
            var backupResult = new SplitByStatementResult();
            // tmpResult and backupResult are filled here and read below: backupResult always feeds
            // the statement text, tmpResult only when a current statement was found.
            GetPreviousAndCurrentStatement(cursorPosition, result, ref previousStatement, ref currentStatement,
                tmpResult, backupResult);

            var statementsList = new List<string>();
            var declaredVariables = new List<Statement>();
            var definedTempTables = new List<Statement>();
            // AnalyzeStatements collects statement texts, declared variables and temp table
            // definitions into these lists.
            AnalyzeStatementsParameters analyzeStatementsParameters = new AnalyzeStatementsParameters(result, backupResult, statementsList, declaredVariables, definedTempTables);
            AnalyzeStatements(analyzeStatementsParameters);
            // The list receives the earlier statements' text first, then the current statement's
            // text when there is one, and the context analysis reads it in that order.
            AddStatementsText(text, cursorPosition, backupResult, statementsList);
            if (currentStatement != null)
            {
                AddStatementsText(text, cursorPosition, tmpResult, statementsList);
            }

            // Yields the parser context stack and definitions for the assembled text, plus the
            // terminals of the current statement.
            GetParserContextDefinition(statementsList, out var stack, out var parserContextDefinition, out var currentStatementTerminals);

            // Inside an EXEC parameter list, the procedure name from the context is cloned and
            // looked up as a function object, procedure or aggregate.
            if (parserContextDefinition.ContextDefinitions.Count > 0
                && (parserContextDefinition.ContextDefinitions[0].ContextType == ParserContext.ExecuteParametersList))
            {
                if (parserContextDefinition.ContextDefinitions[0] is ExecuteStatementContextDefinition contextDefinition)
                {
                    var executeStatement = contextDefinition.ProcedureName.Clone();
                    return GetObjectToolTip(executeStatement, connectionString, activeDatabase,
                      SqlTypes.FunctionObject | SqlTypes.Procedure | SqlTypes.Aggregate);
                }
            }

            // Otherwise the last function name among the current statement's terminals is looked
            // up as a function; when there is no such name the result is null.
            var functionName = GetLastFunctionName(currentStatementTerminals);

            return functionName != null ? GetObjectToolTip(functionName, connectionString, activeDatabase, SqlTypes.Function) : null;
        }
    }
}
