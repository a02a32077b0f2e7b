/*
 * Formats INSERT statements by adding an INTO keyword when the options ask for it, and by lining
 * up a SELECT subquery. Format skips the INTO step when the statement already holds a token with
 * symbol 868, and in every case it calls AlignSelect. CreateIntoTerminal makes the INTO terminal,
 * preceded by the Space garbage. AlignSelect gives the subquery's first terminal an indent tag
 * relative to a token near the start of the statement.
 */
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.GrammarParser.Garbages;
using SelsaRen.Common.GrammarParser.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Keywords
{
    internal class SqlFormatterInsertInto : Formatter
    {
        #region Constructor

        public SqlFormatterInsertInto(FormattingOptions options,
            FormattingLogger logger) : base(options, logger)
        {

        }

        #endregion

        #region Method Format

        public override void Format(Token token, FormattingContext formattingContext)
        {
            if(token.AsNonterminal.FindToken(868) != null)
            {
                AlignSelect(token);
                return;
            }

            if(this.options.QueriesOtherAlwaysUseIntoInInsertStatements)
            {
                // The child list is copied in order, and INTO is added just before each child
                // whose symbol is FormattingRules.Insert. ReplaceTokens then puts the new list in
                // place.
                var replace = new SimpleArray<Token>();

                for (int i = 0; i < token.AsNonterminal.Tokens.Length; i++)
                {
                    Token tok = token.AsNonterminal.Tokens[i];
                    if(tok.Symbol.Index == FormattingRules.Insert)
                    {
                        replace.Add(CreateIntoTerminal());
                    }
                    replace.Add(tok);
                }
                ParsedTreeHelper.ReplaceTokens(token.AsNonterminal, replace);
            }
            AlignSelect(token);
        }

        #endregion

        #region Help method

        private static TerminalToken CreateIntoTerminal()
        {
            GarbageContainer gc = new GarbageContainer();
            gc.Initialize(FormattingRules.Space);
            return new TerminalToken(FormattingRules.IntoSymbol,
                FormattingRules.Into, new SelsaRen.Common.GrammarParser.Location(), gc);
        }

        private void AlignSelect(Token token)
        {
            // The anchor token that the subquery's first terminal lines up with.
            Token selebe = null;
            Token subQuery = token.AsNonterminal.FindToken(FormattingRules.SubQuerySymbol);
            // Alignment applies only when the subquery starts with SELECT, not counting comments.
            if (subQuery != null && subQuery.AsNonterminal != null &&
                subQuery.AsNonterminal.LeftmostTerminalNonComment != null &&
                ((Token) subQuery.AsNonterminal.LeftmostTerminalNonComment).Symbol.Index == SelsaRen.Common.Formatting.Formatting.Formatters.FormattingRules.Select &&
                token.AsNonterminal != null)
            {
                if (token.AsNonterminal.LeftmostTerminal != null)
                {
                    // By default the anchor is the token after the statement's first keyword, so
                    // SELECT lines up under that token.
                    selebe = ((Token) token.AsNonterminal.LeftmostTerminalNonComment).NextNonComment();
                }
                
                // With AlignSelectWithInsert on, the anchor is the statement's first non-comment
                // terminal instead.
                if (this.options.AlignSelectWithInsert)
                {
                    selebe = token.AsNonterminal.LeftmostTerminalNonComment;
                }
                if (selebe != null)
                {
                    // A space count of 0 puts SELECT in the same column as the anchor.
                    SqlFormatterHelper.SetIndentTag(subQuery.AsNonterminal.LeftmostTerminal,
                        new RelativeIndentTag(selebe, 0, this.options, IndentApplyType.Before));
                }
            }
        }

        #endregion
    }
}
