/*
 * Moves the left or right diff editor to the next or previous difference block, counted from the
 * caret line of whichever editor is focused, and can optionally mark that block. Running the
 * command calls FindNextDiff. It first rebuilds the cached visitors if the shared
 * InputLinesChanged flag on TextDifferencesUI is set. It then reads the caret line, picks the
 * visitor for the same side and asks it for the neighbouring section. A found section is shown in
 * that side's viewer and, when MarkSection is set, marked in that side's editor. One visitor per
 * side is created on first use and kept until the flag triggers a rebuild.
 */
using SelsaRen.Common.MergeDiff.Commands;
using SelsaRen.Common.MergeDiff.DifferenceReader;
using SelsaRen.Common.UI.Classes;
using ScintillaNET;

namespace SelsaRen.Common.MergeDiff.UI
{
    /// <summary>
    /// Find next/prev difference block
    /// </summary>
    public class FindNextPrevDiffBlockCommandType : DelegateCommand
    {
        #region Properties
        /// <summary>
        /// When true, a found block is also marked; the constructor replaces this true default with
        /// its mark argument, which defaults to false.
        /// </summary>
        public bool MarkSection { get; set; } = true;
        /// <summary>
        /// True searches forward with GetNextDiffBlock, false backward with GetPrevDiffBlock.
        /// </summary>
        public bool Next { get; set; } = true;
        #endregion

        #region Fields
        /// <summary>
        /// Range returned by the last MarkDiffSection call, passed back into the next call; null
        /// until something has been marked.
        /// </summary>
        private IndicatorRange m_lastMarkedRange;
        /// <summary>
        /// Cached visitors over each viewer's InputLines; created on first request and replaced
        /// only when an update is requested.
        /// </summary>
        private DiffVisitor m_leftBlockVisitor;
        private DiffVisitor m_rightBlockVisitor;
        private readonly TextDifferencesUI m_textDifferencesUI;
        #endregion

        #region Constructor
        public FindNextPrevDiffBlockCommandType(TextDifferencesUI textDifferencesUI, bool next = true, bool mark = false)
        {
            m_textDifferencesUI = textDifferencesUI;
            // The command parameter is ignored; every execution runs the same search.
            m_executeMethod = obj => FindNextDiff();
            Next = next;
            MarkSection = mark;
        }
        #endregion Constructor

        #region Private Methods
        private Scintilla LeftScintilla => m_textDifferencesUI.LeftScintilla;
        private Scintilla RightScintilla => m_textDifferencesUI.RightScintilla;
        #endregion Private Methods

        #region Public Methods
        public DiffVisitor GetLeftBlockVisitor(bool update = false)
        {
            // Rebuilds when there is no cache yet or update is true; for example, a first
            // GetLeftBlockVisitor() call builds one, and later calls return that same instance
            // until UpdateDiffBlocks passes true.
            if (m_leftBlockVisitor == null || update)
            {
                m_leftBlockVisitor = new DiffVisitor(m_textDifferencesUI.LeftTextViewer.InputLines);
            }
            return m_leftBlockVisitor;
        }

        public DiffVisitor GetRightBlockVisitor(bool update = false)
        {
            if (m_rightBlockVisitor == null || update)
            {
                m_rightBlockVisitor = new DiffVisitor(m_textDifferencesUI.RightTextViewer.InputLines);
            }
            return m_rightBlockVisitor;
        }
        #endregion Public Methods

        #region Private Methods
        /// <summary>
        /// Uses the Scintilla caret line index; any selection other than the left editor, including
        /// none, falls through to the right editor.
        /// </summary>
        private int DetectCurrentPosition()
        {
            //If the currently focused TextViewer belongs to the left one
            if (m_textDifferencesUI.SelectedScintilla == m_textDifferencesUI.LeftScintilla)
            {
                return LeftScintilla.CurrentLine;
            }
            return RightScintilla.CurrentLine;
        }

        private void FindNextDiff()
        {
            // Must run before GetVisitor so the visitor searched reflects the current InputLines.
            UpdateDiffBlocks();

            int currentPosition = DetectCurrentPosition();

            IDiffVisitor visitor = GetVisitor();

            // A null result means there is no block in that direction, so nothing is scrolled or
            // marked.
            DiffSection diffBlock = GetNextPrevDiffSection(visitor, currentPosition);
            if (diffBlock == null)
            {
                return;
            }

            // Uses the viewer on the same side the visitor was taken from so
            // the line numbers match.
            bool left = m_textDifferencesUI.SelectedScintilla == m_textDifferencesUI.LeftScintilla;
            (left ? m_textDifferencesUI.LeftTextViewer : m_textDifferencesUI.RightTextViewer).ShowLines(diffBlock.StartLine, diffBlock.EndLine);
            // Marks in the same editor whose lines were just shown, keeping the returned range for
            // the next call.
            if (MarkSection)
            {
                m_lastMarkedRange = Classes.Indicators.MarkDiffSection(diffBlock, left ? LeftScintilla : RightScintilla, m_lastMarkedRange);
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

        /// <summary>
        /// Applies the same left test as DetectCurrentPosition, so the caret line and the visitor
        /// refer to the same text.
        /// </summary>
        private IDiffVisitor GetVisitor()
        {
            if (m_textDifferencesUI.SelectedScintilla == m_textDifferencesUI.LeftScintilla)
            {
                return GetLeftBlockVisitor(false);
            }
            return GetRightBlockVisitor(false);
        }

        /// <summary>
        /// Update diff blocks when InputLines content has changed
        /// </summary>
        private void UpdateDiffBlocks()
        {
            // Both sides are rebuilt before the flag is cleared, so later executions reuse the
            // cache until the flag is set again.
            if (m_textDifferencesUI.InputLinesChanged)
            {
                GetRightBlockVisitor(true);
                GetLeftBlockVisitor(true);
                m_textDifferencesUI.InputLinesChanged = false;
            }
        }
        #endregion Private Methods
    }
}
