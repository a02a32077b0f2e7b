/*
 * Adds the AS keyword to column aliases and table aliases in a SELECT that leave it out. Format
 * looks for the select body among the direct children of the token, then handles its select list
 * and its FROM clause, each if present. An alias node that does not already hold an AS gets a new
 * AS terminal put first among its children. CreateAsTerminal builds that terminal with Space as
 * its preceding garbage.
 */
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.GrammarParser.Garbages;
using SelsaRen.Common.GrammarParser.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Keywords
{
    internal class SqlFormatterSelectAs : Formatter
    {
        #region Constructor

        public SqlFormatterSelectAs(FormattingOptions options, FormattingLogger logger)
            : base(options, logger)
        { }

        #endregion

        #region Method Format

        public override void Format(Token token, FormattingContext formattingContext)
        {
            // Only direct children are searched, so SELECTs nested further down are left to their
            // own Format calls.
            Token selectBody = token.AsNonterminal.FindTokenNonRecursive(FormattingRules.SelectBodySymbol);
            if (selectBody == null)
            {
                return;
            }

            Token selectList = selectBody.AsNonterminal.FindTokenNonRecursive(FormattingRules.SelectListSymbol);
            if (selectList != null)
            {
                ProcessSelectList(selectList);
            }

            Token fromClause = selectBody.AsNonterminal.FindTokenNonRecursive(FormattingRules.FromClauseSymbol);
            if (fromClause != null)
            {
                ProcessFromClause(fromClause);
            }
        }

        #endregion

        #region Method ProcessSelectList

        private static void ProcessSelectList(Token selectList)
        {
            // Only direct select-element children of the list are handled.
            Token[] selectElements = selectList.AsNonterminal.FindTokensNonRecursive(FormattingRules.SelectElementSymbol);
            foreach (Token selectElement in selectElements)
            {
                ProcessSelectBody(selectElement);
            }
        }

        #endregion

        #region Method ProcessSelectBody

        private static void ProcessSelectBody(Token selectBody)
        {
            Token alliasAs =
                selectBody.AsNonterminal.FindTokenNonRecursive(FormattingRules.AliasedSelectElementSymbol);
            // A missing alias node means the column has no alias. An alias that already contains
            // AS is left alone, so running this twice does not add a second AS.
            if (alliasAs != null &&
                alliasAs.AsNonterminal.FindTokenNonRecursive(FormattingRules.AsSymbol) == null)
            {
                // AS comes first, followed by the alias's existing children. For "price p" the
                // alias node [p] becomes [AS, p].
                SimpleArray<Token> tokens = new SimpleArray<Token>();

                tokens.Add(CreateAsTerminal());
                tokens.Add(alliasAs.AsNonterminal.Tokens);

                ParsedTreeHelper.ReplaceTokens(alliasAs.AsNonterminal, tokens);
            }
        }

        #endregion

        #region Method ProcessFromClause

        private static void ProcessFromClause(Token fromClause)
        {
            // Table aliases are found with FindTokens rather than the non-recursive lookup used in
            // the select list.
            Token[] aliasedTables =
                fromClause.AsNonterminal.FindTokens(
                FormattingRules.AliasedTableSymbol);

            foreach (Token aliasedTable in aliasedTables)
            {
                Token alliasAs =
                    aliasedTable.AsNonterminal.FindTokenNonRecursive(FormattingRules.AliasedTableReferenceSymbol);
                // Like the select list, this skips tables with no alias node or an alias that
                // already has AS.
                if (alliasAs != null &&
                    alliasAs.AsNonterminal.FindTokenNonRecursive(FormattingRules.AsSymbol) == null)
                {
                    SimpleArray<Token> tokens = new SimpleArray<Token>();

                    tokens.Add(CreateAsTerminal());
                    tokens.Add(alliasAs.AsNonterminal.Tokens);

                    ParsedTreeHelper.ReplaceTokens(alliasAs.AsNonterminal, tokens);
                }
            }
        }

        #endregion

        #region Method CreateAsTerminal

        private static TerminalToken CreateAsTerminal()
        {
            GarbageContainer gc = new GarbageContainer();
            gc.Initialize(FormattingRules.Space);
            return new TerminalToken(FormattingRules.AsSymbol,
                FormattingRules.As, new SelsaRen.Common.GrammarParser.Location(), gc);
        }

        #endregion
    }
}
