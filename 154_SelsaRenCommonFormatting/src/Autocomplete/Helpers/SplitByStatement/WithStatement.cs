/*
 * Splits a WITH statement into its common table expressions and the statement that uses them.
 * After TerminalsHelper.RemoveTerminalsBefore with the WITH symbol, it walks the remaining tokens
 * while tracking bracket depth. Tokens go to a CommonTableExpressions child, created at the first
 * token, until the first MERGE, SELECT, DELETE, INSERT or UPDATE at depth zero; that keyword and
 * every later token go to WithOperator. The operator is then replaced by the result of
 * Autocomplete.ProcessCurrentStatement, and the CTE child is initialized.
 */
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Symbols;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SymbolType = SelsaRen.Common.Formatting.GrammarSymbols.SymbolType;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.SplitByStatement
{
    internal class WithStatement : Statement
    {        
        internal WithStatement(Statement statement)
            : base(statement, true)
        {
        }

        public CommonTableExpressions CommonTableExpressions { get; private set; }
        public override bool IsStatement
        {
            get { return true; }
        }

        public Statement WithOperator { get; private set; }

        public override IEnumerable<Statement> GetChilds()
        {
            return new Statement[] { CommonTableExpressions, WithOperator };
        }

        protected override void InternalInitializeChilds()
        {
            int level = 0;


            var terminalsIterator = ((IEnumerable<TerminalToken>)TerminalsHelper.RemoveTerminalsBefore(Terminals, (int)SymbolType.WITH)).GetEnumerator();
            terminalsIterator.Reset();

            Statement currentClause = null;

            while (terminalsIterator.MoveNext())
            {
                if (terminalsIterator.Current != null)
                {
                    // The CTE child is created before the first token is checked, so it exists
                    // even when that token starts the operator; it is then left empty. For
                    // remaining tokens c AS ( SELECT 1 ) SELECT * FROM c, the CTE child gets the
                    // tokens up to the closing bracket, and the operator gets SELECT * FROM c.
                    if (currentClause == null)
                    {
                        CommonTableExpressions = new CommonTableExpressions(SplitByGoResult, terminalsIterator.Current.Location);
                        currentClause = CommonTableExpressions;
                    }
                    switch (((int)terminalsIterator.Current.Symbol.Index))
                    {
                        case ((int)SymbolType.OC_PAREN):
                            ++level;
                            break;
                        // Depth never drops below zero, so a stray close bracket cannot hide a
                        // later depth-zero keyword.
                        case ((int)SymbolType.CC_PAREN):
                            if (level > 0)
                            {
                                --level;
                            }
                            break;
                        case ((int)SymbolType.MERGE):
                        case ((int)SymbolType.SELECT):
                        case ((int)SymbolType.DELETE):
                        case ((int)SymbolType.INSERT):
                        case ((int)SymbolType.UPDATE):
                            // Keywords inside brackets belong to a CTE body; a later depth-zero
                            // keyword stays part of the operator already started.
                            if (level == 0 && WithOperator == null)
                            {
                                WithOperator = new Statement(SplitByGoResult, terminalsIterator.Current.Location, "{0}");
                                currentClause = WithOperator;
                            }
                            break;
                    }

                    if (currentClause != null)
                    {
                        currentClause.Terminals.Add(terminalsIterator.Current);
                    }
                }
            }

            // The statement returned here replaces the generic one, so GetChilds exposes whatever
            // that call produces.
            if (WithOperator != null)
                WithOperator = Autocomplete.ProcessCurrentStatement(WithOperator);

            if (CommonTableExpressions != null)
                CommonTableExpressions.InitializeChilds();
        }
    }
}
