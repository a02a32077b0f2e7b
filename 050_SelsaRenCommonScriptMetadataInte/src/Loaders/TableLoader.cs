/*
 * Turns parsed CREATE TABLE, CREATE EXTERNAL TABLE and ALTER TABLE statements into metadata
 * objects in the source's DataObjectsStore. LoadObject dispatches on the root rule. The create
 * path builds a Table, reads its children in statement order, hands column and constraint
 * definitions to the loaders Source returns, adds FileTable or graph columns and constraints, then
 * stores the table. The alter path finds an existing table and applies each clause to it. The
 * TableConstraintLoader registered for TableConstraintRule is suspended around each create
 * statement and each alter clause. The internal static helpers parse filegroup, compression,
 * memory-optimized, versioning and remote archive options without an instance.
 */
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;
using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    /// <summary>
    /// Represents a class that loads table
    /// </summary>
    internal class TableLoader : ObjectLoader
    {
        /// <summary>
        /// Symbol indexes of terminal tokens in the grammar the parse tree comes from. Every case
        /// label and FindToken call in this class matches a node by comparing its Symbol.Index with
        /// one of these, so each value has to agree with that grammar's symbol table. A value that
        /// does not agree makes its branch never run, and no error is reported.
        /// </summary>
        private const int IdentifierToken = 40;
        private const int AddToken = 51;
        private const int AllToken = 67;
        private const int AlterToken = 82;
        private const int AsToken = 156;
        private const int ChangeTrackingToken = 273;
        private const int CheckToken = 283;
        private const int ColumnToken = 309;
        private const int DataConsistencyCheckToken = 428;
        private const int DataSourceToken = 433;
        private const int DefaultToken = 547;
        private const int DisableToken = 577;
        private const int DistributionToken = 584;
        private const int DropToken = 588;
        private const int DurabilityToken = 654;
        private const int EnableToken = 669;
        private const int FileFormatToken = 727;
        private const int FiletableToken = 736;
        private const int FiletableCollateToken = 737;
        private const int FiletableDirectoryToken = 738;
        private const int FiletableFullPathUniqueNameToken = 739;
        private const int FiletableNamespaceToken = 740;
        private const int FiletablePrimaryKeyNameToken = 741;
        private const int FiletableStreamIdUniqueNameToken = 742;
        private const int HistoryTableToken = 822;
        private const int InboundToken = 845;
        private const int LocationToken = 926;
        private const int MemoryOptimizedToken = 982;
        private const int MigrationStateToken = 992;
        private const int NocheckToken = 1043;
        private const int ObjectNameToken = 1076;
        private const int OffToken = 1078;
        private const int OnToken = 1090;
        private const int OutboundToken = 1113;
        private const int PausedToken = 1140;
        private const int RejectSampleValueToken = 1238;
        private const int RejectTypeToken = 1239;
        private const int RejectValueToken = 1240;
        private const int SchemaAndDataToken = 1319;
        private const int SchemaNameToken = 1320;
        private const int SchemaOnlyToken = 1325;
        private const int SetToken = 1368;
        private const int SystemVersioningToken = 1468;
        private const int ToToken = 1491;
        private const int TriggerToken = 1510;
        private const int WithToken = 1594;

        /// <summary>
        /// Symbol indexes of nonterminal rules in the same grammar. Some of them are also keys for
        /// Source.GetLoaderForToken. TableConstraintRule, for instance, is how this class reaches
        /// the constraint loader that it suspends, resumes and configures.
        /// </summary>
        private const int TableConstraintWithColumnRule = 1734;
        private const int AlterTableAddOptionRule = 1735;
        private const int AlterTableClauseRule = 1736;
        private const int AlterTableDropOptionRule = 1737;
        private const int AlterTableDropOptionListRule = 1738;
        private const int AlterTableStatementRule = 1739;
        private const int LockEscalationOptionRule = 1770;
        private const int ComputedColumnDefinitionRule = 1896;
        private const int CreateExternalTableStatementRule = 1953;
        private const int CreateTableStatementRule = 2002;
        private const int DataCompressionOptionRule = 2014;
        private const int ExternalTableOptionRule = 2224;
        private const int ExternalTableOptionListRule = 2225;
        private const int ExternalTableRejectOptionRule = 2226;
        private const int FilestreamOnRule = 2236;
        private const int FiletableOptionClauseRule = 2239;
        private const int TableOptionOnRule = 2288;
        private const int MemoryOptimizedOptionRule = 2365;
        private const int MigrationStateSwitchRule = 2378;
        private const int GraphTableRule = 2389;
        private const int DataCompressionLevelRule = 2393;
        private const int SimpleIdRule = 2398;
        private const int IdRule = 2399;
        private const int ColumnNameRule = 2402;
        private const int LobStorageClauseRule = 2408;
        private const int OnFileGroupOrPartitionSchemeRule = 2409;
        private const int OnOffRule = 2410;
        private const int PartitionsParameterRule = 2442;
        private const int RemoteDataArchiveOptionRule = 2508;
        private const int SystemVersioningOnOffRule = 2636;
        private const int SystemVersioningOptionRule = 2637;
        private const int VersioningParamRule = 2638;
        private const int SystemVersioningParametersRule = 2639;
        private const int AlterColumnRule = 2642;
        private const int AlterTableConstraintListRule = 2643;
        private const int ColumnDefinitionRule = 2645;
        private const int ColumnListRule = 2648;
        private const int ColumnSetDefinitionRule = 2649;
        private const int TableConstraintRule = 2653;
        private const int TableOptionRule = 2662;
        private const int TableOptionClauseRule = 2671;
        private const int RemoteDataArchiveArchiveUsingRule = 2678;
        private const int RemoteDataArchiveFilterPredicateClauseRule = 2679;
        private const int FilterPredicateRule = 2680;
        private const int RemoteDataArchiveMigrationRule = 2681;
        private const int CheckConstraintRule = 2683;

        public TableLoader(MetadataSource source) : base(source)
        {
        }

        /// <summary>
        /// Only three root rules are handled. A create statement and an external create share one
        /// path, which differs only in the external flag. The third is an alter statement. Any
        /// other root index falls through the switch and is ignored, and no error is recorded.
        /// </summary>
        public override void LoadObject(NonterminalToken root)
        {
            switch (root.Symbol.Index)
            {
                case CreateTableStatementRule:
                    LoadCreateObject(root, false);
                    break;
                case AlterTableStatementRule:
                    LoadAlterObject(root);
                    break;
                case CreateExternalTableStatementRule:
                    LoadCreateObject(root, true);
                    break;
            }
        }

        /// <summary>
        /// The children are walked in order, and the table is resolved only when the SimpleIdRule
        /// child is reached. Only clauses that come after the name are applied; a clause seen while
        /// alteredTable is still null is skipped.
        /// </summary>
        private void LoadAlterObject(NonterminalToken root)
        {
            Table alteredTable = null;

            for (int i = 0; i < root.Tokens.Length; i++)
            {
                switch (root.Tokens[i].Symbol.Index)
                {
                    case AlterTableClauseRule:
                        // When a constraint loader is registered it is suspended for one clause
                        // only and resumed right after, so the flag is false again before the next
                        // child or the next statement.
                        if (alteredTable != null)
                        {
                            // suspend for table constraints
                            ILoader constraintLoader;
                            Source.GetLoaderForToken(TableConstraintRule, out constraintLoader);
                            if (constraintLoader != null) ((TableConstraintLoader)constraintLoader).Suspended = true;

                            ParseAlterTableClause(root.Tokens[i] as NonterminalToken, alteredTable);

                            // resume
                            if (constraintLoader != null) ((TableConstraintLoader)constraintLoader).Suspended = false;
                        }
                        break;
                    // The lookup goes through FindObjectWithDefaultSchema, so a name without a
                    // schema part can still match. When nothing is found an error is recorded and
                    // alteredTable stays null, which turns every later clause of this statement
                    // into a no-op.
                    case SimpleIdRule:                    
                        var tableName = ObjectName.GetObjectName(root.Tokens[i]);
                        alteredTable = Source.DataObjectsStore.FindObjectWithDefaultSchema(SqlTypes.Table, tableName.SchemaName, tableName.Name) as Table;
                        if (alteredTable == null)
                        {
                            Source.DataObjectsStore.SaveError($"Alter operation ignored for the object ({SqlTypes.Table}) ‘{tableName.SchemaName}.{tableName.Name}’");
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// The constraint loader is suspended from the start and resumed on every return path,
        /// before the table reaches AddDataObject. Children are read in statement order, so a later
        /// ON clause or option overwrites the value an earlier one set.
        /// </summary>
        private void LoadCreateObject(NonterminalToken root, bool isExternalTable)
        {
            // disable record processing because of column constraints
            ILoader loader;
            Source.GetLoaderForToken(TableConstraintRule, out loader);
            if (loader != null) ((TableConstraintLoader)loader).Suspended = true;

            // DefaultFileGroupName starts as the store's default filegroup. It is replaced only if
            // an ON clause is found among the children.
            var table = new Table(Source.DataObjectsStore);
            table.DefaultFileGroupName = Source.DataObjectsStore.GetDefaultFilegroup().Name;
            // The table name is the first SimpleIdRule in the statement. Without it the table is
            // not created, and the constraint loader is resumed before returning.
            var simpleIdToken = ParsedTreeHelper.FindToken(root, SimpleIdRule, false);
            if (simpleIdToken == null)
            {
                // if this happens it denotes a coding error
                if (loader != null) ((TableConstraintLoader)loader).Suspended = false;
                return;
            }

            // The Id is assigned before any child is parsed, because the column and constraint
            // loaders and the FileTable and graph helpers all read table.Id to link their objects
            // to this table.
            int tableId = GetNextId();
            var tableName = ObjectName.GetObjectName(simpleIdToken);
            table.Id = tableId;
            table.Name = tableName.Name;
            table.SchemaName = tableName.SchemaName;
            table.IsExternal = isExternalTable;

            for (int i = 0; i < root.Tokens.Length; i++)
            {
                switch (root.Tokens[i].Symbol.Index)
                {
                    // Columns, computed columns, column sets and table-level constraints are all
                    // passed on to their own loaders by ParseColumnList.
                    case ColumnListRule:
                        ParseColumnList(root.Tokens[i].AsNonterminal, table);                        
                        break;
                    // Once the ON clause is parsed, DataSpaceName is copied into
                    // DefaultFileGroupName so the two agree. For ON DEFAULT both become the
                    // store's default filegroup name.
                    case OnFileGroupOrPartitionSchemeRule:
                        ParseFileGroupPartitionsClause(root.Tokens[i].AsNonterminal, table, Source);
                        table.DefaultFileGroupName = table.DataSpaceName;
                        break;
                    // Three searches are tried in turn. First, TableOptionClauseRule nodes are
                    // looked for with TableOptionRule in the rule list, and each one found is
                    // parsed as an option clause. Otherwise TableOptionRule nodes are parsed one
                    // by one. Only when neither kind exists is a GraphTableRule looked for, and
                    // then just the first one found is used.
                    case TableOptionClauseRule:
                        List<int> parserRuleList = new List<int>();
                        parserRuleList.Add(TableOptionRule);
                        var memoryOptimizedClauses = ParsedTreeHelper.FindTokens(root.Tokens[i].AsNonterminal, TableOptionClauseRule, parserRuleList, null);
                        if (memoryOptimizedClauses != null && memoryOptimizedClauses.Count > 0)
                        {
                            foreach (NonterminalToken memoryOptimizedClause in memoryOptimizedClauses)
                            {
                                ParseTableExtraOption(memoryOptimizedClause, table);
                            }
                        }
                        else
                        {
                            var tableOptionClauses = ParsedTreeHelper.FindTokens(root.Tokens[i].AsNonterminal, TableOptionRule, null, null);
                            if (tableOptionClauses == null || tableOptionClauses.Count == 0)
                            {
                                tableOptionClauses = ParsedTreeHelper.FindTokens(root.Tokens[i].AsNonterminal, GraphTableRule, null, null);
                                if (tableOptionClauses != null && tableOptionClauses.Count > 0)
                                {
                                    ParseGraphTable(tableOptionClauses[0].AsNonterminal, table);
                                }
                            }
                            else
                            {
                                foreach (NonterminalToken tableOptionClause in tableOptionClauses)
                                {
                                    ParseTableExtraOption(tableOptionClause, table);
                                }
                            }
                        }
                        break;
                    // An AS keyword marks a FileTable only when the next non-comment token is the
                    // FILETABLE keyword; any other AS leaves IsFiletable false. This is an
                    // assignment, so a later AS in the same statement replaces the earlier result.
                    case AsToken:
                        var tmpToken1 = root.Tokens[i].NextNonComment();
                        table.IsFiletable = tmpToken1 != null && tmpToken1.Symbol.Index == FiletableToken;
                        break;
                    // FiletableOptionClauseRule nodes are collected with that same rule in the
                    // rule list. Each is passed to ParseFiletableExtraOption, which reads the
                    // collation, the directory and the key names.
                    case FiletableOptionClauseRule:
                        List<int> sql1001ParserRuleList = new List<int>();
                        sql1001ParserRuleList.Add(FiletableOptionClauseRule);

                        var fileTableOptionClauses = ParsedTreeHelper.FindTokens(root.Tokens[i].AsNonterminal, FiletableOptionClauseRule, sql1001ParserRuleList, null);
                        foreach (NonterminalToken fileTableOptionClause in fileTableOptionClauses)
                        {
                            ParseFiletableExtraOption(fileTableOptionClause, table);
                        }
                        break;
                    case ExternalTableOptionListRule:
                        ParseExternalTableOptionList(root.Tokens[i].AsNonterminal, table);
                        break;
                    case GraphTableRule:
                        ParseGraphTable(root.Tokens[i].AsNonterminal, table);
                        break;
                }
            }

            // The FileTable system columns and constraints are added only after the whole
            // statement is read. ApplyColumnFlags reads FiletableCollate, and AddFileTableColumns
            // reads the key names, and both are set by the option clause.
            if (table.IsFiletable)
            {
                AddFileTableColumns(table);
            }

            // create table is work only on create
            if (loader != null) ((TableConstraintLoader)loader).Suspended = false;
            
            // The table is stored after its synthesized columns; AddFileTableColumn and
            // AddGraphTableColumn have already stored theirs under table.Id.
            Source.DataObjectsStore.AddDataObject(table);

            // When the LOB data space name is empty, the Ids of all columns now stored under
            // table.Id are copied into CreateColumnsIds. The store is read after AddDataObject, so
            // columns added during the parse are included.
            if (table.LobDataSpaceName == string.Empty)
                foreach (var column in Source.DataObjectsStore.FindAllSubObjects(SqlTypes.TableColumn, table.Id))
                    table.CreateColumnsIds.Add(column.Id);
        }

        /// <summary>
        /// Both FILESTREAM_ON and the LOB storage clause go through GetFileStreamName. Either one
        /// gets null when no filegroup token is present, and the default filegroup name for
        /// DEFAULT.
        /// </summary>
        private void ParseTableExtraOption(NonterminalToken tableOptionClause, Table table)
        {
            for (int i = 0; i < tableOptionClause.Tokens.Length; i++)
            {
                switch (tableOptionClause.Tokens[i].Symbol.Index)
                {
                    case FilestreamOnRule:
                        string fgName = GetFileStreamName(tableOptionClause.Tokens[i].AsNonterminal, Source);
                        table.FilestreamDataSpaceName = fgName;
                        break;
                    case LobStorageClauseRule:
                        string lobFgName = GetFileStreamName(tableOptionClause.Tokens[i].AsNonterminal, Source);
                        table.LobDataSpaceName = lobFgName;
                        break;
                    case DataCompressionOptionRule:
                        ParseDataCompressions(tableOptionClause.Tokens[i].AsNonterminal, table, Source);
                        break;
                    case MemoryOptimizedOptionRule:
                        ParseMemoryOptimizedOptionList(tableOptionClause.Tokens[i].AsNonterminal, table, Source);
                        break;
                    case SystemVersioningOptionRule:
                        ParseVersioningdOptionList(tableOptionClause.Tokens[i].AsNonterminal, table, Source);
                        break;
                    case RemoteDataArchiveOptionRule:
                        ParseRemoteDataArchieveOptionList(tableOptionClause.Tokens[i].AsNonterminal, table, Source);
                        break;
                    // A table option ON clause may wrap a graph marker. The graph columns are
                    // added only when a GraphTableRule is found inside it.
                    case TableOptionOnRule:
                        Token graphToken = ParsedTreeHelper.FindToken(tableOptionClause.Tokens[i].AsNonterminal, GraphTableRule);
                        if (graphToken != null)
                            ParseGraphTable(graphToken.AsNonterminal, table);
                        break;
                }
            }
        }

        private void ParseFiletableExtraOption(NonterminalToken fileTableOptionClause, Table table)
        {
            for (int i = 0; i < fileTableOptionClause.Tokens.Length; i++)
            {
                switch (fileTableOptionClause.Tokens[i].Symbol.Index)
                {
                    case FiletableOptionClauseRule:
                        // Collation and directory are assigned on every pass and become null when
                        // their option is absent. The three key names below are set only when
                        // present and otherwise keep any earlier value. The directory goes through
                        // ExtractQuoteString; the other names go through UnquoteObjectName.
                        Token collateToken = GetValueToken(ParsedTreeHelper.FindToken(fileTableOptionClause.Tokens[i].AsNonterminal, FiletableCollateToken));
                        table.FiletableCollate = collateToken != null ? StringHelper.UnquoteObjectName(collateToken.Text) : null;

                        Token directoryToken = GetValueToken(ParsedTreeHelper.FindToken(fileTableOptionClause.Tokens[i].AsNonterminal, FiletableDirectoryToken));
                        table.FiletableDirectory = directoryToken != null ? StringHelper.ExtractQuoteString(directoryToken.Text) : null;

                        Token pkToken = GetValueToken(ParsedTreeHelper.FindToken(fileTableOptionClause.Tokens[i].AsNonterminal, FiletablePrimaryKeyNameToken));
                        if (pkToken != null)
                        {
                            table.FileTablePrimaryKeyName = StringHelper.UnquoteObjectName(pkToken.Text);
                        }

                        Token streamIdToken = GetValueToken(ParsedTreeHelper.FindToken(fileTableOptionClause.Tokens[i].AsNonterminal, FiletableStreamIdUniqueNameToken));
                        if (streamIdToken != null)
                        {
                            table.FileTableStreamIdUniqueName = StringHelper.UnquoteObjectName(streamIdToken.Text);
                        }

                        Token fullPathToken = GetValueToken(ParsedTreeHelper.FindToken(fileTableOptionClause.Tokens[i].AsNonterminal, FiletableFullPathUniqueNameToken));
                        if (fullPathToken != null)
                        {
                            table.FileTableFullPathUniqueName = StringHelper.UnquoteObjectName(fullPathToken.Text);
                        }

                        break;
                    // As in the create statement, the ON clause sets the data space and then makes
                    // DefaultFileGroupName match it.
                    case OnFileGroupOrPartitionSchemeRule:
                        ParseFileGroupPartitionsClause(fileTableOptionClause.Tokens[i].AsNonterminal, table, Source);
                        table.DefaultFileGroupName = table.DataSpaceName;
                        break;
                }
            }
        }

        /// <summary>
        /// Starts from an option keyword token and calls ParsedTreeHelper.GetNextToken twice,
        /// passing over the token between the keyword and its value. Returns null for a null
        /// keyword or when either step finds no token.
        /// </summary>
        private static Token GetValueToken(Token varToken)
        {
            if (varToken == null)
                return null;

            var tmpToken = ParsedTreeHelper.GetNextToken(varToken);
            if (tmpToken == null)
                return null;

            return ParsedTreeHelper.GetNextToken(tmpToken);
        }

        /// <summary>
        /// For each ExternalTableOptionRule, the first non-comment child tells which option it is.
        /// The token two steps after that child is taken as the option's value.
        /// </summary>
        private void ParseExternalTableOptionList(NonterminalToken optionList, Table table)
        {
            List<int> ruleList = new List<int> { ExternalTableOptionRule };
            var options = ParsedTreeHelper.FindTokens(optionList, ruleList, null, ruleList);
            foreach (var option in options)
            {
                // Terminal tokens in the found list are skipped; only nonterminal option nodes are
                // read.
                if (option is NonterminalToken)
                {
                    Token firstToken = ParsedTreeHelper.GetFirstChildSkipComments(option as NonterminalToken);
                    Token valueToken = ParsedTreeHelper.GetNextToken(ParsedTreeHelper.GetNextToken(firstToken));

                    switch (firstToken.Symbol.Index)
                    {
                        // The string-valued options strip comments from the value text and then
                        // pass it through ExtractQuoteString before storing it.
                        case LocationToken:
                            // N'location'
                            table.Location = StringHelper.ExtractQuoteString(ParsedTreeHelper.GetTextWithoutComment(valueToken));
                            break;
                        case DataSourceToken:
                            table.DataSourceName = StringHelper.ExtractQuoteString(ParsedTreeHelper.GetTextWithoutComment(valueToken));
                            break;
                        case FileFormatToken:
                            table.FileFormatName = StringHelper.ExtractQuoteString(ParsedTreeHelper.GetTextWithoutComment(valueToken));
                            break;
                        case SchemaNameToken:
                            table.RemoteSchemaName = StringHelper.ExtractQuoteString(ParsedTreeHelper.GetTextWithoutComment(valueToken));
                            break;
                        case ObjectNameToken:
                            table.RemoteObjectName = StringHelper.ExtractQuoteString(ParsedTreeHelper.GetTextWithoutComment(valueToken));
                            break;
                        // DISTRIBUTION is the exception: it stores the raw Text of the value
                        // token, without removing comments or quotes.
                        case DistributionToken:
                            table.DistributionType = valueToken.Text;
                            break;
                        case ExternalTableRejectOptionRule:
                            // For a reject option the first child is the nested reject option
                            // nonterminal.
                            ParseExternalTableRejectOption(firstToken as NonterminalToken, table);
                            break;
                    }

                }
            }
        }

        /// <summary>
        /// A reject option has the same layout: keyword, then the value two tokens later. A first
        /// token that is none of the three reject keywords leaves the table unchanged.
        /// </summary>
        private void ParseExternalTableRejectOption(NonterminalToken rejectOption, Table table)
        {
            Token firstToken = ParsedTreeHelper.GetFirstChildSkipComments(rejectOption);
            Token valueToken = ParsedTreeHelper.GetNextToken(ParsedTreeHelper.GetNextToken(firstToken));

            if (firstToken.Symbol.Index == RejectTypeToken)
                table.RejectType = StringHelper.ExtractQuoteString(ParsedTreeHelper.GetTextWithoutComment(valueToken));
            else if (firstToken.Symbol.Index == RejectValueToken)
                table.RejectValue = StringHelper.ExtractQuoteString(ParsedTreeHelper.GetTextWithoutComment(valueToken));
            else if (firstToken.Symbol.Index == RejectSampleValueToken)
                table.RejectSampleValue = StringHelper.ExtractQuoteString(ParsedTreeHelper.GetTextWithoutComment(valueToken));
        }

        /// <summary>
        /// Compares the symbol index of the graph rule's first child with two local literal
        /// indices: one marks an edge, the other a node, and anything else changes nothing. An edge
        /// gets eight system columns and a node two. All are made by AddGraphTableColumn with
        /// ColumnFlags.None, so none of them is nullable, padded or collated.
        /// </summary>
        private void ParseGraphTable(NonterminalToken root, Table table)
        {
            var graphRootToken = ((Token)root).AsNonterminal.Tokens[0];
            
            int sql110ParserGRAPH_EDGE_ID_TOKEN = 659;
            if (graphRootToken.Symbol.Index == sql110ParserGRAPH_EDGE_ID_TOKEN)
            {
                table.IsEdge = true;
                // Each base name gets a suffix from GetUniqName that depends on the clock and a
                // running counter. The stored column names are therefore never the bare base
                // names, and code that looks these columns up by name must allow for that.
                AddGraphTableColumn(table, GetUniqName(table, "graph_id"), "bigint", ColumnFlags.None);
                AddGraphTableColumn(table, GetUniqName(table, "$edge_id"), "nvarchar(1000)", ColumnFlags.None);
                AddGraphTableColumn(table, GetUniqName(table, "from_obj_id"), "int", ColumnFlags.None);
                AddGraphTableColumn(table, GetUniqName(table, "from_id"), "bigint", ColumnFlags.None);
                AddGraphTableColumn(table, GetUniqName(table, "$from_id"), "nvarchar(1000)", ColumnFlags.None);
                AddGraphTableColumn(table, GetUniqName(table, "to_obj_id"), "int", ColumnFlags.None);
                AddGraphTableColumn(table, GetUniqName(table, "to_id"), "bigint", ColumnFlags.None);
                AddGraphTableColumn(table, GetUniqName(table, "$to_id"), "nvarchar(1000)", ColumnFlags.None);
            }

            int sql110ParserGRAPH_NODE_ID_TOKEN = 1045;
            if (graphRootToken.Symbol.Index == sql110ParserGRAPH_NODE_ID_TOKEN)
            {
                table.IsNode = true;
                AddGraphTableColumn(table, GetUniqName(table, "graph_id"), "bigint", ColumnFlags.None);
                AddGraphTableColumn(table, GetUniqName(table, "$node_id"), "nvarchar(1000)", ColumnFlags.None);
            }
        }

        /// <summary>
        /// Appends two hexadecimal numbers to p. The first is a fresh DateTime.Now.Ticks times the
        /// low byte of p's first character, plus the counter. The second is another tick reading
        /// times the low byte of the last character, plus the counter advanced once more. For p =
        /// "graph_id" the bytes are 103 and 100, giving graph_id_, hex(ticks*103 + c), then
        /// hex(ticks*100 + c + 1). An empty p makes the indexing throw.
        /// </summary>
        private string GetUniqName(Table table, string p)
        {
            long ltime1 = DateTime.Now.Ticks * (byte)(p[0]);
            long uniqCounter = s_uniqCounter++;
            long ltime2 = ltime1 + uniqCounter;

            long rtime1 = DateTime.Now.Ticks * (byte)(p[p.Length - 1]);
            long rtime2 = s_uniqCounter++;
            long rtime = rtime1 + rtime2;

            string result = string.Format(CultureInfo.InvariantCulture, "{0}_{1}{2}", p, ltime2.ToString("X"), rtime.ToString("X"));
            return result;
        }

        /// <summary>
        /// Shared by every TableLoader instance and seeded from the clock when the type is
        /// initialized. Each GetUniqName call advances it by two.
        /// </summary>
        private static long s_uniqCounter = DateTime.Now.Ticks;

        /// <summary>
        /// Bit flags for a synthesized column. They combine with |, as for the file_stream column,
        /// and ApplyColumnFlags turns each bit into the matching TableColumn property.
        /// </summary>
        [Flags]
        private enum ColumnFlags
        {
            None        = 0x00,
            Collated    = 0x01,        
            Nullable    = 0x02, 
            AnsiPadded  = 0x04,       
            RowGuidCol  = 0x08,
            Filestream  = 0x10
        }

        /// <summary>
        /// Columns are created first, in a fixed order. Column Ids come from table.GetNextColumnId
        /// in call order, and the constraints below find these columns by name and use their Ids.
        /// </summary>
        private void AddFileTableColumns(Table table)
        {
            AddFileTableColumn(table, "stream_id", "uniqueidentifier", ColumnFlags.RowGuidCol);
            AddFileTableColumn(table, "file_stream", "varbinary(max)", ColumnFlags.Nullable | ColumnFlags.AnsiPadded | ColumnFlags.Filestream);
            AddFileTableColumn(table, "name", "nvarchar(255)", ColumnFlags.Collated | ColumnFlags.AnsiPadded);
            string pathLocatorColumnName = "path_locator";
            AddFileTableColumn(table, pathLocatorColumnName, "hierarchyid", ColumnFlags.None);
            // The computed columns go between path_locator and creation_time, which makes
            // parent_path_locator the fifth column created here.
            AddFileTableComputedColumns(table);
            AddFileTableColumn(table, "creation_time", "datetimeoffset(7)", ColumnFlags.None);
            AddFileTableColumn(table, "last_write_time", "datetimeoffset(7)", ColumnFlags.None);
            AddFileTableColumn(table, "last_access_time", "datetimeoffset(7)", ColumnFlags.Nullable);
            AddFileTableAttributeColumns(table);

            // The primary key, like the two unique constraints below, is created only when the
            // FileTable options named it. Each gets an object Id from GeneratingHelper and an
            // IndexId from GetNextId, and is stored. AddIndexColumn then attaches its key columns
            // by name under that IndexId.
            if (!string.IsNullOrEmpty(table.FileTablePrimaryKeyName))
            {
                var pkConstraint = new IndexConstraint(Source.DataObjectsStore);
                pkConstraint.Id = GeneratingHelper.GetNextId(SqlTypes.Object);
                pkConstraint.ParentTableId = table.Id;
                pkConstraint.IndexId = GetNextId();
                pkConstraint.IsPrimaryKey = true;
                pkConstraint.Name = table.FileTablePrimaryKeyName;
                pkConstraint.IsClustered = false;
                Source.DataObjectsStore.AddDataObject(pkConstraint);
                AddIndexColumn(pathLocatorColumnName, pkConstraint, 1);
            }

            if (!string.IsNullOrEmpty(table.FileTableStreamIdUniqueName))
            {
                var uqConstraint = new IndexConstraint(Source.DataObjectsStore);
                uqConstraint.Id = GeneratingHelper.GetNextId(SqlTypes.Object);
                uqConstraint.ParentTableId = table.Id;
                uqConstraint.IndexId = GetNextId();
                uqConstraint.IsUnique = true;
                uqConstraint.IsUniqueConstraint = true;
                uqConstraint.IsClustered = false;
                uqConstraint.Name = table.FileTableStreamIdUniqueName;
                Source.DataObjectsStore.AddDataObject(uqConstraint);
                AddIndexColumn("stream_id", uqConstraint, 1);
            }

            if (!string.IsNullOrEmpty(table.FileTableFullPathUniqueName))
            {
                var uq2Constraint = new IndexConstraint(Source.DataObjectsStore);
                uq2Constraint.Id = GeneratingHelper.GetNextId(SqlTypes.Object);
                uq2Constraint.ParentTableId = table.Id;
                uq2Constraint.IndexId = GetNextId();
                uq2Constraint.IsUnique = true;
                uq2Constraint.IsUniqueConstraint = true;
                uq2Constraint.IsClustered = false;
                uq2Constraint.Name = table.FileTableFullPathUniqueName;
                Source.DataObjectsStore.AddDataObject(uq2Constraint);
                // The full-path unique key spans two columns, ordered by KeyOrdinal 1 and 2.
                AddIndexColumn("parent_path_locator", uq2Constraint, 1);
                AddIndexColumn("name", uq2Constraint, 2);
            }

            // The four fixed CHECK definitions are stored as text. Through checkNumber, only the
            // first gets IsNotTrusted and IsNotForReplication set to false; the other three get
            // both set to true.
            int checkNumber = 0;
            var systemCheckConstraints = new List<string>
            {
                "/*IsFilenameValid*/ (isfilenamevalid([name])=(1))",
                "/*CheckValidAttributes*/ (filetable_check_valid_attributes(CONVERT([varbinary](892),[path_locator],0),[is_directory],case when [file_stream] IS NULL then (1) else (0) end)=(1))",
                "/*ParentsAreDirectories*/ (filetable_parents_are_directories((357576312),CONVERT([varbinary](892),[path_locator],0),[is_directory])=(1))",
                "/*LockAllDescendants*/ (filetable_lock_all_descendants((357576312),(373576369),[name],CONVERT([varbinary](892),[path_locator],0))=(1))"
            };

            foreach (string systemCheckConstraint in systemCheckConstraints)
            {
                var ckConstraint = new CheckConstraint(Source.DataObjectsStore);
                ckConstraint.Id = GeneratingHelper.GetNextId(SqlTypes.Object);
                ckConstraint.ParentTableId = table.Id;
                // The system name is built from the CK prefix, the table name and the constraint's
                // own Id, which is why the Id is assigned before the name.
                ckConstraint.Name = GeneratingHelper.GenerateSystemName("CK", table.Name, ckConstraint.Id);
                ckConstraint.Definition = systemCheckConstraint;
                ckConstraint.IsNotTrusted = checkNumber != 0;
                ckConstraint.IsNotForReplication = checkNumber != 0;
                Source.DataObjectsStore.AddDataObject(ckConstraint);
                checkNumber++;
            }
            
            // Adds one DEFAULT constraint per listed column. Each column is found by name under
            // table.Id, and its Id becomes ParentColumnId. colDef.Id is read without a null check,
            // so every key here must name a column created above.
            foreach (KeyValuePair<string, string> sysDefaultConstraint in new Dictionary<string, string>
            {
                {   "stream_id",
                    "(newsequentialid())" },
                {   "path_locator",
                    "(convert(hierarchyid, '/' + " +
                            "    convert(varchar(20), convert(bigint, substring(convert(binary(16), newid()), 1, 6))) + '.' + " +
                            "    convert(varchar(20), convert(bigint, substring(convert(binary(16), newid()), 7, 6))) + '.' + " +
                            "    convert(varchar(20), convert(bigint, substring(convert(binary(16), newid()), 13, 4))) + '/'))" },
                {   "creation_time",
                    "(sysdatetimeoffset())" },
                {   "last_write_time",
                    "(sysdatetimeoffset())" },
                {   "last_access_time",
                    "(sysdatetimeoffset())" },          
                {
                    "is_directory",
                    "((0))"
                },
                {
                    "is_offline",
                    "((0))"
                },
                {
                    "is_hidden",
                    "((0))"
                },
                {
                    "is_readonly",
                    "((0))"
                },
                {
                    "is_archive",
                    "((1))"
                },
                {
                    "is_system",
                    "((0))"
                },
                {
                    "is_temporary",
                    "((0))"
                }
            })
            {
                var dfConstraint = new DefaultConstraint(Source.DataObjectsStore);
                dfConstraint.Id = GeneratingHelper.GetNextId(SqlTypes.Object);
                dfConstraint.ParentTableId = table.Id;
                dfConstraint.Name = GeneratingHelper.GenerateSystemName("DF", table.Name, sysDefaultConstraint.Key, dfConstraint.Id);
                var colDef = Source.DataObjectsStore.FindSubObject(SqlTypes.TableColumn, table.Id, sysDefaultConstraint.Key);
                dfConstraint.ParentColumnId = colDef.Id;
                dfConstraint.Definition = sysDefaultConstraint.Value;
                Source.DataObjectsStore.AddDataObject(dfConstraint);
            }

            // Adds a foreign key from the table to itself. Its name is built from
            // parent_path_locator, and the referenced column is path_locator, given by name. The
            // referencing column is given by the literal position 5, the place parent_path_locator
            // holds in the creation order above.
            var fkConstraint = new ForeignKey(Source.DataObjectsStore);
            fkConstraint.Id = GeneratingHelper.GetNextId(SqlTypes.Object);
            fkConstraint.Table = new ObjectName { Name = table.Name, SchemaName = table.SchemaName };
            fkConstraint.ReferencingTableId = table.Id;
            fkConstraint.ReferencingTableId = table.Id;
            fkConstraint.Name = GeneratingHelper.GenerateSystemName("FK", table.Name, "parent_path_locator", fkConstraint.Id);
            fkConstraint.ReferencedColumns.Add(pathLocatorColumnName);
            fkConstraint.ReferencingColumns.Add(5);
            Source.DataObjectsStore.AddDataObject(fkConstraint);
        }

        /// <summary>
        /// The seven bit attribute columns use ColumnFlags.None and so are not nullable. Their
        /// values come from the DEFAULT constraints added in AddFileTableColumns.
        /// </summary>
        private void AddFileTableAttributeColumns(Table table)
        {
            AddFileTableColumn(table, "is_directory", "bit", ColumnFlags.None);
            AddFileTableColumn(table, "is_offline", "bit", ColumnFlags.None);
            AddFileTableColumn(table, "is_hidden", "bit", ColumnFlags.None);
            AddFileTableColumn(table, "is_readonly", "bit", ColumnFlags.None);
            AddFileTableColumn(table, "is_archive", "bit", ColumnFlags.None);
            AddFileTableColumn(table, "is_system", "bit", ColumnFlags.None);
            AddFileTableColumn(table, "is_temporary", "bit", ColumnFlags.None);
        }

        /// <summary>
        /// Each of these columns is given a defining expression, so AddFileTableColumn marks it as
        /// persisted and as using the database collation.
        /// </summary>
        private void AddFileTableComputedColumns(Table table)
        {
            AddFileTableColumn(table, "parent_path_locator", "hierarchyid", "(case when [path_locator].[GetLevel]()=(1) then NULL else [path_locator].[GetAncestor]((1)) end)", ColumnFlags.Nullable);
            AddFileTableColumn(table, "file_type", "nvarchar(510)", "(getfileextension([name]))", ColumnFlags.Collated | ColumnFlags.Nullable | ColumnFlags.AnsiPadded);
            AddFileTableColumn(table, "cached_file_size", "bigint", "(datalength(file_stream))", ColumnFlags.Nullable);
        }

        /// <summary>
        /// Overload for a plain column. It passes a null definition, which keeps the
        /// computed-column settings off.
        /// </summary>
        private void AddFileTableColumn(Table table, string columnName, string typeName, ColumnFlags columnFlags)
        {
            AddFileTableColumn(table, columnName, typeName, null, columnFlags);            
        }

        /// <summary>
        /// InitializeColumnDefinition runs first, so the values assigned after it take effect over
        /// whatever it sets. The type name is resolved through SqlDataType.GetSqlDataType, and the
        /// flags are applied before the computed settings. The column is stored last.
        /// </summary>
        private void AddFileTableColumn(Table table, string columnName, string typeName, string computedDefinition, ColumnFlags columnFlags)
        {
            var tblColumn = new TableColumn(Source.DataObjectsStore);
            tblColumn.InitializeColumnDefinition();
            tblColumn.TableId = table.Id;
            tblColumn.Id = table.GetNextColumnId();

            tblColumn.Name = columnName;
            tblColumn.SqlDataType = SqlDataType.GetSqlDataType(typeName, Source);
            ApplyColumnFlags(table, tblColumn, columnFlags);

            if (!string.IsNullOrEmpty(computedDefinition))
            {
                tblColumn.ComputedDefinition = computedDefinition;                
                tblColumn.IsPersisted = true;
                tblColumn.UsesDatabaseCollation = true;
            }

            Source.DataObjectsStore.AddDataObject(tblColumn);
        }

        /// <summary>
        /// The column is looked up by name under the constraint's parent table. If it does not
        /// exist, nothing is added and no error is recorded.
        /// </summary>
        private void AddIndexColumn(string columnName, IndexConstraint primaryKey, int keyOrdinal)
        {
            var column = Source.DataObjectsStore.FindSubObject(SqlTypes.TableColumn, primaryKey.ParentTableId, columnName);
            if (column != null)
            {
                var indexColumn = new IndexColumn(Source.DataObjectsStore, columnName)
                {
                    KeyOrdinal = keyOrdinal,
                    IndexId = primaryKey.IndexId,
                    ParentTableId = primaryKey.ParentTableId,
                    ColumnId = column.Id
                };
                Source.DataObjectsStore.AddDataObject(indexColumn);
            }
        }

        /// <summary>
        /// Every boolean property is assigned, so ColumnFlags.None clears nullability, ANSI
        /// padding, ROWGUIDCOL and FILESTREAM. Collation is set only with the Collated flag: the
        /// FileTable collation when one was given, otherwise the collation in the metadata source's
        /// description. Without the flag, CollationName is left as it was.
        /// </summary>
        private void ApplyColumnFlags(Table table, TableColumn column, ColumnFlags columnFlags)
        {
            column.IsNullable = (columnFlags & ColumnFlags.Nullable) != 0;
            column.IsAnsiPaddingOn = (columnFlags & ColumnFlags.AnsiPadded) != 0;
            column.IsRowGuidCol = (columnFlags & ColumnFlags.RowGuidCol) != 0;
            column.IsFilestream = (columnFlags & ColumnFlags.Filestream) != 0;
            if ((columnFlags & ColumnFlags.Collated) != 0)
            {
                column.CollationName = string.IsNullOrEmpty(table.FiletableCollate) ?
                                        Source.DataObjectsStore.MetadataSource.Description.Collation :
                                        table.FiletableCollate;
            }
        }

        /// <summary>
        /// Works like AddFileTableColumn but sets IsSystemColumn, before InitializeColumnDefinition
        /// runs, and never adds a computed definition.
        /// </summary>
        private void AddGraphTableColumn(Table table, string columnName, string typeName, ColumnFlags columnFlags)
        {
            var tblColumn = new TableColumn(Source.DataObjectsStore);
            tblColumn.IsSystemColumn = true;
            tblColumn.InitializeColumnDefinition();
            tblColumn.TableId = table.Id;
            tblColumn.Id = table.GetNextColumnId();            
            tblColumn.Name = columnName;
            tblColumn.SqlDataType = SqlDataType.GetSqlDataType(typeName, Source);
            ApplyColumnFlags(table, tblColumn, columnFlags);
            Source.DataObjectsStore.AddDataObject(tblColumn);
        }

        /// <summary>
        /// The same rule list is passed as the first and the last list argument of FindTokens. Each
        /// matching definition node is handed to the loader Source registers for it.
        /// </summary>
        private void ParseColumnList(NonterminalToken columnList, Table table)
        {
            List<int> parserRuleList = new List<int>();
            parserRuleList.Add(ColumnDefinitionRule); // need to differentiate column from tableConstraints
            parserRuleList.Add(ComputedColumnDefinitionRule);
            parserRuleList.Add(TableConstraintRule);
            parserRuleList.Add(CheckConstraintRule);
            parserRuleList.Add(ColumnSetDefinitionRule);

            var foundTokens = ParsedTreeHelper.FindTokens(columnList, parserRuleList, null, parserRuleList);

            foreach (Token token in foundTokens)
            {
                ILoader loader;
                // The parent table, or the table identity, is set on the loader just before
                // LoadObject, so each definition loads against this table. A node with no
                // registered loader, or with a loader that is neither a column nor a constraint
                // loader, is skipped.
                if (token is NonterminalToken && Source.GetLoaderForToken(token.AsNonterminal, out loader))
                {
                    var colLoader = loader as TableColumnLoader;
                    if (colLoader != null)
                    {
                        colLoader.ParentTable = table;
                        colLoader.LoadObject(token as NonterminalToken);
                        continue;
                    }
                    
                    var constraintLoader = loader as TableConstraintLoader;
                    if (constraintLoader != null)
                    {
                        constraintLoader.TableName = table.Name;
                        constraintLoader.SchemaName = table.SchemaName;
                        constraintLoader.TableId = table.Id;
                        constraintLoader.LoadObject(token as NonterminalToken);
                    }
                }
            }            
        }

        /// <summary>
        /// DEFAULT, as the keyword or as an identifier equal to "default" in any letter case, sets
        /// the default filegroup and returns at once, so a FILESTREAM_ON or partition column in the
        /// same clause is not read. The first IdRule child is the filegroup or scheme name and a
        /// second is the partition column. For IdRule children ps and c, the data space is ps and
        /// the partition column is c.
        /// </summary>
        internal static void ParseFileGroupPartitionsClause(NonterminalToken fileGroupPartitionsClause, IDataSpaceObject table, MetadataSource source)
        {
            string fileGroupName = null;
            string partitionColumnName = null;
            string filestreamFileGroupName = null;
            for (int i = 0; i < fileGroupPartitionsClause.Tokens.Length; i++)
            {
                switch (fileGroupPartitionsClause.Tokens[i].Symbol.Index)
                {
                    case DefaultToken:
                        table.DataSpaceName = source.DataObjectsStore.GetDefaultFilegroup().Name;
                        return;
                    case IdentifierToken:
                        string sql140ParserSIMPLE_ID = fileGroupPartitionsClause.Tokens[i].Text;

                        var newFileGroupName = StringHelper.UnquoteObjectName(sql140ParserSIMPLE_ID);
                        if (string.Equals(newFileGroupName, "default", StringComparison.OrdinalIgnoreCase))
                        {
                            table.DataSpaceName = source.DataObjectsStore.GetDefaultFilegroup().Name;
                            return;
                        }
                        fileGroupName = newFileGroupName;
                        break;
                    case IdRule:
                        if (fileGroupName == null)
                        {
                            fileGroupName = StringHelper.UnquoteObjectName(fileGroupPartitionsClause.Tokens[i].Text);
                        }
                        else
                        {
                            partitionColumnName = StringHelper.UnquoteObjectName(fileGroupPartitionsClause.Tokens[i].Text);
                        }
                        break;
                    // A column name node counts only when it holds exactly one SimpleIdRule; that
                    // identifier's Name part becomes the partition column.
                    case ColumnNameRule:
                        List<int> idOnlyParserRuleList = new List<int> { SimpleIdRule };

                        var simpleIdList = ParsedTreeHelper.FindTokens(fileGroupPartitionsClause.Tokens[i].AsNonterminal, idOnlyParserRuleList, null, idOnlyParserRuleList);
                        if (simpleIdList.Count == 1)
                        {
                            partitionColumnName = ObjectName.GetObjectName(simpleIdList[0]).Name;
                        }
                        break;
                    case FilestreamOnRule:
                        filestreamFileGroupName = GetFileStreamName(fileGroupPartitionsClause.Tokens[i].AsNonterminal, source);
                        break;
                }
            }

            // ON FG
            // ON [fg]
            // ON fg
            table.DataSpaceName = fileGroupName ?? source.DataObjectsStore.GetDefaultFilegroup().Name;

            // FilestreamDataSpaceName is overwritten only when a FILESTREAM_ON filegroup was found
            // in this clause.
            if (filestreamFileGroupName != null)
                table.FilestreamDataSpaceName = filestreamFileGroupName;

            // ON [psName]([column])
            if (partitionColumnName != null)
            {
                // Only one partition column is recorded, and it always gets ordinal 1.
                var partitionColumn = new PartitionColumn(source.DataObjectsStore);
                partitionColumn.ColumnName = partitionColumnName;
                partitionColumn.PartitionOrdinal = 1;
                table.PartitionColumn = partitionColumn;
            }
        }

        /// <summary>
        /// Returns for the first identifier, IdRule or DEFAULT child in token order. Identifiers
        /// come back unquoted, and DEFAULT becomes the default filegroup name. Returns null when
        /// the clause has none of these.
        /// </summary>
        internal static string GetFileStreamName(NonterminalToken filestreamClause, MetadataSource source)
        {
            for (var j = 0; j < filestreamClause.Tokens.Length; ++j)
            {
                switch (filestreamClause.Tokens[j].Symbol.Index)
                {
                    case IdentifierToken:
                        return StringHelper.UnquoteObjectName(filestreamClause.Tokens[j].Text);
                    case DefaultToken:
                        return source.DataObjectsStore.GetDefaultFilegroup().Name;
                    case IdRule:
                        return StringHelper.UnquoteObjectName(filestreamClause.Tokens[j].Text);
                }
            }

            return null;
        }

        internal static void ParseMemoryOptimizedOptionList(NonterminalToken optionList, Table table, MetadataSource source)
        {
            var options = ParsedTreeHelper.FindTokens(optionList, MemoryOptimizedOptionRule, true);
            foreach (var option in options)
            {
                ParseMemoryOptimizedOption(option as NonterminalToken, table, source);               
            }
        }

        /// <summary>
        /// The first non-comment token selects the option. DURABILITY stores the text of the first
        /// SCHEMA_AND_DATA or SCHEMA_ONLY token, as written. MEMORY_OPTIMIZED stores the ON/OFF
        /// value when an OnOffRule is present; otherwise IsMemoryOptimized is unchanged.
        /// </summary>
        internal static void ParseMemoryOptimizedOption(NonterminalToken option, Table table, MetadataSource source)
        {            
            switch (option.FirstTokenNonComment.Symbol.Index)
            {
                case DurabilityToken:
                    var tokens = new List<int>() { SchemaAndDataToken, SchemaOnlyToken };
                    var durability = ParsedTreeHelper.FindTokens(option, tokens, false);
                    if (durability.Count > 0)
                    {
                        table.Durability = durability[0].Text;
                    }
                    break;
                case MemoryOptimizedToken:
                    var toggleToken = ParsedTreeHelper.FindToken(option, OnOffRule, false) as NonterminalToken;
                    if (toggleToken != null)
                    {
                        table.IsMemoryOptimized = ParsedTreeHelper.GetValueFromOnOff(toggleToken.AsNonterminal);
                    }
                    break;
            }     
        }

        /// <summary>
        /// Every compression option is applied with partition number -1 and parseNonPartitioned
        /// true. An option without a PARTITIONS clause therefore becomes a whole-object setting,
        /// stored as partition number 0.
        /// </summary>
        internal static void ParseDataCompressions(NonterminalToken compressionList, IDataSpaceObject dataSpaceObject, MetadataSource source)
        {
            var partitionStatements = new List<int> { DataCompressionOptionRule };
            var compressions = ParsedTreeHelper.FindTokens(compressionList, DataCompressionOptionRule, null, partitionStatements);

            foreach (Token compression in compressions)
            {
                ParseDataCompression(compression as NonterminalToken, dataSpaceObject, -1, source, true);
            }
        }

        /// <summary>
        /// The compression type defaults to "NONE". With partitionNumber -1, a PARTITIONS list
        /// creates one Partition per listed number. A positive partitionNumber ignores any
        /// PARTITIONS list and only updates that existing partition.
        /// </summary>
        internal static void ParseDataCompression(NonterminalToken option, IDataSpaceObject dataSpaceObject, int partitionNumber, MetadataSource source, bool parseNonPartitioned)
        {
            List<Partition> partitions = new List<Partition>();
            string dataCompressionType = "NONE";

            for (int i = 0; i < option.Tokens.Length; i++)
            {
                switch (option.Tokens[i].Symbol.Index)
                {
                    case DataCompressionLevelRule:
                        Token valueToken = ParsedTreeHelper.GetFirstChildSkipComments(option.Tokens[i].AsNonterminal);
                        if (valueToken == null)
                            continue;

                        // The type is the grammar name of the level node's first child symbol, not
                        // its source text.
                        dataCompressionType = valueToken.Symbol.Name;
                        break;
                    case PartitionsParameterRule:
                        if (partitionNumber != -1)
                        {
                            // assume to set invalid partition number
                            continue;
                        }

                        // Partitions are built when the PARTITIONS node is reached, using the type
                        // read so far. The order of level and list among the children therefore
                        // decides which type they receive.
                        int[] optionPartitions = ParsePartitionsParameters(option.Tokens[i].AsNonterminal);
                        foreach (int pn in optionPartitions)
                        {
                            Partition partition = new Partition(source.DataObjectsStore);
                            partition.PartitionNumber = pn;
                            partition.DataCompression = dataCompressionType;
                            partitions.Add(partition);
                        }
                        break;
                }
            }

            // Without a PARTITIONS list and with parseNonPartitioned set, a single entry numbered
            // 0 stands for the whole object.
            if (parseNonPartitioned && partitions.Count == 0)
            {
                Partition partition = new Partition(source.DataObjectsStore);
                partition.PartitionNumber = 0;
                partition.DataCompression = dataCompressionType;
                partitions.Add(partition);
            }

            // With a positive partition number and existing partitions, only that partition's type
            // changes, and if it is not found nothing changes. Either way the method ends here, so
            // no partition is added.
            if (partitionNumber > 0 && dataSpaceObject.Partitions.Count > 0)
            {
                Partition partition = SearchHelper.FindPartitionByNumber(dataSpaceObject.Partitions, partitionNumber);
                if (partition != null)
                {
                    partition.DataCompression = dataCompressionType;                
                }

                return;
            }

            // When no entries were built, every existing partition takes the type. Otherwise each
            // entry updates the partition with the same number or is appended, and this includes
            // an entry numbered 0. An object with no partitions just receives the built entries.
            // Example: with partitions 1 and 2, PAGE on (2 TO 3) leaves 1 as it was, sets 2 to
            // PAGE and adds 3 as PAGE.
            if (dataSpaceObject.Partitions.Count > 0)
            {
                if (partitions.Count == 0)
                {
                    foreach (var p in dataSpaceObject.Partitions)
                    {
                        p.DataCompression = dataCompressionType;
                    }
                }
                else
                {
                    foreach (Partition partition in partitions)
                    {
                        ModifyPartition(dataSpaceObject.Partitions, partition);
                    }
                }
            }
            else
            {
                dataSpaceObject.Partitions.AddRange(partitions);
            }
        }

        /// <summary>
        /// Copies the compression onto the partition with the same number. If no partition has that
        /// number, newPartition itself is appended.
        /// </summary>
        private static void ModifyPartition(List<Partition> partitions, Partition newPartition)
        {
            Partition current = SearchHelper.FindPartitionByNumber(partitions, newPartition.PartitionNumber);
            if (current != null)
            {
                current.DataCompression = newPartition.DataCompression;
            }
            else
            {
                partitions.Add(newPartition);
            }
        }

        /// <summary>
        /// Collects the numbers from every PartitionsParameterRule inside the node, keeping their
        /// order and any duplicates.
        /// </summary>
        private static int[] ParsePartitionsParameters(NonterminalToken partitParameters)
        {
            List<int> ruleList = new List<int> { PartitionsParameterRule };
            var compressions = ParsedTreeHelper.FindTokens(partitParameters, ruleList, null, ruleList);
            List<int> result = new List<int>();
            foreach (Token token in compressions)
            {
                result.AddRange(GetPartitionNumbers(token));
            }
            return result.ToArray();
        }

        /// <summary>
        /// Comments are removed, then the text is lower-cased, parentheses are dropped and each
        /// "to" becomes a comma before splitting. int.TryParse accepts spaces around a number and
        /// drops pieces that are not integers. With a TO keyword and exactly two numbers, the
        /// values between them are appended. "(1 TO 4)" becomes "1 , 4", giving 1, 4, 2, 3. A
        /// reversed range such as 5 TO 2 adds nothing.
        /// </summary>
        internal static List<int> GetPartitionNumbers(Token partitParameter)
        {
            string[] numbers = ParsedTreeHelper.GetTextWithoutComment(partitParameter).ToLower()
                .Replace("(", String.Empty).Replace(")", String.Empty)
                .Replace("to", ",").Split(',');
            var result = new List<int>();
            foreach (var number in numbers)
            {
                if (int.TryParse(number, out int num))
                {
                    result.Add(num);
                }
            }

            if (ParsedTreeHelper.FindToken(partitParameter.AsNonterminal, ToToken, false) != null)
            {
                if (result.Count == 2)
                {
                    for (int i = result[0] + 1; i < result[1]; ++i)
                        result.Add(i);
                }
            }

            return result;
        }

        internal static void ParseRemoteDataArchieveOptionList(NonterminalToken optionList, Table table, MetadataSource source)
        {
            var options = ParsedTreeHelper.FindTokens(optionList, RemoteDataArchiveOptionRule, true);
            foreach (var option in options)
            {
                ParseRemoteDataArchieveOption(option as NonterminalToken, table, source);
            }
        }

        /// <summary>
        /// Recurses into nested archive-using, filter-predicate, migration and option nodes, so a
        /// setting at any depth reaches the same table.
        /// </summary>
        internal static void ParseRemoteDataArchieveOption(NonterminalToken option, Table table, MetadataSource source)
        {            
            for (int i = 0; i < option.Tokens.Length; i++)
            {
                Token optionToken = option.Tokens[i];
                switch (option.Tokens[i].Symbol.Index)
                {
                    // The MIGRATION_STATE value is the first child of the switch rule. OUTBOUND
                    // gives direction 0 and INBOUND direction 1, both unpaused; PAUSED sets paused
                    // with direction 0. A missing switch node makes flabToken null and leaves both
                    // properties unchanged.
                    case MigrationStateToken:
                        var flabToken = ParsedTreeHelper.FindToken(option, MigrationStateSwitchRule, false)?.AsNonterminal.Tokens[0];

                        if (flabToken?.Symbol.Index == OutboundToken)
                        {
                            table.MigrationDirection = 0;
                            table.IsMigrationPaused = false;
                        }

                        if (flabToken?.Symbol.Index == InboundToken)
                        {
                            table.MigrationDirection = 1;
                            table.IsMigrationPaused = false;
                        }

                        if (flabToken?.Symbol.Index == PausedToken)
                        {
                            table.IsMigrationPaused = true;
                            table.MigrationDirection = 0;
                        }

                        break;

                    case RemoteDataArchiveArchiveUsingRule:
                    case RemoteDataArchiveFilterPredicateClauseRule:
                    case RemoteDataArchiveMigrationRule:
                        ParseRemoteDataArchieveOption(optionToken.AsNonterminal, table, source);
                        break;
                    // The filter predicate is stored as the node's Text; it does not pass through
                    // the comment-stripping helper.
                    case FilterPredicateRule:
                        table.FilterPredicate = optionToken.Text;
                        break;
                    // The first child of a nested option node is checked for ON or OFF, and
                    // anything else leaves IsRemoteDataArchiveEnabled as it was. Every further
                    // child is parsed recursively as an option.
                    case RemoteDataArchiveOptionRule:
                        if (optionToken.AsNonterminal.Tokens.Length > 0)
                        {
                            var switchOption = optionToken.AsNonterminal.Tokens[0];
                            if (switchOption.Symbol.Index == OnToken)
                            {
                                table.IsRemoteDataArchiveEnabled = true;
                            }
                            if (switchOption.Symbol.Index == OffToken)
                            {
                                table.IsRemoteDataArchiveEnabled = false;
                            }
                        }

                        if (optionToken.AsNonterminal.Tokens.Length > 1)
                        {
                            for (int k = 1; k < optionToken.AsNonterminal.Tokens.Length; k++)
                            {
                                ParseRemoteDataArchieveOption(optionToken.AsNonterminal.Tokens[k].AsNonterminal, table, source);
                            }
                        }
                        break;
                }
            }
        }

        internal static void ParseVersioningdOptionList(NonterminalToken optionList, Table table, MetadataSource source)
        {
            var options = ParsedTreeHelper.FindTokens(optionList, SystemVersioningOptionRule, true);
            foreach (var option in options)
            {
                ParseVersioningOption(option as NonterminalToken, table, source);
            }
        }

        /// <summary>
        /// SYSTEM_VERSIONING = ON sets TemporalType to 2; OFF leaves TemporalType unchanged rather
        /// than resetting it. DATA_CONSISTENCY_CHECK takes its ON/OFF value only when an OnOffRule
        /// exists. Versioning parameters are read from either the parameter list or the on/off
        /// node.
        /// </summary>
        internal static void ParseVersioningOption(NonterminalToken option, Table table, MetadataSource source)
        {
            for (int i = 0; i < option.Tokens.Length; i++)
            {
                switch (option.Tokens[i].Symbol.Index)
                {
                    case SystemVersioningToken:
                        var toggleToken = ParsedTreeHelper.FindToken(option, SystemVersioningOnOffRule, false) as NonterminalToken;
                        if (toggleToken != null && ParsedTreeHelper.GetValueFromOnOff(toggleToken.AsNonterminal))
                        {
                            table.TemporalType = 2;
                        }

                        break;
                    case DataConsistencyCheckToken:
                        var toggleToken2 = ParsedTreeHelper.FindToken(option, OnOffRule, false) as NonterminalToken;
                        if (toggleToken2 != null)
                        {
                            table.IsDataConsistencyCheck = ParsedTreeHelper.GetValueFromOnOff(toggleToken2.AsNonterminal);
                        }

                        break;
                    case SystemVersioningParametersRule:
                        foreach (var versioningParam in ParsedTreeHelper.FindTokens(option.Tokens[i].AsNonterminal, VersioningParamRule, true))
                        {
                            ParseVersioningParam(versioningParam as NonterminalToken, table, source);
                        }
                        break;
                    case SystemVersioningOnOffRule:
                        foreach (var versioningParam in ParsedTreeHelper.FindTokens(option.Tokens[i].AsNonterminal, VersioningParamRule, true))
                        {
                            ParseVersioningParam(versioningParam as NonterminalToken, table, source);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Only HISTORY_TABLE is read. The first SimpleIdRule in the parameter, schema part
        /// included, becomes the history table name.
        /// </summary>
        internal static void ParseVersioningParam(NonterminalToken option, Table table, MetadataSource source)
        {
            for (int i = 0; i < option.Tokens.Length; i++)
            {
                switch (option.Tokens[i].Symbol.Index)
                {
                    case HistoryTableToken:
                        var historyTableToken = ParsedTreeHelper.FindToken(option, SimpleIdRule, false);
                        if (historyTableToken != null)
                        {
                            table.HistoryTable = ObjectName.GetObjectName(historyTableToken);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Each TableConstraintWithColumnRule node may hold a column name, a table constraint and
        /// column definitions. Column definitions go to the column loader while the children are
        /// walked. The constraint is loaded after the walk, which lets the lookup below find a
        /// column added in the same node.
        /// </summary>
        private void ParseAlterTableAddOptionList(NonterminalToken alterOptions, Table table, bool hasNoCheck)
        {
            List<int> ruleList = new List<int>() { AlterTableAddOptionRule };
            var constraints = ParsedTreeHelper.FindTokens(alterOptions, TableConstraintWithColumnRule, ruleList, null);
            foreach (NonterminalToken constraint in constraints)
            {
                // Columns and constraint are grouped together, load them separetly
                NonterminalToken root = null;
                ObjectName columnName = null;
                for (int i = 0; i < constraint.Tokens.Length; i++)
                {
                    switch (constraint.Tokens[i].Symbol.Index)
                    {
                        case SimpleIdRule:
                            columnName = ObjectName.GetObjectName(constraint.Tokens[i]);
                            break;
                        case TableConstraintRule:
                            root = constraint.Tokens[i].AsNonterminal;
                            break;
                        default:
                            ILoader loader;
                            if (Source.GetLoaderForToken(constraint.Tokens[i], out loader))
                            {
                                var columnLoader = loader as TableColumnLoader;
                                if (columnLoader != null)
                                {
                                    // column
                                    columnLoader.ParentTable = table;
                                    columnLoader.LoadObject(constraint.Tokens[i].AsNonterminal);
                                }
                            }
                            break;
                    }
                }

                // if there is some table constraint link it to a loader and load it
                if (root != null)
                {
                    ILoader loader;
                    if (Source.GetLoaderForToken(TableConstraintRule, out loader))
                    {                        
                        var constraintLoader = loader as TableConstraintLoader;
                        if (constraintLoader != null)
                        {
                            // hasNoCheck becomes ConstraintNotTrusted, so a constraint added under
                            // WITH NOCHECK is loaded as not trusted.
                            constraintLoader.ConstraintNotTrusted = hasNoCheck;
                            TableColumn column = null;
                            if (columnName != null)
                            {
                                column = Source.DataObjectsStore.FindSubObject(SqlTypes.TableColumn, table.Id,
                                    columnName.Name) as TableColumn;
                                // When the named column does not exist, an error is recorded and
                                // the method returns, so the remaining constraint nodes in this
                                // ADD list are not loaded.
                                if (column == null)
                                {
                                    Source.DataObjectsStore.SaveError("Cannot find column ‘" + columnName.Name + "’ in table ‘" + table.Name + "’. ");
                                    return;
                                }
                            }

                            // Column is assigned even when it is null, which clears any column
                            // left on the loader by an earlier call.
                            constraintLoader.TableId = table.Id;
                            constraintLoader.TableName = table.Name;
                            constraintLoader.SchemaName = table.SchemaName;
                            constraintLoader.Column = column;
                            constraintLoader.LoadObject(root);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The first non-comment token selects the clause. ALTER COLUMN goes to the alter-column
        /// loader and returns early. Every other form reads the token after the first one as
        /// valueToken and switches on the first.
        /// </summary>
        private void ParseAlterTableClause(NonterminalToken alterClause, Table table)
        {
            Token alterClauseToken = ParsedTreeHelper.GetFirstChildSkipComments(alterClause);

            if (alterClauseToken.Symbol.Index == AlterToken)
            {
                var alterColumnToken = ParsedTreeHelper.FindToken(alterClause, AlterColumnRule, false) as NonterminalToken;
                ILoader alterLoader;
                if (alterColumnToken != null && Source.GetLoaderForToken(alterColumnToken, out alterLoader))
                {
                    var alterColumnLoader = alterLoader as TableAlterColumnLoader;
                    if (alterColumnLoader != null)
                    {
                        alterColumnLoader.ParentTable = table;
                        alterColumnLoader.LoadObject(alterColumnToken);
                    }
                }
                return;
            }

            Token valueToken = ParsedTreeHelper.GetNextToken(alterClauseToken);

            // alter options must be here because they are only inside alter clause
            switch (alterClauseToken.Symbol.Index)
            {
                // A NOCHECK right after the first token, as in WITH NOCHECK ADD, marks the added
                // constraints as not trusted. WITH CHECK and a plain ADD leave them trusted.
                case AddToken:
                case WithToken:
                    // Find if constrain should be not trusted
                    bool hasNoCheck = valueToken.Symbol.Index == NocheckToken;           

                    for (int i = 0; i < alterClause.Tokens.Length; i++)
                    {
                        if (alterClause.Tokens[i].Symbol.Index == AlterTableAddOptionRule)
                        {
                            ParseAlterTableAddOptionList(alterClause.Tokens[i].AsNonterminal, table, hasNoCheck);
                        }
                    }
                    break;
                // With the COLUMN keyword, the named column is removed. Otherwise the sub-object
                // matched by name as a check constraint or index is removed, unless it is an
                // Index. A missing object, or an index, only records an error.
                case DropToken:

                    foreach (NonterminalToken nt1 in ParsedTreeHelper.FindTokens(ParsedTreeHelper.FindToken(alterClause, AlterTableDropOptionListRule, false).AsNonterminal, AlterTableDropOptionRule, new[] { AlterTableDropOptionListRule }, null))
                    {
                        var identifier = ParsedTreeHelper.FindToken(nt1, SimpleIdRule, false);
                        if (identifier != null)
                        {
                            var name = ObjectName.GetObjectName(identifier);
                            if (ParsedTreeHelper.FindToken(nt1, ColumnToken, false) != null)
                            {
                                var column = Source.DataObjectsStore.FindSubObject(SqlTypes.TableColumn, table.Id, name.Name);
                                if (column != null)
                                {
                                    Source.DataObjectsStore.RemoveDataObject(column);
                                }
                                else
                                    Source.DataObjectsStore.SaveError(string.Format("DROP statement ignored for column ‘{0}’ on table ‘{1}’. Column does not exist.", name.Name, table));

                            }
                            else
                            {
                                var constr = Source.DataObjectsStore.FindSubObject(SqlTypes.CheckConstraint | SqlTypes.Index, table.Id, name.Name);
                                if (constr != null && !(constr is Index))
                                    Source.DataObjectsStore.RemoveDataObject(constr);
                                else
                                    Source.DataObjectsStore.SaveError(string.Format("DROP statement ignored for constraint ‘{0}’ on table ‘{1}’. Constraint does not exist.", name.Name, table));

                            }
                        }
                    }
                    break;

                // ENABLE and DISABLE share one path. The keyword after them chooses triggers,
                // change tracking or the FileTable namespace, and the first keyword gives the
                // on/off value.
                case EnableToken:
                case DisableToken:                    
                    switch (valueToken.Symbol.Index)
                    {
                        case TriggerToken:
                            // sql true - enable, false - disable                            
                            ProcessEnableDisableTrigger(table, valueToken, alterClauseToken.Symbol.Index == EnableToken);
                            break;
                        case ChangeTrackingToken:
                        {
                            // "ENABLE/DISABLE CHANGE_TRACKING"
                            bool isEnable = alterClauseToken.Symbol.Index == EnableToken;
                            table.ChangeTrackingEnabled = isEnable;

                            // TRACK_COLUMNS_UPDATED is set only when an ON/OFF node exists.
                            // Otherwise TrackColumnsUpdatedEnabled keeps its value, while
                            // ChangeTrackingEnabled has already been set.
                            Token optionsClause = ParsedTreeHelper.FindToken(alterClause, OnOffRule, false);
                            if (optionsClause == null)
                                break;

                            // + WITH ( TRACK_COLUMNS_UPDATED = { ON | OFF } )
                            table.TrackColumnsUpdatedEnabled = ParsedTreeHelper.GetValueFromOnOff(optionsClause.AsNonterminal);
                        }
                            break;
                        case FiletableNamespaceToken:
                            table.IsFiletableEnabled = alterClauseToken.Symbol.Index == EnableToken;
                            break;
                    }

                    break;

                // Each listed name is looked up among check constraints and foreign keys. NOCHECK
                // disables the constraint and marks it not trusted; CHECK enables it but leaves
                // IsNotTrusted as it was. The first unknown name records an error and ends the
                // method, so the names after it are not processed.
                case CheckToken:
                case NocheckToken:
                    // (ALL|constraint_name)
                    var constraintList = ParsedTreeHelper.FindToken(alterClause, AlterTableConstraintListRule);
                    if (constraintList != null)
                    {
                        var constraintNames = ParsedTreeHelper.FindTokens(constraintList.AsNonterminal, SimpleIdRule, true);
                        foreach (Token nameToken in constraintNames)
                        {
                            var cName = ObjectName.GetObjectName(nameToken);
                            ICheckConstraint check = Source.DataObjectsStore.FindObject(SqlTypes.CheckConstraint | SqlTypes.ForeignKey, cName.Name) as ICheckConstraint;
                            if (check == null)
                            {
                                Source.DataObjectsStore.SaveError(string.Format("Alter operation was ignored for object ({0}) {1}", SqlTypes.CheckConstraint, cName.Name));
                                return;
                            }
                            var disabled = !(alterClauseToken.Symbol.Index == CheckToken);

                            check.IsDisabled = disabled;
                            if (disabled)
                                check.IsNotTrusted = true;
                        }
                    }
                    break;

                // For a FileTable, SET only updates the directory, and only when a non-empty value
                // token is found. For other tables, an identifier is stored without unquoting as
                // the FILESTREAM data space. A lock escalation option stores the grammar symbol
                // name of its first child.
                case SetToken:
                    if (table.IsFiletable)
                    {
                        Token directoryToken = GetValueToken(ParsedTreeHelper.FindToken(alterClause, FiletableDirectoryToken));
                        if (directoryToken != null && !string.IsNullOrEmpty(directoryToken.Text))
                        {
                            table.FiletableDirectory = StringHelper.ExtractQuoteString(directoryToken.Text);
                        }
                        break;
                    }

                    for (int i = 0; i < alterClause.Tokens.Length; i++)
                    {
                        int setOptionIndex = alterClause.Tokens[i].Symbol.Index;
                        if (setOptionIndex == IdRule || setOptionIndex == IdentifierToken)
                        {
                            table.FilestreamDataSpaceName = ParsedTreeHelper.GetTextWithoutComment(alterClause.Tokens[i]);
                        }
                        else if (setOptionIndex == LockEscalationOptionRule)
                        {
                            Token lockEscalationToken = ParsedTreeHelper.GetFirstChildSkipComments(alterClause.Tokens[i] as NonterminalToken);
                            table.LockEscalation = lockEscalationToken.Symbol.Name;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// The node after the TRIGGER keyword holds the trigger list. With ALL, every trigger under
        /// the table's name and schema is taken. Otherwise each name is looked up, with the store's
        /// default schema filled in when none is written, and an unknown name records an error
        /// without stopping the rest. IsDisabled is set only on found objects that implement
        /// ITrigger.
        /// </summary>
        private void ProcessEnableDisableTrigger(Table table, Token second, bool enable)
        {
            NonterminalToken triggerOptions = ParsedTreeHelper.GetNextToken(second).AsNonterminal;
            List<DataObject> triggers;

            if (ParsedTreeHelper.FindToken(triggerOptions, AllToken, false) != null)
            {
                var tableName = new ObjectName { Name = table.Name, SchemaName = table.SchemaName };
                triggers = Source.DataObjectsStore.FindAllSubObjects(SqlTypes.Trigger, tableName, true);
            }
            else
            {
                triggers = new List<DataObject>();
                var triggerNameList = ParsedTreeHelper.FindTokens(triggerOptions, SimpleIdRule, new[] { ColumnNameRule }, null);
                foreach (Token nameToken in triggerNameList)
                {
                    var tName = ObjectName.GetObjectName(nameToken.AsNonterminal);
                    if (string.IsNullOrEmpty(tName.SchemaName))
                        tName.SchemaName = Source.DataObjectsStore.DefaultSchemaName;
                    var trigger = Source.DataObjectsStore.FindObject(SqlTypes.Trigger, tName.SchemaName, tName.Name);
                    if (trigger != null)
                        triggers.Add(trigger);
                    else
                        Source.DataObjectsStore.SaveError(string.Format("ENABLE/DISABLE TRIGGER statement ignored for the trigger ‘{0}’. Trigger not found.", tName));
                }
            }

            foreach (DataObject dObj in triggers)
            {
                var t = dObj as ITrigger;
                if (t != null)
                    t.IsDisabled = !enable;
            }
        }
    }
}
