/*
 * Builds an XML index from a parsed create statement and adds it to the store. LoadObject walks
 * the root's direct children: the first ID names the index and the second names the table. The
 * path node gives the column, and index options are parsed by
 * PrimaryUniqueConstraintLoader.ParseIndexOptions. The FOR clause picks the secondary type letter,
 * and the USING node names another XML index.
 */
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    internal class XmlIndexLoader : ILoader
    {
        private readonly MetadataSource source;

        internal XmlIndexLoader(MetadataSource source)
        {
            this.source = source;
        }

        #region ILoader members

        public void LoadObject(NonterminalToken root)
        {
            XmlIndex index = new XmlIndex(source.DataObjectsStore);
            bool tableFound = false;

            for (int i = 0; i < root.Tokens.Length; i++)
            {
                if (root.Tokens[i].Symbol.Index == GrammarModifiedConstants.ID)
                {
                    ObjectName name = ObjectName.GetObjectName(root.Tokens[i]);

                    // The first ID names the index and every later ID is taken as the table,
                    // generating a new id each time; with only one ID, the index has no table and
                    // no id.
                    if (!tableFound)
                    {
                        index.Name = name.Name;
                        tableFound = true;
                    }
                    else
                    {
                        index.Table = name;
                        index.Id = GeneratingHelper.GetNextId(SqlTypes.XmlIndex);
                    }
                }
                else if (root.Tokens[i].Symbol.Index == GrammarModifiedConstants.PATH)
                {
                    // A single ID under the path node sets the column; zero or several IDs leave
                    // ColumnName unset.
                    var skipTokens = new List<int> {GrammarModifiedConstants.ID};
                    List<Token> tokens =
                        ParsedTreeHelper.FindTokens(root.Tokens[i].AsNonterminal, skipTokens, null,
                            skipTokens);
                    if (tokens.Count == 1)
                    {
                        index.ColumnName = ObjectName.GetObjectName(tokens[0]).Name;
                    }
                }
                else if (root.Tokens[i].Symbol.Index == GrammarModifiedConstants.INDEX_OPTION)
                {
                    PrimaryUniqueConstraintLoader.ParseIndexOptions(root.Tokens[i].AsNonterminal, index, source);
                }
                else if (root.Tokens[i].Symbol.Index == GrammarModifiedConstants.OPT_XMLIND_TYPE)
                {
                    index.SecondaryType = ParseSecondaryType(root.Tokens[i].AsNonterminal);
                }
                else if (root.Tokens[i].Symbol.Index == GrammarModifiedConstants.USING_XML_INDEX)
                {
                    Token nameToken =
                        ParsedTreeHelper.FindToken(
                            root.Tokens[i].AsNonterminal
                            , GrammarModifiedConstants.ID
                            , false);
                    if (nameToken != null) index.UsingXmlIndexName = ObjectName.GetObjectName(nameToken).Name;
                }
            }
            // The index is added even if no name, table or column was found.
            source.DataObjectsStore.AddDataObject(index);
        }

        #endregion

        /// <summary>
        /// Returns the letter for the first FOR option among the direct children: VALUE gives "V",
        /// PATH gives "P" and PROPERTY gives "R". A null clause or one with no such option gives an
        /// empty string.
        /// </summary>
        private static string ParseSecondaryType(NonterminalToken forClause)
        {
            if (forClause == null) return string.Empty;

            for (int i = 0; i < forClause.Tokens.Length; i++)
            {
                if (forClause.Tokens[i].Symbol.Index == GrammarModifiedConstants.OPT_FOR_VALUE)
                {
                    return "V";
                }
                if (forClause.Tokens[i].Symbol.Index == GrammarModifiedConstants.OPT_FOR_PATH)
                {
                    return "P";
                }
                if (forClause.Tokens[i].Symbol.Index == GrammarModifiedConstants.OPT_FOR_PROPERTY)
                {
                    return "R";
                }
            }

            return string.Empty;
        }
    }
}
