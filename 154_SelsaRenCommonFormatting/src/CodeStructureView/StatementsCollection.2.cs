/*
 * Holds statements in a list kept in sorted order and raises CollectionChanged with the affected
 * items and their start index for every change except AddWithoutNotify. AddWithSorting places each
 * batch by binary search, which relies on the list already being sorted.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace SelsaRen.Common.Formatting.CodeStructureView
{
    class StatementsCollection : INotifyCollection
    {
        private readonly List<Statement> m_statements = new List<Statement>();

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public Statement GetStatement(int index)
        {
            return m_statements[index];
        }

        /// <summary>
        /// Raises no event and does not keep the order; the caller must add in sorted order for
        /// later binary searches to work.
        /// </summary>
        public void AddWithoutNotify(Statement statement)
        {
            m_statements.Add(statement);
        }

        /// <summary>
        /// An empty batch is ignored. If the first item compares equal to an existing statement,
        /// the whole batch is skipped. Otherwise the batch goes in at the first item's insertion
        /// point, and the other items follow it without being checked.
        /// </summary>
        public void AddWithSorting(List<Statement> statements)
        {
            if (statements.Count <= 0)
            {
                return;
            }

            int index = m_statements.BinarySearch(statements[0]);
            if(index >= 0)
            {

                return;
            }

            // A negative BinarySearch result is the complement of the insertion point; for
            // example, -3 becomes 2.
            index = ~index;

            m_statements.InsertRange(index, statements);

            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, statements, index));
        }

        public void RemoveRange(int index, int count)
        {
            if(index < 0 || index >= m_statements.Count)
            {
                throw new ArgumentOutOfRangeException("index");
            }

            // The event is raised before the removal, so handlers still see the removed items in
            // the collection.
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, m_statements.GetRange(index, count),
                index));

            m_statements.RemoveRange(index, count);
        }

        public void Clear()
        {
            // Raised before the list is cleared, so handlers still see every item at the moment
            // they run.
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, m_statements, 0));

            m_statements.Clear();
        }

		public int Count
		{
			get
			{
				return m_statements.Count;
			}
		}

        public IEnumerator<Statement> GetEnumerator()
        {
            return m_statements.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private void OnCollectionChanged(NotifyCollectionChangedEventArgs args)
        {
            if(CollectionChanged != null)
            {
                CollectionChanged(this, args);
            }
        }
    }
}
