/*
 * Registers a table variable's declared columns as a data source, so that later wildcard expansion
 * can list them. Format finds the name identifier and the table definition under the declaration,
 * builds a DataSource stamped with the current statement number, fills its columns through
 * ProcessTableDefition, and only then passes it to RefactorHelper.AddDataSource. If either token
 * is missing, Format returns early and nothing is registered. ProcessTableDefition keeps no state
 * of its own and writes only into the DataSource it is given.
 */
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Refactors;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Helpers;
using SelsaRen.Common.Refactoring.Refactors;
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.ExpandWildcards
{
    internal class ExpandWildcardsInDeclareTableVariable : Refactor
    {
        public ExpandWildcardsInDeclareTableVariable(FormattingLogger logger)
            : base(logger)
        {
        }

        protected override void Format(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            // The text of the IDENTIFIER token found here becomes the data source's name.
            Token nameToken = ParsedTreeHelper.FindToken(token.AsNonterminal, (int)SqlTokenConstants.IDENTIFIER);

            if (nameToken == null) return;

            Token tableDefinitionToken = ParsedTreeHelper.FindToken(token.AsNonterminal, (int)SqlTokenConstants.NONTERMINAL_TABLE_DEFINITION);

            if (tableDefinitionToken == null) return;

            // The statement number ties this source to the statement that declared it.
            DataSource dataSource = new DataSource(nameToken.Text, true, refactorContextSettings.MetadataHelper);
            dataSource.StatementNumber = refactorContextSettings.StatementNumber;

            // Columns are filled before registration, so the source already holds its full column
            // list when AddDataSource receives it.
            ProcessTableDefition(tableDefinitionToken.AsNonterminal, dataSource);
            RefactorHelper.AddDataSource(dataSource, globalRefactorContext, refactorContextSettings);
        }
        internal static void ProcessTableDefition(NonterminalToken tableDefinitionToken, DataSource ds)
        {
            List<int> disabledTokens = new List<int>();
            // The table-definition symbol goes into the disabled list that FindTokens receives
            // along with the column-definition search.
            disabledTokens.Add((int)SqlTokenConstants.NONTERMINAL_TABLE_DEFINITION);

            List<Token> columnDefinitions = ParsedTreeHelper.FindTokens(tableDefinitionToken,
                (int)SqlTokenConstants.NONTERMINAL_COLUMN_DEFINITION, disabledTokens, null);

            foreach (Token columnDefinition in columnDefinitions)
            {
                Token columnNameToken = ParsedTreeHelper.FindToken(columnDefinition.AsNonterminal,
                    (int)SqlTokenConstants.NONTERMINAL_COLUMN_NAME, false);

                // A plain column's name sits under a column-name node; when that node is absent,
                // the computed-column node is searched instead, and the object name is then looked
                // for beneath it.
                if (columnNameToken == null)
                {
                    columnNameToken = ParsedTreeHelper.FindToken(columnDefinition.AsNonterminal,
                        (int)SqlTokenConstants.NONTERMINAL_COMPUTED_COLUMN_DEFINITION, false);
                }

                // A column definition that matches neither form, or that has no object name, is
                // skipped without error, so ds gets only columns with a resolvable name.
                if (columnNameToken != null)
                {
                    Token primitiveElementToken = ParsedTreeHelper.FindToken(columnNameToken.AsNonterminal,
                        (int)SqlTokenConstants.NONTERMINAL_OBJECT_NAME, false);

                    if (primitiveElementToken != null)
                    {
                        // Only the Name part is added and any qualifier is dropped. Columns are
                        // added in the order FindTokens returned them.
                        ObjectName columnName = ObjectName.GetObjectName(primitiveElementToken);
                        ds.AddColumn(columnName.Name);
                    }
                }
            }
        }
    }
}
