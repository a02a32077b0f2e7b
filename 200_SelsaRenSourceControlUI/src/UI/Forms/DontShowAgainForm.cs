// A message with a "show this again" check box (the offline-commit notice; Yes tries to reconnect).
using System.Drawing;
using System.Windows.Forms;

namespace SelsaRen.SourceControlUI.UI.Forms
{
    public class DontShowAgainForm : Form
    {
        private readonly CheckBox m_showAgain = new CheckBox { Text = "Show this message again", Checked = true, AutoSize = true, Dock = DockStyle.Bottom };

        public DontShowAgainForm(string message, bool yesNo, bool showAgain, MessageBoxIcon icon)
        {
            Text = "Source control";
            Size = new Size(420, 180);
            m_showAgain.Checked = showAgain;
            var content = new Panel();
            content.Controls.Add(new Label { Text = message, Dock = DockStyle.Fill });
            content.Controls.Add(m_showAgain);
            if (yesNo)
                DialogLayout.Arrange(this, content, new Button { Text = "Yes", DialogResult = DialogResult.Yes }, new Button { Text = "No", DialogResult = DialogResult.No });
            else
                DialogLayout.Arrange(this, content, new Button { Text = "OK", DialogResult = DialogResult.OK });
        }

        public bool ShowAgain => m_showAgain.Checked;
    }
}
