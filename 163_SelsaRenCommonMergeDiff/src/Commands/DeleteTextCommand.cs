using System.Windows.Forms;
using SelsaRen.Common.MergeDiff.DifferenceReader;
using SelsaRen.Common.MergeDiff.UI;
using static SelsaRen.Common.MergeDiff.UI.Classes.Enums;
using ScintillaNET;

namespace SelsaRen.Common.MergeDiff.Commands
{
    /// <summary>
    /// Delete text command.
    /// </summary>
    internal class DeleteTextCommand : UndoableDelegateCommand
    {
        #region Data members

        /// <summary>
        /// Store information about previous line states to be able to restore them
        /// </summary>
        protected internal PreviousLinesCollection m_PreviousLines;

        /// <summary>
        /// The text length
        /// </summary>
        protected int m_Length;

        /// <summary>
        /// The deletion starting position. Caret position before command execution
        /// </summary>
        protected int m_StartPos = -1;

        /// <summary>
        /// The caret position before executing command
        /// Useful in the Redo/Undo actions
        /// </summary>
        protected int m_InitialCaretPosition = -1;

        /// <summary>
        /// The merged text UI.
        /// </summary>
        protected readonly MergedTextUI m_MergedTextUI;

        #endregion


        #region Constructors

        /// <summary>
        ///  Creates instance of the <see cref="DeleteTextCommand "/> class
        /// </summary>
        /// <param name="mergedTextUI">Merged text view instance</param>
        public DeleteTextCommand(MergedTextUI mergedTextUI)
        {
            m_MergedTextUI = mergedTextUI;
            m_PreviousLines = new PreviousLinesCollection();
        }

        #endregion


        #region Overridden members

        /// <summary>
        /// Determinates whether the command can be executed
        /// </summary>
        /// <param name="parameter">UI object instance which provides required information</param>
        /// <returns>Information whether the text munipulation can be performed</returns>
        protected override bool canExecute(object parameter)
        {
            //we always allow redoing
            if (IsRedoing)
                return true;

            // Expects an object[] of {start position, length}; anything else is rejected.
            if (!(parameter is object[] ))
                return false;
            
            var param = parameter as object[];

            //We need caret position and number of characters we plan
            if (param.Length != 2 || !(param[0] is int) || !(param[1] is int))
                return false;

            //Text deletion starting point
            m_StartPos = (int)param[0];
            //Text length for deleting
            m_Length = (int)param[1];

            //Position must be non negative
            if (m_StartPos < 0)
                return false;

            // Length must be positive, so zero or negative lengths never reach execute.
            if (m_Length <= 0)
                return false;

            return true;
           }

        /// <summary>
        /// Delete text command execution function
        /// </summary>
        /// <param name="parameter">Parameter is empty here because the deleting length and caret position
        /// should be stored in this class when we are calling canExecute function</param>
        protected override void execute(object parameter)
        {
            // The base call runs first so undo/redo bookkeeping is in place before any line
            // wrapper is changed.
            base.execute(parameter);

            //Store the initial caret position.
            if (m_InitialCaretPosition == -1)
                m_InitialCaretPosition = m_StartPos;

            //Reference to the text view control
            Scintilla textView = m_MergedTextUI.TextViewer.ScintillaCtrl;

            //Redo
            if (IsRedoing)
            {
                // On redo the line states captured on the first run are reapplied instead of
                // recomputing from the control, whose text no longer matches m_StartPos/m_Length.
                m_PreviousLines.UseOutput();
            }
            //Initial execution
            else
            {
                //Line where the selection starts
                Line startLine = textView.Lines.FromPosition(m_StartPos);

                //Line where the selection ends
                Line endLine = textView.Lines.FromPosition(m_StartPos + m_Length);

                //Text which remains after the deletion
                string line = textView.GetRange(startLine.StartPosition, m_StartPos).Text +
                              textView.GetRange(m_StartPos + m_Length, endLine.EndPosition).Text;

                // One entry per line touched by the deleted range; a range spanning two line
                // breaks yields three entries, so three wrappers are changed.
                string[] remainingLines = textView.GetRange(m_StartPos, m_StartPos + m_Length).Text
                    .Split(new string[] {System.Environment.NewLine}, System.StringSplitOptions.None);

                for (int i = 0; i < remainingLines.Length; i++)
                {
                    // Assumes viewer line numbers map one to one onto InputLines indices starting
                    // at startLine.Number.
                    IMergedLineWrapper lineWrapper = m_MergedTextUI.TextViewer.InputLines[startLine.Number + i] as IMergedLineWrapper;

                    // Each wrapper is recorded before it is changed so undo can restore it and
                    // redo can reapply the new state.
                    m_PreviousLines.Add(lineWrapper);
                    // The first line takes the joined remainder; the other touched lines become
                    // null lines rather than being removed, so line indices stay stable.
                    lineWrapper.Text = i == 0 ? line : null;
                }

            }

            // Only the recorded range is redrawn, starting at the first recorded line.
            m_MergedTextUI.TextViewer.UpdateLines(m_PreviousLines.StartLineNumber, m_PreviousLines.Length);

            //Update caret position
            textView.Caret.Goto(m_StartPos);
        }

        /// <summary>
        /// Delete text command undo function
        /// </summary>
        protected override void undo()
        {
            base.undo();

            // Line states are restored before the redraw so UpdateLines sees the original text.
            m_PreviousLines.Restore();

            Scintilla textView = m_MergedTextUI.TextViewer.ScintillaCtrl;

            // The caret returns to where the first execution started, not to the last deletion
            // point.
            m_MergedTextUI.TextViewer.UpdateLines(m_PreviousLines.StartLineNumber, m_PreviousLines.Length);

            //Restore caret position
            textView.Caret.Goto(m_InitialCaretPosition);
        }

        #endregion

    }
}
