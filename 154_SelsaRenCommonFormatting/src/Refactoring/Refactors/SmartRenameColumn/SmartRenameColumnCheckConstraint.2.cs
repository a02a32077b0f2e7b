/*
 * Renames references to the old column name inside one child subtree of the token, the one with
 * symbol index 1655, and then stores that subtree on the shared SmartRenameGlobalContext as
 * FilterDefinition. References whose parent has symbol index 2476 are skipped. Each match is
 * renamed in place through ParsedTreeHelper.RenameColumn, and the shared context's Modified flag
 * is set.
 */
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Refactors;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Refactors;
using System;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.SmartRenameColumn
{
    internal class SmartRenameColumnCheckConstraint : Refactor
    {
        private SmartRenameGlobalContext m_smartRenameGlobalRefactorContext;

        public SmartRenameColumnCheckConstraint(FormattingLogger logger) : base(logger)
        {
        }

        protected override void Format(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            // This is a direct cast, so a global context of any other type throws
            // InvalidCastException here.
            m_smartRenameGlobalRefactorContext = (SmartRenameGlobalContext)globalRefactorContext;

            // This is cleared first so that an early return leaves FilterDefinition null rather
            // than keeping the subtree from an earlier token.
            m_smartRenameGlobalRefactorContext.FilterDefinition = null;

            //Rename check constraint column if discovered
            NonterminalToken expression = token.AsNonterminal.FindTokenNonRecursive(new[] { 1655 }) as NonterminalToken;

            if (expression == null)
            {
                return;
            }

            foreach (NonterminalToken tokenRename in expression.FindTokens(new[] { 2398 }, null, new[] { 2398 }))
            {
                // dont rename function  names
                if (tokenRename.Parent.Symbol.Index == 2476)
                {
                    continue;
                }
                ObjectName objectName = ObjectName.GetObjectName(tokenRename);

                // The match compares only the Name part of the reference, and it uses the metadata
                // helper's comparison rather than plain string equality.
                if (refactorContextSettings.MetadataHelper.EqualsString(objectName.Name, m_smartRenameGlobalRefactorContext.OldName))
                {
                    ParsedTreeHelper.RenameColumn(tokenRename, m_smartRenameGlobalRefactorContext.OldName, m_smartRenameGlobalRefactorContext.NewName);
                    m_smartRenameGlobalRefactorContext.Modified = true;
                }
            }

            // The subtree is looked up again after the renames, and the result is published on the
            // shared context.
            expression = token.AsNonterminal.FindTokenNonRecursive(new[] { 1655 }) as NonterminalToken;

            m_smartRenameGlobalRefactorContext.FilterDefinition = expression;
        }
    }
}
