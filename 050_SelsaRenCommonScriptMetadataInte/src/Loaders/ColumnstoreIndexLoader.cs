/*
 * Turns a parsed CREATE COLUMNSTORE INDEX statement into an Index object and adds it to the object
 * store. ParseCreateColumnstoreIndex walks the root's direct children in order and sends each to
 * ParseColumnstoreIndexToken, which fills in name, parent table, clustering, columns, filter, WITH
 * options and the ON clause. The index starts with COLUMNSTORE compression, and a DATA_COMPRESSION
 * option can replace it. The DROP_EXISTING option looks up an index in the store by the name and
 * parent already read, so it depends on those tokens coming before the WITH clause.
 */
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;
using System.Collections.Generic;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    internal class ColumnstoreIndexLoader : ILoader
    {
        private readonly MetadataSource source;

        internal ColumnstoreIndexLoader(MetadataSource source)
        {
            this.source = source;
        }

        public void LoadObject(NonterminalToken root)
        {
            ParseCreateColumnstoreIndex(root);
        }

        private void ParseCreateColumnstoreIndex(NonterminalToken root)
        {
            Index columnstoreIndex = new Index(source.DataObjectsStore);
            // Columnstore is marked up front with COLUMNSTORE as the default compression, and this
            // value stays unless DATA_COMPRESSION names a different one.
            columnstoreIndex.IsColumnstoreIndex = true;
            columnstoreIndex.DataCompression = (int) IndexCompression.COLUMNSTORE;
            foreach (Token token in root.Tokens)
            {
                ParseColumnstoreIndexToken(token, columnstoreIndex);
            }
            // The index is added only after all tokens are read, so options that look up this
            // index by name never find the new object itself.
            source.DataObjectsStore.AddDataObject(columnstoreIndex);
        }

        private void ParseColumnstoreIndexToken(Token token, Index index)
        {
            switch (token.Symbol.Index)
            {
                case(int) Terminals.clustered:
                    index.IsClustered = true;
                    break;
                case(int) Nonterminals.simple_name:
                    // Only the Name part of the parsed index name is kept; the parent table comes
                    // from the object_name token.
                    index.Name = ObjectName.GetObjectName(token).Name;
                    break;
                case(int) Nonterminals.object_name:
                    index.ParentName = ObjectName.GetObjectName(token);
                    break;
                case(int) Nonterminals.column_name_list:
                    ParseColumnstoreIndexColumns(token.AsNonterminal, index);
                    break;
                case (int) Nonterminals.index_with_opt:
                    ParseColumnstoreIndexOptions(token.AsNonterminal, index);
                    break;
                case (int) Nonterminals.on_opt:
                    ParseColumnstoreIndexOnOption(token.AsNonterminal, index);
                    break;
                case (int) Nonterminals.index_predicate:
                    // The filter keeps the predicate's full text, including garbage, trimmed of
                    // outer whitespace.
                    index.Filter = token.AsNonterminal.TextWithGarbage.Trim();
                    break;
                default:
                    break;
            }
        }

        private void ParseColumnstoreIndexOptions(NonterminalToken token, Index index)
        {
            IList<Token> options = token.FindTokens((int)Nonterminals.index_option);
            foreach (Token option in options)
            {
                ParseColumnstoreIndexOption(option.AsNonterminal, index);
            }
        }
        
        private void ParseColumnstoreIndexColumns(NonterminalToken token, Index index)
        {
            // Only the column names are used; the bool paired with each column is ignored, so
            // every column is added the same way and in list order.
            List<KeyValuePair<ObjectName, bool>> columns = token.GetColumns(false);
            foreach (KeyValuePair<ObjectName, bool> column in columns)
            {
                index.IndexColumns.Add(new IndexColumn(source.DataObjectsStore, column.Key.Name));
            }
        }

        /// <summary>
        /// Handles one index_option node by scanning its direct children for a known option
        /// keyword; other keywords fall through unchanged.
        /// </summary>
        private void ParseColumnstoreIndexOption(NonterminalToken token, Index index)
        {
            foreach (Token child in token.Tokens)
            {
                switch (child.Symbol.Index)
                {
                    case(int) Terminals.compression_delay:
                        // MINUTES is looked up anywhere in the option node, while the value is
                        // taken two tokens after the keyword; when MINUTES is present the integer
                        // is multiplied by 60, so 10 MINUTES is stored as 600, and a bare 10 is
                        // stored as 10.
                        Token minutesToken = token.FindToken((int) Terminals.minutes);
                        Token valueToken = child.GetNextToken(2);
                        if (valueToken != null && valueToken.Symbol.Index == (int) Terminals.integer)
                        {
                            int compressionTime;
                            // A value that fails int.TryParse, such as one out of Int32 range,
                            // leaves CompressionDelay unchanged instead of throwing.
                            if (int.TryParse(valueToken.Text, out compressionTime))
                            {
                                if (minutesToken != null)
                                {
                                    compressionTime *= 60;
                                }
                                index.CompressionDelay = compressionTime;
                            }
                        }
                        break;
                    case(int) Terminals.data_compression:
                        Token dataCompressionToken = token.FindToken((int)Nonterminals.data_compression_option);
                        if (dataCompressionToken != null)
                        {
                            Token option = dataCompressionToken.AsNonterminal.FirstTokenNonComment;
                            if (option != null)
                            {
                                // Only COLUMNSTORE and COLUMNSTORE_ARCHIVE change the value; any
                                // other compression keyword keeps the current setting.
                                if (option.Symbol.Index == (int)Terminals.columnstore)
                                {
                                    index.DataCompression = (int)IndexCompression.COLUMNSTORE;
                                }
                                if (option.Symbol.Index == (int)Terminals.columnstore_archive)
                                {
                                    index.DataCompression = (int)IndexCompression.COLUMNSTORE_ARCHIVE;
                                }
                            }
                        }
                        break;
                    case (int) Terminals.drop_existing:
                        // Searches the store for an index of the same parent and name, which the
                        // earlier simple_name and object_name tokens must already have set; the
                        // match it finds is removed so the new index replaces it.
                        Index idx = source.DataObjectsStore.FindSubObject(SqlTypes.Index, index.ParentName, index.Name, true) as Index;
                        if (idx != null)
                        {
                            source.DataObjectsStore.RemoveDataObject(idx);
                        }
                        break;
                    default:
                        break;
                }                
            }
        }

        private void ParseColumnstoreIndexOnOption(NonterminalToken token, Index index)
        {
            // An on_opt without an ON child adds no filegroup or partition data to the index.
            NonterminalToken on = token.FindToken((int)Nonterminals.on, false) as NonterminalToken;
            if (on != null)
            {
                TableLoader.ParseFileGroupPartitionsClause(on, index, source);
            }
        }
    }
}
