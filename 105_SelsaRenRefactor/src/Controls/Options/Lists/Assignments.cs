/*
 * Shows and edits how assignment lists are formatted, using a ListsControl for list layout and a
 * ParenthesisContol for parenthesis placement, both docked to the top. FetchProfile copies the
 * Assignments entries of a FormattingOptions into both controls, and StoreProfile writes them back
 * under the same keys, so both methods must keep using ListType.Assignments and
 * ParenthesisTypes.Assignments. Loading happens between DeAssignCommonEvents and
 * AssignCommonEvents and is followed by one settings-changed notification.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Refactor.Controls.Format;
using SelsaRen.Refactor.Properties;
using SelsaRen.Common.Formatting.Formatting.Enums;
using SelsaRen.Common.Formatting.Formatting;
using System.Drawing.Design;

namespace SelsaRen.Refactor.Controls.Options.Lists
{
    public class Assignments : RefactorSettingsPanel
    {
        private System.ComponentModel.IContainer components;
        private ListsControl listsControl;
        private ParenthesisContol parenthesisContol;

        public Assignments()
        {
            // listsControl and parenthesisContol are null until this call creates them, so it must
            // run before SetupTab and before anything else that touches them.
            InitializeComponent();

            SetupTab();
        }

        protected override void SetToolTipsText()
        {
            // Seven list options get tooltip text here, and the parenthesis control gets none.
            listsControl.FormatLists.ToolTipText = FormattingTooltips.DATA_STATEMENTS_EXECUTE_FROMAT_PARAMETER_LIST;
            listsControl.PlaceListOnNewLine.ToolTipText = FormattingTooltips.DATA_STATEMENTS_EXECUTE_PLACE_PARAMETER_LIST_ON_NEW_LINE;
            listsControl.AlignWithKeyword.ToolTipText = FormattingTooltips.DATA_STATEMENTS_EXECUTE_PLACE_PARAMETER_LIST_ALIGN_WITH_KEYWORD;
            listsControl.Indent.ToolTipText = FormattingTooltips.DATA_STATEMENTS_EXECUTE_PLACE_PARAMETER_LIST_INDENT_X_SPACES_TABS;
            listsControl.PlaceEachItemOnANewLine.ToolTipText = FormattingTooltips.DATA_STATEMENTS_EXECUTE_PLACE_EACH_PARAMETER_ON_SEPARATE_LINE;
            listsControl.PlaceCommaAfterEachItem.ToolTipText = FormattingTooltips.DATA_STATEMENTS_EXECUTE_PLACE_EACH_PARAMETER_PLACE_COMMA_AFTER_PARAMETER;
            listsControl.PlaceCommaBeforeEachItem.ToolTipText = FormattingTooltips.DATA_STATEMENTS_EXECUTE_PLACE_EACH_PARAMETER_PLACE_COMMA_BEFORE_PARAMETER;
        }

        public override void FetchProfile(FormattingOptions fo)
        {
            // The new options are assigned while the common events are de-assigned, and the events
            // are reattached only after both controls are filled; a single OnSettingsChanged then
            // reports the load.
            DeAssignCommonEvents();

            FormattingOptions = fo;
            listsControl.Options = fo.ListOptions[ListType.Assignments];
            parenthesisContol.Options = fo.ParenthesisOptions.Get(ParenthesisTypes.Assignments);

            AssignCommonEvents();

            OnSettingsChanged(new EventArgs());
        }

        public override void StoreProfile(ref FormattingOptions fo)
        {
            // The base panel stores its part first, and only then are the Assignments list and
            // parenthesis entries replaced with the controls' current options.
            base.StoreProfile(ref fo);

            fo.ListOptions.UpdateOptions(ListType.Assignments, listsControl.Options);
            fo.ParenthesisOptions.UpdateOptions(ParenthesisTypes.Assignments, parenthesisContol.Options);
        }

        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on an explicit Dispose (disposing true), never
            // from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Assignments));
			this.listsControl = new SelsaRen.Refactor.Controls.Format.ListsControl();
			this.parenthesisContol = new SelsaRen.Refactor.Controls.Format.ParenthesisContol();
			this.SuspendLayout();
			// 
			// listsControl
			// 
			this.listsControl.BackColor = System.Drawing.Color.White;
			this.listsControl.Dock = System.Windows.Forms.DockStyle.Top;
			this.listsControl.HeaderText = "Assignments lists";
			this.listsControl.Location = new System.Drawing.Point(0, 0);
			this.listsControl.Name = "listsControl";
			this.listsControl.Options = ((SelsaRen.Common.Formatting.Formatting.ListFormattingOptions)(resources.GetObject("listsControl.Options")));
			this.listsControl.Size = new System.Drawing.Size(339, 175);
			this.listsControl.TabIndex = 412;
			// 
			// parenthesisContol
			// 
			this.parenthesisContol.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.parenthesisContol.BackColor = System.Drawing.Color.White;
			this.parenthesisContol.Dock = System.Windows.Forms.DockStyle.Top;
			this.parenthesisContol.HeaderText = "Parenthesis placement";
			this.parenthesisContol.Location = new System.Drawing.Point(0, 175);
			this.parenthesisContol.Name = "parenthesisContol";
			this.parenthesisContol.Options = ((SelsaRen.Common.Formatting.Formatting.Formatters.Parenthesis.ParenthesisTypeOptions)(resources.GetObject("parenthesisContol.Options")));
			this.parenthesisContol.ShowCodeOptions = false;
			this.parenthesisContol.ShowHeader = false;
			this.parenthesisContol.Size = new System.Drawing.Size(339, 366);
			this.parenthesisContol.TabIndex = 413;
			// 
			// Assignments
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.parenthesisContol);
			this.Controls.Add(this.listsControl);
			this.Name = "Assignments";
			this.Size = new System.Drawing.Size(339, 446);
			this.ResumeLayout(false);

        }

        #endregion
    }
}
