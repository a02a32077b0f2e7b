/*
 * Event data carrying the left and right line lists and the merge blocks of a comparison; each
 * setter copies the incoming items into a list owned by the instance instead of keeping the
 * caller's reference.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.MergeDiff.Utils;

namespace SelsaRen.Common.MergeDiff.DifferenceReader
{
    public class DifferentEventArgs : EventArgs
    {
        private List<ILineWrapper> m_diffsLeft;
        private List<ILineWrapper> m_diffsRight;
        private ObservableList<IMergeBlock> m_mergedBlocks;
        public IList<ILineWrapper> DiffsLeft
        {
            get
            {
                return m_diffsLeft;
            }
            set
            {
                // The getter returns null until the first set. Later sets reuse the same list,
                // clearing and refilling it, so a reference obtained earlier sees the new
                // contents, while later edits to the caller's source do not show here.
                if (m_diffsLeft == null)
                    m_diffsLeft = new List<ILineWrapper>();
                m_diffsLeft.Clear();
                m_diffsLeft.AddRange(value);
            }
        }
        public IList<ILineWrapper> DiffsRight
        {
            get
            {
                return m_diffsRight;
            }
            set
            {
                if (m_diffsRight == null)
                    m_diffsRight = new List<ILineWrapper>();
                m_diffsRight.Clear();
                m_diffsRight.AddRange(value);
            }
        }
        public ObservableList<IMergeBlock> MergedBlocks
        {
            get
            {
                return m_mergedBlocks;
            }
            set
            {
                if (m_mergedBlocks == null)
                    m_mergedBlocks = new ObservableList<IMergeBlock>();
                m_mergedBlocks.Clear();
                m_mergedBlocks.AddRange(value);
            }
        }
    }
}
