/*
 * Lays out a cursor declaration so that its FOR keyword and select body sit on indented lines,
 * then moves a trailing READ ONLY or UPDATE clause onto its own line. Format does nothing unless a
 * FOR token and a body (a select statement or a union list) are direct children of the
 * declaration. FormatCursorBody indents FOR relative to the declaration's parent and indents the
 * body relative to FOR. FormatCursorSettings then walks down the union chain to the last select,
 * because that is where the for-clause attaches. Each RelativeIndentTag set here is balanced by a
 * DecrementIndentTag applied after a later token.
 */
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Default
{
    /// <summary>
    /// Formats cursor declaration statements.
    /// </summary>
    internal class SqlFormatterCursorDeclaration : Formatter
    {
        private static readonly int[] forArray = new[] { (int)SqlSymbols.SqlSymbol_FOR };
        /// <summary>
        /// The body can be a single select or a union list, and FindNearestSelectStatement handles
        /// both symbols.
        /// </summary>
        private static readonly int[] cursorBodyArray = new[] { (int)SqlNonterminalSymbols.selectStatement, (int)SqlNonterminalSymbols.selectStatementUnionList };
        private static readonly int[] selectStatementArray = new[] { (int)SqlNonterminalSymbols.selectStatement };
        private static readonly int[] withOperatorArray = new[] { (int)SqlNonterminalSymbols.withQualifiedOperatorExpr };
        private static readonly int[] selectStatementUnionArray = new[] { (int)SqlNonterminalSymbols.selectStatementUnion };
        private static readonly int[] forClauseOptArray = new[] { (int)SqlNonterminalSymbols.forClauseOpt };
        private static readonly int[] readUpdateArray = new[] { (int)SqlSymbols.SqlSymbol_READONLY, (int)SqlSymbols.SqlSymbol_UPDATE };

        /// <summary>
        /// Creates an instance of class. 
        /// </summary>
        /// <param name="options">Formatting options.</param>
        /// <param name="logger">Formatting logger.</param>
        public SqlFormatterCursorDeclaration(FormattingOptions options, FormattingLogger logger) :
            base(options, logger)
        {
        }

        /// <summary>
        /// Formats the token.
        /// </summary>
        /// <param name="token">Token for format.</param>
        /// <param name="formattingContext">Formatting context.</param>
        public override void Format(Token token, FormattingContext formattingContext)
        {
            NonterminalToken declarationToken = token.AsNonterminal;

            Token forToken = declarationToken.FindTokenNonRecursive(forArray);
            if (forToken == null)
            {
                return;
            }

            Token bodyToken = declarationToken.FindTokenNonRecursive(cursorBodyArray);
            if (bodyToken == null)
            {
                return;
            }

            // Body formatting runs first because FormatCursorSettings positions its clause
            // relative to forToken, which has just been moved here.
            FormatCursorBody(token, forToken, bodyToken);
            FormatCursorSettings(forToken, bodyToken);
        }

        private void FormatCursorBody(
            Token declarationToken,
            Token forToken,
            Token bodyToken)
        {
            forToken.ShiftTokenOnNewLine();
            // The indent is measured from declarationToken.Parent rather than from the
            // declaration, so FOR steps one general indent in from the enclosing statement.
            forToken.SetIndentTag(new RelativeIndentTag(
                declarationToken.Parent,
                options.GeneralIndentSpacesCount,
                options,
                IndentApplyType.Before));

            // The body uses a fixed 4-space offset from FOR instead of GeneralIndentSpacesCount.
            bodyToken.SetIndentTag(new RelativeIndentTag(forToken, 4, options, IndentApplyType.Before));
            bodyToken.SetIndentTag(new DecrementIndentTag(IndentApplyType.After));
            // This decrement closes the indent that was opened before FOR, after the whole
            // declaration.
            declarationToken.SetIndentTag(new DecrementIndentTag(IndentApplyType.After));
        }

        private void FormatCursorSettings(
            Token forToken,
            Token bodyToken)
        {
            Token selectNonterminal = FindNearestSelectStatement(bodyToken);
            selectNonterminal = FindLatestSelectStatement(selectNonterminal);
            if (selectNonterminal == null)
            {
                return;
            }

            Token forClauseOpt = selectNonterminal.AsNonterminal.FindTokenNonRecursive(forClauseOptArray);
            // This returns when there is no forClauseOpt, or when it has no READONLY or UPDATE
            // child, and leaves the layout unchanged.
            if (forClauseOpt?.AsNonterminal.FindTokenNonRecursive(readUpdateArray) == null)
            {
                return;
            }

            forClauseOpt.ShiftTokenOnNewLine();
            // An offset of 0 lines the clause up with FOR rather than with the indented body.
            forClauseOpt.SetIndentTag(new RelativeIndentTag(forToken, 0, options, IndentApplyType.Before));
            forClauseOpt.SetIndentTag(new DecrementIndentTag(IndentApplyType.After));
        }

        private static Token FindNearestSelectStatement(Token bodyToken)
        {
            switch ((SqlNonterminalSymbols)bodyToken.Symbol.Index)
            {
                case SqlNonterminalSymbols.selectStatement:
                    return bodyToken;

                case SqlNonterminalSymbols.selectStatementUnionList:
                    // This takes the first selectStatement that FindToken locates in the union
                    // list, and null if it finds none.
                    return bodyToken.AsNonterminal.FindToken(selectStatementArray, withOperatorArray);

                // For any other body symbol it returns null, so FormatCursorSettings stops.
                default:
                    return null;
            }
        }

        private static Token FindLatestSelectStatement(Token selectStatement)
        {
            // For example, with SELECT a UNION SELECT b, the first select's union child ends with
            // the second select; that select has no union, so it is returned.
            while (selectStatement != null && selectStatement.Symbol.Index == (uint)SqlNonterminalSymbols.selectStatement)
            {
                Token selectStatementUnionToken = selectStatement.AsNonterminal.FindTokenNonRecursive(selectStatementUnionArray);
                if (selectStatementUnionToken == null)
                {
                    return selectStatement;
                }

                // If the last non-comment token is not a selectStatement, the loop exits and the
                // method returns null.
                selectStatement = selectStatementUnionToken.AsNonterminal.LastTokenNonComment;
            }

            return null;
        }
    }
}
