/*
 * Builds join-condition hints for the tables already joined in a JOIN clause. The hints are
 * rebuilt each time the database description changes. For each joined table, its scripting and
 * SqlTable are resolved and foreign keys are loaded. Every table linked to it in either direction
 * is collected, and one JoinConditionHint is added per foreign key between the pair. The whole old
 * hint list is reported as deleted and the whole new list as added; no hint is ever reported as
 * modified.
 */
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.ContextDefinitions;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.DataSources
{
    internal class JoinHintsDataSource : HintDataSource
    {
        private readonly JoinContextDefinition m_joinContextDefinition;
        private readonly Autocomplete m_autoComplete;
        private readonly HintCollection m_hintCollection;
        /// <summary>
        /// Set only by ChangeDbDescription. It stays null until that is first called.
        /// </summary>
        private DbDescription m_dbDescription;

        public JoinHintsDataSource(HintCollection hintCollection,
            JoinContextDefinition joinContextDefinition)
        {
            m_autoComplete = hintCollection.Autocomplete;
            m_joinContextDefinition = joinContextDefinition;
            m_hintCollection = hintCollection;
        }

        /// <summary>
        /// Rebuilds synchronously, so there is never a wait handle to return.
        /// </summary>
        public override System.Threading.WaitHandle ChangeDbDescription(DbDescription inDbDescription)
        {
            m_dbDescription = inDbDescription;
            Update();
            return null;
        }

        private void Update()
        {
            // A full rebuild: the old hints are copied aside before the list is cleared, so they
            // can be reported as deleted.
            List<IHint> deletedHints = new List<IHint>(Hints);
            Hints.Clear();
            AddNewHints();

            // Skips the events only when the list was empty and is still empty. The added list is
            // a copy, so handlers do not hold the live list.
            if (deletedHints.Count > 0 || Hints.Count > 0)
            {
                GenerateUpdateEvents(new List<IHint>(), deletedHints,
                    new List<IHint>(Hints));
            }
        }

        private void AddNewHints()
        {
            // One cache for the whole pass, so FindSqlObject can reuse metadata per scripting
            // across all joined tables.
            Dictionary<SelsaRen.Common.Scripting.Scripting, MetadataHelper> scriptingsCache = new Dictionary<SelsaRen.Common.Scripting.Scripting, MetadataHelper>();
            foreach (DataSourcesContextDefinition.TableReference table in m_joinContextDefinition.JoinedTables)
            {
                SelsaRen.Common.Scripting.Scripting scripting = SqlObjectHelper.GetScripting(table.Name, m_dbDescription,
                    m_autoComplete);
                // A table whose scripting or SqlTable cannot be resolved adds no hints and does
                // not stop the other tables.
                if (scripting != null)
                {
                    SqlTable sqlTable = SqlObjectHelper.FindSqlObject(table.Name, scripting, scriptingsCache,
                        SelsaRen.Common.Refactoring.Enums.SqlTypes.Table) as SqlTable;
                    if (sqlTable != null)
                    {
                        // Foreign keys are loaded before ForeignKeys and References are read
                        // below.
                        ReloadOnDemandHelper.ReloadForeignKeys(scripting);
                        // Used as a set: a table reached through several foreign keys, or in both
                        // directions, is visited once, so AddJoinConditionHints runs once per
                        // pair.
                        Dictionary<SqlTable, bool> refTables = new Dictionary<SqlTable, bool>();
                        foreach (SqlForeignKey foreignKey in sqlTable.ForeignKeys)
                        {
                            SqlTable refTable = foreignKey.RefTable as SqlTable;
                            if (refTable != null)
                            {
                                refTables[refTable] = true;
                            }
                        }

                        foreach (SqlReference reference in sqlTable.References)
                        {
                            SqlTable fkTable = reference.FKTable as SqlTable;
                            if (fkTable != null)
                            {
                                refTables[fkTable] = true;
                            }
                        }

                        foreach (SqlTable refTable in refTables.Keys)
                        {
                            // Stays null when automatic aliasing is off. In that case the related
                            // table's hint gets no alias.
                            string alias2 = null;

                            if (m_hintCollection.Autocomplete.Options.UseAutomaticAliasing)
                            {
                                // When the hint collection has no alias hints, null is passed
                                // instead of a list of existing aliases.
                                alias2 = AliasesHelper.GetUniqueAliasForJoinConditionSource(scripting.Description, 
                                    refTable, m_autoComplete.GlobalAliases,
                                    m_hintCollection.AliasHints == null ? 
                                    null : m_hintCollection.AliasHints.Aliases, 
                                    m_autoComplete.Options.UseAutomaticAliasing && 
                                    m_autoComplete.Options.UseFirstLettersAlias,
                            m_autoComplete.Options.UseAutomaticAliasing && m_autoComplete.Options.UseUpperCaseAlias);
                            }

                            AddJoinConditionHints(scripting.Description, sqlTable, refTable, table.Alias, alias2);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Columns are always passed with table1's side first. For the outgoing keys that is
        /// FKColumns then RefColumns; for the incoming references it is RefColumns then FKColumns.
        /// </summary>
        private void AddJoinConditionHints(DbDescription dbDescription, SqlTable table1, SqlTable table2,
            string alias1, string alias2)
        {
                foreach (SqlForeignKey foreignKey in table1.ForeignKeys)
                {
                    if (foreignKey.RefTable == table2)
                    {
                        Hints.Add(new JoinConditionHint(dbDescription, foreignKey.FKColumns,
                            foreignKey.RefColumns, table1, table2, alias1, alias2,
                            this, null, m_autoComplete, m_hintCollection));
                    }
                }

                // For a self-join the references loop is skipped, so the hints come only from
                // table1's own foreign keys.
                if (table1 == table2)
                {
                    return;
                }

                foreach (SqlReference reference in table1.References)
                {
                    if (reference.FKTable == table2)
                    {
                        Hints.Add(new JoinConditionHint(dbDescription, reference.RefColumns,
                            reference.FKColumns, table1, table2, alias1, alias2,
                            this, null, m_autoComplete, m_hintCollection));
                    }
                }
        }
    }
}
