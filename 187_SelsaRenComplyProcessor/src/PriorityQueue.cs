using System.Collections.Generic;
using System.Linq;
using SelsaRen.Comply.Shared.Helpers;

namespace SelsaRen.Comply.Processor
{
    /// <summary>
    /// Priority queue, developed according to the theory described here:
    /// http://www.codeproject.com/KB/recipes/PriorityQueue.aspx
    /// 
    /// TPriority - the type of queue's items priority
    /// TItem - the type of queue's items
    /// </summary>
    sealed class PriorityQueue<TPriority, TItem>
    {
        /// <summary>
        /// Holds queues per item's priority.
        /// </summary>
        private readonly SortedDictionary<TPriority, Queue<TItem>> m_queuesPerPriority;

        /// <summary>
        /// Initializes a new instance of the PriorityQueue class.
        /// </summary>
        internal PriorityQueue()
        {
            // Uses the default comparer of TPriority. SortedDictionary enumerates keys in
            // ascending order, so the smallest key is served first.
            this.m_queuesPerPriority = new SortedDictionary<TPriority, Queue<TItem>>();
        }

        /// <summary>
        /// Initializes a new instance of the PriorityQueue class that uses specified
        /// comparer for comparing two instances of the TPriority class.
        /// </summary>
        /// <param name="comparer">Comparer of the TPriority class instances.</param>
        internal PriorityQueue(IComparer<TPriority> comparer)
        {
            CodeContract.ArgumentNotNull(comparer, "comparer");

            this.m_queuesPerPriority = new SortedDictionary<TPriority, Queue<TItem>>(comparer);
        }

        /// <summary>
        /// Gets a Boolean value indicating whether or not a queue is empty.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                // Queues emptied by Dequeue stay in the dictionary, so the dictionary count cannot
                // tell emptiness; the item counts are summed instead. The cost grows with the
                // number of distinct priorities ever used.
                return this.m_queuesPerPriority.Select(item => item.Value.Count).Sum() == 0;
            }
        }

        /// <summary>
        /// Add a new item to the queue.
        /// </summary>
        /// <param name="item">Item to add.</param>
        /// <param name="priority">Item's priority.</param>
        public void Enqueue(TItem item, TPriority priority)
        {
            Queue<TItem> queue;
            // There is one FIFO per priority, created on first use. Items of equal priority come
            // out in the order they were added.
            if (!this.m_queuesPerPriority.TryGetValue(priority, out queue))
            {
                queue = new Queue<TItem>();
                this.m_queuesPerPriority[priority] = queue;
            }

            queue.Enqueue(item);
        }

        /// <summary>
        /// Gets an item with the highest priority, removes if from the queue and returns it.
        /// </summary>
        /// <returns>An item with the highest priority.</returns>
        public TItem Dequeue()
        {
            // Ascending key order makes the lowest value the highest priority. For example, with
            // items queued at 2 and then at 1, the item at 1 is returned first.
            foreach (var i in this.m_queuesPerPriority)
            {
                if (i.Value.Count != 0)
                {
                    return i.Value.Dequeue();
                }
            }

            // An empty queue returns default(TItem), which is null for reference types, instead of
            // throwing. Callers must check IsEmpty or the result.
            return default(TItem);
        }

        /// <summary>
        /// Clear all queues.
        /// </summary>
        public void Clear()
        {
            this.m_queuesPerPriority.Clear();
        }
    }
}
