/*
 * Rewrites calls inside a computed column definition. It finds the column name and the expression,
 * and runs ChangeParametersListRefactor over every parameter list or scalar expression list inside
 * the expression. If that changes anything, it records the column name with its new expression
 * text in the settings context. The shared Modified flag is saved and cleared first so that only
 * changes made here are detected, and afterwards it is OR-ed back with the saved value.
 */
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Refactoring.Refactors.ObjectFound;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.GrammarParser.Symbols;
using SelsaRen.Common.Refactoring.Refactors;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorParameter
{
    internal class ProcessParametersInComputedColumns : AbstractObjectFound
    {
        public ProcessParametersInComputedColumns(FormattingLogger logger) : base(logger)
        {
        }

        protected override void InternalFormat(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            // Both contexts must be of the parameter-refactoring types; any other pair is ignored.
            if (!(globalRefactorContext is RefactorParameterContext refactorParameterContext) || !(refactorContextSettings is RefactorParameterInComputedColumnsContext refactorParametersContext))
                return;

            Token objectNameToken = token.AsNonterminal.FindTokenNonRecursive(SQLGrammarSymbols.objectName);
            if (objectNameToken == null)
                return;
            Token expressionToken = token.AsNonterminal.FindTokenNonRecursive(SQLGrammarSymbols.computeIdentifier);
            if (expressionToken == null)
                return;

            List<Token> parameterLists = expressionToken.AsNonterminal.FindTokens(SQLGrammarSymbols.parameterList, SQLGrammarSymbols.scalarExpressionList);

            bool oldModified = refactorParameterContext.Modified;
            // Cleared so that, after the loop, Modified reflects only this column's lists.
            refactorParameterContext.Modified = false;
            ChangeParametersListRefactor refactor = new ChangeParametersListRefactor(Logger);
            foreach (Token parameter in parameterLists)
                refactor.RunFormat(parameter, refactorParametersContext, refactorParameterContext);

            if (refactorParameterContext.Modified)
            {
                ObjectName objectName = ObjectName.GetObjectName(objectNameToken);
                // Without a resolvable column name nothing is recorded, and the flag returns to
                // its earlier value.
                if (objectName == null)
                {
                    refactorParameterContext.Modified = oldModified;
                    return;
                }

                string columnName = objectName.Name;
                // Looked up again after the refactor has run, so the text recorded is read from
                // the tree as it stands after the edits.
                expressionToken = token.AsNonterminal.FindTokenNonRecursive(SQLGrammarSymbols.computeIdentifier);
                refactorParametersContext.AddComputedColumnDefinition(columnName, expressionToken.TextWithGarbage.TrimStart());
            }
            // The earlier value is kept, so a change found by an earlier object is never lost.
            refactorParameterContext.Modified |= oldModified;
        }
    }
}
