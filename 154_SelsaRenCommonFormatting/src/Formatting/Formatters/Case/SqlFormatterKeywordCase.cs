using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Formatting.Enums;
using SelsaRen.Common.GrammarParser.Tokens;
using System.Collections.Generic;
using static SelsaRen.Common.GrammarParser.Tokens.TerminalToken;
using SqlGrammarSymbols = SelsaRen.Common.GrammarParser.SqlGrammarSymbols;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Case
{
	/// <summary>
	/// The algorithm of formatting keyword case
	/// </summary>
	internal class SqlFormatterKeywordCase : SqlFormatterCase
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="caseAction">Case action</param>
		/// <param name="properCaseOffset">Proper case offset</param>
		/// <param name="options">Formatting options</param>
		/// <param name="logger">Formatting logger</param>
		public SqlFormatterKeywordCase(CaseType caseAction, int properCaseOffset, FormattingOptions options, FormattingLogger logger)
			: base(caseAction, properCaseOffset, Type.Keyword, options, logger)
		{
		}

		/// <summary>
		/// Prepare case tokens of token
		/// </summary>
		/// <param name="token">Token</param>
		/// <param name="caseTokens">Returns case tokens</param>
		protected override void PrepareCaseTokens(Token token, ICollection<Token> caseTokens)
		{
			// Both plain and extended reserved keywords are collected, searching nested tokens.
			token.GetTerminalTokensByTypeNested(SqlGrammarSymbols.SqlGrammarSymbols.plain_keyword, caseTokens);

			token.GetTerminalTokensByTypeNested(SqlGrammarSymbols.SqlGrammarSymbols.extended_reserved_keyword, caseTokens);
		}
	}
}
