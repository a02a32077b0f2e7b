/*
 * Shows message boxes that all carry ProductName. Each public method has an overload without an
 * owner, which passes a null owner. Every call ends in one of two private ShowInternal helpers,
 * which forward to the static MetroMessageInternal.ShowInternal; the UAC variants also pass
 * checkUACNeeded as true. IsBtnActionAllowed treats a button's string Tag as text to show instead
 * of performing the button's action.
 */
using System;
using System.Windows.Forms;
using SelsaRen.Common.UI.Forms;

namespace SelsaRen.Common.UI
{
    /// <summary>
    /// Extension of MessageInternal that can be subclassed for specific addins
    /// It contains what can be called a Style of the Message
    /// </summary>
    public class AddinMessage : MetroMessageInternal
    {
        /// <summary>
        /// Passed with every box shown. It is set by the constructor but can be changed between
        /// calls.
        /// </summary>
        public string ProductName { get; set; }

        public AddinMessage(string productName)
        {
            ProductName = productName;
        }

        public DialogResult Exception(Exception ex)
        {
            return Exception(null, ex);
        }

        public DialogResult Exception(IWin32Window owner, Exception ex)
        {
            // Only ex.Message is shown; the exception type, inner exceptions and stack trace are
            // not.
            return ShowInternal(owner, ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public DialogResult Info(string text)
        {
            return Info(null, text);
        }

        public DialogResult Info(IWin32Window owner, string text)
        {
            return ShowInternal(owner, text, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public DialogResult Message(string text, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return Message(null, text, buttons, icon);
        }

        public DialogResult Message(IWin32Window owner, string text, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return ShowInternal(owner, text, buttons, icon);
        }

        public DialogResult MessageUAC(string text, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageUAC(null, text, buttons, icon);
        }

        public DialogResult MessageUAC(IWin32Window owner, string text, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            // Differs from Message only by passing checkUACNeeded as true.
            return ShowInternal(owner, text, buttons, icon, true);
        }

        /// <summary>
        /// The buttons default to Yes, No and Cancel, and the caller reads the choice from the
        /// returned DialogResult.
        /// </summary>
        public DialogResult Question(string text, MessageBoxButtons buttons = MessageBoxButtons.YesNoCancel)
        {
            return Question(null, text, buttons);
        }

        public DialogResult Question(IWin32Window owner, string text, MessageBoxButtons buttons = MessageBoxButtons.YesNoCancel)
        {
            return ShowInternal(owner, text, buttons, MessageBoxIcon.Question);
        }

        public DialogResult QuestionUAC(string text, MessageBoxButtons buttons = MessageBoxButtons.YesNoCancel)
        {
            return QuestionUAC(null, text, buttons);
        }

        public DialogResult QuestionUAC(IWin32Window owner, string text, MessageBoxButtons buttons = MessageBoxButtons.YesNoCancel)
        {
            return ShowInternal(owner, text, buttons, MessageBoxIcon.Question, true);
        }

        /// <summary>
        /// The buttons default to a single OK.
        /// </summary>
        public DialogResult Warning(string text, MessageBoxButtons buttons = MessageBoxButtons.OK)
        {
            return Warning(null, text, buttons);
        }

        public DialogResult Warning(IWin32Window owner, string text, MessageBoxButtons buttons = MessageBoxButtons.OK)
        {
            return ShowInternal(owner, text, buttons, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Adds ProductName to every forwarded call, so the public methods never pass it
        /// themselves.
        /// </summary>
        private DialogResult ShowInternal(IWin32Window owner, string text, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MetroMessageInternal.ShowInternal(owner, text, ProductName, buttons, icon);
        }
        private DialogResult ShowInternal(IWin32Window owner, string text, MessageBoxButtons buttons, MessageBoxIcon icon, bool checkUACNeeded)
        {
            return MetroMessageInternal.ShowInternal(owner, text, ProductName, buttons, icon, checkUACNeeded);
        }

        /// <summary>
        /// A non-empty string Tag makes this return false and show that text as an info box, e.g.
        /// Tag "Needs a license" shows that text and returns false. No tag, a non-string tag or an
        /// empty string returns true. If the button's top-level control is not a Form, no box is
        /// shown but false is still returned.
        /// </summary>
        public bool IsBtnActionAllowed(Button button)
        {
            if ((button.Tag as string)?.Length > 0)
            {
                if (button.TopLevelControl is Form tlc)
                    Info(tlc, button.Tag as string);
                return false;
            }
            return true;
        }
    }
}
