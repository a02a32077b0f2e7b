/*
 * Works out what SQL statement and parser context the cursor sits in, and builds hint, filter and
 * tooltip results from it. ParseTerminals runs the grammar parser over the tokens of a GO block,
 * after AddMatchingEnds has closed any CASE that is still open, and the split statements land in a
 * SplitByGoResult. AnalyzeStatements then walks the statement tree from the top statement at the
 * cursor down to the innermost one. Along the way it fills the parameter lists with candidate SQL
 * strings and with statements for data-source and alias processing. GetParserContextDefinition
 * tries those candidate strings in order and keeps the first usable context. The remaining helpers
 * set filters, build tooltips and find tabs in the locked m_tabs map.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.Cursors;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.Cursors.CursorAnalyzer;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.Functions;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using SelsaRen.Common.Formatting.Autocomplete.Types.Filter;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.Columns;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.HintCollectionComparers;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.Insert;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.Insert.Values;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.ContextDefinitions;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.SubContextDefinitions;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.Schema;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.SplitByStatement;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.StoredProcedures;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources.CustomDataSources;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Formatting.Autocomplete.Types.ListItems;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Garbages;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Scripting;
using Parser = SelsaRen.Common.GrammarParser.Parser;
using Location = SelsaRen.Common.Formatting.SyntaxHighlighting.Location;
using SelsaRen.Common.Shared;
using ObjectName = SelsaRen.Common.Formatting.Autocomplete.Types.ObjectName;

#pragma warning disable 1591

namespace SelsaRen.Common.Formatting.Autocomplete
{
    public sealed partial class Autocomplete : IDisposable
    {
        #region Static methods

        /// <summary>
        /// Gets its result in two phases: first it picks the top-level statement at the cursor,
        /// then it descends the tree with a stack. Besides the returned result, it fills three
        /// caller-owned lists: TryStatements, StatementsForAnalyze and StatementsForAliases. The
        /// caller must supply them already created.
        /// </summary>
        private static AnalyzeStatementsResult AnalyzeStatements(AnalyzeStatementsParameters analyzeStatementsParameters)
        {
            AnalyzeStatementsResult result = new AnalyzeStatementsResult();

            // get the index of the last statement according to the parameters from the splited GO block
            int lastStatementIndex = -1;
            // Finds the last statement that begins at or before ActualLocation. The first
            // statement is always counted, even when the cursor lies before it. For example, with
            // statements starting at 0, 20 and 40 and the cursor at 25, the index stops at 1.
            foreach (Statement s in analyzeStatementsParameters.SplitByGoResult.Statements)
            {
                if (analyzeStatementsParameters.SplitByGoResult.ActualLocation.CompareTo(s.BeginLocation) < 0 &&
                    lastStatementIndex >= 0)
                {
                    break;
                }
                lastStatementIndex++;
            }

            // The index is still -1 only when the GO block has no statements, and then an empty
            // result is returned.
            if (lastStatementIndex < 0)
            {
                return result;
            }

            // Statements split off by parse errors next to the chosen index are merged into a
            // single root, so a half-typed statement is analyzed as one piece.
            Statement rootStatement = SplitByStatementHelper.MergeErrorStatements(
                lastStatementIndex,
                analyzeStatementsParameters.SplitByGoResult.Statements);

            // create the stack, it use to create the statement tree
            Stack<Statement> stack = new Stack<Statement>();

            if (rootStatement != null)
            {
                // add the sql string of the root statement to the try statements
                analyzeStatementsParameters.TryStatements.Add(
                    rootStatement.GenerateSqlString(analyzeStatementsParameters.
                    SplitByStatementResult.EndLocation));

                // update the missing token and the end location
                // only for the query statement (the query statement is the root statement)
                rootStatement = (Statement)ProcessCurrentStatement(rootStatement);

                // The root is the outermost entry in StatementsForAnalyze and the first nested
                // statement, until a deeper statement that contains the cursor replaces it.
                analyzeStatementsParameters.StatementsForAnalyze.Add(rootStatement);
                stack.Push(rootStatement);
                result.CurrentNestedStatement = rootStatement;
            }

            // This is a depth-first descent. Only children whose terminals contain ActualLocation
            // are pushed, so the loop follows the path down to the cursor and stops when no child
            // contains it.
            while (stack.Count > 0)
            {
                Statement st = stack.Pop();
                if (st != null)
                {
                    // Children must be initialized before GetChilds is called on the popped
                    // statement.
                    st.InitializeChilds();
                    var childStatements = st.GetChilds();

                    // Records the innermost CREATE/ALTER TRIGGER statement on the path. Statements
                    // that are not triggers leave the earlier value unchanged.
                    result.CreateAlterTriggerStatement = (st as CreateAlterTriggerStatement) ??
                                                         result.CreateAlterTriggerStatement;

                    foreach (Statement ns in childStatements)
                    {
                        if (ns != null && TerminalsHelper.IsLocationWithinStatement(ns,
                                                                                    analyzeStatementsParameters.SplitByGoResult.CurrentGoBlockAllTerminals,
                                                                                    analyzeStatementsParameters.SplitByGoResult.ActualLocation))
                        {
                            var bodyStatement = st as BodyStatement;

                            Statement currentStatement = ns;
                            // Inside a body statement, the non-null siblings are merged around the
                            // current child as was done for the root. This keeps an erroneous
                            // fragment together with its neighbours before it is processed.
                            if (bodyStatement != null)
                            {
                                var statements = new List<Statement>(childStatements);
                                statements.RemoveAll(p => p == null);
                                currentStatement = SplitByStatementHelper.MergeErrorStatements(statements.IndexOf(currentStatement), statements);
                                currentStatement = (Statement)ProcessCurrentStatement(currentStatement);
                            }

                            bool addToStack = true;

                            // When the cursor lies inside a FROM clause, the statements collected
                            // so far are copied to the alias list. The analyze list is then cut
                            // down to WITH statements only, so the FROM clause starts a fresh
                            // data-source scope.
                            if (currentStatement is FromClause)
                            {
                                analyzeStatementsParameters.StatementsForAliases.AddRange(analyzeStatementsParameters.StatementsForAnalyze);
                                ClearDsStatements(analyzeStatementsParameters.StatementsForAnalyze);
                                result.FromStatement = currentStatement;
                            }
                            else if (currentStatement is TopClause)
                            {
                                //check for case like SELECT TOP 10 PERCENT WITH TIES INTO .... in this case 
                                //we have EndLocation(after TopClause) > BeginLocation(Into clause)
                                //in this case we will skip TopClause statement and take 
                                //analyzeStatementsParameters.StatementsForAnalyze from index 2

                                addToStack = false;

                                // An unfinished TOP clause is still descended into, and the
                                // statements before it become alias sources. A finished one is
                                // skipped, so the walk carries on from the enclosing statement. In
                                // both cases the analyze list is reduced to WITH statements.
                                if (!IsTopClauseEnded(currentStatement))
                                {
                                    addToStack = true;
                                    analyzeStatementsParameters.StatementsForAliases.AddRange(analyzeStatementsParameters.StatementsForAnalyze);
                                }

                                ClearDsStatements(analyzeStatementsParameters.StatementsForAnalyze);
                            }

                            if (addToStack)
                            {
                                stack.Push(currentStatement);
                            }
                            else
                            {
                                // When a finished TOP clause is skipped, the previous nested
                                // statement becomes current again. It is then re-added to the
                                // analyze list below.
                                currentStatement = result.CurrentNestedStatement;
                            }

                            // Only real statements, not plain clauses or fragments, become the
                            // current nested statement. TryStatements is cleared so that candidate
                            // strings from outer statements are dropped and this statement's text
                            // comes first.
                            if (currentStatement != null && currentStatement.IsStatement)
                            {
                                result.CurrentNestedStatement = currentStatement;
                                analyzeStatementsParameters.StatementsForAnalyze.Add(currentStatement);

                                SelectStatement ss = st as SelectStatement;
                                // For a UNION branch, the enclosing SELECT is removed from the
                                // analyze list, so only the branch under the cursor supplies data
                                // sources.
                                if (ss != null && ss.IsUnion(currentStatement))
                                {
                                    analyzeStatementsParameters.StatementsForAnalyze.Remove(st);
                                }
                                analyzeStatementsParameters.TryStatements.Clear();
                            }

                            // Clauses that are not statements still add their own text as a
                            // further candidate after the current statement's. Duplicates are
                            // skipped, and a null current statement adds an empty string.
                            string sqlString = currentStatement != null ? currentStatement.GenerateSqlString(analyzeStatementsParameters.SplitByStatementResult.EndLocation) : string.Empty;

                            if (!analyzeStatementsParameters.TryStatements.Contains(sqlString))
                            {
                                analyzeStatementsParameters.TryStatements.Add(sqlString);
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns true only when the clause has no resolved children, its round brackets balance,
        /// and it ends on one of the listed closing symbols or on the WITH TIES pair. For example,
        /// TOP (10) balances to zero and ends on a right bracket, so it returns true. TOP (10
        /// leaves the count at 1, so it returns false.
        /// </summary>
        private static bool IsTopClauseEnded(Statement topClause)
        {
            // topClause = TOP 10 [PERCENT] [WITH TIES] 
            // see T-SQL TOP(Transact - SQL) for more informatio

            List<Statement> clauseChilds = new List<Statement>(topClause.GetChilds());

            //TopClause not resolved completely
            if (clauseChilds.Count == 0)
            {
                // A running count of brackets: opening ones add one and closing ones subtract one.
                // Only a total of zero lets the ending-token check run.
                int roundBracketsCount = 0;

                //check if expression has round brackets
                if (topClause.Terminals.Count > 0)
                {
                    foreach (TerminalToken topClauseTerminal in topClause.Terminals)
                    {
                        switch (topClauseTerminal.Symbol.Index)
                        {
                            //Left Round Brackets
                            case 16:
                                roundBracketsCount++;
                                break;

                            //Right Round Brackets    
                            case 17:
                                roundBracketsCount--;
                                break;
                        }
                    }

                    if (roundBracketsCount == 0)
                    {
                        if (topClause.Terminals[topClause.Terminals.Count - 1].Symbol.Index == 17 ||
                            topClause.Terminals[topClause.Terminals.Count - 1].Symbol.Index == 863 ||
                            topClause.Terminals[topClause.Terminals.Count - 1].Symbol.Index == 1229 ||
                            topClause.Terminals[topClause.Terminals.Count - 1].Symbol.Index == 1143 ||
                            //check for 'WITH TIES'
                            (topClause.Terminals.Count > 1 && topClause.Terminals[topClause.Terminals.Count - 2].Symbol.Index == 1594 &&
                            topClause.Terminals[topClause.Terminals.Count - 1].Symbol.Index == 1487))
                        {
                            return true;
                        }
                    }
                }
            }

            // A clause with resolved children, with no terminals, or with unbalanced brackets
            // counts as not ended.
            return false;
        }

        /// <summary>
        /// Cuts the text between the split begin and end out of a string that starts at
        /// baseLocation, and adds it as a candidate once. For example, with base 100, begin 110 and
        /// end 130, it takes Substring(10, 20).
        /// </summary>
        private static void AddStatementsText(string text, Location baseLocation, SplitByStatementResult splitByStatementResult, List<string> tryStatements)
        {
            if (splitByStatementResult.EndLocation.Position >= splitByStatementResult.BeginLocation.Position)
            {
                string statementsString = text.Substring(
                    splitByStatementResult.BeginLocation.Position - baseLocation.Position,
                    splitByStatementResult.EndLocation.Position -
                    splitByStatementResult.BeginLocation.Position);

                if (!tryStatements.Contains(statementsString))
                {
                    tryStatements.Add(statementsString);
                }
            }
            else
            {
                // An end before the begin means there is no statement text. The empty string is
                // then added once as the candidate.
                if (!tryStatements.Contains(String.Empty))
                {
                    tryStatements.Add(String.Empty);
                }
            }
        }

        /// <summary>
        /// Fills splitByGoResult from a fresh parse of the given tokens when one is supplied.
        /// Without one, the parse runs with no statement handler attached.
        /// </summary>
        private void ParseTerminals(IEnumerable<TerminalToken> terminalTokens, SplitByGoResult splitByGoResult)
        {
            Tokenizer tokenizer = null;
            try
            {
                tokenizer = new Tokenizer(GrammarLoader.Grammar);
                using (Parser parser = new Parser(tokenizer))
                {
                    // From this point the finally block no longer disposes the tokenizer. It is
                    // disposed there only if the Parser constructor throws.
                    tokenizer = null;

                    if (splitByGoResult != null)
                    {
                        // Earlier statements are cleared before the handler is attached, so the
                        // result holds only this parse's statements.
                        splitByGoResult.Statements.Clear();
                        parser.StatementAction += splitByGoResult.StatementActionHandler;
                    }

                    // The parser splits the input into statements and builds error statements for
                    // parts it cannot match. AnalyzeStatements later merges those error
                    // statements.
                    parser.States = Parser.OptionStates.SplitByStatement | Parser.OptionStates.BuildErrorStatement;

                    parser.Run(AddMatchingEnds(terminalTokens));

                    if (splitByGoResult != null)
                    {
                        // The handler is detached before ProcessStatements runs, so
                        // post-processing sees a fixed set of statements.
                        parser.StatementAction -= splitByGoResult.StatementActionHandler;
                        splitByGoResult.ProcessStatements();
                    }
                }
            }
            finally
            {
                if (tokenizer != null)
                {
                    tokenizer.Dispose();
                }
            }
        }

        /// <summary>
        /// Copies the tokens and appends a synthetic END for every CASE that is still open. This
        /// lets the parser close half-typed CASE expressions. For example, CASE WHEN a THEN b with
        /// no END gets one END appended.
        /// </summary>
        private static IEnumerable<TerminalToken> AddMatchingEnds(IEnumerable<TerminalToken> terminalTokens)
        {
            List<TerminalToken> result = new List<TerminalToken>();

            int caseStatementCount = 0;
            foreach (TerminalToken terminalToken in terminalTokens)
            {
                result.Add(terminalToken);

                switch (terminalToken.Symbol.Index)
                {
                    case 234: // CASE
                        // A CASE is counted only when another token follows it and that token is
                        // not symbol 1507. A CASE that is the last token is never counted.
                        if (terminalToken.Next != null &&
                            terminalToken.Next.Symbol.Index != 1507)
                        {
                            caseStatementCount++;
                        }
                        break;

                    case 677: // END
                        // An END is matched only while a CASE is open. Other ENDs leave the
                        // counter at zero, so they never make it negative.
                        if(caseStatementCount > 0)
                        {
                            caseStatementCount--;
                        }
                        break;
                }
            }

            for (; caseStatementCount > 0; caseStatementCount--)
            {
                // The added tokens carry a default location and an empty garbage container. They
                // exist only for the parser's sake.
                result.Add(new TerminalToken(new Symbol(677, "END", SymbolType.Terminal), "END", new GrammarParser.Location(), new GarbageContainer()));
            }

            return result;
        }

        /// <summary>
        /// Adds three bit-set based filters for name (objects, subobjects, and subobjects of local
        /// table variables). It then adds single-type filters for table variables, local aliases
        /// and snippets, and ends with static-method handling. Filters are only appended, never
        /// replaced.
        /// </summary>
        private static void InitializeDefaultFilter(HintCollection result, ObjectName name, string serverName, string currentDatabase, string defaultSchema)
        {
            //Initialize filter

            //Add filter for all objects from dbo schema if schema is not specified for them
            List<BitSet> bitSets = new List<BitSet>();
            bitSets.Add(new BitSet(new[] { 10 })); // DataSources:: ns (SchemaList), 
            bitSets.Add(new BitSet(new[] { 9 })); // namespace (SchemaList)
            bitSets.Add(new BitSet(new[] { 1 })); // not specified (DbList)
            bitSets.Add(new BitSet(new[] { 2, 3, 8, 7, 6 })); // Table, View, Synonym, Function, Procedure
            // The server, current database and default schema are passed along with each bit-set
            // list, so names without a schema are matched against the default schema.
            result.Filter.AddRange(AutoCompleteHelper.AddFilterConditionForObject(name, bitSets, serverName, currentDatabase, defaultSchema));

            //Add filter for all subobjects (columns and parameters) from dbo schema if schema is not specified for them
            bitSets = new List<BitSet>();
            bitSets.Add(new BitSet(new[] { 10 })); // DataSources:: ns (SchemaList), 
            bitSets.Add(new BitSet(new[] { 9 })); // namespace (SchemaList)
            bitSets.Add(new BitSet(new[] { 1 })); // not specified (DbList)
            bitSets.Add(new BitSet(new[] { 2, 3, 8, 7 })); // Table, View, Synonym, Function
            bitSets.Add(new BitSet(new[] { 17 })); // '.'
            result.Filter.AddRange(AutoCompleteHelper.AddFilterConditionForSubObject(name, bitSets,
                                                                                     serverName, currentDatabase, defaultSchema));
            
            //Add filter for all subobjects (columns and parameters) from local table variable always
            bitSets = new List<BitSet>();
            bitSets.Add(new BitSet(new[] { 2, 3, 8, 7 })); // Table, View, Synonym, Function
            bitSets.Add(new BitSet(new[] { 17, 14 })); // '.'
            bitSets.Add(new BitSet(new[] { 58 })); // local table variable
            result.Filter.AddRange(AutoCompleteHelper.AddFilterConditionForSubObject(name, bitSets,
                                                                                     serverName, currentDatabase, defaultSchema));
            
            //Add filter for only table variable type proposals
            result.Filter.Add(new FilterCondition(name, new [] {HintType.TableVariable}));
            
            //Add filter for only local alias proposals
            result.Filter.Add(new FilterCondition(name, new[] { HintType.LocalAlias }));

            //Add filter for only snippet proposals
            result.Filter.Add(new FilterCondition(name, new[] { HintType.Snippet }));

            // Runs after all filters are in place and works on the same result.
            AutoCompleteHelper.ProcessStaticMethods(result, name);
        }

        /// <summary>
        /// Scans the terminals from the end. Symbols 4 and 5 are skipped. At symbol 25 it returns
        /// the position just past the terminal before it. Any other symbol falls back to the
        /// statement's normal end location.
        /// </summary>
        private static Location GetEndLocationWithoutTerminator(Statement statement)
        {
            if (statement.Terminals.Count > 0)
            {
                for (int index = statement.Terminals.Count - 1; index >= 0; index--)
                {
                    TerminalToken terminalToken = statement.Terminals[index];
                    switch (terminalToken.Symbol.Index)
                    {
                        case 4:
                        case 5:
                            break;

                        case 25:
                            {
                                if (index > 0)
                                {
                                    index--;
                                    terminalToken = statement.Terminals[index];
                                    // The end is computed by copying the earlier terminal's start
                                    // location and advancing it over that terminal's text.
                                    // previousChar starts at '\0' because no text comes before it.
                                    Location endLocationWithoutTerminator = new Location(terminalToken.Location);
                                    char previousChar = '\0';
                                    endLocationWithoutTerminator.ProcessText(terminalToken.Text, ref previousChar);

                                    return endLocationWithoutTerminator;
                                }
                                // When symbol 25 is the first terminal there is nothing before it.
                                // The loop then runs out and the normal end location is returned.
                                break;
                            }

                        default:
                            return statement.GetEndLocation();
                    }
                }
            }

            return statement.GetEndLocation();
        }

        /// <summary>
        /// Tries each candidate SQL string in turn and keeps the first one whose first context is
        /// neither None, Error nor ExecuteModuleNameWithoutExec. If no candidate qualifies, the
        /// outputs hold the last candidate that was adopted, and they stay null when the sequence
        /// is empty.
        /// </summary>
        private static void GetParserContextDefinition(IEnumerable<string> statements, out ParserStack parserStack, out ParserContextDefinition contextDefinition, out IList<TerminalToken> tokens)
        {
            //try all statements in collection and seek for the best parser context match
            parserStack = null;
            contextDefinition = null;
            tokens = null;

            ParserContext tempContext = ParserContext.None;
			foreach (string currentNestedStatement in statements)
			{
			    // An empty candidate is skipped unless it is the only one. Count() enumerates the
			    // whole sequence on every pass.
			    if (string.IsNullOrEmpty(currentNestedStatement) && statements.Count() > 1)
			    {
			        continue;
			    }
			    ParserStack resultParserStack;
			    ParserContextDefinition resultContextDefinition;
				IList<TerminalToken> resultTokens;
				ParserContextHelper.GetContext(currentNestedStatement, out resultParserStack, out resultContextDefinition, out resultTokens);

			    // A definition that came back with no context entries gets a keywords-only
			    // context, so it can never count as None.
			    if (resultContextDefinition != null && resultContextDefinition.ContextDefinitions.Count == 0)
			    {
			        resultContextDefinition.ContextDefinitions.Add(new ContextDefinition(ParserContext.OnlyKeywords));
			    }

			    ParserContext resultParserContext = resultContextDefinition != null && resultContextDefinition.ContextDefinitions.Count > 0 ? resultContextDefinition.ContextDefinitions[0].ContextType : ParserContext.None;

			    bool startIndexSqlCommandStartupAndKeywordsOrError = resultParserContext != ParserContext.None &&
				    resultParserContext != ParserContext.Error && resultParserContext != ParserContext.ExecuteModuleNameWithoutExec;

				switch(tempContext)
				{
					// While no usable context has been found, each new candidate replaces the
					// outputs. The method returns as soon as one qualifies.
					case ParserContext.None:
					case ParserContext.Error:
						parserStack = resultParserStack;
						contextDefinition = resultContextDefinition;
						tokens = resultTokens;
						tempContext = resultParserContext;
						
						if (startIndexSqlCommandStartupAndKeywordsOrError)
						{
							return;
						}
						continue;

                    // Once a candidate has given ExecuteModuleNameWithoutExec, the next
                    // candidate's stack and tokens are taken. The earlier context definition is
                    // kept and the method returns.
                    case ParserContext.ExecuteModuleNameWithoutExec:
                        parserStack = resultParserStack;
                        tokens = resultTokens;

                        return;
				}
			}
        }

        /// <summary>
        /// Returns the object name from the last ObjectName or SqlType subcontext that carries one,
        /// or null if none does.
        /// </summary>
        private static ObjectName GetObjectNameFromParserContextDefinition(ParserContextDefinition contextDefinition)
        {
            ObjectName objectName = null;
            foreach (SubContextDefinition subContextDefinition in contextDefinition.SubContexts)
            {
                if (subContextDefinition.SubContext == ParserSubContext.ObjectName ||
                    subContextDefinition.SubContext == ParserSubContext.SqlType)
                {
                    ObjectNameSubContextDefinition objectNameSubContextDef = subContextDefinition as ObjectNameSubContextDefinition;
                    if (objectNameSubContextDef != null)
                    {
                        objectName = objectNameSubContextDef.ObjectName;
                    }
                }
            }

            return objectName;
        }

        /// <summary>
        /// Removes every statement except WITH statements, in place. The index only moves forward
        /// when an item is kept, because RemoveAt shifts the later items down. For example, [With,
        /// Select, With] becomes [With, With].
        /// </summary>
        private static void ClearDsStatements(IList<Statement> statements)
        {
            for (int index = 0; index < statements.Count;)
            {
                WithStatement statement = statements[index] as WithStatement;
                if (statement == null)
                {
                    statements.RemoveAt(index);
                    continue;
                }
                index++;
            }
        }


        /// <summary>
        /// Every analyze statement is wrapped with true. Alias statements get true only when one of
        /// their terminals is symbol 153, and false otherwise.
        /// </summary>
        private static List<DataSourceProcessingStatement> GenerateDsStatements(IEnumerable<Statement> statementsForAnalyze, IEnumerable<Statement> statementsForAliases)
        {
            List<DataSourceProcessingStatement> dsStatements = new List<DataSourceProcessingStatement>();

            foreach (Statement st in statementsForAnalyze)
            {
                dsStatements.Add(new DataSourceProcessingStatement(st, true));
            }

            foreach (Statement st in statementsForAliases)
            {
                // WITH statements are left out here. ClearDsStatements keeps them in the analyze
                // list, so with the lists from AnalyzeStatements they are already added above.
                if (!(st is WithStatement))
                {
                    bool masterAlias = false;
                    foreach (TerminalToken terminalToken in st.Terminals)
                    {
                        if (terminalToken.Symbol.Index == 153)
                        {
                            masterAlias = true;
                        }
                    }
                    dsStatements.Add(masterAlias
                            ? new DataSourceProcessingStatement(st, true)
                            : new DataSourceProcessingStatement(st, false));
                }
            }

            return dsStatements;
        }

        
        #endregion

        #region Help methods

        /// <summary>
        /// If no tab is registered for key, nothing happens.
        /// </summary>
        private void RegisterHintCollection(object key, HintCollection result)
        {
            BaseAutoCompleteTab tab = GetTab(key);
            if (tab != null)
            {
                tab.RegisterHintCollection(result);
            }
        }

        /// <summary>
        /// Reads m_tabs under its lock, so the lookup does not overlap with other code that takes
        /// the same lock. Returns null when the key is missing.
        /// </summary>
        private BaseAutoCompleteTab GetTab(object key)
        {
            BaseAutoCompleteTab tab;
            lock (m_tabs)
            {
                m_tabs.TryGetValue(key, out tab);
            }
            return tab;
        }

        /// <summary>
        /// Returns tooltip lines for the object, or null when nothing is found or its class has no
        /// tooltip. A bare name looked up as a function is first matched against the system
        /// functions, ignoring case.
        /// </summary>
        private string[] GetObjectToolTip(ObjectName objectName, string connectionString, string currentDatabase, SqlTypes types)
        {
            //check for system function
            if ((types & SqlTypes.Function) != 0 && objectName.HasOnlyName)
            {
                foreach (IHint hint in SystemFunctions.GetHints())
                {
                    SystemFunctionHint sh = hint as SystemFunctionHint;
                    if (sh != null && sh.DisplayName.Equals(objectName.Name, StringComparison.OrdinalIgnoreCase))
                    {
                        // A system function's tooltip is its trimmed script as a single line.
                        return new[] {sh.ObjectScript.Trim()};
                    }
                }
            }

            // Only procedure, function, table, view, schema and synonym objects get tooltips. Any
            // other class falls through and returns null.
            SqlObject sqlObject = FindSqlObjectForToolTip(objectName, connectionString, currentDatabase, types);

            if (sqlObject == null)
            {
                return null;
            }

            switch (sqlObject.ObjectClass)
            {
                case SqlObjClass.Procedure:
                case SqlObjClass.Function:
                    return ToolTipHelper.GetProcedureFunctionToolTip(sqlObject);
                case SqlObjClass.Table:
                case SqlObjClass.View:
                    return ToolTipHelper.GetTableViewToolTip(sqlObject);
                case SqlObjClass.Schema:
                    return ToolTipHelper.GetSchemaToolTip(sqlObject);
                case SqlObjClass.Synonym:
                    return ToolTipHelper.GetSynonymToolTip(sqlObject);
            }

            return null;
        }

        /// <summary>
        /// Looks up the object in the scripting for the connection and database, and loads its
        /// script on demand before returning it.
        /// </summary>
        private SqlObject FindSqlObjectForToolTip(ObjectName objectName, string connectionString, string currentDatabase, SqlTypes types)
        {
            DbDescription db = DatabaseConnectionManager.GetDatabaseDescription(connectionString, currentDatabase);
            Scripting.Scripting scripting = SqlObjectHelper.GetScripting(objectName, db, this);

            // An empty schema is set to DEFAULT_SCHEMA on the caller's objectName itself. The
            // scripting has already been chosen by then, using the name as it was.
            if (string.IsNullOrEmpty(objectName.SchemaName))
            {
                objectName.SchemaName = DEFAULT_SCHEMA;
            }

            SqlObject sqlObject = SqlObjectHelper.FindSqlObject(objectName, scripting, types);
            ReloadOnDemandHelper.LoadObjectScript(sqlObject, scripting);

            return sqlObject;
        }

        /// <summary>
        /// Adds the snippet source and a filter with no name, so snippets are offered whatever has
        /// been typed.
        /// </summary>
        private void GenerateOnlySnippets(HintCollection result)
        {
            result.AddDataSource(Snippets);

            //Initialize filter

            //Add filter for only snippet proposals
            result.Filter.Add(new FilterCondition((ObjectName)null, new[] { HintType.Snippet }));
        }

        /// <summary>
        /// Sets up a result that offers only data types, drawn from the three system type lists.
        /// </summary>
        private void GenerateAllTypesHints(HintCollection result, object tabKey)
        {
            AutoCompleteHelper.InitializeDefaultSubHintTypes(result);

            BaseAutoCompleteTab tab = GetTab(tabKey);

            if (tab != null)
            {
                // The result uses the tab's current connection when a tab is found. The database
                // name is then reset to empty in either case.
                result.SetCurrentConnectionString(tab.CurrentConnection);
            }
            result.TryChangeCurrentDatabaseName(String.Empty);

            // Each system type list is registered with its own number (80, 90 or 100) next to it.
            result.AddDataSource(new SystemTypeHintDataSource(80, SysTypes2000));
            result.AddDataSource(new SystemTypeHintDataSource(90, SysTypes2005));
            result.AddDataSource(new SystemTypeHintDataSource(100, SysTypes2008));

            //Add filter for only Data Type proposals
            result.Filter.Add(new FilterCondition((ObjectName)null, new[] { HintType.DataType }));
        }

        #endregion
    }
}
