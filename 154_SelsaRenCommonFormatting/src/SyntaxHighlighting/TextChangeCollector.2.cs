/*
 * Collects the text edits a highlighter still has to process, as a FIFO queue of TextRange items.
 * Edits arrive either as explicit ranges or as a bare "text changed" flag. The flag is resolved
 * lazily: the collector reads the whole text through the delegate, diffs it against the last known
 * text, and turns the result into a Remove range and an Add range. While UseBufferForTextChanges
 * is on, incoming ranges and the flag are parked aside. They move into the main queue when the
 * property is set again or on the next Push. Every reader first resolves any pending flag, so
 * queued ranges stay in arrival order.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Enum;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting
{
    internal class TextChangeCollector
    {
        #region Fields

        private readonly GetTextRangeEvent m_getTextRange;

        private readonly ExtendedQueue<TextRange> m_data = new ExtendedQueue<TextRange>();

        private readonly LinkedList<TextRange> m_buffer = new LinkedList<TextRange>();
        private bool m_useBufferForTextChanges;

        private bool m_haveTextChanges;
        private bool m_haveTextChangesBuffer;
        /// <summary>
        /// The text as of the last diff. It is the base for the next comparison and is replaced
        /// after every diff.
        /// </summary>
        private string m_baseText;

        private DateTime m_lastChangeTime = DateTime.Now;

        #endregion

        #region Constructor

        internal TextChangeCollector(string baseText, GetTextRangeEvent getTextRangeEvent)
        {
            m_getTextRange = getTextRangeEvent;
            m_baseText = baseText;
        }

        #endregion

        #region Properties

        public bool UseBufferForTextChanges
        {
            get { return m_useBufferForTextChanges; }
            set
            {
                // Setting the property to either value first flushes the buffer, so buffered edits
                // stay ahead of any that arrive later.
                AddFromBuffer();
                m_useBufferForTextChanges = value;
            }
        }

        public DateTime LastChangeTime
        {
            get { return m_lastChangeTime; }
        }

        /// <summary>
        /// Buffered ranges and a buffered flag are not counted here.
        /// </summary>
        internal bool IsEmpty
        {
            // Counts as empty only when the queue is empty and no changed flag is pending.
            get { return (m_data.IsEmpty && !m_haveTextChanges); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Records the time of every edit, whether the edit is buffered or queued.
        /// </summary>
        internal void AddTextChange(TextRange range)
        {
            m_lastChangeTime = DateTime.Now;
            if (UseBufferForTextChanges)
                AddToBuffer(range);
            else
                Push(range);
        }

        internal void SetTextChanged()
        {
            m_lastChangeTime = DateTime.Now;
            if (UseBufferForTextChanges)
                m_haveTextChangesBuffer = true;
            else
                m_haveTextChanges = true;
        }

        /// <summary>
        /// Returns null when nothing is queued, even after a pending diff has been resolved.
        /// </summary>
        internal TextRange Pop()
        {
            GetTextChanges();
            return (!m_data.IsEmpty ? m_data.Dequeue() : null);
        }

        /// <summary>
        /// Leaves m_buffer and m_baseText as they are, so the next diff still compares against the
        /// last seen text.
        /// </summary>
        internal void Clear()
        {
            m_data.Clear();
            m_haveTextChanges = false;
            m_haveTextChangesBuffer = false;
        }

        internal TextRange GetLastTextRange()
        {
            GetTextChanges();
            return (!m_data.IsEmpty ? m_data.GetLastItem() : null);
        }

        /// <summary>
        /// Returns the queued ranges first and the buffered ones after them, without moving the
        /// buffer into the queue.
        /// </summary>
        internal List<TextRange> GetAllChanges()
        {
            GetTextChanges();
            List<TextRange> changes = new List<TextRange>();
            changes.AddRange(m_data);
            changes.AddRange(m_buffer);
            return changes;
        }

        #endregion

        #region Private methods

        private void AddToBuffer(TextRange range)
        {
            m_buffer.AddLast(range);
        }

        private void AddFromBuffer()
        {
            foreach (var bufferValue in m_buffer)
                m_data.Enqueue(bufferValue);
            m_buffer.Clear();
            m_haveTextChanges = m_haveTextChanges || m_haveTextChangesBuffer;
            m_haveTextChangesBuffer = false;
        }

        private void GetTextChanges()
        {
            // The flag is cleared before the text is read, so a re-entrant call does not diff
            // twice.
            if (m_haveTextChanges)
            {
                m_haveTextChanges = false;
                string newText = m_getTextRange(new Location(0, 0, 0), new Location(int.MaxValue, int.MaxValue, int.MaxValue));
                Location start;
                Location end;
                Location newStart;
                Location newEnd;
                // A false result means the texts differ. The old span is the removed text and the
                // new span is the added text.
                if (!ScriptChangeTracking.CompareStrings(m_baseText, newText, out start, out end, out newStart, out newEnd))
                {
                    // An inverted or negative span is dropped, so a pure insertion yields only an
                    // Add range and a pure deletion only a Remove range.
                    if (start.Position > end.Position || start.Position < 0)
                    {
                        start = end = null;
                    }
                    if (newStart.Position > newEnd.Position || newStart.Position < 0)
                    {
                        newStart = newEnd = null;
                    }

                    // Remove is queued before Add, so consumers undo the old text before applying
                    // the new.
                    if (start != null)
                        AddTextRangeChanges(start, end, OperationTypes.Remove);
                    if (newStart != null)
                        AddTextRangeChanges(newStart, newEnd, OperationTypes.Add);
                }
                // Updated even when the texts match, so the next comparison starts from the
                // current text.
                m_baseText = newText;
            }
        }

        private void AddTextRangeChanges(Location startPosition, Location endPosition, OperationTypes operationTypes)
        {
            // Swaps the ends so that start is never after end before the counts are taken.
            if (startPosition.CompareTo(endPosition) > 0)
            {
                var s = endPosition;
                endPosition = startPosition;
                startPosition = s;
            }
            Push(new TextRange(startPosition, endPosition, endPosition.Line - startPosition.Line,
                               endPosition.Position - startPosition.Position, operationTypes));
        }

        private void Push(TextRange range)
        {
            // Resolves a pending diff first, so its ranges queue ahead of this one. The buffer is
            // then flushed, and a null range only triggers these two steps.
            GetTextChanges();
            if (m_buffer.Count > 0)
                AddFromBuffer();
            if (range != null)
                m_data.Enqueue(range);
        }

        #endregion
    }
}
