/*
 * Creates the insert-character command and groups fast typing into one command instance.
 * canExecute captures the caret position and the text to insert.
 */
using static SelsaRen.Common.MergeDiff.UI.Classes.Elements;
using System;
using System.Diagnostics;

namespace SelsaRen.Common.MergeDiff.Commands
{
    /// <summary>
    /// Used to execute insert char command
    /// </summary>
    internal class InsertCharCommand : InsertTextCommandNew
    {
        protected static Stopwatch s_stopwatch = new Stopwatch();
        private static InsertCharCommand s_lastCommand;

        private InsertCharCommand()
        { }

        /// <summary>
        /// CreateNew
        /// </summary>
        /// <returns></returns>
        public static InsertCharCommand CreateNew()
        {
            // A new instance is made on first use or after a pause of more than 300 ms. The
            // stopwatch restarts on every call, so a steady burst reuses one instance, which
            // CommandsManager records as a single undo step.
            if (s_lastCommand == null || !s_stopwatch.IsRunning || s_stopwatch.Elapsed.TotalMilliseconds > 300)
            {
                s_lastCommand = new InsertCharCommand();
            }
            s_stopwatch.Reset();
            s_stopwatch.Start();

            return s_lastCommand;
        }

        /// <summary>
        /// <see cref="DelegateCommand"/>
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        protected override bool canExecute(object parameter)
        {
            // A redo reuses the position and text captured on the first run.
            if (IsRedoing)
                return true;
            var tmpText = parameter as string;
            if (tmpText == null)
                return false;

            var scintilla = MergedTextViewerUI.ScintillaCtrl;
            m_startPos = scintilla.CurrentPosition;
            m_newText = parameter.ToString();

            // Insertion is refused at or after the final newline. For example, with a text length
            // of 10 and a two-character newline, only positions 0 to 7 pass.
            return (m_startPos < scintilla.TextLength - Environment.NewLine.Length);
        }
    }
}
