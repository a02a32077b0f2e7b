/*
 * Formats a MERGE statement. Every WHEN clause begins a new line, and its THEN part goes on a new
 * line indented six columns relative to the MERGE keyword, released after the clause. USING and ON
 * are then each moved to their own line. Both are required, and missing either raises an
 * exception, but only after the WHEN clauses have already been changed.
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
    internal class SqlFormatterMergeStatement : Formatter
    {
        public SqlFormatterMergeStatement(FormattingOptions options, FormattingLogger logger) : base(options, logger)
        {
        }

        public override void Format(Token token, FormattingContext formattingContext)
        {
            // Anchor for the THEN indents below, looked up once and shared by all WHEN clauses.
            var mergeKeyword = token.AsNonterminal.FindTokenNonRecursive((int) MS_TSql_100_SyntaxidTokens.EMerge);

            //WhenClauses
            foreach (var whenClause in token.AsNonterminal.FindTokens(new[] { (int) ExpressionsAndFunctionsTokens.EWhenClause }, new[] { (int) ExpressionsAndFunctionsTokens.EWhenClauseMatched }, null))
            {
                SqlFormatterHelper.ShiftFirstNonCommentTokenOnNewLine(whenClause);
                var thenClause = whenClause.AsNonterminal.FindTokenNonRecursive((int) MS_TSql_100_SyntaxidTokens.EThen);
                if (thenClause != null)
                {
                    SqlFormatterHelper.ShiftTokenOnNewLine(thenClause);
                    // Each THEN indent is balanced by a decrement after its WHEN clause, so
                    // successive clauses do not accumulate indentation.
                    SqlFormatterHelper.SetIndentTag(thenClause, new RelativeIndentTag(mergeKeyword, 6, m_options, IndentApplyType.Before));
                    SqlFormatterHelper.SetIndentTag(whenClause, new DecrementIndentTag(IndentApplyType.After));
                }
            }

            //USING
            var usingToken = token.AsNonterminal.FindTokenNonRecursive((int) UsingTokens.EUsing);
            // The resource key plus the class name with a suffix identify which lookup failed; the
            // ON check below uses a different suffix.
            if (usingToken == null)
                throw new InvalidArgumentException(Resource.NOTFOUNDTOKEN, GetType().Name + "1");

            SqlFormatterHelper.ShiftTokenOnNewLine(usingToken);
            var onToken = token.AsNonterminal.FindTokenNonRecursive((int) OnTokens.EToken.EOn);
            if (onToken == null)
                throw new InvalidArgumentException(Resource.NOTFOUNDTOKEN, GetType().Name + "2");

            SqlFormatterHelper.ShiftTokenOnNewLine(onToken);
        }
    }
}
