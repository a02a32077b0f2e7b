/*
 * Extends the object record with a table or view's columns, constraints, indexes, triggers and a
 * merged list of depending columns. Indexes, triggers, constraints and depending columns start as
 * empty lists, but Columns stays null until assigned. AddDependingColumn merges entries by column
 * name so each name appears once.
 */
using System;
using System.Collections.Generic;

namespace DependencyExplorer.Model.Database_Model
{
    [Serializable]
    public class TableViewModel : ObjectModel
    {
        /// <summary>
        /// Not created by the constructor, unlike the other lists; Columns is null until set.
        /// </summary>
        private IList<ColumnModel> m_columns;
        private IList<ConstraintsModel> m_constraints;
        private List<DependingColumnModel> m_dependingColumns = new List<DependingColumnModel>();
        private IList<IndexModel> m_indexes;
        private IList<TriggerModel> m_triggers;

        public TableViewModel()
        {
            m_indexes = new List<IndexModel>();
            m_triggers = new List<TriggerModel>();
            m_constraints = new List<ConstraintsModel>();
        }

        public IList<ColumnModel> Columns {
            get { return m_columns; }
            set { m_columns = value; }
        }

        public IList<ConstraintsModel> Constraints {
            get { return m_constraints; }
            set { m_constraints = value; }
        }

        public List<DependingColumnModel> DependingColumns {
            get { return m_dependingColumns; }
            set { m_dependingColumns = value; }
        }

        public IList<IndexModel> Indexes {
            get { return m_indexes; }
            set { m_indexes = value; }
        }

        public IList<TriggerModel> Triggers {
            get { return m_triggers; }
            set { m_triggers = value; }
        }

        /// <summary>
        /// Merges by name. If "Id" already holds references [A], adding "Id" with [B, null] leaves
        /// one "Id" entry holding [A, B]. Adding "Name" appends the passed object itself.
        /// </summary>
        public void AddDependingColumn(DependingColumnModel column)
        {
            // The count check only skips the search; an empty list and a list with no match both
            // append the column.
            if (DependingColumns.Count > 0)
            {
                // Case-sensitive match on Name; only the first entry with that name receives the
                // merged references.
                DependingColumnModel referencedColumn = DependingColumns.Find(x => x.Name.Equals(column.Name));
                if (referencedColumn != null)
                {
                    foreach (ObjectColumnModel refObj in column.ReferencedObjects)
                    {
                        // Nulls are dropped only when merging into an existing entry. Duplicates
                        // are not checked, so the same reference added twice appears twice.
                        if (refObj != null)
                            referencedColumn.ReferencedObjects.Add(refObj);
                    }
                }
                else
                {
                    DependingColumns.Add(column);
                }
            }
            else
            {
                DependingColumns.Add(column);
            }
        }

    }
}
