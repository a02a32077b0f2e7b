using System.Windows.Forms;
using SelsaRen.Common.UI.Forms;

namespace SelsaRen.UnitTest.UI.Mtms
{
    /// <summary>
    /// The Unit Test messages, shown through the common message box
    /// </summary>
    public static class MetroMessagesUnitTest
    {
        public static DialogResult Info(IWin32Window owner, string text)
        {
            return MetroMessage.Info(owner, text);
        }

        public static DialogResult Message(string text, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MetroMessage.Message(null, text, buttons, icon);
        }

        public static DialogResult Question(IWin32Window owner, string text, MessageBoxButtons buttons)
        {
            return MetroMessage.Question(owner, text, buttons);
        }

        public static DialogResult Warning(string text, MessageBoxButtons buttons)
        {
            return MetroMessage.Warning(null, text, buttons);
        }

        public static DialogResult Warning(IWin32Window owner, string text, MessageBoxButtons buttons)
        {
            return MetroMessage.Warning(owner, text, buttons);
        }
    }
}
