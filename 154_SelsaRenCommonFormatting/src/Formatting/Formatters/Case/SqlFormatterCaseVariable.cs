namespace SelsaRen.Common.Formatting.Formatting.Formatters.Case
{
	using System.Collections.Generic;
	using SelsaRen.Common.GrammarParser.Tokens;
	using SelsaRen.Common.Formatting.Formatting.Enums;
	using static SelsaRen.Common.GrammarParser.Tokens.TerminalToken;

	/// <summary>
	///     Represents a SqlFormatterCaseVariable class.
	/// </summary>
	/// <seealso cref="SelsaRen.Common.Formatting.Formatting.Formatters.Case.SqlFormatterCase" />
	internal class SqlFormatterCaseVariable : SqlFormatterCase
	{
		/// <summary>
		///     Initializes a new instance of the <see cref="SqlFormatterCaseVariable" /> class.
		/// </summary>
		/// <param name="caseAction">The case action.</param>
		/// <param name="properCaseOffset">The proper case offset.</param>
		/// <param name="tokenType">Type of the token.</param>
		/// <param name="options">The formatting options.</param>
		/// <param name="logger">The logger.</param>
		public SqlFormatterCaseVariable(CaseType caseAction, int properCaseOffset, Type tokenType, FormattingOptions options, FormattingLogger logger) : base(caseAction, properCaseOffset, tokenType, options, logger)
		{
		}

		/// <summary>
		///     Prepares the case tokens.
		/// </summary>
		/// <param name="token">The token.</param>
		/// <param name="caseTokens">The case tokens.</param>
		protected override void PrepareCaseTokens(Token token, ICollection<Token> caseTokens)
		{ 
			// A variable is cased as a single whole token, so the token itself is the only case
			// target and nothing is split or expanded from it.
			caseTokens.Add(token);
		}
	}
}
