/*
 * Moves WHERE, GROUP BY, HAVING, ORDER BY and update FROM clauses onto their own lines and indents
 * them by QueriesPlaceWhereIndentType. Format picks the anchor tokens by clause symbol. For select
 * clauses it finds the SELECT and FROM keywords through the parent and passes them to
 * PerformIndentForWhereClauseInSelect; for a SimpleSelectST it repeats that for each
 * SimpleSelectExpr with shared anchors; for UpdateFromClause it uses the UPDATE keyword in place
 * of SELECT. CreateBeforeIndentTag turns the option and anchors into a RelativeIndentTag, and each
 * opening indent it yields is followed by a DecrementIndentTag after the clause.
 */
using System;
using System.Linq;

using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;
using SelsaRen.Common.Formatting.Formatting.Enums;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Queries
{
    /// <summary>
    /// Determines when and how the WHERE clause of a query should be indented.
    /// </summary>
    internal class SqlFormatterWhereIndent : Formatter
    {
        public SqlFormatterWhereIndent(FormattingOptions options, FormattingLogger logger)
            : base(options, logger)
        {
        }

        public override void Format(Token token, FormattingContext formattingContext)
        {
            // Tokens rejected by IsAllowFormatDataStatement are neither shifted nor indented.
            if (false == SqlFormatterHelper.IsAllowFormatDataStatement(token, options))
                return;

            switch (token.Symbol.Index)
            {
                case (int)SymbolType.GroupByClause:
                case (int)SymbolType.HavingClause:
                case (int)SymbolType.WhereClause:
                    {
                        Token selectToken = token.Parent.FindTokenNonRecursive((int)SymbolType.TERM_SELECT);
                        // FROM is found with FindToken, with SELECT_STMT in its second symbol
                        // list, whereas SELECT must be a direct child of the parent.
                        Token fromToken = token.Parent.FindToken(new int[] { (int)SymbolType.TERM_FROM }, new int[] { (int)SymbolType.SELECT_STMT }, null);
                        PerformIndentForWhereClauseInSelect(token, selectToken, fromToken);
                        break;
                    }
                case (int)SymbolType.SimpleSelectST:
                    {
                        Token selectToken = token.Parent.FindToken(new int[] { (int)SymbolType.TERM_SELECT }, new int[] { (int)SymbolType.SelectInto }, null);
                        Token fromToken = token.Parent.FindToken(new int[] { (int)SymbolType.TERM_FROM }, new int[] { (int)SymbolType.SelectInto, (int)SymbolType.SELECT_STMT }, null);

                        // Each SimpleSelectExpr gets its own shift and tags, all measured from the
                        // same SELECT and FROM anchors found once above.
                        foreach (NonterminalToken simpleSelect in token.AsNonterminal.FindTokens(
                            new int[] { (int)SymbolType.SimpleSelectExpr }, new int[] { (int)SymbolType.SimpleSelectST, (int)SymbolType.SimpleSelectSTList }, null))
                        {
                            PerformIndentForWhereClauseInSelect(simpleSelect, selectToken, fromToken);
                        }
                        break;
                    }
                case (int)SymbolType.OrderByClause:
                    {
                        Token orderToken = token.Parent.FindTokenNonRecursive((int)SymbolType.TERM_ORDER);
                        if (null == orderToken)
                            return;

                        // The whole ORDER BY clause is shifted and gets a zero-column indent
                        // relative to the ORDER keyword, whatever QueriesPlaceWhereIndentType is
                        // set to.
                        SqlFormatterHelper.ShiftTokenOnNewLine(token);
                        SqlFormatterHelper.SetIndentTag(token, new RelativeIndentTag(orderToken, 0, options, IndentApplyType.Before));
                        SqlFormatterHelper.SetIndentTag(token, new DecrementIndentTag(IndentApplyType.After));
                        break;
                    }
                case (int)SymbolType.UpdateFromClause:
                    {
                        PerformIndentForWhereClauseInUpdate(token);
                        break;
                    }
            }
        }

        private void PerformIndentForWhereClauseInSelect(Token token, Token selectToken, Token fromToken)
        {
            Token terminal = token.AsNonterminal.LeftmostTerminalNonComment;
            if (null == terminal)
                return;

            SqlFormatterHelper.ShiftTokenOnNewLine(terminal);
            // A cursor FOR READ or FOR UPDATE option is still shifted onto a new line, but it gets
            // no indent tags.
            if (IsCursorForOption(token))
                return;

            IndentTagBase indent = CreateBeforeIndentTag(selectToken, fromToken);
            if (null != indent)
            {
                SqlFormatterHelper.SetIndentTag(token, indent);
                SqlFormatterHelper.SetIndentTag(token, new DecrementIndentTag(IndentApplyType.After));
            }
        }

        private IndentTagBase CreateBeforeIndentTag(Token selectToken, Token fromToken)
        {
            Token token;
            int indent;
            switch (options.QueriesPlaceWhereIndentType)
            {
                // Example: "SELECT" gives 6 + 1 = 7 columns.
                case WhereIndentType.AlignWithKeyword: token = selectToken; indent = selectToken == null ? 0 : selectToken.Text.Length + 1; break;
                // AlignWithFrom uses offset 0 from the FROM keyword, and Fixed uses
                // QueriesPlaceWhereFixedIndentSize from the SELECT keyword.
                case WhereIndentType.AlignWithFrom: token = fromToken; indent = 0; break;
                case WhereIndentType.Fixed: token = selectToken; indent = options.QueriesPlaceWhereFixedIndentSize; break;
                default: return null;
            }
            // If the anchor for the chosen option is missing, such as no FROM under AlignWithFrom,
            // no tag is returned and no indent is set.
            if (null == token)
                return null;
            return new RelativeIndentTag(token, indent, options, IndentApplyType.Before);
        }

        private void PerformIndentForWhereClauseInUpdate(Token token)
        {
            Token termWhere = token.AsNonterminal.FindTokenNonRecursive((int)SymbolType.TERM_WHERE);
            if (null != termWhere)
            {
                SqlFormatterHelper.ShiftTokenOnNewLine(termWhere);

                Token updateToken = token.Parent.FindTokenNonRecursive((int)SymbolType.TERM_UPDATE, (int)SymbolType.TERM_UPDATE_RESERVED);
                if (null == updateToken)
                    return;

                Token fromToken = token.AsNonterminal.FindTokenNonRecursive((int)SymbolType.TERM_FROM);
                // The UPDATE keyword takes the SELECT anchor's place, so AlignWithKeyword gives
                // "UPDATE" 6 + 1 = 7 columns, and FROM is looked up inside this clause.
                IndentTagBase indent = CreateBeforeIndentTag(updateToken, fromToken);
                if (null != indent)
                {
                    // The opening indent goes on WHERE itself, while the decrement goes after the
                    // whole clause token.
                    SqlFormatterHelper.SetIndentTag(termWhere, indent);
                    SqlFormatterHelper.SetIndentTag(token, new DecrementIndentTag(IndentApplyType.After));
                }
            }
        }

        /// <summary>
        /// Determines whether the token is a cursor FOR option holding READ or UPDATE.
        /// </summary>
        /// <param name="token">Non terminal token to check</param>
        private static bool IsCursorForOption(Token token)
        {
            // True only for a CursorForOption token in which FindTokenNonRecursive finds a READ or
            // UPDATE terminal.
            return token != null && 
                token.Symbol.Index == (int)SymbolType.CursorForOption && token.AsNonterminal.FindTokenNonRecursive(readUpdateArray) != null;
        }

        /// <summary>
        /// Terminal tokens used to determine a READ or UPDATE cursor option.
        /// Array is used in 'IsCursorForOption' method.
        /// </summary>
        private static readonly int[] readUpdateArray = new int[] { 
            (int)SymbolType.TERM_READ,
            (int)SymbolType.TERM_UPDATE};
    }
}
