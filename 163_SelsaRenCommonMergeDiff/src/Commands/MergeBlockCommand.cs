/*
 * Undoable command that merges a block. It takes one side into the output, then inserts the other
 * side's lines after it. Execute runs a UseLeft or UseRight block-side command at the given line
 * number. It builds text from the opposite side of each modified line, moves the caret to the end
 * of the last modified line, and inserts that text through a separate insert command. Undo reverts
 * the side command first and the insert second.
 */
using System.Linq;
using System.Text;
using SelsaRen.Common.MergeDiff.DifferenceReader;
using SelsaRen.Common.MergeDiff.UI;
using SelsaRen.Common.MergeDiff.UI.Classes;
using SelsaRen.Common.MergeDiff.Utils;

namespace SelsaRen.Common.MergeDiff.Commands
{
    internal sealed class MergeBlockCommand : UndoableDelegateCommand
    {
        #region Private fields

        private readonly bool m_leftFirst;
        private readonly ObservableList<IMergeBlock> m_mergeBlocks;
        private UseBlockSideBaseCommandType m_changePanelSideCommand;
        private InsertTextCommandNew m_insertTextCommand;

        #endregion

        #region Ctor

        public MergeBlockCommand(ObservableList<IMergeBlock> blocks, bool leftFirst)
        {
            m_mergeBlocks = blocks;
            m_leftFirst = leftFirst;
        }

        /// <summary>
        /// Binds to the merged viewer's block list as it is at construction time.
        /// </summary>
        public MergeBlockCommand(bool leftFirst)
        {
            m_mergeBlocks = Elements.MergedTextViewerUI.MergeBlocks;
            m_leftFirst = leftFirst;
        }
        #endregion

        public int LineNumber { get; private set; }

        #region Overrides of UndoableDelegateCommand

        public override void Execute(object parameter, bool autoStarted)
        {
            base.Execute(parameter, autoStarted);

            // The parameter must be a boxed int; any other value throws InvalidCastException.
            LineNumber = (int)parameter;

            if (m_leftFirst)
            {
                // A new side command is created on every execution, so undo reverts exactly this
                // run.
                m_changePanelSideCommand = new UseLeftBlockSideCommandType(m_mergeBlocks);
            }
            else
            {
                m_changePanelSideCommand = new UseRightBlockSideCommandType(m_mergeBlocks);
            }
            m_changePanelSideCommand.Execute(parameter);

            // If no line changed, nothing is inserted and the caret does not move, so
            // m_insertTextCommand may remain null.
            if (!m_changePanelSideCommand.ModifiedLines.Any()) { return; }

            StringBuilder insertedText = new StringBuilder();

            foreach (var line in m_changePanelSideCommand.ModifiedLines)
            {
                // A newline comes before each line, so lines "x" and "y" give "\r\nx\r\ny".
                // Inserted at a line end, this becomes new rows below the block.
                insertedText.AppendLine();
                // When left comes first, the right side's text is appended after it, and the other
                // way round.
                insertedText.Append(m_leftFirst? line.RightLine.Text: line.LeftLine.Text);
            }

            var scintilla = Elements.MergedTextViewerUI.ScintillaCtrl;

            var lastModifiedLineIndex = m_changePanelSideCommand.ModifiedLines.Last().Index;
            //Position of the end of line
            scintilla.GotoPosition(TextViewerUI.EndPositionOldManner(scintilla.Lines[lastModifiedLineIndex]));
            // The insert is done through its own command instance, which is kept so undo can
            // revert it.
            m_insertTextCommand = InsertCharCommand.CreateNew();
            m_insertTextCommand.Execute(insertedText.ToString());

            //Position of the start of line
            var firstModifiedLineIndex = m_changePanelSideCommand.ModifiedLines.First().Index;
            // The caret ends at the start of the first modified line.
            scintilla.GotoPosition(scintilla.Lines[firstModifiedLineIndex].Position);
        }

        /// <summary>
        /// Either sub-command may be null if Execute never reached it, so each is checked before
        /// undoing.
        /// </summary>
        protected override void undo()
        {
            base.undo();
            if (null != m_changePanelSideCommand)
            {
                m_changePanelSideCommand.Undo();
            }

            if (null != m_insertTextCommand)
            {
                m_insertTextCommand.Undo();
            }
            

        }
        #endregion
    }
}
