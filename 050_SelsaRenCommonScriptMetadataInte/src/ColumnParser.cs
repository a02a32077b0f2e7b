using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;

namespace SelsaRen.Common.ScriptMetadata.Internal
{
    /// <summary>
    /// Loads the columns of a view from the select list of its definition: one column per item,
    /// named by its alias or else by the last name of the item.
    /// </summary>
    internal class ColumnParser
    {
        private readonly MetadataSource m_source;

        public ColumnParser(MetadataSource source)
        {
            m_source = source;
        }

        internal void LoadColumns(NonterminalToken selectDefinition, View view)
        {
            if (selectDefinition == null)
                return;

            var selectToken = selectDefinition.Symbol.Index == TokenTypes.SelectStatement
                ? selectDefinition
                : selectDefinition.FindToken(TokenTypes.SelectStatement) as NonterminalToken;
            var selectExpressionToken = selectToken?.FindTokenNonRecursive(TokenTypes.SelectExpression) as NonterminalToken;
            if (selectExpressionToken == null)
                return;

            // Nested selects and the FROM clause are not searched.
            var items = selectExpressionToken.FindTokens(new[] { TokenTypes.AliasExpression }, new[] { TokenTypes.SelectExpression, TokenTypes.FromClause }, null);
            foreach (Token item in items)
            {
                var last = item.AsNonterminal.GetLastChildSkipComments();
                while (last != null && last.IsNonterminal)
                    last = last.AsNonterminal.GetLastChildSkipComments();
                if (last == null)
                    continue;

                string name = StringHelper.ExtractQuoteString(last.Text).UnquoteObjectName();
                if (string.IsNullOrEmpty(name) || m_source.DataObjectsStore.FindSubObject(SqlTypes.TableColumn, view.Id, name) != null)
                    continue;

                var column = new TableColumn(m_source.DataObjectsStore);
                column.InitializeColumnDefinition();
                column.TableId = view.Id;
                column.Id = view.GetNextColumnId();
                column.Name = name;
                column.SqlDataType = SqlDataType.GetSqlDataType("sql_variant", m_source);
                m_source.DataObjectsStore.AddDataObject(column);
            }
        }
    }
}
