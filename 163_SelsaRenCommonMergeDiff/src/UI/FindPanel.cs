using System;
using System.Windows.Forms;
using SelsaRen.Common.MergeDiff.UI.Classes;
using ScintillaNET;

namespace SelsaRen.Common.MergeDiff.UI
{
    /// <summary>
    /// Find bar under the viewers: finds the next occurrence of its text in the selected viewer (the left one when
    /// none is selected). It shows while finding is enabled in the settings.
    /// </summary>
    public class FindPanel : UserControlBase
    {
        private TextBox txtFind;
        private Button btnFindNext;

        public FindPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows or hides the bar from the settings.
        /// </summary>
        public void UpdateUI()
        {
            Visible = ConfigInstance.FindEnabled;
        }

        /// <summary>
        /// Selects the next occurrence after the caret, from the top when there is none after it.
        /// </summary>
        public bool FindNext(string text)
        {
            if (string.IsNullOrEmpty(text) || !Elements.IsInitialized)
            {
                return false;
            }

            Scintilla scintilla = Elements.TextDifferencesUI.SelectedScintilla ?? Elements.TextDifferencesUI.LeftScintilla;
            int start = scintilla.Selection.End;
            int found = scintilla.Text.IndexOf(text, start, StringComparison.CurrentCultureIgnoreCase);
            if (found < 0)
            {
                found = scintilla.Text.IndexOf(text, 0, StringComparison.CurrentCultureIgnoreCase);
            }

            if (found < 0)
            {
                return false;
            }

            scintilla.GotoPosition(found);
            scintilla.Select(scintilla.SelectionStart, text.Length);
            return true;
        }

        private void btnFindNext_Click(object sender, EventArgs e)
        {
            FindNext(txtFind.Text);
        }

        private void txtFind_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                FindNext(txtFind.Text);
                e.Handled = true;
            }
        }

        private void InitializeComponent()
        {
            this.txtFind = new TextBox();
            this.btnFindNext = new Button();
            this.SuspendLayout();
            // 
            // txtFind
            // 
            this.txtFind.Dock = DockStyle.Fill;
            this.txtFind.Name = "txtFind";
            this.txtFind.KeyDown += new KeyEventHandler(this.txtFind_KeyDown);
            // 
            // btnFindNext
            // 
            this.btnFindNext.Dock = DockStyle.Right;
            this.btnFindNext.Name = "btnFindNext";
            this.btnFindNext.Text = "Find next";
            this.btnFindNext.Click += new EventHandler(this.btnFindNext_Click);
            // 
            // FindPanel
            // 
            this.Controls.Add(this.txtFind);
            this.Controls.Add(this.btnFindNext);
            this.Name = "FindPanel";
            this.ResumeLayout(false);
        }
    }
}
