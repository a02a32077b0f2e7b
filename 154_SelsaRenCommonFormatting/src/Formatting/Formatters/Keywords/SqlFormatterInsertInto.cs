/*
 * Optionally inserts an INTO keyword before the table of an INSERT and aligns a SELECT source
 * under the statement. When an object_or_table_variable_name_no_schema is found anywhere in the
 * token, only the alignment runs. Otherwise QueriesOtherAlwaysUseIntoInInsertStatements decides
 * whether the child list is rebuilt with INTO, and AlignSelect runs in both cases.
 */
using SelsaRen.Common.GrammarParser.Garbages;
using SelsaRen.Common.GrammarParser.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Keywords
{
    internal class SqlFormatterInsertInto : Formatter
    {
        public SqlFormatterInsertInto(FormattingOptions options, FormattingLogger logger) : base(options, logger)
        {
        }

        public override void Format(Token token, FormattingContext formattingContext)
        {
            // Don't add INTO if the query references a database object as the target
            if (!(token.AsNonterminal.FindToken((int)Enums.NonTerminalId.object_or_table_variable_name_no_schema) is null))
            {
                AlignSelect(token);
                return;
            }

            if (m_options.QueriesOtherAlwaysUseIntoInInsertStatements)
            {
                // The child list is rebuilt in order with an INTO terminal placed before each
                // table_id child. For example, INSERT, table_id, insert_rest becomes INSERT, INTO,
                // table_id, insert_rest.
                SimpleArray<Token> tokens = new SimpleArray<Token>();

                for (int i = 0; i < token.AsNonterminal.Tokens.Length; i++)
                {
                    Token childToken = token.AsNonterminal.Tokens[i];

                    if (childToken.Symbol.Index == (int)Enums.NonTerminalId.table_id)
                    {
                        tokens.Add(CreateIntoTerminal());
                    }
                    tokens.Add(childToken);
                }

                ParsedTreeHelper.ReplaceTokens(token.AsNonterminal, tokens);
            }

            AlignSelect(token);
        }

        /// <summary>
        /// Acts only when insert_rest exists and its first non-comment terminal is SELECT. By
        /// default the anchor is the token after the statement's first non-comment terminal. With
        /// AlignSelectWithInsert the anchor is that first terminal itself. The first terminal of
        /// insert_rest then gets a RelativeIndentTag to the anchor with zero offset.
        /// </summary>
        private void AlignSelect(Token token)
        {
            Token tokenLeftMostOfTableToInsert = null;
            Token tokenInsertRest = token.AsNonterminal.FindToken((int)Enums.NonTerminalId.insert_rest);
            if (!(tokenInsertRest is null) && !(tokenInsertRest.AsNonterminal is null)
                && !(tokenInsertRest.AsNonterminal.LeftmostTerminalNonComment is null))
            {
                if (tokenInsertRest.AsNonterminal.LeftmostTerminalNonComment.Symbol.Index == (int)Enums.TerminalId.T_SELECT_KEYWORD &&
                    !(token.AsNonterminal is null))
                {
                    if (!(token.AsNonterminal.LeftmostTerminal is null))
                    {
                        tokenLeftMostOfTableToInsert = token.AsNonterminal.LeftmostTerminalNonComment.NextNonComment();
                    }

                    // This setting overrides the anchor chosen just above.
                    if (m_options.AlignSelectWithInsert)
                    {
                        tokenLeftMostOfTableToInsert = token.AsNonterminal.LeftmostTerminalNonComment;
                    }

                    if (!(tokenLeftMostOfTableToInsert is null))
                    {
                        SqlFormatterHelper.SetIndentTag(tokenInsertRest.AsNonterminal.LeftmostTerminal, 
                            new RelativeIndentTag(tokenLeftMostOfTableToInsert, 0, m_options, IndentApplyType.Before));
                    }
                }
            }
        }

        /// <summary>
        /// Builds an INTO terminal with a single space as its preceding garbage, so it is separated
        /// from the keyword before it.
        /// </summary>
        private static TerminalToken CreateIntoTerminal()
        {
            GarbageContainer garbageContainer = new();
            garbageContainer.Initialize(" ");
            return new TerminalToken(FormattingRules.IntoSymbol, "INTO", new GrammarParser.Location(), garbageContainer);
        }
    }
}
