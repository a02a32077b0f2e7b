/*
 * Finds which data sources a given star column expands from. It runs AutocompleteColumnParser over
 * a statement and keeps only the sources the parser reports for that exact star token.
 * ProcessTableSourceScript stores the star token and a fresh result list in fields, runs the
 * parser, which calls ProcessColumn for each resolved column, and then clears the parser.
 */
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.Metadata;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.Columns
{
    internal class FindColumnsHelper
    {
        private readonly AutocompleteColumnParser m_columnParser;
        private Token m_fromStarColumnToken;
        private List<DataSource> m_result;

        internal FindColumnsHelper(SelectMetadataHelper metadata)
        {
            m_columnParser = new AutocompleteColumnParser(metadata, new DataSource[0]);
            // ProcessColumn reads the fields that ProcessTableSourceScript sets, so the parser
            // must only be run from that method.
            m_columnParser.ProcessColumnEvent = ProcessColumn;
        }

        internal List<DataSource> ProcessTableSourceScript(ProcessingItem item)
        {
            NonterminalToken statement = item.Statement;
            m_fromStarColumnToken = item.StarColumnToken;
            m_result = new List<DataSource>();

            m_columnParser.ProcessColumns(statement);
            m_columnParser.Clear();

            return m_result;
        }

        private void ProcessColumn(NonterminalToken statementToken, Token columnToken, string columnName,
            ObjectName parentName, DataSource ds)
        {
            if (ds == null)
            {
                return;
            }

            // Columns other than the stored star token, or any column when no star token was
            // given, are ignored.
            if (m_fromStarColumnToken == null || m_fromStarColumnToken != columnToken)
            {
                return;
            }

            m_result.Add(ds);
        }
    }
}
