using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Default
{
	/// <summary>
	/// SqlFormatterExecuteStatementAsProcedure
	/// </summary>
	internal class SqlFormatterExecuteStatementAsProcedure : Formatter
	{
		#region Constants

		private const int ExecTerminal = 693;
		private const int ExecuteTerminal = 695;
		private const int RespondingAsContextSymbol = 2206;
		private const int WithClauseSymbol = 1594;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="SqlFormatterExecuteStatementAsProcedure" /> class.
		/// </summary>
		/// <param name="options">The options.</param>
		/// <param name="logger">The logger instance.</param>
		public SqlFormatterExecuteStatementAsProcedure(FormattingOptions options, FormattingLogger logger)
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
				TerminalToken lastTerm = execKeyword.IsTerminal ?
					execKeyword.AsTerminal : execKeyword.AsNonterminal.LeftmostTerminalNonComment;

				if (lastTerm != null)
				{
					lastTerm = lastTerm.NextTerminalNonComment;
					if (lastTerm != null)
					{
						lastTerm.PrecedingGarbage.Initialize(" ");
					}
				}
			}

			// A WITH clause on EXECUTE starts a new line at indent zero.
			Token procKeyword = token.AsNonterminal.FindTokenNonRecursive(WithClauseSymbol);
			if (procKeyword != null)
			{
				SqlFormatterHelper.ShiftTokenOnNewLine(procKeyword);
				SqlFormatterHelper.SetIndentTag(procKeyword, new KeywordIndentTag(0, IndentApplyType.Before));
				// The statement indent is decremented after it so later statements are not shifted
				// by the WITH line.
				SqlFormatterHelper.SetIndentTag(token, new DecrementIndentTag(IndentApplyType.After));
			}
		}
		#endregion
	}
}
