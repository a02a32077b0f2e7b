/*
 * Handles the same stack match as the other header analyzers. It records the first object name
 * that comes after a REFERENCES token, which is the table a foreign key points to, not the table
 * being altered. The exact check is tried first and then the looser one, and the definition is
 * flagged with the result.
 */
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.ContextDefinitions;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.Serialization;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.HeaderStackAnalyzers
{
    internal class AlterTableAddForeignKeyStackAnalyzer : SimpleStackAnalyzer
    {
        internal AlterTableAddForeignKeyStackAnalyzer(ParserContext context)
            : base(context)
        {
        }

        /// <summary>
        /// Tag the serialization reader uses to rebuild this class.
        /// </summary>
        public override DataType ObjectType => DataType.AlterTableAddForeignKeyStackAnalyzer;

        public override ContextDefinition GetMatchedContext(ParserStack stack, int[] head)
        {
            if (CheckExactContext(stack, head))
            {
                AlterTableAddForeignKeyContextDefinition definition = new AlterTableAddForeignKeyContextDefinition(Context, true);
                return GetTableName(stack, head, definition);
            }
            if (CheckContext(stack, head))
            {
                AlterTableAddForeignKeyContextDefinition definition =
                    new AlterTableAddForeignKeyContextDefinition(Context, false);
                return GetTableName(stack, head, definition);
            }
            return null;
        }

        private ContextDefinition GetTableName(ParserStack stack, int[] head, AlterTableAddForeignKeyContextDefinition result)
        {
            List<Token> tokens = GrammarParserHelper.GetTokensFromStack(stack, head.Length);
            // Stays false until a REFERENCES token is seen, so object names before it are ignored.
            bool isReferences = false;
            for (int i = 0; i < tokens.Count; i++)
            {
                switch (tokens[i].Symbol.Index)
                {
                    case (int)SqlTokenType.REFERENCES:
                        // Once set, the flag is never cleared, so every later ObjectName
                        // qualifies.
                        isReferences = true;
                        break; 
                    case (int)SqlTokenType.ObjectName:
                        // For ALTER TABLE t ADD FOREIGN KEY (c) REFERENCES p (k), t comes before
                        // REFERENCES and is skipped, and p is kept because TableName is still
                        // null. When there is no REFERENCES, TableName stays unset, but the
                        // definition is still returned.
                        if (isReferences && result.TableName == null)
                        {
                            result.TableName = new ObjectName(GrammarParserHelper.GetText(tokens[i]));
                        }
                        break;
                }
            }
            return result;
        }
    }
}
