/*
 * Builds one columnstore Index from a CREATE COLUMNSTORE INDEX parse tree and adds it to the
 * metadata store. Each direct child of the root is dispatched by symbol: the name, parent name,
 * column list, option list, filegroup clause and filter each fill their part of the index. Options
 * are handled while the children are still being visited, so DROP_EXISTING reads whatever Name and
 * ParentName earlier children have already set.
 */
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;
using static SelsaRen.Common.ScriptMetadata.grammar;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
	internal class ColumnstoreIndexLoader : ILoader
	{
		readonly MetadataSource source;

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
			Index index = new Index(source.DataObjectsStore);
			// Compression starts at 3, the same value DATA_COMPRESSION = COLUMNSTORE sets below,
			// so it stays 3 when no compression option is given.
			index.IsColumnstoreIndex = true;

			// defaults
			index.DataCompression = 3;

			for (int i = 0; i < root.Tokens.Length; i++)
			{
				ParseColumnstoreIndexToken(root.Tokens[i], index);
			}

			// The index is stored only after every child is handled. By then a DROP_EXISTING
			// option has removed any stored index with the same parent and name, so this one takes
			// its place.
			source.DataObjectsStore.AddDataObject(index);
		}

		private void ParseColumnstoreIndexToken(Token token, Index index)
		{
			switch (token.Symbol.Index)
			{
				// create_columnstore_index
				case (int)symbols.CLUSTERED:
					index.IsClustered = true;
					break;
				// / create_columnstore_index
				case (int)symbols.id:
					// Only the Name part of the parsed identifier is kept.
					index.Name = ObjectName.GetObjectName(token).Name;
					break;

				// columnstore_index_ext
				case (int)symbols.parent_name:
					index.ParentName = ObjectName.GetObjectName(token);
					break;

				// create_columnstore_index
				case (int)symbols.column_list:
					ParseColumnstoreIndexColumns(token.AsNonterminal, index);
					break;

				// / columnstore_index_ext
				case (int)symbols.index_option_list:
					ParseColumnstoreIndexOptions(token.AsNonterminal, index);
					break;

				// columnstore_index_ext
				case (int)symbols.columnstore_filegroup_on_option:
					ParseColumnstoreIndexOnOption(token.AsNonterminal, index);
					break;

				// columnstore_index_ext
				case (int)symbols.where_expr:
					index.Filter = token.AsNonterminal.TextWithGarbage.Trim();
					break;
				default:
					break;


			}

		}

		private void ParseColumnstoreIndexOptions(NonterminalToken token, Index index)
		{
			// Every index_option node under the list is handled in tree order, so a repeated
			// option overwrites the value set earlier.
			var tokens = ParsedTreeHelper.FindTokens(token, (int)symbols.index_option, null, null);

			foreach (var item in tokens)
			{
				ParseColumnstoreIndexOption(item.AsNonterminal, index);
			}
		}

		private void ParseColumnstoreIndexColumns(NonterminalToken token, Index index)
		{
			var parsedColumns = ParsedTreeHelper.GetColumns(token, false);

			foreach (var item in parsedColumns)
			{
				index.IndexColumns.Add(new IndexColumn(source.DataObjectsStore, item.Key.Name));
			}
		}

		private void ParseColumnstoreIndexOption(NonterminalToken token, Index index)
		{
			for (int i = 0; i < token.Tokens.Length; i++)
			{
				Token item = token.Tokens[i];

				switch (item.Symbol.Index)
				{
					// compression_delay
					case (int)symbols.COMPRESSION_DELAY:
						// MINUTES is searched for in the whole option, and the value is the token
						// two places after the keyword, past the equals sign. COMPRESSION_DELAY =
						// 5 MINUTES gives 5 * 60 = 300, while = 5 alone keeps 5. A non-integer
						// value leaves CompressionDelay unchanged.
						Token sub = ParsedTreeHelper.FindToken(token, (int)symbols.MINUTES);
						Token valueToken = ParsedTreeHelper.GetNextToken(item, 2);
						if (valueToken != null && valueToken.Symbol.Index == (int)symbols._INTEGER_LITERAL && int.TryParse(valueToken.Text, out int value))
						{
							//convert minutes to seconds
							if (sub != null)
							{
								value = value * 60;
							}
							index.CompressionDelay = value;
						}
						break;
					case (int)symbols.DATA_COMPRESSION:
						// COLUMNSTORE maps to 3 and COLUMNSTORE_ARCHIVE to 4; any other level
						// leaves the current value.
						Token o = ParsedTreeHelper.FindToken(token, (int)symbols.data_compression_level);

						if (o != null)
						{
							Token ds = o.AsNonterminal.FirstTokenNonComment;

							if (ds != null)
							{
								if (ds.Symbol.Index == (int)symbols.COLUMNSTORE)
								{
									index.DataCompression = 3;
								}

								if (ds.Symbol.Index == (int)symbols.COLUMNSTORE_ARCHIVE)
								{
									index.DataCompression = 4;
								}
							}
						}
						break;
					// drop_existing_option
					case (int)symbols.DROP_EXISTING:
						// for create index with drop_existing = on build column store(clustered) index
						// ignore create column store index 
						Index columnStore = source.DataObjectsStore.FindSubObject(Enums.SqlTypes.Index, index.ParentName, index.Name, true) as Index;
						// A stored index with the same parent and name is removed, so the one
						// being parsed replaces it when it is added. When none is stored, nothing
						// changes.
						if (columnStore != null)
						{
							source.DataObjectsStore.RemoveDataObject(columnStore);

						}
						break;
				}
			}
		}

		private void ParseColumnstoreIndexOnOption(NonterminalToken token, Index index)
		{

			// Only a file_group node under the ON clause is passed to the table loader's
			// filegroup/partition parser; without one the clause adds nothing to the index.
			if (!(ParsedTreeHelper.FindToken(token, (int)symbols.file_group, false) is NonterminalToken onPartitionToken))
			{
				return;
			}
			TableLoader.ParseFileGroupPartitionsClause(onPartitionToken, index, source);
		}
	}
}
