using System;
using System.Diagnostics;
using System.Linq;
using SelsaRen.Common.MergeDiff.DifferenceReader;
using SelsaRen.Common.MergeDiff.UI;
using ScintillaNET;

namespace SelsaRen.Common.MergeDiff.Commands
{
    /// <summary>
    /// Remove previous character command.
    /// </summary>
    internal class RemovePreviousCharCommand : DeleteTextCommand
    {
        #region Data members

        /// <summary>
        /// Last executed command used for character deletion.
        /// If we are deleting characters not so fast then we are creating new command for each deleted character
        /// otherwise each deleted character is added to the last executed command. 
        /// We are using this one to be able to restore deleted words one by one (for each undo action )
        /// </summary>
        private static RemovePreviousCharCommand m_LastCommand;

        /// <summary>
        /// The stopwatch used for limiting the delay time between succeeded characters deletion command
        /// </summary>
        protected static Stopwatch m_Stopwatch = new Stopwatch();

        #endregion


        #region Constructors

        /// <summary>
        ///  Creates instance of the <see cref="RemovePreviousCharCommand"/> class
        /// </summary>
        /// <param name="mergedTextUI">Merged text view instance</param>
        private RemovePreviousCharCommand(MergedTextUI mergedTextUI)
            : base(mergedTextUI)
        {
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
            //If we are applying redo we always allow it
            if (IsRedoing)
                return true;
            
            //UI object
            Scintilla textView = m_MergedTextUI.TextViewer.ScintillaCtrl;

            //There is no text to delete because of selection
            if (textView.Selection.Length > 0 || textView.Caret.Position == 0)
                return false;

            // Redo skips this method, so m_StartPos keeps the value left by the last execute.
            m_StartPos = textView.Caret.Position;

            // Only the first deletion in a grouped run sets this, so undo returns the caret to
            // where the run began.
            if (m_InitialCaretPosition == -1)
                m_InitialCaretPosition = m_StartPos;

            // Before a line break the deletion joins lines, skipping null lines that have no
            // visible content.
            if (textView.CharAt(m_StartPos - 1) == '\n')
            {
                // currentLine is the first real line at or after the caret's line; lastLine is the
                // last real line before it.
                ILineWrapper currentLine = m_MergedTextUI.TextViewer.InputLines.FirstOrDefault(l => l.Index >= textView.Lines.FromPosition(m_StartPos).Number && !l.IsNullLine);
                ILineWrapper lastLine = m_MergedTextUI.TextViewer.InputLines.LastOrDefault(l => l.Index < textView.Lines.FromPosition(m_StartPos).Number && !l.IsNullLine);

                // With no real line above there is nothing to join, so backspace at the top does
                // nothing.
                if (lastLine == null)
                    return false;

                if(currentLine != null)
                    m_StartPos = textView.Lines[currentLine.Index].StartPosition;

                // The length runs from the end of the previous real line to the start position, so
                // it covers the line break and any null lines between them.
                m_Length = m_StartPos - textView.Lines[lastLine.Index].EndPosition;
            }
            //Remove one character only
            else
            {
                // Within a line exactly one character is removed.
                m_Length = 1;
            }

            return true;
           }

        /// <summary>
        /// Delete previous character command execution function
        /// </summary>
        protected override void execute(object parameter)
        {
            if (IsRedoing)
            {
                base.execute(parameter);
                return;
            }

            //Reference to the text view control
            Scintilla textView = m_MergedTextUI.TextViewer.ScintillaCtrl;

            Line line = textView.Lines.FromPosition(m_StartPos);

            IMergedLineWrapper lineWrapper = m_MergedTextUI.TextViewer.InputLines[line.Number] as IMergedLineWrapper;

            // Length 1 edits the text; 2 is a single line break; anything larger also crosses null
            // lines.
            if (m_Length == 1)
            {
                m_PreviousLines.Add(lineWrapper);
                // The offset is relative to the line start and one before the caret, because the
                // character before the caret is removed.
                lineWrapper.Text = lineWrapper.Text.Remove(m_StartPos - 1 - line.StartPosition, 1);
            }
            else if (m_Length == 2)
            {
                // A line holding only a line break becomes a null line instead of being merged.
                if(line.Text == Environment.NewLine)
                {
                    m_PreviousLines.Add(lineWrapper);
                    lineWrapper.Text = null;
                }
                else if (line.Previous.Text == Environment.NewLine)
                {
                    lineWrapper = m_MergedTextUI.TextViewer.InputLines[line.Previous.Number] as IMergedLineWrapper;
                    m_PreviousLines.Add(lineWrapper);
                    lineWrapper.Text = null;
                }
                else
                {
                    m_PreviousLines.Add(lineWrapper);

                    string currentLine = lineWrapper.Text;
                    lineWrapper.Text = null;
                    lineWrapper = m_MergedTextUI.TextViewer.InputLines[line.Previous.Number] as IMergedLineWrapper;

                    m_PreviousLines.Add(lineWrapper);
                    // The current line's text is added to the previous line so the two become one.
                    lineWrapper.Text += currentLine;
                }
            }
            else
            {
               // The wrapper at the start of the joined range takes the text of the line at the
               // caret; the lines in between keep their state.
               lineWrapper = m_MergedTextUI.TextViewer.InputLines[textView.Lines.FromPosition(m_StartPos - m_Length).Number] as IMergedLineWrapper;

                m_PreviousLines.Add(lineWrapper);
                IMergedLineWrapper previousLine = lineWrapper;

                lineWrapper = m_MergedTextUI.TextViewer.InputLines[textView.Lines.FromPosition(m_StartPos).Number] as IMergedLineWrapper;
                m_PreviousLines.Add(lineWrapper);

                previousLine.Text += lineWrapper.Text;
                lineWrapper.Text = null;
            }

            // Updating starts at the lowest recorded line, which may be above the caret line.
            m_MergedTextUI.TextViewer.UpdateLines(m_PreviousLines.StartLineNumber, m_PreviousLines.Length);

            //Caret position and new delete text start position
            m_StartPos -= m_Length;

            //Update caret position
            textView.Caret.Goto(m_StartPos);
        }

        #endregion


        #region Public members

        /// <summary>
        /// Static factory for creating new command instance.
        /// If we want to combine new command to previous one then we are returning reference for old command otherwise we are creating new command instance.
        /// </summary>
        /// <param name="mergedTextUI">Merged text view instance</param>
        /// <returns>RemovePreviousCharCommand instance</returns>
        public static RemovePreviousCharCommand CreateNew(MergedTextUI mergedTextUI)
        {
            // A new command starts when the caret moved, the last deletion was over 500 ms ago, or
            // nothing is pending; otherwise the deletion joins the previous undo step.
            if (m_LastCommand == null || !m_Stopwatch.IsRunning ||
                m_Stopwatch.Elapsed.TotalMilliseconds > 500 ||
                mergedTextUI.TextViewer.ScintillaCtrl.Caret.Position != m_LastCommand.m_StartPos)
            {
                m_LastCommand = new RemovePreviousCharCommand(mergedTextUI);
            }

            //Reset and start stopwatch
            m_Stopwatch.Reset();
            // The timer restarts on every call, so the 500 ms window counts from the latest key
            // press, not the first.
            m_Stopwatch.Start();

            return m_LastCommand;
        }


        #endregion

    }
}
