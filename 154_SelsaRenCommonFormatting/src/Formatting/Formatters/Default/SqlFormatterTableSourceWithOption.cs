/*
 * Formats the parenthesised option list of a table source when both parentheses are direct
 * children. Content after the opening parenthesis is indented relative to it and released before
 * the closing one. A single space precedes the opening parenthesis, and whitespace inside both
 * edges is removed.
 */
using SelsaRen.Common.Formatting.Formatting.Enums;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;
using SelsaRen.Common.Formatting.Formatting.Formatters.Parenthesis;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.GrammarParser.Exceptions;
using SelsaRen.Common.GrammarParser.Productions.Sql.TransactSql;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Default
{
    internal class SqlFormatterTableSourceWithOption : Formatter
    {
        public SqlFormatterTableSourceWithOption(FormattingOptions options, FormattingLogger logger) : base(options, logger)
        {
        }

        public override void Format(Token token, FormattingContext formattingContext)
        {
            var leftParenthesis = token.AsNonterminal.FindTokenNonRecursive((int)ParentThesis.EParenthesisToken.EOpenParenthesis);
            var rightParenthesis = token.AsNonterminal.FindTokenNonRecursive((int)ParentThesis.EParenthesisToken.ECloseParenthesis);
            if (leftParenthesis != null && rightParenthesis != null)
            {
                // Only the parenthesis type written to the out parameter is used here, to look up
                // that type's spacing options.
                ParenthesisHelper.IsFormatParenthesis(leftParenthesis, m_options, out var type);

                // The offset is 2 when a space is added inside the parenthesis and 1 otherwise,
                // covering the parenthesis plus that space.
                SqlFormatterHelper.SetIndentTag(leftParenthesis, new RelativeIndentTag(leftParenthesis,
                    m_options.ParenthesisOptions.Get(type).AddSpaceInsideParenthesis ? 2 : 1, m_options,
                    IndentApplyType.After));
                SqlFormatterHelper.SetIndentTag(rightParenthesis,new DecrementIndentTag(IndentApplyType.Before));

                leftParenthesis.PrecedingGarbage.Initialize(" ");
                // Clears the whitespace between the opening parenthesis and its first content
                // terminal.
                leftParenthesis.AsTerminal.NextTerminal?.PrecedingGarbage.Clear();
                rightParenthesis.GarbageClear();
            }
        }
    }
}
