/*
 * Turns a parsed external file format definition into an ExternalFileFormat object in the
 * data-objects store. LoadObject reads the name and assigns an id. It passes each top-level option
 * list to ParseOptionList, which handles FORMAT_TYPE, DATA_COMPRESSION and SERDE_METHOD directly.
 * For the nested FORMAT_OPTIONS list it calls ParseFormatOptionList, which fills the delimiter,
 * date, type-default and encoding settings. The object is stored only after every option has been
 * applied.
 */
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    internal class ExternalFileFormatLoader : ObjectLoader
    {
        // Constructors
        public ExternalFileFormatLoader(MetadataSource source)
            : base(source)
        {
        }

        public override void LoadObject(NonterminalToken root)
        {
            ExternalFileFormat format = new ExternalFileFormat(Source.DataObjectsStore);

            // Without an object name the method returns before an id is taken, and nothing is
            // stored.
            var objectNameToken = ParsedTreeHelper.FindToken(root, SScriptConstants.ObjectName, false);
            if (objectNameToken == null)
                return;

            ObjectName name = ObjectName.GetObjectName(objectNameToken);
            format.Id = GetNextId();
            format.Name = name.Name;

            // Only direct children are checked. Repeated options overwrite earlier values.
            for (int i = 0; i < root.Tokens.Length; i++)
            {
                if(root.Tokens[i].Symbol.Index == SScriptConstants.CreateExternalFormatOptionList)
                {
                    ParseOptionList(root.Tokens[i].AsNonterminal, format);
                }
            }
            Source.DataObjectsStore.AddDataObject(format);
        }

        private void ParseOptionList(NonterminalToken optionList, ExternalFileFormat eff)
        {
            List<int> formatOptionSymbolList = new List<int>();
            formatOptionSymbolList.Add(SScriptConstants.SomeCreateExternalFormatOption);

            // Each option nonterminal is read as keyword, separator, value: the value is two
            // tokens after the first non-comment child.
            foreach (Token token in ParsedTreeHelper.FindTokens(optionList, formatOptionSymbolList, null, formatOptionSymbolList))
            {
                if (token is NonterminalToken)
                {
                    Token keywordToken = ParsedTreeHelper.GetFirstChildSkipComments(token as NonterminalToken);
                    Token valueToken = ParsedTreeHelper.GetNextToken(ParsedTreeHelper.GetNextToken(keywordToken));

                    if (keywordToken.Symbol.Index == SScriptConstants.FormatType)
                    {
                        // The format type is set only when the value token is the SomeFormatType
                        // symbol. Any other value leaves FormatType unchanged.
                        if (valueToken.Symbol.Index == SScriptConstants.SomeFormatType)
                        {
                            eff.FormatType = valueToken.TextNonGarbageNonComment;                            
                        }
                    }
                    else if (keywordToken.Symbol.Index == SScriptConstants.DataCompression)
                    {
                        // Quoted values have comments removed first and are then passed through
                        // ExtractQuoteString.
                        eff.DataCompression = StringHelper.ExtractQuoteString(ParsedTreeHelper.GetTextWithoutComment(valueToken));
                    }
                    else if (keywordToken.Symbol.Index == SScriptConstants.SerdeMethod)
                    {
                        eff.SerdeMethod = StringHelper.ExtractQuoteString(ParsedTreeHelper.GetTextWithoutComment(valueToken));
                    }
                    else if (keywordToken.Symbol.Index == SScriptConstants.FileFormatOption)
                    {
                        // The nested list is parsed only when the value token is the item-list
                        // nonterminal. Any other shape is ignored.
                        if (valueToken.Symbol.Index == SScriptConstants.CreateExternalFileFormatOptionItemList)
                        {
                            ParseFormatOptionList(valueToken as NonterminalToken, eff);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads the items of the nested option list with the same keyword, separator, value shape
        /// used for top-level options. Keywords not listed here are ignored, and a repeated item
        /// overwrites the earlier value.
        /// </summary>
        private void ParseFormatOptionList(NonterminalToken formatOptionList, ExternalFileFormat eff)
        {
            List<int> formatOptionSymbolList = new List<int>();
            formatOptionSymbolList.Add(SScriptConstants.CreateExternalFormatOptionItem);

            foreach (Token token in ParsedTreeHelper.FindTokens(formatOptionList, formatOptionSymbolList, null, formatOptionSymbolList))
            {
                if (token is NonterminalToken)
                {
                    Token keywordToken = ParsedTreeHelper.GetFirstChildSkipComments(token as NonterminalToken);
                    Token valueToken = ParsedTreeHelper.GetNextToken(ParsedTreeHelper.GetNextToken(keywordToken));

                    if (keywordToken.Symbol.Index == SScriptConstants.FieldTerminator)
                    {
                        eff.FieldTerminator = StringHelper.ExtractQuoteString(ParsedTreeHelper.GetTextWithoutComment(valueToken));
                    }
                    else if (keywordToken.Symbol.Index == SScriptConstants.StringDelimiter)
                    {
                        eff.StringDelimiter = StringHelper.ExtractQuoteString(ParsedTreeHelper.GetTextWithoutComment(valueToken));
                    }
                    else if (keywordToken.Symbol.Index == SScriptConstants.DateFormat)
                    {
                        eff.DateFormat = StringHelper.ExtractQuoteString(ParsedTreeHelper.GetTextWithoutComment(valueToken));
                    }
                    else if (keywordToken.Symbol.Index == SScriptConstants.UseTypeDefault)
                    {
                        // Compares the raw token text case-sensitively. Only exactly TRUE gives
                        // true; "true", FALSE or anything else gives false.
                        eff.UseTypeDefault = string.Compare(valueToken.Text, "TRUE")==0;
                    }
                    else if (keywordToken.Symbol.Index == SScriptConstants.Encoding)
                    {
                        // Like the other string options, the encoding is taken from the quoted
                        // value with comments removed.
                        eff.Encoding = StringHelper.ExtractQuoteString(ParsedTreeHelper.GetTextWithoutComment(valueToken));
                    }
                }
            }
        }
    }
}
