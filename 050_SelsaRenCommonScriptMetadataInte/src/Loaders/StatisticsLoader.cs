/*
 * Turns parsed CREATE STATISTICS and UPDATE STATISTICS statement trees into Statistics data
 * objects. LoadObject picks a path by the root symbol. A create statement builds a new object,
 * reads its name, parent, filter, options and column list, and adds it to the store. An update
 * statement only looks up an existing object by name and reapplies options to it. Both paths share
 * ParseOptions, which can set the NoRecompute and Incremental flags but never clears them.
 */
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;
using System;
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    internal class StatisticsLoader : ObjectLoader
    {
        public StatisticsLoader(MetadataSource source)
            : base(source)
        { }

        public override void LoadObject(NonterminalToken root)
        {
            // The two checks are independent; a root matching neither symbol leaves the store
            // untouched.
            if (root.Symbol.Index == (short)SqlGrammarMap.CreateStatisticsStatement)
                LoadCreateObject(root);

            if (root.Symbol.Index == (short)SqlGrammarMap.UpdateStatisticsStatement)
                LoadUpdateObject(root);
        }

        void LoadCreateObject(NonterminalToken root)
        {
            Statistics statistics = new Statistics(Source.DataObjectsStore);
            statistics.Id = GetNextId();

            // Only the direct children of root are scanned; the name and parent are taken from the
            // token right after the STATISTICS and ON keywords.
            for (int i = 0; i < root.Tokens.Length; i++)
            {
                if (root.Tokens[i].Symbol.Index == (short)SqlGrammarMap.STATISTICS)
                {
                    var nextToken = root.Tokens[i].GetNextToken();
                    ObjectName name = ObjectName.GetObjectName(nextToken);
                    // When the name cannot be resolved, the whole statement is dropped: no
                    // options, no columns, and nothing is added to the store.
                    if (name != null)
                        statistics.Name = name.Name;
                    else
                        return;
                }

                if (root.Tokens[i].Symbol.Index == (short)SqlGrammarMap.ON)
                {
                    var nextToken = root.Tokens[i].GetNextToken();
                    statistics.ParentName = ObjectName.GetObjectName(nextToken);
                }

                // Filter keeps the predicate's raw text as written, not a parsed form.
                if (root.Tokens[i].Symbol.Index == (short)SqlGrammarMap.StatisticsPredicate)
                    statistics.Filter = root.Tokens[i].Text;
            }

            ParseOptions(root, statistics);

            // Column names come from the Identifier tokens under the ColumnListSimple node.
            Token token = root.FindToken((short)SqlGrammarMap.ColumnListSimple, false);
            int[] ids = { (int)SqlGrammarMap.ColumnListSimple };

            var columns = token.AsNonterminal.FindTokens((short)SqlGrammarMap.Identifier, ids, null);

            int con = 0;
            // The array is sized from the match count, so each identifier fills one slot in order;
            // a list (a, b) gives ColumnNames ["a", "b"] as bare names without schema.
            string[] columnNamesArray = new string[columns.Count];
            foreach (var column in columns)
            {
                columnNamesArray[con++] = ObjectName.GetObjectName(column).Name;
            }

            statistics.ColumnNames = columnNamesArray;

            // The object is stored only after name, parent, filter, options and columns are all
            // filled.
            Source.DataObjectsStore.AddDataObject(statistics);
        }

        void LoadUpdateObject(NonterminalToken root)
        {
            Statistics statistics = null;

            // Every direct child is checked, so if STATISTICS appears more than once the last
            // lookup decides which object is updated.
            for (int i = 0; i < root.Tokens.Length; i++)
            {
                if (root.Tokens[i].Symbol.Index == (short)SqlGrammarMap.STATISTICS)
                {
                    var nextToken = root.Tokens[i].GetNextToken();
                    ObjectName objName = ObjectName.GetObjectName(nextToken);
                    // Looked up by name with the default schema; an unresolved name finds nothing.
                    statistics = objName == null ? null : Source.DataObjectsStore.FindObjectWithDefaultSchema(SqlTypes.Statistics, null, objName.Name) as Statistics;

                    if (statistics == null)
                    {
                        // When no token follows, nextToken?.Text is null and the message ends with
                        // an empty name.
                        Source.DataObjectsStore.SaveError(String.Format("Alter operation was ignored for object ({0}) {1}", SqlTypes.Statistics, nextToken?.Text));
                    }
                }
            }

            // Only options are applied on update; every other part of the statement is ignored.
            if (statistics != null)
            {
                ParseOptions(root, statistics);
            }
        }

        void ParseOptions(NonterminalToken root, Statistics statistics)
        {
            List<int> list = new List<int>();
            list.Add((int)SqlGrammarMap.StatisticsOptions);

            // Each StatisticsOption found under the StatisticsOptions node is examined on its own.
            foreach (var option in root.FindTokens((short)SqlGrammarMap.StatisticsOption, list, null))
            {
                Token firstToken = option.AsNonterminal.LeftmostTerminal;

                // Leading comments are skipped so the option keyword itself is tested, e.g. a
                // comment before NORECOMPUTE still sets the flag.
                while (firstToken is CommentToken)
                    firstToken = firstToken.Next;

                if (firstToken.Symbol.Index == (short)SqlGrammarMap.NORECOMPUTE)
                    statistics.NoRecompute = true;

                // INCREMENTAL counts only when the option ends with ON; INCREMENTAL = OFF leaves
                // the flag as it already was.
                if (firstToken.Symbol.Index == (short)SqlGrammarMap.INCREMENTAL && option.AsNonterminal.RightmostTerminal.Symbol.Index == (short)SqlGrammarMap.ON)
                    statistics.Incremental = true;
            }
        }
    }
}
