/*
 * Navigates between merge differences in the currently selected viewer, or in the merged-text
 * viewer when no diff viewer is selected. A single visitor built from
 * TextDifferencesUI.MergeBlocks is shared by both directions and rebuilt when InputLinesChanged is
 * set. With the UseBlocks setting off, each execution steps one line inside the current section
 * before jumping to the neighbouring one. With UseBlocks on, each execution jumps straight to the
 * next or previous section. All UI access goes through the static Elements holder and the
 * configuration singleton.
 */
using SelsaRen.Common.Logging;
using SelsaRen.Common.MergeDiff.Commands;
using SelsaRen.Common.MergeDiff.Configuration;
using SelsaRen.Common.MergeDiff.DifferenceReader;
using SelsaRen.Common.MergeDiff.UI.Classes;
using SelsaRen.Common.UI.Classes;

namespace SelsaRen.Common.MergeDiff.UI
{
    /// <summary>
    /// Find next/prev difference section
    /// </summary>
    public class FindNextPrevDiffSectionMergeViewerCommandType : DelegateCommand
    {
        #region Properties
        public bool MarkSection { get; set; } = true;
        public bool Next { get; set; } = true;
        /// <summary>
        /// Falls back to the merged viewer when the diff UI has no selected viewer; it is evaluated
        /// again on every access.
        /// </summary>
        public TextViewerUI SelectedTextViewer => Elements.TextDifferencesUI.SelectedTextViewer ?? Elements.MergedTextUI.TextViewer;
        #endregion

        #region Fields
        /// <summary>
        /// Holds a BlockDiffVisitor over MergeBlocks rather than a line-based visitor.
        /// </summary>
        private IDiffVisitor m_blockVisitor;
        private IndicatorRange m_lastMarkedRange;
        #endregion

        #region Constructor
        public FindNextPrevDiffSectionMergeViewerCommandType(bool next = true, bool mark = false)
        {
            m_executeMethod = obj => FindNextDiff();
            Next = next;
            MarkSection = mark;
        }
        #endregion Constructor

        #region Public Methods
        public IDiffVisitor GetBlockVisitor(bool update = false)
        {
            if (m_blockVisitor == null || update)
            {
                // Built from MergeBlocks; only UpdateDiffBlocks requests a rebuild.
                m_blockVisitor = new BlockDiffVisitor(Elements.TextDifferencesUI.MergeBlocks);
            }
            return m_blockVisitor;
        }
        #endregion Public Methods

        #region Private Methods
        private int DetectCurrentPosition()
        {
            if (SelectedTextViewer == null)
            {
                Logger.Error("No selected textviewer in DetectCurrentPosition()");
                return 0;
            }
            return SelectedTextViewer.ScintillaCtrl.CurrentLine;
        }

        private void FindNextDiff()
        {
            UpdateDiffBlocks();

            int currentPosition = DetectCurrentPosition();

            IDiffVisitor visitor = GetBlockVisitor();

            if (!Configuration.Configuration.INSTANCE.UseBlocks)
            {
                DiffSection currentDiffBlock = GetCurrentDiffSection(visitor, currentPosition);
                if (currentDiffBlock != null)
                {
                    if (Next)
                    {
                        if (currentPosition < currentDiffBlock.EndLine)
                        {
                            MoveToLine(currentDiffBlock, currentPosition + 1);
                            return;
                        }
                    }
                    else
                    {
                        if (currentPosition > currentDiffBlock.StartLine)
                        {
                            MoveToLine(currentDiffBlock, currentPosition - 1);
                            return;
                        }
                    }
                }
            }

            DiffSection diffBlock = GetNextPrevDiffSection(visitor, currentPosition);
            if (diffBlock != null)
            {
                MoveToLine(diffBlock, !Next && !Configuration.Configuration.INSTANCE.UseBlocks ? diffBlock.EndLine : diffBlock.StartLine);
            }
        }

        private DiffSection GetCurrentDiffSection(IDiffVisitor diffVisitor, int currentLineNumber)
        {
            return diffVisitor.GetCurrentDiffBlock(currentLineNumber);
        }

        private DiffSection GetNextPrevDiffSection(IDiffVisitor diffVisitor, int currentLineNumber)
        {
            if (Next == false)
            {
                return diffVisitor.GetPrevDiffBlock(currentLineNumber);
            }

            return diffVisitor.GetNextDiffBlock(currentLineNumber);
        }

        /// <summary>
        /// Shows from the target line down to the section's end, but the mark always covers the
        /// whole section.
        /// </summary>
        private void MoveToLine(DiffSection diffBlock, int gotoLine)
        {
            SelectedTextViewer.ShowLines(gotoLine, diffBlock.EndLine);
            if (MarkSection)
            {
                m_lastMarkedRange = Classes.Indicators.MarkDiffSection(diffBlock, SelectedTextViewer.ScintillaCtrl, m_lastMarkedRange);
            }
        }

        /// <summary>
        /// Update diff blocks when InputLines content has changed
        /// </summary>
        private void UpdateDiffBlocks()
        {
            // Rebuilds the single visitor, then clears the shared flag.
            if (Elements.TextDifferencesUI.InputLinesChanged)
            {
                GetBlockVisitor(true);
                Elements.TextDifferencesUI.InputLinesChanged = false;
            }
        }
        #endregion Private Methods
    }
}
