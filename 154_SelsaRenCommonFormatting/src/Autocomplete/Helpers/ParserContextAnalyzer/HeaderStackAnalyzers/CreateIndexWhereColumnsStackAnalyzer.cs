/*
 * Matches the parser stack and fills a create-index definition in the same way as the create-index
 * analyzer. It walks head.Length + 1 entries of stack.Tokens, dropping nulls, and reverses them.
 * The last ObjectName in the reversed list is kept, which is the first one in stack.Tokens order.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.ContextDefinitions;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.Serialization;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.HeaderStackAnalyzers
{
    internal class CreateIndexWhereColumnsStackAnalyzer : SimpleStackAnalyzer
    {
        internal CreateIndexWhereColumnsStackAnalyzer(ParserContext context)
            : base(context)
        {
        }
        /// <summary>
        /// Tag the serialization reader uses to rebuild this class.
        /// </summary>
        public override DataType ObjectType => DataType.CreateIndexWhereColumnsStackAnalyzer;

        /// <summary>
        /// Tries the exact check, then the looser one, and returns null when neither passes.
        /// </summary>
        public override ContextDefinition GetMatchedContext(ParserStack stack, int[] head)
        {
            if (CheckExactContext(stack, head))
            {
                CreateIndexContextDefinition definition = new CreateIndexContextDefinition(Context, true);
                return GetTableName(stack, head, definition);
            }
            if (CheckContext(stack, head))
            {
                CreateIndexContextDefinition definition = new CreateIndexContextDefinition(Context, false);
                return GetTableName(stack, head, definition);
            }
            return null;
        }

        private ContextDefinition GetTableName(ParserStack stack, int[] head, CreateIndexContextDefinition result)
        {
            List<Token> tokens = new List<Token>();
            int count = 0;
            foreach (Token token in stack.Tokens)
            {
                if (token != null)
                {
                    tokens.Add(token);
                }
                count++;

                // The count includes skipped null entries. Because the break test comes after the
                // increment, one more entry than head.Length is read.
                if (count > head.Length) { break; }
            }
            tokens.Reverse();
            for (int i = 0; i < tokens.Count; i++)
            {
                // Every match overwrites TableName. For stack.Tokens x, y the reversed list is y,
                // x, and x is the one kept.
                if (tokens[i].Symbol.Index == (int)SqlTokenType.ObjectName)
                {
                    result.TableName = new ObjectName(GrammarParserHelper.GetText(tokens[i]));
                }
            }
            return result;
        }
    }
}
