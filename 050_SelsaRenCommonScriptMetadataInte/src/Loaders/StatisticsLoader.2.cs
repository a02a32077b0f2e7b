/*
 * Builds Statistics objects from CREATE STATISTICS trees and applies UPDATE STATISTICS options to
 * ones already in the store. Create scans the root's direct children for the name, the ON target
 * and a filter, then runs the shared ParseOptions. It then collects the column names and adds the
 * object. Update finds the statistics by name and runs ParseOptions on it again. ParseOptions only
 * ever switches flags on.
 */
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    internal class StatisticsLoader : ObjectLoader
    {
        public StatisticsLoader(MetadataSource source)
            : base(source)
        {
        }

        public override void LoadObject(NonterminalToken root)
        {
            if (root.Symbol.Index == (int)CreateSection.createStatistics)
            {
                LoadCreateObject(root);
            }

            if (root.Symbol.Index == (int)AlterSection.loadUpdateStatistics)
            {
                LoadUpdateObject(root);
            }
        }

        private void LoadCreateObject(NonterminalToken root)
        {
            Statistics statistics = new Statistics(Source.DataObjectsStore);

            // GetNextId comes from the ObjectLoader base class.
            statistics.Id = GetNextId();

            // Only the root's direct children are scanned. For the name and ON markers, the value
            // is the token that follows.
            for (int i = 0; i < root.Tokens.Length; i++)
            {
                if (root.Tokens[i].Symbol.Index == (int)CreateTokenSection.statistics_name)
                {
                    ObjectName statisticsName = ObjectName.GetObjectName(ParsedTreeHelper.GetNextToken(root.Tokens[i]));
                    if (statisticsName != null)
                    {
                        statistics.Name = statisticsName.Name;
                    }
                    else
                    {
                        // An unreadable name abandons the create, and nothing is added to the
                        // store.
                        return;
                    }
                }

                if (root.Tokens[i].Symbol.Index == (int)CreateSection.ON)
                {
                    Token parentToken = ParsedTreeHelper.GetNextToken(root.Tokens[i]);
                    // ParentName keeps the whole ObjectName, schema included, whereas Name keeps
                    // only the name part.
                    statistics.ParentName = ObjectName.GetObjectName(parentToken);
                }

                if (root.Tokens[i].Symbol.Index == (int)CreateTokenSection.filter)
                {
                    // The filter is stored as the full text of its node.
                    statistics.Filter = root.Tokens[i].Text;
                }
            }

            ParseOptions(root, statistics);

            Token columnNamesRoot = ParsedTreeHelper.FindToken(root, (int)CreateSection.column_name, false);

            int[] childIndexes = {(int)CreateSection.column_name };
            // Column tokens are collected under the column-list node. The array below keeps their
            // order, so (a, b) gives ["a", "b"].
            List<Token> columnNames = ParsedTreeHelper.FindTokens(columnNamesRoot.AsNonterminal, (int)CreateTokenSection.column, childIndexes);

            int index = 0;
            string[] columns = new string[columnNames.Count];

            foreach (Token columnFound in columnNames)
            {
                columns[index++] = ObjectName.GetObjectName(columnFound).Name;
            }

            statistics.ColumnNames = columns;

            Source.DataObjectsStore.AddDataObject(statistics);
        }

        private void LoadUpdateObject(NonterminalToken root)
        {
            Statistics statistics = null;
            // If there are several statistics_name markers, the last one decides the result, and
            // each lookup that fails records its own error.
            for (int i = 0; i < root.Tokens.Length; i++)
            {
                if (root.Tokens[i].Symbol.Index == (int)AlterSection.statistics_name)
                {
                    Token statisticsToken = ParsedTreeHelper.GetNextToken(root.Tokens[i]);

                    ObjectName statisticsName = ObjectName.GetObjectName(statisticsToken);

                    // The lookup uses the name only, with a null schema, through
                    // FindObjectWithDefaultSchema. The error message falls back to the raw token
                    // text, and ?. copes with a missing token.
                    statistics = statisticsName == null ? null : Source.DataObjectsStore.FindObjectWithDefaultSchema(SqlTypes.Statistics, null, statisticsName.Name) as Statistics;
                    if (statistics == null)
                    {
                        Source.DataObjectsStore.SaveError(Properties.Resources.IgnoreAlterObject, SqlTypes.Statistics, statisticsToken?.Text);
                    }
                }
            }

            if (statistics != null)
            {
                ParseOptions(root, statistics);
            }
        }

        private void ParseOptions(NonterminalToken root, Statistics statistics)
        {
            List<int> resultIndexes = new List<int>();
            resultIndexes.Add((int)CreateSection.options);

            // Only option nodes under the options node are read.
            foreach (Token option in ParsedTreeHelper.FindTokens(root, (int)CreateSection.option, resultIndexes))
            {
                Token beginToken = option.AsNonterminal.LeftmostTerminal;

                // Leading comment tokens are skipped so the option's keyword is found.
                while (beginToken is CommentToken)
                {
                    beginToken = beginToken.Next;
                }

                if (beginToken.Symbol.Index == (int)CreateSection.NORECOMPUTE)
                {
                    statistics.NoRecompute = true;
                }

                if (beginToken.Symbol.Index == (int)CreateSection.INCREMENTAL)
                {
                    // INCREMENTAL counts only when its last terminal is ON. Any other value leaves
                    // the flag as it was instead of clearing it.
                    if (option.AsNonterminal.RightmostTerminal.Symbol.Index == (int)TokenTerminal.ON)
                    {
                        statistics.Incremental = true;
                    }
                }
            }
        }
    }
}
