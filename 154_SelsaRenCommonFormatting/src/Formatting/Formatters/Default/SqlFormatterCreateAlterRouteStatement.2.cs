/*
 * Lays out CREATE/ALTER ROUTE by dispatching on the statement's direct children. A WITH keyword
 * starts a new line, indented one general step from its parent statement. The route option list
 * keeps its first option on the WITH line and puts each later option on its own line. Later
 * options align to the column where the first option begins. Inputs that are not nonterminals are
 * ignored without error.
 */
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.GrammarParser.ParseTable;
using SelsaRen.Common.GrammarParser.SqlGrammar;
using SelsaRen.Common.GrammarParser.Tokens;
using RelativeIndentTag = SelsaRen.Common.Formatting.Formatting.Formatters.Indents.RelativeIndentTag;
using DecrementIndentTag = SelsaRen.Common.Formatting.Formatting.Formatters.Indents.DecrementIndentTag;
using IndentApplyType = SelsaRen.Common.Formatting.Formatting.Formatters.Indents.IndentApplyType;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Default
{
    internal class SqlFormatterCreateAlterRouteStatement : Formatter
    {
        public SqlFormatterCreateAlterRouteStatement(FormattingOptions options, FormattingLogger logger)
            : base(options, logger)
        {
        }

        public override void Format(Token token, FormattingContext formattingContext)
        {
            // The pattern match both tests the kind and binds the nonterminal; terminals leave
            // formatting untouched.
            if (!(token is NonterminalToken nonterminal))
            {
                return;
            }

            for (var i = 0; i < nonterminal.Tokens.Length; i++)
            {
                var subToken = nonterminal.Tokens[i];
                switch (subToken.Symbol.Index)
                {
                    case (int)SqlSymbols.WITH:
                        this.ProcessRouteWithToken(subToken.AsTerminal);
                        break;

                    case (int)SqlSymbols.NonterminalRouteOptionList:
                        this.ProcessRouteWithOptionList(subToken.AsNonterminal);
                        break;
                }
            }
        }

        private void ProcessRouteWithToken(Token token)
        {
            token.ShiftTokenOnNewLine();
            
            // Without a parent statement there is nothing to measure from, so WITH keeps only its
            // line break and gets no indent.
            var parentStatement = token.GetParentStatement();
            if (parentStatement == null)
            {
                return;
            }
            
            // The general indent before WITH is paired with a decrement after it, so only WITH
            // itself sits at the deeper column.
            token.SetIndentTag(new RelativeIndentTag(parentStatement, this.options.GeneralIndentSpacesCount, this.options,
                IndentApplyType.Before));
            
            token.SetIndentTag(new DecrementIndentTag(IndentApplyType.After));
        }
        
        private void ProcessRouteWithOptionList(NonterminalToken nonterminal)
        {
            // Stays true until the first route option is seen; afterward it tells the loop that
            // options must wrap, and after the loop it tells whether any option existed.
            var firstOption = true;
            
            for (var i = 0; i < nonterminal.Tokens.Length; i++)
            {
                Token subToken = nonterminal.Tokens[i];
                if (subToken.Symbol.Index == (int)SqlSymbols.NonterminalRouteOption)
                {
                    if (firstOption)
                    {
                        // A zero-offset indent anchored on the first option's own leftmost
                        // terminal and applied after it makes wrapped options line up under that
                        // first option. For example, with options A, B and C, A stays on the WITH
                        // line and B and C start new lines at A's column.
                        subToken.AsNonterminal.LeftmostTerminal.SetIndentTag(new RelativeIndentTag(subToken.AsNonterminal.LeftmostTerminal ,0, this.options,
                            IndentApplyType.After));
                        
                        firstOption = false;
                    }
                    else
                    {
                        // Only the second and later options are moved to new lines.
                        subToken.ShiftTokenOnNewLine();
                    }
                }
            }

            if (!firstOption)
            {
                // The list-wide decrement closes the level opened by the first option and is added
                // only when that level was opened; an option list with no options gets no tags.
                nonterminal.SetIndentTag(new DecrementIndentTag(IndentApplyType.After));
            }
        }
    }
}
