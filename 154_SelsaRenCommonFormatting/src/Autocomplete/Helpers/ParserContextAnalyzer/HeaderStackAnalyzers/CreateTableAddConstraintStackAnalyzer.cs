/*
 * Matches the parser stack and fills a definition with a table name taken from the head tokens. In
 * two context types the first object name is skipped. For the chosen object name, GetTableName
 * follows ObjectName tokens nested inside it down to the deepest one and uses that token's text.
 * If there is no nested name, it uses the text of the outer token.
 */
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.ContextDefinitions;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.Serialization;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.HeaderStackAnalyzers
{
    internal class CreateTableAddConstraintStackAnalyzer : SimpleStackAnalyzer
    {
        internal CreateTableAddConstraintStackAnalyzer(ParserContext context)
            : base(context)
        {
        }

        /// <summary>
        /// Tag the serialization reader uses to rebuild this class.
        /// </summary>
        public override DataType ObjectType => DataType.CreateTableAddConstraintStackAnalyzer;

        public override ContextDefinition GetMatchedContext(ParserStack stack, int[] head)
        {
            if (CheckExactContext(stack, head))
            {
                CreateTableAddConstraintContextDefinition definition = new CreateTableAddConstraintContextDefinition(Context, true);
                return GetTableName(stack, head, definition);
            }
            if (CheckContext(stack, head))
            {
                CreateTableAddConstraintContextDefinition definition = new CreateTableAddConstraintContextDefinition(Context, false);
                return GetTableName(stack, head, definition);
            }
            return null;
        }

        private ContextDefinition GetTableName(ParserStack stack, int[] head, CreateTableAddConstraintContextDefinition result)
        {
            // The tokens are taken from the stack with head.Length as the count.
            List<Token> tokens = GrammarParserHelper.GetTokensFromStack(stack, head.Length);
            int countSkippedObjectNames = 0;
            int i = 0;
            bool found = false;
            while (i < tokens.Count)
            {
                if (tokens[i].Symbol.Index == (int)SqlTokenType.ObjectName)
                {
                    // In these two contexts, the first ObjectName is passed over and the second is
                    // used. For tokens A, B the result is B.
                    if (result.ContextType == ParserContext.CreateIndexPartitionSchemaColumn ||
                        result.ContextType == ParserContext.DropIndexMoveToColumn)
                    {
                        // At most one name is skipped. After that, the counter stays at 1 and
                        // later names are used.
                        if (countSkippedObjectNames < 1)
                        {
                            countSkippedObjectNames++;
                            i++;
                            continue;
                        }
                    }
                    Token tokenObj = tokens[i];
                    string text = GrammarParserHelper.GetText(tokenObj);
                    // Searches inside the object name for another ObjectName, one level at a time.
                    Token nestedObj = tokenObj.AsNonterminal.FindToken((int)SqlTokenType.ObjectName);
                    Token latestObj = null;
                    // latestObj ends as the innermost ObjectName. If none is nested it stays null,
                    // and the outer token's text is used instead.
                    while (nestedObj != null)
                    {
                        latestObj = nestedObj;
                        nestedObj = nestedObj.AsNonterminal.FindToken((int)SqlTokenType.ObjectName);
                    }

                    if (result.TableName == null)
                    {
                        // The name is only set while TableName is unset. Once it is set, found
                        // stops the outer loop.
                        result.TableName = latestObj != null ? new ObjectName(latestObj.Text) : new ObjectName(text);
                        found = true;
                    }
                }
                if (found) { break; }
                i++;
            }
            return result;
        }
    }
}
