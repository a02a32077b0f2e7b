/*
 * Walks the expression subtrees of a token and renames column references that match the old name,
 * also descending into nested queries found inside function tokens. ProcessExpressions and
 * ProcessFunction call each other, so queries nested at any depth are covered. ProcessColumn sets
 * the instance flag m_isRenamed. Format reads that flag and then resets it; if it was set, Format
 * records the token in RenamedComputerColumns and marks the shared context as Modified. Format
 * must run before the internal methods, because it sets m_metadataHelper and the context that they
 * use.
 */
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Refactors;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Refactors;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.SmartRenameColumn
{
    internal class SmartRenameColumnComputedColumns : Refactor
    {
        private SmartRenameGlobalContext m_smartRenameGlobalRefactorContext;
        private bool m_isRenamed;
        private MetadataHelper m_metadataHelper;

        public SmartRenameColumnComputedColumns(FormattingLogger logger) : base(logger)
        { }

        protected override void Format(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            // This uses an as-cast, so a context of another type makes the whole step do nothing
            // instead of throwing.
            m_smartRenameGlobalRefactorContext = globalRefactorContext as SmartRenameGlobalContext;
            if (m_smartRenameGlobalRefactorContext == null)
            {
                return;
            }

            m_metadataHelper = refactorContextSettings.MetadataHelper;

            ProcessExpressions(token.AsNonterminal);

            if (m_isRenamed)
            {
                AddRenamedColumn(token);
                m_smartRenameGlobalRefactorContext.Modified = true;
                // The flag is reset here so that a rename does not carry over to the next token
                // handled by this same instance.
                m_isRenamed = false;
            }
        }

        private void AddRenamedColumn(Token token)
        {
            // The entry is keyed by the Name of the token's index-2398 child, and its value is the
            // TextWithGarbage text of the index-1650 child.
            ObjectName objectName = ObjectName.GetObjectName(token.AsNonterminal.FindTokenNonRecursive(new[] { 2398 }));
            string column = token.AsNonterminal.FindTokenNonRecursive(new[] { 1650 }).TextWithGarbage;
            m_smartRenameGlobalRefactorContext.RenamedComputerColumns.Add(objectName.Name, column);
        }

        internal void ProcessExpressions(NonterminalToken token)
        {
            // The search collects tokens with index 2207, and each one is handled by
            // ProcessExpression.
            IEnumerable<Token> expressions = token.FindTokens(new[] { 2207 },
                null, new[] { 1747, 2568, 2473 });
            foreach (Token expression in expressions)
            {
                ProcessExpression(expression);
            }
        }

        internal void ProcessExpression(Token token)
        {
            // When an expression holds a column token directly, it is treated as a column only and
            // is not searched for functions.
            Token column = token.AsNonterminal.FindTokenNonRecursive(new[] { 2398 });
            if (column != null)
            {
                ProcessColumn(column);

                return;
            }

            List<Token> functions = token.AsNonterminal.FindTokensNonRecursive(new[] { 1747, 2473 });
            // Only an expression with exactly one index-1747 or index-2473 child is descended
            // into; zero or several are skipped.
            if (functions.Count == 1)
            {
                ProcessFunction(functions[0]);
            }
        }

        /// <summary>
        /// A match sets m_isRenamed, which later causes Format to record the whole token as a
        /// renamed computed column.
        /// </summary>
        internal virtual void ProcessColumn(Token column)
        {
            ObjectName objectName = ObjectName.GetObjectName(column);

            if (m_metadataHelper.EqualsString(objectName.Name, m_smartRenameGlobalRefactorContext.OldName))
            {
                ParsedTreeHelper.RenameColumn(column, m_smartRenameGlobalRefactorContext.OldName, m_smartRenameGlobalRefactorContext.NewName);
                m_isRenamed = true;
            }
        }

        internal void ProcessFunction(Token function)
        {
            IEnumerable<Token> queries = function.AsNonterminal.FindTokens(new[] { 2209 },
                null, new[] { 2209 });
            foreach (Token query in queries)
            {
                // A query without an index-1650 child is skipped; otherwise its list is walked
                // through ProcessExpressions, so columns in nested queries also count as renames.
                Token queryList = query.AsNonterminal.FindTokenNonRecursive(new[] { 1650 });
                if (queryList != null)
                {
                    ProcessExpressions(queryList.AsNonterminal);
                }
            }
        }
    }
}
