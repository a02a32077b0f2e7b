// The source-control message box, with the members its callers use, over the WinForms message box.
using System;
using System.Windows.Forms;

namespace SelsaRen.Common.SourceControl.UI
{
    public static class MetroMessageSC
    {
        public static DialogResult Exception(Exception exception)
        {
            return MessageBox.Show(exception.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// The skin the add-in's message boxes are drawn with.
        /// </summary>
        public static string ActiveLookAndFeel { get; set; }

        public static DialogResult Info(string text)
        {
            return SelsaRen.Common.UI.Forms.MetroMessage.Info(text);
        }

        public static DialogResult Info(IWin32Window owner, string text)
        {
            return SelsaRen.Common.UI.Forms.MetroMessage.Info(owner, text);
        }

        public static DialogResult Question(string text, MessageBoxButtons buttons = MessageBoxButtons.YesNoCancel)
        {
            return SelsaRen.Common.UI.Forms.MetroMessage.Question(text, buttons);
        }

        public static DialogResult Question(IWin32Window owner, string text, MessageBoxButtons buttons = MessageBoxButtons.YesNoCancel)
        {
            return SelsaRen.Common.UI.Forms.MetroMessage.Question(owner, text, buttons);
        }

        public static DialogResult Warning(string text, MessageBoxButtons buttons = MessageBoxButtons.OK)
        {
            return SelsaRen.Common.UI.Forms.MetroMessage.Warning(text, buttons);
        }

        public static DialogResult Warning(IWin32Window owner, string text, MessageBoxButtons buttons = MessageBoxButtons.OK)
        {
            return SelsaRen.Common.UI.Forms.MetroMessage.Warning(owner, text, buttons);
        }

        public static DialogResult Message(string text, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return SelsaRen.Common.UI.Forms.MetroMessage.Message(null, text, buttons, icon);
        }

        public static DialogResult Message(IWin32Window owner, string text)
        {
            return Message(owner, text, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static DialogResult Message(IWin32Window owner, string text, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return SelsaRen.Common.UI.Forms.MetroMessage.Message(owner, text, buttons, icon);
        }
    }
}
