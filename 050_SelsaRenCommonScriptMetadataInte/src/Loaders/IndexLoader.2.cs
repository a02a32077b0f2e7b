/*
 * Builds Index objects from parsed CREATE INDEX statements and applies ALTER INDEX statements to
 * indexes already held in the source's DataObjectsStore. LoadObject picks the path from the root
 * symbol. ParseCreateIndex walks the root's children to fill in the name, parent table,
 * uniqueness, clustering and key columns, and hands each WITH option list to ParseIndexStatOption,
 * which passes legacy ON/OFF items on to ParseBackWardOption. ParseAlterIndex first resolves the
 * target index or indexes from the name and table tokens, then ParseAlterOptions applies disable,
 * cascade, resume and compression settings to each index it found. Both paths rely on child tokens
 * arriving in statement order.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;
using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;
using SelsaRen.Common.ScriptMetadata.Helpers;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    /// <summary>
    /// Loader for index statements; holds no state of its own beyond the metadata source whose
    /// store receives new indexes and is searched for existing ones.
    /// </summary>
    internal class IndexLoader : ILoader
    {
        /// <summary>
        /// Shared store and context: new indexes are added to source.DataObjectsStore, ALTER
        /// targets are looked up there, and errors are recorded through it.
        /// </summary>
        private readonly MetadataSource source;

        internal IndexLoader(MetadataSource source)
        {
            this.source = source;
        }

        #region ILoader Members

        public void LoadObject(NonterminalToken root)
        {
            // Only CREATEINDEX and ALTERINDEX roots are handled; any other root symbol is silently
            // ignored.
            if (root.Symbol.Index == (int)SymbolConstants.CREATEINDEX)
                ParseCreateIndex(root);
            else if (root.Symbol.Index == (int)SymbolConstants.ALTERINDEX)
                ParseAlterIndex(root);
        }

        /// <summary>
        /// Returns the constant 0; this loader assigns no ids itself, unlike the message type and
        /// partition function loaders.
        /// </summary>
        public int GetNextId()
        {
            return 0;
        }

        #endregion

        private void ParseCreateIndex(NonterminalToken root)
        {
            // The index is built fully before it is stored at the end of the method, so any
            // DROP_EXISTING removal met during parsing cannot find this new object.
            Index ind = new Index(source.DataObjectsStore);
            // Tells the two OBJECT_NAME children apart: the first one seen is the index's own
            // name, the second is the table it belongs to.
            bool isTableNameReaded = false;
            for (int k = 0; k < root.Tokens.Length; k++)
            {
                switch (root.Tokens[k].Symbol.Index)
                {
                    #region ON {Table} clause
                    case (int)SymbolConstants.OBJECT_NAME:

                        ObjectName objName = ObjectName.GetObjectName(root.Tokens[k]);

                        if (!isTableNameReaded)
                        {
                            // Only the bare name part is kept for the index; any schema part of
                            // this first name is dropped, while the table name below keeps its
                            // full ObjectName.
                            ind.Name = objName.Name;
                            isTableNameReaded = true;
                        }
                        else
                            ind.ParentName = objName;

                        break;
                    #endregion

                    #region CREATE [UNIQUE] INDEX {IndexName} clause
                    case (int)SymbolConstants.UNIQUE:

                        ind.IsUnique = true;

                        break;

                    case (int)SymbolConstants.CLUSTEREDOPTION:

                        // A missing or non-nonterminal clustering clause yields false through
                        // ParseClucteredOption's null check.
                        ind.IsClustered = ParseClucteredOption(root.Tokens[k] as NonterminalToken);

                        break;
                    #endregion

                    #region (column,...,column) clause => IndexColumn
                    case (int)SymbolConstants.COLUMNLIST:

                        // Key ordinals start at 1 and follow column order: for (a, b DESC) column
                        // a gets KeyOrdinal 1 and b gets KeyOrdinal 2, with b's IsDescendingKey
                        // taken from the true flag GetColumns pairs with it.
                        int counter = 0;
                        // First get is Included Column (in CREATE INDEX always false)
                        foreach (KeyValuePair<ObjectName, bool> column in ParsedTreeHelper.GetColumns(root.Tokens[k].AsNonterminal, false))
                        {
                            IndexColumn indexColumn = new IndexColumn(source.DataObjectsStore, column.Key.Name);
                            indexColumn.KeyOrdinal = ++counter;
                            indexColumn.IsDescendingKey = column.Value;
                            ind.IndexColumns.Add(indexColumn);
                        }

                        break;
                    #endregion

                    #region WITH {index_options} => IgnoreDupKey, IsPadded, FillFactor, NoRecompute
                    case (int)SymbolConstants.INDEXSTATOPTION:

                        // The same one-symbol list is passed in two argument positions to
                        // FindTokens; each option-list node it returns is parsed separately into
                        // the same index.
                        List<int> lstOfSymbolsIndexOption = new List<int>();
                        lstOfSymbolsIndexOption.Add((int)SymbolConstants.INDEXSTATOPTIONLIST);

                        // Find every {index option} item
                        foreach (NonterminalToken indexOption in ParsedTreeHelper.FindTokens(root.Tokens[k].AsNonterminal, lstOfSymbolsIndexOption, null, lstOfSymbolsIndexOption))
                            ParseIndexStatOption(indexOption, ind);
                        break;
                    #endregion
                }
            }
            // The index is stored even when some clauses were absent, for example with no column
            // list the IndexColumns collection stays as the Index constructor left it.
            source.DataObjectsStore.AddDataObject(ind);
        }

        /// <summary>
        /// Returns true only when a UNIQUE token is found somewhere under the given clause; a null
        /// clause gives false.
        /// </summary>
        private static bool ParseUniqueOption(NonterminalToken uniqueOptionClause)
        {
            if (uniqueOptionClause == null)
                return false;

            Token token = ParsedTreeHelper.FindToken(uniqueOptionClause, (int)SymbolConstants.UNIQUE, false);

            if (token != null)
                return true;

            return false;
        }

        /// <summary>
        /// Returns true only when a CLUSTERED token is found under the clause; a null clause, or
        /// one with no such token, gives false.
        /// </summary>
        private static bool ParseClucteredOption(NonterminalToken clusteredOptionClause)
        {
            if (clusteredOptionClause == null)
                return false;

            Token token = ParsedTreeHelper.FindToken(clusteredOptionClause, (int)SymbolConstants.CLUSTERED, false);

            if (token != null)
                return true;

            return false;
        }

        /// <summary>
        /// Handles the items of one WITH/INCLUDE/WHERE/ON option group, writing each recognised
        /// clause straight onto the index passed in.
        /// </summary>
        private void ParseIndexStatOption(NonterminalToken optionToken, Index index)
        {
            // Parse every index option
            for (int k = 0; k < optionToken.Tokens.Length; k++)
            {
                switch (optionToken.Tokens[k].Symbol.Index)
                {
                    #region INCLUDE (column_name,...n) => IndexColumn
                    case (int)SymbolConstants.COLUMNLIST:

                        // Included columns are numbered separately from key columns: KeyOrdinal is
                        // fixed at 0 and IncludedColumnId counts 1, 2, ... in INCLUDE order,
                        // restarting for each column list met.
                        int counter = 0;
                        // First get is Included Column (in CREATE INDEX always false)
                        foreach (KeyValuePair<ObjectName, bool> column in
                            ParsedTreeHelper.GetColumns(optionToken.Tokens[k].AsNonterminal, false))
                        {
                            IndexColumn indexColumn = new IndexColumn(source.DataObjectsStore,
                                column.Key.Name);
                            indexColumn.KeyOrdinal = 0;
                            indexColumn.IncludedColumnId = ++counter;
                            indexColumn.IsDescendingKey = column.Value;
                            indexColumn.IsIncludedColumn = true;
                            index.IndexColumns.Add(indexColumn);
                        }

                        break;
                    #endregion

                    #region WHERE => Filter
                    case (int)SymbolConstants.WHERE:
                        // The filter is stored as the text of the search condition with its outer
                        // parentheses removed, as returned by TextWithGarbage.
                        index.Filter = ParsedTreeHelper.GetSearchConditionWithoutParenthesis(optionToken.Tokens[k].AsNonterminal).TextWithGarbage;
                        break;
                    #endregion

                    #region FILLFACTOR, ...
                    case (int)SymbolConstants.INDEXOPTION:
                        // Modern index options such as FILLFACTOR are parsed by the primary/unique
                        // constraint loader so both object kinds read them the same way.
                        PrimaryUniqueConstraintLoader.ParseIndexOptions(optionToken.Tokens[k] as NonterminalToken, index, source);
                        break;
                    #endregion

                    #region ON partition_scheme_name(column_name) or ON filegroup_name
                    case (int)SymbolConstants.FILEGROUPPARTITIONSCHEMECLAUSE:
                        // Data space placement is read with the same helper used for tables and
                        // written onto the index.
                        TableLoader.ParseFileGroupPartitionsClause(optionToken.Tokens[k].AsNonterminal, index, source);

                        break;
                    #endregion

                    #region Filestream
                    case (int)SymbolConstants.FILESTREAMON:
                        string filestreamName = TableLoader.GetFileStreamName(optionToken.Tokens[k].AsNonterminal, source);
                        index.FilestreamDataSpaceName = filestreamName;
                        break;
                    #endregion

                    #region WITH (BackWard Options)
                    case (int)SymbolConstants.WITH:
                        // Every ONOFF node under the legacy WITH clause is passed separately to
                        // ParseBackWardOption.
                        foreach (Token str in ParsedTreeHelper.FindTokens(optionToken.Tokens[k].AsNonterminal, (int)SymbolConstants.ONOFF, null, null))
                            ParseBackWardOption(str.AsNonterminal, index);
                        break;
                        #endregion
                }
            }
        }

        /// <summary>
        /// Reads one legacy option node; options whose keyword alone means "on" set their flag to
        /// true, and a few are accepted but not recorded.
        /// </summary>
        private void ParseBackWardOption(NonterminalToken optionToken, IndexConstraint index)
        {
            for (int k = 0; k < optionToken.Tokens.Length; k++)
            {
                Token option = optionToken.Tokens[k];

                switch (option.Symbol.Index)
                {
                    #region Steel
                    // IS_PADDED, SORT_IN_TEMPDB and ONLINE are matched only so they fall through
                    // without changing the index.
                    case (int)SymbolConstants.IS_PADDED:
                        break;

                    case (int)SymbolConstants.SORT_IN_TEMPDB:
                        break;

                    case (int)SymbolConstants.ONLINE:
                        break;

                    case (int)SymbolConstants.INTNUM:
                        // byte.TryParse leaves fillFactor at 0 when the text is not a number in 0
                        // to 255, so for example "300" stores a FillFactor of 0.
                        byte fillFactor = 0;
                        byte.TryParse(option.Text, out fillFactor);
                        index.FillFactor = fillFactor;
                        break;

                    case (int)SymbolConstants.PAD_INDEX:
                        index.IsPadded = true;
                        break;

                    case (int)SymbolConstants.IGNORE_DUP_KEY:
                        index.IgnoreDupKey = true;
                        break;

                    case (int)SymbolConstants.STATISTICS_NORECOMPUTE:
                        index.NoRecompute = true;
                        break;
                    #endregion

                    case (int)SymbolConstants.DROP_EXISTING:
                        // DROP_EXISTING removes an already stored index with the same parent and
                        // name, so the index added at the end of ParseCreateIndex takes its place;
                        // objects without a parent name are left alone.
                        if (index is IParentedNameObject)
                        {
                            Index indx = source.DataObjectsStore.FindSubObject(SqlTypes.Index, (index as IParentedNameObject).ParentName, index.Name, true)
                                as Index;
                            if (indx != null)
                                source.DataObjectsStore.RemoveDataObject(indx);
                        }
                        break;
                }
            }
        }

        private void ParseAlterIndex(NonterminalToken root)
        {
            // Flag combination so the lookups below match both ordinary and XML indexes.
            SqlTypes searchableSqlTypes = SqlTypes.Index | SqlTypes.XmlIndex;
            // Collects the ALTER targets; it stays empty when no index is found, and then the
            // options parsed later change nothing.
            List<IIndex> indexes = new List<IIndex>();
            string name = null;
            bool fAll = false;

            for (int k = 0; k < root.Tokens.Length; k++)
            {
                switch (root.Tokens[k].Symbol.Index)
                {
                    // The name or ALL token must come before OBJECT_NAME, because the table case
                    // below reads name and fAll to decide how to search.
                    case (int)SymbolConstants.INDEX_NAME:
                        name = ObjectName.GetObjectName(root.Tokens[k]).Name;

                        break;
                    case (int)SymbolConstants.ALL:
                        fAll = true;
                        break;
                    case (int)SymbolConstants.OBJECT_NAME:
                        {
                            ObjectName tableName = ObjectName.GetObjectName(root.Tokens[k]);

                            // Case 2. Workaround when {index_name} is ALL
                            if (fAll)
                            {
                                // With ALL, every index or XML index under the table is targeted;
                                // sub-objects not implementing IIndex are skipped.
                                foreach (DataObject obj in source.DataObjectsStore.FindAllSubObjects(searchableSqlTypes, tableName, true))
                                    if (obj is IIndex)
                                        indexes.Add(obj as IIndex);
                            }
                            // Case 1. Workaround when {index_name} is a single name
                            else
                            {
                                if (name != null)
                                {
                                    // A single name is looked up under the table with the default
                                    // parent schema applied; when nothing matches, an error is
                                    // saved and the statement's options are applied to nothing.
                                    IIndex index = source.DataObjectsStore.FindSubObjectWithDefaultParentSchema(
                                        searchableSqlTypes, tableName, name, true) as IIndex;

                                    if (index != null)
                                        indexes.Add(index);
                                    else
                                        source.DataObjectsStore.SaveError(Properties.Resources.IgnoreAlterIndex, name, tableName.SchemaName, tableName.Name);
                                }
                            }
                        }
                        break;
                    case (int)SymbolConstants.ALTERINDEXOPTION:
                        // Options are applied to whatever indexes were collected before this
                        // token, so OBJECT_NAME has to precede ALTERINDEXOPTION in the child list.
                        ParseAlterOptions(root.Tokens[k].AsNonterminal, indexes);
                        break;
                }
            }
            return;
        }

        /// <summary>
        /// Applies one ALTER INDEX option clause to every collected index; a partition number read
        /// earlier in the same clause scopes the compression setting.
        /// </summary>
        private void ParseAlterOptions(NonterminalToken option, IEnumerable<IIndex> indexes)
        {
            // -1 stands for no single partition; it changes only when a VALUEEXPR yields exactly
            // one partition number, and it must precede the SET clause to affect it.
            int partitionNumber = -1;
            for (int i = 0; i < option.Tokens.Length; i++)
            {
                switch (option.Tokens[i].Symbol.Index)
                {
                    case (int)SymbolConstants.DISABLE:
                        {
                            // DISABLE only sets the flag on each target; no other property is
                            // changed.
                            foreach (IIndex index in indexes)
                                index.IsDisabled = true;
                        }
                        break;
                    case (int)SymbolConstants.VALUEEXPR:
                        {
                            List<int> partitionNumbers = TableLoader.GetPartitionNumbers(option.Tokens[i]);
                            if (partitionNumbers.Count == 1)
                                partitionNumber = partitionNumbers[0];
                        }
                        break;
                    case (int)SymbolConstants.OPTION_WITH_CASCADE:
                        {
                            // Each cascade option item is applied to every target index with
                            // partition -1 and false as the last argument.
                            List<int> lstOfSymbols = new List<int>();
                            lstOfSymbols.Add((int)SymbolConstants.OPTION_WITH_CASCADE_LIST);
                            
                            // Find every option item
                            foreach (NonterminalToken cascadeOption in ParsedTreeHelper.FindTokens(option.Tokens[i].AsNonterminal, lstOfSymbols, null, lstOfSymbols))
                                foreach (IIndex index in indexes)
                                    PrimaryUniqueConstraintLoader.ParseIndexOption(cascadeOption, index, -1, source, false);

                        }
                        break;

                    case (int)SymbolConstants.OPTION_WITH_RESUME:
                        {
                            // Resume options are handled exactly like the cascade list above, item
                            // by item for every target index.
                            List<int> lstOfSymbols = new List<int>();
                            lstOfSymbols.Add((int)SymbolConstants.OPTION_WITH_RESUME_LIST);

                            // Find every option item
                            foreach (NonterminalToken resumeOption in ParsedTreeHelper.FindTokens(option.Tokens[i].AsNonterminal, lstOfSymbols, null, lstOfSymbols))
                                foreach (IIndex index in indexes)
                                    PrimaryUniqueConstraintLoader.ParseIndexOption(resumeOption, index, -1, source, false);

                        }
                        break;

                    case (int)SymbolConstants.OPTION_WITH_SET:
                        {
                            // Only a data compression setting is read from the SET clause; other
                            // SET items are not looked at here.
                            NonterminalToken compressionOption = ParsedTreeHelper.FindToken(option.Tokens[i].AsNonterminal, 
                                (int)SymbolConstants.COMPRESSIONOPTION) as NonterminalToken;
                            // Compression is applied only to targets that are IndexConstraint
                            // instances; other IIndex objects, if any, are skipped.
                            if (compressionOption != null)
                                foreach (IIndex index in indexes)
                                    if (index is IndexConstraint)
                                        TableLoader.ParseDataCompression(compressionOption, index as IndexConstraint, partitionNumber, source, false);
                        }
                        break;
                }
            }
        }
    }
}
