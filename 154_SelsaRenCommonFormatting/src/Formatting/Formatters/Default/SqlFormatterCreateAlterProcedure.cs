/*
 * Formats CREATE/ALTER PROCEDURE by working on the statement's direct children. It moves every
 * 2247 and 1594 token to a new line, indented from the statement's first token, and starts a new
 * line at the 156 token. It also indents the 2469 parameter list by one keyword step and breaks it
 * at commas.
 */
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;
using SelsaRen.Common.Formatting.Formatting.Enums;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Default
{
	/// <summary>
	///     Formatter for CREATE/ALTER PROCEDURE statement
	/// </summary>
	internal class SqlFormatterCreateAlterProcedure : Formatter
	{
		#region Constructors

		/// <summary>
		///     Constructor
		/// </summary>
		public SqlFormatterCreateAlterProcedure(FormattingOptions options, FormattingLogger logger) : base(options, logger)
		{
		}

		#endregion

		#region Methods

		/// <summary>
		///     Format CREATE/ALTER PROCEDURE statement
		/// </summary>
		/// <param name="token">Token to format</param>
		/// <param name="formattingContext">Formatting context</param>
		/// <returns></returns>
		public override void Format(Token token, FormattingContext formattingContext)
		{
			var firstToken = token.AsNonterminal.LeftmostTerminalNonComment;

			// Without a first non-comment terminal there is no anchor, so the 2247 and 1594 tokens
			// are left as they are.
			if (firstToken != null)
				//Set indent option
				foreach (var program in token.AsNonterminal.FindTokensNonRecursive(
					2247,
					1594))
				{
					// Each match is indented by the general indent size from the first token, and
					// a Decrement after it ends that indent. Several matches each get their own
					// indent and decrement.
					SqlFormatterHelper.SetIndentTag(program, new RelativeIndentTag(firstToken, m_options.GeneralIndentSpacesCount, m_options, IndentApplyType.Before));
					SqlFormatterHelper.SetIndentTag(program, new DecrementIndentTag(IndentApplyType.After));
					SqlFormatterHelper.ShiftTokenOnNewLine(program);
				}

			// Only the first direct 156 child found is moved to a new line.
			var beginToken = token.AsNonterminal.FindTokenNonRecursive(156);
			if (beginToken != null) SqlFormatterHelper.ShiftTokenOnNewLine(beginToken);

			var argumentToken = token.AsNonterminal.FindTokenNonRecursive(2469);

			if (argumentToken != null)
			{
				// The parameter list uses a keyword indent of 1 instead of an offset from another
				// token. Its Decrement closes that indent before comma breaking splits the
				// parameters.
				SqlFormatterHelper.SetIndentTag(argumentToken, new KeywordIndentTag(1, IndentApplyType.Before));
				SqlFormatterHelper.SetIndentTag(argumentToken, new DecrementIndentTag(IndentApplyType.After));
				SqlFormatterHelper.ShiftListElementByComma(argumentToken.AsNonterminal);
			}
		}

		#endregion
	}
}
