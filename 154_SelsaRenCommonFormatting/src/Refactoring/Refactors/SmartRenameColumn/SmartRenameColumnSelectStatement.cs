/*
 * Renames a column inside a SELECT statement during a smart column rename. Format takes the shared
 * SmartRenameGlobalContext, skips SELECT INTO and assignment selects, and runs a ColumnParser over
 * the statement with the processed object's schema and the extra data sources from RefactorHelper.
 * The parser calls ProcessColumn for each column it resolves. A column that matches the old name
 * and whose data source the helper wants replaced is renamed in the parse tree, and the context is
 * marked modified.
 */
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Helpers;
using SelsaRen.Common.Refactoring.Refactors;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.SmartRenameColumn
{
    using FormattingLogger = SelsaRen.Common.Formatting.Formatting.FormattingLogger;

    internal class SmartRenameColumnSelectStatement : Refactor
    {
        /// <summary>
        /// Both fields are set in Format and read later by ProcessColumn when the parser calls it
        /// back.
        /// </summary>
        private SmartRenameGlobalContext m_context;
        private MetadataHelper m_metadataHelper;

        #region Constructors

        public SmartRenameColumnSelectStatement(FormattingLogger logger)
            : base(logger)
        {
        }

        #endregion Constructors

        #region Methods

        protected override void Format(Token token,
            RefactorContext refactorContextSettings,
            GlobalRefactorContext globalRefactorContext)
        {
            // A context of any other type leaves the token unchanged.
            m_context = globalRefactorContext as SmartRenameGlobalContext;
            if (m_context == null) return;

            // Skip rename columns in SELECT INTO TABLE
            if (token.Parent.Symbol.Index == (int) SymbolTableConstants.SELECT_INTO_TABLE
                || token.Parent.Symbol.Index == (int) SymbolTableConstants.SELECT_ASSIGN)
                return;

            // Stays null when the context has no processed object name; the value is passed
            // straight to the parser.
            string dbo = null;
            if (m_context.ProcessedObjectName != null)
                dbo = m_context.ProcessedObjectName.SchemaName;
            m_metadataHelper = refactorContextSettings.MetadataHelper;
            ColumnParser parser = new ColumnParser(m_metadataHelper,
                RefactorHelper.GetAdditionalDataSources(globalRefactorContext, refactorContextSettings),
                dbo);

            parser.RenameProcessing = true;
            // The handler must be attached before ProcessColumns, which is what raises the
            // callbacks.
            parser.ProcessColumnEvent += ProcessColumn;
            parser.ProcessColumns(token.AsNonterminal);
        }

        /// <summary>
        /// True only for a column that is not * and matches the old name under the metadata
        /// helper's comparison, and whose data source exists and has a Source.
        /// </summary>
        private bool NeedProcessColumn(string columnName, DataSource ds)
        {
            return columnName != "*" &&
                m_metadataHelper.EqualsString(columnName, m_context.OldName) &&
                ds != null && ds.Source != null;
        }

        /// <summary>
        /// Process single column with given parent of current data source
        /// </summary>
        /// <param name="columnToken">Token of column that need to be processed</param>
        /// <param name="columnName">Column name that need to be processed</param>
        /// <param name="parentName">Data source name</param>
        private void ProcessColumn(NonterminalToken statementToken,
            Token columnToken,
            string columnName,
            Types.ObjectName parentName,
            DataSource ds)
        {
            // Besides NeedProcessColumn, the helper must agree that the data source needs
            // replacing; the name is then compared again with the helper's own MetadataHelper.
            if (NeedProcessColumn(columnName, ds) &&
                m_context.Helper.NeedReplace(ds) &&
                m_context.Helper.MetadataHelper.EqualsString(columnName, m_context.OldName))
            {
                m_context.Modified = true;
                // A column inside a FULL_COLUMN_NAME_LIST is renamed with
                // ModifyNameOfColumnWithMethod and the method returns; every other column goes
                // through RenameColumn.
                if (columnToken.Parent != null && columnToken.Parent.Symbol.Index == (int)SymbolTableConstants.FULL_COLUMN_NAME_LIST)
                {
                    ParsedTreeHelper.ModifyNameOfColumnWithMethod(columnToken, m_context.NewName);
                    return;
                }

                ParsedTreeHelper.RenameColumn(columnToken,
                    columnName,
                    m_context.NewName);
            }
        }

        #endregion Methods
    }
}
