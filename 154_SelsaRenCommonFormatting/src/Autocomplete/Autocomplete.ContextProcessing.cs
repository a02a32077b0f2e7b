   /*
    * Fills a caller-supplied HintCollection for specific parser contexts. Each Process method adds
    * filter conditions, hint data sources and hint processors for one grammar situation, such as a
    * JOIN, DROP STATISTICS, DBCC, an INSERT column list or CREATE TABLE columns. Other helpers
    * find a statement's table token, mostly by rendering part of the statement back to SQL text,
    * re-parsing it and descending through nested nonterminals that share a symbol index.
    * FindObjectNameIfExists then looks that token up in the metadata of the loaded databases. None
    * of these methods returns hints itself; they only change the result they are given.
    */
   using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.ContextDefinitions;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.NonterminalProcessors;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.SplitByStatement;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.SplitByStatement.Types;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.Formatting.Autocomplete.Types.Filter;
using SelsaRen.Common.Formatting.Autocomplete.Types.HintProcessor;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using SelsaRen.Common.Scripting;
using ObjectName = SelsaRen.Common.Formatting.Autocomplete.Types.ObjectName;


namespace SelsaRen.Common.Formatting.Autocomplete
{
    public sealed partial class Autocomplete : IDisposable
    {
        private void AddKeywordWithSquareBracketsOrQuotes(HintCollection result, params string[] keywords)
        {
            // The cast is required. A string[] argument binds to this params overload in normal
            // form, so without the cast the call would recurse here instead of reaching the
            // IEnumerable overload.
            AddKeywordWithSquareBracketsOrQuotes(result, (IEnumerable<string>)keywords);
        }

        /// <summary>
        /// All keywords go into a single new CustomHintDataSource, which is added once, and each
        /// KeywordHint keeps a reference to that source. An empty sequence still adds an empty
        /// source.
        /// </summary>
        private void AddKeywordWithSquareBracketsOrQuotes(HintCollection result, IEnumerable<string> keywords)
        {
            CustomHintDataSource hintDataSource = new CustomHintDataSource();

            foreach(string keyword in keywords)
            {
                hintDataSource.Hints.Add(new KeywordHint(keyword, hintDataSource));
            }

            result.AddDataSource(hintDataSource);
        }

        /// <summary>
        /// Chooses, by statement type, which part is rendered to text and which symbol index to
        /// search for. It returns null for statement types other than SELECT, DELETE, UPDATE and
        /// MERGE, for a MERGE without an INTO clause, and when nothing matches.
        /// </summary>
        private Token GetTableNameInFromClause(Statement statement, ParserStack parserStack)
        {
            string sqlText;
            if(statement is SelectStatement)
            {
                SelectStatement selectStatement = statement as SelectStatement;
                // Renders the FROM clause to SQL text up to the clause's own end location, so only
                // that clause is re-parsed.
                sqlText = selectStatement.FromClause.GenerateSqlString(selectStatement.FromClause.GetEndLocation());

                NonterminalToken tempRoot = GrammarParserHelper.ParseWholeText(sqlText);
                int i = 0;
                // If the text does not parse, it is retried with i trailing characters cut off,
                // and i grows by one each pass. The first retry uses i = 0, so it repeats the full
                // text; the next one drops one character, and so on.
                while(tempRoot == null)
                {
                    tempRoot = GrammarParserHelper.ParseWholeText(sqlText.Substring(0, sqlText.Length - i));
                    i++;
                }

                return TableNameInFromClause(tempRoot, 2253);
            }

            if(statement is DeleteStatement)
            {
                DeleteStatement deleteStatement = statement as DeleteStatement;
                if(deleteStatement.FromClause != null)
                {
                    sqlText = deleteStatement.FromClause.GenerateSqlString(deleteStatement.FromClause.GetEndLocation());

                    // Unlike the SELECT path this is not retried on a shorter text, so a null
                    // result means no table is found.
                    NonterminalToken tempRoot = GrammarParserHelper.ParseWholeText(sqlText);
                    if(tempRoot == null)
                    {
                        return null;
                    }

                    return TableNameInFromClause(tempRoot, 2674);
                }

                // Without a FROM clause, the destination is rendered up to the end of the whole
                // statement and searched with a different symbol index than the FROM path.
                sqlText = deleteStatement.Destination.GenerateSqlString(deleteStatement.GetEndLocation());

                NonterminalToken tempRoot2 = GrammarParserHelper.ParseWholeText(sqlText);

                return TableNameInFromClause(tempRoot2, 2328);
            }

            if(statement is UpdateStatement)
            {
                UpdateStatement updateStatement = statement as UpdateStatement;
                if(updateStatement.FromClause != null)
                {
                    sqlText = updateStatement.FromClause.GenerateSqlString(updateStatement.FromClause.GetEndLocation());

                    NonterminalToken tempRoot = GrammarParserHelper.ParseWholeText(sqlText);
                    if(tempRoot == null)
                    {
                        return null;
                    }

                    return TableNameInFromClause(tempRoot, 2674);
                }

                // The UPDATE destination is rendered with GenerateScript rather than
                // GenerateSqlString.
                sqlText = updateStatement.Destination.GenerateScript(updateStatement.GetEndLocation());

                NonterminalToken tempRoot2 = GrammarParserHelper.ParseWholeText(sqlText);

                return TableNameInFromClause(tempRoot2, 2398);
            }

            if(statement is MergeStatement)
            {
                MergeStatement mergeStatement = statement as MergeStatement;
                if(mergeStatement.IntoClause != null)
                {
                    // MERGE is not re-parsed. The tokens of the current parser stack (all of them,
                    // by its token count) are scanned in order, and the first token matching
                    // either index below decides the result.
                    List<Token> tokens = GrammarParserHelper.GetTokensFromStack(parserStack, parserStack.Tokens.Count());
                    foreach(var token in tokens)
                    {
                        // A nonterminal with this index is returned as it stands.
                        if(token.AsNonterminal != null &&
                            token.AsNonterminal.Symbol.Index == 2371)
                        {
                            return token;
                        }

                        if(token.AsNonterminal != null &&
                            token.AsNonterminal.Symbol.Index == 2403)
                        {
                            // Starts at the first 2398 nonterminal under the token and keeps
                            // stepping into nested 2398 ones. The deepest one is returned, or null
                            // if there is none, even though the outer token matched.
                            Token temp = token.AsNonterminal.FindToken(2398);
                            Token tokenTemp = null;
                            while(temp != null)
                            {
                                tokenTemp = temp;
                                temp = ParsedTreeHelper.FindToken(temp.AsNonterminal, 2398);
                            }

                            return tokenTemp;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Finds the first token with index ntFromClauseOpt, then descends repeatedly into nested
        /// 2674 nonterminals and returns the innermost one. For example, with A(2674) ⊃ B(2674) ⊃
        /// C(2674) it returns C. If none is nested, the found token itself is returned. Callers
        /// passing 2674 make the first search and the descent use the same index.
        /// </summary>
        private Token TableNameInFromClause(NonterminalToken tempRoot, int ntFromClauseOpt)
        {
            Token optFromClause = ParsedTreeHelper.FindToken(tempRoot, ntFromClauseOpt);

            Token qualifiedName = ParsedTreeHelper.FindToken(optFromClause.AsNonterminal, 2674);
            Token tokenQualifiedName = null;
            while(qualifiedName != null)
            {
                tokenQualifiedName = qualifiedName;
                qualifiedName = ParsedTreeHelper.FindToken(qualifiedName.AsNonterminal, 2674);
            }

            return tokenQualifiedName ?? optFromClause;
        }

        /// <summary>
        /// The result is either null or a one-entry dictionary that maps the found ObjectItem to
        /// its database's DbDescription.
        /// </summary>
        private Dictionary<ObjectItem, DbDescription> FindObjectNameIfExists(Token tempTableSource)
        {
            Dictionary<ObjectItem, DbDescription> dbDescObjectItemDictionary = new Dictionary<ObjectItem, DbDescription>();

            // With no loaded databases there is nothing to search, so null is returned instead of
            // an empty dictionary.
            if(DatabaseConnectionManager.LoadedDatabases.Count == 0)
            {
                return null;
            }

            // Databases are tried in the order they are loaded, and the first match wins.
            foreach(DatabaseInfo databaseInfo in DatabaseConnectionManager.LoadedDatabases)
            {
                string connectionString = ConnectionStringManager.GetConnectionStringByConnectionParameters(databaseInfo.ServerName, databaseInfo.DatabaseName);

                DatabaseConnectionManager.DatabaseConnectionData databaseData = DatabaseConnectionManager.GetDatabaseConnectionData(connectionString, databaseInfo.DatabaseName);

                // A database without scripting metadata ends the whole search with null, so later
                // databases are not tried.
                if(databaseData.ScriptingHintDataSource.Scripting == null)
                {
                    return null;
                }

                MetadataHelper metadataHelper = new MetadataHelper(databaseData.ScriptingHintDataSource.Scripting as SelsaRen.Common.Scripting.Scripting);

                // The object name is rebuilt from the token on each pass and its DatabaseName is
                // set to the current database, so the lookup is tied to that database. The
                // isCandidate output is not used.
                ObjectName objectName = ObjectName.GetObjectName(tempTableSource);
                objectName.DatabaseName = databaseInfo.DatabaseName;
                bool isCandidate;
                ObjectItem objItem = CommonHelper.FindObject(objectName, out isCandidate, metadataHelper);
                if(objItem != null)
                {
                    DbDescription dbDescription = DatabaseConnectionManager.GetDatabaseDescription(connectionString, databaseInfo.DatabaseName);
                    dbDescObjectItemDictionary.Add(objItem, dbDescription);

                    return dbDescObjectItemDictionary;
                }
            }

            return null;
        }

        /// <summary>
        /// Parses the text, trimming it when needed, then uses the first 1470 token to find the
        /// table whose columns become hints.
        /// </summary>
        private void GetColumnsFromTable(HintCollection result, string text, BaseAutoCompleteTab tab)
        {
            NonterminalToken tempRoot = GrammarParserHelper.ParseWholeText(text);

            StringBuilder sb = new StringBuilder(text);

            // The StringBuilder is changed in place, so each failed parse retries with one more
            // trailing character removed. For example, "ab" fails, then "a" is tried.
            while(tempRoot == null)
            {
                tempRoot = GrammarParserHelper.ParseWholeText(sb.Remove(sb.Length - 1, 1).ToString());
            }

            var tableName = ParsedTreeHelper.FindToken(tempRoot, 1470);
            if(tableName != null)
            {
                // The object name starts at the terminal that follows the 1470 token.
                ObjectName objectName = ObjectName.GetObjectName(tableName.AsTerminal.Next);
                if(objectName != null)
                {
                    // Column sources are added first, and then a filter that limits hints to
                    // columns of that object.
                    AddColumnHintDataSources(result, tab, objectName, false);
                    result.Filter.Add(new FilterCondition(objectName, new HintType[] { HintType.Column }));
                }
            }
        }

        /// <summary>
        /// Only the first context definition is inspected. The index data source is added only when
        /// that definition is a CreateIndexContextDefinition with a table name. The filter, the
        /// DbccHintProcessor and the user-variable filter are added in every case.
        /// </summary>
        private void ProcessDbccIndex(HintCollection result, ParserContextDefinition contextDefinition, ObjectName name)
        {
            result.Filter.Add(new FilterCondition(name, new HintType[] { HintType.Index }));

            CreateIndexContextDefinition customDefinition = contextDefinition.ContextDefinitions[0] as CreateIndexContextDefinition;
            if(customDefinition != null && customDefinition.TableName != null)
            {
                result.AddDataSource(new IndexHintDataSource(this, customDefinition.TableName));
            }

            result.AddHintProcessor(new DbccHintProcessor(result, new BitSet(new[] { 27 })));

            result.Filter.Add(new FilterConditionUserVariables());
        }

        /// <summary>
        /// As with DBCC, only the first definition counts. The primary XML index source receives
        /// both the table and the column from that definition, and it is skipped when the table
        /// name is null.
        /// </summary>
        private void ProcessCreateXmlIndexUsing(HintCollection result, ParserContextDefinition contextDefinition, ObjectName name)
        {
            result.Filter.Add(new FilterCondition(name, new HintType[] { HintType.XmlIndex }));

            CreateXmlIndexUsingContextDefinition customDefinition = contextDefinition.ContextDefinitions[0] as CreateXmlIndexUsingContextDefinition;
            if(customDefinition != null && customDefinition.TableName != null)
            {
                result.AddDataSource(new PrimaryXmlIndexDataSource(this, customDefinition.TableName, customDefinition.ColumnName));
            }
        }

        /// <summary>
        /// Four bit sets are built every time. A fifth one ({51}) is appended only when a name is
        /// present. In that case the sub-object filters and the statistics source for that name are
        /// used; otherwise only object-level filters with a null name are added.
        /// </summary>
        private void ProcessDropStatistics(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            List<BitSet> bitSets = new List<BitSet>();

            bitSets.Add(new BitSet(new[] { 10 }));
            bitSets.Add(new BitSet(new[] { 9 }));
            bitSets.Add(new BitSet(new[] { 1 }));
            bitSets.Add(new BitSet(new[] { 3, 2 }));

            if(name != null)
            {
                bitSets.Add(new BitSet(new[] { 51 }));

                result.Filter.AddRange(AutoCompleteHelper.AddFilterConditionForSubObject(name, bitSets, serverName, currentDatabase, defaultSchema));
                result.AddDataSource(new StatisticsHintDataSource(this, name));
            }
            else
            {
                result.Filter.AddRange(AutoCompleteHelper.AddFilterConditionForObject(null, bitSets, serverName, currentDatabase, defaultSchema));
            }
        }

        /// <summary>
        /// Adds three items: a data source of all indexes, an index filter scoped by name, and a
        /// DropIndexProcessor over the same result.
        /// </summary>
        private void ProcessDropIndexOldNewIndexes(HintCollection result, ObjectName name)
        {
            result.AddDataSource(new AllIndexHintDataSource(this));
            result.Filter.Add(new FilterCondition(name, new HintType[] { HintType.Index }));
            result.AddHintProcessor(new DropIndexProcessor(result));
        }

        /// <summary>
        /// Adds exactly the same three items as ProcessDropIndexOldNewIndexes.
        /// </summary>
        private void ProcessAlterIndex(HintCollection result, ObjectName name)
        {
            result.AddDataSource(new AllIndexHintDataSource(this));
            result.Filter.Add(new FilterCondition(name, new HintType[] { HintType.Index }));
            result.AddHintProcessor(new DropIndexProcessor(result));
        }

        /// <summary>
        /// The keyword filter has no object name. Each system-type source pairs a number with one
        /// of the limited table-hint lists.
        /// </summary>
        private void ProcessDestinationHints(HintCollection result)
        {
            result.Filter.Add(new FilterCondition(null, new HintType[] { HintType.Keyword }));
            result.AddDataSource(new SystemTypeHintDataSource(80, TableHintsLimited));
            result.AddDataSource(new SystemTypeHintDataSource(90, TableHintsLimited2005));
        }

        /// <summary>
        /// Adds four table-hint lists, each paired with its own number, under a keyword filter with
        /// no object name.
        /// </summary>
        private void ProcessTableHints(HintCollection result)
        {
            result.Filter.Add(new FilterCondition(null, new HintType[] { HintType.Keyword }));
            result.AddDataSource(new SystemTypeHintDataSource(70, TableHints2000));
            result.AddDataSource(new SystemTypeHintDataSource(90, TableHints2005));
            result.AddDataSource(new SystemTypeHintDataSource(100, TableHints2008));
            result.AddDataSource(new SystemTypeHintDataSource(110, TableHints2012));
        }

        /// <summary>
        /// Object-level filters come from four bit sets, and then a second filter admits the five
        /// listed hint types for the same name.
        /// </summary>
        private void ProcessJoinDataSource(HintCollection result, ParserContextDefinition contextDefinition, string serverName, string currentDatabase, string defaultSchema, ObjectName name)
        {
            List<BitSet> bitSets = new List<BitSet>();

            bitSets.Add(new BitSet(new[] { 10 }));
            bitSets.Add(new BitSet(new[] { 9 }));
            bitSets.Add(new BitSet(new[] { 1 }));
            bitSets.Add(new BitSet(new[] { 2, 3, 5 }));

            result.Filter.AddRange(AutoCompleteHelper.AddFilterConditionForObject(name, bitSets, serverName, currentDatabase, defaultSchema));

            HintType[] set = new HintType[] { HintType.TableValuedFunction, HintType.JoinCondition, HintType.LocalAlias, HintType.TableVariable, HintType.GlobalAlias };
            result.Filter.Add(new FilterCondition(name, set));

            // When the option is on, the join condition processor is added even if no
            // JoinHintsDataSource is created. Join hints need a first definition that is a
            // non-cross JoinContextDefinition with at least one joined table.
            if(Options.ShowJoinConstraintsInList)
            {
                JoinContextDefinition joinContextDefinition = contextDefinition.ContextDefinitions[0] as JoinContextDefinition;
                if(joinContextDefinition != null && !joinContextDefinition.CrossJoin && joinContextDefinition.JoinedTables.Count > 0)
                {
                    result.AddDataSource(new JoinHintsDataSource(result, joinContextDefinition));
                }

                result.AddHintProcessor(new JoinConditionHintProcessor(result, true, false));
            }

            // The FROM data source processor is added in every case, after any join processor.
            result.AddHintProcessor(new FromDataSourceHintProcessor(result));
        }

        private void ProcessJoinCondition(HintCollection result, ParserContextDefinition contextDefinition, string serverName, string currentDatabase, string defaultSchema, ObjectName name, bool needAddJoinCondition)
        {
            // MoveRight is applied to a clone, not to name, because name is still used by the
            // sub-object filters below. With a null name, the join condition filter gets a null
            // object name.
            ObjectName otherName = null;
            if(name != null)
            {
                otherName = name.Clone();
                otherName.MoveRight();
            }

            if(needAddJoinCondition)
            {
                result.Filter.Add(new FilterCondition(otherName, new HintType[] { HintType.JoinCondition }));
            }

            // Two separate groups of sub-object filters are added for the same name, each built
            // from its own list of bit sets.
            List<BitSet> bitSets = new List<BitSet>();

            bitSets.Add(new BitSet(new[] { 10 }));
            bitSets.Add(new BitSet(new[] { 9 }));
            bitSets.Add(new BitSet(new[] { 1 }));
            bitSets.Add(new BitSet(new[] { 5 }));
            bitSets.Add(new BitSet(new[] { 2, 3, 6, 33 }));
            bitSets.Add(new BitSet(new[] { 17 }));

            result.Filter.AddRange(AutoCompleteHelper.AddFilterConditionForSubObject(name, bitSets, serverName, currentDatabase, defaultSchema));

            bitSets = new List<BitSet>();
            bitSets.Add(new BitSet(new[] { 2, 3, 33 }));
            bitSets.Add(new BitSet(new[] { 17, 14 }));
            bitSets.Add(new BitSet(new[] { 58 }));

            result.Filter.AddRange(AutoCompleteHelper.AddFilterConditionForSubObject(name, bitSets, serverName, currentDatabase, defaultSchema));
            result.Filter.Add(new FilterCondition(name, new HintType[] { HintType.TableVariable }));

            // A join condition data source is added only when the first definition is a
            // JoinContextDefinition with at least two joined tables.
            JoinContextDefinition joinContextDefinition = contextDefinition.ContextDefinitions[0] as JoinContextDefinition;
            if(joinContextDefinition != null && joinContextDefinition.JoinedTables.Count > 1)
            {
                result.AddDataSource(new JoinConditionHintDataSource(this, result, joinContextDefinition.JoinedTables));
            }

            // ignorePeriods is true when any sub-context is a qualified function call. That flag,
            // together with false for the first argument, configures the processor differently
            // from the JOIN data-source case.
            bool ignorePeriods = contextDefinition.SubContexts.Any(p => p.SubContext == ParserSubContext.QualifiedFunctionCall);
            result.AddHintProcessor(new JoinConditionHintProcessor(result, false, ignorePeriods));

            AutoCompleteHelper.ProcessStaticMethods(result, name);
        }

        private void ProcessInsertTableColumn(HintCollection result, string serverName, string currentDatabase, string defaultSchema, ObjectName name, ParserContextDefinition contextDefinition, BaseAutoCompleteTab tab)
        {
            // With no name, only a plain column filter is added; otherwise sub-object filters are
            // built from five bit sets.
            if(name == null)
            {
                result.Filter.Add(new FilterCondition(null, new HintType[] { HintType.Column }));
            }
            else
            {
                List<BitSet> bitSets = new List<BitSet>();
                bitSets.Add(new BitSet(new[] { 10 }));
                bitSets.Add(new BitSet(new[] { 9 }));
                bitSets.Add(new BitSet(new[] { 1 }));
                bitSets.Add(new BitSet(new[] { 2, 3 }));
                bitSets.Add(new BitSet(new[] { 17 }));

                result.Filter.AddRange(AutoCompleteHelper.AddFilterConditionForSubObject(name, bitSets, serverName, currentDatabase, defaultSchema));
            }

            // The filters above stay in place even when this early return skips the column sources
            // and the processor.
            if(contextDefinition == null || contextDefinition.ContextDefinitions == null)
            {
                return;
            }

            // Only definitions of type InsertTableContextDefinition add column sources, passing
            // true. The checkbox flag and an InsertIntoColumnsHintProcessor are set for every
            // definition in the list, so n definitions add n processors.
            foreach(ContextDefinition definition in contextDefinition.ContextDefinitions)
            {
                InsertTableContextDefinition customDefinition = definition as InsertTableContextDefinition;
                if(customDefinition != null)
                {
                    AddColumnHintDataSources(result, tab, customDefinition.TableName, true);
                }

                result.ShowCheckBoxForColumn = true;
                result.AddHintProcessor(new InsertIntoColumnsHintProcessor(result));
            }
        }

        /// <summary>
        /// The column filter is always added. Column sources are added, passing false, for each
        /// CreateTableAddConstraintContextDefinition found; null context data leaves only the
        /// filter.
        /// </summary>
        private void ProcessCreateTableColumns(HintCollection result, ParserContextDefinition contextDefinition, BaseAutoCompleteTab tab)
        {
            result.Filter.Add(new FilterCondition(null, new HintType[] { HintType.Column }));
            if(contextDefinition != null && contextDefinition.ContextDefinitions != null)
            {
                foreach(ContextDefinition definition in contextDefinition.ContextDefinitions)
                {
                    CreateTableAddConstraintContextDefinition customDefinition = definition as CreateTableAddConstraintContextDefinition;
                    if(customDefinition != null)
                    {
                        AddColumnHintDataSources(result, tab, customDefinition.TableName, false);
                    }
                }
            }
        }
    }
}
