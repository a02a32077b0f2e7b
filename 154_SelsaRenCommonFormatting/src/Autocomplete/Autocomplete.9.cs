/*
 * Turns the parser's context at the caret into filters, data sources and processors on a
 * HintCollection for SQL autocomplete, and provides the services those handlers rely on. Each
 * handler adds a FilterCondition built from the typed name, reads a context definition to find the
 * table or procedure involved, and attaches matching data sources. Column sources always go
 * through AddColumnHintDataSources, which also registers them with the tab. GetText fetches the
 * code block around the caret through the GetTextRange callback and trims very long blocks to a
 * window near the caret. ProcessLinkedServerConnection turns a linked-server name into a tested
 * connection string, using cached credentials, sp_linkedservers and prompt callbacks.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text.RegularExpressions;
using SelsaRen.Common.Formatting.Autocomplete.Enums;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.Columns;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.ContextDefinitions;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using SelsaRen.Common.Formatting.Autocomplete.Types.Filter;
using SelsaRen.Common.Formatting.Autocomplete.Types.FirstHintProcessor;
using SelsaRen.Common.Formatting.Autocomplete.Types.HintProcessor;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Formatting.Refactoring.Enums;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Autocomplete
{
    /// <summary>
    /// Autocomplete implementation
    /// </summary>
    public sealed partial class Autocomplete : IDisposable
    {
        #region Comparer

        private partial class ObjectItemEqualityComparer : IEqualityComparer<ObjectItem>
        {
            private bool IsCaseInsensitive { get; set; }
        }

        #endregion

        #region HintGeneratorHandlers

        /// <summary>
        /// Limits hints to columns matching the typed name, and adds the altered table's columns as
        /// a source when the first context is an ALTER TABLE. The AlterColumnProcessor is attached
        /// either way. ContextDefinitions must hold at least one entry, because index 0 is read
        /// without a check.
        /// </summary>
        private void ProcessAlterTableColumn(
            HintCollection result,
            ParserContextDefinition contextDefinition,
            ObjectName name,
            BaseAutoCompleteTab tab)
        {
            result.Filter.Add(new FilterCondition(name, new[] { HintType.Column }));
            // The "as" cast gives null for any other context kind. In that case the filter stays
            // but no column source is added.
            AlterTableContextDefinition contextDefinitionAlterTable =
                contextDefinition.ContextDefinitions[0] as AlterTableContextDefinition;
            if (contextDefinitionAlterTable != null)
            {
                // A null TableName is safe here because AddColumnHintDataSources returns early on
                // it, so this method needs no separate check.
                AddColumnHintDataSources(result, tab, contextDefinitionAlterTable.TableName, false);
            }

            result.AddHintProcessor(new AlterColumnProcessor(result));
        }

        /// <summary>
        /// Passes the server, database and default schema to AutoCompleteHelper, which sets up the
        /// filter and sources for a CHECK expression. The altered table's columns are then added so
        /// the expression can refer to them.
        /// </summary>
        private void ProcessConstraintCheckExpression(
            HintCollection result,
            ParserContextDefinition contextDefinition,
            ObjectName name,
            BaseAutoCompleteTab tab,
            string serverName,
            string currentDatabase,
            string defaultSchema)
        {
            AutoCompleteHelper.ProcessConstraintCheckExpression(result, serverName, currentDatabase, defaultSchema,
                name);

            AlterTableContextDefinition contextDefinitionAlterTable =
                contextDefinition.ContextDefinitions[0] as AlterTableContextDefinition;
            if (contextDefinitionAlterTable != null)
            {
                AddColumnHintDataSources(result, tab, contextDefinitionAlterTable.TableName, false);
            }
        }

        /// <summary>
        /// Offers index hints for the table named in a CREATE INDEX context. When the context is
        /// another kind or has no table name, only the filter is added, so nothing can match from
        /// this source.
        /// </summary>
        private void ProcessIndex(
            HintCollection result,
            ParserContextDefinition contextDefinition,
            ObjectName name)
        {
            result.Filter.Add(new FilterCondition(name, new[] { HintType.Index }));
            CreateIndexContextDefinition contextDefinitionIndex =
                contextDefinition.ContextDefinitions[0] as CreateIndexContextDefinition;
            if (contextDefinitionIndex != null &&
                contextDefinitionIndex.TableName != null)
            {
                result.AddDataSource(new IndexHintDataSource(this, contextDefinitionIndex.TableName));
            }
        }

        private void ProcessIndexAndStatistics(
            HintCollection result,
            ParserContextDefinition contextDefinition,
            ObjectName name)
        {
            // Index and statistics share one FilterCondition here, unlike
            // ProcessShowStatisticsIndexStatisticsColumns, which adds one condition per type.
            result.Filter.Add(new FilterCondition(name, new[] { HintType.Index, HintType.Statistics }));
            CreateIndexContextDefinition contextDefinitionIndex =
                contextDefinition.ContextDefinitions[0] as CreateIndexContextDefinition;
            if (contextDefinitionIndex != null &&
                contextDefinitionIndex.TableName != null)
            {
                // The index source is added before the statistics source, so hints are collected
                // in that order.
                result.AddDataSource(new IndexHintDataSource(this, contextDefinitionIndex.TableName));
                result.AddDataSource(new StatisticsHintDataSource(this, contextDefinitionIndex.TableName));
            }
        }

        /// <summary>
        /// Despite their names, the three flags add to each other and do not exclude each other.
        /// Each true flag adds its own FilterCondition and, when the show-statistics context names
        /// a table, its own data source. With the defaults all three are on, which gives three
        /// separate conditions (Index, Statistics, Column), not one condition with three types.
        /// </summary>
        private void ProcessShowStatisticsIndexStatisticsColumns(
            HintCollection result,
            ParserContextDefinition contextDefinition,
            ObjectName name,
            BaseAutoCompleteTab tab,
            bool onlyIndex = true,
            bool onlyStatistics = true,
            bool onlyColumn = true)
        {

            if ( onlyIndex )
            {
                result.Filter.Add(new FilterCondition(name, new[] { HintType.Index }));
            }
            if ( onlyStatistics )
            {
                result.Filter.Add(new FilterCondition(name, new[] { HintType.Statistics }));
            }
            if ( onlyColumn )
            {
                result.Filter.Add(new FilterCondition(name, new[] { HintType.Column }));
            }
            ShowStatisticsContextDefinition contextDefinitionShowStatistics =
                contextDefinition.ContextDefinitions[0] as ShowStatisticsContextDefinition;
            if (contextDefinitionShowStatistics != null &&
                contextDefinitionShowStatistics.TableName != null)
            {
                if ( onlyIndex )
                {
                    result.AddDataSource(new IndexHintDataSource(this, contextDefinitionShowStatistics.TableName));
                }
                if ( onlyStatistics )
                {
                    result.AddDataSource(new StatisticsHintDataSource(this, contextDefinitionShowStatistics.TableName));
                }
                if ( onlyColumn )
                {
                    AddColumnHintDataSources(result, tab, contextDefinitionShowStatistics.TableName, false);
                }
            }
        }

        /// <summary>
        /// Casts the first context to ITableNameContextDefinition and forwards it. A context of
        /// another kind becomes null, so the overload below adds only the column filter.
        /// </summary>
        private void ProcessColumn(
            HintCollection result,
            ParserContextDefinition contextDefinition,
            ObjectName name,
            BaseAutoCompleteTab tab)
        {
            ITableNameContextDefinition d = contextDefinition.ContextDefinitions[0] as ITableNameContextDefinition;
            ProcessColumn(result, d, name, tab);
        }

        /// <summary>
        /// Shared by both column paths. The column filter is always added. The table's column
        /// source is added only when a table-name context exists, and AddColumnHintDataSources also
        /// skips a null TableName.
        /// </summary>
        private void ProcessColumn(
           HintCollection result,
           ITableNameContextDefinition contextDefinition,
           ObjectName name,
           BaseAutoCompleteTab tab)
        {
            result.Filter.Add(new FilterCondition(name, new[] { HintType.Column }));
            if (contextDefinition != null)
            {
                AddColumnHintDataSources(result, tab, contextDefinition.TableName, false);
            }
        }

        /// <summary>
        /// Reads SubContexts[0] instead of ContextDefinitions[0], so the table comes from the
        /// nested context of the text function. SubContexts must be non-empty.
        /// </summary>
        private void ProcessTextFunction(
            HintCollection result,
            ParserContextDefinition contextDefinition,
            ObjectName name,
            BaseAutoCompleteTab tab)
        {
            ITableNameContextDefinition contextDefinitionWithTableIdentifier =
                contextDefinition.SubContexts[0] as ITableNameContextDefinition;
            if (contextDefinitionWithTableIdentifier != null &&
                contextDefinitionWithTableIdentifier.TableName != null)
            {
                // With a table name, ProcessColumn adds both the filter and that table's columns.
                // Otherwise the else branch adds the same filter with no source, so exactly one
                // column filter is added on each path.
                ProcessColumn(
                    result,
                    contextDefinitionWithTableIdentifier,
                    name,
                    tab);
            }
            else
            {
                result.Filter.Add(new FilterCondition(name, new[] { HintType.Column }));
            }
        }

        private void ProcessAlterTableDrop(
            HintCollection result,
            ParserContextDefinition contextDefinition,
            ObjectName name,
            BaseAutoCompleteTab tab)
        {
            // Columns and constraints are both allowed by the filter, but only column sources are
            // added here.
            result.Filter.Add(new FilterCondition(name, new[] { HintType.Column, HintType.Constraint }));
            AlterTableContextDefinition contextDefinitionAlterTable =
                contextDefinition.ContextDefinitions[0] as AlterTableContextDefinition;
            if (contextDefinitionAlterTable != null)
            {
                AddColumnHintDataSources(result, tab, contextDefinitionAlterTable.TableName, false);
            }

            result.AddHintProcessor(new AlterColumnProcessor(result));
        }

        /// <summary>
        /// The parameter order differs from the other handlers: name comes before
        /// contextDefinition. A null context or a null context list is tolerated. In that case only
        /// the filter, the processor and the checkbox flag are set.
        /// </summary>
        private void ProcessExecuteParametersList(
            HintCollection result,
            ObjectName name,
            ParserContextDefinition contextDefinition,
            string indent)
        {
            result.Filter.Add(new FilterCondition(name, new[] { HintType.Parameter }));
            result.AddHintProcessor(new ExecuteHintProcessor(result, indent));
            if (contextDefinition != null)
            {
                if (contextDefinition.ContextDefinitions != null)
                {
                    // Scans every context, not only the first. Each EXECUTE context with a
                    // procedure name adds its own ParameterHintDataSource, so two such contexts
                    // give two sources.
                    foreach (ContextDefinition context in contextDefinition.ContextDefinitions)
                    {
                        ExecuteStatementContextDefinition d = context as ExecuteStatementContextDefinition;
                        if (d != null &&
                            d.ProcedureName != null)
                        {
                            result.AddDataSource(new ParameterHintDataSource(this, d.ProcedureName));
                        }
                    }
                }
            }
            // Set in every case, whether or not any procedure was found.
            result.ShowCheckBoxForParameters = true;
        }

        /// <summary>
        /// Builds a fresh CustomHintDataSource of keyword hints. Only the type of the first context
        /// decides whether a fixed keyword list is used. Any other case, or an empty context list,
        /// falls back to the grammar parser.
        /// </summary>
        private CustomHintDataSource GetKeywordsDataSource(
            ParserStack parserStack,
            ParserContextDefinition parserContextDefinition,
            bool withFunctionKeywords,
            List<int> expectedKeywords,
            ServerVersion serverVersion)
        {
            IList<ContextDefinition> contextDefinitions = parserContextDefinition.ContextDefinitions;
            CustomHintDataSource customHintDataSource = new CustomHintDataSource();
            string[] keywordsTables = null;
            // With no contexts the switch is skipped and keywordsTables stays null, which leads to
            // the grammar-based path below.
            if (contextDefinitions.Count > 0)
            {
                switch (contextDefinitions[0].ContextType)
                {
                    case ParserContext.OptionClause:
                        {
                            // These literal lists are written in mixed case.
                            // ConvertKeywordArrayToKeywordCase rewrites them to the configured
                            // case below.
                            keywordsTables = new[]
                                {
                                    "Hash Group",
                                    "Order Group",
                                    "Concat Union",
                                    "Hash Union",
                                    "Merge Union",
                                    "Loop Join",
                                    "Merge Join",
                                    "Hash Join",
                                    "Fast",
                                    "Force Order",
                                    "Maxdop",
                                    "Robust Plan",
                                    "Keep Plan",
                                    "KeepFixed Plan",
                                    "Expand Views",
                                    "Recompile",
                                    "Optimize For",
                                    "Optimize For Unknown",
                                    "Parameterization Simple",
                                    "Parameterization Forced",
                                    "MaxRecursion",
                                    "Use Plan",
                                    "Table Hint",
                                    "Ignore_Nonclustered_Columnstore_Index"
                                };
                            break;
                        }
                    case ParserContext.BulkInsertObjectAfterWith:
                        {
                            keywordsTables = new[]
                                {
                                    "BATCHSIZE",
                                    "CHECK_CONSTRAINTS",
                                    "CODEPAGE",
                                    "DATAFILETYPE",
                                    "DATA_SOURCE",
                                    "ERRORFILE",
                                    "ERRORFILE_DATASOURCE",
                                    "FIELDQUOTE",
                                    "FIELDTERMINATOR",
                                    "FIRSTROW",
                                    "FIRE_TRIGGERS",
                                    "FORMAT",
                                    "FORMATFILE",
                                    "FORMATFILE_DATASOURCE",
                                    "KEEPIDENTITY",
                                    "KEEPNULLS",
                                    "KILOBYTES_PER_BATCH",
                                    "LASTROW",
                                    "MAXERRORS",
                                    "ORDER",
                                    "ROWS_PER_BATCH",
                                    "ROWTERMINATOR",
                                    "TABLOCK"
                                };
                            break;
                        }
                    case ParserContext.DbccCheckFilegroupOption:
                    case ParserContext.DbccCheckTableOption:
                        {
                            keywordsTables = new[]
                                {
                                    "NOINDEX"
                                };
                            break;
                        }

                    // After an asterisk in a select list, only these three keywords are offered
                    // instead of the full grammar set.
                    case ParserContext.AfterAstericks:
                        {
                            keywordsTables = new[] { "FROM", "INTO", "COMPUTE"};
                            break;
                        }

                    case ParserContext.SetFipsFlagger:
                        {
                            keywordsTables = new[]
                            {
                                "OFF"
                            };
                            break;
                        }

                    case ParserContext.OutputClauseDmlSelectList:
                        {
                            keywordsTables = new[]
                            {
                                "$ACTION"
                            };
                            break;
                        }
                }
            }

            // Null means no fixed list matched. The grammar helper works out the allowed keywords
            // from the parser stack, the expected keyword ids and the server version, and it is
            // passed the keyword case directly, so its result is not converted again.
            if (keywordsTables == null)
            {
                keywordsTables = GrammarParserHelper
                    .GetAllowedKeywords(parserStack, withFunctionKeywords, Options.KeywordCaseType, expectedKeywords, serverVersion)
                    .ToArray();
            }
            else
            {
                // The fixed arrays are allocated again on every call, so converting them in place
                // does not carry over between calls. For example, with CaseType.Upper, "Optimize
                // For Unknown" becomes "OPTIMIZE FOR UNKNOWN".
                ConvertKeywordArrayToKeywordCase(keywordsTables);
            }
            // Each keyword is wrapped in a KeywordHint tied to the new data source. Duplicates are
            // not removed.
            foreach (string keyword in keywordsTables)
            {
                customHintDataSource.Hints.Add(new KeywordHint(keyword, customHintDataSource));
            }

            return customHintDataSource;
        }

        /// <summary>
        /// Rewrites the array in place. The invariant culture keeps the result the same under any
        /// current culture. Any CaseType other than Lower or Upper leaves the entries as written,
        /// for example "Hash Group".
        /// </summary>
        private void ConvertKeywordArrayToKeywordCase(string[] keywords)
        {
            switch (Options.KeywordCaseType)
            {
                case CaseType.Lower:
                    {
                        for (int i = 0; i < keywords.Length; i++)
                        {
                            keywords[i] = keywords[i].ToLowerInvariant();
                        }
                        break;
                    }
                case CaseType.Upper:
                    {
                        for (int i = 0; i < keywords.Length; i++)
                        {
                            keywords[i] = keywords[i].ToUpperInvariant();
                        }
                        break;
                    }
            }
        }
                        

        #endregion

        #region Helper methods

        /// <summary>
        /// Creates a new ColumnPickerHelper for each call and lets it produce hints from the
        /// processing statements, the entered parent name and the parser stack.
        /// </summary>
        private void GenerateColumnPickerHints(
            List<DataSourceProcessingStatement> processingStatements,
            ObjectName enteredParent,
            HintCollection result,
            ColumnPickerHelperData columnPickerHelperData,
            bool isManualMode,
            ParserStack parserStack)
        {
            ColumnPickerHelper columnPickerHelper = new ColumnPickerHelper(this, columnPickerHelperData, isManualMode);
            columnPickerHelper.GenerateColumnPickerHints(processingStatements, enteredParent, parserStack);
            // The helper's alias hints replace whatever the result held before; they are not
            // merged with it.
            result.AliasHints = columnPickerHelper.AliasHints;
        }

        #endregion

        #region Text retrieving methods

        /// <summary>
        /// Gets the text between given locations
        /// </summary>
        /// <param name="tabKey">Tab identification key used to distinguish it among all cached tabs.</param>
        /// <param name="location"> Location in code where user currently typing</param>
        /// <param name="baseLocation">Out parameter which gives offset location of text that is retrieved. It is the beginning of code block given tab key and location</param>
        /// <returns>Text range between code block location in given tab and given location.</returns>
        public string GetText(object tabKey, Location location, out Location baseLocation)
        {
            // If no tab is found for the key, the method skips to the fallback at the end and
            // returns an empty string with a zero base location.
            BaseAutoCompleteTab tab = GetTab(tabKey);

            if (tab != null)
            {
                GoBlock block = tab.GetBlock(location);
                // Text comes only from the GetTextRange callback. If it is not set, the same empty
                // fallback is returned even when the tab exists.
                if (GetTextRange != null)
                {
                    baseLocation = block.BeginLocation;
                    string text = GetTextRange(tabKey, block.BeginLocation, block.EndLocation);
                    // Blocks up to 110,000 characters are returned whole, with baseLocation at the
                    // block start. Longer blocks are cut to a window ending shortly after the
                    // caret.
                    if (text.Length > 10000 + 100000)
                    {
                        // Holds checkpoint locations taken about every 5,000 characters while
                        // walking the block line by line. It is capped at 20 entries, so the
                        // oldest checkpoint stays roughly 95,000 to 100,000 characters behind the
                        // walk position.
                        Queue<Location> lastLocations = new Queue<Location>();
                        lastLocations.Enqueue(baseLocation);

                        var basePos = baseLocation.Position;

                        // Copy of the base location that is advanced line by line, so baseLocation
                        // itself is left unchanged during the walk.
                        var loc = new Location(baseLocation);
                        int currentLen = 0;
                        StringSplitter splitter = new StringSplitter(text);
                        int lastLineEnd = 0;
                        while (true)
                        {
                            // Once the walk reaches or passes the caret, the window starts at the
                            // oldest checkpoint and ends 10,000 characters past the walk position,
                            // clamped to the last character. The returned baseLocation tells the
                            // caller where the shortened text begins.
                            if (loc.CompareTo(location) >= 0)
                            {
                                baseLocation = lastLocations.Peek();
                                var start = baseLocation.Position - basePos;
                                // Example with 100-character lines and the caret 150,000
                                // characters in: checkpoints are taken at 5,000, 10,000 and so on
                                // up to 150,000, and the queue keeps 55,000 to 150,000. The result
                                // is text from 55,000 to 160,000, which is 105,001 characters.
                                var end = loc.Position - basePos + 10000;
                                if (end >= text.Length)
                                {
                                    end = text.Length - 1;
                                }
                                // Positions are measured from the block start (basePos), and the
                                // length is cast to int for Substring.
                                text = text.Substring(start, (int) (end - start + 1));
                                return text;
                            }
                            // ReadLine reports the end offset of the next line, or a negative
                            // value when the text runs out. The difference from the previous end
                            // offset gives the line's length in characters.
                            int lineEnd = splitter.ReadLine();
                            if (lineEnd < 0)
                            {
                                break;
                            }
                            int lineLength = lineEnd - lastLineEnd;
                            lastLineEnd = lineEnd;
                            loc.Position += lineLength;
                            loc.NextLine();

                            currentLen += lineLength;
                            // The counter resets after each checkpoint, so checkpoints fall on
                            // line boundaries at least 5,000 characters apart.
                            if (currentLen >= 5000)
                            {
                                lastLocations.Enqueue(new Location(loc));
                                if (lastLocations.Count > 20)
                                {
                                    lastLocations.Dequeue();
                                }
                                currentLen = 0;
                            }
                        }
                        // Reached only when the text ends before the caret location. The same
                        // window rule is applied from the final walk position.
                        baseLocation = lastLocations.Peek();
                        var start1 = baseLocation.Position - basePos;
                        var end1 = loc.Position - basePos + 10000;
                        if (end1 >= text.Length)
                        {
                            end1 = text.Length - 1;
                        }
                        text = text.Substring(start1, (int) (end1 - start1 + 1));
                    }
                    return text;
                }
            }

            // The fallback for a missing tab or callback.
            baseLocation = new Location(0, 0, 0);
            return string.Empty;
        }
        #endregion

        #region Column Hint DataSource methods

        /// <summary>
        /// The common path for column hints. It does nothing when result or tableName is null.
        /// </summary>
        private void AddColumnHintDataSources(
            HintCollection result,
            BaseAutoCompleteTab tab,
            ObjectName tableName,
            bool addAsterisk)
        {
            if (result == null ||
                tableName == null)
            {
                return;
            }

            // An unqualified name starting with "@" is a table variable, so its columns are also
            // offered from a VariableColumnDataSource built on the result.
            if (tableName.Name.StartsWith("@", StringComparison.Ordinal) &&
                string.IsNullOrEmpty(tableName.SchemaName) &&
                string.IsNullOrEmpty(tableName.DatabaseName) &&
                string.IsNullOrEmpty(tableName.ServerName))
            {
                result.AddDataSource(new VariableColumnDataSource(result, tableName.Name, addAsterisk));
            }
            // Added even for table variables, so such a name gets both sources.
            ColumnHintDataSource columnHintDataSource = new ColumnHintDataSource(this, tableName, addAsterisk);
            result.AddDataSource(columnHintDataSource);

            if (tab == null)
            {
                return;
            }
            // The same column source is also registered with the tab as a script data source. With
            // no tab, only the result holds it.
            tab.AddScriptDataSource(columnHintDataSource);
        }

        #endregion

        #region Tab methods

        /// <summary>
        /// Every tab created for a key is an AutoCompleteTab2 bound to this instance.
        /// </summary>
        private BaseAutoCompleteTab CreateTab(object key)
        {
            return new AutoCompleteTab2(key, this);
        }
        #endregion


        #region Find tabs for tool tip.
        /// <summary>
        /// Only forwards its arguments to FindSqlObjectForToolTip unchanged.
        /// </summary>
        private SqlObject GetSqlObject(
            ObjectName objectName,
            string connectionString,
            string currentDatabase,
            SqlTypes types)
        {
            return FindSqlObjectForToolTip(
                objectName,
                connectionString,
                currentDatabase,
                types);
        }
        #endregion

        #region Handle linked servers

        /// <summary>
        /// Resolves the linked-server part of a name to a connection string that has opened
        /// successfully, or returns null. It changes the caller's ObjectName in place, may add or
        /// remove entries in LinkedServers, and may ask the user for credentials through the
        /// PromptForUserCred and NewCredentialsEntered callbacks.
        /// </summary>
        internal string ProcessLinkedServerConnection(string currentConnection, ObjectName linkedServerName)
        {
            string linkedServer = string.Empty;
            // Inputed selects which part of the name holds the linked server: 0 Name, 1
            // SchemaName, 2 DatabaseName, 3 ServerName. Any other value leaves linkedServer empty.
            switch (linkedServerName.Inputed)
            {
                case 0:
                    {
                        // Replaces local aliases with the machine name. For example, with
                        // COMPUTERNAME "HOST", ".\SQL" and "(LOCAL)\SQL" both become "HOST\SQL".
                        // Replace is case-sensitive, so "(local)" is left as it is.
                        linkedServerName.Name = linkedServerName.Name.Replace(".\\", Environment.GetEnvironmentVariable("COMPUTERNAME") + "\\");
                        linkedServerName.Name = linkedServerName.Name.Replace("(LOCAL)", Environment.GetEnvironmentVariable("COMPUTERNAME"));
                        linkedServer = linkedServerName.Name;
                        break;
                    }
                case 1:
                    {
                        linkedServerName.SchemaName = linkedServerName.SchemaName.Replace(".\\", Environment.GetEnvironmentVariable("COMPUTERNAME") + "\\");
                        linkedServerName.SchemaName = linkedServerName.SchemaName.Replace("(LOCAL)", Environment.GetEnvironmentVariable("COMPUTERNAME"));
                        linkedServer = linkedServerName.SchemaName;
                        break;
                    }
                case 2:
                    {
                        linkedServerName.DatabaseName = linkedServerName.DatabaseName.Replace(".\\", Environment.GetEnvironmentVariable("COMPUTERNAME") + "\\");
                        linkedServerName.DatabaseName = linkedServerName.DatabaseName.Replace("(LOCAL)", Environment.GetEnvironmentVariable("COMPUTERNAME"));
                        linkedServer = linkedServerName.DatabaseName;
                        break;
                    }
                case 3:
                    {
                        linkedServerName.ServerName = linkedServerName.ServerName.Replace(".\\", Environment.GetEnvironmentVariable("COMPUTERNAME") + "\\");
                        linkedServerName.ServerName = linkedServerName.ServerName.Replace("(LOCAL)", Environment.GetEnvironmentVariable("COMPUTERNAME"));
                        linkedServer = linkedServerName.ServerName;
                        break;
                    }
            }

            DatabaseConnectionManager.ServerConnectionData serverConnectionData = DatabaseConnectionManager.GetServerConnectionData(currentConnection);
            // A name starting with a backslash, such as "\SQL", is rewritten as ".\SQL" before the
            // lookup.
            if (linkedServer.StartsWith(@"\"))
            {
                linkedServer = "." + linkedServer;
            }
            // Only names listed with the "LinkedServer." key prefix in the current server's data
            // are handled. Any other name returns null without opening a connection.
            if (serverConnectionData.ServerObjectsHintDataSource.LinkedServers.ContainsKey(@"LinkedServer." + linkedServer))
            {
                linkedServerName.IsLinkedServer = true;
                SqlConnectionStringBuilder connectionStringBuilder = null;
                LinkedServerObject linkedServerForRemove = null;
                // Looks for stored credentials whose alias or server name equals the entered name
                // exactly. The first match wins and is remembered so it can be removed if it
                // fails.
                foreach (var linkedServerObj in LinkedServers)
                {
                    if (linkedServerObj.ServerAlias == linkedServer || linkedServerObj.ServerName == linkedServer)
                    {
                        if (linkedServerObj.IntegratedSecurity)
                        {
                            // For integrated security, the data source comes from
                            // sp_linkedservers, looked up by the entered name. The indexer needs
                            // that name to be present as a key.
                            connectionStringBuilder = new SqlConnectionStringBuilder("Data Source=" +
                                                                                     GetLinkedServersDatasources(
                                                                                         currentConnection)[linkedServer] +
                                                                                     ";Integrated Security=True");
                        }
                        else
                        {
                            // For SQL authentication, the stored user and password are used, and a
                            // null value becomes an empty string.
                            connectionStringBuilder = new SqlConnectionStringBuilder
                            {
                                DataSource = linkedServer,
                                UserID = linkedServerObj.UserName ?? string.Empty,
                                Password = linkedServerObj.Password ?? string.Empty
                            };
                            connectionStringBuilder.IntegratedSecurity = false;
                        }
                        linkedServerForRemove = linkedServerObj;
                        break;
                    }
                }

                if (connectionStringBuilder != null)
                {
                    // Stored credentials that fail are removed from LinkedServers, so the next
                    // call takes the prompt path. The prompt's return value is ignored here, and
                    // the method goes on to return null.
                    if (!TestLinkedServerConnection(connectionStringBuilder, currentConnection))
                    {
                        LinkedServers.Remove(linkedServerForRemove);
                        if (PromptForUserCred != null)
                        {
                            PromptForUserCred(this, connectionStringBuilder.ConnectionString);
                        }
                    }
                    else
                    {
                        return connectionStringBuilder.ConnectionString;
                    }
                }
                else
                {
                    // With no stored entry, integrated security is tried first and cached on
                    // success.
                    connectionStringBuilder = new SqlConnectionStringBuilder("Data Source=" + linkedServer + ";Integrated Security=True");
                    if (TestLinkedServerConnection(connectionStringBuilder, currentConnection))
                    {
                        AddLinkedServerToList(linkedServer, connectionStringBuilder);
                        return connectionStringBuilder.ConnectionString;
                    }
                    // If the user accepts the prompt and new credentials are supplied, each pair
                    // rebuilds the builder, so the last pair wins. The pending credentials are
                    // then cleared. If none are supplied, the integrated-security builder is
                    // tested again.
                    if (PromptForUserCred != null && PromptForUserCred(this, connectionStringBuilder.ConnectionString))
                    {
                        Dictionary<string, string> userPassForLinkedServer;
                        if (NewCredentialsEntered != null && NewCredentialsEntered(out userPassForLinkedServer))
                        {
                            foreach (KeyValuePair<string, string> pair in userPassForLinkedServer) 
                            {
                                connectionStringBuilder = new SqlConnectionStringBuilder
                                {
                                    DataSource = linkedServer,
                                    UserID = pair.Key,
                                    Password = pair.Value ?? string.Empty
                                };
                            }
                            ClearCredentialsForLinkedServer();
                        }
                        if (TestLinkedServerConnection(connectionStringBuilder, currentConnection))
                        {
                            AddLinkedServerToList(linkedServer, connectionStringBuilder);
                            return connectionStringBuilder.ConnectionString;
                        }
                    }
                }
            }
            // Null means the name is not a known linked server or every connection attempt failed.
            return null;
        }

        /// <summary>
        /// Maps each SRV_NAME row of sp_linkedservers to its SRV_DATASOURCE. Each call opens its
        /// own connection. Dictionary.Add throws on a repeated server name. The default comparer is
        /// case-sensitive, so lookups must match the name's case exactly.
        /// </summary>
        private Dictionary<string, string> GetLinkedServersDatasources(string currentConnection)
        {
            string query = "EXEC sp_linkedservers";
            Dictionary<string, string> result = new Dictionary<string, string>();

            using (SqlConnection connection = new SqlConnection(currentConnection))
            {
                SqlCommand cm = new SqlCommand(query, connection);
                connection.Open();
                SqlDataReader reader = cm.ExecuteReader();

                try
                {
                    while (reader.Read())
                    {
                        string serverName = Convert.ToString(reader["SRV_NAME"]);
                        result.Add(serverName, Convert.ToString(reader["SRV_DATASOURCE"]));
                    }
                }
                finally
                {
                    // Closing in finally keeps the reader from staying open when reading a row
                    // throws. The using block then disposes the connection.
                    reader.Close();
                }
            }
            return result;
        }

        /// <summary>
        /// Runs a fresh sp_linkedservers query on every call. It replaces the builder's DataSource
        /// in place with the linked server's data source when the name matches, and callers see
        /// that change. Only SqlException is caught and logged, giving false; other exceptions
        /// propagate.
        /// </summary>
        private bool TestLinkedServerConnection(SqlConnectionStringBuilder connString, string currConn)
        {
            Dictionary<string, string> linkedServersDatasources = GetLinkedServersDatasources(currConn);
            if (linkedServersDatasources.Keys.Contains(connString.DataSource))
            {
                connString.DataSource = linkedServersDatasources[connString.DataSource];
            }
            using (SqlConnection connection = new SqlConnection(connString.ConnectionString))
            {
                try
                {
                    connection.Open();
                    return true;
                }
                catch (SqlException e)
                {
                    FormattingLogger.Instance.Exception(e);
                    return false;
                }
            }
        }

        /// <summary>
        /// Stores the entered name together with the builder's DataSource, which
        /// TestLinkedServerConnection may already have replaced with the resolved data source. The
        /// user and password are kept only for SQL authentication.
        /// </summary>
        private void AddLinkedServerToList(string serverDS, SqlConnectionStringBuilder connectionStringBuilder)
        {
            LinkedServerObject linkedServerObject = !connectionStringBuilder.IntegratedSecurity ?
                                     new LinkedServerObject(serverDS, connectionStringBuilder.DataSource, connectionStringBuilder.UserID, connectionStringBuilder.Password) :
                                     new LinkedServerObject(serverDS, connectionStringBuilder.DataSource);
            LinkedServers.Add(linkedServerObject);
        }

        #endregion

        #region Fields

        /// <summary>
        /// Static, so every Autocomplete instance shares these tables. Each one holds a single
        /// CustomHintDataSource per CaseType.
        /// </summary>
        static readonly Dictionary<CaseType, CustomHintDataSource> s_writeKeywordHint =
            new Dictionary<CaseType, CustomHintDataSource>();

        static readonly Dictionary<CaseType, CustomHintDataSource> s_hintsLimited =
            new Dictionary<CaseType, CustomHintDataSource>();

        static readonly Dictionary<CaseType, CustomHintDataSource> s_hintsLimited2005 =
            new Dictionary<CaseType, CustomHintDataSource>();

        static readonly Dictionary<CaseType, CustomHintDataSource> s_hints2000 =
            new Dictionary<CaseType, CustomHintDataSource>();

        static readonly Dictionary<CaseType, CustomHintDataSource> s_hints2005 =
            new Dictionary<CaseType, CustomHintDataSource>();

        static readonly Dictionary<CaseType, CustomHintDataSource> s_hints2008 =
            new Dictionary<CaseType, CustomHintDataSource>();

        static readonly Dictionary<CaseType, CustomHintDataSource> s_hints2012 =
            new Dictionary<CaseType, CustomHintDataSource>();

        #endregion
    }
}
