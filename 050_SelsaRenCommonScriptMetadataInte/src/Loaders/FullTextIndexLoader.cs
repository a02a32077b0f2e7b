/*
 * Turns parsed CREATE FULLTEXT INDEX and ALTER FULLTEXT INDEX statements into full-text index
 * metadata held in the source's DataObjectsStore. LoadObject dispatches on the root symbol. The
 * create path builds a new FulltextIndex from the table name, key index name, column list,
 * catalog/filegroup clause and WITH options, and stores it. The alter path finds an existing index
 * in the store and changes it in place. Both paths parse column definitions with one shared
 * helper, and option keywords are read by position: a remembered preceding keyword decides what a
 * following OFF or name applies to.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;
using GrammarParser = SelsaRen.Common.GrammarParser;
using SelsaRen.Common.ScriptMetadata.Helpers;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    /// <summary>
    /// Loader for full-text index statements; its only field is the metadata source, so parsing one
    /// statement leaves nothing behind in the loader for the next.
    /// </summary>
    class FullTextIndexLoader : ILoader
    {
        /// <summary>
        /// Supplies the DataObjectsStore that new objects are created against and added to, and
        /// that ALTER lookups search.
        /// </summary>
        protected MetadataSource source;
        public FullTextIndexLoader(MetadataSource source)
        {
            this.source = source;
        }

        /// <summary>
        /// Builds object from parse tree
        /// </summary>
        /// <param name="root"></param>
        public void LoadObject(GrammarParser.Tokens.NonterminalToken root)
        {
            // A root with any other symbol is ignored and nothing is stored.
            if (root.Symbol.Index == SqlLanguage.CREATE_FULLTEXT_INDEX)
                ParseCreateObject(root);
            else if (root.Symbol.Index == SqlLanguage.ALTER_FULLTEXT_INDEX)
                ParseAlterObject(root);
        }

        /// <summary>
        /// Parse create full text index statement
        /// </summary>
        /// <param name="root">Parse tree root</param>
        private void ParseCreateObject(GrammarParser.Tokens.NonterminalToken root)
        {
            Objects.FulltextIndex ftindex = new FulltextIndex(this.source.DataObjectsStore);

            // Change tracking starts as "A", the same value the AUTO keyword sets, and changes
            // only if a CHANGE_TRACKING option appears later in the token list.
            ftindex.ChangeTrackingState = "A";
            // OBJECT_NAME tokens are told apart by order. The first is the table the index belongs
            // to (ParentName). Any later one is the key index, and its short Name becomes
            // UniqueIndexName.
            bool firstObjectParsed = false;
            bool secondObjectParsed = false;
            for (int i = 0; i < root.Tokens.Length; i++)
            {
                if (root.Tokens[i].Symbol.Index == SqlLanguage.OBJECT_NAME)
                {
                    ObjectName name = ObjectName.GetObjectName(root.Tokens[i]);

                    if (firstObjectParsed == false)
                    {
                        ftindex.ParentName = name;
                        firstObjectParsed = true;
                    }
                    else
                    {
                        ftindex.UniqueIndexName = name.Name;
                        secondObjectParsed = true;
                    }
                }
                else if (root.Tokens[i].Symbol.Index == SqlLanguage.FULL_TEXT_COLUMNS_DEFINITION)
                {
                    // Each FULL_TEXT_COLUMN_DEFINITION found under the column list becomes one
                    // FulltextIndexColumn. A definition that yields no column name is dropped
                    // rather than added.
                    var paramList = new List<int>();
                    paramList.Add(SqlLanguage.FULL_TEXT_COLUMN_DEFINITION);
                    var colDefTokens = ParsedTreeHelper.FindTokens(root.Tokens[i].AsNonterminal, paramList, null, paramList);
                    foreach (GrammarParser.Tokens.NonterminalToken colDef in colDefTokens)
                    {
                        FulltextIndexColumn indexColumn = new FulltextIndexColumn(this.source.DataObjectsStore);
                        if (ParseFulltextIndexParameters(colDef, indexColumn))
                            ftindex.Columns.Add(indexColumn);
                    }
                }
                else if (root.Tokens[i].Symbol.Index == SqlLanguage.PrimaryFileGroupFullTextOption)
                {
                    // Handles the ON clause that names the catalog and optional filegroup.
                    ParseCatalogFilegroupOption(root.Tokens[i].AsNonterminal, ftindex);
                }
                else if (root.Tokens[i].Symbol.Index == SqlLanguage.ASSIGN_FULL_TEXT_OPTION)
                {
                    var paramList = new List<int>();
                    paramList.Add(SqlLanguage.ASSIGN_FULL_TEXT_OPTION_ONE);
                    // Each ASSIGN_FULL_TEXT_OPTION_ONE is one WITH option. They are applied in
                    // token order, so a later option of the same kind overwrites an earlier one.
                    foreach (GrammarParser.Tokens.Token option in ParsedTreeHelper.FindTokens(root.Tokens[i].AsNonterminal, paramList, null, paramList))
                        ParseFulltextIndexOption((GrammarParser.Tokens.NonterminalToken)option, ftindex);
                }
            }

            // The index is stored only when a key index name was seen. A statement with just the
            // table name adds nothing to the store.
            if (secondObjectParsed)
                this.source.DataObjectsStore.AddDataObject(ftindex);
        }

        /// <summary>
        /// Reads one column definition into indexColumn and returns true only if an OBJECT_NAME
        /// gave it a column name. TYPE and LANGUAGE flip is_type_column so the next
        /// OBJECT_NAME_PERIOD goes to the right field. Example: tokens Doc, TYPE, Ext, LANGUAGE,
        /// 1033 give ColumnName Doc, TypeColumnName Ext, and LanguageId from
        /// GetFullTextLanguageId("1033").
        /// </summary>
        private static bool ParseFulltextIndexParameters(GrammarParser.Tokens.NonterminalToken param, FulltextIndexColumn indexColumn)
        {
            bool column_set = false;
            bool is_type_column = false;
            for (int i = 0; i < param.Tokens.Length; i++)
            {
                if (param.Tokens[i].Symbol.Index == (int)SqlLanguage.OBJECT_NAME)
                {
                    indexColumn.ColumnName = ObjectName.GetObjectName(param.Tokens[i]).Name;
                    column_set = true;
                }
                else if (param.Tokens[i].Symbol.Index == (int)SqlLanguage.TYPE)
                {
                    is_type_column = true;
                }
                else if (param.Tokens[i].Symbol.Index == (int)SqlLanguage.LANGUAGE)
                {
                    // Reset so that a language given as a name is not taken for a type column.
                    is_type_column = false;
                }
                else if (param.Tokens[i].Symbol.Index == (int)SqlLanguage.OBJECT_NAME_PERIOD)
                {
                    string type_or_language_col = ObjectName.GetObjectName(param.Tokens[i]).Name;
                    if (is_type_column)
                        indexColumn.TypeColumnName = type_or_language_col;
                    else
                        indexColumn.LanguageId = GeneratingHelper.GetFullTextLanguageId(type_or_language_col);
                }
                else if (param.Tokens[i].Symbol.Index == (int)SqlLanguage.STRING)
                {
                    // A quoted language is unquoted before lookup, and a numeric one is passed as
                    // its raw text, so both forms go through GetFullTextLanguageId.
                    indexColumn.LanguageId = GeneratingHelper.GetFullTextLanguageId(StringHelper.UnquoteObjectName(param.Tokens[i].Text));
                }
                else if (param.Tokens[i].Symbol.Index == (int)SqlLanguage.INTEGER)
                {
                    indexColumn.LanguageId = GeneratingHelper.GetFullTextLanguageId(param.Tokens[i].Text);
                }
                else if (param.Tokens[i].Symbol.Index == (int)SqlLanguage.STATISTICAL_SEMANTICS)
                {
                    indexColumn.StatisticalSemantics = true;
                }
            }

            return column_set;
        }

        /// <summary>
        /// collect_catalog alternates with each OBJECT_NAME_PERIOD: the first name is the catalog
        /// and the next is the filegroup. A FILEGROUP keyword forces the next name to be the
        /// filegroup. For ON FILEGROUP fg, the keyword sets the flag, so fg becomes FileGroupName
        /// and no catalog is set.
        /// </summary>
        private static void ParseCatalogFilegroupOption(GrammarParser.Tokens.NonterminalToken option, FulltextIndex index)
        {
            bool collect_catalog = false;
            for (int i = 0; i < option.Tokens.Length; i++)
            {
                if (option.Tokens[i].Symbol.Index == (int)SqlLanguage.OBJECT_NAME_PERIOD)
                {
                    if (collect_catalog == false)
                        index.FullTextCatalogName = ObjectName.GetObjectName(option.Tokens[i]).Name;
                    else
                    {
                        string groupname = ObjectName.GetObjectName(option.Tokens[i]).Name;
                        // A filegroup named primary, in any letter case, leaves FileGroupName
                        // unset.
                        if (StringHelper.CaseInsensitiveCompareString(groupname, "primary") != 0)
                            index.FileGroupName = groupname;
                    }
                    // Toggling lets a catalog, filegroup pair fill both fields in sequence.
                    collect_catalog = !collect_catalog;
                }

                // This is checked after the name branch, so the flag applies to the name after the
                // keyword, not to the current token.
                if (option.Tokens[i].Symbol.Index == (int)SqlLanguage.FILEGROUP)
                    collect_catalog = true;
            }
        }

        /// <summary>
        /// lastToken keeps the most recent CHANGE_TRACKING, SEARCH_PROPERTY_LIST or STOPLIST
        /// keyword, so a following OFF or name applies to that option. STOPLIST OFF clears the
        /// stoplist name and sets StoplistId to -1, and STOPLIST SYSTEM sets StoplistId to 0.
        /// </summary>
        private static void ParseFulltextIndexOption(GrammarParser.Tokens.NonterminalToken option, FulltextIndex index)
        {
            int lastToken = 0;
            for (int i = 0; i < option.Tokens.Length; i++)
            {
                if (option.Tokens[i].Symbol.Index == (int)SqlLanguage.CHANGE_TRACKING || option.Tokens[i].Symbol.Index == (int)SqlLanguage.SEARCH_PROPERTY_LIST
                    || option.Tokens[i].Symbol.Index == (int)SqlLanguage.STOPLIST)
                    lastToken = option.Tokens[i].Symbol.Index;
                else if (option.Tokens[i].Symbol.Index == (int)SqlLanguage.OFF)
                {
                    if (lastToken == (int)SqlLanguage.CHANGE_TRACKING)
                        index.ChangeTrackingState = "O";
                    else if (lastToken == (int)SqlLanguage.STOPLIST)
                    {
                        index.StopListName = string.Empty;
                        index.StoplistId = -1;
                    }
                    else if (lastToken == (int)SqlLanguage.SEARCH_PROPERTY_LIST)
                        index.SearchPropertyListName = string.Empty;
                }
                else if (option.Tokens[i].Symbol.Index == (int)SqlLanguage.MANUAL)
                    index.ChangeTrackingState = "M";
                else if (option.Tokens[i].Symbol.Index == (int)SqlLanguage.AUTO)
                    index.ChangeTrackingState = "A";
                else if (option.Tokens[i].Symbol.Index == (int)SqlLanguage.SYSTEM)
                    index.StoplistId = 0;
                else if (option.Tokens[i].Symbol.Index == (int)SqlLanguage.OBJECT_NAME_PERIOD)
                {
                    if (lastToken == (int)SqlLanguage.SEARCH_PROPERTY_LIST)
                        index.SearchPropertyListName = ObjectName.GetObjectName(option.Tokens[i]).Name;
                    else if (lastToken == (int)SqlLanguage.STOPLIST)
                        index.StopListName = ObjectName.GetObjectName(option.Tokens[i]).Name;
                }
            }
        }

        /// <summary>
        /// The table name is resolved with FindAllSubObjectsWithDefaultParentSchema, and the match
        /// is used only when exactly one index is found. With zero matches or several, index stays
        /// as it was and the actions are skipped.
        /// </summary>
        private void ParseAlterObject(GrammarParser.Tokens.NonterminalToken root)
        {
            FulltextIndex index = null;
            for (int i = 0; i < root.Tokens.Length; i++)
            {
                if (root.Tokens[i].Symbol.Index == (int)SqlLanguage.OBJECT_NAME)
                {
                    ObjectName name = ObjectName.GetObjectName(root.Tokens[i]);
                    var data_objects = source.DataObjectsStore.FindAllSubObjectsWithDefaultParentSchema(SqlTypes.FulltextIndex, name, true);
                    if (data_objects.Count == 1)
                        index = data_objects[0] as FulltextIndex;
                }

                // Action tokens that come before a resolved name are ignored.
                if (index != null)
                    if (root.Tokens[i].Symbol.Index == (int)SqlLanguage.ALTER_FULLTEXT_INDEX_ACTION)
                        ParseAlterIndexParameters(root.Tokens[i].AsNonterminal, index);
            }
        }

        /// <summary>
        /// Changes index in place. It handles the same option keywords as ParseFulltextIndexOption,
        /// plus ENABLE/DISABLE and adding and dropping columns.
        /// </summary>
        private void ParseAlterIndexParameters(GrammarParser.Tokens.NonterminalToken param, FulltextIndex index)
        {
            int last_token = 0;
            for (int i = 0; i < param.Tokens.Length; i++)
            {
                switch (param.Tokens[i].Symbol.Index)
                {
                    case SqlLanguage.DISABLE:
                        index.IsEnabled = false;
                        break;
                    case SqlLanguage.ENABLE:
                        index.IsEnabled = true;
                        break;
                    case SqlLanguage.CHANGE_TRACKING:
                    case SqlLanguage.SEARCH_PROPERTY_LIST:
                    case SqlLanguage.STOPLIST:
                        last_token = param.Tokens[i].Symbol.Index;
                        break;
                    case SqlLanguage.MANUAL:
                        index.ChangeTrackingState = "M";
                        break;
                    case SqlLanguage.AUTO:
                        index.ChangeTrackingState = "A";
                        break;
                    case SqlLanguage.OFF:
                        if (last_token == (int)SqlLanguage.CHANGE_TRACKING)
                            index.ChangeTrackingState = "O";
                        else if (last_token == (int)SqlLanguage.STOPLIST)
                        {
                            index.StoplistId = -1;
                            index.StopListName = string.Empty;
                        }
                        else if (last_token == (int)SqlLanguage.SEARCH_PROPERTY_LIST)
                            index.SearchPropertyListName = string.Empty;
                        break;
                    case SqlLanguage.SYSTEM:
                        index.StoplistId = 0;
                        break;
                    case SqlLanguage.OBJECT_NAME_PERIOD:
                        if (last_token == (int)SqlLanguage.SEARCH_PROPERTY_LIST)
                            index.SearchPropertyListName = ObjectName.GetObjectName(param.Tokens[i]).Name;
                        else if (last_token == (int)SqlLanguage.STOPLIST)
                            index.StopListName = ObjectName.GetObjectName(param.Tokens[i]).Name;
                        break;
                    // Added columns are parsed by the same helper as CREATE and appended to the
                    // existing Columns.
                    case SqlLanguage.FULL_TEXT_COLUMNS_DEFINITION:
                        var paramList = new List<int>();
                        paramList.Add(SqlLanguage.FULL_TEXT_COLUMN_DEFINITION);
                        var colDefTokens = ParsedTreeHelper.FindTokens(param.Tokens[i].AsNonterminal, paramList, null, paramList);
                        foreach (GrammarParser.Tokens.NonterminalToken colDef in colDefTokens)
                        {
                            FulltextIndexColumn indexColumn = new FulltextIndexColumn(this.source.DataObjectsStore);
                            if (ParseFulltextIndexParameters(colDef, indexColumn))
                                index.Columns.Add(indexColumn);
                        }
                        break;
                    // Each listed name removes every column that GetColoumnsByName returns for it.
                    // A name with no matching column changes nothing.
                    case SqlLanguage.ALTER_FULLTEXT_INDEX_COLUMNS_LIST:
                        var colList = ParsedTreeHelper.FindTokens(param.Tokens[i].AsNonterminal, 
                            SqlLanguage.OBJECT_NAME_PERIOD, new int[] { SqlLanguage.ALTER_FULLTEXT_INDEX_COLUMNS_LIST }, null);
                        foreach (GrammarParser.Tokens.Token col in colList)
                        {
                            ObjectName colName = ObjectName.GetObjectName(col as GrammarParser.Tokens.NonterminalToken);
                            foreach(FulltextIndexColumn indexCol in index.GetColoumnsByName(colName.Name))
                                index.Columns.Remove(indexCol);
                        }
                        break;
                }
            }
        }
    }
}
