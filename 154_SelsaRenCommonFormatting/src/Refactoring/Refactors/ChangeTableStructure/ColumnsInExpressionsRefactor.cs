using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorTextObject;
using SelsaRen.Common.Formatting.Refactoring.Refactors.SmartRename;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Refactors;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.ChangeTableStructure
{
    using FormattingLogger = SelsaRen.Common.Formatting.Formatting.FormattingLogger;

    /// <summary>
    /// Refactor that adds the column names found in expressions to the key columns of the context
    /// </summary>
    internal class ColumnsInExpressionsRefactor : Refactor
    {
        private ChangeTableStructureContext context;
        private MetadataHelper m_metadataHelper;

        public ColumnsInExpressionsRefactor(FormattingLogger logger) : base(logger)
        {
        }

        protected override void Format(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            // Any other context type makes this refactor do nothing.
            context = globalRefactorContext as ChangeTableStructureContext;
            if (context == null)
            {
                return;
            }

            // Kept so name comparisons follow the metadata helper's string equality rules, not
            // plain ordinal equality.
            m_metadataHelper = refactorContextSettings.MetadataHelper;

            RenameObjectInExpressionRefactor renameColumnInExpressionRefactor = new RenameObjectInExpressionRefactor(Logger);
            renameColumnInExpressionRefactor.FormatExpression(token, context, null, null,
                OnObjectNameFound);
        }

        private bool ContainColumnName(IEnumerable<string> columnsNames, string name)
        {
            // Linear scan per found name, so building KeyColumns is quadratic in the number of
            // names.
            return columnsNames.Any(columnName => m_metadataHelper.EqualsString(columnName, name));
        }

        private void OnObjectNameFound(Token token)
        {
            // The parent cast assumes every reported name token has a parent.
            if (((Token)token.Parent).Symbol.Index == SqlGrammar.NT.ALTER_TABLE_ACTION_ADD_COMPUTED_COLUMN)
            {
                // Do not add column names from computed columns since they are processed separately
                return;
            }
            ObjectName objectName = ObjectName.GetObjectName(token);
            // Since it is possible that this refactor executes multiple times, it is possible to find duplicates, so we use contains instead of add everytime
            if (!ContainColumnName(context.KeyColumns, objectName.Name))
            {
                context.KeyColumns.Add(objectName.Name);
            }
        }
    }
}
