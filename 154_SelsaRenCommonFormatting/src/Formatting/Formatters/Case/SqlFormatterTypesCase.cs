using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Formatting.Enums;
using SelsaRen.Common.GrammarParser.Tokens;
using System.Collections.Generic;
using SqlGrammarSymbols = SelsaRen.Common.GrammarParser.SqlGrammarSymbols;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Case
{
	/// <summary>
	/// The algorithm of formatting types case
	/// </summary>
	internal class SqlFormatterTypesCase : SqlFormatterCase
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="caseAction">Case action</param>
		/// <param name="properCaseOffset">Proper case offset</param>
		/// <param name="options">Formatting options</param>
		/// <param name="logger">Formatting logger</param>
		public SqlFormatterTypesCase(CaseType caseAction, int properCaseOffset, FormattingOptions options, FormattingLogger logger)
			: base(caseAction, properCaseOffset, TerminalToken.Type.Type, options, logger)
		{
		}

		/// <summary>
		/// Prepare case tokens of query
		/// </summary>
		/// <param name="token">Token</param>
		/// <param name="caseTokens">Returns case tokens</param>
		protected override void PrepareCaseTokens(Token token, ICollection<Token> caseTokens)
		{
			// Get proprietary datatype tokens context
			token.GetTerminalTokensByTypeNested(SqlGrammarSymbols.SqlGrammarSymbols.proprietary_datatype_type, caseTokens);
		}
	}
}
