using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace SelsaRen.Common.SourceControl.UI.Controls
{
    /// <summary>
    /// A small window below an option that shows its description and its example; it closes when it loses focus or on Escape.
    /// </summary>
    internal class InfoTip : XtraForm
    {
        public InfoTip(Control ctrl, string description, string example)
        {
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            KeyPreview = true;
            Text = ctrl.Text.Replace("&", "").Replace(":", "");
            var text = new TextBox
            {
                Multiline = true,
                ReadOnly = true,
                ScrollBars = ScrollBars.Both,
                Dock = DockStyle.Fill,
                Font = new Font(FontFamily.GenericMonospace, 9F),
                Text = string.IsNullOrEmpty(description) ? example : description + "\r\n\r\n" + example
            };
            Controls.Add(text);
            Size = new Size(480, 240);
            Location = ctrl.PointToScreen(new Point(0, ctrl.Height));
            Deactivate += (s, e) => Close();
            KeyDown += (s, e) => { if (e.KeyCode == Keys.Escape) Close(); };
        }
    }
}
