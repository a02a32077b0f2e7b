using System;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Common.UI.Properties;

namespace SelsaRen.Common.UI.Controls
{
    /// <summary>
    /// Find panel of the script editors: the search text, its options, Find next and Clear.
    /// </summary>
    public class SqlEditorFind : DevExpress.XtraEditors.XtraUserControl
    {
        private TableLayoutPanel tlpMain;
        private DevExpress.XtraEditors.TextEdit txtFind;
        private DevExpress.XtraEditors.CheckEdit chkMatchCase;
        private DevExpress.XtraEditors.CheckEdit chkWholeWord;
        private DevExpress.XtraEditors.CheckEdit chkWordStart;
        private DevExpress.XtraEditors.CheckEdit chkUseRegularExpressions;
        private DevExpress.XtraEditors.CheckEdit chkSearchUp;
        private DevExpress.XtraEditors.SimpleButton btnFindNext;
        private DevExpress.XtraEditors.SimpleButton btnClear;

        public SqlEditorFind()
        {
            InitializeComponent();
            Theming.EnableTextEditContextMenuTheme(this);
        }

        /// <summary>
        /// Null until assigned. While null, every handler returns without a message.
        /// </summary>
        [System.ComponentModel.DefaultValue(null)]
        public SqlEditor SqlEditor { get; set; }

        private void OnClear(object sender, EventArgs e)
        {
            if (SqlEditor == null)
            {
                return;
            }

            SqlEditor.ClearFindMarkers();
        }

        private void OnFindNext(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(txtFind.Text))
            {
                MetroMessage.Info(this, GuiStrings.TextBoxEmpty);
                return;
            }

            if (SqlEditor == null)
            {
                return;
            }

            bool start;
            bool found = SqlEditor.Find(txtFind.Text, out start, chkSearchUp.Checked, chkMatchCase.Checked, chkWholeWord.Checked, chkWordStart.Checked, chkUseRegularExpressions.Checked);
            if (!found)
            {
                MetroMessage.Info(this, GuiStrings.TextNotFound);
            }

            if (start)
            {
                MetroMessage.Info(ParentForm, GuiStrings.StartingPointReached);
            }
        }

        private void OnFindKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Return)
            {
                return;
            }

            OnFindNext(this, EventArgs.Empty);
        }

        private void InitializeComponent()
        {
            tlpMain = new TableLayoutPanel();
            txtFind = new DevExpress.XtraEditors.TextEdit();
            chkMatchCase = new DevExpress.XtraEditors.CheckEdit();
            chkWholeWord = new DevExpress.XtraEditors.CheckEdit();
            chkWordStart = new DevExpress.XtraEditors.CheckEdit();
            chkUseRegularExpressions = new DevExpress.XtraEditors.CheckEdit();
            chkSearchUp = new DevExpress.XtraEditors.CheckEdit();
            btnFindNext = new DevExpress.XtraEditors.SimpleButton();
            btnClear = new DevExpress.XtraEditors.SimpleButton();
            tlpMain.SuspendLayout();
            SuspendLayout();

            tlpMain.ColumnCount = 2;
            tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 106F));
            tlpMain.Dock = DockStyle.Fill;
            tlpMain.Name = "tlpMain";
            tlpMain.Padding = new Padding(10, 10, 10, 0);
            tlpMain.Controls.Add(txtFind, 0, 0);
            tlpMain.SetColumnSpan(txtFind, 2);
            tlpMain.Controls.Add(chkMatchCase, 0, 1);
            tlpMain.Controls.Add(chkWholeWord, 0, 2);
            tlpMain.Controls.Add(chkWordStart, 0, 3);
            tlpMain.Controls.Add(chkUseRegularExpressions, 0, 4);
            tlpMain.Controls.Add(chkSearchUp, 0, 5);
            tlpMain.Controls.Add(btnFindNext, 1, 6);
            tlpMain.Controls.Add(btnClear, 1, 7);

            txtFind.Dock = DockStyle.Fill;
            txtFind.Name = "txtFind";
            txtFind.KeyDown += OnFindKeyDown;

            chkMatchCase.Name = "chkMatchCase";
            chkMatchCase.Text = "Match case";
            chkWholeWord.Name = "chkWholeWord";
            chkWholeWord.Text = "Whole word";
            chkWordStart.Name = "chkWordStart";
            chkWordStart.Text = "Word start";
            chkUseRegularExpressions.AutoSize = true;
            chkUseRegularExpressions.Name = "chkUseRegularExpressions";
            chkUseRegularExpressions.Text = "Use regular expressions";
            chkSearchUp.Name = "chkSearchUp";
            chkSearchUp.Text = "Search up";

            btnFindNext.Name = "btnFindNext";
            btnFindNext.Size = new Size(100, 23);
            btnFindNext.Text = "Find next";
            btnFindNext.Click += OnFindNext;
            btnClear.Name = "btnClear";
            btnClear.Size = new Size(100, 23);
            btnClear.Text = "Clear";
            btnClear.Click += OnClear;

            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            Controls.Add(tlpMain);
            Name = "SqlEditorFind";
            Size = new Size(313, 479);
            tlpMain.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
