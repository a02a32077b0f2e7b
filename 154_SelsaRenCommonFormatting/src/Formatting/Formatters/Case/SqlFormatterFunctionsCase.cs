using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Formatting.Enums;
using SelsaRen.Common.GrammarParser.Tokens;
using System.Collections.Generic;
using SqlGrammarSymbols = SelsaRen.Common.GrammarParser.SqlGrammarSymbols;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Case
{
	/// <summary>
	/// The algorithm of formatting function case
	/// </summary>
	internal class SqlFormatterFunctionsCase : SqlFormatterCase
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="caseAction">Case action</param>
		/// <param name="properCaseOffset">Proper case offset</param>
		/// <param name="options">Formatting options</param>
		/// <param name="logger">Formatting logger</param>
		public SqlFormatterFunctionsCase(CaseType caseAction, int properCaseOffset, FormattingOptions options, FormattingLogger logger)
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
			// Get proprietary datatype tokens

			token.GetTerminalTokensByTypeNested(SqlGrammarSymbols.SqlGrammarSymbols.proprietary_keyword_system_functions, caseTokens); //SYSTEM_FUNCTIONS
			// Every function keyword group is collected into one list, and each gets the same
			// Datatype-kind casing.
			token.GetTerminalTokensByTypeNested(SqlGrammarSymbols.SqlGrammarSymbols.proprietary_keyword_literalfns, caseTokens); //LITERAL_FUNCTIONS
			token.GetTerminalTokensByTypeNested(SqlGrammarSymbols.SqlGrammarSymbols.proprietary_keyword_oddfns, caseTokens); //ODD_FUNCTIONS
			token.GetTerminalTokensByTypeNested(SqlGrammarSymbols.SqlGrammarSymbols.reserved_keyword_system_functions, caseTokens);  //RESERVED_SYSTEM_FUNCTIONS
			token.GetTerminalTokensByTypeNested(SqlGrammarSymbols.SqlGrammarSymbols.reserved_keyword_rowset_functions, caseTokens); //RESERVED_ROWSET_FUNCTIONS
			token.GetTerminalTokensByTypeNested(SqlGrammarSymbols.SqlGrammarSymbols.reserved_oec_function, caseTokens); //OEC_FUNCTIONS
		}
	}
}
