/*
 * Moves the first table name of a join onto a new line, indented relative to the first join
 * operator. The name comes from the select_expression_or_variable_name inside a joined_table or
 * joined_table_list child. Without such a child, it is taken from a direct insert_object_name,
 * AS_table_name or table_variable_alias child, tried in that order. Nothing changes unless both
 * the name and the operator are found.
 */
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Joins
{
    internal class SqlFormatterJoinTableOnNewLine : Formatter
    {
        public SqlFormatterJoinTableOnNewLine(FormattingOptions options, FormattingLogger logger) : base(options, logger)
        {
        }

        public override void Format(Token token, FormattingContext formattingContext)
        {
            if (!SqlFormatterHelper.IsAllowFormatJoinStatement(token, m_options))
            {
                return;
            }

            Token joinKeyword = SqlFormatterHelper.FindFirstJoinOperator(token);
            Token firstTableName = token.AsNonterminal.FindTokenNonRecursive(new[]
            {
                (int)Enums.NonTerminalId.joined_table,
                (int)Enums.NonTerminalId.joined_table_list
            }); 
            if (!(firstTableName is null))
            {
                // A joined child without a table expression yields null here, which skips the
                // change below.
                firstTableName = firstTableName.AsNonterminal.FindTokenNonRecursive(Enums.NonTerminalId.select_expression_or_variable_name);
            }
            else
            {
                Token name = token.AsNonterminal.FindTokenNonRecursive(Enums.NonTerminalId.insert_object_name) ?? token.AsNonterminal.FindTokenNonRecursive(Enums.NonTerminalId.AS_table_name);
                if (name is null)
                {
                    name = token.AsNonterminal.FindTokenNonRecursive(Enums.NonTerminalId.table_variable_alias);
                }

                firstTableName = name;
            }

            if (!(firstTableName is null) && !(joinKeyword is null))
            {
                // JoinsPlaceJoinObjectIndent2 selects JoinsPlaceJoinObjectFixedIndentSize2 as the
                // extra offset from the join operator; otherwise the table lines up with the
                // operator.
                int changeIndentSize = m_options.JoinsPlaceJoinObjectIndent2 ? m_options.JoinsPlaceJoinObjectFixedIndentSize2 : 0;

                SqlFormatterHelper.ShiftTokenOnNewLine(firstTableName);
                SqlFormatterHelper.SetIndentTag(firstTableName, new RelativeIndentTag(
                    joinKeyword, changeIndentSize, m_options, IndentApplyType.Before));
            }
        }
    }
}
