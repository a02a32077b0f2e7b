using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Default
{
	/// <summary>
	/// SqlFormatterExecuteStatementAsExpression
	/// </summary>
	internal class SqlFormatterExecuteStatementAsExpression : Formatter
	{
		#region Constants

		private const int ExecTerminal = 693;
		private const int ExecuteTerminal = 695;
		private const int RespondingAsContextSymbol = 2206;
		private const int OptionalExtendedSprocOrUserDefinedStatementSymbol = 2194;
		private const int ExecStringOrUserDefinedStatementSymbol = 2196;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="SqlFormatterExecuteStatementAsExpression" /> class.
		/// </summary>
		/// <param name="options">The options.</param>
		/// <param name="logger">The logger instance.</param>
		public SqlFormatterExecuteStatementAsExpression(FormattingOptions options, FormattingLogger logger)
			: base(options, logger)
		{
		}

		#endregion

		#region Formatting

		/// <summary>
		/// Format statement token
		/// </summary>
		/// <param name="token">Default base statement Token</param>
		/// <param name="formattingContext">The formatter source text.</param>
		public override void Format(Token token, FormattingContext formattingContext)
		{
			// single space after EXECUTE statement keyword (EXECUTE, EXEC)
			Token execKeyword = token.AsNonterminal.FindTokenNonRecursive(
				ExecTerminal, ExecuteTerminal, RespondingAsContextSymbol);

			if (execKeyword != null)
			{
				// For a nonterminal marker the space goes after its first non-comment terminal.
				TerminalToken lastTerm = execKeyword.IsTerminal ?
					execKeyword.AsTerminal : execKeyword.AsNonterminal.LeftmostTerminalNonComment;

				if (lastTerm != null)
				{
					lastTerm = lastTerm.NextTerminalNonComment;
					if (lastTerm != null)
					{
						// Replaces whatever whitespace followed the keyword, including line
						// breaks, with one space.
						lastTerm.PrecedingGarbage.Initialize(" ");
					}
				}
			}

			Token udsExecKeyword = token.AsNonterminal.FindTokenNonRecursive(
				OptionalExtendedSprocOrUserDefinedStatementSymbol,
				ExecStringOrUserDefinedStatementSymbol);

			if (udsExecKeyword != null)
			{
				// The procedure or string call is kept on the same line as EXEC with a single
				// space.
				TerminalToken execTerm = udsExecKeyword.AsNonterminal.LeftmostTerminalNonComment;
				if (execTerm != null)
				{
					execTerm.PrecedingGarbage.Initialize(" ");
				}
			}
		}
		#endregion
	}
}
