/*
 * Limits first-column placement to ORDER BY lists whose grandparent is a
 * query_expression_order_by_clause; any other ORDER BY token is left unchanged.
 */
using SelsaRen.Common.Formatting.Formatting.Enums;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Lists
{
    /// <summary>
    /// SqlFormatterOrderByClauseFirstColumnPlacement
    /// </summary>
    internal class SqlFormatterOrderByClauseFirstColumnPlacement : SqlFormatterFirstColumnPlacement
	{
		/// <inheritdoc />
		public SqlFormatterOrderByClauseFirstColumnPlacement(FormattingOptions options, 
            FormattingLogger logger, ListType columns)
			: base(options, logger, columns)
		{ }

		/// <inheritdoc />
		public override void Format(Token token, FormattingContext formattingContext)
		{
			// Needs both a parent and a grandparent, so the token must be at least two levels
			// below the root.
			if ((token.Parent.Parent.Symbol.Index == TSqlSymbols.query_expression_order_by_clause))
			{
				base.Format(token, formattingContext);
			}
		}
	}
}
