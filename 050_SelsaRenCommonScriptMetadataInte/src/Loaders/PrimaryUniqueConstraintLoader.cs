/*
 * Builds an index-constraint object from a PRIMARY KEY or UNIQUE constraint in the parse tree. It
 * registers that object, plus one IndexColumn per key column, in the source's DataObjectsStore.
 * LoadObject calls GetDataObject, which numbers the index within its table, walks the constraint's
 * child tokens and hands each inline index body to ParseBody. ParseBody reads clustering, WITH
 * options, the partition clause and the column list, and adds the index columns to the store.
 * LoadObject then names the index and adds it. The static option parsers reach the index through
 * the IIndex and IHashIndex interfaces and a partition number, which this class always passes as
 * -1.
 */
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;
using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;
using System.Collections.Generic;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    /// <summary>
    /// Loads primary or unique constraint object
    /// </summary>
    internal class PrimaryUniqueConstraintLoader : ColumnConstraintLoader
    {
        #region Members

        /// <summary>
        /// Per-call state that is meaningful only between the start of GetDataObject and its
        /// nullability check near the end; each new GetDataObject call overwrites it.
        /// </summary>
        private bool hasExplicitColumnsList;

        #endregion
        
        #region Constructors
        /// <summary>
        /// Creates instance of PrimaryUniqueConstraintLoader
        /// </summary>
        /// <param name="source">Metadata source</param>
        public PrimaryUniqueConstraintLoader(MetadataSource source) : base(source)
        {
        }

        #endregion
        
        #region Methods

        /// <summary>
        /// Gets next index Id
        /// </summary>
        /// <returns>Returns next id</returns>
        public int GetNextId()
        {
            // Numbers the index within the table this loader is currently on, using the shared
            // store; the static overload shows how the value is computed.
            return GetNextId(TableId, Source.DataObjectsStore);
        }

        /// <summary>
        /// Gets next index id
        /// </summary>
        /// <param name="table_id">Table id</param>
        /// <param name="dataObjectsStore">Data store</param>
        /// <returns>Returns next index id</returns>
        public static int GetNextId(int table_id, DataObjectsStore dataObjectsStore)
        {
            // The result is one more than the highest IndexId among the table's Index sub-objects,
            // or 1 when there are none. For example, existing IndexIds 1 and 3 give 4. Sub-objects
            // that are not IndexConstraint are skipped and do not affect the result.
            int nextId = 1;
            foreach (DataObject ob in dataObjectsStore.FindAllSubObjects(SqlTypes.Index, table_id))
            {
                IndexConstraint indexObject = ob as IndexConstraint;
                if (indexObject != null)
                {
                    int newId = indexObject.IndexId + 1;
                    nextId = nextId < newId ? newId : nextId;
                }
            }
            return nextId;
        }

        #region ILoader implementation

        /// <summary>
        /// Loads index constraint object
        /// </summary>
        /// <param name="root">Tree root</param>
        public override void LoadObject(NonterminalToken root)
        {
            // GetDataObject has already put the index columns into the store, so this method only
            // fills in a missing name and then adds the index itself; the columns therefore land
            // in the store before their index.
            IndexConstraint indexConst = GetDataObject(root) as IndexConstraint;
            if (indexConst != null)
            {
                if (indexConst.Name == null)
                {
                    // An unnamed constraint gets a generated name built from its object type, the
                    // table name, the current column and the table id.
                    indexConst.Name = GeneratingHelper.GenerateSystemName(
                                                       indexConst.ObjectType, 
                                                       TableName, 
                                                       Column, 
                                                       TableId);
                }
                Source.DataObjectsStore.AddDataObject(indexConst);
            }
        }

        /// <summary>
        /// Gets index constraint object from constraint root token
        /// </summary>
        /// <param name="root">Constraint root token</param>
        /// <returns>Returns index constraint object</returns>
        public override DataObject GetDataObject(NonterminalToken root)
        {
            // Holds the column's nullability from before PRIMARY KEY forces it to false. It starts
            // as false, so it stays false whenever no PRIMARY KEY token was seen.
            object columnNullable = false;
            hasExplicitColumnsList = false;
            IndexConstraint index = new IndexConstraint(this.Source.DataObjectsStore);
            index.ParentTableId = TableId;
            // The id is taken before this index is added to the store, so it counts only the
            // indexes already registered for the table.
            index.IndexId = GetNextId();

            for (int i = 0; i < root.Tokens.Length; i++)
            {
                Token t = root.Tokens[i];
                switch (t.Symbol.Index)
                {
                    // PRIMARY KEY makes the current column non-nullable; the old value is kept in
                    // columnNullable for the restore step below.
                    case (int)SqlConstants.PRIMARY_KEY_ID:
                        index.IsPrimaryKey = true;
                        if (Column != null)
                        {
                            columnNullable = Column.IsNullable;
                            Column.IsNullable = false;
                        }
                        break;
                    case (int)SqlConstants.UNIQUE_ID:
                        index.IsUnique = true;
                        index.IsUniqueConstraint = true;
                        break;
                    case (int)SqlConstants.INDEX_INLINE_NONCLUSTERED_ID:
                    case (int)SqlConstants.INDEX_INLINE_CLUSTERED_ID:
                    case (int)SqlConstants.INDEX_INLINE_NONCLUSTERED_HASH_ID:
                    case (int)SqlConstants.INDEX_INLINE_NONCLUSTERED_HASH_WITH_ID:
                    case (int)SqlConstants.INDEX_INLINE_CLUSTERED_COLUMNSTORE_ID:
                    case (int)SqlConstants.INDEX_INLINE_NONCLUSTERED_COLUMNSTORE_ID:
                        // Every inline index body variant goes through the same ParseBody, which
                        // also creates and stores the index columns.
                        ParseBody(t.AsNonterminal, index);
                        break;
                }
            }
            // Id comes from the base class's parameterless GetNextId, not from this class's
            // index-numbering GetNextId, and is assigned only when ObjectType differs from
            // string.Empty.
            if(index.ObjectType != string.Empty)
                index.Id = base.GetNextId();

            // With an explicit column list the constraint does not sit on this column, so the
            // column gets back the nullability saved before PRIMARY KEY. The flag is set in
            // ParseBody and cleared at the start of each call.
            if (this.hasExplicitColumnsList && Column != null)
            {
                Column.IsNullable = columnNullable;
            }
            return index;
        }

        #endregion

        private void ParseBody(NonterminalToken root, IndexConstraint index)
        {
            // The column list is remembered and processed only after the loop, so a partition
            // column set while handling the filegroup clause is already present whatever the token
            // order. If several lists appear, the last one wins.
            Token columnsToken = null;
            for (int i = 0; i < root.Tokens.Length; i++)
            {
                Token t = root.Tokens[i];
                if (t.Symbol.Index == (int) SqlConstants.INDEX_OPTIONS_CLUSTER)
                {
                    // A cluster option node decides IsClustered from its first non-comment child:
                    // true only when that child is CLUSTERED. IsClustered is left unchanged when
                    // the node has only comments.
                    TerminalToken ct = null;
                    // get first token that is not a comment
                    for(int j = 0; j < t.AsNonterminal.Tokens.Length;j++)
                    {
                        Token tkBase = t.AsNonterminal.Tokens[j];
                        if (tkBase is CommentToken)
                            continue;
                        else
                        {
                            ct = tkBase.AsTerminal;
                            break;
                        }
                    }
                    if (ct != null)
                    {
                        index.IsClustered = ct.Symbol.Index == (int) SqlConstants.CLUSTERED_ID;
                    }
                }
                else if (t.Symbol.Index == (int)SqlConstants.CLUSTERED_OPT_ID || t.Symbol.Index == (int)SqlConstants.CLUSTERED_ID)
                {
                    // A CLUSTERED_OPT token sets IsClustered to false, and a CLUSTERED token sets
                    // it to true.
                    index.IsClustered = t.Symbol.Index == (int)SqlConstants.CLUSTERED_ID;
                }
                else if (t.Symbol.Index == (int)SqlConstants.WITH_PHRASE_ID)
                {
                    for (int j = 0; j < t.AsNonterminal.Tokens.Length; j++)
                    {
                        Token tk = t.AsNonterminal.Tokens[j];
                        if (tk.Symbol.Index == (int)SqlConstants.NUMBER_ID)
                        {
                            // byte.Parse throws on text that is not an integer in 0..255, so the
                            // fill factor must fit in a byte.
                            index.FillFactor = byte.Parse(tk.Text);
                        }
                        else if (tk.Symbol.Index == (int)SqlConstants.INDEX_OPTION_LIST_ID)
                        {
                            ParseIndexOptions(tk.AsNonterminal, index, this.Source);
                        }
                        else if (tk.Symbol.Index == (int)SqlConstants.HASH_INDEX_OPTIONLIST_WITH_ID)
                        {
                            ParseHashIndexOptions(tk.AsNonterminal, index, this.Source);
                        }
                    }
                }
                else if (t.Symbol.Index == (int)SqlConstants.IDENTIFIER_LIST_ID ||
                    t.Symbol.Index == (int)SqlConstants.IDENTIFIER_LIST_WITH_ORDERINGS_ID)
                {
                    columnsToken = t;
                }
                else if (t.Symbol.Index == (int)SqlConstants.FILEGROUP_PARTITION_CLAUSE1_ID
                    || t.Symbol.Index == (int)SqlConstants.FILEGROUP_PARTITION_CLAUSE2_ID)
                {
                    // Delegates the filegroup or partition clause to TableLoader's parser, which
                    // writes its results onto the index.
                    TableLoader.ParseFileGroupPartitionsClause(t.AsNonterminal, index, this.Source);
                }
                else if (t.Symbol.Index == (int)SqlConstants.HASH_ID)
                {
                    index.IsHashIndex = true;
                }
            }
            if (columnsToken != null)
            {
                // Key ordinals count only the columns found in the table. A name with no matching
                // TableColumn is skipped and uses up no ordinal, so (a, missing, b) gives a=1 and
                // b=2. Each pair's key carries the column name and its value the descending flag.
                hasExplicitColumnsList = true;
                int keyOrdinal = 1;
                foreach (var pair in ParsedTreeHelper.GetColumns(columnsToken.AsNonterminal))
                {
                    DataObject column = this.Source.DataObjectsStore.FindSubObject(
                        SqlTypes.TableColumn,
                        index.ParentTableId,
                        pair.Key.Name);
                    if (column != null)
                    {
                        IndexColumn ic = new IndexColumn(Source.DataObjectsStore, column.Name);
                        ic.KeyOrdinal = keyOrdinal++;
                        ic.IndexId = index.IndexId;
                        ic.ParentTableId = index.ParentTableId;
                        ic.IsDescendingKey = pair.Value;
                        ic.ColumnId = column.Id;
                        // A listed key column takes the partition ordinal only when its name
                        // equals the partition column's name.
                        if (index.PartitionColumn != null
                            && index.PartitionColumn.ColumnName == ic.ColumnName)
                        {
                            ic.PartitionOrdinal = index.PartitionColumn.PartitionOrdinal;
                        }
                        this.Source.DataObjectsStore.AddDataObject(ic);
                    }
                }
            }
            else
            {
                // Without a column list the constraint covers only the current column, as key 1
                // and ascending. This branch reads Column, so it relies on a current column being
                // set.
                var ic = new IndexColumn(
                    this.Source.DataObjectsStore,
                    this.Column.Name);
                ic.KeyOrdinal = 1;
                ic.IndexId = index.IndexId;
                ic.ParentTableId = index.ParentTableId;
                ic.IsDescendingKey = false;
                ic.ColumnId = this.Column.Id;
                // Unlike the explicit-list branch, here the partition ordinal is copied without
                // comparing column names.
                if (index.PartitionColumn != null)
                {
                    ic.PartitionOrdinal = index.PartitionColumn.PartitionOrdinal;
                }
                this.Source.DataObjectsStore.AddDataObject(ic);
            }
        }

        #region Static Parser

        /// <summary>
        /// Parses every INDEX_OPTION node that FindTokens returns under the root, with the
        /// option-list id passed as its id list. Each option is treated as non-partitioned, with
        /// partition number -1 and parseNonPartitioned true.
        /// </summary>
        internal static void ParseIndexOptions(
            NonterminalToken root, 
            IIndex index,
            MetadataSource source)
        {
            var ids = new List<int>();
            ids.Add((int)SqlConstants.INDEX_OPTION_LIST_ID);
            foreach (Token token in ParsedTreeHelper.FindTokens(
                root,
                (int)SqlConstants.INDEX_OPTION_ID,
                ids))
            {
                ParseIndexOption(token.AsNonterminal, index, -1, source, true);
            }
        }

        internal static void ParseIndexOption(
            NonterminalToken token, 
            IIndex index, 
            int partitionNumber,
            MetadataSource source,
            bool parseNonPartitioned) 
        {
            // Both switches below key on the option's first non-comment child.
            var firstToken = token.GetFirstChildSkipComments();
            // IsDisabled is cleared for every option parsed, whichever option it is.
            index.IsDisabled = false;

            switch (firstToken.Symbol.Index)
            {
                case (int)SqlConstants.PAD_INDEX_ID:
                    {
                        // Each on/off option changes its flag only when a SIMPLE_ON_OFF_LIST token
                        // is found under the option; otherwise the flag keeps its earlier value.
                        NonterminalToken onOffToken = ParsedTreeHelper.FindToken(
                            token,
                            (int)SqlConstants.SIMPLE_ON_OFF_LIST_ID)
                            as NonterminalToken;
                        if (onOffToken != null)
                            index.IsPadded = onOffToken.GetValueFromOnOff();
                    }
                    break;
                case (int)SqlConstants.IGNORE_DUP_KEY_ID:
                    {
                        NonterminalToken onOffToken = ParsedTreeHelper.FindToken(
                            token,
                            (int)SqlConstants.SIMPLE_ON_OFF_LIST_ID)
                            as NonterminalToken;
                        if (onOffToken != null)
                            index.IgnoreDupKey = onOffToken.GetValueFromOnOff();
                    }
                    break;
                case (int)SqlConstants.STATISTICS_NORECOMPUTE_ID:
                    {
                        NonterminalToken onOffToken = ParsedTreeHelper.FindToken(
                            token,
                            (int)SqlConstants.SIMPLE_ON_OFF_LIST_ID)
                            as NonterminalToken;
                        if (onOffToken != null)
                            index.NoRecompute = onOffToken.GetValueFromOnOff();
                    }
                    break;
                case (int)SqlConstants.ALLOW_ROW_LOCKS_ID:
                    {
                        NonterminalToken onOffToken = ParsedTreeHelper.FindToken(
                            token,
                            (int)SqlConstants.SIMPLE_ON_OFF_LIST_ID)
                            as NonterminalToken;
                        if (onOffToken != null)
                            index.AllowRowLocks = onOffToken.GetValueFromOnOff();
                    }
                    break;
                case (int)SqlConstants.ALLOW_PAGE_LOCKS_ID:
                    {
                        NonterminalToken onOffToken = ParsedTreeHelper.FindToken(
                            token,
                            (int)SqlConstants.SIMPLE_ON_OFF_LIST_ID)
                            as NonterminalToken;
                        if (onOffToken != null)
                            index.AllowPageLocks = onOffToken.GetValueFromOnOff();
                    }
                    break;
            }
            switch (firstToken.Symbol.Index)
            {
                
                // FILLFACTOR is read from the first NUMBER token under the option and must fit in
                // a byte, since byte.Parse throws otherwise; no NUMBER token leaves it unchanged.
                case (int)SqlConstants.FILLFACTOR_ID:
                    {
                        Token numberToken = ParsedTreeHelper.FindToken(
                             token,
                             (int)SqlConstants.NUMBER_ID);
                        if(numberToken != null)
                            index.FillFactor = byte.Parse(numberToken.Text);
                        break;
                    }
                case (int)SqlConstants.COMPRESSION_DELAY_ID:
                    // There is no need to parse this option
                    break;
                case (int)SqlConstants.DATA_COMPRESSION_ID:
                    // Data compression applies only to indexes that also implement
                    // IDataSpaceObject; for any other index the option is ignored. The
                    // DATA_COMPRESSION node itself is passed on, together with the partition
                    // number and flag received here.
                    IDataSpaceObject dsObj = index as IDataSpaceObject;
                    if (dsObj != null)
                        TableLoader.ParseDataCompression(
                            firstToken.AsNonterminal,
                            dsObj,
                            partitionNumber,
                            source,
                            parseNonPartitioned);
                    break;
            }
        }

        /// <summary>
        /// Follows the same scheme as ParseIndexOptions, but collects HASH_WITH_INDEX_OPTION nodes
        /// and feeds each one to ParseHashIndexOption.
        /// </summary>
        internal static void ParseHashIndexOptions(
            NonterminalToken root,
            IHashIndex index,
            MetadataSource source)
        {
            var ids = new List<int>();
            ids.Add((int)SqlConstants.INDEX_OPTION_LIST_ID);
            foreach (Token token in ParsedTreeHelper.FindTokens(
                root,
                (int)SqlConstants.HASH_WITH_INDEX_OPTION_ID,
                ids))
            {
                ParseHashIndexOption(token.AsNonterminal, index, -1, source, true);
            }
        }

        internal static void ParseHashIndexOption(
           NonterminalToken token, IHashIndex index, int partitionNumber, MetadataSource source, bool parseNonPartitioned)
        {
            var firstToken = token.GetFirstChildSkipComments();
            // Only BUCKET_COUNT is read, and int.Parse throws if its number does not fit an int;
            // every other hash option is ignored.
            if (firstToken.Symbol.Index == (int)SqlConstants.BUCKETCOUNT_ID)
            {
                Token numberToken = 
                    ParsedTreeHelper.FindToken(token, (int)SqlConstants.NUMBER_ID);
                if (numberToken != null)
                    index.BucketCount = int.Parse(numberToken.Text);
            }
        }
        #endregion
        #endregion
    }
}
