/*
 * Qualifies the single table source in a statement's table expression. Format finds the table
 * expression, and ProcessTokenAllExpression collects its table references. Work continues only
 * when there is exactly one reference, and then only with its first direct identifier or
 * change-table child. An identifier is qualified as a table or view under the source's default
 * schema. A change-table node goes to ProcessTokenAnyFunction, which chooses the object type from
 * the function's table-hint list.
 */
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.SelectStatement;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Refactoring.Refactors;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.QualifyObjectNames
{
    using FormattingLogger = SelsaRen.Common.Formatting.Formatting.FormattingLogger;

    class QualifyNameTableSource : Refactor
    {
        public QualifyNameTableSource(FormattingLogger logger)
            : base(logger)
        {
        }

        protected override void Format(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            // Statements without a table expression are left unchanged.
            Token tableSource = token.AsNonterminal.FindTokenNonRecursive(ScriptGrammar.IDX_TABLE_EXPRESSION);
            if (tableSource != null)
                ProcessTokenAllExpression(tableSource, refactorContextSettings.MetadataHelper);
        }

        private void ProcessTokenAllExpression(Token token, Helpers.MetadataHelper metadataHelper)
        {
            // Pivot and unpivot reference symbols are passed to the search alongside the
            // table-reference symbol.
            List<Token> tableReferences = token.AsNonterminal.FindTokens(new int[] { ScriptGrammar.IDX_TABLE_REFERENCE }, null, new int[] { ScriptGrammar.IDX_TABLE_REFERENCE, ScriptGrammar.IDX_PIVOT_TABLE_REF, ScriptGrammar.IDX_UNPIVOT_TABLE_REF });

            //may be a reference of a joined table - in this case don't need to change it
            if (tableReferences.Count != 1)
                return;

            // The lookup asks for either an identifier or a change-table node among the
            // reference's direct children.
            var tableSource = tableReferences[0].AsNonterminal.FindTokenNonRecursive(ScriptGrammar.IDX_ID, ScriptGrammar.IDX_CHANGE_TABLE);

            if (tableSource == null)
                return;

            // The default schema is looked up from the source token itself and is used for
            // whichever branch runs below.
            string defaultSchemaName = SelectColumnChecker.FindDefaultSchema(tableSource);

            switch (tableSource.Symbol.Index)
            {
                case ScriptGrammar.IDX_CHANGE_TABLE:
                    ProcessTokenAnyFunction(tableSource, defaultSchemaName, metadataHelper);
                    break;
                case ScriptGrammar.IDX_ID:
                    ParsedTreeHelper.QualifyObjectName(tableSource.AsNonterminal, SqlTypes.Table | SqlTypes.View, metadataHelper, defaultSchemaName);
                    break;
            }
        }

        private static void ProcessTokenAnyFunction(Token token, string defaultSchemaName, Helpers.MetadataHelper metadataHelper)
        {
            Token anyFunction = token.AsNonterminal.FindTokenNonRecursive(ScriptGrammar.IDX_ANY_FUNCTION);
            if (anyFunction != null)
            {
                // Without a hint list, the name may match any synonym-capable object. With a list,
                // IsTableHintList picks between table or view and function, procedure or
                // aggregate. For example, a list recognised as table hints yields Table | View.
                SqlTypes objectType = SqlTypes.SynonymObjects;

                Token tableHintList = anyFunction.AsNonterminal.FindTokenNonRecursive(ScriptGrammar.IDX_TABLE_HINT_LIST);
                if (tableHintList != null)
                {
                    if (RefactorHelper.IsTableHintList(tableHintList))
                        objectType = SqlTypes.Table | SqlTypes.View;
                    else
                        objectType = SqlTypes.FunctionObject | SqlTypes.Procedure | SqlTypes.Aggregate;
                }

                Token tableName = anyFunction.AsNonterminal.FindTokenNonRecursive(ScriptGrammar.IDX_ID);
                // Qualification happens only when the function node has a direct identifier child.
                if (tableName != null)
                    ParsedTreeHelper.QualifyObjectName(tableName.AsNonterminal, objectType, metadataHelper, defaultSchemaName);
            }
        }
    }
}
