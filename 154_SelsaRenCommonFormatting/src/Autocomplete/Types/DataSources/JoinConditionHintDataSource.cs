/*
 * Suggests join conditions between the last table reference and each earlier one. AddNewHints
 * resolves the last reference as the join target and then takes each earlier reference in turn.
 * For each, it collects the column names both objects share and adds hints for foreign keys
 * linking the two tables. It then drops shared names a single-column key already covered and adds
 * one name-match hint per remaining shared name. Update replaces the whole list on each
 * description change.
 */
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Scripting;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.DataSources
{
    internal class JoinConditionHintDataSource : HintDataSource
    {
        #region Fields

        readonly Autocomplete m_autoComplete;
        /// <summary>
        /// Passed unchanged into every JoinConditionHint.
        /// </summary>
        readonly HintCollection m_hintCollection;
        /// <summary>
        /// Ordered references: the last is the object being joined, and the rest are candidates to
        /// join it to.
        /// </summary>
        readonly IList<Helpers.ParserContextAnalyzer.ContextDefinitions.DataSourcesContextDefinition.TableReference> m_tableReferences;
        DbDescription m_dbDescription;

        #endregion

        #region Constructors

        public JoinConditionHintDataSource(Autocomplete autoComplete, HintCollection hintCollection, IList<Helpers.ParserContextAnalyzer.ContextDefinitions.DataSourcesContextDefinition.TableReference> tableReferences)
        {
            m_autoComplete = autoComplete;
            m_hintCollection = hintCollection;
            m_tableReferences = tableReferences;
        }

        #endregion

        #region HintDataSource

        public override WaitHandle ChangeDbDescription(DbDescription dbDescription)
        {
            m_dbDescription = dbDescription;
            Update();
            return null;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Adds one hint for a key's column lists, then drops that key's name from matchedColumns
        /// so the name-match loop does not repeat it.
        /// </summary>
        void AddConstraintHints(DbDescription description, ColumnsCollection columns1, ColumnsCollection columns2, ITabledObject tabledObject, ITabledObject lastTabledObject, string alias, string lastAlias, ICollection<string> matchedColumns)
        {            
            Hints.Add(new JoinConditionHint(description, columns1, columns2, tabledObject, lastTabledObject, alias, lastAlias, this, null, m_autoComplete, m_hintCollection));
            RemoveUsedColumns(columns1, columns2, matchedColumns);
        }

        void AddNewHints()
        {
            // A join needs at least two references; with fewer the list stays empty.
            if (m_tableReferences.Count < 2)
            {
                return;
            }

            // Shares MetadataHelper instances across the lookups of all references in this
            // rebuild.
            var helpers = new Dictionary<Scripting.Scripting, Refactoring.Helpers.MetadataHelper>();
            int i = m_tableReferences.Count - 1;
            Scripting.Scripting scripting = SqlObjectHelper.GetScripting(m_tableReferences[i].Name, m_dbDescription, m_autoComplete);

            if (scripting == null)
            {
                return;
            }

            var table = SqlObjectHelper.FindSqlObject(m_tableReferences[i].Name, scripting, helpers, SqlTypes.View | SqlTypes.Table) as ITabledObject;

            if (table == null)
            {
                return;
            }

            // Columns and foreign keys are loaded before the object's columns and keys are read
            // below.
            ReloadOnDemandHelper.LoadColumns(scripting);
            ReloadOnDemandHelper.ReloadForeignKeys(scripting);
            var joinTableAsTable = table as SqlTable;

            string lastAlias = m_tableReferences[i].Alias;

            // Each earlier reference whose scripting or object cannot be found is skipped.
            for (int j = 0; j < i; j++)
            {
                Scripting.Scripting innerScripting = SqlObjectHelper.GetScripting(m_tableReferences[j].Name, m_dbDescription, m_autoComplete);

                if (innerScripting == null)
                {
                    continue;
                }

                var lastTable = SqlObjectHelper.FindSqlObject(m_tableReferences[j].Name, innerScripting, helpers, SqlTypes.View | SqlTypes.Table) as ITabledObject;

                if (lastTable == null)
                {
                    continue;
                }

                ReloadOnDemandHelper.LoadColumns(innerScripting);
                ReloadOnDemandHelper.ReloadForeignKeys(innerScripting);
                var lastTableAsTable = lastTable as SqlTable;

                string alias = m_tableReferences[j].Alias;
                // Shared names are stored upper-cased so RemoveUsedColumns can remove them by
                // exact string.
                var matchedColumns = new List<string>();

                foreach (IColumn column in lastTable.Columns)
                {
                    if(table.ContainsColumn(column.Name))
                    {
                        matchedColumns.Add(column.Name.ToUpperInvariant());
                    }
                }

                //foreign key joins
                if (joinTableAsTable != null && lastTableAsTable != null)
                {
                    // Key-based hints need both objects to be tables, so views get only
                    // name-matched hints. Keys on the earlier table that point at the join table
                    // give hints with the key columns first.
                    foreach (SqlForeignKey key in lastTableAsTable.ForeignKeys)
                    {
                        if (!ReferenceEquals(key.RefTable, joinTableAsTable))
                        {
                            continue;
                        }

                        AddConstraintHints(innerScripting.Description, key.FKColumns, key.RefColumns, lastTable, table, alias, lastAlias, matchedColumns);
                    }

                    // Skipped when both references resolve to the same object. Otherwise the
                    // earlier table's references from the join table give hints with RefColumns
                    // first, the reverse of the pass above.
                    if (!ReferenceEquals(lastTable, table))
                    {
                        foreach (SqlReference reference in lastTableAsTable.References)
                        {
                            if (!ReferenceEquals(reference.FKTable, joinTableAsTable))
                            {
                                continue;
                            }

                            AddConstraintHints(innerScripting.Description, reference.RefColumns, reference.FKColumns, lastTable, table, alias, lastAlias, matchedColumns);
                        }
                    }
                }

                // Each remaining shared name gives one hint. FindColumn ignores case, so the
                // upper-cased names still find their columns.
                foreach (string columnName in matchedColumns)
                {
                    IColumn column1 = FindColumn(lastTable.Columns, columnName);
                    IColumn column2 = FindColumn(table.Columns, columnName);

                    if (column1 != null && column2 != null)
                    {
                        Hints.Add(new JoinConditionHint(innerScripting.Description,
                            column1, column2, lastTable, table, alias, lastAlias, this, null, m_autoComplete, m_hintCollection));
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first column whose name matches ignoring case, or null.
        /// </summary>
        static IColumn FindColumn(ColumnsCollection columns, string columnName)
        {
            foreach (IColumn column in columns)
            {
                if (string.Equals(column.Name, columnName, StringComparison.OrdinalIgnoreCase))
                {
                    return column;
                }
            }

            return null;
        }


        /// <summary>
        /// Acts only when the smaller side has exactly one column. It then compares the first
        /// column of each side and removes their name when they match. Example: a key Id to Id
        /// removes ID, a key CustId to Id removes nothing, and a two-column to two-column key
        /// removes nothing.
        /// </summary>
        static void RemoveUsedColumns(ColumnsCollection columns1, ColumnsCollection columns2, ICollection<string> matchedColumns)
        {
            if (Math.Min(columns1.Count, columns2.Count) != 1)
            {
                return;
            }

            IColumn leftColumn = columns1[0];
            IColumn rightColumn = columns2[0];

            if (leftColumn != null && rightColumn != null && string.Equals(leftColumn.Name, rightColumn.Name, StringComparison.OrdinalIgnoreCase))
            {
                matchedColumns.Remove(leftColumn.Name.ToUpperInvariant());
            }
        }

        void Update()
        {
            var oldHints = new System.Collections.Generic.List<IHint>(Hints);
            Hints.Clear();
            AddNewHints();

            // Events are skipped only when the list was empty before and after.
            if (oldHints.Count > 0 || Hints.Count > 0)
            {
                GenerateUpdateEvents(new System.Collections.Generic.List<IHint>(), oldHints, new System.Collections.Generic.List<IHint>(Hints));
            }
        }

        #endregion
    }
}
