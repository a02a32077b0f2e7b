using System;
using System.Collections;
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting
{
    /// <summary>
    /// Define object-oriented implementation of extended queue
    /// </summary>
    /// <remarks>
    /// Implement native queue with access to all elements instead first one
    /// </remarks>
    internal class ExtendedQueue<T> : IEnumerable<T> where T : class
    {
        #region Members

        /// <summary>
        /// A linked list gives constant-time insertion at both ends and removal from the middle. It
        /// has no locking of its own, so callers serialize access.
        /// </summary>
        readonly LinkedList<T> m_data = new LinkedList<T>();

        #endregion

        #region Properties

        public bool IsEmpty => (m_data.First == null && m_data.Last == null);

        #endregion

        #region Enumarators

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        public IEnumerator<T> GetEnumerator()
        {
            return m_data.GetEnumerator();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Clears all queue
        /// </summary>
        public void Clear()
        {
            m_data.Clear();
        }

        /// <summary>
        /// Dequeues(gets with removing from queue) the item from top of the queue
        /// </summary>
        public T Dequeue()
        {
            // Callers must check IsEmpty first, because RemoveFirst on an empty LinkedList throws
            // InvalidOperationException.
            var first = m_data.First;
            m_data.RemoveFirst();
            return first != null ? first.Value : null;
        }

        /// <summary>
        /// Dequeues all items from queue that match the predicate
        /// </summary>
        /// <param name="predicate">Dequeues nodes the predicate returns true</param>
        public List<T> Dequeue(Predicate<T> predicate)
        {
            // Takes the leading run of matching items and stops at the first non-match. If the
            // head itself does not match, it is taken alone. So [a, a, b, a] yields [a, a], and
            // [b, a] yields [b]. A non-empty queue always yields at least one item.
            List<T> data = new List<T>();
            while (m_data.First != null)
            {
                if (predicate(m_data.First.Value))
                {
                    data.Add(m_data.First.Value);
                    m_data.RemoveFirst();
                }
                else
                {
                    if (data.Count == 0)
                    {
                        data.Add(m_data.First.Value);
                        m_data.RemoveFirst();
                    }
                    break;
                }
            }

            return data;
        }

        /// <summary>
        /// Dequeues all items from queue that match the predicate
        /// </summary>
        /// <param name="predicate">Dequeues nodes the predicate returns true</param>
        /// <param name="maxCount">Maximum count of data to be dequeued at once</param>
        public List<T> Dequeue(Predicate<T> predicate, int maxCount)
        {
            // Same leading-run rule, capped at maxCount. For example, [a, a, a] with maxCount 2
            // yields [a, a]. A maxCount of 0 or less never matches the count, so there is no cap.
            List<T> data = new List<T>();
            while (m_data.First != null)
            {
                if (predicate(m_data.First.Value))
                {
                    data.Add(m_data.First.Value);
                    m_data.RemoveFirst();
                }
                else
                {
                    if (data.Count == 0)
                    {
                        data.Add(m_data.First.Value);
                        m_data.RemoveFirst();
                    }
                    break;
                }

                // Checked after each take, so the cap applies to matched items and to a lone
                // non-matching head alike.
                if (data.Count == maxCount)
                {
                    break;
                }
            }

            return data;
        }

        /// <summary>
        /// Enqueues(add as the last element) the given object
        /// </summary>
        public void Enqueue(T obj)
        {
            m_data.AddLast(obj);
        }

        /// <summary>
        /// Enqueues(add as the first element) the given object
        /// </summary>
        public void EnqueueAtFirst(T obj)
        {
            m_data.AddFirst(obj);
        }

        /// <summary>
        /// Removes all item from queue that match to the predicate
        /// </summary>
        /// <param name="predicate">Removes nodes the predicate returns true</param>
        public void Remove(Predicate<T> predicate)
        {
            // The next node is saved before Remove, because LinkedList clears a removed node's
            // links.
            var node = m_data.First;
            while (node != null)
            {
                if (predicate(node.Value))
                {
                    var nextNode = node.Next;
                    m_data.Remove(node);
                    node = nextNode;
                }
                else
                {
                    node = node.Next;
                }
            }
        }

        /// <summary>
        /// Removes the given item
        /// </summary>
        public void Remove(T item)
        {
            // Removes only the first occurrence. An absent item is ignored.
            m_data.Remove(item);
        }

        #endregion

        #region Internal properties

        /// <summary>
        /// Peeks at the tail without removing it. Returns null when the queue is empty.
        /// </summary>
        internal T GetLastItem()
        {
            var lastItem = m_data.Last;
            if (lastItem == null)
            {
                return null;
            }
            else
            {
                return lastItem.Value;
            }
        }

        #endregion
    }
}
