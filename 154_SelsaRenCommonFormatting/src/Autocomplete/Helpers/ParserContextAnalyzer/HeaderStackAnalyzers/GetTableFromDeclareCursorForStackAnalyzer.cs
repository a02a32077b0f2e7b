/*
 * Recognizes a parser stack that fits this analyzer's head and takes the table named in a DECLARE
 * CURSOR's query from its tokens. The tokens are fetched once, before either check runs. Even when
 * a check passes, GetTableName can still return null if no declare_cursor token leads to a table
 * name. GetMatchedContext then returns that null.
 */
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.ContextDefinitions;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.Serialization;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.HeaderStackAnalyzers
{
	internal class GetTableFromDeclareCursorForStackAnalyzer : SimpleStackAnalyzer
	{
		internal GetTableFromDeclareCursorForStackAnalyzer(ParserContext context) : base(context)
		{

		}

		public override DataType ObjectType
		{
			get { return Serialization.DataType.GetTableFromDeclareCursorForStackAnalyzer; }
		}

		public override ContextDefinition GetMatchedContext(ParserStack stack, int[] head)
		{
			List<Token> tokens = GrammarParserHelper.GetTokensFromStack(stack, head.Length);

			if (CheckExactContext(stack, head))
			{
				DeclareCursorForContextDefinition result = new DeclareCursorForContextDefinition(Context, true);
				return GetTableName(tokens, result);
			}

			if (CheckContext(stack, head))
			{
				DeclareCursorForContextDefinition result = new DeclareCursorForContextDefinition(Context, false);
				return GetTableName(tokens, result);
			}

			return null;
		}

		private ContextDefinition GetTableName(IEnumerable<Token> tokens, DeclareCursorForContextDefinition result)
		{
			foreach (Token token in tokens)
			{
				if (token.Symbol.Index == 2486)         // declare_cursor
				{
					// Follows 2253, then table_sources (2675), then 2674, one level at a time. The
					// null-conditional operators turn any missing step into null instead of
					// failing. The first declare_cursor that yields a table name decides the
					// result.
					Token tableSourceToken = token.AsNonterminal.FindTokenNonRecursive(2253)?.AsNonterminal.FindTokenNonRecursive(2675);     // table_sources
					Token tableNameToken = tableSourceToken?.AsNonterminal.FindTokenNonRecursive(2674);  // table_name_with_hint
					if (tableNameToken != null)
					{
						result.TableName = new ObjectName(GrammarParserHelper.GetText(tableNameToken));
						return result;
					}
				}
			}

			// Returns null here rather than the definition, so callers see no match at all.
			return null;
		}
	}
}
