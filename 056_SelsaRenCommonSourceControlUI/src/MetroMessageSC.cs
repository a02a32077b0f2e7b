// Missing from the first commit: the source-control message box, with the members the built code calls, over the WinForms message box.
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
    }
}
