/*
 * Registers a table variable and its declared columns as a data source, so that other refactors
 * can read that variable's columns. Format looks in the declaration for the variable name and the
 * table definition, and does nothing if either is missing. It then builds a DataSource from the
 * name's text, copies the current statement number onto it, and fills its columns with
 * ProcessTableDefition. Only after that does it pass the DataSource to
 * RefactorHelper.AddDataSource, so the registered source already holds its columns.
 */
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Metadata.Helpers;
using SelsaRen.Common.Refactoring.Helpers;
using SelsaRen.Common.Refactoring.Refactors;
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.ExpandWildcards
{
    using FormattingLogger = SelsaRen.Common.Formatting.Formatting.FormattingLogger;

    class ExpandWildcardsInDeclareTableVariable : Refactor
    {
        public ExpandWildcardsInDeclareTableVariable(FormattingLogger logger) : base(logger)
        {
        }

        protected override void Format(Token token, RefactorContext refactorContextSettings,
            GlobalRefactorContext globalRefactorContext)
        {
            Token varName = ParsedTreeHelper.FindToken(token.AsNonterminal, (int)BnfTerm.IdBnfTerm.LocalOrQuotedIdentifier);
            if (varName == null)
            {
                return;
            }

            Token tableDefinitionToken = ParsedTreeHelper.FindToken(token.AsNonterminal, (int)BnfTerm.IdBnfTerm.TableDefinition);
            if (tableDefinitionToken == null)
            {
                return;
            }

            // The DataSource is keyed by the variable's raw token text, for example "@t" for a
            // variable declared as @t.
            DataSource ds = new DataSource(varName.Text, true, refactorContextSettings.MetadataHelper);
            ds.StatementNumber = refactorContextSettings.StatementNumber;

            // Columns must be filled here, before AddDataSource; if the order were swapped, the
            // source would be registered with an empty column list.
            ProcessTableDefition(tableDefinitionToken.AsNonterminal, ds);
            RefactorHelper.AddDataSource(ds, globalRefactorContext, refactorContextSettings);
        }

        /// <summary>
        /// Static and free of instance state, so it can fill any DataSource from any
        /// TableDefinition node. It appends one column per definition that yields a simple name, in
        /// the order FindTokens returns the definitions.
        /// </summary>
        internal static void ProcessTableDefition(NonterminalToken tableDefinitionToken, DataSource ds)
        {
            List<int> browseNextLevel = new List<int>();
            browseNextLevel.Add((int)BnfTerm.IdBnfTerm.TableDefinition);
            // TableDefinition is the only id in the browse list given to FindTokens while it
            // collects ColumnDefinition nodes.
            List<Token> columnDefinitions = ParsedTreeHelper.FindTokens(tableDefinitionToken,
                (int)BnfTerm.IdBnfTerm.ColumnDefinition, browseNextLevel);
            foreach (Token columnDefinition in columnDefinitions)
            {
                // The InlineIndexColumnName form is tried first and ColumnName is the fallback. A
                // definition with neither adds nothing.
                Token columnName = ParsedTreeHelper.FindToken(columnDefinition.AsNonterminal,
                    (int)BnfTerm.IdBnfTerm.InlineIndexColumnName, false);
                if (columnName == null)
                {
                    columnName = ParsedTreeHelper.FindToken(columnDefinition.AsNonterminal,
                        (int)BnfTerm.IdBnfTerm.ColumnName, false);
                }

                if (columnName != null)
                {
                    // A column is added only when its name contains a SimpleName, and only the
                    // Name part of the resulting ObjectName is kept.
                    Token simpleColumnName = ParsedTreeHelper.FindToken(columnName.AsNonterminal,
                        (int)BnfTerm.IdBnfTerm.SimpleName, false);
                    if (simpleColumnName != null)
                    {
                        ObjectName name = ObjectName.GetObjectName(simpleColumnName);
                        ds.AddColumn(name.Name);
                    }
                }
            }
        }
    }
}
