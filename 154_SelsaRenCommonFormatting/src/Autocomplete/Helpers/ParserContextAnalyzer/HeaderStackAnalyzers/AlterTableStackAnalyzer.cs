/*
 * Matches the parser stack and returns a definition that names the first object in the head
 * tokens. Unlike its sibling analyzers, it also returns null when the context matches but no
 * object name is present.
 */
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.ContextDefinitions;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.Serialization;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.HeaderStackAnalyzers
{
    internal class AlterTableStackAnalyzer : SimpleStackAnalyzer
    {
        internal AlterTableStackAnalyzer(ParserContext context)
            : base(context)
        {
        }

        public override DataType ObjectType => DataType.AlterTableStackAnalyzer;

        public override ContextDefinition GetMatchedContext(ParserStack stack, int[] head)
        {
            // The tokens are fetched once, before either check, and shared by both branches.
            List<Token> tokens = GrammarParserHelper.GetTokensFromStack(stack, head.Length);
            if (CheckExactContext(stack, head))
            {
                AlterTableContextDefinition definition = new AlterTableContextDefinition(Context, true);
                return GetTableName(tokens, definition);
            }
            if (CheckContext(stack, head))
            {
                AlterTableContextDefinition definition = new AlterTableContextDefinition(Context, false);
                return GetTableName(tokens, definition);
            }
            return null;
        }

        /// <summary>
        /// Returns at the first ObjectName. If the loop ends without finding one, it returns null,
        /// so a match with no name looks the same to callers as no match.
        /// </summary>
        private ContextDefinition GetTableName(IEnumerable<Token> tokens, AlterTableContextDefinition result)
        {
            foreach (Token token in tokens)
            {
                if (token.Symbol.Index == (int)SqlTokenType.ObjectName)
                {
                    result.TableName = new ObjectName(GrammarParserHelper.GetText(token));
                    return result;
                }
            }
            return null;
        }
    }
}
