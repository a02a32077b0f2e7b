/*
 * Turns a parsed external data source definition into an ExternalDataSource object in the
 * data-objects store. LoadObject reads the name and assigns an id. It then sends each option list
 * among the statement's direct children to ParseOptionList, which fills properties from
 * keyword/value pairs. The object is stored only after all options are applied, so the store never
 * sees it half-filled.
 */
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    internal class ExternalDataSourceLoader : ObjectLoader
    {
        // Constructors
        public ExternalDataSourceLoader(MetadataSource source)
            : base(source)
        {
        }

        public override void LoadObject(NonterminalToken root)
        {
            ExternalDataSource dataSource = new ExternalDataSource(Source.DataObjectsStore);

            // Without an object name the method returns before GetNextId is called, and nothing is
            // stored.
            var objectNameToken = ParsedTreeHelper.FindToken(root, SScriptConstants.ObjectName, false);
            if (objectNameToken == null)
                return;

            ObjectName name = ObjectName.GetObjectName(objectNameToken);
            dataSource.Id = GetNextId();
            dataSource.Name = name.Name;

            // Only direct children of root are checked. Several option lists are accepted, and a
            // later value for the same option overwrites an earlier one.
            for (int i = 0; i < root.Tokens.Length; i++)
            {
                if (root.Tokens[i].Symbol.Index == SScriptConstants.ExternalOptionList)
                {
                    ParseOptionList(root.Tokens[i].AsNonterminal, dataSource);
                }
            }
            Source.DataObjectsStore.AddDataObject(dataSource);
        }

        private void ParseOptionList(NonterminalToken columnList, ExternalDataSource eds)
        {
           List<int> columnSymbolList = new List<int>();
            columnSymbolList.Add(SScriptConstants.SomeExternalOption);

            // Each match is one option. Tokens that are not nonterminals are skipped.
            foreach (Token token in ParsedTreeHelper.FindTokens(columnList, columnSymbolList, null, columnSymbolList))
            {
                if (token is NonterminalToken)
                {
                    Token keywordToken = ParsedTreeHelper.GetFirstChildSkipComments(token as NonterminalToken);
                    // The value is the token two places after the keyword, so the token between
                    // them (such as =) is skipped. Every option is read assuming this keyword,
                    // separator, value shape.
                    Token valueToken = ParsedTreeHelper.GetNextToken(ParsedTreeHelper.GetNextToken(keywordToken));

                    // TYPE and CREDENTIAL values are identifiers and keep their text without
                    // garbage or comments. The other options are quoted strings and are passed
                    // through ExtractQuoteString after comments are removed. Keywords not listed
                    // here are ignored.
                    if (keywordToken.Symbol.Index == SScriptConstants.TypeEDS)
                    {
                        eds.TypeName = valueToken.TextNonGarbageNonComment;
                        continue;
                    }
                    else if (keywordToken.Symbol.Index == SScriptConstants.Location)
                    {
                        eds.Location = StringHelper.ExtractQuoteString(ParsedTreeHelper.GetTextWithoutComment(valueToken));
                        continue;
                    }
                    else if (keywordToken.Symbol.Index == SScriptConstants.DatabaseName)
                    {
                        eds.DatabaseName = StringHelper.ExtractQuoteString(ParsedTreeHelper.GetTextWithoutComment(valueToken));
                        continue;
                    }
                    else if (keywordToken.Symbol.Index == SScriptConstants.Credential)
                    {
                        eds.CredentialName = valueToken.TextNonGarbageNonComment;
                        continue;
                    }
                    else if (keywordToken.Symbol.Index == SScriptConstants.ShardMapName)
                    {
                        eds.ShardMapName = StringHelper.ExtractQuoteString(ParsedTreeHelper.GetTextWithoutComment(valueToken));
                        continue;
                    }
                    else if (keywordToken.Symbol.Index == SScriptConstants.ResourceManagerLocation)
                    {
                        eds.ResourceManagerLocation = StringHelper.ExtractQuoteString(ParsedTreeHelper.GetTextWithoutComment(valueToken));
                        continue;
                    }
                }
            }
        }
    }
}
