/*
 * Runs the inherited first-column placement only for tokens whose grandparent is an orderByClause
 * nonterminal; any other token is left unchanged.
 */
using SelsaRen.Common.Formatting.Formatting.Enums;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.GrammarParser.Exceptions;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Lists
{
    internal class SqlFormatterOrderByClauseFirstColumnPlacement : SqlFormatterFirstColumnPlacement
    {
        public SqlFormatterOrderByClauseFirstColumnPlacement(FormattingOptions options, FormattingLogger logger, ListType columns)
            : base(options, logger, columns)
        { }

        /// <summary>
        /// The grandparent lookup needs the token to have both a parent and a grandparent.
        /// </summary>
        public override void Format(Token token, FormattingContext formattingContext)
        {
            // orderByClause: T_ORDER yBY (within select statement)
            if (token.Parent.Parent.Symbol.Index == SelsaRenNonterminal.orderByClause)
            {
                base.Format(token, formattingContext);
            }
        }
    }
}
