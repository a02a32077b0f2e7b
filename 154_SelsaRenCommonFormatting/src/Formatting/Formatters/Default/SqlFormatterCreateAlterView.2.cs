/*
 * Lays out CREATE/ALTER VIEW. AS starts a new line, and WITH starts a new line indented one
 * general step from the statement's first non-comment terminal. The attribute list is moved to its
 * own line; its WITH uses the same anchor, and its item list is raised one keyword level and split
 * by commas. IndentWithToken is the shared helper that attaches the bracketing indent pair to a
 * WITH token.
 */
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.GrammarParser.ParseTable;
using SelsaRen.Common.GrammarParser.SqlGrammar;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.GrammarParser.Exceptions;
using SelsaRen.Common.GrammarParser.Garbages;
using SelsaRen.Common.GrammarParser.Garbages.Types;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Default
{
    internal class SqlFormatterCreateAlterView : Formatter
    {
        public SqlFormatterCreateAlterView(FormattingOptions options, FormattingLogger logger)
            : base(options, logger)
        {
        }

        public override void Format(Token token, FormattingContext formattingContext)
        {
            var asKeyword = token.AsNonterminal.FindTokenNonRecursive((int)SqlSymbols.AS);
            if (asKeyword != null)
            {
                asKeyword.ShiftTokenOnNewLine();
            }

            var withKeyword = token.AsNonterminal.FindTokenNonRecursive((int)SqlSymbols.WITH);
            if (withKeyword != null)
            {
                // The statement's leftmost non-comment terminal is the anchor; if it is null the
                // helper adds no indent, and WITH still gets its line break.
                IndentWithToken(withKeyword, token.AsNonterminal.LeftmostTerminalNonComment);

                withKeyword.ShiftTokenOnNewLine();
            }

            var nonterminalAttributeList = token.AsNonterminal.FindTokenNonRecursive((int)SqlSymbols.NonterminalAttributeList);
            
            if (nonterminalAttributeList != null)
            { 
                ProcessAttributeListToken(nonterminalAttributeList,token);
            }
        }
        
        /// <summary>
        /// Takes the attribute list node and the whole statement, which supplies the anchor for the
        /// inner WITH.
        /// </summary>
        private void ProcessAttributeListToken(Token token, Token parent)
        {
            token.ShiftTokenOnNewLine();

            // The inner WITH is only indented here, not moved, because the list itself was just
            // put on a new line.
            var attributeWith = token.AsNonterminal.FindTokenNonRecursive((int)SqlSymbols.WITH);
            if (attributeWith != null)
            {
                IndentWithToken(attributeWith, parent.AsNonterminal.LeftmostTerminalNonComment);
            }
            
            var attributeItemList = token.AsNonterminal.FindTokenNonRecursive((int)SqlSymbols.NonterminalAttributeItemList);
            if (attributeItemList != null)
            {
                // Keyword-level indent 1 before and a decrement after confine the raised level to
                // the attribute items.
                attributeItemList.SetIndentTag(new KeywordIndentTag(1, IndentApplyType.Before));
                attributeItemList.SetIndentTag(new DecrementIndentTag(IndentApplyType.After)); 
                attributeItemList.AsNonterminal.ShiftListElementByComma();
            } 
        }
        
        /// <summary>
        /// Adds a general-step indent before the WITH token and a decrement after it; without an
        /// anchor nothing is added.
        /// </summary>
        private void IndentWithToken(Token withToken, Token commonToken)
        {
            if (commonToken != null)
            {
                withToken.SetIndentTag( new RelativeIndentTag(commonToken, options.GeneralIndentSpacesCount, options, IndentApplyType.Before));
                withToken.SetIndentTag(new DecrementIndentTag(IndentApplyType.After)); 
            }
        }
    }
}
