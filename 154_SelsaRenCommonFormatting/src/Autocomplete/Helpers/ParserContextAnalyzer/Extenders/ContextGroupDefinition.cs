/*
 * Holds a group of templates and learns, from the parser state arrays reported for them, the part
 * all of them share (head) and what follows it per sub-context (tails). The constructor copies the
 * templates and fixes a head policy and a tail policy. AddStates is called with each template's
 * states and accumulates, per ParserContext, a DataItem whose Head and Tails are narrowed with
 * IntArrayHelper. GetHead and GetTail read back or slice from that data, so they return null until
 * AddStates has run for the context. ClearStates drops everything learned.
 */
using System.Collections.Generic;
using System.Text;
using SelsaRen.Common.Formatting.Exceptions;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.Extenders
{
    /// <summary>
    /// A set of templates with same tokens as beginning and same as ending.
    /// Ex.: a;b; a | c; a | b; -- where | is cursor
    /// </summary>
    class ContextGroupDefinition
    {
        #region Types

        /// <summary>
        /// Common learns the head in AddStates. WithoutTail learns nothing there; GetHead instead
        /// cuts a known tail length off the given states.
        /// </summary>
        internal enum HeadType
        {
            Common,
            WithoutTail
        }

        /// <summary>
        /// Common and CommonHead record per-sub-context tails in AddStates. WithoutHead records
        /// none, and GetTail slices the states past the head. None records none, and GetTail
        /// returns null.
        /// </summary>
        internal enum TailType
        {
            Common,
            WithoutHead,
            None,
            CommonHead
        }

        /// <summary>
        /// Learned data for one ParserContext.
        /// </summary>
        internal class DataItem
        {
            /// <summary>
            /// Head two items of templates:
            /// a.b; a. | c.d; -- a | b
            /// </summary>
            public int[] Head { get; set; }
            /// <summary>
            /// Tail two items of templates:
            /// a.b; a. | c.d; -- b | d
            /// </summary>

            public Dictionary<ParserSubContext, int[]> Tails { get; } = new Dictionary<ParserSubContext, int[]>();

            /// <summary>
            /// Debug text: the head first, then one line per sub-context with its tail.
            /// </summary>
            public override string ToString()
            {
                StringBuilder result = new StringBuilder();
                result.AppendFormat("Head: {0} ", IntArrayHelper.GetString(Head));
                if (Tails != null)
                {
                    foreach (KeyValuePair<ParserSubContext, int[]> tail in Tails)
                    {
                        result.AppendLine();
                        result.AppendFormat("{0} - {1}", tail.Key, IntArrayHelper.GetString(tail.Value));
                    }
                }
                return result.ToString();
            }
        }
        #endregion

        #region Fields

        /// <summary>
        /// A private copy, so callers may clear or reuse the list they passed in.
        /// </summary>
        readonly List<TemplateDefinition> m_data;

        readonly HeadType m_headType;
        /// <summary>
        /// One DataItem per ParserContext, filled by AddStates and emptied by ClearStates.
        /// </summary>
        readonly Dictionary<ParserContext, DataItem> m_headers = new Dictionary<ParserContext, DataItem>();

        readonly TailType m_tailType = TailType.WithoutHead;

        #endregion

        #region Constructs
        /// <summary>
        /// Initializes a new instance of the <see cref="ContextGroupDefinition"/> class.
        /// </summary>
        internal ContextGroupDefinition(IEnumerable<TemplateDefinition> data, HeadType headType, TailType tailType = TailType.WithoutHead)
        {
            m_data = new List<TemplateDefinition>(data);
            m_headType = headType;
            m_tailType = tailType;
        }
        #endregion

        #region Properties

        public IEnumerable<TemplateDefinition> Data => m_data;

        #endregion

        #region Methods

        internal void AddStates(ParserContext context, ParserSubContext subContext, int[] states)
        {
            // The first call for a context creates its DataItem.
            if (!m_headers.TryGetValue(context, out DataItem dataItem))
            {
                dataItem = new DataItem();
                m_headers.Add(context, dataItem);
            }

            switch (m_headType)
            {
                case HeadType.Common:
                    // The first states become the head, and later calls narrow it with
                    // GetCommonHead. A null result raises InternalException, so all templates in a
                    // Common group must share a head.
                    if (dataItem.Head == null)
                    {
                        dataItem.Head = states;
                    }
                    else
                    {
                        dataItem.Head = IntArrayHelper.GetCommonHead(dataItem.Head, states);
                        if (dataItem.Head == null)
                        {
                            throw new InternalException("Not found common header");
                        }
                    }
                    break;
            }

            switch (m_tailType)
            {
                case TailType.Common:
                    // Per sub-context, the first states are stored as they are and later ones are
                    // combined with GetCommonTail.
                    if (!dataItem.Tails.TryGetValue(subContext, out int[] buf))
                    {
                        dataItem.Tails.Add(subContext, states);
                    }
                    else
                    {
                        buf = IntArrayHelper.GetCommonTail(buf, states);
                        dataItem.Tails[subContext] = buf;
                    }
                    break;
                case TailType.CommonHead:
                    {
                        // header is common for all operators
                        int[] head = IntArrayHelper.RemoveHead(states, dataItem.Head);
                        // The states minus the head (already updated with this call's states) are
                        // combined with GetCommonHead, keeping the shared start of what follows
                        // the head.
                        if (!dataItem.Tails.TryGetValue(subContext, out buf))
                        {
                            dataItem.Tails.Add(subContext, head);
                        }
                        else
                        {
                            buf = IntArrayHelper.GetCommonHead(buf, head);
                            dataItem.Tails[subContext] = buf;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Call before reporting states anew; otherwise new states are merged into the old head and
        /// tails.
        /// </summary>
        internal void ClearStates()
        {
            m_headers.Clear();
        }

        /// <summary>
        /// Common returns the learned head regardless of states. WithoutTail takes the states minus
        /// the learned tail length for the sub-context: e.g. 6 states and a 2-element tail give the
        /// first 4. Returns null when nothing was learned for the context, no tail exists, or no
        /// element would remain.
        /// </summary>
        internal int[] GetHead(ParserContext context, ParserSubContext subContext, int[] states)
        {
            // remove tail
            if (!m_headers.TryGetValue(context, out DataItem dataItem))
            {
                return null;
            }

            switch (m_headType)
            {
                case HeadType.Common:
                    return dataItem.Head;
                case HeadType.WithoutTail:
                    dataItem.Tails.TryGetValue(subContext, out int[] tailAlternate);

                    if (tailAlternate != null)
                    {
                        int headIndex = states.Length - tailAlternate.Length;
                        if (headIndex > 0)
                        {
                            int[] head = new int[headIndex];
                            System.Array.Copy(states, 0, head, 0, headIndex);
                            return head;
                        }
                    }
                    break;
            }
            return null;
        }

        /// <summary>
        /// Returns null unless a head was learned for the context. Common and CommonHead return the
        /// learned tail for the sub-context, or null if there is none. WithoutHead returns the
        /// states after the head: e.g. 7 states and a 4-element head give elements 4 to 6.
        /// </summary>
        internal int[] GetTail(ParserContext context, ParserSubContext subContext, int[] states)
        {
            if (!m_headers.TryGetValue(context, out DataItem dataItem) || dataItem.Head == null)
            {
                return null;
            }

            dataItem.Tails.TryGetValue(subContext, out int[] tailAlternate);

            switch (m_tailType)
            {
                case TailType.Common:
                case TailType.CommonHead:
                    return tailAlternate;
                case TailType.WithoutHead:
                    int tailIndex = states.Length - dataItem.Head.Length;
                    // A states array no longer than the head yields null rather than an empty
                    // tail.
                    if (tailIndex > 0)
                    {
                        int[] tail = new int[tailIndex];
                        System.Array.Copy(states, dataItem.Head.Length, tail, 0, tailIndex);
                        return tail;
                    }
                    break;
            }

            return null;
        }
        #endregion
    }
}
