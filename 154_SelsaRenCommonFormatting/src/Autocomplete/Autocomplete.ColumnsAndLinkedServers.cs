/*
 * Builds autocomplete hint sets for SQL editing contexts and resolves connection strings for
 * linked servers. Most Process methods read the first parsed context definition, add a
 * FilterCondition for the typed name and the allowed hint types, and, when that context carries a
 * table or procedure name, attach column, index, statistics or parameter data sources to the
 * HintCollection, sometimes with a hint processor. GetKeywordsDataSource returns fixed keyword
 * lists for a few contexts and otherwise asks the grammar helper, applying the configured keyword
 * case. GetText returns the text block around a location, trimming very large blocks to a window
 * near it. ProcessLinkedServerConnection normalises a server name, checks it against the known
 * linked servers, tests a connection and records working credentials in LinkedServers.
 */
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.Columns;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.Columns.Interfaces;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.ContextDefinitions;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using SelsaRen.Common.Formatting.Autocomplete.Types.Filter;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Formatting.Autocomplete.Types.HintProcessor;
using SelsaRen.Common.Formatting.Refactoring.Enums;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Microsoft.Data.SqlClient;
using ObjectName = SelsaRen.Common.Formatting.Autocomplete.Types.ObjectName;

namespace SelsaRen.Common.Formatting.Autocomplete
{
    public sealed partial class Autocomplete : IDisposable
    {
        #region Pulic Methods and Properties

        private void ProcessShowColumnsForTable(HintCollection result, ParserContextDefinition contextDefinition, ObjectName name, BaseAutoCompleteTab tab)
        {
            // Only a column filter is registered here; this method attaches no data source, so the
            // collection keeps whatever sources it already has.
            result.Filter.Add(new FilterCondition(name, HintType.Column));
            var declareCursor = contextDefinition.ContextDefinitions[0] as DeclareCursorForContextDefinition;
        }

        private void ProcessAlterTableColumn(HintCollection result, ParserContextDefinition contextDefinition, ObjectName name, BaseAutoCompleteTab tab)
        {
            result.Filter.Add(new FilterCondition(name, HintType.Column));
            // The as-cast yields null when the first context is not an ALTER TABLE definition, and
            // then only the filter and the processor are added. Indexing [0] requires at least one
            // context definition; an empty list throws.
            var contextdefinition = contextDefinition.ContextDefinitions[0] as AlterTableContextDefinition;
            if (contextdefinition != null)
            {
                // Passing false means no asterisk entry is offered among the column hints.
                AddColumnHintDataSources(result, tab, contextdefinition.TableName, false);
            }
            // The AlterColumnProcessor is attached whether or not a table was found.
            result.AddHintProcessor(new AlterColumnProcessor(result));
        }

        private void ProcessConstraintCheckExpression(HintCollection result, ParserContextDefinition contextDefinition, ObjectName name, BaseAutoCompleteTab tab, string serverName, string currentDatabase, string defaultSchema)
        {
            // The check expression itself is handed to AutoCompleteHelper with the server,
            // database and default schema. The altered table's columns are added afterwards, and
            // only when the first context is an ALTER TABLE definition.
            AutoCompleteHelper.ProcessConstraintCheckExpression(result, serverName, currentDatabase, defaultSchema, name);
            var contextdefinition = contextDefinition.ContextDefinitions[0] as AlterTableContextDefinition;
            if (contextdefinition != null)
            {
                AddColumnHintDataSources(result, tab, contextdefinition.TableName, false);
            }
        }

        private void ProcessIndex(HintCollection result, ParserContextDefinition contextDefinition, ObjectName name)
        {
            result.Filter.Add(new FilterCondition(name, HintType.Index));
            var contextdefinition = contextDefinition.ContextDefinitions[0] as CreateIndexContextDefinition;
            // TableName is checked for null here because IndexHintDataSource receives it directly.
            // AddColumnHintDataSources needs no such check, since it returns early on a null table
            // itself.
            if (contextdefinition != null && contextdefinition.TableName != null)
            {
                result.AddDataSource(new IndexHintDataSource(this, contextdefinition.TableName));
            }
        }

        private void ProcessIndexAndStatistics(HintCollection result, ParserContextDefinition contextDefinition, ObjectName name)
        {
            // This works like ProcessIndex, but one filter condition admits both index and
            // statistics hints, and both sources are attached for the same table.
            result.Filter.Add(new FilterCondition(name, HintType.Index, HintType.Statistics));
            var contextdefinition = contextDefinition.ContextDefinitions[0] as CreateIndexContextDefinition;
            if (contextdefinition != null && contextdefinition.TableName != null)
            {
                result.AddDataSource(new IndexHintDataSource(this, contextdefinition.TableName));
                result.AddDataSource(new StatisticsHintDataSource(this, contextdefinition.TableName));
            }
        }

        /// <summary>
        /// Each only flag enables one hint kind independently, and the flags add up rather than
        /// exclude each other. With all three at their default of true, three separate filter
        /// conditions and up to three data sources are added. With only onlyColumn set to false,
        /// index and statistics hints are offered but no columns. The filters are added even when
        /// no table is known.
        /// </summary>
        private void ProcessShowStatisticsIndexStatisticsColumns(HintCollection result, ParserContextDefinition contextDefinition,
            ObjectName name, BaseAutoCompleteTab tab,
            bool onlyIndex = true, bool onlyStatistics = true, bool onlyColumn = true)
        {
            if (onlyIndex)
            {
                result.Filter.Add(new FilterCondition(name, HintType.Index));
            }
            if (onlyStatistics)
            {
                result.Filter.Add(new FilterCondition(name, HintType.Statistics));
            }
            if (onlyColumn)
            {
                result.Filter.Add(new FilterCondition(name, HintType.Column));
            }
            // Data sources need a SHOW STATISTICS context that has a table name; otherwise only
            // the filters added above remain.
            var contextdefinition = contextDefinition.ContextDefinitions[0] as ShowStatisticsContextDefinition;
            if (contextdefinition != null && contextdefinition.TableName != null)
            {
                if (onlyIndex)
                {
                    result.AddDataSource(new IndexHintDataSource(this, contextdefinition.TableName));
                }
                if (onlyStatistics)
                {
                    result.AddDataSource(new StatisticsHintDataSource(this, contextdefinition.TableName));
                }
                if (onlyColumn)
                {
                    AddColumnHintDataSources(result, tab, contextdefinition.TableName, false);
                }
            }
        }

        /// <summary>
        /// The first context is cast to any definition that exposes a table name. A context of
        /// another kind becomes null, and the overload then adds only the column filter.
        /// </summary>
        private void ProcessColumn(HintCollection result, ParserContextDefinition contextDefinition, ObjectName name, BaseAutoCompleteTab tab)
        {
            var contextdefinition = contextDefinition.ContextDefinitions[0] as ITableNameContextDefinition;
            ProcessColumn(result, contextdefinition, name, tab);
        }

        private void ProcessColumn(HintCollection result, ITableNameContextDefinition contextDefinition, ObjectName name, BaseAutoCompleteTab tab)
        {
            // The filter is added unconditionally. A null TableName needs no check here because
            // AddColumnHintDataSources ignores it.
            result.Filter.Add(new FilterCondition(name, HintType.Column));
            if (contextDefinition != null)
            {
                AddColumnHintDataSources(result, tab, contextDefinition.TableName, false);
            }
        }

        private void ProcessTextFunction(HintCollection result, ParserContextDefinition contextDefinition, ObjectName name, BaseAutoCompleteTab tab)
        {
            // The table name comes from the first entry of SubContexts, not from
            // ContextDefinitions as in the other Process methods. That entry must exist, or
            // indexing throws.
            var contextdefinition = contextDefinition.SubContexts[0] as ITableNameContextDefinition;
            if (contextdefinition != null && contextdefinition.TableName != null)
            {
                ProcessColumn(result, contextdefinition, name, tab);
            }
            else
            {
                // Both branches add the same column filter; only the table-backed branch also
                // attaches column sources.
                result.Filter.Add(new FilterCondition(name, HintType.Column));
            }
        }

        private void ProcessAlterTableDrop(HintCollection result, ParserContextDefinition contextDefinition, ObjectName name, BaseAutoCompleteTab tab)
        {
            // A DROP inside ALTER TABLE can name either a column or a constraint, so the filter
            // admits both hint types. Only column sources are attached here.
            result.Filter.Add(new FilterCondition(name, HintType.Column, HintType.Constraint));
            var contextdefinition = contextDefinition.ContextDefinitions[0] as AlterTableContextDefinition;
            if (contextdefinition != null)
            {
                AddColumnHintDataSources(result, tab, contextdefinition.TableName, false);
            }
            result.AddHintProcessor(new AlterColumnProcessor(result));
        }

        /// <summary>
        /// Unlike the other Process methods, this one scans every context definition rather than
        /// only the first. It adds one ParameterHintDataSource for each EXECUTE context that names
        /// a procedure. A null contextDefinition or a null list is tolerated, leaving just the
        /// filter, the processor and the check-box flag.
        /// </summary>
        private void ProcessExecuteParametersList(HintCollection result, ObjectName name, ParserContextDefinition contextDefinition, string indent)
        {
            result.Filter.Add(new FilterCondition(name, HintType.Parameter));
            result.AddHintProcessor(new ExecuteHintProcessor(result, indent));
            if (contextDefinition != null && contextDefinition.ContextDefinitions != null)
            {
                foreach (ContextDefinition item in contextDefinition.ContextDefinitions)
                {
                    ExecuteStatementContextDefinition executeDefinition = item as ExecuteStatementContextDefinition;
                    if (executeDefinition != null && executeDefinition.ProcedureName != null)
                    {
                        result.AddDataSource(new ParameterHintDataSource(this,
                            executeDefinition.ProcedureName));
                    }
                }
            }

            // The check-box flag is set on every call, including when no procedure was found.
            result.ShowCheckBoxForParameters = true;
        }

        private CustomHintDataSource GetKeywordsDataSource(ParserStack parserStack, ParserContextDefinition parserContextDefinition,
            bool withFunctionKeywords, List<int> expectedKeywords, ServerVersion serverVersion)
        {
            var contextDefinitions = parserContextDefinition.ContextDefinitions;
            CustomHintDataSource dataSource = new CustomHintDataSource();
            string[] keywords = null;

            // Only the first context decides whether a fixed list applies. An empty context list,
            // or any context type not listed below, falls through to the grammar-derived keywords.
            if (contextDefinitions.Count > 0)
            {
                switch (contextDefinitions[0].ContextType)
                {
                    case ParserContext.OptionClause:
                        // These are the query hints offered inside an OPTION clause, written in
                        // mixed case and recased later by ConvertKeywordArrayToKeywordCase.
                        keywords = new[]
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

                    case ParserContext.BulkInsertObjectAfterWith:
                        // These are the WITH options offered after the target object of BULK
                        // INSERT.
                        keywords = new[]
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

                    // Both DBCC option contexts share one single-entry list.
                    case ParserContext.DbccCheckFilegroupOption:
                    case ParserContext.DbccCheckTableOption:
                        keywords = new[]
                        {
                            "NOINDEX"
                        };
                        break;

                    // These keywords are offered right after a star in a select list.
                    case ParserContext.AfterAstericks:
                        keywords = new[]
                        {
                            "FROM",
                            "INTO",
                            "COMPUTE"
                        };
                        break;

                    case ParserContext.SetFipsFlagger:
                        keywords = new[]
                        {
                            "OFF"
                        };
                        break;

                    // $ACTION is the only entry offered in the select list of an OUTPUT clause.
                    case ParserContext.OutputClauseDmlSelectList:
                        keywords = new[]
                        {
                            "$ACTION"
                        };
                        break;
                }
            }

            // The grammar helper already receives Options.KeywordCaseType, so only the hard-coded
            // lists need recasing. ToArray turns the helper's result into an array for the loop
            // below.
            if (keywords == null)
            {
                keywords = GrammarParserHelper.GetAllowedKeywords(parserStack, withFunctionKeywords, Options.KeywordCaseType, expectedKeywords, serverVersion).ToArray();
            }
            else
            {
                // Recasing happens in place. It works only because the switch builds a new array
                // on every call; a shared array would carry one case setting into later calls.
                ConvertKeywordArrayToKeywordCase(keywords);
            }

            // Each keyword becomes a KeywordHint tied back to the data source that owns it.
            // Duplicates are not removed.
            foreach (var s in keywords)
            {
                dataSource.Hints.Add(new KeywordHint(s, dataSource));
            }

            return dataSource;
        }

        private void ConvertKeywordArrayToKeywordCase(string[] keywords)
        {
            // Any case type other than Lower or Upper leaves the strings as written. For example,
            // "Hash Group" stays mixed case, becomes "hash group" under Lower and "HASH GROUP"
            // under Upper. The invariant culture keeps the result independent of the user's
            // locale.
            switch (Options.KeywordCaseType)
            {
                case CaseType.Lower:
                    for (int i = 0; i < keywords.Length; i++)
                    {
                        keywords[i] = keywords[i].ToLowerInvariant();
                    }
                    break;

                case CaseType.Upper:
                    for (int i = 0; i < keywords.Length; i++)
                    {
                        keywords[i] = keywords[i].ToUpperInvariant();
                    }
                    break;
            }
        }

        private void GenerateColumnPickerHints(List<DataSourceProcessingStatement> processingStatements, ObjectName enteredParent,
            HintCollection result, ColumnPickerHelperData columnPickerHelperData, bool isManualMode,
            ParserStack parserStack)
        {
            // A new ColumnPickerHelper is built on every call. Only its AliasHints are copied back
            // onto the result after it has generated the hints.
            var columnPickerHelper = new ColumnPickerHelper(this, columnPickerHelperData, isManualMode);
            columnPickerHelper.GenerateColumnPickerHints(processingStatements, enteredParent, parserStack);
            result.AliasHints = columnPickerHelper.AliasHints;
        }

        /// <summary>
        /// Returns the text of the block that contains location, and through baseLocation the
        /// document position where that text starts, so offsets in the string can be mapped back to
        /// the document. A block of up to 110,000 characters is returned whole; a larger one is cut
        /// to a window around location. Without a tab or a GetTextRange handler, the result is
        /// empty and baseLocation is (0,0,0).
        /// </summary>
        public string GetText(object tabKey, Location location, out Location baseLocation)
        {
            var tab = GetTab(tabKey);
            if (tab != null)
            {
                var block = tab.GetBlock(location);
                if (GetTextRange != null)
                {
                    baseLocation = block.BeginLocation;
                    var result = GetTextRange(tabKey, block.BeginLocation, block.EndLocation);
                    if (result.Length > 110 * 1000)
                    {
                        // The queue holds checkpoints already passed by the line walk. It starts
                        // with the block's own start, so a location early in a long block keeps
                        // the window starting at the block's beginning.
                        var currentLocationQueue = new Queue<Location>();
                        currentLocationQueue.Enqueue(baseLocation);
                        // Location positions are absolute, so subtracting bPosition turns them
                        // into indexes into result.
                        int bPosition = baseLocation.Position;
                        var currentLocation = new Location(baseLocation);
                        // This counts characters, not lines, walked since the last checkpoint.
                        int lineNumberTester = 0;

                        StringSplitter strSplitter = new StringSplitter(result);

                        int row = 0;
                        while (true)
                        {
                            // The walk stops once it reaches or passes location. The window runs
                            // from the oldest kept checkpoint to 10,000 characters past the
                            // current line start. The end is clamped to the last index because the
                            // Substring length is end - start + 1.
                            if (currentLocation.CompareTo(location) >= 0)
                            {
                                baseLocation = currentLocationQueue.Peek();
                                int start = baseLocation.Position - bPosition;
                                // Example with 100-character lines: a checkpoint is taken every
                                // 5,000 characters. At location offset 200,000 the queue holds
                                // checkpoints from 105,000 to 200,000, so characters 105,000
                                // through 210,000 are returned, and baseLocation is the checkpoint
                                // at 105,000.
                                int end = currentLocation.Position - bPosition + 10000;
                                if (end >= result.Length)
                                {
                                    end = result.Length - 1;
                                }

                                result = result.Substring(start, end - start + 1);
                                return result;
                            }
                            // A negative value means no line is left. Otherwise the difference
                            // from the previous value is the number of characters the walk
                            // advances for this line.
                            int charIndex = strSplitter.ReadLine();
                            if (charIndex < 0)
                            {
                                break;
                            }

                            int symbolDifference = charIndex - row;
                            row = charIndex;
                            // Both the position and the line are advanced, so that a checkpoint
                            // copied from currentLocation is a complete location usable as
                            // baseLocation.
                            currentLocation.Position = currentLocation.Position + symbolDifference;
                            currentLocation.NextLine();
                            lineNumberTester += symbolDifference;
                            // A checkpoint is taken after every 5,000 or more characters. Because
                            // the oldest is dropped once a 21st is added, the kept text before
                            // location is bounded to roughly 100,000 characters.
                            if (lineNumberTester >= 5000)
                            {
                                // A copy is enqueued because currentLocation keeps being changed
                                // as the walk goes on.
                                currentLocationQueue.Enqueue(new Location(currentLocation));
                                if (currentLocationQueue.Count > 20)
                                {
                                    currentLocationQueue.Dequeue();
                                }

                                lineNumberTester = 0;
                            }
                        }

                        // This is reached when the text runs out before location is passed. The
                        // window is then taken around the end of the walk in the same way.
                        baseLocation = currentLocationQueue.Peek();
                        int start1 = baseLocation.Position - bPosition;
                        int end1 = currentLocation.Position - bPosition + 10000;
                        if (end1 >= result.Length)
                        {
                            end1 = result.Length - 1;
                        }

                        result = result.Substring(start1, end1 - start1 + 1);
                    }

                    return result;
                }
            }

            baseLocation = new Location(0, 0, 0);
            return string.Empty;
        }

        #endregion Pulic Methods and Properties

        #region Private Methods

        private void AddColumnHintDataSources(HintCollection result, BaseAutoCompleteTab tab, ObjectName tableName,
            bool addAsterisk = false)
        {
            if (result == null || tableName == null)
            {
                return;
            }
            // A bare @name with no schema, database or server is treated as a table variable,
            // whose columns come from a VariableColumnDataSource over the collection. The
            // ColumnHintDataSource below is added in every case as well, so @t gets both sources
            // while dbo.Orders gets only the second.
            if (tableName.Name.StartsWith("@", StringComparison.Ordinal) && string.IsNullOrEmpty(tableName.SchemaName) &&
                string.IsNullOrEmpty(tableName.DatabaseName) && string.IsNullOrEmpty(tableName.ServerName))
            {
                result.AddDataSource(new VariableColumnDataSource(result, tableName.Name, addAsterisk));
            }
            var columnDataSource = new ColumnHintDataSource(this, tableName, addAsterisk);
            result.AddDataSource(columnDataSource);
            // When a tab is supplied, it also receives the same column source through
            // AddScriptDataSource; with a null tab only the collection holds it.
            if (tab == null)
                return;
            tab.AddScriptDataSource(columnDataSource);
        }

        private BaseAutoCompleteTab CreateTab(object key)
        {
            // Every tab created here is an AutoCompleteTab2 bound to this instance.
            BaseAutoCompleteTab tab = new AutoCompleteTab2(key, this);
            return tab;
        }

        private SqlObject GetSqlObject(ObjectName objectName, string connectionString, string currentDatabase, SqlTypes types)
        {
            return FindSqlObjectForToolTip(objectName, connectionString, currentDatabase, types);
        }

        #endregion Private Methods

        #region Linked server methods

        internal string ProcessLinkedServerConnection(string currentConnection, ObjectName linkedServerName)
        {
            string serverName = string.Empty;
            // Inputed selects which part of the name holds the server: 0 reads Name, 1 SchemaName,
            // 2 DatabaseName and 3 ServerName, and any other value leaves serverName empty. The
            // chosen part is rewritten in place on linkedServerName, so the caller sees the
            // resolved name. The replacements are case-sensitive, so "(local)" is left unchanged.
            // Example: with Inputed 1, SchemaName ".\SQL1" and COMPUTERNAME set to HOST, the
            // server becomes "HOST\SQL1".
            switch (linkedServerName.Inputed)
            {
                case 0:
                    linkedServerName.Name = linkedServerName.Name.Replace(@".\", Environment.GetEnvironmentVariable("COMPUTERNAME") + "\\");
                    linkedServerName.Name = linkedServerName.Name.Replace("(LOCAL)", Environment.GetEnvironmentVariable("COMPUTERNAME"));
                    serverName = linkedServerName.Name;
                    break;

                case 1:
                    linkedServerName.SchemaName = linkedServerName.SchemaName.Replace(@".\", Environment.GetEnvironmentVariable("COMPUTERNAME") + "\\");
                    linkedServerName.SchemaName = linkedServerName.SchemaName.Replace("(LOCAL)", Environment.GetEnvironmentVariable("COMPUTERNAME"));
                    serverName = linkedServerName.SchemaName;
                    break;

                case 2:
                    linkedServerName.DatabaseName = linkedServerName.DatabaseName.Replace(@".\", Environment.GetEnvironmentVariable("COMPUTERNAME") + "\\");
                    linkedServerName.DatabaseName = linkedServerName.DatabaseName.Replace("(LOCAL)", Environment.GetEnvironmentVariable("COMPUTERNAME"));
                    serverName = linkedServerName.DatabaseName;
                    break;

                case 3:
                    linkedServerName.ServerName = linkedServerName.ServerName.Replace(@".\", Environment.GetEnvironmentVariable("COMPUTERNAME") + "\\");
                    linkedServerName.ServerName = linkedServerName.ServerName.Replace("(LOCAL)", Environment.GetEnvironmentVariable("COMPUTERNAME"));
                    serverName = linkedServerName.ServerName;
                    break;
            }

            var data = DatabaseConnectionManager.GetServerConnectionData(currentConnection);

            // A name that still begins with a backslash gets a leading dot, so "\SQL1" is looked
            // up as ".\SQL1".
            if (serverName.StartsWith(@"\"))
            {
                serverName = "." + serverName;
            }

            // The name is looked up in the server's linked-server map under the "LinkedServer."
            // prefix. A name that is not in the map skips all connection work, and the method
            // returns null. The method returns a connection string only after a test connection
            // succeeds.
            if (data.ServerObjectsHintDataSource.LinkedServers.ContainsKey("LinkedServer." + serverName))
            {
                linkedServerName.IsLinkedServer = true;
                SqlConnectionStringBuilder lsConnectionstringBuilder = null;
                LinkedServerObject lServerObject = null;

                // The first stored entry whose ServerName matches exactly, case included, supplies
                // the credentials. It uses either integrated security, or the stored user name and
                // password with null treated as empty.
                foreach (LinkedServerObject linkedServer in LinkedServers)
                {
                    if (linkedServer.ServerName == serverName)
                    {
                        if (linkedServer.IntegratedSecurity)
                        {
                            lsConnectionstringBuilder = new SqlConnectionStringBuilder { DataSource = serverName, IntegratedSecurity = true };
                        }
                        else
                        {
                            lsConnectionstringBuilder = new SqlConnectionStringBuilder { DataSource = serverName, UserID = linkedServer.UserName ?? string.Empty, Password = linkedServer.Password ?? string.Empty };
                            lsConnectionstringBuilder.IntegratedSecurity = false;
                        }
                        lServerObject = linkedServer;
                        break;
                    }
                }
                // If a stored entry fails the test, it is removed from LinkedServers and the
                // method falls through to return null. A later call for the same server then takes
                // the branch for a server with no stored entry.
                if (lsConnectionstringBuilder != null)
                {
                    //check if connection still is available
                    if (!TestLinkedServerConnection(lsConnectionstringBuilder.ConnectionString))
                    {
                        //remove server name
                        LinkedServers.Remove(lServerObject);

                        //invoke the user and pass from the client and only test
                        if (PromptForUserCred != null)
                        {
                            PromptForUserCred(this, lsConnectionstringBuilder.ConnectionString);
                        }
                    }
                    else
                    {
                        return lsConnectionstringBuilder.ConnectionString;
                    }
                }
                else
                {
                    // With no stored entry, credentials come from NewCredentialsEntered when a
                    // handler exists. If it reports true, the builder uses the pair from the
                    // returned dictionary, the last one enumerated winning when there are several,
                    // and ClearCredentialsForLinkedServer is called. If it reports false, or no
                    // handler is set, integrated security is tried.
                    if (NewCredentialsEntered != null)
                    {
                        Dictionary<string, string> newUserNameAndPassword;

                        if (NewCredentialsEntered(out newUserNameAndPassword))
                        {
                            foreach (var kvp in newUserNameAndPassword)
                            {
                                lsConnectionstringBuilder = new SqlConnectionStringBuilder { DataSource = serverName, UserID = kvp.Key, Password = kvp.Value ?? string.Empty };
                            }
                            ClearCredentialsForLinkedServer();
                        }
                        else
                        {
                            lsConnectionstringBuilder = new SqlConnectionStringBuilder { DataSource = serverName, IntegratedSecurity = true };
                        }
                    }
                    else
                    {
                        lsConnectionstringBuilder = new SqlConnectionStringBuilder { DataSource = serverName, IntegratedSecurity = true };
                    }

                    // Only a builder that passes the test is stored through AddLinkedServerToList,
                    // so the next call finds it in LinkedServers and reuses its credentials.
                    if (TestLinkedServerConnection(lsConnectionstringBuilder.ConnectionString))
                    {
                        //add new linked server if connection is succeded
                        AddLinkedServerToList(lsConnectionstringBuilder);
                        return lsConnectionstringBuilder.ConnectionString;
                    }
                    else
                    {
                        //invoke the user and pass from the client and only test
                        if (PromptForUserCred != null)
                        {
                            PromptForUserCred(this, lsConnectionstringBuilder.ConnectionString);
                        }
                    }
                }
            }
            return null;
        }

        private bool TestLinkedServerConnection(string connString)
        {
            // Opens and disposes a real connection as a reachability and login check, so the call
            // blocks for as long as the connection attempt takes. Only SqlException is caught,
            // logged and turned into false; any other exception propagates to the caller.
            using (SqlConnection conn = new SqlConnection(connString))
            {
                try
                {
                    conn.Open();
                    return true;
                }
                catch (SqlException ex)
                {
                    FormattingLogger.Instance.Exception(ex);
                    return false;
                }
            }
        }

        private void AddLinkedServerToList(SqlConnectionStringBuilder connectionStringBuilder)
        {
            LinkedServerObject lSObject;

            // The tested builder is recorded with only the server name under integrated security,
            // or otherwise with its user name and password. Entries are appended without checking
            // for an existing one for the same server, and the first match in
            // ProcessLinkedServerConnection decides which is used.
            if (connectionStringBuilder.IntegratedSecurity)
            {
                lSObject = new LinkedServerObject(connectionStringBuilder.DataSource);

            }
            else
            {
                lSObject = new LinkedServerObject(connectionStringBuilder.DataSource, connectionStringBuilder.UserID, connectionStringBuilder.Password);
            }

            LinkedServers.Add(lSObject);


        }
        #endregion
    }
}
