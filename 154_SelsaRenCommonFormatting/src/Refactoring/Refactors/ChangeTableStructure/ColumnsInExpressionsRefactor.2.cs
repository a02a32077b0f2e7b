/*
 * Collects the column names referenced inside an expression into the change-table-structure
 * context's KeyColumns list, skipping names already present. Format stores the context and
 * metadata helper in fields, then hands the tree walk to a RenameObjectInExpressionRefactor that
 * calls OnObjectNameFound for each object name. The callback reads those fields, so they must be
 * set before the walk starts.
 */
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Refactors.SmartRename;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Refactors;
using System;
using System.Collections.Generic;
using System.Linq;


namespace SelsaRen.Common.Formatting.Refactoring.Refactors.ChangeTableStructure
{
    internal class ColumnsInExpressionsRefactor : Refactor
    {
        private ChangeTableStructureContext context;
        private MetadataHelper m_metadataHelper;

        public ColumnsInExpressionsRefactor(FormattingLogger logger) : base(logger)
        {
        }
  
        protected override void Format(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            
            // Any other context type ends the pass without collecting anything.
            context = globalRefactorContext as ChangeTableStructureContext;
            if (context == null)
            {
                return;
            }

            // Set before the walk because ContainColumnName uses it inside the callback.
            m_metadataHelper = refactorContextSettings.MetadataHelper;
            RenameObjectInExpressionRefactor refactor = new RenameObjectInExpressionRefactor(Logger);
            refactor.FormatExpression(token, context, null, null, OnObjectNameFound);
        }
        private void OnObjectNameFound(Token token)
        {
            if (((Token)token.Parent).Symbol.Index == 2476)
            {
                return;
            }

            ObjectName objectName = ObjectName.GetObjectName(token);

            // A name counts as a duplicate when the metadata helper's EqualsString matches it, not
            // only by exact string equality.
            if (!ContainColumnName(context.KeyColumns, objectName.Name))
            {
                context.KeyColumns.Add(objectName.Name);
            }
        }

        private bool ContainColumnName(IEnumerable<string> columnsNames, string name)
        {
            return columnsNames.Any(columnName => m_metadataHelper.EqualsString(columnName, name));
        }
    }
}
