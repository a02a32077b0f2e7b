/*
 * Lays out a function definition by walking the direct children of the token once. Parentheses,
 * RETURN, BEGIN, END and the closing token are indented by the general indent relative to the
 * function token, each with a matching decrement after it. RETURNS either moves the token onto a
 * new line or, when the previous statement contains CREATE, switches the anchor used for AS. AS
 * then goes on a new line indented relative to that anchor, so RETURNS must come before AS among
 * the children for the switch to apply.
 */
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.GrammarParser.Exceptions;
using SelsaRen.Common.GrammarParser.Productions.Sql.TransactSql;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Default
{
    internal class SqlFormatterFunctionImplementation : Formatter
    {
        public SqlFormatterFunctionImplementation(FormattingOptions options, FormattingLogger logger) : base(options, logger)
        {
        }

        public override void Format(Token token, FormattingContext formattingContext)
        {
            // Children are read through AsNonterminal, so a terminal token is rejected with an
            // exception.
            if(!token.IsNonterminal)
                throw new InvalidArgumentException(Resource.WRONGTOKEN, token, GetType().Name + "1");

            Token mainToken = token;
            for (int i = 0; i < token.AsNonterminal.Tokens.Length; i++)
            {
                var currToken = token.AsNonterminal.Tokens[i];
                
                if (currToken.Symbol.Index == (int)ParentThesis.EParenthesisToken.EOpenParenthesis ||
                    currToken.Symbol.Index == (int)Gbnf_parser.EToken.EReturn ||
                    currToken.Symbol.Index == (int)Gbnf_parser.EToken.EBegin ||
                    currToken.Symbol.Index == (int)Gbnf_parser.EToken.EEnd ||
                    currToken.Symbol.Index == (int)ReturnTableConstraints.EToken.EClose)
                {
                    // Each indent is paired with a decrement applied after the same child, so the
                    // indent covers only that child.
                    SqlFormatterHelper.SetIndentTag(currToken, new RelativeIndentTag(token, m_options.GeneralIndentSpacesCount, m_options, IndentApplyType.Before));
                    SqlFormatterHelper.SetIndentTag(currToken, new DecrementIndentTag(IndentApplyType.After));
                }
                
                if (currToken.Symbol.Index == (int)ReturnTableConstraints.EToken.ERETURNS)
                {
                    var prevToken = token.PreviousNonComment();
                    // When the preceding non-comment token has a direct CREATE child, AS is
                    // aligned to that CREATE statement instead of this token, and this token is
                    // not moved to a new line.
                    if (prevToken != null && prevToken.AsNonterminal.FindTokenNonRecursive((int) Gbnf_parser.EToken.ECreate) != null)
                    {
                        mainToken = prevToken;
                        continue;
                    }
                    // Shifts the whole function token, not just the RETURNS child.
                    SqlFormatterHelper.ShiftTokenOnNewLine(token);
                }
                if (currToken.Symbol.Index == (int)ReturnTableConstraints.EToken.EAs)
                {
                    SqlFormatterHelper.ShiftTokenOnNewLine(currToken);
                    SqlFormatterHelper.SetIndentTag(currToken, new RelativeIndentTag(mainToken, m_options.GeneralIndentSpacesCount, m_options, IndentApplyType.Before));
                    SqlFormatterHelper.SetIndentTag(currToken, new DecrementIndentTag(IndentApplyType.After));
                }
            }
        }
    }
}
