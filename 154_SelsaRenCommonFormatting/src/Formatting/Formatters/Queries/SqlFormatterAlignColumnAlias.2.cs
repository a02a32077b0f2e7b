/*
 * Collects the alias token of each column in a select list that has one and passes them, as one
 * group, to an AlignTokensTag set on the list token. Nested select-list tokens return at once, so
 * a list is handled only from its outermost node.
 */
using System;
using System.Collections.Generic;

using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Queries
{
    /// <summary>
    /// Aligns column aliases
    /// </summary>
    internal class SqlFormatterAlignColumnAlias : Formatter
    {
        public SqlFormatterAlignColumnAlias(FormattingOptions options, FormattingLogger logger)
            : base(options, logger)
        { 
        }        
        public override void Format(Token token, FormattingContext formattingContext)
        {
            // A SelectCSL whose parent is also a SelectCSL is an inner link of a longer list, so
            // only the outermost one gathers the columns.
            if (token.Symbol.Index == (int)SymbolType.SelectCSL
                && ((Token)token.Parent).Symbol.Index == (int)SymbolType.SelectCSL)
            {
                // processable selectCsl-s starts only with first selectCsl symbol
                return;
            }

            var terminalsForAlign = new List<Token>();

            foreach (Token selectCsl in 
                token.AsNonterminal.FindTokens(new int[] { (int)SymbolType.SimpleSelectCSL }, new int[] { (int)SymbolType.SelectCSL }, null))
            {
                // Columns without a ColumnAlias, or whose alias has no non-comment token, add
                // nothing; the tag is still set even if the list stays empty.
                var columnAliasToken = ((NonterminalToken)selectCsl).FindTokenNonRecursive((int)SymbolType.ColumnAlias) as NonterminalToken;
                if (null != columnAliasToken && null != columnAliasToken.LastTokenNonComment)
                    terminalsForAlign.Add(columnAliasToken.LastTokenNonComment);
            }

            SqlFormatterHelper.SetIndentTag(token, new AlignTokensTag(terminalsForAlign));
        }
    }
}
