/*
 * Matches the parser stack against this analyzer's context and, on a match, returns a definition
 * holding the first object name found among the stack's head tokens. GetMatchedContext runs the
 * exact check before the looser one, so the flag passed to the definition says which check passed.
 * GetTableName then fills in the table name.
 */
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.ContextDefinitions;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.Serialization;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.HeaderStackAnalyzers
{
    internal class AlterTableAddConstraintStackAnalyzer : SimpleStackAnalyzer
    {
        internal AlterTableAddConstraintStackAnalyzer(ParserContext context)
            : base(context)
        {
        }

        /// <summary>
        /// Tag that the serialization reader maps back to this class when it rebuilds analyzers.
        /// </summary>
        public override DataType ObjectType => DataType.AlterTableAddConstraintStackAnalyzer;

        /// <summary>
        /// Returns null when neither check passes, so callers can move on to another analyzer.
        /// </summary>
        public override ContextDefinition GetMatchedContext(ParserStack stack, int[] head)
        {
            if (CheckExactContext(stack, head))
            {
                AlterTableAddConstraintContextDefinition definition = new AlterTableAddConstraintContextDefinition(Context, true);
                return GetTableName(stack, head, definition);
            }
            if (CheckContext(stack, head))
            {
                AlterTableAddConstraintContextDefinition definition = new AlterTableAddConstraintContextDefinition(Context, false);
                return GetTableName(stack, head, definition);
            }
            return null;
        }

        private ContextDefinition GetTableName(ParserStack stack, int[] head, AlterTableAddConstraintContextDefinition result)
        {
            // The token list is taken with head.Length as the count.
            List<Token> tokens = GrammarParserHelper.GetTokensFromStack(stack, head.Length);
            for (int i = 0; i < tokens.Count; i++)
            {
                // The TableName == null test keeps the first ObjectName in list order. For tokens
                // t1, c1 the result is t1, not c1.
                if (tokens[i].Symbol.Index == (int)SqlTokenType.ObjectName && result.TableName == null)
                {
                    result.TableName = new ObjectName(GrammarParserHelper.GetText(tokens[i]));
                }
            }
            return result;
        }
    }
}
