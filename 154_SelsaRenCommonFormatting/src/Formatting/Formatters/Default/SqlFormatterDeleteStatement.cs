using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Default
{
	/// <summary>
	/// SQL Formatter T-SQL specific
	/// DELETE statement
	/// </summary>
	internal class SqlFormatterDeleteStatement : Formatter
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="SqlFormatterDeleteStatement"/> class.
		/// </summary>
		/// <param name="options">Formatting options object</param>
		/// <param name="logger">The logger.</param>
		public SqlFormatterDeleteStatement(FormattingOptions options, FormattingLogger logger)
			: base(options, logger)
		{
		}

		/// <summary>
		/// Override this method in descendant class to perform formatting for token.
		/// </summary>
		/// <param name="token">Token being formatting</param>
		/// <param name="formattingContext">Formatting context</param>
		public override void Format(Token token, FormattingContext formattingContext)
		{
			// Format FROM
			var item = token.AsNonterminal.FindTokenNonRecursive((int)NonterminalTokenSymbol.Delete_from_clause);
			// The token that follows the FROM clause starts on a new line; with no such clause,
			// nothing changes.
			if (item != null)
			{
				SqlFormatterHelper.ShiftTokenOnNewLine(item.NextNonComment());
			}
		}
	}
}
