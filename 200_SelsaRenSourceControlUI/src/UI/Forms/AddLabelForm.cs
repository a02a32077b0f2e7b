// The dialog that labels the item's latest version (OK puts the label on the item; a Git repository names it a tag).
using System;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.SourceControl.SC.Interfaces;

namespace SelsaRen.SourceControlUI.UI.Forms
{
    public class AddLabelForm : Form
    {
        private readonly ISCItem m_item;
        private readonly TextBox m_label = new TextBox();
        private readonly TextBox m_comment = new TextBox { Multiline = true, Height = 60 };

        public AddLabelForm(ISCItem item, bool isGrafted)
        {
            m_item = item;
            Text = isGrafted ? "Add tag" : "Add label";
            Size = new Size(420, 240);
            var content = new TableLayoutPanel { ColumnCount = 2 };
            content.Controls.Add(new Label { Text = isGrafted ? "Tag" : "Label", AutoSize = true });
            content.Controls.Add(m_label);
            content.Controls.Add(new Label { Text = "Comment", AutoSize = true });
            content.Controls.Add(m_comment);
            m_label.Width = m_comment.Width = 280;
            var ok = new Button { Text = "OK" };
            ok.Click += OkClick;
            DialogLayout.Arrange(this, content, ok, new Button { Text = "Cancel", DialogResult = DialogResult.Cancel });
        }

        private void OkClick(object sender, EventArgs e)
        {
            if (m_label.Text.Trim().Length == 0)
                return;
            m_item.AddLabel(m_label.Text.Trim(), m_comment.Text);
            DialogResult = DialogResult.OK;
        }
    }
}
