using System;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using FastColoredTextBoxNS.Controls;
using FastColoredTextBoxNS.Forms;

namespace SelsaRen.Common.Editor
{
    /// <summary>
    /// Finds text in the editor and replaces the found text, one match at a time.
    /// </summary>
    public class FindReplaceForm : Metro.MetroForm, FastColoredTextBoxNS.Forms.ReplaceForm
    {
        private readonly FindReplaceOptions m_findOptions;
        private readonly TextEditor m_syntaxEditor;
        private readonly ManualResetEvent m_manualResetEvent = new ManualResetEvent(false);
        private readonly TextBox findEditBox;
        private readonly TextBox replaceEditBox;
        private readonly CheckBox matchCaseCheckBox;
        private readonly CheckBox matchWholeWordCheckBox;
        private readonly CheckBox searchUpCheckBox;
        private readonly Button btnFindNext;
        private readonly Button btnReplace;
        private readonly Button btnClose;

        public FindReplaceForm(TextEditor editor, FindReplaceOptions options)
        {
            m_syntaxEditor = editor;
            m_findOptions = options;

            TableLayoutPanel layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, Padding = new Padding(10) };
            layout.Controls.Add(new Label { Text = "Find what:", AutoSize = true });
            findEditBox = new TextBox { Dock = DockStyle.Top };
            layout.Controls.Add(findEditBox);
            layout.Controls.Add(new Label { Text = "Replace with:", AutoSize = true });
            replaceEditBox = new TextBox { Dock = DockStyle.Top };
            layout.Controls.Add(replaceEditBox);
            matchCaseCheckBox = new CheckBox { Text = "Match case", AutoSize = true, Checked = options.MatchCase };
            matchWholeWordCheckBox = new CheckBox { Text = "Match whole word", AutoSize = true, Checked = options.MatchWholeWord };
            searchUpCheckBox = new CheckBox { Text = "Search up", AutoSize = true, Checked = options.SearchUp };
            layout.Controls.Add(matchCaseCheckBox);
            layout.Controls.Add(matchWholeWordCheckBox);
            layout.Controls.Add(searchUpCheckBox);
            Controls.Add(layout);
            layout.BringToFront();

            btnFindNext = new Button { Name = "btnFindNext", Text = "Find next", Width = 80 };
            btnReplace = new Button { Name = "btnReplace", Text = "Replace", Width = 80 };
            btnClose = new Button { Text = "Close", Width = 80, DialogResult = DialogResult.Cancel };
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.LeftToRight, AutoSize = true };
            buttons.Controls.Add(btnFindNext);
            buttons.Controls.Add(btnReplace);
            buttons.Controls.Add(btnClose);
            usrBottomBar.Controls.Add(buttons);

            btnFindNext.Click += (s, e) => FindNext(findEditBox.Text);
            btnReplace.Click += (s, e) => Replace();
            btnClose.Click += (s, e) =>
            {
                m_manualResetEvent.Set();
                Close();
            };
            findEditBox.TextChanged += (s, e) => UpdateButtonState();

            AcceptButton = btnFindNext;
            CancelButton = btnClose;
            Text = "Replace";
            ClientSize = new System.Drawing.Size(360, 260);
            StartPosition = FormStartPosition.CenterScreen;
            UpdateButtonState();
        }

        public string FindText
        {
            get { return findEditBox.Text; }
            set { findEditBox.Text = value; }
        }

        public void SelectAllFindText()
        {
            findEditBox.SelectAll();
        }

        /// <summary>
        /// Searches for p with the form's options on a worker thread; the editor selects the
        /// match.
        /// </summary>
        public void FindNext(string p)
        {
            findEditBox.Text = p;
            UpdateFindReplaceOptions();
            m_manualResetEvent.Reset();
            btnFindNext.Enabled = false;
            btnReplace.Enabled = false;

            Thread thread = new Thread(() =>
            {
                try
                {
                    m_syntaxEditor.Find(m_findOptions, m_manualResetEvent);
                }
                catch (OperationCanceledException ex)
                {
                    Logging.Logger.Exception(ex);
                }

                if (!IsDisposed)
                {
                    BeginInvoke(new Action(UpdateButtonState));
                }
            });
            thread.Start();
        }

        /// <summary>
        /// Replaces the selection when it is a match of the find text, then finds the next one.
        /// </summary>
        private void Replace()
        {
            UpdateFindReplaceOptions();
            string pattern = m_findOptions.FindText;
            if (m_findOptions.SearchType == FindReplaceSearchType.Normal)
            {
                pattern = Regex.Escape(pattern);
            }
            if (m_findOptions.MatchWholeWord)
            {
                pattern = @"\b" + pattern + @"\b";
            }

            EnhancedTextBox document = m_syntaxEditor.Document;
            RegexOptions options = m_findOptions.MatchCase ? RegexOptions.None : RegexOptions.IgnoreCase;
            if (!document.Selection.IsEmpty && Regex.IsMatch(document.Selection.Text, "^" + pattern + "$", options))
            {
                document.InsertText(replaceEditBox.Text);
                m_findOptions.FirstSearch = true;
            }

            FindNext(findEditBox.Text);
        }

        private void UpdateButtonState()
        {
            btnFindNext.Enabled = findEditBox.Text.Length > 0;
            btnReplace.Enabled = btnFindNext.Enabled;
        }

        private void UpdateFindReplaceOptions()
        {
            m_findOptions.FindText = findEditBox.Text;
            m_findOptions.ReplaceText = replaceEditBox.Text;
            m_findOptions.MatchCase = matchCaseCheckBox.Checked;
            m_findOptions.MatchWholeWord = matchWholeWordCheckBox.Checked;
            m_findOptions.SearchUp = searchUpCheckBox.Checked;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            m_findOptions.FirstSearch = true;
            findEditBox.Focus();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            m_manualResetEvent.Set();
            base.OnFormClosing(e);
        }

        void FastColoredTextBoxNS.Forms.ReplaceForm.Show()
        {
            Show();
        }

        DialogResult FastColoredTextBoxNS.Forms.ReplaceForm.ShowDialog()
        {
            return ShowDialog();
        }
    }
}
