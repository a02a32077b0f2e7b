/*
 * Matches the parser stack against this analyzer's context and returns a definition flagged exact
 * or loose, filled with the first object name in the head tokens. When no check passes it returns
 * null. The name lookup is the same first-match scan used by the add-constraint analyzer.
 */
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.ContextDefinitions;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.Serialization;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.HeaderStackAnalyzers
{
    internal class AlterTableEnableConstraintStackAnalyzer : SimpleStackAnalyzer
    {
        internal AlterTableEnableConstraintStackAnalyzer(ParserContext context)
            : base(context)
        {
        }

        /// <summary>
        /// Tag the serialization reader uses to rebuild this class.
        /// </summary>
        public override DataType ObjectType => DataType.AlterTableEnableConstraintStackAnalyzer;

        /// <summary>
        /// The exact check runs first. If the looser check ran first, an exact match would be
        /// reported as loose.
        /// </summary>
        public override ContextDefinition GetMatchedContext(ParserStack stack, int[] head)
        {
            if (CheckExactContext(stack, head))
            {
                AlterTableEnableConstraintContextDefinition definition = new AlterTableEnableConstraintContextDefinition(Context, true);
                return GetTableName(stack, head, definition);
            }
            if (CheckContext(stack, head))
            {
                AlterTableEnableConstraintContextDefinition definition =
                    new AlterTableEnableConstraintContextDefinition(Context, false);
                return GetTableName(stack, head, definition);
            }
            return null;
        }

        private ContextDefinition GetTableName(ParserStack stack, int[] head, AlterTableEnableConstraintContextDefinition result)
        {
            // The tokens are taken from the stack with head.Length as the count.
            List<Token> tokens = GrammarParserHelper.GetTokensFromStack(stack, head.Length);
            for (int i = 0; i < tokens.Count; i++)
            {
                // The null test keeps the earliest ObjectName. If no ObjectName is present, the
                // definition is still returned without a table name.
                if (tokens[i].Symbol.Index == (int)SqlTokenType.ObjectName && result.TableName == null)
                {
                    result.TableName = new ObjectName(GrammarParserHelper.GetText(tokens[i]));
                }
            }
            return result;
        }
    }
}
