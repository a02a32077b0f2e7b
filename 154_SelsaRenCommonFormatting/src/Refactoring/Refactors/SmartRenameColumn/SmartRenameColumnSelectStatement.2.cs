/*
 * Renames references to the old column in a SELECT statement's column expressions. Format stores
 * the SmartRenameGlobalContext and the metadata helper in fields. It then builds a ColumnParser
 * over the statement, using the extra data sources for this refactor, and subscribes
 * ProcessColumn. The parser calls ProcessColumn for each column it resolves, and ProcessColumn
 * rewrites the matching token in place.
 */
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Helpers;
using SelsaRen.Common.Refactoring.Refactors;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.SmartRenameColumn
{
    internal class SmartRenameColumnSelectStatement : Refactor
    {
        private SmartRenameGlobalContext m_context;
        private MetadataHelper m_metadataHelper;

        public SmartRenameColumnSelectStatement(FormattingLogger logger) :
            base(logger)
        { }

        protected override void Format(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            m_context = globalRefactorContext as SmartRenameGlobalContext;
            if (m_context == null)
            {
                return;
            }

            var parent = ((Token)token.Parent).Symbol.Index;
            // Statements whose parent node is an UpdateStatementSet or an OutputClause are left
            // untouched.
            if (parent == (int)Rulenames.UpdateStatementSet ||
                parent == (int)Rulenames.OutputClause)
            {
                return;
            }

            var schemaName = m_context.ProcessedObjectName != null ? m_context.ProcessedObjectName.SchemaName : null;

            m_metadataHelper = refactorContextSettings.MetadataHelper;
            // A new parser is built on every call, so the handler is attached once per parser.
            // ProcessColumn depends on the two fields set just above.
            var parser = new ColumnParser(m_metadataHelper,
                RefactorHelper.GetAdditionalDataSources(globalRefactorContext, refactorContextSettings), schemaName);

            parser.RenameProcessing = true;
            parser.ProcessColumnEvent += ProcessColumn;
            parser.ProcessColumns(token.AsNonterminal);
        }

        private void ProcessColumn(NonterminalToken statementToken, Token columnToken, string columnName,
            ObjectName parentName, DataSource ds)
        {
            var needProcessColumn = NeedProcessColumn(columnName, ds);

            // A column is renamed only when all of these hold: it is not *, its name equals the
            // old name, it resolves to a data source that has a Source, and the context helper
            // says that source needs replacing.
            if (needProcessColumn && m_context.Helper.NeedReplace(ds) && m_context.Helper.MetadataHelper.EqualsString(columnName, m_context.OldName))
            {
                m_context.Modified = true;
                // A column whose parent is a MethodCall node is renamed through a different helper
                // than a plain column reference.
                if (columnToken.Parent != null && ((Token)columnToken.Parent).Symbol.Index == (int)Rulenames.MethodCall)
                {
                    ParsedTreeHelper.ModifyNameOfColumnWithMethod(columnToken, m_context.NewName);
                }
                else
                {
                    ParsedTreeHelper.RenameColumn(columnToken, columnName, m_context.NewName);
                }
            }
        }

        private bool NeedProcessColumn(string columnName, DataSource ds)
        {
            return columnName != "*" && m_metadataHelper.EqualsString(columnName, m_context.OldName) && ds != null && ds.Source != null;
        }
    }
}
