using System;
using System.Windows.Forms;

namespace SelsaRen.Common.Editor
{
    /// <summary>
    /// Asks for a line number between 1 and the document's line count.
    /// </summary>
    public class GotoForm : Metro.MetroForm, FastColoredTextBoxNS.Forms.GoToForm
    {
        private readonly Label lblLine;
        private readonly NumericUpDown numLine;
        private readonly Button btnOk;
        private readonly Button btnCancel;
        private uint m_totalLineCount;

        public GotoForm()
        {
            lblLine = new Label { AutoSize = true, Left = 12, Top = 40 };
            numLine = new NumericUpDown { Left = 12, Top = 60, Width = 260, Minimum = 1, Maximum = long.MaxValue };
            btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Width = 75 };
            btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Width = 75 };
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.Add(btnCancel);
            buttons.Controls.Add(btnOk);
            usrBottomBar.Controls.Add(buttons);
            Controls.Add(lblLine);
            Controls.Add(numLine);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            Text = "Go to line";
            ClientSize = new System.Drawing.Size(284, 140);
            StartPosition = FormStartPosition.CenterParent;
        }

        public uint TotalLineCount
        {
            get { return m_totalLineCount; }
            set
            {
                m_totalLineCount = value;
                lblLine.Text = string.Format("Line number (1 - {0}):", value);
            }
        }

        public uint SelectedLineNumber
        {
            get { return (uint)Math.Min(uint.MaxValue, SelectedLineNumberLong); }
            set { SelectedLineNumberLong = value; }
        }

        public long SelectedLineNumberLong
        {
            get { return (long)numLine.Value; }
            set { numLine.Value = Math.Max(numLine.Minimum, value); }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            numLine.Select(0, numLine.Text.Length);
            numLine.Focus();
        }
    }
}
