/*
 * Offers message box shortcuts for errors, information, questions and warnings, and passes them
 * all to ShowInternal. Each shortcut fixes the icon and gives the buttons a default. Overloads
 * without an owner pass null, so the base class can substitute the top application window. The UAC
 * variants and the optional flag only pass checkUACNeeded through; the MessageBox.Show fallback
 * ignores it, so it matters only when a handler is installed in OnShowMessage.
 */
using System;
using System.Windows.Forms;
using SelsaRen.Common.Misc;

namespace SelsaRen.Common.UI.Forms
{
    public class MetroMessage : MetroMessageInternal
    {
        public static DialogResult Exception(Exception ex)
        {
            return Exception(null, ex);
        }

        /// <summary>
        /// Shows only the exception's Message, with an OK button and an error icon, so the stack
        /// trace and inner exceptions are not shown; a null ex throws NullReferenceException here.
        /// </summary>
        public static DialogResult Exception(IWin32Window owner, Exception ex)
        {
            return ShowInternal(owner, ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }


        public static DialogResult Info(string text)
        {
            return Info(null, text);
        }

        public static DialogResult Info(IWin32Window owner, string text)
        {
            return ShowInternal(owner, text, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static DialogResult Message(string text, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return Message(null, text, buttons, icon);
        }

        public static DialogResult Message(IWin32Window owner, string text, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return ShowInternal(owner, text, buttons, icon);
        }

        /// <summary>
        /// This is the only overload that takes a caption; all the others pass an empty caption,
        /// which ShowInternal replaces with the product name.
        /// </summary>
        public static DialogResult Message(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, bool checkUACNeeded =false)
        {
            return ShowInternal(null, text, caption, buttons, icon,checkUACNeeded);
        }

        public static DialogResult MessageUAC(string text, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageUAC(null, text, buttons, icon);
        }

        public static DialogResult MessageUAC(IWin32Window owner, string text, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return ShowInternal(owner, text, buttons, icon, true);
        }

        /// <summary>
        /// The default is Yes/No/Cancel, so callers must handle DialogResult.Cancel as well as Yes
        /// and No unless they pass other buttons.
        /// </summary>
        public static DialogResult Question(string text, MessageBoxButtons buttons = MessageBoxButtons.YesNoCancel)
        {
            return Question(null, text, buttons);
        }

        public static DialogResult Question(IWin32Window owner, string text,
                                            MessageBoxButtons buttons = MessageBoxButtons.YesNoCancel)
        {
            return ShowInternal(owner, text, buttons, MessageBoxIcon.Question);
        }

        public static DialogResult QuestionUAC(string text, MessageBoxButtons buttons = MessageBoxButtons.YesNoCancel)
        {
            return QuestionUAC(null, text, buttons);
        }

        public static DialogResult QuestionUAC(IWin32Window owner, string text,
                                               MessageBoxButtons buttons = MessageBoxButtons.YesNoCancel)
        {
            return ShowInternal(owner, text, buttons, MessageBoxIcon.Question, true);
        }

        public static DialogResult Warning(string text, MessageBoxButtons buttons = MessageBoxButtons.OK)
        {
            return Warning(null, text, buttons);
        }

        public static DialogResult Warning(IWin32Window owner, string text, MessageBoxButtons buttons = MessageBoxButtons.OK)
        {
            return ShowInternal(owner, text, buttons, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Forwards to the base ShowInternal with an empty caption, so the product name becomes the
        /// title.
        /// </summary>
        private static DialogResult ShowInternal(IWin32Window owner, string text, MessageBoxButtons buttons,
                                                 MessageBoxIcon icon, bool checkUACNeeded = false)
        {
            return ShowInternal(owner, text, "", buttons, icon,checkUACNeeded);
        }


    }
}
