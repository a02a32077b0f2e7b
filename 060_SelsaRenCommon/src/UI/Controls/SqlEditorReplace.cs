/*
 * Find-and-replace panel that passes the find text, the replace text and four check-box options to
 * an attached SqlEditor. Each handler shows a message if the find box is empty, does nothing if no
 * editor is attached, and otherwise reports a not-found result. Find and Replace also report
 * reaching the starting point, and Replace all reports how many replacements it made.
 */
using SelsaRen.Common.UI.Forms;
using SelsaRen.Common.UI.Properties;

using System;
using System.Windows.Forms;

namespace SelsaRen.Common.UI.Controls
{
    public partial class SqlEditorReplace : DevExpress.XtraEditors.XtraUserControl
    {
        public SqlEditorReplace()
        {
            InitializeComponent();
            Theming.EnableTextEditContextMenuTheme(this);
            SetIcons();
        }

        /// <summary>
        /// Null until a host assigns it; every handler checks it only after the empty-text check,
        /// so an empty find box still shows its message with no editor attached.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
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
            if (string.IsNullOrEmpty(txtFindR.Text))
            {
                MetroMessage.Info(this, GuiStrings.TextBoxEmpty);
                return;
            }

            if (SqlEditor == null)
            {
                return;
            }

            bool start;
            // found and start are checked separately, so one click can show both the not-found
            // message and the starting-point message.
            bool found = SqlEditor.Find(txtFindR.Text, out start, false, chkMatchCaseR.Checked, chkWholeWordR.Checked, chkWordStartR.Checked, chkUseRegularExpressionsR.Checked);
            if (!found)
            {
                MetroMessage.Info(this, GuiStrings.TextNotFound);
            }

            if (start)
            {
                // Shown over ParentForm, while the other messages in this control use the control
                // itself as owner.
                MetroMessage.Info(ParentForm, GuiStrings.StartingPointReached);
            }
        }

        private void OnReplace(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(txtFindR.Text))
            {
                MetroMessage.Info(this, GuiStrings.TextBoxEmpty);
                return;
            }

            if (SqlEditor == null)
            {
                return;
            }

            bool start;
            bool found = SqlEditor.Replace(txtFindR.Text, txtReplace.Text, out start, false, chkMatchCaseR.Checked, chkWholeWordR.Checked, chkWordStartR.Checked, chkUseRegularExpressionsR.Checked);
            if (!found)
            {
                MetroMessage.Info(this, GuiStrings.TextNotFound);
            }

            if (start)
            {
                MetroMessage.Info(ParentForm, GuiStrings.StartingPointReached);
            }
        }

        private void OnReplaceAll(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(txtFindR.Text))
            {
                MetroMessage.Info(this, GuiStrings.TextBoxEmpty);
                return;
            }

            if (SqlEditor == null)
            {
                return;
            }

            // Unlike Find and Replace, this call passes true in the fourth position.
            var count = SqlEditor.ReplaceAll(txtFindR.Text, txtReplace.Text, true, chkMatchCaseR.Checked, chkWholeWordR.Checked, chkWordStartR.Checked, chkUseRegularExpressionsR.Checked);
            if (count == 0)
            {
                MetroMessage.Info(this, GuiStrings.TextNotFound);
                return;
            }

            // The count is inserted into ReplacedCount by string.Format, for example 3 after three
            // replacements.
            MetroMessage.Info(this, string.Format(GuiStrings.ReplacedCount, count));
        }

        /// <summary>
        /// Wired to both text boxes, so Return in the find box also runs a replace rather than a
        /// find.
        /// </summary>
        private void OnReplaceKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Return)
            {
                return;
            }

            OnReplace(this, EventArgs.Empty);
        }

        private void SetIcons()
        {
        }
    }
}
