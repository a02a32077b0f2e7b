/*
 * Collects the variable tokens that the shared case logic recases. Global scalar variables and
 * scalar variables are added first. Parameter names are gathered into a separate list and filtered
 * by their parent's grammar symbol before they are appended. All tokens go into the caller's
 * collection, in that order.
 */
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Formatting.Enums;
using SelsaRen.Common.GrammarParser.Tokens;
using SqlGrammarSymbols = SelsaRen.Common.GrammarParser.SqlGrammarSymbols;
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Case
{
	/// <summary>
	/// The algorithm of formatting variable case
	/// </summary>
	internal class SqlFormatterVariableCase : SqlFormatterCase
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="caseAction">Case action</param>
		/// <param name="properCaseOffset">Proper case offset</param>
		/// <param name="options">Formatting options</param>
		/// <param name="logger">Formatting logger</param>
		public SqlFormatterVariableCase(CaseType caseAction, int properCaseOffset, FormattingOptions options, FormattingLogger logger)
			: base(caseAction, properCaseOffset, TerminalToken.Type.Variable, options, logger)
		{
		}

		/// <summary>
		/// Prepare case tokens of token
		/// </summary>
		/// <param name="token">Token</param>
		/// <param name="caseTokens">Returns case tokens</param>
		protected override void PrepareCaseTokens(Token token, ICollection<Token> caseTokens)
		{
			token.GetTerminalTokensByType(SqlGrammarSymbols.SqlGrammarSymbols.GLOBAL_SCALAR_VAR, caseTokens);

			token.GetTerminalTokensByType(SqlGrammarSymbols.SqlGrammarSymbols.SCALAR_VAR, caseTokens);

			List<Token> parametersTokens = new List<Token>();

			// Parameter names are gathered apart from the others so that each one can be checked
			// before it reaches caseTokens.
			token.GetTerminalTokensByType(SqlGrammarSymbols.SqlGrammarSymbols.PARAMETER_NAME, parametersTokens);

			foreach (Token parameterToken in parametersTokens)
			{
				NonterminalToken parent = parameterToken.AsTerminal.Parent;

				if (parent != null)
				{
					// A parameter name whose direct parent is datatype,
					// datatype_vartype_default_def or SCALAR_TYPE is skipped. Every other
					// parameter name is recased as a variable.
					if ((parent.Symbol.Index != (int)SqlGrammarSymbols.SqlGrammarSymbols.datatype) &&
						(parent.Symbol.Index != (int)SqlGrammarSymbols.SqlGrammarSymbols.datatype_vartype_default_def) &&
						(parent.Symbol.Index != (int)SqlGrammarSymbols.SqlGrammarSymbols.SCALAR_TYPE))
					{
						caseTokens.Add(parameterToken);
					}
				}
				else
				{
					// A parameter name without a parent cannot be checked against the excluded
					// symbols, so it is recased.
					caseTokens.Add(parameterToken);
				}
			}
		}
	}
}
