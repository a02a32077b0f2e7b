// Used by 089's documentation output and quick-action forms: a file name editor whose variables are
// inserted at the caret by a button each; every change of the text asks the owner for its preview, shown below.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SelsaRen.Common.UI.Controls
{
    public class AxVariables : UserControl
    {
        private readonly TextBox m_text = new TextBox();
        private readonly FlowLayoutPanel m_buttons = new FlowLayoutPanel();
        private readonly Label m_preview = new Label();

        public event Func<string, string> OnRenderPreview;

        public AxVariables()
        {
            m_text.Dock = DockStyle.Top;
            m_buttons.Dock = DockStyle.Top;
            m_buttons.AutoSize = true;
            m_preview.Dock = DockStyle.Top;
            m_preview.AutoSize = true;
            Controls.Add(m_preview);
            Controls.Add(m_buttons);
            Controls.Add(m_text);
            m_text.TextChanged += (s, e) => RenderPreview();
        }

        public override string Text
        {
            get { return m_text.Text; }
            set { if (m_text.Text != value) m_text.Text = value; }
        }

        public void SetVariables(List<Variable> variables)
        {
            m_buttons.Controls.Clear();
            foreach (Variable variable in variables)
            {
                Button button = new Button { Text = variable.Title, Image = variable.Image, ImageAlign = ContentAlignment.MiddleLeft, TextImageRelation = TextImageRelation.ImageBeforeText, AutoSize = true, Tag = variable };
                new ToolTip().SetToolTip(button, variable.Tooltip);
                button.Click += (s, e) =>
                {
                    int start = m_text.SelectionStart;
                    m_text.Text = m_text.Text.Insert(start, variable.Value);
                    m_text.SelectionStart = start + variable.Value.Length;
                };
                m_buttons.Controls.Add(button);
            }
        }

        private void RenderPreview()
        {
            Func<string, string> render = OnRenderPreview;
            m_preview.Text = render != null ? render(m_text.Text) : m_text.Text;
        }
    }
}
