// The shared layout of the add-in's small dialogs (a content area over a row of buttons).
using System.Windows.Forms;

namespace SelsaRen.SourceControlUI.UI.Forms
{
    internal static class DialogLayout
    {
        /// <summary>
        /// Docks the content over a right-aligned button row; the first button accepts, the last cancels.
        /// </summary>
        internal static void Arrange(Form form, Control content, params Button[] buttons)
        {
            var row = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            for (int i = buttons.Length - 1; i >= 0; i--)
                row.Controls.Add(buttons[i]);
            content.Dock = DockStyle.Fill;
            form.Controls.Add(content);
            form.Controls.Add(row);
            form.StartPosition = FormStartPosition.CenterParent;
            form.ShowInTaskbar = false;
            form.MinimizeBox = false;
            if (buttons.Length > 0)
                form.AcceptButton = buttons[0];
            if (buttons.Length > 1)
                form.CancelButton = buttons[buttons.Length - 1];
        }
    }
}
