using System;
using System.Diagnostics;
using System.Linq;
using SelsaRen.Common.MergeDiff.DifferenceReader;
using SelsaRen.Common.MergeDiff.UI;
using ScintillaNET;

namespace SelsaRen.Common.MergeDiff.Commands
{
    /// <summary>
    /// Remove next character command.
    /// </summary>
    internal class RemoveNextCharCommand : DeleteTextCommand
    {
        #region Data members

        /// <summary>
        /// Last executed command used for character deletion.
        /// If we are deleting characters not so fast then we are creating new command for each deleted character
        /// otherwise each deleted character is added to the last executed command. 
        /// We are using this one to be able to restore deleted words one by one (for each undo action )
        /// </summary>
        private static RemoveNextCharCommand m_LastCommand;

        /// <summary>
        /// The stopwatch used for limiting the delay time between succeeded characters deletion command
        /// </summary>
        protected static Stopwatch m_Stopwatch = new Stopwatch();

        #endregion


        #region Constructors

        /// <summary>
        ///  Creates instance of the <see cref="RemoveNextCharCommand"/> class
        /// </summary>
        /// <param name="mergedTextUI">Merged text view instance</param>
        private RemoveNextCharCommand(MergedTextUI mergedTextUI)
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

            //There is no text to delete because of selection or it is end of the text
            if (m_MergedTextUI.TextViewer.ScintillaCtrl.Selection.Length > 0 || textView.Caret.LineNumber >= m_MergedTextUI.TextViewer.InputLines.Count)
                return false;

            // Redo skips this method, so m_StartPos keeps the value from the first run.
            m_StartPos = textView.Caret.Position;

            // Only the first deletion in a grouped run sets this, so undo returns the caret to
            // where the run began.
            if (m_InitialCaretPosition == -1)
                m_InitialCaretPosition = m_StartPos;

            // Line breaks are assumed to start with '\r'; deleting one joins this line with the
            // next real line.
            if (textView.CharAt(m_StartPos) == '\r')
            {
                // currentLine is the first real line after the caret's line; lastLine is the last
                // real line at or before it.
                ILineWrapper currentLine = m_MergedTextUI.TextViewer.InputLines.FirstOrDefault(l => l.Index > textView.Lines.FromPosition(m_StartPos).Number && !l.IsNullLine);
                ILineWrapper lastLine = m_MergedTextUI.TextViewer.InputLines.LastOrDefault(l => l.Index <= textView.Lines.FromPosition(m_StartPos).Number && !l.IsNullLine);

                // With no real line below there is nothing to join, so delete at the end does
                // nothing.
                if (currentLine == null)
                    return false;

                if (lastLine != null)
                    m_StartPos = textView.Lines[lastLine.Index].EndPosition;
                // The length spans from the end of the real line to the start of the next real
                // line, covering any null lines between them.
                m_Length =  textView.Lines[currentLine.Index].StartPosition - m_StartPos;   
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
        /// Delete next character command execution function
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
                // The offset is relative to the line start, at the caret, because the character
                // after the caret is removed.
                lineWrapper.Text = lineWrapper.Text.Remove(m_StartPos - line.StartPosition, 1);
            }
            else if (m_Length == 2)
            {
                // A line holding only a line break becomes a null line instead of being merged.
                if (line.Text == Environment.NewLine)
                {
                    m_PreviousLines.Add(lineWrapper);
                    lineWrapper.Text = null;
                }
                else if (line.Next.Text == Environment.NewLine)
                {
                    lineWrapper = m_MergedTextUI.TextViewer.InputLines[line.Next.Number] as IMergedLineWrapper;
                    m_PreviousLines.Add(lineWrapper);
                    lineWrapper.Text = null;

                }
                else
                {
                    m_PreviousLines.Add(lineWrapper);
                    
                    IMergedLineWrapper currentLineWrapper = lineWrapper;
                    lineWrapper = m_MergedTextUI.TextViewer.InputLines[line.Next.Number] as IMergedLineWrapper;
                    m_PreviousLines.Add(lineWrapper);

                    // The next line's text is added to the current line, which then becomes the
                    // joined line.
                    currentLineWrapper.Text += lineWrapper.Text;
                    lineWrapper.Text = null;
                }
            }
            else
            {
                lineWrapper = m_MergedTextUI.TextViewer.InputLines[textView.Lines.FromPosition(m_StartPos).Number] as IMergedLineWrapper;

                m_PreviousLines.Add(lineWrapper);
                IMergedLineWrapper currentLineWrapper = lineWrapper;

                // The wrapper at the end of the range gives its text to the current line and
                // becomes a null line.
                lineWrapper = m_MergedTextUI.TextViewer.InputLines[textView.Lines.FromPosition(m_StartPos + m_Length).Number] as IMergedLineWrapper;
                m_PreviousLines.Add(lineWrapper);

                currentLineWrapper.Text += lineWrapper.Text;
                lineWrapper.Text = null;
            }

            // Unlike backspace the start position is not moved, so the caret stays in place after
            // deleting forward.
            m_MergedTextUI.TextViewer.UpdateLines(m_PreviousLines.StartLineNumber, m_PreviousLines.Length);

            //Setup caret position
            textView.Caret.Goto(m_StartPos);

        }

        #endregion


        #region Public members

        /// <summary>
        /// Static factory for creating new command instance.
        /// If we want to combine new command to previous one then we are returning reference for old command otherwise we are creating new command instance.
        /// </summary>
        /// <param name="mergedTextUI">Merged text view instance</param>
        /// <returns>RemoveNextCharCommand instance</returns>
        public static RemoveNextCharCommand CreateNew(MergedTextUI mergedTextUI)
        {
            // A new command starts when the caret moved, more than 50000 ms passed, or nothing is
            // pending; otherwise the deletion joins the previous undo step.
            if (m_LastCommand == null || !m_Stopwatch.IsRunning ||
                m_Stopwatch.Elapsed.TotalMilliseconds > 50000 ||
                mergedTextUI.TextViewer.ScintillaCtrl.Caret.Position != m_LastCommand.m_StartPos)
            {
                m_LastCommand = new RemoveNextCharCommand(mergedTextUI);
            }

            //Reset and start stopwatch
            m_Stopwatch.Reset();
            // The timer restarts on every call, so the window counts from the latest key press.
            m_Stopwatch.Start();

            return m_LastCommand;
        }


        #endregion

    }
}
