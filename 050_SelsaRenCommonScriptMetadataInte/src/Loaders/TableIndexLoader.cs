/*
 * Builds index and key-constraint metadata from the parse-tree tokens of a table definition and
 * stores it in the source's object store. GetDataObject creates an IndexConstraint, gives it the
 * next per-table index number, sets primary key or unique flags, and passes clustering, option,
 * storage and column-list children to ParseBody. ParseBody records the key columns as IndexColumn
 * objects, taken from an explicit column list or else from the column the constraint sits beside,
 * and reports through a field whether a list was present. LoadObject then names an unnamed index
 * and adds it to the store. The internal static option parsers work on any IIndex or IHashIndex
 * and need no loader instance.
 */
#region Usings
using System;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;
using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;
#endregion

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    /// <summary>
    /// Loader for inline and table-level index constraints; TableId, TableName, Column and Source
    /// come from the ColumnConstraintLoader base, and Column may be null when the constraint is not
    /// declared on a column.
    /// </summary>
    class TableIndexLoader : ColumnConstraintLoader
    {
        #region Fields
        /// <summary>
        /// Per-call flag shared between GetDataObject and ParseBody: cleared at the start of
        /// GetDataObject and set by ParseBody only when a column_list child was found.
        /// </summary>
        private bool hasExplicitColumnsList;
        #endregion

        #region Constructor
        public TableIndexLoader(MetadataSource source) : base(source)
        {
        }
        #endregion
        #region Methods
        /// <summary>
        /// Per-table index number for this loader's table, distinct from the object Id that
        /// GetDataObject takes from base.GetNextId.
        /// </summary>
        public int GetNextId()
        {
            return GetNextId(TableId,Source.DataObjectsStore);
        }

        #region ColumnConstraintLoader Members
        /// <summary>
        /// Returns one more than the highest IndexId among the table's index sub-objects, or 1 when
        /// there are none; for example, existing IndexIds 1 and 3 give 4, so gaps are not reused.
        /// Sub-objects that are not IndexConstraint are ignored.
        /// </summary>
        public static int GetNextId(int table_id, DataObjectsStore dataObjectsStore)
        {
            int initVal = 1;
            // Get max Id
            foreach (DataObject t in dataObjectsStore.FindAllSubObjects(SqlTypes.Index, table_id))
            {
                IndexConstraint i = t as IndexConstraint;
                if (i != null)
                {
                    int val = i.IndexId + 1;
                    initVal = (initVal < val) ? val : initVal;
                }
            }
            return initVal;
        }

        /// <summary>
        /// Adds the index only when GetDataObject produced an IndexConstraint; its IndexColumn rows
        /// are already in the store by then, because ParseBody adds them directly.
        /// </summary>
        public override void LoadObject(NonterminalToken root)
        {
            IndexConstraint i = GetDataObject(root) as IndexConstraint;
            if (i != null)
            {
                if (i.Name == null)
                {
                    // An index with no inline_index_name token gets a generated name built from
                    // its type, the table, the declaring column and the table id.
                    i.Name = GeneratingHelper.GenerateSystemName(i.ObjectType, TableName, Column, TableId);
                }
                Source.DataObjectsStore.AddDataObject(i);
            }
        }

        /// <summary>
        /// IndexId is assigned before the children are parsed because ParseBody copies it into
        /// every IndexColumn it creates.
        /// </summary>
        public override DataObject GetDataObject(NonterminalToken root)
        {
            // Holds the declaring column's nullability from before a primary key forced it to
            // false; it stays false when there is no primary key or no column, and is written back
            // below only when an explicit column list was found.
            object isIdentity = false;
            hasExplicitColumnsList = false;
            IndexConstraint index = new IndexConstraint(Source.DataObjectsStore);
            index.ParentTableId = TableId;
            index.IndexId = GetNextId();
            for (int i = 0; i < root.Tokens.Length; i++)
            {
                Token t = root.Tokens[i];
                switch (t.Symbol.Index)
                {
                    //inline         
                    case 1165: // primary_constraint
                        {
                            index.IsPrimaryKey = true;
                            if (Column != null)
                            {
                                isIdentity = Column.IsNullable;
                                // A primary key declared on a column makes that column
                                // non-nullable; the saved value lets the later restore undo this
                                // when the key actually lists other columns.
                                Column.IsNullable = false;
                            }
                        }
                        break;
                    case 1535: //  unique_constraint
                        {
                            index.IsUnique = true;
                            // A unique constraint sets both the general uniqueness flag and the
                            // flag recording that it came from a UNIQUE constraint.
                            index.IsUniqueConstraint = true;
                        }
                        break;
                    case 1858: //  index_definition_clustered
                    case 1897: //  index_definition_clustered_columnstore
                    case 2655: //  index_options_key_constraint : WITH '(' index_option_list_no_computed ')' {$ $.AsNonterminal=$2.AsNonterminal;$.AnnotateChild($2);new IndexOptionsListAnnotation($);
                    case 2656: //  index_options_key_constraint : WITH '(' index_option_list_no_computed error {$ $.AsNonterminal=$2.AsNonterminal;$.AnnotateChild($2);new IndexOptionsListAnnotation($);
                    case 2657: //  index_options_key_constraint : '(' index_option_list_no_computed ')' {$ $.AsNonterminal=$2.AsNonterminal;$.AnnotateChild($2);new IndexOptionsListAnnotation($);
                    case 2658: //  index_options_key_constraint : '(' index_option_list_no_computed error {$ $.AsNonterminal=$2.AsNonterminal;$.AnnotateChild($2);new IndexOptionsListAnnotation($); 
                    case 2667: //  index_options_key_constraint : error {$ $.AsNonterminal=$0.AsNonterminal;$.AnnotateChild($0);new IndexOptionsListAnnotation($);
                        {
                            // Clustered, columnstore and key-constraint option tokens all carry
                            // the body of the index, so each is handed to ParseBody with the same
                            // IndexConstraint; ParseBody can then overwrite values set by an
                            // earlier token.
                            ParseBody(t.AsNonterminal, index);
                        }
                        break;
                }
            }
            if (index.ObjectType != string.Empty)
            {
                // The general object Id is taken only for an index whose ObjectType is non-empty;
                // otherwise Id keeps whatever the IndexConstraint constructor set.
                index.Id = base.GetNextId();
            }
            // A PRIMARY KEY with an explicit column list constrains the listed columns, not the
            // column it is declared beside, so that column's nullability is restored;
            // hasExplicitColumnsList is set in ParseBody and cleared at the start of each call.
            if (hasExplicitColumnsList && Column!=null)
            {
                Column.IsNullable = isIdentity;
            }
            return index;
        }
        #endregion

        /// <summary>
        /// Walks the body's direct children, setting clustering, name, options, storage and hash
        /// flags on the index, and remembers the column list so it is processed only after the
        /// loop.
        /// </summary>
        private void ParseBody(NonterminalToken root, IndexConstraint index)
        {
            Token columnToken = null;
            for (int i = 0; i < root.Tokens.Length; i++)
            {
                Token t = root.Tokens[i];
                switch (t.Symbol.Index)
                {
                    case 1853: //  inline_index_definition : index_type '(' index_column_list_key_constraint ')' {$ $.AsNonterminal=$1.AsNonterminal;$1.AnnotateChild($0,$2,$4);
                    {
                        TerminalToken indexTypeToten = null;
                        for (int j = 0; j < t.AsNonterminal.Tokens.Length; j++)
                        {
                            Token token = t.AsNonterminal.Tokens[j];
                            if (token is CommentToken)
                                continue;
                            // The first non-comment child of the definition is the index type
                            // token; IsClustered becomes true only when its symbol index is 305,
                            // and stays unchanged when every child is a comment.
                            indexTypeToten = token.AsTerminal;
                            break;
                        }
                        if (indexTypeToten != null)
                            index.IsClustered = (indexTypeToten.Symbol.Index == 305);
                    }
                        break;
                    case 1053:
                    case 305:
                        {
                            // The same 305 test is applied when the type token appears directly as
                            // a child instead of inside an inline definition.
                            index.IsClustered = (t.Symbol.Index == 305);
                        }

                        break;
                    case 2398: //  inline_index_name : IDENTIFIER
                        {
                            // Quotes are stripped from the identifier text with comments removed,
                            // and only the Name part of the parsed ObjectName is kept.
                            ObjectName o = new ObjectName(StringHelper.ExtractQuoteString(ParsedTreeHelper.GetTextWithoutComment(t)));
                            index.Name = o.Name;
                        }
                        break;
                    case 1873: //  index_options : WITH '(' index_option_list index_option_list_no_computed ')' 
                               //                {$ $.AsNonterminal=$2.AsNonterminal;$.AnnotateChild($0,$2,$3);new IndexOptionsListAnnotation($2,$3);$.AnnotateChild($4);
                               //                new IndexOptionsListAnnotation($);
                        {

                            for (int j = 0; j < t.AsNonterminal.Tokens.Length; j++)
                            {
                                Token token = t.AsNonterminal.Tokens[j];
                                switch (token.Symbol.Index)
                                {
                                    case 863: // INT_CONST
                                        {
                                            // Byte.Parse throws for text that is not a whole
                                            // number between 0 and 255, so a fill factor above 255
                                            // fails the whole parse instead of being clamped.
                                            index.FillFactor = Byte.Parse(token.Text);
                                        }
                                        break;
                                    case 2314: // index_option
                                        ParseIndexOptions(token.AsNonterminal, index, Source);
                                        break;
                                    case 2303: // index_option_hash_internal
                                    // Symbol 1909 is handled as a hash option here as well as at
                                    // the outer level, so a nested hash definition inside the
                                    // options is also parsed by ParseHashIndexOptions.
                                    case 1909:
                                        ParseHashIndexOptions(token.AsNonterminal, index, Source);
                                        break;
                                }
                            }
                        }
                        break;
                    case 1909: // inline_index_definition_nonclustered_hash
                        {
                            for (int j = 0; j < t.AsNonterminal.Tokens.Length; j++)
                            {
                                Token token = t.AsNonterminal.Tokens[j];
                                switch (token.Symbol.Index)
                                {
                                    case 863: // INT_CONST
                                        {
                                            index.FillFactor = Byte.Parse(token.Text);
                                        }
                                        break;
                                    case 2314: // index_option
                                        ParseIndexOptions(token.AsNonterminal, index, Source);
                                        break;
                                    case 2303: // index_option_hash_internal
                                        ParseHashIndexOptions(token.AsNonterminal, index, Source);
                                        break;
                                }
                            }
                        }
                        break;
                    case 1876: //  column_list : '(' key_column_list error               {$ $.AsNonterminal=$1.AsNonterminal;$.AnnotateChild($);new ColumnListAnnotation($);
                    case 1877: //  column_list : '(' key_column_list ')'                 {$ $.AsNonterminal=$1.AsNonterminal;$.AnnotateChild($);new ColumnListAnnotation($);
                    {
                        // Only the last column_list child is kept; it is expanded after the loop
                        // so that whatever the other children set on the index, such as
                        // PartitionColumn, is already in place regardless of token order.
                        columnToken = t;
                    }
                        break;
                    case 2408: // data_space_spec INDEX [127:1044] :  filegroup_or_partition_scheme_clause storage_block {$ $.AnnotateChild($0,$1);$.AsNonterminal=$0.AsNonterminal;computedColumn.AnnotateChild($0);
                    case 2409: // data_space_spec  :   filegroup_or_partition_scheme_clause {$ $.AnnotateChild($0);$.AsNonterminal=$0.AsNonterminal;computedColumn.AnnotateChild($0);}
                    {
                        // Filegroup and partition-scheme storage is parsed by the table loader,
                        // which fills the same storage properties it fills for tables.
                        TableLoader.ParseFileGroupPartitionsClause(t.AsNonterminal, index, Source);
                    }
                        break;
                    case 806: //  DISTRIBUTION SHORT_FORM '(' index_column_list_key_constraint ')'
                    case 1871: //  index_definition_nonclustered_hash
                        {
                            index.IsHashIndex = true;
                        }
                        break;
                }
            }
            if (columnToken != null)
            {
                hasExplicitColumnsList = true;
                var keyOrdinal = 1;
                // Each listed column is looked up by name among the table's columns; names that
                // are not found are skipped without taking an ordinal, so for (a, missing, b)
                // column a gets KeyOrdinal 1 and b gets 2. The pair's value gives the descending
                // flag.
                foreach (var pair in columnToken.AsNonterminal.GetColumns(false))
                {
                    DataObject column = Source.DataObjectsStore.FindSubObject(SqlTypes.TableColumn,
                      index.ParentTableId, pair.Key.Name);
                    if (column != null)
                    {
                        IndexColumn indexColumn = new IndexColumn(Source.DataObjectsStore, column.Name);
                        indexColumn.KeyOrdinal = keyOrdinal++;
                        indexColumn.IndexId = index.IndexId;
                        indexColumn.ParentTableId = index.ParentTableId;
                        indexColumn.IsDescendingKey = pair.Value;
                        indexColumn.ColumnId = column.Id;
                        if(index.PartitionColumn!=null)
                        {
                            // Every key column copies the partition ordinal of the index's
                            // partition column, if one was set, so all key columns carry the same
                            // value.
                            indexColumn.PartitionOrdinal = index.PartitionColumn.PartitionOrdinal;
                        }
                        Source.DataObjectsStore.AddDataObject(indexColumn);
                    }
                }
            }
            else
            {
                // Without an explicit list, the index covers just the column it was declared
                // beside, as an ascending key with ordinal 1.
                IndexColumn indexColumn = new IndexColumn(Source.DataObjectsStore, Column.Name);
                indexColumn.KeyOrdinal = 1;
                indexColumn.IndexId = index.IndexId;
                indexColumn.ParentTableId = index.ParentTableId;
                indexColumn.IsDescendingKey = false;
                indexColumn.ColumnId = Column.Id;
                if (index.PartitionColumn != null)
                {
                    indexColumn.PartitionOrdinal = index.PartitionColumn.PartitionOrdinal;
                }
                Source.DataObjectsStore.AddDataObject(indexColumn);
            }
        }

        /// <summary>
        /// Applies each option token found under the given root to the index, passing partition
        /// number -1 and parseNonPartitioned true so the options apply to the index as a whole.
        /// </summary>
        internal static void ParseIndexOptions(NonterminalToken root, IIndex index, MetadataSource source)
        {
            var options = new System.Collections.Generic.List<int>();
            {
                options.Add(2314);
            }
            foreach (Token t in root.FindTokens(2313,
                                                options, null))
            {
                ParseIndexOption(t as NonterminalToken, index, -1, source, true);
            }
        }
        /// <summary>
        /// Every option parsed here resets IsDisabled to false, whichever option it is.
        /// </summary>
        internal static void ParseIndexOption(NonterminalToken token, IIndex index, int partitionNumber, MetadataSource source, bool parseNonPartitioned)
        {
            Token firstChild = ParsedTreeHelper.GetFirstChildSkipComments(token);
            // The first switch handles the ON/OFF options, each read from its 2410 child with
            // GetValueFromOnOff and left unchanged when that child is absent.
            index.IsDisabled = false;
            switch (firstChild.Symbol.Index)
            {
                case 1121: // PAD_INDEX
                    {
                        NonterminalToken suffix = token.FindToken(2410, false).AsNonterminal;
                        if (suffix != null)
                        {
                            index.IsPadded = suffix.GetValueFromOnOff();
                        }
                    }
                    break;
                case 836: // IGNORE_DUP_KEY
                    {
                        NonterminalToken suffix = token.FindToken(2410, false).AsNonterminal;
                        if (suffix != null)
                        {
                            index.IgnoreDupKey = suffix.GetValueFromOnOff();
                        }
                    }
                    break;
                case 1441: // STATISTICS_NORECOMPUTE
                    {
                        NonterminalToken suffix = token.FindToken(2410, false).AsNonterminal;
                        if (suffix != null)
                        {
                            index.NoRecompute = suffix.GetValueFromOnOff();
                        }
                    }
                    break;
                case 78: // ALLOW_ROW_LOCKS
                    {
                        NonterminalToken suffix = token.FindToken(2410, false).AsNonterminal;
                        if (suffix != null)
                        {
                            index.AllowRowLocks = suffix.GetValueFromOnOff();
                        }
                    }
                    break;
                case 77: // ALLOW_PAGE_LOCKS
                    {
                        NonterminalToken suffix = token.FindToken(2410, false).AsNonterminal;
                        if (suffix != null)
                        {

                            index.AllowPageLocks = suffix.GetValueFromOnOff();
                        }
                    }
                    break;
            }
            // The second switch handles options that carry a value: FILLFACTOR from its integer
            // constant, and data compression only when the index also implements IDataSpaceObject.
            switch (firstChild.Symbol.Index)
            {
                case 743: // FILLFACTOR
                {
                    Token token1 = token.FindToken(863, false);
                    if (token1 != null)
                    {
                        // As in ParseBody, Byte.Parse rejects any fill factor outside 0 to 255 by
                        // throwing.
                        index.FillFactor = Byte.Parse(token1.Text);
                    }
                }
                    break;
                case 2014:
                    {
                        IDataSpaceObject iPProperties = index as IDataSpaceObject;
                        if (iPProperties != null)
                        {
                            // The partition number and the parseNonPartitioned flag are passed
                            // through unchanged, so the caller decides whether compression applies
                            // to one partition or to the whole index.
                            TableLoader.ParseDataCompression(firstChild.AsNonterminal, iPProperties, partitionNumber, source, parseNonPartitioned);
                        }
                    }
                    break;
            }
        }
        /// <summary>
        /// A 1909 root is itself one hash option and is parsed directly; any other root is searched
        /// for 2302 tokens, each parsed as a separate option.
        /// </summary>
        internal static void ParseHashIndexOptions(NonterminalToken root, IHashIndex index, MetadataSource source)
        {
            if (root.Symbol.Index == 1909)
            {
                ParseHashIndexOption(root, index, -1, source, true);
            }
            else
            {
                var options = new System.Collections.Generic.List<int>();
                {
                    options.Add(2314);
                }
                foreach (Token t in root.FindTokens(
                    2302, options, null))
                {
                    ParseHashIndexOption(t as NonterminalToken, index, -1, source, true);
                }
            }
        }
        /// <summary>
        /// Scans the token's direct children for 254 or 2303 nodes and takes the first integer
        /// constant under each as BucketCount; when several match, the last one wins.
        /// </summary>
        internal static void ParseHashIndexOption(NonterminalToken token, IHashIndex index, int partitionNumber, MetadataSource source, bool parseNonPartitioned)
        {
            for (int i = 0; i < token.Tokens.Length; i++)
            {
                switch (token.Tokens[i].Symbol.Index)
                {
                    case 254:
                    case 2303: // index_option_hash_internal
                    {
                        Token val;
                        // When the node's first child is a 2302 token, the constant is searched
                        // only inside that child; otherwise the whole node is searched.
                        if (token.Tokens[i].AsNonterminal.Tokens.Length > 0
                            && token.Tokens[i].AsNonterminal.Tokens[0].Symbol.Index ==
                            2302)
                        {
                            val = token.Tokens[i].AsNonterminal.Tokens[0].AsNonterminal
                                .FindToken(863, false);
                        }
                        else
                        {
                            val = token.Tokens[i].AsNonterminal.FindToken(863,
                                                                          false);
                        }
                        if (val != null)
                        {
                            // Int32.Parse throws on text that does not fit in a 32-bit signed
                            // integer, so an oversized bucket count fails the parse.
                            index.BucketCount = Int32.Parse(val.Text);
                        }
                        // This break leaves only the switch, so the loop goes on to check the
                        // remaining children.
                        break;
                    }
                }
            }
        }
        #endregion
    }
}
