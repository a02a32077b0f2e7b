/*
 * Records CREATE INDEX and ALTER INDEX statements in the data-object store of a metadata source. A
 * create builds a new Index with its key and included columns and options, and stores it once all
 * tokens are read. An alter collects existing index objects of a table, either one by name or all
 * of them, and then applies disable, rebuild, resumable and compression options to that collected
 * list. Both paths depend on token order, since names and targets must be seen before the options
 * that act on them.
 */
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;
using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    /// <summary>
    /// Unlike the function loader, this loader implements ILoader directly and keeps its own
    /// reference to the metadata source.
    /// </summary>
    internal class IndexLoader : ILoader
    {
        private readonly MetadataSource m_source;

        internal IndexLoader(MetadataSource source)
        {
            m_source = source;
        }

        #region Implementation of ILoader

        /// <summary>
        /// Loads metadata from database object.
        /// </summary>
        /// <param name="root">Token with object data.</param>
        public void LoadObject(NonterminalToken root)
        {
            // Only create and alter trees are handled; any other root symbol is ignored without
            // logging an error.
            if (root.Symbol.Index == NTerminalSymbols.CreateIndex)
            {
                ParseCreateIndex(root);
            }
            else if (root.Symbol.Index == NTerminalSymbols.AlterIndex)
            {
                ParseAlterIndex(root);
            }
        }

        /// <summary>
        /// Gets next data object id.
        /// </summary>
        /// <returns>Next data object id.</returns>
        public int GetNextId()
        {
            // Always 0, so index objects built here get no id from this loader.
            return 0;
        }
        #endregion

        /// <summary>
        /// Walks the alter statement's tokens in order. The index name and ALL keyword set state
        /// that the table's qualified name then uses to fill the target list. Each IndexOption
        /// token acts on whatever the list holds at that moment, so an option seen before the table
        /// name finds an empty list and changes nothing.
        /// </summary>
        private void ParseAlterIndex(NonterminalToken root)
        {
            //Only INDEX change will effect new metadata
            var searchOptions = SqlTypes.Index | SqlTypes.XmlIndex;
            var indexes = new List<IIndex>();
            string indexName = null;
            NonterminalToken option = null;
            var isAll = false;
            for (int i = 0; i < root.Tokens.Length; i++)
            {
                int index = root.Tokens[i].Symbol.Index;
                switch (index)
                {
                    case NTerminalSymbols.IndexName:
                        indexName = ObjectName.GetObjectName(root.Tokens[i]).Name;
                        break;
                    case TSymbols.KeyForrAll:
                        isAll = true;
                        break;
                    case NTerminalSymbols.QualifiedName:
                        ObjectName name = ObjectName.GetObjectName(root.Tokens[i]);
                        if (isAll)
                        {
                            // With ALL, every index and XML index of the named table is taken as a
                            // target.
                            foreach (DataObject dataObject in m_source.DataObjectsStore.FindAllSubObjects(searchOptions, name, true))
                            {
                                // This adds dataObject as IIndex, so an IIndex object that is not
                                // an Index is kept in the list as well.
                                if (dataObject is IIndex)
                                    indexes.Add(dataObject as IIndex);
                            }
                        }
                        else if (indexName != null)
                        {
                            // A named index that cannot be found logs an error and is left out, so
                            // later options still run but change nothing for that name.
                            var newIndex = m_source.DataObjectsStore.FindSubObjectWithDefaultParentSchema(searchOptions, name, indexName, true) as IIndex;
                            if (newIndex != null)
                                indexes.Add(newIndex);
                            else
                                m_source.DataObjectsStore.SaveError("Alter operation ignored for index ‘" + indexName + "’ in the ‘" + name.SchemaName + "."
                                                          + name.Name + "’ table");
                        }
                        break;
                    case NTerminalSymbols.IndexOption:
                        option = root.Tokens[i].AsNonterminal;
                        ParseAlterOptions(option, indexes);
                        break;
                }
            }
        }

        /// <summary>
        /// Applies alter options to every collected index. filterPartition starts at -1 and changes
        /// only when a partition clause lists exactly one number: a single partition 3 gives 3,
        /// while two numbers leave it as it was. Tokens are read in order, so a partition clause
        /// narrows data compression to one partition only if it comes before the compression
        /// target.
        /// </summary>
        private void ParseAlterOptions(NonterminalToken option, IEnumerable<IIndex> indexes)
        {

            var filterPartition = -1;
            for (int i = 0; i < option.Tokens.Length; i++)
            {
                switch (option.Tokens[i].Symbol.Index)
                {
                    case TSymbols.KeyForQDisable:
                        foreach (var index in indexes)
                        {
                            index.IsDisabled = true;
                        }
                        break;
                    case NTerminalSymbols.KeyOptionalOnPartition:
                        var numbers = TableLoader.GetPartitionNumbers(option.Tokens[i]);
                        if (numbers.Count == 1)
                        {
                            filterPartition = numbers[0];
                        }
                        break;
                    case NTerminalSymbols.IndexOptionForModification:
                        var newOptions = new List<int>();
                        newOptions.Add(2315);
                        // Each option node with symbol 2315 is applied to every collected index
                        // through the primary/unique constraint loader's option parser, with
                        // partition -1 and the final flag false.
                        foreach (NonterminalToken optionToken in ParsedTreeHelper.FindTokens(option.Tokens[i].AsNonterminal, newOptions, null, newOptions))
                        {
                            foreach (var index in indexes)
                            {
                                PrimaryUniqueConstraintLoader.ParseIndexOption(optionToken, index, -1, m_source, false);
                            }
                        }
                        break;
                    case NTerminalSymbols.IndexOptionForResumableIndex:
                        newOptions = new List<int>();
                        newOptions.Add(2321);
                        // The resumable branch does the same with option nodes of symbol 2321.
                        foreach (NonterminalToken optionToken in ParsedTreeHelper.FindTokens(option.Tokens[i].AsNonterminal, newOptions, null, newOptions))
                        {
                            foreach (var index in indexes)
                            {
                                PrimaryUniqueConstraintLoader.ParseIndexOption(optionToken, index, -1, m_source, false);
                            }
                        }
                        break;
                    case NTerminalSymbols.PartitionTarget:
                        // Compression is set only on indexes that are IndexConstraint instances;
                        // other IIndex objects in the list keep their current compression.
                        var compressionToken = ParsedTreeHelper.FindToken(option.Tokens[i].AsNonterminal, NTerminalSymbols.DataCompressionOption) as NonterminalToken;
                        if (compressionToken != null)
                        {
                            // Set the data compression
                            foreach (var index in indexes)
                            {
                                if (index is IndexConstraint)
                                {
                                    TableLoader.ParseDataCompression(compressionToken, (IndexConstraint)index, filterPartition, m_source, false);
                                }
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Handles relative option statements on a newly created index. DROP_EXISTING finds an
        /// Index with the same name under the same parent and removes it. The lookup does not find
        /// the index being built, because ParseCreateIndex adds it to the store only at the end.
        /// </summary>
        private void ParseBackWardOption(NonterminalToken optionToken, IndexConstraint index)
        {
            for (int j = 0; j < optionToken.Tokens.Length; j++)
            {
                Token fillFactor = optionToken.Tokens[j];
                switch (fillFactor.Symbol.Index)
                {
                    case NTerminalSymbols.FillFactorOption:
                        byte value;
                        // If the text does not parse as a byte, for example a value above 255 or
                        // non-numeric text, TryParse leaves value at 0 and FillFactor becomes 0.
                        byte.TryParse(fillFactor.Text, out value);
                        index.FillFactor = value;
                        break;
                    case TSymbols.KeyForPadIndex:
                        index.IsPadded = true;
                        break;
                    case TSymbols.KeyForIgnoreDupKey:
                        index.IgnoreDupKey = true;
                        break;
                    case TSymbols.KeyForStatisticsNorecompute:
                        index.NoRecompute = true;
                        break;
                    case TSymbols.KeyForDrop_Existing:
                        {
                            var owerTable = index as IParentedNameObject;
                            if (owerTable != null)
                            {
                                var referenceIndex = m_source.DataObjectsStore.FindSubObject(SqlTypes.Index, owerTable.ParentName, index.Name, true) as Index;
                                if (referenceIndex != null)
                                {
                                    m_source.DataObjectsStore.RemoveDataObject(referenceIndex);
                                }
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Returns true only when the clause exists and contains a KeyForCLUSTERED terminal; a
        /// missing clause counts as not clustered.
        /// </summary>
        private static bool ParseClusteredOption(NonterminalToken clusteredOptionClause)
        {
            if (clusteredOptionClause == null)
                return false;
            var option = ParsedTreeHelper.FindToken(clusteredOptionClause, TSymbols.KeyForCLUSTERED);
            if (option != null)
                return true;
            return false;
        }

        /// <summary>
        /// The first qualified name is the index name and any later one the parent table. Key
        /// columns get ordinals from 1, so (a, b DESC) gives a ordinal 1 ascending and b ordinal 2
        /// descending. Option nodes of symbol 1960 are parsed before the index is added to the
        /// store at the end.
        /// </summary>
        private void ParseCreateIndex(NonterminalToken root)
        {
            //create index
            var index = new Index(m_source.DataObjectsStore);
            bool isIndexName = false;
            for (int i = 0; i < root.Tokens.Length; i++)
            {
                switch (root.Tokens[i].Symbol.Index)
                {
                    case NTerminalSymbols.QualifiedName:
                        ObjectName name = ObjectName.GetObjectName(root.Tokens[i]);
                        if (!isIndexName)
                        {
                            index.Name = name.Name;
                            isIndexName = true;
                        }
                        else
                        {
                            index.ParentName = name;
                        }
                        break;
                    case TSymbols.KeyForUNIQUE:
                        index.IsUnique = true;
                        break;
                    case NTerminalSymbols.ClusteredOption:
                        index.IsClustered = ParseClusteredOption(root.Tokens[i] as NonterminalToken);
                        break;
                    case NTerminalSymbols.ColumnNameListWithDesc:
                        int columnID = 0;
                        foreach (var columnInfo in ParsedTreeHelper.GetColumns(root.Tokens[i].AsNonterminal, false))
                        {
                            var indexColumn = new IndexColumn(m_source.DataObjectsStore, columnInfo.Key.Name);
                            indexColumn.KeyOrdinal = ++columnID;
                            indexColumn.IsDescendingKey = columnInfo.Value;
                            index.IndexColumns.Add(indexColumn);
                        }
                        break;
                    case NTerminalSymbols.InlineIndexStatOption:
                        var indexOptions = new List<int>
        {
          1960
        };

                        foreach (NonterminalToken optionToken in ParsedTreeHelper.FindTokens(root.Tokens[i].AsNonterminal, indexOptions, null, indexOptions))
                        {
                            ParseIndexStatOption(optionToken, index);
                        }
                        break;
                }
            }

            m_source.DataObjectsStore.AddDataObject(index);
        }

        private void ParseIndexStatOption(NonterminalToken optionToken, Index index)
        {
            for (int i = 0; i < optionToken.Tokens.Length; i++)
            {
                switch (optionToken.Tokens[i].Symbol.Index)
                {
                    case NTerminalSymbols.ColumnNameListWithDesc:
                        //spliting included columns
                        int columnID = 0;
                        foreach (var columnInfo in ParsedTreeHelper.GetColumns(optionToken.Tokens[i].AsNonterminal, false))
                        {
                            var includeColumn = new IndexColumn(m_source.DataObjectsStore, columnInfo.Key.Name);
                            // Included columns are not key columns, so KeyOrdinal is 0 and
                            // IncludedColumnId numbers them separately from 1; INCLUDE (c, d)
                            // gives c id 1 and d id 2.
                            includeColumn.KeyOrdinal = 0;
                            includeColumn.IncludedColumnId = ++columnID;
                            includeColumn.IsDescendingKey = columnInfo.Value;
                            includeColumn.IsIncludedColumn = true;
                            index.IndexColumns.Add(includeColumn);
                        }
                        break;
                    case NTerminalSymbols.AscTail:
                        //filter option
                        index.Filter = ParsedTreeHelper.GetSearchConditionWithoutParenthesis(optionToken.Tokens[i].AsNonterminal).TextWithGarbage;
                        break;
                    case NTerminalSymbols.IndexRebuildTail:
                        //option with
                        PrimaryUniqueConstraintLoader.ParseIndexOptions(optionToken.Tokens[i] as NonterminalToken, index, m_source);
                        break;
                    case NTerminalSymbols.OnFileGroupPartitionClause:
                        TableLoader.ParseFileGroupPartitionsClause(optionToken.Tokens[i].AsNonterminal, index, m_source);
                        break;
                    case NTerminalSymbols.FilestreamOnIndexOption:
                        string dataspaceName = TableLoader.GetFileStreamName(optionToken.Tokens[i].AsNonterminal, m_source);
                        index.FilestreamDataSpaceName = dataspaceName;
                        break;
                    case NTerminalSymbols.RebuildAllIndexOpts:
                        foreach (Token constraintOptionToken in ParsedTreeHelper.FindTokens(optionToken.Tokens[i].AsNonterminal, NTerminalSymbols.RelativeOptionStatement))
                        {
                            // Each relative option statement under this part goes through
                            // ParseBackWardOption, where DROP_EXISTING can remove an earlier index
                            // of the same name from the store.
                            ParseBackWardOption(constraintOptionToken.AsNonterminal, index);
                        }
                        break;
                }
            }
        }
    }
}
