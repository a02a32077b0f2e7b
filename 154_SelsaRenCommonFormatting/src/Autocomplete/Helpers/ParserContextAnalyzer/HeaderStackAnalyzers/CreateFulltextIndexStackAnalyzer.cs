/*
 * Matches the parser stack and fills a create-index definition with the object name nearest the
 * top of the stack among the visited entries. GetTableName builds its own token list from
 * stack.Tokens instead of using the shared helper. It reverses that list and returns at the first
 * ObjectName.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.ContextDefinitions;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.Serialization;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.HeaderStackAnalyzers
{
    internal class CreateFulltextIndexStackAnalyzer : SimpleStackAnalyzer
    {
        internal CreateFulltextIndexStackAnalyzer(ParserContext context)
            : base(context)
        {
        }

        /// <summary>
        /// Tag the serialization reader uses to rebuild this class. The definition it produces is a
        /// CreateIndexContextDefinition.
        /// </summary>
        public override DataType ObjectType => DataType.CreateFullTextIndexStackAnalyzer;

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
            // Null entries are skipped, but they still count toward the limit.
            List<Token> tokens = new List<Token>();
            int count = 0;
            foreach (var token in stack.Tokens)
            {
                if (token != null)
                {
                    tokens.Add(token);
                }
                count++;

                // The check runs after the increment, so head.Length + 1 entries are visited. With
                // a head of length 3, entries 1 to 4 are read.
                if (count > head.Length) { break; }
            }

            // After reversing, the first ObjectName found is the last one in stack.Tokens order.
            // For visited names a, b the result is b.
            tokens.Reverse();
            for (int i = 0; i < tokens.Count; i++)
            {
                if (tokens[i].Symbol.Index == (int)SqlTokenType.ObjectName)
                {
                    result.TableName = new ObjectName(GrammarParserHelper.GetText(tokens[i]));
                    return result;
                }
            }
            // Reached when no ObjectName was found, so TableName stays unset.
            return result;
        }
    }
}
