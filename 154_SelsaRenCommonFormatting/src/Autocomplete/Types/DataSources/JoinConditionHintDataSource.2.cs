/*
 * Suggests join conditions between the last table reference in a list and each earlier one. For
 * each earlier table it gathers the column names the two share. It then adds one hint for each
 * foreign key or reference linking them, and one hint for each shared column name that is left.
 * AddConstraintHints strikes a single-column key's name from the shared names, so that pair is not
 * suggested a second time as a plain name match. ChangeDbDescription stores the description, and
 * Update rebuilds the list and raises one event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.ContextDefinitions;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Refactoring.Enums;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.DataSources
{
    using SelsaRen.Common.Scripting;
    internal class JoinConditionHintDataSource : HintDataSource
    {
        private readonly Autocomplete m_autoComplete;
        /// <summary>
        /// Ordered: the last element is the table being joined, and every earlier element is a
        /// candidate partner for it.
        /// </summary>
        private readonly IList<DataSourcesContextDefinition.TableReference> m_tableReferences;
        private readonly HintCollection m_hintCollection;

        private DbDescription m_dbDescription;


        public JoinConditionHintDataSource(Autocomplete autoComplete, HintCollection hintCollection, IList<DataSourcesContextDefinition.TableReference> tableReferences)
        {
            m_autoComplete = autoComplete;
            m_hintCollection = hintCollection;
            m_tableReferences = tableReferences;
        }

        public override WaitHandle ChangeDbDescription(DbDescription dbDescription)
        {
            m_dbDescription = dbDescription;
            Update();
            return null;
        }

        /// <summary>
        /// Acts only when the shorter of the two column lists has exactly one column; the first
        /// columns are then compared case-insensitively and, if equal, their upper-case name is
        /// removed. E.g. key (ID) to (ID) removes "ID", while key (A,B) to (A,B) removes nothing,
        /// so A and B also get single-column hints.
        /// </summary>
        private static void RemoveUsedColumns(ColumnsCollection columns1, ColumnsCollection columns2, ICollection<string> matchedColumns)
        {
            if (Math.Min(columns1.Count, columns2.Count) != 1)
                return;

            IColumn column1 = columns1[0];
            IColumn column2 = columns2[0];
            
            if (null != column1 &&
                null != column2 &&
                string.Equals(column1.Name, column2.Name, StringComparison.OrdinalIgnoreCase))
            {
                matchedColumns.Remove(column1.Name.ToUpperInvariant());
            }
        }

        /// <summary>
        /// Linear, case-insensitive search that returns the first match or null.
        /// </summary>
        private static IColumn FindColumn(ColumnsCollection columns, string columnName)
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

        private void Update()
        {
            List<IHint> oldHints = new List<IHint>(Hints);
            Hints.Clear();

            AddNewHints();

            if (oldHints.Count > 0 || Hints.Count > 0)
                GenerateUpdateEvents(new List<IHint>(), oldHints, new List<IHint>(Hints));
        }

        private void AddNewHints()
        {
            // With fewer than two references there is nothing to join, so Update ends with an
            // empty list.
            if (m_tableReferences.Count < 2)
                return;

            Dictionary<Scripting, MetadataHelper> helperCollection = new Dictionary<Scripting, MetadataHelper>();

            int lastTableIndex = m_tableReferences.Count - 1;
            Scripting scripting =
                SqlObjectHelper.GetScripting(m_tableReferences[lastTableIndex].Name, m_dbDescription, m_autoComplete);
            if (null == scripting)
                return;

            ITabledObject lastTabledObject =
                SqlObjectHelper.FindSqlObject(m_tableReferences[lastTableIndex].Name, scripting, helperCollection,
                                              SqlTypes.View | SqlTypes.Table) as ITabledObject;

            if (null == lastTabledObject)
                return;

            // Columns and foreign keys are loaded before ContainsColumn and the key loops read
            // them.
            ReloadOnDemandHelper.LoadColumns(scripting);
            ReloadOnDemandHelper.ReloadForeignKeys(scripting);

            SqlTable table = lastTabledObject as SqlTable;
            string lastAlias = m_tableReferences[lastTableIndex].Alias;
            // E.g. for references A, B, C, C is the last one and the loop pairs it with A, then
            // with B.
            for (int i = 0; i < lastTableIndex; ++i)
            {
                Scripting firstScripting =
                    SqlObjectHelper.GetScripting(m_tableReferences[i].Name, m_dbDescription, m_autoComplete);
                if (null == firstScripting)
                    continue;

                ITabledObject tabledObject = SqlObjectHelper.FindSqlObject(m_tableReferences[i].Name,
                                             firstScripting,
                                             helperCollection,
                                             SqlTypes.View | SqlTypes.Table) as ITabledObject;
                if (null == tabledObject)
                    continue;

                ReloadOnDemandHelper.LoadColumns(firstScripting);
                ReloadOnDemandHelper.ReloadForeignKeys(firstScripting);

                SqlTable otherTable = tabledObject as SqlTable;
                string alias = m_tableReferences[i].Alias;
                List<string> matchedColumns = new List<string>();

                foreach (IColumn column in tabledObject.Columns)
                {
                    if (lastTabledObject.ContainsColumn(column.Name))
                    {
                        // Names are stored upper-case so that RemoveUsedColumns, which upper-cases
                        // too, can remove them whatever their original case.
                        matchedColumns.Add(column.Name.ToUpperInvariant());
                    }
                }

                // Key-based hints need both objects to be tables; with a view on either side only
                // name matches are suggested.
                if (null != table && null != otherTable)
                {
                    foreach (SqlForeignKey constraint in otherTable.ForeignKeys)
                    {
                        // Foreign keys of the earlier table that point at the last table; the
                        // column order is earlier table first, last table second.
                        if (constraint.RefTable == table)
                        {
                            AddConstraintHints(firstScripting.Description, constraint.FKColumns, constraint.RefColumns,
                                               tabledObject, lastTabledObject, alias, lastAlias, matchedColumns);
                        }
                    }

                    // When both references resolve to the same object, only the foreign-key
                    // direction above is used.
                    if (tabledObject != lastTabledObject)
                    {
                        // References whose foreign-key side is the last table; RefColumns is
                        // passed first so the column order still runs earlier table first, last
                        // table second.
                        foreach (SqlReference constraint in otherTable.References)
                        {
                            if (constraint.FKTable == table)
                            {
                                AddConstraintHints(firstScripting.Description, constraint.RefColumns, constraint.FKColumns,
                                                   tabledObject, lastTabledObject, alias, lastAlias, matchedColumns);
                            }
                        }
                    }
                }

                // Each shared name left after the key hints becomes one single-column hint; a name
                // that cannot be found in either object's columns is skipped.
                foreach (string columnName in matchedColumns)
                {
                    IColumn column1 = FindColumn(tabledObject.Columns, columnName);
                    IColumn column2 = FindColumn(lastTabledObject.Columns, columnName);

                    if (column1 != null && column2 != null)
                    {
                        Hints.Add(new JoinConditionHint(firstScripting.Description, column1, column2, tabledObject, lastTabledObject,
                                                        alias, lastAlias, this, /*bigHintValue:*/ null, m_autoComplete, m_hintCollection));
                    }
                }
            }
        }

        /// <summary>
        /// Adds one hint for the whole key, then removes its name from the shared names when the
        /// key is a single matching column.
        /// </summary>
        private void AddConstraintHints(DbDescription description, ColumnsCollection columns1, ColumnsCollection columns2,
                                        ITabledObject tabledObject, ITabledObject lastTabledObject,
                                        string alias, string lastAlias, ICollection<string> matchedColumns)
        {
            
            Hints.Add(new JoinConditionHint(description, columns1, columns2, tabledObject, lastTabledObject,
                                            alias, lastAlias, this, /*bigHintValue:*/ null, m_autoComplete, m_hintCollection));
            
            
            RemoveUsedColumns(columns1, columns2, matchedColumns);
        }
    }
}
