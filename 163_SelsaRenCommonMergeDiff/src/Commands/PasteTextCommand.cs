using System;
using System.Linq;
using System.Windows.Forms;
using static SelsaRen.Common.MergeDiff.UI.Classes.Elements;

namespace SelsaRen.Common.MergeDiff.Commands
{
    /// <summary>
    /// Paste text command.
    /// </summary>
    internal class PasteTextCommand : InsertTextCommandNew
    {
        #region Constructors

        /// <summary>
        ///  Creates instance of the <see cref="PasteTextCommand"/> class
        /// </summary>
        public PasteTextCommand()
        {
        }

        #endregion


        #region Overridden members

        /// <summary>
        /// Determinates whether the command can be executed
        /// </summary>
        /// <param name="parameter">Text editor instance</param>
        /// <returns>True - if pasting can be performed, otherwise False</returns>
        protected override bool canExecute(object parameter)
        {
            //New text from clipboard
            m_newText = Clipboard.GetText();

            // An empty clipboard means nothing is pasted.
            if (String.IsNullOrEmpty(m_newText))
                return false;
            
            //Start text position is the caret location
            m_startPos = MergedTextViewerUI.ScintillaCtrl.Caret.Position;

            // Pasting at or after the final line break would put text after it, so the start moves
            // before it.
            if (m_startPos > MergedTextViewerUI.ScintillaCtrl.TextLength - System.Environment.NewLine.Length)
            {
                // The start moves before the final line break.
                m_startPos -= System.Environment.NewLine.Length;
                // A line break is added in front of the pasted text so it still begins on its own
                // line. Example: TextLength 10 with the caret at 10 gives start 8 and the text
                // "\r\n" plus the clipboard text.
                m_newText = System.Environment.NewLine + m_newText;
            }

            return true;
        }

        #endregion
    }
}
