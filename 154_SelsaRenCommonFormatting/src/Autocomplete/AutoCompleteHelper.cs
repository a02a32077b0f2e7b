/*
 * Builds the autocomplete hint list for the hint location by filling a HintCollection with data
 * sources, filters and hint processors. It parses the GO block's terminals, attaches the tab's
 * connection and metadata source, and splits the statements around the position. Their texts go to
 * the parser, which yields the primary context and its sub-contexts. Sub-contexts are handled
 * first and may return early or block the main context switch through processOtherWays. The main
 * switch then sets filters for each context, and at the end addKeywords, needsCustomHints and
 * ignoredTokens decide whether keywords and the snippet filter are added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.Columns;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.SubContextDefinitions;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.SplitByStatement;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using SelsaRen.Common.Formatting.Autocomplete.Types.Filter;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Formatting.Autocomplete.Types.HintProcessor;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.MsSQL;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Shared;
using SelsaRen.Common.Formatting.Refactoring.Types;
using Location = SelsaRen.Common.Formatting.SyntaxHighlighting.Location;
using ObjectName = SelsaRen.Common.Formatting.Autocomplete.Types.ObjectName;

namespace SelsaRen.Common.Formatting.Autocomplete
{
    public sealed partial class Autocomplete
    {
        /// <summary>
        /// Fills result in place and returns nothing; callers read whatever data sources, filters
        /// and processors it leaves behind. autoCompleteType separates Auto from Manual use: Auto
        /// turns error contexts into the default filter, and Manual is passed as true to the column
        /// picker. text and baseLocation together turn absolute positions into substrings, because
        /// baseLocation.Position is subtracted before each Substring call. linkedServerName, when
        /// given, can replace the connection string and overwrite the resolved object name. Each
        /// early return skips the system-type sources, the global alias source and the final
        /// snippet filter.
        /// </summary>
        private void GenerateAutoHints(AutocompleteType autoCompleteType, HintCollection result, object tabKey, string text, 
            Location baseLocation, SplitByGoResult splitByGoResult, ObjectName objectNameFromString, ObjectName linkedServerName = null)
        {
            // Runs before anything else, on all terminals of the current GO block. The later steps
            // read the same splitByGoResult: GetPreviousAndCurrentStatement,
            // TerminalsHelper.GetPreviousTerminal, the CurrentTerminal check and ActualLocation.
            // Keep this call first when reordering.
            ParseTerminals(splitByGoResult.CurrentGoBlockAllTerminals, splitByGoResult);

            // The tab registered under tabKey supplies the live connection. When it is null, no
            // metadata source or connection string is set and AnalyzeStatements is skipped, so
            // result2 stays a default-constructed instance. The column picker step is also
            // skipped. Hints then come from sources that need no connection, such as global
            // variables, system functions, snippets, system types and keywords.
            BaseAutoCompleteTab connection = GetTab(tabKey);

            // Stays null without a connection. Every later read of its Metadata goes through the
            // null-conditional operator, so the server version handed to the keyword builders
            // falls back to ServerVersion.Unknown.
            IMetadataHintDataSource scriptObjectHintsDataSource = null;

            if (connection != null)
            {
                // These steps run in a fixed order. First TryChangeCurrentDatabaseName receives an
                // empty string. Next the metadata source is requested for result.HintLocation and
                // added. Then the collection gets the tab's connection string, which the
                // linked-server step below may overwrite.
                result.TryChangeCurrentDatabaseName(string.Empty);
                scriptObjectHintsDataSource = connection.GetScriptObjectHintDataSource(result.HintLocation);
                result.AddDataSource(scriptObjectHintsDataSource);
                result.SetCurrentConnectionString(connection.CurrentConnection);
                // Linked-server handling needs both Options.ShowLinkedServersHints and a non-null
                // linkedServerName. The connection is derived from the tab's own connection. A
                // null return keeps the tab's connection string on the collection, and any other
                // value replaces it.
                if (Options.ShowLinkedServersHints && linkedServerName != null)
                {
                    string linkedServerConnection = ProcessLinkedServerConnection(connection.CurrentConnection, linkedServerName);
                    if (linkedServerConnection != null)
                    {
                        result.SetCurrentConnectionString(linkedServerConnection);
                    }
                }
            }

            // Both stay null unless GetPreviousAndCurrentStatement fills them through ref. A null
            // previousStatement prevents the extra append of previous statement texts below. A
            // null currentStatement keeps snippets enabled, because the terminal check is skipped.
            Statement currentStatement = null;
            Statement previousStatement = null;

            // Both are allocated here because GetPreviousAndCurrentStatement fills them rather
            // than creating them. statementsWithoutLast feeds AnalyzeStatements and the first
            // AddStatementsText call. previousStatements is read only by the fallback append
            // further down.
            SplitByStatementResult previousStatements = new SplitByStatementResult();
            SplitByStatementResult statementsWithoutLast = new SplitByStatementResult();
            GetPreviousAndCurrentStatement(baseLocation, splitByGoResult, ref currentStatement, ref previousStatement, 
                previousStatements, statementsWithoutLast);

            // Holds the ordered texts handed to GetParserContextDefinition. AnalyzeStatements may
            // add to it first, but only with a connection. AddStatementsText then appends, and it
            // may append again for the previous statements. The parser sees the entries in exactly
            // that order, so moving these calls changes which context is detected.
            List<string> statementsText = new List<string>();

            // Both lists are filled by AnalyzeStatements and later go to GenerateDsStatements to
            // build the data-source statements for the column picker. The first is also read by
            // NeedHintsForExecuteModuleName. Without a connection they stay empty.
            List<Statement> fromStatementsForParentStatements = new List<Statement>();
            List<Statement> parentStatements = new List<Statement>();
            // Replaced by the AnalyzeStatements result only when a connection exists. Many
            // branches below read CurrentNestedStatement, FromStatement and
            // CreateAlterTriggerStatement from it, and several of them call methods on
            // CurrentNestedStatement directly.
            AnalyzeStatementsResult result2 = new AnalyzeStatementsResult();
            
            if (connection != null)
            {
                // AnalyzeStatementsParameters bundles the split result with the lists declared
                // above, so AnalyzeStatements writes into those same list objects instead of
                // returning new ones.
                result2 = AnalyzeStatements(new AnalyzeStatementsParameters(splitByGoResult, statementsWithoutLast, statementsText,
                    fromStatementsForParentStatements, parentStatements));
            }

            // Runs on every request, with or without a connection. It receives text and
            // baseLocation together with statementsWithoutLast and appends to statementsText after
            // anything AnalyzeStatements added.
            AddStatementsText(text, baseLocation, statementsWithoutLast, statementsText);

            // When any collected entry is an empty string and a previous statement exists, the
            // texts of previousStatements are appended as well. The parser then gets the
            // statements before the current one too. The example below shows a transaction block
            // that needs this.
            if (statementsText.Contains(string.Empty) && previousStatement != null)
            {
                if (statementsText.First(statement => statement == string.Empty) == string.Empty)
                {
                    //for 
                    //begin tran test1
                    //	create table aa(t2 int)
                    //	insert into aa
                    //		values(1)
                    //	select * from bb
                    //raiserror('test1',16,1)
                    //rollback tran test1
                    //for begin tran following line is added to curr son count and cause loos all subtypes
                    AddStatementsText(text, baseLocation, previousStatements, statementsText);
                }                
            }            

            // Global variables are added on every request that reaches this point, before any
            // context is known. This includes requests that later return early.
            result.AddDataSource(GlobalVariables);

            // System functions need both options switched on; if either option is off, they are
            // left out.
            if (Options.ShowProcedureAndFunctionsMemberLists && Options.ShowSystemFunctions)
            {
                //add some of generic system functions
                result.AddDataSource(SystemFunctions);
            }

            // Snippets are added whenever the option is on, unless the terminal check below turns
            // them off. That check runs only when a current statement exists.
            if (Options.ShowSnippets)
            {
                bool addSnippets = true;
                if (currentStatement != null)
                {
                    //Don't show snippet list if the "ISNULL" string was selected
                    TerminalToken last = currentStatement.Terminals.Last();
                    TerminalToken first = currentStatement.Terminals.First();
                    // Both symbol indexes must match at once: the last terminal's must be 156 and
                    // the first terminal's must be 1341. Any other combination keeps the snippet
                    // source.
                    if (last != null && last.Symbol.Index == 156 && first.Symbol.Index == 1341)
                    {
                        addSnippets = false;
                    }
                }
                if (addSnippets)
                {
                    result.AddDataSource(Snippets);
                }
            }

            string statementsBeforeCurrent = string.Empty;
            string PreviousStatementsBeforeCurrent = string.Empty;
            string statementsInParenthesesBeforeCurrent = string.Empty;

            ParserStack stack;
            ParserContextDefinition definitions;
            IList<TerminalToken> terminals;
            // Parses the collected statement texts once. stack is reused for keyword lists and for
            // looking up tables in the from clause. definitions holds the context list and
            // sub-contexts that everything below reads. terminals serves the identity-type check,
            // the drop-constraint lookup and the precision reparse.
            GetParserContextDefinition(statementsText, out stack, out definitions, out terminals);

            // These are read only after both switches. addKeywords decides whether a keyword
            // source is added, and needsCustomHints decides whether the snippet filter is added.
            // ignoredTokens collects symbol indexes handed to GetKeywordsDataSource. Most branches
            // only clear the flags or append to the list; CreateTableColumnType assigns
            // addKeywords from a type test.
            bool addKeywords = true;
            bool needsCustomHints = true;
            List<int> ignoredTokens = new List<int>();

            // The first context definition is treated as the primary context. Its ContextType
            // drives the active context, the keyword-only exit, the join handling, the column
            // picker test and the main switch.
            if (definitions.ContextDefinitions.Count >= 0)
            {
                // Set before any branch can return, so even the early exits leave ActiveContext on
                // the collection.
                result.ActiveContext = definitions.ContextDefinitions[0].ContextType;

                // This is null when the nested statement found by AnalyzeStatements is not a
                // SelectStatement, and a null value disables the keyword-only exit below. Without
                // a connection it depends on the default-constructed result2.
                SelectStatement selectStatement = result2.CurrentNestedStatement as SelectStatement;
                //no sub-contexts available in context definition list
                if (definitions.ContextDefinitions[0].ContextType == ParserContext.SelectList && definitions.SubContexts.Count == 0 &&
                    selectStatement != null)
                {
                    //find last terminal in previous statement(all statements but last in statement text)
                    TerminalToken previousStatementLast = TerminalsHelper.GetPreviousTerminal(splitByGoResult);
                    // The keyword-only exit needs a previous terminal. TerminalsHelper must also
                    // judge that neither the previous terminal nor the GO block's current terminal
                    // is an operator in a select list. Otherwise processing continues with column
                    // and expression hints.
                    if (previousStatementLast != null &&
                        !(TerminalsHelper.IsOperatorInSelectList(previousStatementLast)) &&
                        !(TerminalsHelper.IsOperatorInSelectList(splitByGoResult.CurrentTerminal)))
                    {
                        // The previous terminal is compared with the last terminal of the select
                        // statement's top part. If Equals reports them equal, normal processing
                        // goes on; if they differ, the list is reduced to keywords and the method
                        // returns.
                        TerminalToken fromStatementLast = StatementsHelper.GetLastTerminalOfTop(selectStatement);

                        if (!previousStatementLast.Equals(fromStatementLast))
                        {
                            // Keyword source with filtering switched on and no ignored tokens. The
                            // server version comes from the metadata source, or is Unknown when
                            // there is none.
                            result.AddDataSource(GetKeywordsDataSource(stack, definitions, true, null, scriptObjectHintsDataSource?.Metadata.ServerVersion ?? Refactoring.Enums.ServerVersion.Unknown));

                            // After the default sub hint types are set, a keyword-only filter with
                            // no object name is added and the method returns. This skips name
                            // resolution, column hints, system types, the global alias source and
                            // the snippet filter.
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            result.Filter.Add(new FilterCondition(null, new HintType[] { HintType.Keyword }));
                            return;
                        }
                    }
                }

                // The name from the parser's definitions wins, and objectNameFromString is used
                // only when the definitions yield none. The resulting object is stored as
                // CurrentObjectName and passed to nearly every helper below.
                ObjectName nameFromDefinitions = GetObjectNameFromParserContextDefinition(definitions) ?? objectNameFromString;
                // With the option on and a linked-server name flagged IsLinkedServer, five fields
                // are copied one by one into nameFromDefinitions. The copy writes into the
                // existing object. When that object came from objectNameFromString, the caller's
                // instance changes too.
                if (Options.ShowLinkedServersHints && linkedServerName != null && linkedServerName.IsLinkedServer)
                {
                    nameFromDefinitions.Name = linkedServerName.Name;
                    nameFromDefinitions.SchemaName = linkedServerName.SchemaName;
                    nameFromDefinitions.DatabaseName = linkedServerName.DatabaseName;
                    nameFromDefinitions.ServerName = linkedServerName.ServerName;
                    nameFromDefinitions.Inputed = linkedServerName.Inputed;
                }

                // This keyword filter is scoped to the resolved name and added before any filter
                // specific to a context or sub-context.
                result.Filter.Add(new FilterCondition(nameFromDefinitions, new HintType[] { HintType.Keyword }));
                // CurrentObjectName is read again at the very end, where it scopes the snippet
                // filter.
                result.CurrentObjectName = nameFromDefinitions;
                // Finds where the name being typed begins, using the nested statement and the GO
                // block. With text and baseLocation, this gives objectNameText, the substring from
                // that point up to result.HintLocation. Both values go to the OVER, ORDER BY,
                // GROUP BY, COMPUTE, OUTPUT and select-list handling.
                Location objectNameBeginLocation = GetBeginLocationOfCurrentObjectName(result, 
                    result2.CurrentNestedStatement, splitByGoResult);
                string objectNameText = GetText(text, baseLocation, objectNameBeginLocation, result.HintLocation);

                // When true, the main context switch runs after the sub-context switch.
                // Sub-context cases that fully decide the filters set it to false, and the early
                // returns bypass it entirely.
                bool processOtherWays = true;

                // Sub-contexts are consulted only when the parser produced some; with none, the
                // main switch alone sets the filters.
                if (definitions.SubContexts.Count > 0)
                {
                    SubContextDefinition lastObjectNameSubContext = null;
                    // Walks backward from the last sub-context, keeping each one it visits, and
                    // stops at the first that is not ObjectName. For [DataType, ObjectName,
                    // ObjectName] it visits indexes 2 and 1, both ObjectName, then index 0, breaks
                    // there and keeps DataType. For [ObjectName, ObjectName] it never breaks and
                    // ends on index 0, an ObjectName. So trailing ObjectName entries are passed
                    // over in favour of the nearest other kind.
                    for (int i = definitions.SubContexts.Count - 1; i >= 0; i--)
                    {
                        var sub = definitions.SubContexts[i];
                        lastObjectNameSubContext = sub;
                        if (sub.SubContext != ParserSubContext.ObjectName)
                        {
                            break;
                        }
                    }

                    if (lastObjectNameSubContext != null)
                    {
                        // An error sub-context under Auto gets the default sub hint types and the
                        // default filter, then returns before system types, keywords and the
                        // snippet filter. Under Manual the error flag is ignored and the
                        // sub-context is dispatched as usual.
                        if (lastObjectNameSubContext.IsErrorDefinition && autoCompleteType == AutocompleteType.Auto)
                        {
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            InitializeDefaultFilter(result, nameFromDefinitions, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent);
                            return;
                        }

                        // Each case either adds filters and leaves processOtherWays true, so the
                        // main switch adds more, or sets it false so this sub-context alone
                        // decides the filters. Some cases also clear addKeywords, and two return
                        // at once.
                        switch (lastObjectNameSubContext.SubContext)
                        {
                            // Static methods of the resolved type are added. processOtherWays
                            // stays true, so the main context switch adds its own filters as well.
                            case ParserSubContext.ObjectName:
                                AutoCompleteHelper.ProcessStaticMethodsWithType(result, nameFromDefinitions);
                                break;
                            // Schema and type hints only. The main switch is skipped, but the
                            // keyword source is still added at the end.
                            case ParserSubContext.DataType:
                                AutoCompleteHelper.ProcessSchemaType(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                    statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                                processOtherWays = false;
                                break;
                            // Offers columns and variables for the data source in the from clause,
                            // then returns at once. As a result, no keywords, system types or
                            // snippet filter are added.
                            case ParserSubContext.RowSetFunctions:
                                result.Filter.Add(new FilterCondition(nameFromDefinitions, new HintType[]
                                { HintType.Variable, HintType.Column }));

                                // The table token is found in the nested statement's from clause
                                // through the parser stack. Without a child of symbol 2641, the
                                // whole token is turned into an ObjectName. With such a child,
                                // only the text of its child of symbol 2398 becomes the name.
                                Token nonterminalName = GetTableNameInFromClause(result2.CurrentNestedStatement, stack);
                                if (nonterminalName.AsNonterminal.FindToken(2641) == null)
                                {
                                    result.AddDataSource(new ColumnHintDataSource(this,
                                        ObjectName.GetObjectName(nonterminalName)));
                                    return;
                                }
                                else
                                {
                                    Token token = nonterminalName.AsNonterminal.FindToken(2398);
                                    result.AddDataSource(new ColumnHintDataSource(this,
                                        new ObjectName(GrammarParserHelper.GetText(token))));
                                    return;
                                }
                            // Sequence hints: two bit sets go with the name to
                            // AddFilterConditionForObject. bitSets is declared here and reassigned
                            // in the TextFunctionTable case, which is legal because all sections
                            // of one switch share a single declaration space.
                            case ParserSubContext.NextValueFor:
                                List<BitSet> bitSets = new List<BitSet> { new BitSet(new int[] { 1 }),
                                    new BitSet(new int[] { 55 })};

                                // Sequence is marked as a loaded sub hint type. Neither the main
                                // switch nor the keyword source follows this case.
                                result.AddLoadedSubHintType(HintType.Sequence);
                                result.Filter.AddRange(AutoCompleteHelper.AddFilterConditionForObject(nameFromDefinitions, bitSets, statementsBeforeCurrent,
                                    PreviousStatementsBeforeCurrent, statementsInParenthesesBeforeCurrent));
                                processOtherWays = false;
                                addKeywords = false;
                                break;
                            // Distinct-column hints come from the helper alone; both the main
                            // switch and keywords are suppressed.
                            case ParserSubContext.AggregateDistinctColumn:
                                AutoCompleteHelper.ProcessAggregateDistinctColumn(result, statementsBeforeCurrent,
                                    PreviousStatementsBeforeCurrent, statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                                processOtherWays = false;
                                addKeywords = false;
                                break;
                            // ORDER BY inside OVER also receives the begin location and text of
                            // the name being typed. Keywords are kept, but the main switch is
                            // skipped.
                            case ParserSubContext.OverOrderByExpression:
                                AutoCompleteHelper.ProcessOverOrderByExpression(result, statementsBeforeCurrent,
                                    PreviousStatementsBeforeCurrent, statementsInParenthesesBeforeCurrent, nameFromDefinitions, objectNameBeginLocation,
                                    objectNameText);
                                processOtherWays = false;
                                break;
                            // PARTITION BY inside OVER has the same shape through its own helper,
                            // with keywords kept and the main switch skipped.
                            case ParserSubContext.OverPartitionByExpression:
                                AutoCompleteHelper.ProcessOverPartitionByExpression(result, statementsBeforeCurrent,
                                    PreviousStatementsBeforeCurrent, statementsInParenthesesBeforeCurrent, nameFromDefinitions, objectNameBeginLocation,
                                    objectNameText);
                                processOtherWays = false;
                                break;
                            // Starts from the default sub hint types, then filters the name with
                            // three bit sets, one of them holding two members. No main switch and
                            // no keywords follow.
                            case ParserSubContext.TextFunctionTable:
                                AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                                bitSets = new List<BitSet> { new BitSet(new int[] { 9 }),
                                    new BitSet(new int[] { 1 }),
                                    new BitSet(new int[] { 2, 15 })};
                                result.Filter.AddRange(AutoCompleteHelper.AddFilterConditionForObject(nameFromDefinitions, bitSets,
                                    statementsBeforeCurrent, PreviousStatementsBeforeCurrent, statementsInParenthesesBeforeCurrent));
                                processOtherWays = false;
                                addKeywords = false;
                                break;
                            // Column hints for a text function need the live connection and the
                            // full definitions, not only the name. The main switch and keywords
                            // are both off.
                            case ParserSubContext.TextFunctionColumn:
                                ProcessTextFunction(result, definitions, nameFromDefinitions, connection);
                                processOtherWays = false;
                                addKeywords = false;
                                break;
                            // Variables and keywords are added as two separate filter conditions
                            // on the name. The keyword source is still added at the end because
                            // addKeywords stays true.
                            case ParserSubContext.TextFunctionParameter:
                                result.Filter.Add(new FilterCondition(nameFromDefinitions, new HintType[] {
                                    HintType.Variable
                                }));
                                result.Filter.Add(new FilterCondition(nameFromDefinitions, new HintType[] {
                                    HintType.Keyword
                                }));
                                processOtherWays = false;
                                break;
                            // With a resolved name, this case changes nothing and the main switch
                            // runs as usual. Without one, both the main switch and the final
                            // snippet filter are skipped, while keywords are still added.
                            case ParserSubContext.ExpressionSubObject:
                                if (nameFromDefinitions != null)
                                {
                                    break;
                                }
                                processOtherWays = false;
                                needsCustomHints = false;
                                break;
                            // Only a keyword filter is added here; the main switch is skipped and
                            // the keyword source follows at the end.
                            case ParserSubContext.OpenXMLWithSchema:
                                result.Filter.Add(new FilterCondition(nameFromDefinitions, new HintType[] {
                                    HintType.Keyword
                                }));
                                processOtherWays = false;
                                break;
                            // Linked servers are the only hint type in the filter, and the keyword
                            // source is suppressed.
                            case ParserSubContext.OpenQueryFirstParameter:
                                result.Filter.Add(new FilterCondition(nameFromDefinitions, new HintType[] {
                                    HintType.LinkedServer
                                }));
                                processOtherWays = false;
                                addKeywords = false;
                                break;
                            // Only variables are allowed for the remaining parameters, and
                            // keywords are suppressed.
                            case ParserSubContext.OpenQueryOtherParameters:
                                result.Filter.Add(new FilterCondition(nameFromDefinitions, new HintType[] {
                                    HintType.Variable
                                }));
                                processOtherWays = false;
                                addKeywords = false;
                                break;
                            // Both sub-contexts only stop the main switch. Keywords and the
                            // snippet filter are still added at the end.
                            case ParserSubContext.OpenRowSet:
                            case ParserSubContext.OpenRowSetBulkOptions:
                                processOtherWays = false;
                                break;
                            // Skips the main switch and collects seven symbol indexes. They are
                            // passed to GetKeywordsDataSource at the end, together with the stack
                            // and definitions.
                            case ParserSubContext.OpenRowSetBulkOptions2:
                                processOtherWays = false;
                                ignoredTokens.Add(1303);
                                ignoredTokens.Add(306);
                                ignoredTokens.Add(682);
                                ignoredTokens.Add(750);
                                ignoredTokens.Add(903);
                                ignoredTokens.Add(968);
                                ignoredTokens.Add(1111);
                                break;
                            // Adds only a user-variable filter, and the main switch is skipped.
                            case ParserSubContext.OptionClauseOptimizeFor:
                                result.Filter.Add(new FilterConditionUserVariables());
                                processOtherWays = false;
                                break;
                            // Table-hint completion for the table in the from clause. Keywords and
                            // the main switch are both turned off, whichever branch runs.
                            case ParserSubContext.OptionClauseTableHint:
                                Token tableName = GetTableNameInFromClause(result2.CurrentNestedStatement, stack);
                                Token columnName = null;
                                ObjectName nName = null;
                                if (result2.CurrentNestedStatement is MergeStatement)
                                {
                                    //we need last object name from object name symbol which is [source table db].[source table schema]. 
                                    //[source table name]
                                    for (Token nameFromToken = tableName.AsNonterminal.FindToken(2398); nameFromToken != null;
                                        nameFromToken = ParsedTreeHelper.FindToken(nameFromToken.AsNonterminal, 2398))
                                    {
                                        // Each pass steps one level down the chain of nested
                                        // children with symbol 2398, so after the loop columnName
                                        // holds the deepest one. For a chain A containing B
                                        // containing C, it ends at C. If no such child exists, it
                                        // stays null.
                                        columnName = nameFromToken;
                                    }
                                    nName = ObjectName.GetObjectName(columnName);
                                }
                                else
                                {
                                    // For any statement other than MERGE, the whole table token
                                    // gives the name.
                                    nName = ObjectName.GetObjectName(tableName);
                                }

                                // Without a child of symbol 2641, FindObjectNameIfExists is
                                // queried for the table token, or for the deepest name token in
                                // MERGE. With such a child, only local aliases are offered.
                                if (tableName.AsNonterminal.FindToken(2641) == null)
                                {
                                    var items = FindObjectNameIfExists((result2.CurrentNestedStatement is MergeStatement) ? columnName : tableName);

                                    if (items != null)
                                    {
                                        // Each key/value pair found becomes an ObjectHint built
                                        // from the key's Obj and the value, owned by this custom
                                        // source. A Table filter scoped to nName goes with it. A
                                        // null result adds nothing.
                                        var ds = new CustomHintDataSource();
                                        foreach (var obj in items)
                                        {
                                            ds.Hints.Add(new ObjectHint(obj.Key.Obj, obj.Value, ds));
                                            result.Filter.Add(new FilterCondition(nName, new HintType[] { HintType.Table }));
                                            result.AddDataSource(ds);
                                        }
                                    }
                                }
                                else
                                {
                                    // The filter's name is null here, so local aliases are offered
                                    // without being scoped to an object.
                                    result.Filter.Add(new FilterCondition(null, new HintType[] { HintType.LocalAlias }));
                                }
                                processOtherWays = false;
                                addKeywords = false;
                                break;
                            // Fourteen symbol indexes are collected for GetKeywordsDataSource. The
                            // main switch is skipped, but keywords stay.
                            case ParserSubContext.OptionClauseTableHintExposedObjName:
                                ignoredTokens.Add(823);
                                ignoredTokens.Add(1051);
                                ignoredTokens.Add(1066);
                                ignoredTokens.Add(1125);
                                ignoredTokens.Add(1220);
                                ignoredTokens.Add(1221);
                                ignoredTokens.Add(1223);
                                ignoredTokens.Add(1255);
                                ignoredTokens.Add(1301);
                                ignoredTokens.Add(1349);
                                ignoredTokens.Add(1473);
                                ignoredTokens.Add(1474);
                                ignoredTokens.Add(1547);
                                ignoredTokens.Add(1607);
                                processOtherWays = false;
                                break;
                            case ParserSubContext.ExposedObjNameIndex:
                                // Index hints for the table in the from clause follow the same
                                // naming rule as RowSetFunctions. The whole token is used when it
                                // has no child of symbol 2641; otherwise the text of its child of
                                // symbol 2398 is used. Both paths also add an Index filter.
                                // Keywords and the main switch are off.
                                Token tableName1 = GetTableNameInFromClause(result2.CurrentNestedStatement, stack);
                                if (tableName1.AsNonterminal.FindToken(2641) == null)
                                {
                                    result.AddDataSource(new IndexHintDataSource(this, ObjectName.GetObjectName(tableName1)));
                                    AutoCompleteHelper.ProcessSimpleObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                        statementsInParenthesesBeforeCurrent, nameFromDefinitions, HintType.Index);
                                }
                                else
                                {
                                    Token token = tableName1.AsNonterminal.FindToken(2398);
                                    result.AddDataSource(new IndexHintDataSource(this, new ObjectName(GrammarParserHelper.GetText(token))));
                                    AutoCompleteHelper.ProcessSimpleObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                        statementsInParenthesesBeforeCurrent, nameFromDefinitions, HintType.Index);
                                }
                                processOtherWays = false;
                                addKeywords = false;
                                break;
                            // Only columns are offered for the forced-seek index; keywords are
                            // kept.
                            case ParserSubContext.ForceSeekIndexColumn:
                                AutoCompleteHelper.ProcessSimpleObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                    statementsInParenthesesBeforeCurrent, nameFromDefinitions, HintType.Column);
                                processOtherWays = false;
                                break;
                            // Handled the same way as DataType: schema and type hints, with the
                            // main switch skipped.
                            case ParserSubContext.SqlType:
                                AutoCompleteHelper.ProcessSchemaType(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                    statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                                processOtherWays = false;
                                break;
                            case ParserSubContext.SqlTypePrecision:
                                // Decides whether keywords follow a type name, based on the type
                                // being declared. The nested statement's SQL, up to its end
                                // location, is reparsed with terminals into a fresh parser stack.
                                ParserStack parserStack = GrammarParserHelper.GetStack(result2.CurrentNestedStatement.
                                    GenerateSqlString(result2.CurrentNestedStatement.GetEndLocation()), terminals);
                                Token lastObjectName = null;
                                if (parserStack != null)
                                {
                                    // For each stack token whose nonterminal has symbol 2617, the
                                    // chain of children with symbol 2398 is followed to its
                                    // deepest link. A later matching token overwrites the earlier
                                    // result, so the last one wins.
                                    foreach (var token in parserStack.Tokens)
                                    {
                                        if (token != null && token.AsNonterminal != null && token.AsNonterminal.Symbol.Index == 2617)
                                        {
                                            var t = token.AsNonterminal.FindToken(2398);
                                            while (t != null)
                                            {
                                                lastObjectName = t;
                                                t = t.AsNonterminal.FindToken(2398);
                                            }
                                        }
                                    }
                                }
                                // When a name was found and its text is not xml in any letter
                                // case, keywords are dropped. Both XML and xml keep them. Finding
                                // nothing, including the case of a null stack, also keeps them.
                                if (lastObjectName != null)
                                {
                                    if (string.Compare(lastObjectName.AsNonterminal.Text, "xml", StringComparison.OrdinalIgnoreCase) != 0)
                                    {
                                        addKeywords = false;
                                    }
                                }
                                processOtherWays = false;
                                break;
                            // processOtherWays is cleared before the helper adds the XML schema
                            // collection hints; keywords stay.
                            case ParserSubContext.SqlTypeXmlDocument:
                                processOtherWays = false;
                                AutoCompleteHelper.ProcessSimpleObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                    statementsInParenthesesBeforeCurrent, nameFromDefinitions, HintType.XmlSchemaCollection);
                                break;
                        }
                    }
                }

                // The from statement must be appended before GenerateDsStatements reads this list
                // just below. Appended later, it would not reach the column picker.
                if (definitions.ContextDefinitions[0].ContextType == ParserContext.JoinCondition ||
                    definitions.ContextDefinitions[0].ContextType == ParserContext.JoinConditionOnColumn)
                {
                    //get existing statement before current statement since we already know the context
                    //and cannot correspond to full statement hierarchy
                    fromStatementsForParentStatements.Add(result2.FromStatement);
                }

                // Combines the collected from clauses and parent statements into data-source
                // statements. An empty result skips the column picker.
                List<DataSourceProcessingStatement> dataSourceStatements = GenerateDsStatements(fromStatementsForParentStatements, 
                    parentStatements);
                // Whether a column wildcard may be shown depends only on the definitions; the
                // value travels into the picker through helperData.
                bool showColumnAstericks = ColumnPickerHelper.MayShowColumnWildcard(definitions);

                // The column picker needs at least one data-source statement and a connection. It
                // is skipped for SelectInto, MergeWhenNotMatchedColumn and InsertTableColumn,
                // which get columns in the main switch. InsertTableColumn2 is not in this list.
                if ((dataSourceStatements.Count > 0) && (connection != null) &&
                    (definitions.ContextDefinitions[0].ContextType != ParserContext.SelectInto) &&
                    (definitions.ContextDefinitions[0].ContextType != ParserContext.MergeWhenNotMatchedColumn) &&
                    (definitions.ContextDefinitions[0].ContextType != ParserContext.InsertTableColumn))
                {
                    // helperData carries the metadata source, the primary context, a new Location
                    // built from result.HintLocation, tabKey and the trigger statement found by
                    // AnalyzeStatements.
                    ColumnPickerHelperData helperData = new ColumnPickerHelperData(scriptObjectHintsDataSource,
                        definitions.ContextDefinitions[0].ContextType, new Location(result.HintLocation), tabKey, result2.CreateAlterTriggerStatement);
                    helperData.ShowColumnAstericks = showColumnAstericks;
                    // The boolean argument is true only for Manual use. The stack is passed along
                    // with the name and the collection.
                    GenerateColumnPickerHints(dataSourceStatements, nameFromDefinitions, result, helperData, autoCompleteType ==
                        AutocompleteType.Manual, stack);
                }

                // Three system-type sources, each pairing a number with its own type list, and the
                // global alias source are added. This happens on every path that gets here,
                // whatever the context.
                result.AddDataSource(new SystemTypeHintDataSource(80, SysTypes2000));
                result.AddDataSource(new SystemTypeHintDataSource(90, SysTypes2005));
                result.AddDataSource(new SystemTypeHintDataSource(100, SysTypes2008));
                result.AddDataSource(new GlobalAliasHintDataSource(this));

                // Skipped when a sub-context case above has already decided the filters.
                if (processOtherWays)
                {
                    // Dispatches on the primary context. Most cases call one helper with the name
                    // and the three text arguments, and many first call
                    // InitializeDefaultSubHintTypes. Cases that supply columns or keywords
                    // themselves clear addKeywords.
                    switch (definitions.ContextDefinitions[0].ContextType)
                    {
                        // None and Error get the default filter only under Auto, which also turns
                        // off the snippet filter. Under Manual nothing is added here, and keywords
                        // and snippets still follow.
                        case ParserContext.None:
                        case ParserContext.Error:
                            if (autoCompleteType != AutocompleteType.Auto)
                            {
                                break;
                            }
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            InitializeDefaultFilter(result, nameFromDefinitions, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent);
                            needsCustomHints = false;
                            break;
                        // Select-list completion: default sub hint types and the helper's filters.
                        // When the nested statement is a SELECT, a SelectListHintProcessor is
                        // added that knows the data sources and where their names end.
                        case ParserContext.SelectList:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessSelectList(result, statementsBeforeCurrent,
                                PreviousStatementsBeforeCurrent, statementsInParenthesesBeforeCurrent, nameFromDefinitions);

                            selectStatement = result2.CurrentNestedStatement as SelectStatement;
                            // Leaving here also skips removing the Parameter sub hint type and
                            // adding the ignored token for lists without static hints.
                            if (selectStatement == null)
                            {
                                break;
                            }
                            // Both flags depend on the number of terminals in the from clause. One
                            // terminal sets addStatic only, and two or more set both. A missing or
                            // empty from clause leaves both false, although a
                            // QualifiedFunctionCall can still force addStatic further down.
                            bool addSystemVarAndFunc = false;
                            bool addStatic = false;
                            // beginLoc marks where the text given to the processor stops. It is
                            // taken from the first clause present: the from clause end without its
                            // terminator, then the INTO clause end, then the select-list end.
                            Location beginLoc = null;

                            if (selectStatement.FromClause != null && selectStatement.FromClause.Terminals.Count > 0)
                            {
                                beginLoc = GetEndLocationWithoutTerminator(selectStatement.FromClause);
                                addStatic = true;
                                if (selectStatement.FromClause.Terminals.Count > 1)
                                {
                                    addSystemVarAndFunc = true;
                                }
                            }
                            if (beginLoc == null && selectStatement.IntoClause != null && selectStatement.IntoClause.Terminals.Count > 0)
                            {
                                beginLoc = selectStatement.IntoClause.GetEndLocation();
                            }
                            if (selectStatement.SelectList != null && selectStatement.SelectList.Terminals.Count > 0 && beginLoc == null)
                            {
                                beginLoc = selectStatement.SelectList.GetEndLocation();
                            }

                            // Without any of these clauses no processor is added. The Parameter
                            // removal after this block still runs.
                            if (beginLoc != null)
                            {
                                // A new location built from the GO block's actual location is
                                // advanced by ProcessText over the underlying text. An empty
                                // string is used when that text is null.
                                Location copyBaseLocation = new Location(splitByGoResult.ActualLocation);
                                char c = '\0';
                                copyBaseLocation.ProcessText(GetUnderlyingText(splitByGoResult) ?? string.Empty, ref c);
                                // Offsets are taken relative to baseLocation, and the length is
                                // clamped at zero. With baseLocation 100, copyBaseLocation 120 and
                                // beginLoc 150, listText is text.Substring(20, 30). With beginLoc
                                // 110, the length becomes 0 and listText is empty.
                                string listText = text.Substring(copyBaseLocation.Position - baseLocation.Position, Math.Max(beginLoc.Position - copyBaseLocation.Position, 0));

                                // endLocation runs to the from clause's full end, unlike beginLoc,
                                // which stops before the terminator. It stays null when there is
                                // no from clause.
                                Location endLocation = null;
                                if (selectStatement.FromClause != null)
                                {
                                    endLocation = selectStatement.FromClause.GetEndLocation();
                                }
                                // The as-cast gives null for a from clause of another type. In
                                // that case, and when there are no data sources, the map of names
                                // to locations stays empty.
                                FromClause fromClause = selectStatement.FromClause as FromClause;
                                Dictionary<ObjectName, Location> objectNameLocationList = new Dictionary<ObjectName, Location>();
                                if (fromClause != null && fromClause.DataSources.Count > 0)
                                {
                                    //find object names and aliases in from clause
                                    string fromClauseText = selectStatement.FromClause.GenerateSqlString(selectStatement.FromClause.GetEndLocation());
                                    // The whole from-clause text is parsed first. While parsing
                                    // fails, it is retried with trailing characters cut off.
                                    // Because count starts at 0, the first retry uses the full
                                    // text again; later retries drop 1, 2 and more characters.
                                    NonterminalToken newParsedRoot = GrammarParserHelper.ParseWholeText(fromClauseText);
                                    int count = 0;
                                    while (newParsedRoot == null)
                                    {
                                        newParsedRoot = GrammarParserHelper.ParseWholeText(fromClauseText.Substring(0, fromClauseText.Length - count));
                                        count++;
                                    }

                                    Token source = newParsedRoot.AsNonterminal.FindToken(2675);

                                    List<Token> tableNames = new List<Token>();
                                    // Every non-join data source inside each complex data source
                                    // is reparsed on its own from its generated text.
                                    // TableNameInFromClause then selects its name node using
                                    // symbol 2674.
                                    foreach (var complexDataSource in fromClause.DataSources)
                                    {
                                        foreach (var dataSource in complexDataSource.DataSources)
                                        {
                                            if (!(dataSource is JoinDataSource))
                                            {
                                                NonterminalToken parsedRoot = GrammarParserHelper.ParseWholeText(dataSource.GenerateSqlString(dataSource.GetEndLocation()));
                                                tableNames.Add(TableNameInFromClause(parsedRoot, 2674));
                                            }
                                        }
                                    }

                                    foreach (Token nameNonTerminal in tableNames)
                                    {
                                        // The name token is the child with symbol 2398 or 1570; a
                                        // node without either adds nothing to the map. The key is
                                        // a new ObjectName built from that token's text, and the
                                        // location starts at the end of the name.
                                        Token nameToken = nameNonTerminal.AsNonterminal.FindToken(2398, 1570);
                                        if (nameToken != null)
                                        {
                                            ObjectName name = new ObjectName(nameToken.Text);
                                            SelsaRen.Common.GrammarParser.Location endl = ParsedTreeHelper.GetEndLocation(nameToken, false);

                                            // A child with symbol 2641 supplies the alias. Whether
                                            // it contains a child with symbol 156 decides which
                                            // text becomes the alias and whether the end location
                                            // moves.
                                            Token alias = nameNonTerminal.AsNonterminal.FindToken(2641);

                                            if (alias != null)
                                            {
                                                if (name != null)
                                                {
                                                    //if there is "as" keyword
                                                    Token realAlias = alias.AsNonterminal.FindToken(156);
                                                    if (realAlias != null)
                                                    {
                                                        // With "as", the alias is stored as the rightmost
                                                        // terminal only, without the keyword, for
                                                        // example "t". The end location stays at the end
                                                        // of the name.
                                                        name.Alias = alias.AsNonterminal.RightmostTerminalNonComment.Text;
                                                    }
                                                    else
                                                    {
                                                        // Without that child, the alias token's full text is
                                                        // used, and the end location moves to the end of the
                                                        // alias instead of staying at the end of the name.
                                                        name.Alias = alias.Text;
                                                        endl = ParsedTreeHelper.GetEndLocation(alias, false);
                                                    }
                                                }
                                            }
                                            if (name != null)
                                            {
                                                // Dictionary.Add throws ArgumentException when an
                                                // equal key is already present, where equality is
                                                // defined by ObjectName. The stored value is a
                                                // Location of this namespace's type, built from the
                                                // parser location.
                                                objectNameLocationList.Add(name, new Location(endl));
                                            }
                                        }
                                    }
                                }

                                // The static list is cleared on each select-list request that
                                // reaches this point. A list computed earlier therefore does not
                                // survive when addSystemVarAndFunc is false or the scan below
                                // throws.
                                SelectListHintProcessor.DataSourcesWithAlreadyInsertedColumns = null;

                                // Data sources that already have columns in the select list are
                                // collected only when the from clause has two or more terminals.
                                if (addSystemVarAndFunc)
                                {
                                    try
                                    {
                                        List<ObjectName> dataSourcesList = new List<ObjectName>();
                                        List<string> list = new List<string>();
                                        string wholeText = "";
                                        // Keeps only select-list terminals with symbol index 829,
                                        // 21, 20 or 162 and non-empty text. They are concatenated
                                        // with no separator, and all other terminals are dropped
                                        // before the text is split at commas.
                                        foreach (TerminalToken tok in selectStatement.SelectList.Terminals.ToList())
                                        {
                                            if (tok.Symbol.Index == 829 ||
                                                tok.Symbol.Index == 21 ||
                                                (tok.Symbol.Index == 20) ||
                                                (tok.Symbol.Index == 162))
                                            {
                                                if (tok.Text != "")
                                                {
                                                    wholeText += tok.Text;
                                                }
                                            }
                                        }

                                        //split strings into tokens
                                        list = wholeText.Split(',').ToList();

                                        //find columns that are already written
                                        foreach (var pair in objectNameLocationList)
                                        {
                                            // For each data source with an alias, a
                                            // comma-separated piece containing a dot marks that
                                            // source when the text before the first dot equals the
                                            // alias. The comparison is ordinal and case-sensitive.
                                            // break stops at the first hit, so each source is
                                            // listed at most once. Pieces "t.a" and "x" record a
                                            // source with alias t; alias T would not match.
                                            foreach (string s in list)
                                            {
                                                //if its column with alias
                                                if (!string.IsNullOrEmpty(pair.Key.Alias) && s.Contains("."))
                                                {
                                                    string[] strings = s.Split('.');
                                                    //and if that alias exist in datasources, remember it
                                                    if (pair.Key.Alias.Equals(strings[0]))
                                                    {
                                                        dataSourcesList.Add(pair.Key);
                                                        break;
                                                    }
                                                }
                                            }
                                        }

                                        // Assigned only after the whole scan completes. If an
                                        // exception occurs, the property stays null from the reset
                                        // above.
                                        SelectListHintProcessor.DataSourcesWithAlreadyInsertedColumns = dataSourcesList;
                                    }
                                    catch (Exception ex)
                                    {
                                        // Any failure is logged with its message only, and
                                        // select-list processing continues with the processor
                                        // below.
                                        FormattingLogger.Instance.Error("ERROR in parsing already inserted columns: {0}", ex.Message);
                                    }
                                }

                                // A QualifiedFunctionCall anywhere among the sub-contexts forces
                                // addStatic to true, even without a from clause.
                                if (definitions.SubContexts.Count > 0)
                                {
                                    //if context is DataSourceProcessingSubContext then add static values without columns
                                    if (definitions.SubContexts.Any(p => p.SubContext == ParserSubContext.QualifiedFunctionCall))
                                    {
                                        addStatic = true;
                                    }
                                }

                                // The processor receives the collection, listText, the map of
                                // names to end locations, the inverse of addStatic,
                                // addSystemVarAndFunc and endLocation. The begin location and text
                                // of the name being typed are set before it is added to the
                                // collection.
                                SelectListHintProcessor hintProcessor1 = new SelectListHintProcessor(result, listText, objectNameLocationList, 
                                    !addStatic, addSystemVarAndFunc, endLocation);
                                hintProcessor1.CurrentObjectNameBeginLocation = objectNameBeginLocation;
                                hintProcessor1.CurrentObjectNameText = objectNameText;
                                result.AddHintProcessor(hintProcessor1);
                                // ShowCheckBoxForColumn is turned on only on this path, that is, a
                                // SELECT with at least one clause that yields beginLoc.
                                result.ShowCheckBoxForColumn = true;
                            }

                            // Parameter is removed from the sub hint types that
                            // InitializeDefaultSubHintTypes set at the start of this case.
                            result.RemoveLoadedSubHintType(HintType.Parameter);
                            // When addStatic stays false, symbol index 775 is added to the ignored
                            // keyword tokens.
                            if (!addStatic)
                            {
                                ignoredTokens.Add(775);
                            }
                            break;
                        // Columns for FOR UPDATE OF come from the table in the definitions,
                        // through the connection.
                        case ParserContext.ForClauseUpdateOf:
                            ProcessShowColumnsForTable(result, definitions, nameFromDefinitions, connection);
                            break;
                        // Whether a QualifiedFunctionCall sub-context exists is passed as the last
                        // argument to the from-clause helper.
                        case ParserContext.FromDataSource:
                            AutoCompleteHelper.ProcessFromClause(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent, 
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, 
                                definitions.ContainsSubcontext(ParserSubContext.QualifiedFunctionCall));
                            break;
                        // The UNPIVOT and PIVOT cases pass only result.Filter to their helpers,
                        // after setting the default sub hint types.
                        case ParserContext.UnPivotColumn:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessUnPivotColumn(result.Filter, statementsBeforeCurrent, 
                                PreviousStatementsBeforeCurrent, statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        case ParserContext.PivotFunction:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessPivotFunction(result.Filter, statementsBeforeCurrent, 
                                PreviousStatementsBeforeCurrent, statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        case ParserContext.PivotColumn:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessPivotColumn(result.Filter, statementsBeforeCurrent, 
                                PreviousStatementsBeforeCurrent, statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        // Join data sources get their own sub hint types instead of the defaults;
                        // the definitions go to the join processing.
                        case ParserContext.JoinDataSource:
                            AutoCompleteHelper.ProcessJoinDataSourceSubHintTypes(result);
                            ProcessJoinDataSource(result, definitions, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        // Whether join constraints are listed follows
                        // Options.ShowJoinConstraintsInList here, while the ON-column case below
                        // always passes false.
                        case ParserContext.JoinCondition:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            ProcessJoinCondition(result, definitions, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, Options.ShowJoinConstraintsInList);
                            break;
                        case ParserContext.JoinConditionOnColumn:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            ProcessJoinCondition(result, definitions, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, false);
                            break;
                        // Condition hints plus a WhereColumnHintProcessor bound to the collection.
                        // HAVING, UPDATE WHERE and DELETE WHERE add the same processor.
                        case ParserContext.WhereCondition:
                            AutoCompleteHelper.ProcessCondition(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            result.AddHintProcessor(new WhereColumnHintProcessor(result));
                            break;
                        case ParserContext.HavingCondition:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessHavingCondition(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            result.AddHintProcessor(new WhereColumnHintProcessor(result));
                            break;
                        // ORDER BY, GROUP BY and COMPUTE columns share ProcessOrderByExpression,
                        // and only GROUP BY passes the extra true. Each gets the begin location
                        // and text of the name being typed.
                        case ParserContext.OrderByColumn:
                            AutoCompleteHelper.ProcessOrderByExpression(result, statementsBeforeCurrent,
                                PreviousStatementsBeforeCurrent, statementsInParenthesesBeforeCurrent, nameFromDefinitions,
                                objectNameBeginLocation, objectNameText);
                            break;
                        case ParserContext.GroupBy:
                            AutoCompleteHelper.ProcessOrderByExpression(result, statementsBeforeCurrent,
                                PreviousStatementsBeforeCurrent, statementsInParenthesesBeforeCurrent, nameFromDefinitions,
                                objectNameBeginLocation, objectNameText, true);
                            break;
                        case ParserContext.UpdateWhereCondition:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessUpdateWhereCondition(result, statementsBeforeCurrent,
                                PreviousStatementsBeforeCurrent, statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            result.AddHintProcessor(new WhereColumnHintProcessor(result));
                            break;
                        // WHERE CURRENT OF in UPDATE uses the same helper and flag as the DELETE
                        // variant further down.
                        case ParserContext.UpdateWhereCursor:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessWhereCurrentOf(result, nameFromDefinitions, true);
                            break;
                        // Both OUTPUT list contexts share one helper, which also receives the
                        // begin location and text of the name being typed.
                        case ParserContext.OutputClauseDmlSelectList:
                        case ParserContext.OutputClauseDmlSelectList2:
                            AutoCompleteHelper.ProcessOutputDmlSelectList(result, nameFromDefinitions,
                                statementsBeforeCurrent, PreviousStatementsBeforeCurrent, statementsInParenthesesBeforeCurrent,
                                objectNameBeginLocation, objectNameText);
                            break;
                        case ParserContext.OutputClauseInto:
                            AutoCompleteHelper.ProcessOutputInto(result, nameFromDefinitions, statementsBeforeCurrent,
                                PreviousStatementsBeforeCurrent, statementsInParenthesesBeforeCurrent);
                            break;
                        // Columns scoped to the name, plus local aliases and tables through the
                        // helper.
                        case ParserContext.OutputClauseIntoColumn:
                            result.Filter.Add(new FilterCondition(nameFromDefinitions, new HintType[] { HintType.Column }));
                            AutoCompleteHelper.ProcessSimpleObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, new HintType[] { HintType.LocalAlias, HintType.Table });
                            break;
                        case ParserContext.DeleteWhereCondition:
                            AutoCompleteHelper.ProcessCondition(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            result.AddHintProcessor(new WhereColumnHintProcessor(result));
                            break;
                        case ParserContext.DeleteWhereCursor:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessWhereCurrentOf(result, nameFromDefinitions, true);
                            break;
                        case ParserContext.ComputeClauseColumn:
                            AutoCompleteHelper.ProcessOrderByExpression(result, statementsBeforeCurrent,
                                PreviousStatementsBeforeCurrent, statementsInParenthesesBeforeCurrent, nameFromDefinitions,
                                objectNameBeginLocation, objectNameText);
                            break;
                        // The indent computed for the nested statement in this GO block is passed
                        // to the insert-table helper.
                        case ParserContext.InsertTable:
                            AutoCompleteHelper.ProcessInsertTable(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, GetIndentForStatement(result2.CurrentNestedStatement,
                                splitByGoResult));
                            break;
                        // INSERT column lists: keywords are off, and columns come from
                        // ProcessInsertTableColumn with the connection. The column picker above
                        // excludes InsertTableColumn, so for that context this is the only column
                        // source.
                        case ParserContext.InsertTableColumn:
                        case ParserContext.InsertTableColumn2:
                            addKeywords = false;
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            ProcessInsertTableColumn(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, definitions, connection);
                            break;
                        case ParserContext.InsertTableValues:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessInsertValues(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        case ParserContext.BulkInsertObject:
                            AutoCompleteHelper.ProcessBulkInsertObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        // With an ORDER list, ProcessCreateTableColumns supplies columns through
                        // the connection instead of object hints.
                        case ParserContext.BulkInsertObjectWithOrder:
                            ProcessCreateTableColumns(result, definitions, connection);
                            break;
                        case ParserContext.DeleteDestination:
                            AutoCompleteHelper.ProcessDeleteTable(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        // Only the keyword sub hint type is loaded and the destination hints are
                        // added. The general keyword source at the end is not added.
                        case ParserContext.DestinationDataSourceHints:
                            addKeywords = false;
                            result.AddLoadedSubHintType(HintType.Keyword);
                            ProcessDestinationHints(result);
                            break;
                        // Loads the keyword sub hint type and adds table hints, with the general
                        // keyword source suppressed.
                        case ParserContext.FromDataSourceHints:
                            addKeywords = false;
                            result.AddLoadedSubHintType(HintType.Keyword);
                            ProcessTableHints(result);
                            break;
                        case ParserContext.DeleteFromDataSource:
                        case ParserContext.UpdateFromDataSource:
                            AutoCompleteHelper.ProcessFromDataSource(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        case ParserContext.UpdateDestination:
                            AutoCompleteHelper.ProcessUpdateTable(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, GetIndentForStatement(
                                result2.CurrentNestedStatement, splitByGoResult));
                            break;
                        // For UPDATE SET, WriteKeywordHint is added only when a name was resolved,
                        // and symbol index 1591 joins the ignored keyword tokens. MERGE WHEN
                        // MATCHED UPDATE SET does the same without the write keyword.
                        case ParserContext.UpdateSet:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessUpdateSet(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            if (nameFromDefinitions != null)
                            {
                                result.AddDataSource(WriteKeywordHint);
                            }
                            ignoredTokens.Add(1591);
                            break;
                        // The ALTER DATABASE helper takes only the collection, with no name or
                        // text arguments.
                        case ParserContext.AlterDatabase:
                            AutoCompleteHelper.ProcessAlterDatabase(result);
                            break;
                        case ParserContext.AlterView:
                            AutoCompleteHelper.ProcessAlterView(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        case ParserContext.AlterFunction:
                            AutoCompleteHelper.ProcessAlterFunction(result, statementsBeforeCurrent, 
                                PreviousStatementsBeforeCurrent, statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        case ParserContext.AlterTrigger:
                            AutoCompleteHelper.ProcessAlterTrigger(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        case ParserContext.AlterSchema:
                            AutoCompleteHelper.ProcessAlterSchema(result.Filter, nameFromDefinitions);
                            break;
                        case ParserContext.AlterSchemaTransfer:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessAlterSchemaTransfer(result.Filter, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        case ParserContext.AlterProcedure:                            
                            AutoCompleteHelper.ProcessAlterProcedure(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        case ParserContext.AlterProcedureParameter:
                            AutoCompleteHelper.ProcessSchemaType(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        case ParserContext.AlterIndex:
                            ProcessAlterIndex(result, nameFromDefinitions);
                            break;
                        case ParserContext.CreateDefault:
                            AutoCompleteHelper.ProcessCreateDefault(result, nameFromDefinitions, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent);
                            break;
                        case ParserContext.CreateDefaultName:
                            // A single bit set goes to AddFilterConditionForObject. This
                            // declaration lives in the main switch's declaration space and is
                            // reassigned in the CreateFulltextStoplistFrom case.
                            List<BitSet> bitSets = new List<BitSet> { new BitSet(new int[] { 1 })};
                            result.Filter.AddRange(AutoCompleteHelper.AddFilterConditionForObject(nameFromDefinitions, bitSets, statementsBeforeCurrent,
                                PreviousStatementsBeforeCurrent, statementsInParenthesesBeforeCurrent));
                            break;
                        case ParserContext.CreateTable:
                            // Schema hints are loaded before the create-table helper adds its
                            // filter conditions.
                            result.AddLoadedSubHintType(HintType.Schema);
                            AutoCompleteHelper.ProcessCreateTable(result.Filter, statementsBeforeCurrent, PreviousStatementsBeforeCurrent, 
                                nameFromDefinitions);
                            break;
                        case ParserContext.CreateFileTableOn:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessSimpleObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, HintType.Filegroup);
                            break;
                        // All seven CREATE forms share ProcessCreateObj, which receives only the
                        // filter, two of the text arguments and the name.
                        case ParserContext.CreateFunction:
                        case ParserContext.CreateProcedure:
                        case ParserContext.CreateView:
                        case ParserContext.CreateTrigger:
                        case ParserContext.CreateAggregate:
                        case ParserContext.CreateType:
                        case ParserContext.CreateSynonym:
                            AutoCompleteHelper.ProcessCreateObj(result.Filter, statementsBeforeCurrent, PreviousStatementsBeforeCurrent, 
                                nameFromDefinitions);
                            break;
                        // The ON clause offers partition schemes and filegroups. The
                        // partition-scheme column case right after it offers columns instead.
                        case ParserContext.CreateAlterTableOnPartitionScheme:
                            AutoCompleteHelper.ProcessSimpleObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, new HintType[] { HintType.PartitionScheme,
                                HintType.Filegroup });
                            break;
                        case ParserContext.CreateAlterTableOnPartitionSchemeColumn:
                            ProcessCreateTableColumns(result, definitions, connection);
                            break;
                        case ParserContext.CreateTableTextImageOn:
                            AutoCompleteHelper.ProcessSimpleObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, HintType.Filegroup);
                            break;
                        case ParserContext.CreateTableFileStreamOn:
                            AutoCompleteHelper.ProcessSimpleObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, new HintType[] { HintType.PartitionScheme,
                                HintType.Filegroup });
                            break;
                        case ParserContext.AlterTable:
                            AutoCompleteHelper.ProcessAlterTable(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        // Four column contexts of ALTER TABLE share one handler that resolves
                        // columns through the definitions and the connection.
                        case ParserContext.AlterTableAlterColumn:
                        case ParserContext.AlterTableConstraintColumns:
                        case ParserContext.AlterTableReferencedColumns:
                        case ParserContext.AlterTableForeignKeyColumns:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            ProcessAlterTableColumn(result, definitions, nameFromDefinitions, connection);
                            break;
                        // Both ALTER TABLE type contexts call ProcessColumnType with the same
                        // arguments after the default sub hint types.
                        case ParserContext.AlterTableAlterColumnType:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessColumnType(result.Filter, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        case ParserContext.AlterTableAddColumnType:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessColumnType(result.Filter, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        case ParserContext.AlterTableReferencedTable:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessAlterTableReferencedTable(result.Filter, statementsBeforeCurrent,
                                PreviousStatementsBeforeCurrent, statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        case ParserContext.AlterTableEnableConstraint:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessAlterTableEnableConstraint(result.Filter, statementsBeforeCurrent,
                                PreviousStatementsBeforeCurrent, statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        case ParserContext.AlterTableEnableTrigger:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessAlterTableEnableTrigger(result.Filter, statementsBeforeCurrent,
                                PreviousStatementsBeforeCurrent, statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        // Drop targets of ALTER TABLE are resolved through the definitions and the
                        // connection after the defaults.
                        case ParserContext.AlterTableDrop:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            ProcessAlterTableDrop(result, definitions, nameFromDefinitions, connection);
                            break;
                        // Offers filegroups and partition schemes, then quoted DEFAULT, and quoted
                        // NULL only after a specific pair of terminals.
                        case ParserContext.AlterTableDropConstraint:
                            AutoCompleteHelper.ProcessSimpleObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, new HintType[] { HintType.Filegroup, 
                                HintType.PartitionScheme });

                            // When the previous terminal has symbol index 36, the first terminal
                            // in terminals with the same text is located. If the terminal before
                            // that one has symbol index 735, a quoted NULL keyword is added. The
                            // match compares text, so the earliest terminal with equal text is the
                            // one checked.
                            TerminalToken lastTerminal = TerminalsHelper.GetPreviousTerminal(splitByGoResult);
                            if (lastTerminal.Symbol.Index == 36)
                            {
                                int index = terminals.ToList().FindIndex(terminal => string.Equals(lastTerminal.Text, terminal.Text));
                                if (terminals[index - 1].Symbol.Index == 735)
                                {
                                   AddKeywordWithSquareBracketsOrQuotes(result, "\"NULL\"");
                                }
                            }

                            // Quoted DEFAULT is added for this context whatever the preceding
                            // terminals are.
                            AddKeywordWithSquareBracketsOrQuotes(result, "\"DEFAULT\"");
                            break;
                        case ParserContext.ConstraintCheckExpression:
                            // Checks in constraints receive the definitions and the connection
                            // along with the usual name and text arguments.
                            ProcessConstraintCheckExpression(result, definitions, nameFromDefinitions, connection, statementsBeforeCurrent,
                                PreviousStatementsBeforeCurrent, statementsInParenthesesBeforeCurrent);
                            break;
                        case ParserContext.ConstraintDefaultExpression:
                            AutoCompleteHelper.ProcessConstraintDefaultExpression(result, statementsBeforeCurrent,
                                PreviousStatementsBeforeCurrent, statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        case ParserContext.AlterXmlSchemaCollection:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            // XML schema collections are loaded explicitly after the default sub
                            // hint types.
                            result.AddLoadedSubHintType(HintType.XmlSchemaCollection);
                            AutoCompleteHelper.ProcessAlterXmlSchemaCollection(result, statementsBeforeCurrent, 
                                PreviousStatementsBeforeCurrent, statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        case ParserContext.EnableTrigger:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessEnableDropTrigger(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent, 
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        case ParserContext.TriggerOnObject:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessEnableTriggerOnObject(result.Filter, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        case ParserContext.TruncateTable:
                            // Schema and table sub hint types are loaded in one call before the
                            // truncate filter is built.
                            result.AddLoadedSubHintType(new HintType[] { HintType.Schema, HintType.Table });
                            AutoCompleteHelper.ProcessTruncateTable(result.Filter, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        case ParserContext.DdlTriggerEvents:
                            // Only the default sub hint types are set for DDL trigger events; no
                            // filter condition is added here.
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            break;
                        case ParserContext.ExecuteModuleName:
                            // The indent computed for the nested statement goes to the EXECUTE
                            // helper, as it does for INSERT and UPDATE.
                            AutoCompleteHelper.ProcessExecuteStatement(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, GetIndentForStatement(result2.CurrentNestedStatement,
                                splitByGoResult));
                            break;
                        case ParserContext.ExecuteModuleNameWithoutExec:
                            // Without EXEC, module names are offered only when
                            // NeedHintsForExecuteModuleName accepts the collected from statements
                            // and the GO block's actual location. Otherwise only keywords and the
                            // snippet filter follow.
                            if (AutoCompleteHelper.NeedHintsForExecuteModuleName(fromStatementsForParentStatements, splitByGoResult.ActualLocation))
                            {
                                AutoCompleteHelper.ProcessExecuteStatement(result, statementsBeforeCurrent,
                                    PreviousStatementsBeforeCurrent, statementsInParenthesesBeforeCurrent,
                                    nameFromDefinitions, GetIndentForStatement(result2.CurrentNestedStatement,
                                    splitByGoResult));
                            }
                            break;
                        case ParserContext.ExecuteParametersList:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            // Parameter lists use the definitions and the indent, after the
                            // default sub hint types.
                            ProcessExecuteParametersList(result, nameFromDefinitions, definitions, 
                                GetIndentForStatement(result2.CurrentNestedStatement, splitByGoResult));
                            break;
                        case ParserContext.ExecuteParameterValue:
                            // Parameter values and linked-server parameter lists both get variable
                            // hints scoped to the name.
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessVariable(result.Filter, nameFromDefinitions);
                            break;
                        case ParserContext.ExecuteWithResultSetsAsType:
                            AutoCompleteHelper.ProcessExecuteWithResultSetsAsType(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        case ParserContext.ExecuteWithResultSetsAsObject:
                            AutoCompleteHelper.ProcessExecuteWithResultSetsAsObject(result, statementsBeforeCurrent,
                                PreviousStatementsBeforeCurrent, statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        case ParserContext.ExecuteWithResultSetsColumnType:
                            AutoCompleteHelper.ProcessExecuteWithResultSetsColumnType(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        case ParserContext.ExecuteCommand:
                            // Only user variables are offered for EXECUTE commands.
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessUserVariable(result.Filter);
                            break;
                        case ParserContext.ExecuteLinkedServerParametersList:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessVariable(result.Filter, nameFromDefinitions);
                            break;
                        case ParserContext.ExecuteLoginOption:
                            // Offers logins other than those GetSystemLogins returns.
                            result.Filter.Add(new FilterConditionNotSpecifiedObjects(HintType.Login,
                                AutoCompleteHelper.GetSystemLogins()));
                            break;
                        case ParserContext.ExecuteUserOption:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessSimpleObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, HintType.User);
                            break;
                        case ParserContext.ExecuteLinkedServerOption:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessExecuteLinkedServerOption(result.Filter, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        case ParserContext.Declare:
                            // DECLARE adds no keywords and no snippet filter. A variables
                            // condition is added through AddFalseCondition.
                            addKeywords = false;
                            needsCustomHints = false;
                            result.Filter.AddFalseCondition(new FilterConditionVariables());
                            break;
                        case ParserContext.DeclareValue:
                            AutoCompleteHelper.ProcessDeclareValue(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        case ParserContext.InsertBulkTableColumns:
                        case ParserContext.DeclareType:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessSchemaType(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent,
                                nameFromDefinitions);
                            break;
                        // In DBCC, database arguments use ProcessDbccDatabase, table or view
                        // arguments use ProcessDbccTableView, index arguments use
                        // ProcessDbccIndex, and numeric arguments fall back to variable hints.
                        case ParserContext.DbccCheckAlloc:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessDbccDatabase(result, nameFromDefinitions, statementsBeforeCurrent,
                                PreviousStatementsBeforeCurrent, statementsInParenthesesBeforeCurrent);
                            break;
                        case ParserContext.DbccCheckCatalog:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessDbccDatabase(result, nameFromDefinitions, statementsBeforeCurrent,
                                PreviousStatementsBeforeCurrent, statementsInParenthesesBeforeCurrent);
                            break;
                        case ParserContext.DbccCheckDb:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessDbccDatabase(result, nameFromDefinitions, statementsBeforeCurrent,
                                PreviousStatementsBeforeCurrent, statementsInParenthesesBeforeCurrent);
                            break;
                        case ParserContext.DbccCheckConstraints:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessDbccCheckConstraints(result, statementsBeforeCurrent,
                            PreviousStatementsBeforeCurrent, statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        case ParserContext.DbccCheckFilegroup:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            // Filegroups and variables come from two separate ProcessSimpleObject
                            // calls.
                            AutoCompleteHelper.ProcessSimpleObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, HintType.Filegroup);
                            AutoCompleteHelper.ProcessSimpleObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, HintType.Variable);
                            break;
                        case ParserContext.DbccCheckIdentity:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            // CHECKIDENT reuses the constraint-check helper for its table
                            // argument.
                            AutoCompleteHelper.ProcessDbccCheckConstraints(result, statementsBeforeCurrent, 
                                PreviousStatementsBeforeCurrent, statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        case ParserContext.DbccCheckIdentityValue:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessSimpleObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, HintType.Variable);
                            break;
                        case ParserContext.DbccCheckTable:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessDbccTableView(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        case ParserContext.DbccCheckTableOption:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessSimpleObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, HintType.Variable);
                            break;
                        case ParserContext.DbccCleanTableDb:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessDbccDatabase(result, nameFromDefinitions, statementsBeforeCurrent,
                                PreviousStatementsBeforeCurrent, statementsInParenthesesBeforeCurrent);
                            break;
                        case ParserContext.DbccCleanTableTableView:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessDbccTableView(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        case ParserContext.DbccCleanTableBatchSize:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessSimpleObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, HintType.Variable);
                            break;
                        case ParserContext.DbccDbReIndexTableView:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessDbccTableView(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        case ParserContext.DbccDbReIndexIndex:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            ProcessDbccIndex(result, definitions, nameFromDefinitions);
                            break;
                        case ParserContext.DbccDbReIndexFillFactor:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessSimpleObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, HintType.Variable);
                            break;
                        // These DBCC arguments offer only user variables.
                        case ParserContext.DbccFreeSystemCacheAll:
                        case ParserContext.DbccFreeSystemCachePoolName:
                        case ParserContext.DbccHelpDbccStatement:
                            result.Filter.Add(new FilterConditionUserVariables());
                            break;
                        case ParserContext.DbccIndexDefragDb:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessDbccDatabase(result, nameFromDefinitions, statementsBeforeCurrent,
                                PreviousStatementsBeforeCurrent, statementsInParenthesesBeforeCurrent);
                            break;
                        case ParserContext.DbccIndexDefragTable:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessDbccTableView(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        case ParserContext.DbccIndexDefragIndex:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            ProcessDbccIndex(result, definitions, nameFromDefinitions);
                            break;
                        // Partition numbers take user variables and variables scoped to the name.
                        case ParserContext.DbccIndexDefragPartitionNumber:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            result.Filter.Add(new FilterConditionUserVariables());
                            result.Filter.Add(new FilterCondition(nameFromDefinitions, new HintType[] { HintType.Variable }));
                            break;
                        case ParserContext.DbccInputBufferSessionId:
                        case ParserContext.DbccInputBufferRequestId:
                            result.Filter.Add(new FilterConditionUserVariables());
                            break;
                        case ParserContext.DbccOpenTranDb:
                            AutoCompleteHelper.ProcessDbccDatabase(result, nameFromDefinitions, statementsBeforeCurrent,
                                PreviousStatementsBeforeCurrent, statementsInParenthesesBeforeCurrent);
                            break;
                        case ParserContext.DbccOutputBufferSessionId:
                        case ParserContext.DbccOutputBufferRequestId:
                        case ParserContext.DbccPintableDbId:
                        case ParserContext.DbccPintableTableViewId:
                            result.Filter.Add(new FilterConditionUserVariables());
                            break;
                        case ParserContext.DbccShowConfigTableView:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessDbccTableView(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        case ParserContext.DbccShowConfigIndex:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            ProcessDbccIndex(result, definitions, nameFromDefinitions);
                            break;
                        case ParserContext.DbccShowStatisticsTableView:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessDbccTableView(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        case ParserContext.DbccShowStatisticsTarget:
                            // The three true arguments request indexes, statistics and columns
                            // together. The UPDATEUSAGE index case below passes true, false and
                            // false.
                            ProcessShowStatisticsIndexStatisticsColumns(result, definitions, nameFromDefinitions, connection, true, true, true);
                            break;
                        case ParserContext.DbccShrinkDatabaseDb:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessDbccDatabase(result, nameFromDefinitions, statementsBeforeCurrent,
                                PreviousStatementsBeforeCurrent, statementsInParenthesesBeforeCurrent);
                            break;
                        case ParserContext.DbccShrinkDatabasePercent:
                        case ParserContext.DbccShrinkFileFile:
                        case ParserContext.DbccShrinkFileSize:
                            AutoCompleteHelper.ProcessSimpleObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, HintType.Variable);
                            break;
                        case ParserContext.DbccSqlPerf:
                            // Three fixed words become keyword hints in a custom source; two of
                            // them carry their double quotes in the text.
                            CustomHintDataSource customHintDataSource = new CustomHintDataSource();
                            List<string> sqlPerfObjects = new List<string>();
                            sqlPerfObjects.Add("LOGSPACE");
                            sqlPerfObjects.Add("\"sys.dm_os_latch_stats\"");
                            sqlPerfObjects.Add("\"sys.dm_os_wait_stats\"");
                            foreach (var vm in sqlPerfObjects)
                            {
                                customHintDataSource.Hints.Add(new KeywordHint(vm, customHintDataSource));
                            }
                            result.AddDataSource(customHintDataSource);
                            break;
                        case ParserContext.DbccSqlPerfClear:
                            // Only excludes symbol index 301 from the keyword list.
                            ignoredTokens.Add(301);
                            break;
                        case ParserContext.DbccTraceNumber:
                            AutoCompleteHelper.ProcessSimpleObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, HintType.Variable);
                            break;
                        case ParserContext.DbccUpdateUsageDb:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessDbccDatabase(result, nameFromDefinitions, statementsBeforeCurrent,
                                PreviousStatementsBeforeCurrent, statementsInParenthesesBeforeCurrent);
                            break;
                        case ParserContext.DbccUpdateUsageTableView:
                            AutoCompleteHelper.ProcessDbccTableView(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        case ParserContext.DbccUpdateUsageIndex:
                            ProcessShowStatisticsIndexStatisticsColumns(result, definitions, nameFromDefinitions, connection, true, false, false);
                            break;
                        case ParserContext.UseDb:
                            AutoCompleteHelper.ProcessSimpleObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, HintType.Database);
                            break;
                        // These SET and BACKUP options offer only user variables.
                        case ParserContext.SetContextInfo:
                        case ParserContext.SetDateFirst:
                        case ParserContext.SetDateFormat:
                        case ParserContext.BackupDatabaseOptions:
                            result.Filter.Add(new FilterConditionUserVariables());
                            break;
                        case ParserContext.SetDeadlockPriority:
                            // User variables plus three fixed priority words as keyword hints in a
                            // custom source.
                            result.Filter.Add(new FilterConditionUserVariables());
                            CustomHintDataSource ds = new CustomHintDataSource();
                            List<string> deadlockObjects = new List<string>();
                            deadlockObjects.Add("LOW");
                            deadlockObjects.Add("NORMAL");
                            deadlockObjects.Add("HIGH");
                            foreach (var vm in deadlockObjects)
                            {
                                ds.Hints.Add(new KeywordHint(vm, ds));
                            }
                            result.AddDataSource(ds);
                            break;
                        case ParserContext.SetLanguage:
                        case ParserContext.SetRowCount:
                            result.Filter.Add(new FilterConditionUserVariables());
                            break;
                        case ParserContext.SetIdentityInsert:
                            AutoCompleteHelper.ProcessSetIdentityInsert(result, nameFromDefinitions, statementsBeforeCurrent,
                                PreviousStatementsBeforeCurrent, statementsInParenthesesBeforeCurrent);
                            break;
                        case ParserContext.SetOffsets:
                            // Sets the collection's connection string to null and adds a keyword
                            // filter with no object name.
                            result.SetCurrentConnectionString(null);
                            result.Filter.Add(new FilterCondition(null, new HintType[] { HintType.Keyword }));
                            break;
                        case ParserContext.SetVariable:
                            // Variables and cursor variables are offered for the target, while
                            // system variables are excluded through AddFalseCondition.
                            AutoCompleteHelper.ProcessSimpleObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, new HintType[] { HintType.Variable,
                                HintType.CursorVariable });
                            result.Filter.AddFalseCondition(new FilterConditionSystemVariables());
                            break;
                        case ParserContext.SetVariableValue:
                            AutoCompleteHelper.ProcessSetVariableValue(result, nameFromDefinitions, statementsBeforeCurrent,
                                PreviousStatementsBeforeCurrent, statementsInParenthesesBeforeCurrent);
                            break;
                        case ParserContext.CreateAlterFunctionParameterType:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessSchemaType(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        case ParserContext.CreateFunctionReturnType:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessSchemaType(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        case ParserContext.CreateSchemaAuthorization:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessSimpleObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, new HintType[] { HintType.User, HintType.Role });
                            break;
                        case ParserContext.CreateEndpointAuthorization:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessSimpleObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, HintType.User);
                            break;
                        case ParserContext.CreatePartitionSchemeFunction:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessSimpleObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, HintType.PartitionFunction);
                            break;
                        case ParserContext.CreatePartitionSchemeFilegroup:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessSimpleObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, HintType.Filegroup);
                            break;
                        case ParserContext.CreatePartitionFunctionType:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessSchemaType(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        case ParserContext.CreatePartitionFunctionValue:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessCreatePartitionFunctionValue(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        case ParserContext.CreateQueueProcedure:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            // Queues are loaded explicitly after the defaults, and the helper then
                            // adds the procedure filters.
                            result.AddLoadedSubHintType(HintType.Queue);
                            AutoCompleteHelper.ProcessCreateQueueProcedure(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        case ParserContext.CreateQueueFilegroup:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessSimpleObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, HintType.Filegroup);
                            // DEFAULT is added in square brackets here. Other contexts pass it in
                            // double quotes or bare.
                            AddKeywordWithSquareBracketsOrQuotes(result, "[DEFAULT]");
                            break;
                        case ParserContext.CreateIndexObject:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessDbSchemaView(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        case ParserContext.CreateIndexColumn:
                            ProcessColumn(result, definitions, nameFromDefinitions, connection);
                            break;
                        case ParserContext.CreateIndexOption:
                            // Partition schemes and filegroups, columns from
                            // ProcessCreateTableColumns, and a bare DEFAULT keyword.
                            AutoCompleteHelper.ProcessSimpleObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, new HintType[] { HintType.PartitionScheme,
                                HintType.Filegroup });
                            ProcessCreateTableColumns(result, definitions, connection);
                            AddKeywordWithSquareBracketsOrQuotes(result, "DEFAULT");
                            break;
                        case ParserContext.CreateIndexWhere:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            ProcessColumn(result, definitions, nameFromDefinitions, connection);
                            break;
                        case ParserContext.CreateIndexOnObject:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessSimpleObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, new HintType[] { 
                                    HintType.PartitionScheme, HintType.Filegroup });
                            AddKeywordWithSquareBracketsOrQuotes(result, "[DEFAULT]");
                            break;
                        case ParserContext.AlterIndexObject:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessDbSchemaView(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        case ParserContext.CreateIndexPartitionSchemaColumn:
                            ProcessCreateTableColumns(result, definitions, connection);
                            break;
                        case ParserContext.CreateIndexFilestreamOn:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessSimpleObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, new HintType[] { 
                                    HintType.Filegroup, HintType.PartitionScheme });
                            // Quoted NULL is offered next to filegroups and partition schemes.
                            AddKeywordWithSquareBracketsOrQuotes(result, "\"NULL\"");
                            break;
                        case ParserContext.CreateXmlIndexObject:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessCreateXmlIndexObject(result, statementsBeforeCurrent, 
                                PreviousStatementsBeforeCurrent, statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        case ParserContext.CreateXmlIndexColumn:
                            // Unlike the neighbouring cases, the simple column filter is added
                            // before the default sub hint types are set.
                            AutoCompleteHelper.ProcessSimpleObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, HintType.Column);
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            ProcessColumn(result, definitions, nameFromDefinitions, connection);
                            break;
                        case ParserContext.CreateXmlIndexUsing:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            // XML index hints from the definitions come first, then XML indexes
                            // through the simple-object helper.
                            ProcessCreateXmlIndexUsing(result, definitions, nameFromDefinitions);
                            AutoCompleteHelper.ProcessSimpleObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, HintType.XmlIndex);
                            break;
                        case ParserContext.CreateSpatialIndexObject:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            // Spatial index objects reuse the XML index object helper.
                            AutoCompleteHelper.ProcessCreateXmlIndexObject(result, statementsBeforeCurrent, 
                                PreviousStatementsBeforeCurrent, statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        case ParserContext.CreateSpatialIndexColumn:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            ProcessColumn(result, definitions, nameFromDefinitions, connection);
                            break;
                        case ParserContext.CreateSpatialIndexFilegroup:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessSimpleObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, HintType.Filegroup);
                            AddKeywordWithSquareBracketsOrQuotes(result, "\"DEFAULT\"");
                            break;
                        case ParserContext.CreateProcedureParameterType:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessSchemaType(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        case ParserContext.CreateStatisticsObject:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessDbSchemaView(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        case ParserContext.CreateStatisticsColumn:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            ProcessColumn(result, definitions, nameFromDefinitions, connection);
                            break;
                        case ParserContext.CreateStatisticsWhere:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            ProcessColumn(result, definitions, nameFromDefinitions, connection);
                            break;
                        case ParserContext.UpdateStatisticsObject:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessDbSchemaView(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        case ParserContext.UpdateStatisticIndexStatistics:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            // Both statistics list contexts call ProcessIndexAndStatistics with
                            // the definitions.
                            ProcessIndexAndStatistics(result, definitions, nameFromDefinitions);
                            break;
                        case ParserContext.UpdateStatisticIndexStatisticsList:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            ProcessIndexAndStatistics(result, definitions, nameFromDefinitions);
                            break;
                        case ParserContext.CreateFulltextCatalogFilegroup:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessSimpleObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, HintType.Filegroup);
                            break;
                        case ParserContext.CreateFulltextCatalogAuthorization:
                            // Roles, plus users other than those GetSystemUsers returns.
                            AutoCompleteHelper.ProcessSimpleObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, HintType.Role);
                            result.Filter.Add(new FilterConditionNotSpecifiedObjects(HintType.User,
                                AutoCompleteHelper.GetSystemUsers()));
                            break;
                        case ParserContext.DropFulltextIndex:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessDbSchemaView(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        case ParserContext.CreateFulltextIndexObject:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            //add all tables and all programmable objects with schemas
                            AutoCompleteHelper.ProcessDbSchemaView(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        case ParserContext.CreateFulltextIndexColumn:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            ProcessColumn(result, definitions, nameFromDefinitions, connection);
                            break;
                        case ParserContext.CreateFulltextIndexTypeColumn:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            ProcessColumn(result, definitions, nameFromDefinitions, connection);
                            break;
                        case ParserContext.CreateFulltextIndexKeyIndex:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            ProcessIndex(result, definitions, nameFromDefinitions);
                            break;
                        case ParserContext.CreateFulltextIndexFulltextCatalog:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            // Fulltext catalogs are loaded explicitly and then filtered by name.
                            result.AddLoadedSubHintType(HintType.FulltextCatalog);
                            AutoCompleteHelper.ProcessSimpleObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, HintType.FulltextCatalog);
                            break;
                        case ParserContext.CreateFulltextIndexFilegroup:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessSimpleObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, HintType.Filegroup);
                            break;
                        case ParserContext.CreateFulltextIndexSearchPropertyList:
                            //search property list
                            AutoCompleteHelper.ProcessSimpleObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, HintType.SearchPropertyList);
                            break;
                        case ParserContext.CreateFulltextStoplistAuthorization:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessSimpleObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, HintType.User);
                            break;
                        case ParserContext.CreateFulltextStoplistFrom:
                            // Two single-member bit sets reuse the bitSets variable declared in
                            // the CreateDefaultName case.
                            bitSets = new List<BitSet> { new BitSet(new int[] { 9 }), 
                                new BitSet(new int[] { 29 })};
                            result.Filter.AddRange(AutoCompleteHelper.AddFilterConditionForObject(nameFromDefinitions, bitSets, statementsBeforeCurrent,
                                PreviousStatementsBeforeCurrent, statementsInParenthesesBeforeCurrent));
                            break;
                        case ParserContext.CreateAggregateParameterType:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessSchemaType(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        case ParserContext.CreateAggregateReturnType:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessSchemaType(result, statementsBeforeCurrent, 
                                PreviousStatementsBeforeCurrent, statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        case ParserContext.CreateTypeBaseType:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessSchemaType(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        case ParserContext.CreateSynonymObject:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessCreateSynonymObject(result, statementsBeforeCurrent,
                                PreviousStatementsBeforeCurrent, statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        case ParserContext.AlterAuthorizationOnTo:
                            // The three ALTER AUTHORIZATION contexts each add one filter with no
                            // object name and a fixed list of allowed hint types.
                            result.Filter.Add(new FilterCondition(null, new HintType[] { HintType.Schema, HintType.Keyword }));
                            break;
                        case ParserContext.AlterAuthorizationOn:
                            result.Filter.Add(new FilterCondition(null, new HintType[] { HintType.Keyword, HintType.Table, HintType.View }));
                            break;
                        case ParserContext.AlterAuthorizationAfterType:
                            HintType[] allowedTypes = new HintType[] { HintType.Keyword, HintType.Schema, HintType.Database, 
                                HintType.Contract, HintType.Certificate, HintType.Role, HintType.Assembly, HintType.XmlSchemaCollection,
                                HintType.AsymmetricKey, HintType.SymmetricKey };
                            result.Filter.Add(new FilterCondition(null, allowedTypes));
                            break;
                        case ParserContext.DropSynonym:
                            // Schema-scoped drops go through ProcessDropSchemedObject with the
                            // object's hint type.
                            AutoCompleteHelper.ProcessDropSchemedObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, HintType.Synonym);
                            break;
                        case ParserContext.DropFulltextStoplist:
                        case ParserContext.AlterFulltextStoplist:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessSimpleObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, HintType.FulltextStoplist);
                            break;
                        case ParserContext.DropEventSession:
                            AutoCompleteHelper.ProcessSimpleObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, HintType.EventSession);
                            break;
                        case ParserContext.DropAssembly:
                            AutoCompleteHelper.ProcessDropAssembly(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        case ParserContext.DropTrigger:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessEnableDropTrigger(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent, 
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        case ParserContext.DropIndexOldNewIndexes:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            // The old and new DROP INDEX forms are resolved from the name alone
                            // after the defaults.
                            ProcessDropIndexOldNewIndexes(result, nameFromDefinitions);
                            break;
                        case ParserContext.DropIndexObject:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessDbSchemaView(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        case ParserContext.DropIndexMoveTo:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessSimpleObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, new HintType[] { HintType.Filegroup,
                                HintType.PartitionScheme });
                            break;
                        case ParserContext.DropIndexMoveToColumn:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            ProcessCreateTableColumns(result, definitions, connection);
                            break;
                        case ParserContext.DropIndexFilestreamOn:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessSimpleObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, new HintType[] { HintType.Filegroup,
                                HintType.PartitionScheme });
                            break;
                        case ParserContext.DropEventNotification:
                            AutoCompleteHelper.ProcessSimpleObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, HintType.EventNotification);
                            // An EventNotificationHintProcessor is added after the
                            // event-notification filter.
                            result.AddHintProcessor(new EventNotificationHintProcessor(result));
                            break;
                        case ParserContext.DropEventNotificationQueue:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessSimpleObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, HintType.Queue);
                            break;
                        case ParserContext.DropAsymmetricKey:
                        case ParserContext.AlterAsymmetricKey:
                        case ParserContext.CreateUserForAssymKey:
                            AutoCompleteHelper.ProcessSimpleObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, HintType.AsymmetricKey);
                            break;
                        case ParserContext.DropSymmetricKey:
                        case ParserContext.AlterSymmetricKey:
                            AutoCompleteHelper.ProcessSimpleObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                           statementsInParenthesesBeforeCurrent, nameFromDefinitions, HintType.SymmetricKey);
                            break;
                        case ParserContext.DropSignatureModule:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessDropSignatureModule(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        case ParserContext.DropSignatureCertificate:
                            AutoCompleteHelper.ProcessSimpleObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, HintType.Certificate);
                            break;
                        case ParserContext.DropSignatureAsymmetricKey:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessSimpleObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, HintType.AsymmetricKey);
                            break;
                        case ParserContext.DropDatabase:
                            AutoCompleteHelper.ProcessSimpleObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, HintType.Database);
                            break;
                        case ParserContext.DropServerAudit:
                            AutoCompleteHelper.ProcessSimpleObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, HintType.ServerAudit);
                            break;
                        case ParserContext.DropServerAuditSpecification:
                            AutoCompleteHelper.ProcessSimpleObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, HintType.ServerAuditSpecification);
                            break;
                        case ParserContext.DropWorkLoadGroup:
                            AutoCompleteHelper.ProcessSimpleObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, HintType.WorkLoadGroup);
                            break;
                        case ParserContext.BackupDatabase:
                            AutoCompleteHelper.ProcessSimpleObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, HintType.Database);
                            result.Filter.Add(new FilterConditionUserVariables());
                            break;
                        case ParserContext.DropFunction:
                            AutoCompleteHelper.ProcessDropSchemedObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, new HintType[] { HintType.ScalarFunction, 
                                HintType.TableValuedFunction });
                            break;
                        case ParserContext.DropProcedure:
                            AutoCompleteHelper.ProcessDropSchemedObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, HintType.Procedure);
                            break;
                        case ParserContext.DropTable:
                            AutoCompleteHelper.ProcessDropTable(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        case ParserContext.DropView:
                            AutoCompleteHelper.ProcessDropSchemedObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, HintType.View);
                            break;
                        case ParserContext.DropAggregate:
                            AutoCompleteHelper.ProcessDropSchemedObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, HintType.Aggregate);
                            break;
                        case ParserContext.DropType:
                            AutoCompleteHelper.ProcessDropSchemedObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, HintType.DataType);
                            break;
                        case ParserContext.DropXmlSchemaCollection:
                            AutoCompleteHelper.ProcessDropSchemedObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, HintType.XmlSchemaCollection);
                            break;
                        case ParserContext.DropPartitionScheme:
                            result.AddLoadedSubHintType(HintType.PartitionScheme);
                            AutoCompleteHelper.ProcessSimpleObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, HintType.PartitionScheme);
                            break;
                        case ParserContext.DropPartitionFunction:
                            AutoCompleteHelper.ProcessSimpleObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, HintType.PartitionFunction);
                            break;
                        case ParserContext.DropSchema:
                            AutoCompleteHelper.ProcessSimpleObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, HintType.Schema);
                            break;
                        case ParserContext.DropFulltextCatalog:
                            AutoCompleteHelper.ProcessSimpleObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, HintType.FulltextCatalog);
                            break;
                        case ParserContext.DropQueue:
                            AutoCompleteHelper.ProcessDropQueue(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        case ParserContext.AlterApplicationRole:
                            // The hint type comes from the context itself and is used with
                            // ProcessObjectOnSchema.
                            HintType hintTypeFromContext = ParserContextHelper.GetHintTypeByContext(definitions.ContextDefinitions[0].ContextType);
                            AutoCompleteHelper.ProcessObjectOnSchema(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, hintTypeFromContext);
                            break;
                        case ParserContext.AlterServiceOnQueue:
                            AutoCompleteHelper.ProcessObjectOnSchema(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, HintType.Queue);
                            break;
                        case ParserContext.AlterServiceContract:
                            AutoCompleteHelper.ProcessSimpleObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, HintType.Contract);
                            break;
                        case ParserContext.AlterService:
                            AutoCompleteHelper.ProcessSimpleObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, HintType.Service);
                            break;
                        case ParserContext.DropApplicationRole:
                        case ParserContext.DropCertificate:
                        case ParserContext.DropContract:
                        case ParserContext.DropCredential:
                        case ParserContext.DropEndpoint:
                        case ParserContext.DropMasterKey:
                        case ParserContext.DropRemoteServiceBinding:
                        case ParserContext.DropRole:
                        case ParserContext.DropRoute:
                        case ParserContext.DropService:
                        case ParserContext.AlterRole:
                        case ParserContext.AlterAssembly:
                        case ParserContext.AlterFulltextCatalog:
                        case ParserContext.AlterRoute:
                        case ParserContext.AlterCertificate:
                        case ParserContext.AlterPartitionFunction:
                        case ParserContext.AlterPartitionScheme:
                        case ParserContext.AlterPartitionSchemeFilegroup:
                        case ParserContext.AlterMessageType:
                        case ParserContext.DropMessageType:
                        case ParserContext.AlterRemoteServiceBinding:
                        case ParserContext.AlterRemoteServiceBindingUser:
                        case ParserContext.AlterFulltextIndexSearchPropertyList:
                        case ParserContext.CreateUserForCertificate:
                            // These contexts share one rule. GetHintTypeByContext maps the context
                            // to a hint type, and that type's integer value is the only member of
                            // the BitSet passed to FilterConditionNotSystemObjects along with the
                            // same type.
                            HintType hintType = ParserContextHelper.GetHintTypeByContext(definitions.ContextDefinitions[0].ContextType);
                            result.Filter.Add(new FilterConditionNotSystemObjects(nameFromDefinitions, new BitSet(new int[] { (int)hintType }),
                                new HintType[] { hintType }));
                            break;
                        case ParserContext.AlterFullTextIndexAddColumn:
                            ProcessCreateTableColumns(result, definitions, connection);
                            break;
                        case ParserContext.AlterRoleMember:
                            AutoCompleteHelper.ProcessSimpleObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, HintType.User);
                            // Users through the helper, plus roles that are not system objects,
                            // checked with a bit set holding 46.
                            result.Filter.Add(new FilterConditionNotSystemObjects(nameFromDefinitions, new BitSet(new int[] { 46 }), 
                                new HintType[] { HintType.Role }));
                            break;
                        case ParserContext.DropSequence:
                            AutoCompleteHelper.ProcessDropSequenceObject(result, statementsBeforeCurrent,
                                PreviousStatementsBeforeCurrent, statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        case ParserContext.DropDefault:
                            AutoCompleteHelper.ProcessDropSchemedObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, HintType.Default);
                            break;
                        case ParserContext.DropRule:
                            AutoCompleteHelper.ProcessDropSchemedObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, HintType.Rule);
                            break;
                        case ParserContext.DropStatistics:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            // Statistics drops set the defaults and then use ProcessDropStatistics
                            // with the name and the text arguments.
                            ProcessDropStatistics(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        case ParserContext.GrantOnObject:
                            AutoCompleteHelper.ProcessGrantOnObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        case ParserContext.GrantToUserList:
                        case ParserContext.DenyToUserList:
                            // GRANT and DENY principal lists allow users only, without name
                            // scoping.
                            result.Filter.Add(new FilterCondition(null, new HintType[] { HintType.User }));
                            break;
                        case ParserContext.SelectTopExpression:
                        case ParserContext.InsertTopExpression:
                        case ParserContext.UpdateTopExpression:
                        case ParserContext.DeleteTopExpression:
                        case ParserContext.MergeTopExpression:
                            // Every TOP expression, from SELECT through MERGE, shares
                            // ProcessTopExpression; the WHEN NOT MATCHED expression uses it too.
                            AutoCompleteHelper.ProcessTopExpression(result, statementsBeforeCurrent,
                                PreviousStatementsBeforeCurrent, statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        case ParserContext.SelectTop:
                            result.Filter.Add(new FilterCondition(nameFromDefinitions, new HintType[] { HintType.Variable }));
                            break;
                        case ParserContext.PrintExpression:
                            AutoCompleteHelper.ProcessPrintExpression(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        case ParserContext.CreateTableColumnType:
                            AutoCompleteHelper.ProcessSchemaType(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            // Keywords are kept only when the nested statement is a
                            // DeclareStatement; any other statement turns them off.
                            addKeywords = result2.CurrentNestedStatement is DeclareStatement;
                            break;
                        case ParserContext.CreateTableAfterColumnTypeAllowIdentity:
                            List<string> keywordsIdentity = new List<string> { "tinyint", "smallint", "int", "bigint", "decimal", "numeric" };
                            // When any terminal has the text of one of these type names, normal
                            // keywords are kept. The comparison ignores case, so any spelling
                            // matches. Otherwise the allowed keywords are
                            // listed without IDENTITY.
                            if (!terminals.All(token => token.AsTerminal == null || !keywordsIdentity.Contains(token.Text, StringComparer.OrdinalIgnoreCase)))
                            {
                                break;
                            }
                            // Keywords are rebuilt by hand instead. GetAllowedKeywords is called
                            // on the stack with CaseType.Upper, and List.Remove drops the first
                            // entry equal to IDENTITY using case-sensitive comparison. Each
                            // remaining word becomes a KeywordHint.
                            addKeywords = false;
                            List<string> identity = GrammarParserHelper.GetAllowedKeywords(stack, false, CaseType.Upper, null, scriptObjectHintsDataSource?.Metadata.ServerVersion ?? Refactoring.Enums.ServerVersion.Unknown);
                            identity.Remove("IDENTITY");
                            CustomHintDataSource identityDs = new CustomHintDataSource();
                            foreach (var vm in identity)
                            {
                                identityDs.Hints.Add(new KeywordHint(vm, identityDs));
                            }
                            result.AddDataSource(identityDs);
                            break;
                        case ParserContext.MergeSearchCondition:
                            AutoCompleteHelper.ProcessMergeSearchCondition(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        case ParserContext.MergeTargetObject:
                        case ParserContext.MergeTableSource:
                            AutoCompleteHelper.ProcessMergeTargetObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        case ParserContext.MergeWithIndex:
                            // Index hints come from the whole table token in the from clause,
                            // without the child check used in WithIndexValue.
                            ObjectName objectname = ObjectName.GetObjectName(GetTableNameInFromClause(result2.CurrentNestedStatement, stack));
                            result.AddDataSource(new IndexHintDataSource(this, objectname));
                            AutoCompleteHelper.ProcessSimpleObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, HintType.Index);
                            break;
                        case ParserContext.MergeWhenMatchedUpdateSet:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessUpdateSet(result, statementsBeforeCurrent, 
                                PreviousStatementsBeforeCurrent, statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            ignoredTokens.Add(1591);
                            break;
                        case ParserContext.MergeWhenNotMatchedColumn:
                            // For MERGE, the deepest child in the chain with symbol 2398 gives the
                            // source name. For any other statement, sourceObjectName stays null,
                            // and both the column sources and the column filter receive null.
                            Token nonterminalNameMerge = GetTableNameInFromClause(result2.CurrentNestedStatement, stack);
                            Token columnNameMerge = null;
                            ObjectName sourceObjectName = null;
                            if (result2.CurrentNestedStatement is MergeStatement)
                            {
                                //we need last object name from object name symbol which is [source table db].[source table schema]. 
                                //[source table name]
                                for (Token nameFromToken = nonterminalNameMerge.AsNonterminal.FindToken(2398); nameFromToken != null;
                                    nameFromToken = ParsedTreeHelper.FindToken(nameFromToken.AsNonterminal, 2398))
                                {
                                    columnNameMerge = nameFromToken;
                                }
                                sourceObjectName = ObjectName.GetObjectName(columnNameMerge);
                            }
                            AddColumnHintDataSources(result, connection, sourceObjectName);
                            result.Filter.Add(new FilterCondition(sourceObjectName, new HintType[] { HintType.Column }));
                            // Keywords are off, and columns come only from these sources because
                            // the column picker excludes this context.
                            addKeywords = false;
                            break;
                        case ParserContext.MergeWhenNotMatchedExpression:
                            AutoCompleteHelper.ProcessTopExpression(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        case ParserContext.IfCondition:
                            AutoCompleteHelper.ProcessIfCondition(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        case ParserContext.Open:
                        case ParserContext.Close:
                        case ParserContext.Deallocate:
                        case ParserContext.Fetch:
                            AutoCompleteHelper.ProcessAnyCursor(result, nameFromDefinitions);
                            break;
                        case ParserContext.FetchInto:
                            AutoCompleteHelper.ProcessFetchInto(result);
                            break;
                        case ParserContext.ComputeClauseAggregate:
                            AutoCompleteHelper.ProcessComputeAggregateParameters(definitions, result, statementsBeforeCurrent,
                                PreviousStatementsBeforeCurrent, statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            // Aggregate parameters come from the helper, and nine fixed aggregate
                            // names are added as keyword hints.
                            CustomHintDataSource customHintDataSource1 = new CustomHintDataSource();
                            string[] aggregates = { "AVG", "COUNT", "MAX", "MIN", "STDEV", "STDEVP", "VAR", "VARP", "SUM" };
                            foreach (var vm in aggregates)
                            {
                                customHintDataSource1.Hints.Add(new KeywordHint(vm, customHintDataSource1));
                            }
                            result.AddDataSource(customHintDataSource1);
                            break;
                        case ParserContext.CreateSequenceName:
                            AutoCompleteHelper.ProcessCreateSequenceName(result, nameFromDefinitions);
                            break;
                        case ParserContext.CreateSequenceAsType:
                            AutoCompleteHelper.ProcessCreateSequenceAsType(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        case ParserContext.AlterSequenceName:
                            AutoCompleteHelper.ProcessAlterSequenceName(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        case ParserContext.InsertBulkTable:
                            AutoCompleteHelper.ProcessInsertBulkTable(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        case ParserContext.OffsetClauseExpression:
                        case ParserContext.OffsetClauseExpression2:
                            // Both OFFSET contexts allow variables, keywords and scalar functions
                            // in one filter.
                            result.Filter.Add(new FilterCondition(nameFromDefinitions, new HintType[] { HintType.Variable,
                            HintType.Keyword, HintType.ScalarFunction }));
                            break;
                        case ParserContext.CreateSearchPropertyListFrom:
                            AutoCompleteHelper.ProcessDatabaseObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, HintType.SearchPropertyList);
                            break;
                        case ParserContext.CreateSearchPropertyListAuthorization:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessSimpleObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, HintType.User);
                            break;
                        case ParserContext.AlterSearchPropertyList:
                        case ParserContext.DropSearchPropertyList:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            AutoCompleteHelper.ProcessSimpleObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, HintType.SearchPropertyList);
                            break;
                        case ParserContext.CreateMessageTypeOwnerName:
                            AutoCompleteHelper.ProcessSimpleObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, new HintType[] { HintType.User, HintType.Role });
                            break;
                        case ParserContext.CreateMessageTypeSchemaCollectionName:
                        case ParserContext.AlterMessageTypeSchemaCollectionName:
                            AutoCompleteHelper.ProcessMessageTypeSchemaCollectionName(result, statementsBeforeCurrent, 
                                PreviousStatementsBeforeCurrent, statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        case ParserContext.AlterQueue:
                            AutoCompleteHelper.ProcessAlterQueue(result, statementsBeforeCurrent,
                                PreviousStatementsBeforeCurrent, statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        case ParserContext.AlterQueueProcedure:
                            AutoCompleteHelper.ProcessAlterQueueProcedure(result, statementsBeforeCurrent,
                                PreviousStatementsBeforeCurrent, statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        case ParserContext.SelectInto:
                            // The INTO target is handled only here, because the column picker
                            // above excludes SelectInto.
                            AutoCompleteHelper.ProcessSelectInto(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        case ParserContext.ReturnExpression:
                            AutoCompleteHelper.ProcessReturnExpression(result, statementsBeforeCurrent, 
                                PreviousStatementsBeforeCurrent, statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        case ParserContext.WhileCondition:
                            AutoCompleteHelper.ProcessWhileCondition(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        case ParserContext.AlterFunctionReturnType:
                            AutoCompleteHelper.ProcessSchemaType(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            // Types come from the helper, plus table variables scoped to the name.
                            result.Filter.Add(new FilterCondition(nameFromDefinitions, new HintType[] { HintType.TableVariable }));
                            break;
                        case ParserContext.CreateAlterFunctionTableTypeColumnType:
                            AutoCompleteHelper.ProcessSchemaType(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        case ParserContext.CreateAlterFunctionTableTypeOn:
                            AutoCompleteHelper.ProcessSimpleObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, HintType.Filegroup);
                            break;
                        case ParserContext.DenyOnObject:
                            AutoCompleteHelper.ProcessDenyOnObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        case ParserContext.TableTypeDefinitionColumnType:
                            AutoCompleteHelper.ProcessSchemaType(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            break;
                        case ParserContext.Goto:
                            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);
                            // Labels are offered both through a direct filter and through the
                            // simple-object helper.
                            result.Filter.Add(new FilterCondition(nameFromDefinitions, new HintType[] { HintType.Label }));
                            AutoCompleteHelper.ProcessSimpleObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent, 
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, HintType.Label);
                            break;
                        case ParserContext.DropUser:
                            result.Filter.Add(new FilterConditionNotSpecifiedObjects(HintType.User, 
                                AutoCompleteHelper.GetSystemUsers()));
                            break;
                        case ParserContext.DropBrokerPriority:
                            AutoCompleteHelper.ProcessSimpleObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, HintType.BrokerPriority);
                            break;
                        case ParserContext.DropCryptographicProvider:
                            AutoCompleteHelper.ProcessSimpleObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, HintType.CryptographicProvider);
                            break;
                        case ParserContext.DropDatabaseAuditSpecification:
                            AutoCompleteHelper.ProcessSimpleObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, HintType.DatabaseAuditSpecification);
                            break;
                        case ParserContext.WithDefaultSchema:
                            result.Filter.Add(new FilterCondition(nameFromDefinitions, new HintType[] { HintType.Schema }));
                            break;
                        case ParserContext.AlterUser:
                            // Offers users other than those GetNotAlteredUsers returns.
                            result.Filter.Add(new FilterConditionNotSpecifiedObjects(HintType.User, 
                                AutoCompleteHelper.GetNotAlteredUsers()));
                            break;
                        case ParserContext.AlterUserSchema:
                            AutoCompleteHelper.ProcessSimpleObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, HintType.Schema);
                            break;
                        case ParserContext.DropLogin:
                        case ParserContext.AlterLogin:
                        case ParserContext.CreateUserForLogin:
                        case ParserContext.AlterUserLogin:
                        case ParserContext.AlterLoginName:
                            // Five login contexts filter out the logins that GetSystemLogins
                            // returns.
                            result.Filter.Add(new FilterConditionNotSpecifiedObjects(HintType.Login,
                                AutoCompleteHelper.GetSystemLogins()));
                            break;
                        case ParserContext.AlterLoginCredential:
                            AutoCompleteHelper.ProcessSimpleObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, HintType.Credential);
                            break;
                        case ParserContext.AlterLoginDatabase:
                            AutoCompleteHelper.ProcessSimpleObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, HintType.Database);
                            break;
                        case ParserContext.RevokePermission:
                            AutoCompleteHelper.ProcessRevokeGrantOnObject(result, statementsBeforeCurrent,
                                PreviousStatementsBeforeCurrent, statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            // Object hints for REVOKE, with symbol index 1072 excluded from
                            // keywords.
                            ignoredTokens.Add(1072);
                            break;
                        case ParserContext.RevokePermissionColumn:
                            ProcessCreateTableColumns(result, definitions, connection);
                            break;
                        case ParserContext.RevokePermissionColumn1:
                            AutoCompleteHelper.ProcessRevokePermissionColumn(result, statementsBeforeCurrent, 
                                PreviousStatementsBeforeCurrent, statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            if (definitions == null || definitions.ContextDefinitions == null)
                            {
                                break;
                            }
                            // Column sources are added once for each
                            // ObjectNameSubContextDefinition among the sub-contexts, so two such
                            // sub-contexts give two column sources.
                            foreach (SubContextDefinition subContextDefinition in definitions.SubContexts)
                            {
                                ObjectNameSubContextDefinition objectNameSubContext = subContextDefinition as ObjectNameSubContextDefinition;
                                if (objectNameSubContext != null)
                                {
                                    AddColumnHintDataSources(result, connection, objectNameSubContext.ObjectName);
                                }
                            }
                            break;
                        case ParserContext.RevokePermissionDatabasePrincipal:
                            TerminalToken prevTerminal = TerminalsHelper.GetPreviousTerminal(splitByGoResult);
                            // Principals are offered only when the previous terminal has symbol
                            // index 775 or 156; after any other terminal this case adds nothing.
                            if (prevTerminal.Symbol.Index == 775 || prevTerminal.Symbol.Index == 156)
                            {
                                result.AddLoadedSubHintType(HintType.Role);
                                AutoCompleteHelper.ProcessSimpleObject(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions, new HintType[] { HintType.User, HintType.Role, HintType.ApplicationRole });
                            }
                            break;
                        case ParserContext.NextValueFor:
                            AutoCompleteHelper.ProcessNextValueFor(result, statementsBeforeCurrent, PreviousStatementsBeforeCurrent,
                                statementsInParenthesesBeforeCurrent, nameFromDefinitions);
                            // After the sequence hints, table columns are looked up from the full
                            // text through the connection.
                            GetColumnsFromTable(result, text, connection);
                            break;
                        case ParserContext.RaisErrorFunction:
                            result.Filter.Add(new FilterCondition(nameFromDefinitions, new HintType[] { HintType.Variable }));
                            addKeywords = false;
                            break;
                        case ParserContext.CreateTableConstraintColumns:
                            // Columns of the table being defined; keywords are off.
                            ProcessCreateTableColumns(result, definitions, connection);
                            addKeywords = false;
                            break;
                        case ParserContext.WithIndexValue:
                            Token myNonterminalName = GetTableNameInFromClause(result2.CurrentNestedStatement, stack);
                            // Index hints for the table in the from clause use the same two-way
                            // naming rule as ExposedObjNameIndex; keywords are off.
                            if (myNonterminalName.AsNonterminal.FindToken(2641) == null)
                            {
                                result.AddDataSource(new IndexHintDataSource(this, ObjectName.GetObjectName(myNonterminalName)));
                                AutoCompleteHelper.ProcessSimpleObject(result, statementsBeforeCurrent,
                                    PreviousStatementsBeforeCurrent, statementsInParenthesesBeforeCurrent, nameFromDefinitions,
                                    HintType.Index);
                            }
                            else
                            {
                                Token token = myNonterminalName.AsNonterminal.FindToken(2398);
                                result.AddDataSource(new IndexHintDataSource(this, new ObjectName(
                                    GrammarParserHelper.GetText(token))));
                                AutoCompleteHelper.ProcessSimpleObject(result, statementsBeforeCurrent,
                                    PreviousStatementsBeforeCurrent, statementsInParenthesesBeforeCurrent, nameFromDefinitions,
                                    HintType.Index);
                            }
                            addKeywords = false;
                            break;
                        case ParserContext.WithIndexColumnName:
                            // The nested statement is reparsed to find its table. While that
                            // fails, the loop reparses a builder over text, removing one trailing
                            // character per attempt until a tree comes back.
                            NonterminalToken rootToken = GrammarParserHelper.ParseWholeText(result2.CurrentNestedStatement.
                                GenerateSqlString(result2.CurrentNestedStatement.GetEndLocation()));
                            StringBuilder textToPars = new StringBuilder(text);
                            while (rootToken == null)
                            {
                                rootToken = GrammarParserHelper.ParseWholeText(textToPars.Remove(textToPars.Length - 1, 1).ToString());
                            }
                            // The first node with symbol 2674 supplies, through its child with
                            // symbol 2398, the object whose columns are offered and filtered.
                            // Nothing is added when the node or the name is missing.
                            Token tokenToPars = ParsedTreeHelper.FindToken(rootToken, 2674);
                            if (tokenToPars != null)
                            {
                                ObjectName objName = ObjectName.GetObjectName(tokenToPars.AsNonterminal.FindToken(2398));
                                if (objName != null)
                                {
                                    AddColumnHintDataSources(result, connection, objName);
                                    result.Filter.Add(new FilterCondition(objName, new HintType[] { HintType.Column }));
                                }
                            }
                            break;
                    }
                }
            }

            // Reached by every path that did not return early. addFilters is false when
            // result.Filter.IsFilteredTypes reports SystemAggregate or ScalarFunction. The
            // collected ignoredTokens go along with the stack, definitions and server version.
            if (addKeywords)
            {
                bool addFilters = !result.Filter.IsFilteredTypes(HintType.SystemAggregate, HintType.ScalarFunction);
                result.AddDataSource(GetKeywordsDataSource(stack, definitions, addFilters, ignoredTokens, 
                    scriptObjectHintsDataSource?.Metadata.ServerVersion ?? Refactoring.Enums.ServerVersion.Unknown));
            }

            // A snippet filter on result.CurrentObjectName closes the list, unless a branch
            // cleared needsCustomHints: Declare, the None and Error default-filter path, or
            // ExpressionSubObject without a name.
            if (needsCustomHints)
            {
                result.Filter.Add(new FilterCondition(result.CurrentObjectName, new HintType[] { HintType.Snippet }));
            }
        }
    }
}
