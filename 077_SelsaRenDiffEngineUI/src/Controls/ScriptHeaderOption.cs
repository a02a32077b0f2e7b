/*
 * Edits a ScriptHeader through check boxes and text boxes: LoadOptions copies its flags and texts
 * into the controls, SaveOptions writes them back, and SetDefault clears the controls. The three
 * item boxes (author, legal, date and time) and the master header box keep each other in step
 * through their change handlers. ValidateOptions rejects a checked item whose text is empty.
 */
using System;
using System.Windows.Forms;
using SelsaRen.Diff.Engine.Options;
using SelsaRen.Common.UI.Forms;

namespace SelsaRen.DiffEngine.UI.Controls
{
    internal partial class ScriptHeaderOption : Option
    {
        #region Constructors and deconstructor

        public ScriptHeaderOption()
        {
            InitializeComponent();

            chkLegal.Text = "Legal:";
            chkAuthor.Text = "Author:";
            IsSSISReportOptions = false;
            edtAuthor.Properties.NullValuePromptShowForEmptyValue = true;
            edtLegal.Properties.NullValuePromptShowForEmptyValue = true;
            edtAuthor.Properties.NullValuePrompt = "Insert Author name";
            edtLegal.Properties.NullValuePrompt = "Insert Legal name";
        }

        public ScriptHeaderOption(ScriptHeader scriptHeader) : this()
        {
            ScriptHeader = scriptHeader;
        }

        #endregion

        #region Properties

        public bool IsSSISReportOptions { get; set; }
        /// <summary>
        /// LoadOptions and SaveOptions read and write this object directly, so it must be set
        /// before either is called.
        /// </summary>
        public ScriptHeader ScriptHeader { get; set; }

        #endregion
        #region Methods

        #region Public

        public override void LoadOptions(bool dontChangeDirty)
        {
            // The master box is set first because its handler overwrites all three item boxes. The
            // item lines that follow then restore each stored flag, and each item change
            // recomputes the master box.
            chkHeader.Checked = ScriptHeader.UseHeader;
            edtAuthor.Text = ScriptHeader.AuthorHeader;
            edtLegal.Text = ScriptHeader.LegalHeader;
            chkDateTime.Checked = ScriptHeader.UseDateTimeHeader;
            chkAuthor.Checked = ScriptHeader.UseAuthorHeader;
            chkLegal.Checked = ScriptHeader.UseLegalHeader;
        }

        public override void SaveOptions()
        {
            ScriptHeader.AuthorHeader = edtAuthor.Text;
            ScriptHeader.LegalHeader = edtLegal.Text;
            // This is derived from the items rather than from chkHeader, because chkHeader can
            // hold no value on a mixed selection. For example, with only Author checked, UseHeader
            // is saved as true.
            ScriptHeader.UseHeader = chkAuthor.Checked || chkLegal.Checked || chkDateTime.Checked;
            ScriptHeader.UseDateTimeHeader = chkDateTime.Checked;
            ScriptHeader.UseAuthorHeader = chkAuthor.Checked;
            ScriptHeader.UseLegalHeader = chkLegal.Checked;
        }
        public override void SetDefault()
        {
            edtAuthor.Text = string.Empty;
            edtLegal.Text = string.Empty;
            // The master box is cleared first, so its handler runs before the items are cleared
            // explicitly.
            chkHeader.Checked = false;
            chkAuthor.Checked = false;
            chkLegal.Checked = false;
            chkDateTime.Checked = false;
        }

        #endregion

        #region Protected

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            axInfoTipDateTime.CreateSuperTip("Date and time", "Add date and time to header");
            axInfoTipHeader.CreateSuperTip("Header", "Add header at beginning of created synchronization script " +
                    "and exported file (HTML and Excel report)");
        }
        #endregion
        internal bool ValidateOptions()
        {
            // Author is checked before Legal, so only one message is shown even when both are
            // empty.
            if (chkAuthor.Checked &&
                string.IsNullOrEmpty(edtAuthor.Text))
            {
                MetroMessage.Info(this, "Specify Author information or uncheck option before proceeding");
                return false;
            }
            else if (chkLegal.Checked &&
                string.IsNullOrEmpty(edtLegal.Text))
            {
                MetroMessage.Info(this, "Specify Legal information or uncheck option before proceeding");
                return false;
            }
            return true;
        }
        #endregion
        #region Event handlers

        private void checkEdit_CheckedChanged(object sender, EventArgs e)
        {
            // The master handler is detached so that setting chkHeader here cannot write back to
            // the items. Without this, unchecking Author while all three are checked would make
            // the master handler clear all three.
            chkHeader.CheckedChanged -= chkHeader_CheckedChanged;

            SetHeaderCheckState();

            chkHeader.CheckedChanged += chkHeader_CheckedChanged;
        }
        private void SetHeaderCheckState()
        {
            if ((chkAuthor.Checked) &&
                (chkLegal.Checked) &&
                (chkDateTime.Checked))
            {
                chkHeader.Checked = true;
            }
            else if ((!chkAuthor.Checked) &&
                (!chkLegal.Checked) &&
                (!chkDateTime.Checked))
            {
                chkHeader.Checked = false;
            }
            else
            {
                // On a mixed selection the value is cleared instead of being set to true or false.
                chkHeader.EditValue = null;
            }
        }
        private void chkHeader_CheckedChanged(object sender, EventArgs e)
        {
            // Only a fully Checked state turns the items on, and any other state turns all three
            // off. Each assignment fires checkEdit_CheckedChanged, which recomputes this box with
            // this handler detached.
            chkAuthor.Checked =
                chkLegal.Checked =
                chkDateTime.Checked =
                (chkHeader.CheckState == CheckState.Checked);
        }

        private void edtLegal_KeyUp(object sender, KeyEventArgs e)
        {
            if (edtLegal.Text.Contains("(c)"))
            {
                // The caret's distance from the end is kept across the replacement. For "ab(c)d"
                // with the caret at 5, tail is 1, and in "ab©d" the caret lands at 3, just after
                // ©.
                int tail = edtLegal.Text.Length - edtLegal.SelectionStart;
                edtLegal.Text = edtLegal.Text.Replace("(c)", "©");
                edtLegal.SelectionStart = Math.Max(0, edtLegal.Text.Length - tail);
            }
        }

        #endregion

    }
}
