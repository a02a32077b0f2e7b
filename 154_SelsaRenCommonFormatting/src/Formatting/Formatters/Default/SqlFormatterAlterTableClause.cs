/*
 * Moves the node's 1594 and 51 children onto new lines. Each 1734 entry found by FindTokens with
 * the symbol sets 1734 and 1735 is then indented relative to its own first non-comment terminal.
 */
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Default
{
	internal class SqlFormatterAlterTableClause : Formatter
	{
		public SqlFormatterAlterTableClause(FormattingOptions options, FormattingLogger logger) : base(options, logger)
		{
		}

		public override void Format(Token token, FormattingContext formattingContext)
		{
			var tokens = token.AsNonterminal.FindTokensNonRecursive(new int[]
				{1594, 51});
			
			foreach (Token tok in tokens)
				SqlFormatterHelper.ShiftTokenOnNewLine(tok);

			var alterTableOptions = token.AsNonterminal.FindTokens(new int[]
				{1734}, new int[]
				{1735});
			
			foreach (Token alterTableOption in alterTableOptions)
			{
				// Offset 0 keeps the entry's following lines aligned under its first terminal, and
				// the After decrement ends that alignment where the entry ends.
				SqlFormatterHelper.SetIndentTag(alterTableOption,
					new RelativeIndentTag(alterTableOption.AsNonterminal.LeftmostTerminalNonComment, 0, m_options, IndentApplyType.Before));
				SqlFormatterHelper.SetIndentTag(alterTableOption, new DecrementIndentTag(IndentApplyType.After));
			}
		}
	}
}
