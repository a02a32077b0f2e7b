/*
 * Formats an OUTPUT clause by starting the clause's first terminal on a new line. A direct INTO
 * child is moved to its own line with a keyword indent that is released after the clause.
 */
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.GrammarParser.Exceptions;
using SelsaRen.Common.GrammarParser.Productions.Sql.TransactSql;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Default
{
    internal class SqlFormatterOutputClause : Formatter
    {
        public SqlFormatterOutputClause(FormattingOptions options, FormattingLogger logger) : base(options, logger)
        {
        }

        public override void Format(Token token, FormattingContext formattingContext)
        {
            // The clause must be a nonterminal because its children are searched below.
            if (!token.IsNonterminal)
                throw new InvalidArgumentException(Resource.WRONGTOKEN, token, GetType().Name + "1");
            SqlFormatterHelper.ShiftTokenOnNewLine(SqlFormatterHelper.GetFirstTerminal(token, true));

            var intoToken = token.AsNonterminal.FindTokenNonRecursive((int)MS_TSql_100_SyntaxidTokens.EInto);

            if (intoToken != null)
            {
                SqlFormatterHelper.ShiftTokenOnNewLine(intoToken);
                SqlFormatterHelper.SetIndentTag(intoToken, new KeywordIndentTag(1, IndentApplyType.Before));
                // The decrement sits after the whole clause, so the INTO indent also covers
                // whatever follows INTO inside the clause.
                SqlFormatterHelper.SetIndentTag(token, new DecrementIndentTag(IndentApplyType.After));
            }
        }
    }
}
