/*
 * Builds join-condition hints for the tables named in a join context. For each joined table it
 * finds every table linked to it by a foreign key in either direction, and turns each linking key
 * into a JoinConditionHint. ChangeDbDescription stores the description and rebuilds the list
 * synchronously through Update, which replaces the old hints and reports the change.
 */
#region

using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.ContextDefinitions;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Scripting;
using System.Collections.Generic;
using System.Threading;

#endregion

namespace SelsaRen.Common.Formatting.Autocomplete.Types.DataSources
{
    internal class JoinHintsDataSource : HintDataSource
    {
        private DbDescription m_dbDescription;
        private readonly Autocomplete m_autoComplete;
        private readonly HintCollection m_hintCollection;
        private readonly JoinContextDefinition m_joinContextDefinition;

        public JoinHintsDataSource(HintCollection hintCollection, JoinContextDefinition joinContextDefinition)
        {
            m_autoComplete = hintCollection.Autocomplete;
            m_joinContextDefinition = joinContextDefinition;
            m_hintCollection = hintCollection;
        }

        /// <summary>
        /// The rebuild finishes before this returns, so there is no wait handle to hand back.
        /// </summary>
        public override WaitHandle ChangeDbDescription(DbDescription inDbDescription)
        {
            m_dbDescription = inDbDescription;

            Update();

            return null;
        }

        /// <summary>
        /// Adds one hint per key that links the two tables. The first pass covers keys declared on
        /// table1 that point to table2, with foreign-key columns first. The second covers
        /// references from table2 into table1, with the column lists swapped so table1's columns
        /// still come first.
        /// </summary>
        private void AddJoinConditionHints(DbDescription dbDescription, SqlTable table1, SqlTable table2, string alias1, string alias2)
        {
            foreach (SqlForeignKey key in table1.ForeignKeys)
            {
                if (key.RefTable == table2)
                {
                    Hints.Add(new JoinConditionHint(dbDescription, key.FKColumns, key.RefColumns, table1, table2,
                        alias1, alias2, this, null, m_autoComplete, m_hintCollection));
                }
            }

            // For a self-join only the first pass runs, so a key of a table onto itself is offered
            // once, from the foreign-key side.
            if (table1 == table2)
            {
                return;
            }

            foreach (SqlReference reference in table1.References)
            {
                if (reference.FKTable == table2)
                {
                    Hints.Add(new JoinConditionHint(dbDescription, reference.RefColumns, reference.FKColumns, table1,
                        table2, alias1, alias2, this, null, m_autoComplete, m_hintCollection));
                }
            }
        }

        private void AddNewHints()
        {
            // The same cache dictionary is passed to every FindSqlObject call in the loop, across
            // all joined tables.
            var metadataHelpers = new Dictionary<Scripting.Scripting, MetadataHelper>();
            foreach (DataSourcesContextDefinition.TableReference reference in m_joinContextDefinition.JoinedTables)
            {
                Scripting.Scripting scripting = SqlObjectHelper.GetScripting(reference.Name, m_dbDescription, m_autoComplete);
                // A joined name that resolves to no scripting, or to no table, is skipped without
                // a hint.
                if (scripting == null)
                {
                    continue;
                }

                var table = SqlObjectHelper.FindSqlObject(reference.Name, scripting, metadataHelpers, SqlTypes.Table) as SqlTable;
                if (table == null)
                {
                    continue;
                }

                // The reload runs before the table's key collections are read below.
                ReloadOnDemandHelper.ReloadForeignKeys(scripting);

                // Used as a set: a table linked by several keys, or in both directions, appears
                // once here. AddJoinConditionHints still emits a hint for each linking key, and
                // keys whose other end is not a SqlTable are ignored.
                var tablesFk = new Dictionary<SqlTable, bool>();
                foreach (SqlForeignKey key in table.ForeignKeys)
                {
                    var tmpTable = key.RefTable as SqlTable;
                    if (tmpTable == null)
                    {
                        continue;
                    }

                    tablesFk[tmpTable] = true;
                }

                foreach (SqlReference reference1 in table.References)
                {
                    var tmpTable = reference1.FKTable as SqlTable;
                    if (tmpTable == null)
                    {
                        continue;
                    }

                    tablesFk[tmpTable] = true;
                }

                foreach (SqlTable tmpTable in tablesFk.Keys)
                {
                    string uniqueAliasForJoinConditionSource = null;
                    if (m_hintCollection.Autocomplete.Options.UseAutomaticAliasing)
                    {
                        // Inside this branch UseAutomaticAliasing is already true, so the last two
                        // arguments reduce to UseFirstLettersAlias and UseUpperCaseAlias.
                        uniqueAliasForJoinConditionSource = AliasesHelper.GetUniqueAliasForJoinConditionSource(
                            scripting.Description, tmpTable, m_autoComplete.GlobalAliases,
                            m_hintCollection.AliasHints == null ? null : m_hintCollection.AliasHints.Aliases,
                            m_autoComplete.Options.UseAutomaticAliasing
                            && m_autoComplete.Options.UseFirstLettersAlias,
                            m_autoComplete.Options.UseAutomaticAliasing && m_autoComplete.Options.UseUpperCaseAlias);
                    }

                    // The joined table keeps the alias written in the query, and the suggested
                    // table gets the generated alias or null.
                    AddJoinConditionHints(scripting.Description, table, tmpTable, reference.Alias,
                        uniqueAliasForJoinConditionSource);
                }
            }
        }

        private void Update()
        {
            // Old hints are copied so they can be reported as removed. Events fire only when there
            // were hints before or after.
            var refHints = new List<IHint>(Hints);
            Hints.Clear();

            AddNewHints();

            if (refHints.Count > 0 || Hints.Count > 0)
            {
                GenerateUpdateEvents(new List<IHint>(), refHints, new List<IHint>(Hints));
            }
        }
    }
}
