/*
 * Builds a declared table variable together with its column list, read from the parse tree of its
 * column definitions. LoadColumns finds the column declaration nodes and dispatches each one by
 * symbol. One kind yields a name plus a data type, the other a name only. Columns whose name
 * cannot be read are skipped, so the list holds only named columns.
 */
using SelsaRen.Common.GrammarParser.Tokens;
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Formatting.SyntaxHighlighting;

namespace SelsaRen.Common.Formatting.Autocomplete.Types
{
    internal class TableVariable : Variable
    {
        private readonly List<TableVariableColumn> columns = new List<TableVariableColumn>();
        
        #region Internal (methods)

        internal TableVariable(string name, Location location)
            : base(name, AutocompleteResource.TABLE_VARIABLE_DESCRIPTION, location)
        { }

        /// <summary>
        /// Returns the live list, so callers add to and read the same instance that LoadColumns
        /// fills.
        /// </summary>
        internal List<TableVariableColumn> Columns
        {
            get
            {
                return this.columns;
            }
        }

        internal void LoadColumns(NonterminalToken definitionList)
        {
            // Collects both kinds of column declaration under the definition list. CHECK and
            // CHECK_COLUMN symbols are passed as the second argument of FindTokens.
            List<Token> definitions = definitionList.FindTokens(new[] { (int)GrammarConstants.NON_TERMINAL.INDEXED_COLUMNS_DECLARATION, (int)GrammarConstants.NON_TERMINAL.INLINE_COLUMNS_DECLARATION }, new[] { (int)GrammarConstants.NON_TERMINAL.CHECK, (int)GrammarConstants.NON_TERMINAL.CHECK_COLUMN }, null);
            foreach (NonterminalToken definition in definitions)
            {
                TableVariableColumn column;

                switch (definition.Symbol.Index)
                {
                    case (int)GrammarConstants.NON_TERMINAL.INDEXED_COLUMNS_DECLARATION:
                        column = LoadColumnWithType(definition);
                        break;
                    case (int)GrammarConstants.NON_TERMINAL.INLINE_COLUMNS_DECLARATION:
                        column = LoadComputedColumn(definition);
                        break;
                    default:
                        column = null;
                        break;
                }

                // A null column, from an unknown symbol or an unreadable name, is dropped
                // silently.
                if (column != null)
                {
                    this.columns.Add(column);
                }
            }
        }

        private static TableVariableColumn LoadColumnWithType(NonterminalToken tableColumnDefinition)
        {
            // Looks only at direct children for a name and a data type. Finding none, or more than
            // two, gives null.
            List<Token> columnNameDataType = tableColumnDefinition.FindTokensNonRecursive(new[] { (int)GrammarConstants.NON_TERMINAL.PLAIN_NAME, (int)GrammarConstants.NON_TERMINAL.DATA_TYPE });
            if (columnNameDataType.Count == 0 || columnNameDataType.Count > 2)
            {
                return null;
            }

            TableVariableColumn column = null;
            foreach (Token token in columnNameDataType)
            {
                switch (token.Symbol.Index)
                {
                    // The name is parsed as an ObjectName and only its last part is kept. A name
                    // that parses to an empty part yields no column.
                    case (int)GrammarConstants.NON_TERMINAL.PLAIN_NAME:
                        ObjectName name = ObjectName.GetObjectName(token);
                        if (name != null && !string.IsNullOrEmpty(name.Name))
                        {
                            column = new TableVariableColumn(name.Name);
                        }
                        break;
                    case (int)GrammarConstants.NON_TERMINAL.DATA_TYPE:
                        // The type is applied only if a name was seen first. If the type token
                        // came before the name, it would be dropped and the type would stay empty.
                        if (column != null)
                        {
                            column.Type = StringHelper.UnquoteObjectName(token.Text);
                        }
                        break;
                }
            }

            return column;
        }

        private static TableVariableColumn LoadComputedColumn(NonterminalToken computedColumnDefinition)
        {
            // Only the name is read for this kind of declaration, so the column's type stays
            // empty.
            Token name = computedColumnDefinition.FindTokenNonRecursive(new[] { (int)GrammarConstants.NON_TERMINAL.PLAIN_NAME });
            if (name == null)
            {
                return null;
            }
            ObjectName columnName = ObjectName.GetObjectName(name);
            if (columnName == null || string.IsNullOrEmpty(columnName.Name))
            {
                return null;
            }

            return new TableVariableColumn(columnName.Name);
        }

        #endregion
    }
}
