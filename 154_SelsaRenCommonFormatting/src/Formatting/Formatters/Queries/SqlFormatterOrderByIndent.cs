/*
 * Puts ORDER BY clauses (and symbol 2242 clauses) on a new line and indents them relative to the
 * query's SELECT or WHERE keyword. Format finds the enclosing BaseTable or, failing that, the
 * select statement, and takes the first SELECT and WHERE tokens FindToken returns inside it.
 * PerformIndentForOrderByClauseInSelect shifts the clause's first terminal and asks
 * CreateBeforeIndentTag for a relative tag chosen by the option. Tokens matched by
 * IsCursorForOption are shifted but never indented.
 */
using SelsaRen.Common.Formatting.Formatting.Enums;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Queries
{
    internal class SqlFormatterOrderByIndent : Formatter
    {
        public SqlFormatterOrderByIndent(FormattingOptions options, FormattingLogger logger) : base(options, logger)
        {
        }

        public override void Format(Token token, FormattingContext formattingContext)
        {
            if (!SqlFormatterHelper.IsAllowFormatDataStatement(token, m_options))
            {
                return;
            }
            switch(token.Symbol.Index)
            {
                case 2242:
                case SqlGrammarConstants.OrderBy:
                case SqlGrammarConstants.OrderByWithinGroup:

                    var tokenSelect = token.FindParent(SqlGrammarConstants.BaseTable) ?? token.FindParent(SqlGrammarConstants.StSelectStatement);

                    // tokenFrom holds the SELECT keyword, not FROM; either this or tokenWhere may
                    // be null, and CreateBeforeIndentTag then returns no tag when the option needs
                    // the missing one.
                    var tokenFrom = (tokenSelect as NonterminalToken).FindToken(SqlGrammarConstants.SElect);
                    var tokenWhere = (tokenSelect as NonterminalToken).FindToken(SqlGrammarConstants.WHERE);

                    PerformIndentForOrderByClauseInSelect(token, tokenFrom, tokenWhere);
                    break;
            }

        }

        /// <summary>
        /// AlignWithKeyword shifts by the keyword length plus one: for "SELECT" (6 characters) the
        /// shift is 7, one column past the keyword. AlignWithWhere aligns at WHERE with shift 0,
        /// and Fixed uses QueriesPlaceOrderByFixedIndentSize from SELECT. A missing anchor or any
        /// other option value gives null.
        /// </summary>
        private IndentTagBase CreateBeforeIndentTag(Token selectToken, Token whereToken)
        {
            Token commonToken;
            int shift;

            switch (m_options.QueriesPlaceOrderByIndentType)
            {
                case OrderByIndentType.AlignWithKeyword:
                    commonToken = selectToken;
                    shift = selectToken.Text.Length + 1;
                    break;
                case OrderByIndentType.AlignWithWhere:
                    commonToken = whereToken;
                    shift = 0;
                    break;
                case OrderByIndentType.Fixed:
                    commonToken = selectToken;
                    shift = m_options.QueriesPlaceOrderByFixedIndentSize;
                    break;
                default:
                    return null;
            }

            if (commonToken == null)
            {
                return null;
            }

            return new RelativeIndentTag(commonToken, shift, m_options, IndentApplyType.Before);
        }

        //In T-SQL cursor "FOR read only" option gets misinterpreted as a simple ORDER BY query ORDER BY (read ASC)
        //and "only" (DESC), therefore "FOR" ORDER_BY token is skipped from OrderByIndent logic
        static readonly int[] readUpdateArray = { SqlGrammarConstants.READ, SqlGrammarConstants.UPDATE };
        /// <summary>
        /// True only for a symbol 2242 token with a direct READ or UPDATE child; such tokens get
        /// the new line but no indent tags.
        /// </summary>
        private static bool IsCursorForOption(Token token)
        {
            return token != null && token.Symbol.Index == 2242 && token.AsNonterminal.FindTokenNonRecursive(readUpdateArray) != null;
        }
        private void PerformIndentForOrderByClauseInSelect(Token token, Token selectToken, Token whereToken)
        {
            // The new line goes before the clause's first non-comment terminal, while both indent
            // tags are set on the clause token itself.
            var tokenOrder = token.AsNonterminal.LeftmostTerminalNonComment;

            if (tokenOrder != null)
            {
                SqlFormatterHelper.ShiftTokenOnNewLine(tokenOrder);

                if (!IsCursorForOption(token))
                {
                    //Determine token indent token
                    var indentTag = CreateBeforeIndentTag(selectToken, whereToken);

                    if (indentTag != null)
                    {
                        SqlFormatterHelper.SetIndentTag(token, indentTag); //Indent for before object
                        SqlFormatterHelper.SetIndentTag(token, new DecrementIndentTag(IndentApplyType.After)); //Decrement before object
                    }
                }
            }
        }
        private void PerformIndentForOrderByClauseInUpdate(Token token)
        {
            var tokenOrder = token.AsNonterminal.FindTokenNonRecursive(SqlGrammarConstants.ORDER, 259);

            if (tokenOrder != null)
            {
                SqlFormatterHelper.ShiftTokenOnNewLine(tokenOrder);

                //Determine indent token from common parent token which is object referenced first after Update keyword
                var tokenUpdate = token.Parent.FindTokenNonRecursive(SqlGrammarConstants.UPDATE, SqlGrammarConstants.StMergePattern);

                if (tokenUpdate == null)
                {
                    return;
                }

                var tokenSetClauseList = token.AsNonterminal.FindTokenNonRecursive(SqlGrammarConstants.FROM);

                //Determine token indent token
                var indentTag = CreateBeforeIndentTag(tokenUpdate, tokenSetClauseList);

                if (indentTag != null)
                {
                    SqlFormatterHelper.SetIndentTag(tokenOrder, indentTag); 
                    SqlFormatterHelper.SetIndentTag(token, new DecrementIndentTag(IndentApplyType.After)); 
                }
            }
        }
    }
}
