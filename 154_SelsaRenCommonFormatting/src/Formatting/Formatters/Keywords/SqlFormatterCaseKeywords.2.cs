/*
 * Indents WHEN, THEN, ELSE, BEGIN and ELSE IF keywords relative to the construct that contains
 * them. Format finds the nearest CASE expression, ELSE IF or ELSE IF statement above the token,
 * and does nothing when there is none. It moves the token to a new line unless its parent is a
 * switch section. It then gives the token, and the token after it, an indent measured from the
 * first non-comment terminal of that construct. ProcessTokenIndent picks the space count from the
 * options for each keyword and sets a pair of indent tags.
 */
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Keywords
{
    internal class SqlFormatterCaseKeywords : Formatter
    {
        #region Constructor

        public SqlFormatterCaseKeywords(FormattingOptions options, FormattingLogger logger)
            : base(options, logger)
        { }

        #endregion

        #region Method Format

        public override void Format(Token token, FormattingContext formattingContext)
        {
            // The ancestors are tried in a fixed order, and the first match is the construct used
            // as the base.
            Token caseExpressionToken = token.FindParent(FormattingRules.CaseExpressionSymbol);
            if (caseExpressionToken == null)
            {
                caseExpressionToken = token.FindParent(FormattingRules.ElseIfSymbol);
                if (caseExpressionToken == null)
                {
                    caseExpressionToken = token.FindParent(FormattingRules.ElseIfStatementSymbol);
                    if (caseExpressionToken == null)
                    {
                        return;
                    }
                }
            }

            if (((Token)token.Parent).Symbol.Index != FormattingRules.SwitchSectionSymbol)
            {
            SqlFormatterHelper.ShiftTokenOnNewLine(token);
            }

            // The indent is measured from this terminal, such as the CASE keyword. Comments are
            // skipped so they cannot become the base.
            Token baseToken = caseExpressionToken.AsNonterminal.LeftmostTerminalNonComment;

            ProcessTokenIndent(token, baseToken); 
            if (token.Next != null)
            {
                // The following token, for example THEN after WHEN, is handled too, so one Format
                // call covers a keyword pair.
                ProcessTokenIndent(token.Next, baseToken);
            }
        }

        private void ProcessTokenIndent(Token token, Token baseToken) 
        {
            // -1 means that no option applies, and then no tags are set.
            int spaceCount = -1;
            switch (token.Symbol.Index)
            {
                case FormattingRules.WhenSymbol:
                    if (options.KeywordsIndentWhenEx)
                        spaceCount = options.KeywordsIndentWhenSpaceCount;
                    break;
                case FormattingRules.ThenSymbol:
                    if (options.KeywordsIndentThenEx)
                        spaceCount = options.KeywordsIndentThenSpaceCount;
                    break;
                case FormattingRules.ElseSymbol:
                    if (options.KeywordsIndentElseEx)
                        spaceCount = options.KeywordsIndentElseSpaceCount;
                    break;
                case FormattingRules.BeginSymbol:
                    // && binds tighter than ||, so this reads (IndentBeginEnd and base is not
                    // PROCEDURE) or the path includes a CASE expression. BEGIN inside a CASE gets
                    // a space count of 0 whatever the option says.
                    if (options.KeywordsIndentBeginEnd && baseToken.Symbol.Index != FormattingRules.ProcedureKeyword ||
                        token.FullPath.Contains(FormattingRules.CaseExpressionSymbol.ToString()))
                        spaceCount = 0;
                    break;
                case FormattingRules.IfSymbol:
                    // An IF directly after ELSE is treated as ELSE IF and takes the ELSE space
                    // count.
                    if (token.Previous.Symbol.Index == FormattingRules.ElseSymbol &&
                        options.KeywordsIndentElseEx)
                        spaceCount = options.KeywordsIndentElseSpaceCount;
                    break;
            }
            if (spaceCount != -1)
            {
                // The relative tag places the token spaceCount spaces from the base before it is
                // written. The decrement tag afterwards undoes that shift for the tokens that
                // follow.
                SqlFormatterHelper.SetIndentTag(token,
                    new RelativeIndentTag(baseToken, spaceCount, options, IndentApplyType.Before));
                SqlFormatterHelper.SetIndentTag(token, new DecrementIndentTag(IndentApplyType.After));
            }
        }
        #endregion
    }
}
