/*
 * Keeps statements in a list ordered by Statement.CompareTo, that is by start location, and
 * reports batch inserts, range removals and clearing through CollectionChanged. AddWithoutNotify
 * appends silently and is used for child lists.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace SelsaRen.Common.Formatting.CodeStructureView
{
    internal class StatementsCollection : INotifyCollection, IEnumerable<Statement>, INotifyCollectionChanged
    {
        private readonly List<Statement> m_statements = new List<Statement>();

        public int Count => m_statements.Count;

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public IEnumerator<Statement> GetEnumerator()
        {
            return m_statements.GetEnumerator();
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public void AddWithoutNotify(Statement statement)
        {
            m_statements.Add(statement);
        }

        /// <summary>
        /// Inserts the whole batch at the sorted position of its first item, so the batch is
        /// expected to be ordered already. An empty batch does nothing, and a batch whose first
        /// item matches an existing start location is dropped. A failed BinarySearch returns the
        /// complement of the insertion point, which ~index turns back.
        /// </summary>
        public void AddWithSorting(List<Statement> statements)
        {
            if (statements.Count <= 0)
                return;

            int index = m_statements.BinarySearch(statements[0]);
            if (index >= 0)
                return;
            index = ~index;
            m_statements.InsertRange(index, statements);
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, statements,
                index));
        }

        /// <summary>
        /// The Remove event fires before the list is emptied, so handlers still see the items; the
        /// args hold the live list, which is then cleared.
        /// </summary>
        public void Clear()
        {
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove,
                m_statements, 0));
            m_statements.Clear();
        }

        public Statement GetStatement(int index)
        {
            return m_statements[index];
        }

        /// <summary>
        /// Only index is checked here; the removed items are reported before they are taken out.
        /// </summary>
        public void RemoveRange(int index, int count)
        {
            if (index < 0 || index >= m_statements.Count)
                throw new System.ArgumentOutOfRangeException("index");

            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove,
                m_statements.GetRange(index, count), index));
            m_statements.RemoveRange(index, count);
        }

        private void OnCollectionChanged(NotifyCollectionChangedEventArgs args)
        {
            CollectionChanged?.Invoke(this, args);
        }
    }
}
