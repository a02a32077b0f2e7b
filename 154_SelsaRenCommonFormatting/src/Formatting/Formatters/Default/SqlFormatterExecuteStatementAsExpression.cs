using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Default
{
	/// <summary>
	/// SQL Formatter T-SQL specific
	/// Execute statement as an expression
	/// </summary>
	internal class SqlFormatterExecuteStatementAsExpression : Formatter
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="SqlFormatterExecuteStatementAsExpression"/> class.
		/// </summary>
		/// <param name="options">Formatting options object</param>
		/// <param name="logger">The logger.</param>
		public SqlFormatterExecuteStatementAsExpression(FormattingOptions options, FormattingLogger logger)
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
			// Get right paren that is next to expression
			var rightParen = token.AsNonterminal.FindTokenNonRecursive((int)TerminalTokenSymbol.As, (int)TerminalTokenSymbol.String, (int)NonterminalTokenSymbol.Funccall);
			// The search looks among direct children only; a Funccall match is turned into its
			// leftmost terminal, and the terminal after it gets exactly one space before it.
			if (rightParen != null)
			{
				TerminalToken rightParenTerm = rightParen.IsTerminal ?	rightParen.AsTerminal : rightParen.AsNonterminal.LeftmostTerminalNonComment;
				rightParenTerm?.NextTerminalNonComment?.PrecedingGarbage.Initialize(" ");
			}

			// Get left paren that expression is starting with
			var leftParen = token.AsNonterminal.FindTokenNonRecursive((int)TerminalTokenSymbol.LeftParenthesis, (int)NonterminalTokenSymbol.Expression);
			// The expression's first non-comment terminal also gets one leading space; the null
			// checks make a missing match a no-op.
			leftParen?.AsNonterminal.LeftmostTerminalNonComment?.PrecedingGarbage.Initialize(" ");
		}
	}
}
