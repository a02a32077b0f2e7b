/*
 * Queues TextRange changes for the highlighter from two sources. One source is explicit ranges
 * pushed by callers; the other is a "text changed" flag that is resolved lazily by diffing the
 * stored base text against the full text fetched through the callback. While
 * UseBufferForTextChanges is on, incoming ranges and the flag go to a side buffer instead.
 * Toggling that property or the next Push moves buffered items into the main queue. Pop,
 * GetLastTextRange and GetAllChanges first resolve a pending diff, so what they return reflects
 * the current text.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Enum;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting
{
    internal class TextChangeCollector
    {
        private readonly GetTextRangeEvent m_getTextRange;

        private readonly ExtendedQueue<TextRange> m_data = new ExtendedQueue<TextRange>();

        private readonly LinkedList<TextRange> m_buffer = new LinkedList<TextRange>();

        private bool m_useBufferForTextChanges;

        private bool m_haveTextChanges;

        private bool m_haveTextChangesBuffer;

        /// <summary>
        /// The text the next diff compares against; it is replaced after every diff.
        /// </summary>
        private string m_baseText;

        public DateTime LastChangeTime { get; private set; } = DateTime.Now;

        internal TextChangeCollector(string baseText, GetTextRangeEvent getTextRangeEvent)
        {
            m_getTextRange = getTextRangeEvent;
            m_baseText = baseText;
        }

        public bool UseBufferForTextChanges
        {
            get { return m_useBufferForTextChanges; }
            set
            {
                // Flushes before switching, so ranges buffered under the old mode move to the
                // queue rather than staying behind.
                AddFromBuffer();
                m_useBufferForTextChanges = value;
            }
        }

        /// <summary>
        /// Ignores the buffer, so this is true even when m_buffer still holds ranges or the
        /// buffered flag is set.
        /// </summary>
        internal bool IsEmpty => m_data.IsEmpty && !m_haveTextChanges;

        internal void AddTextChange(TextRange range)
        {
            LastChangeTime = DateTime.Now;
            if (UseBufferForTextChanges)
                AddToBuffer(range);
            else
                Push(range);
        }

        internal void SetTextChanged()
        {
            LastChangeTime = DateTime.Now;
            if (UseBufferForTextChanges)
                m_haveTextChangesBuffer = true;
            else
                m_haveTextChanges = true;
        }

        internal TextRange Pop()
        {
            GetTextChanges();
            return m_data.IsEmpty ? null : m_data.Dequeue();
        }

        internal void Clear()
        {
            // Leaves m_buffer and m_baseText as they are, so buffered ranges survive and the next
            // diff still compares against the last snapshot.
            m_data.Clear();
            m_haveTextChanges = false;
            m_haveTextChangesBuffer = false;
        }

        internal TextRange GetLastTextRange()
        {
            GetTextChanges();
            return m_data.IsEmpty ? null : m_data.GetLastItem();
        } 
        /// <summary>
        /// Lists the queued ranges and then the buffered ones, without moving the buffer into the
        /// queue.
        /// </summary>
        internal List<TextRange> GetAllChanges()
        {
            GetTextChanges();
            List<TextRange> res = new List<TextRange>();
            res.AddRange(m_data);
            res.AddRange(m_buffer);
            return res;
        }

        private void AddToBuffer(TextRange range)
        {
            m_buffer.AddLast(range);
        }

        private void AddFromBuffer()
        {
            foreach (TextRange range in m_buffer)
            {
                m_data.Enqueue(range);
            }
            m_buffer.Clear();
            // The buffered flag is merged into the main flag, so a change recorded during
            // buffering triggers a diff later.
            m_haveTextChanges = m_haveTextChanges || m_haveTextChangesBuffer;
            m_haveTextChangesBuffer = false;
        }

        private void GetTextChanges()
        {
            if (!m_haveTextChanges)
                return;

            // Cleared before diffing because Push, reached via AddTextRangeChanges, calls back
            // into this method, which now returns at once.
            m_haveTextChanges = false;
            string newText = m_getTextRange(new Location(0, 0, 0), new Location(int.MaxValue, int.MaxValue, int.MaxValue));
            Location oldStarRemoved;
            Location oldEndRemoved;
            Location newStarAdded;
            Location newEndAdded;
            if (!ScriptChangeTracking.CompareStrings(m_baseText, newText,
                out oldStarRemoved, out oldEndRemoved, out newStarAdded, out newEndAdded))
            {
                if (oldStarRemoved.Position > oldEndRemoved.Position || oldStarRemoved.Position < 0)
                {
                    oldStarRemoved = null;
                    oldEndRemoved = null;
                }
                if (newStarAdded.Position > newEndAdded.Position || newStarAdded.Position < 0)
                {
                    newStarAdded = null;
                    newEndAdded = null;
                }

                // The object cast compares the reference with null directly and bypasses any
                // overloaded == on Location.
                if ((object)oldStarRemoved != null)
                    AddTextRangeChanges(oldStarRemoved, oldEndRemoved, OperationTypes.Remove);
                if ((object)newStarAdded != null)
                    AddTextRangeChanges(newStarAdded, newEndAdded, OperationTypes.Add);
            }
            // Updated whether or not a difference was found, so the next diff starts from this
            // text.
            m_baseText = newText;
        }

        private void AddTextRangeChanges(Location startPosition, Location endPosition, OperationTypes operationTypes)
        {
            // Swaps the locations so that start is never after end.
            if (startPosition.CompareTo(endPosition) > 0)
            {
                Location tempLocation = endPosition;
                endPosition = startPosition;
                startPosition = tempLocation;
            }

            Push(new TextRange(startPosition, endPosition, endPosition.Line - startPosition.Line,
                                endPosition.Position - startPosition.Position, operationTypes));
        }

        private void Push(TextRange range)
        {
            // The pending diff is resolved and the buffer flushed first, so those ranges are
            // queued ahead of the new one; Push(null) only does this.
            GetTextChanges();
            if (m_buffer.Count > 0)
                AddFromBuffer();
            if (range != null)
                m_data.Enqueue(range);
        }
    }
}
