/*
 * Turns CREATE FULLTEXT STOPLIST and ALTER FULLTEXT STOPLIST parse trees into stoplist metadata in
 * the source's DataObjectsStore. Creation builds a FulltextStopList, links it to a source stoplist
 * or the system one, assigns a new id and owner, and stores it once a name is found. Alteration
 * looks the stoplist up by name and gathers one stop word and a language from the tokens. It then
 * adds, drops, drops by language or clears, according to the last action keyword.
 */
using System;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;
using GrammarParser = SelsaRen.Common.GrammarParser;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    /// <summary>
    /// Loader for stoplist statements; its only field is the metadata source, so parsing one
    /// statement leaves nothing behind in the loader for the next.
    /// </summary>
    class FulltextStopListLoader : ILoader
    {
        protected MetadataSource source;
        internal FulltextStopListLoader(MetadataSource source)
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
            switch (root.Symbol.Index)
            {
                case SqlLanguage.CREATE_FULLTEXT_STOPLIST:
                    ParseCreateObject(root);
                    break;
                case SqlLanguage.ALTER_FULLTEXT_STOPLIST:
                    ParseAlterObject(root);
                    break;
            }
        }

        /// <summary>
        /// The first OBJECT_NAME_PERIOD is the new stoplist's name and gets a fresh id from
        /// GetNextId; any later one becomes PrincipalName. OBJECT_NAME names a source stoplist
        /// resolved through ResolveParentStopListLink, while SYSTEM sets ParentStopListId to 0.
        /// </summary>
        private void ParseCreateObject(GrammarParser.Tokens.NonterminalToken root)
        {
            FulltextStopList stoplist = new FulltextStopList(this.source.DataObjectsStore);
            bool secondObjectParsed = false;
            for (int i = 0; i < root.Tokens.Length; i++)
            {
                switch (root.Tokens[i].Symbol.Index)
                {
                    case SqlLanguage.OBJECT_NAME:
                        string parent_stoplist_name = ObjectName.GetObjectName(root.Tokens[i]).Name;
                        stoplist.ResolveParentStopListLink(parent_stoplist_name);
                        break;
                    case SqlLanguage.SYSTEM:
                        stoplist.ParentStopListId = 0;
                        break;
                    case SqlLanguage.OBJECT_NAME_PERIOD:
                        if (secondObjectParsed == false)
                        {
                            stoplist.Name = ObjectName.GetObjectName(root.Tokens[i]).Name;
                            stoplist.Id = Helpers.GeneratingHelper.GetNextId(SqlTypes.FulltextStopList);
                            secondObjectParsed = true;
                        }
                        else
                            stoplist.PrincipalName = ObjectName.GetObjectName(root.Tokens[i]).Name;
                        break;
                }
            }

            // A stoplist is stored only once its name was read; without one, nothing is added.
            if (secondObjectParsed == true)
                source.DataObjectsStore.AddDataObject(stoplist);
        }

        private void ParseAlterObject(GrammarParser.Tokens.NonterminalToken root)
        {
            FulltextStopList stoplist = null;
            // A single stop word object collects the word text and language, so only one word is
            // applied per statement.
            FulltextStopWord word = new FulltextStopWord(this.source.DataObjectsStore);

            int lastToken = 0;
            bool language = false;

            for (int i = 0; i < root.Tokens.Length; i++)
            {
                if (root.Tokens[i].Symbol.Index == (int)SqlLanguage.OBJECT_NAME_PERIOD)
                {
                    string stoplist_name = ObjectName.GetObjectName(root.Tokens[i]).Name;
                    // Each OBJECT_NAME_PERIOD looks the stoplist up again by name, and the other
                    // tokens are read only once a stoplist has been found.
                    stoplist = source.DataObjectsStore.FindObject(SqlTypes.FulltextStopList, stoplist_name) as FulltextStopList;
                }

                if (stoplist != null)
                {
                    if (root.Tokens[i].Symbol.Index == (int)SqlLanguage.ADD || root.Tokens[i].Symbol.Index == (int)SqlLanguage.DROP 
                        || root.Tokens[i].Symbol.Index == (int)SqlLanguage.ALL)
                        lastToken = root.Tokens[i].Symbol.Index;

                    if (root.Tokens[i].Symbol.Index == (int)SqlLanguage.STRING)
                    {
                        // A string before the LANGUAGE keyword is the stop word; a string after it
                        // is the language name.
                        if (language == false)
                            word.Stopword = Helpers.StringHelper.ExtractQuoteString(root.Tokens[i].Text);
                        else
                            word.LanguageId = Helpers.GeneratingHelper.GetFullTextLanguageId(Helpers.StringHelper.ExtractQuoteString(root.Tokens[i].Text));
                    }

                    if (root.Tokens[i].Symbol.Index == (int)SqlLanguage.LANGUAGE)
                    {
                        language = true;
                        // For DROP ALL LANGUAGE x, lastToken becomes LANGUAGE, so only that
                        // language's words are dropped. A plain DROP ALL keeps ALL and clears the
                        // whole list.
                        if (lastToken == (int)SqlLanguage.ALL)
                            lastToken = root.Tokens[i].Symbol.Index;
                    }

                    if (root.Tokens[i].Symbol.Index == (int)SqlLanguage.INTEGER)
                        word.LanguageId = Helpers.GeneratingHelper.GetFullTextLanguageId(root.Tokens[i].Text);
                }
            }

            if (stoplist != null)
            {
                switch (lastToken)
                {
                    case SqlLanguage.ADD:
                        // ADD and DROP need a nonempty word and a LanguageId of 0 or more;
                        // otherwise the statement changes nothing.
                        if (word.Stopword != null && word.Stopword.Length != 0 && word.LanguageId >= 0)
                            stoplist.StopWords.Add(word);
                        break;
                    case SqlLanguage.DROP:
                        if (word.Stopword != null && word.Stopword.Length != 0 && word.LanguageId >= 0)
                            stoplist.DropStopWord(word);
                        break;
                    case SqlLanguage.LANGUAGE:
                        if (word.LanguageId >= 0)
                            stoplist.DropStopWordsByLanguage(word);
                        break;
                    case SqlLanguage.ALL:
                        stoplist.StopWords.Clear();
                        break;
                }
            }
        }
    }
}
