/*
 * Moves a single text viewer to the next or previous difference block, counted from that viewer's
 * caret line, and can optionally mark the block. Each execution rebuilds the visitor from the
 * viewer's InputLines, asks it for the neighbouring block, shows the block's lines and marks them
 * when MarkSection is set. No focus or side selection is involved.
 */
using SelsaRen.Common.MergeDiff.Commands;
using SelsaRen.Common.MergeDiff.DifferenceReader;
using SelsaRen.Common.UI.Classes;
using ScintillaNET;

namespace SelsaRen.Common.MergeDiff.UI
{
    /// <summary>
    /// Find next/prev difference section
    /// </summary>
    internal class FindNextPrevMergeCommandType : DelegateCommand
    {
        #region Properties
        public bool MarkSection { get; set; } = true;
        public bool Next { get; set; } = true;
        #endregion

        #region Fields
        /// <summary>
        /// Replaced on every execution, so it only carries a visitor from one run for outside
        /// callers of GetBlockVisitor.
        /// </summary>
        private DiffVisitor m_blockVisitor;
        /// <summary>
        /// Last range from MarkDiffSection, passed back on the next marking.
        /// </summary>
        private IndicatorRange m_lastMarkedRange;
        private readonly TextViewerUI m_textViewerUI;
        #endregion

        #region Constructor
        public FindNextPrevMergeCommandType(TextViewerUI textViewerUI, bool next = true, bool mark = false)
        {
            m_textViewerUI = textViewerUI;
            // The command parameter is unused.
            m_executeMethod = obj => FindNextDiff();
            Next = next;
            MarkSection = mark;
        }
        #endregion Constructor

        #region Private Methods
        /// <summary>
        /// The viewer's editor supplies both the caret position and the marking target.
        /// </summary>
        private Scintilla Scintilla => m_textViewerUI.ScintillaCtrl;
        #endregion Private Methods

        #region Public Methods
        public DiffVisitor GetBlockVisitor(bool update = false)
        {
            if (m_blockVisitor == null || update)
            {
                // Built from the viewer's current InputLines.
                m_blockVisitor = new DiffVisitor(m_textViewerUI.InputLines);
            }
            return m_blockVisitor;
        }
        #endregion Public Methods

        #region Private Methods
        private int DetectCurrentPosition()
        {
            // Always this viewer's caret line, whichever control has focus.
            return Scintilla.CurrentLine;
        }

        private void FindNextDiff()
        {
            UpdateDiffBlocks();

            int currentPosition = DetectCurrentPosition();

            IDiffVisitor visitor = GetVisitor();

            // A null section ends the run with no scrolling or marking.
            DiffSection diffBlock = GetNextPrevDiffSection(visitor, currentPosition);
            if (diffBlock == null)
            {
                return;
            }

            m_textViewerUI.ShowLines(diffBlock.StartLine, diffBlock.EndLine);
            if (MarkSection)
            {
                m_lastMarkedRange = Classes.Indicators.MarkDiffSection(diffBlock, Scintilla, m_lastMarkedRange);
            }
        }

        private DiffSection GetNextPrevDiffSection(IDiffVisitor diffVisitor, int currentLineNumber)
        {
            if (Next == false)
            {
                return diffVisitor.GetPrevDiffBlock(currentLineNumber);
            }

            return diffVisitor.GetNextDiffBlock(currentLineNumber);
        }

        private IDiffVisitor GetVisitor()
        {
            return GetBlockVisitor();
        }

        /// <summary>
        /// Unconditional, with no changed-flag check, so each search sees the latest InputLines.
        /// </summary>
        private void UpdateDiffBlocks()
        {
            GetBlockVisitor(update: true);
        }
        #endregion Private Methods
    }
}
