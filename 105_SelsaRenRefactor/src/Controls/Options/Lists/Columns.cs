/*
 * Shows and edits how column lists are formatted, pairing a ListsControl with a ParenthesisContol
 * whose header and code options are hidden. FetchProfile fills both controls from the Columns
 * entries of a FormattingOptions, and StoreProfile writes them back under ListType.Columns and
 * ParenthesisTypes.Columns. The controls are filled between DeAssignCommonEvents and
 * AssignCommonEvents, and one settings-changed notification follows.
 */
using SelsaRen.Refactor.Controls.Format;
using SelsaRen.Refactor.Properties;
using SelsaRen.Common.Formatting.Formatting.Enums;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using SelsaRen.Common.Formatting.Formatting;
using System.Drawing.Design;
using System.Drawing;

namespace SelsaRen.Refactor.Controls.Options.Lists
{
    public class Columns : RefactorSettingsPanel
    {
        private IContainer components;
        private ListsControl listsControl;
        private ParenthesisContol parenthesisContol;

        public Columns()
        {
            // Both child controls stay null until this call creates them, so it runs before
            // SetupTab.
            InitializeComponent();

            SetupTab();
        }

        protected override void SetToolTipsText()
        {
            // Eight list options get tooltip text here, including DoNotIndentComma, which the
            // assignments panel leaves without one.
            listsControl.FormatLists.ToolTipText = FormattingTooltips.DATA_STATEMENTS_FORMAT_COLUMN_LIST;
            listsControl.PlaceListOnNewLine.ToolTipText = FormattingTooltips.DATA_STATEMENTS_PLACE_COLUMN_LIST_ON_NEW_LINE;
            listsControl.AlignWithKeyword.ToolTipText = FormattingTooltips.DATA_STATEMENTS_PLACE_COLUMN_LIST_ALIGN_WITH_KEYWORD;
            listsControl.Indent.ToolTipText = FormattingTooltips.DATA_STATEMENTS_PLACE_COLUMN_LIST_INDENT_X_SPACES_TABS;
            listsControl.PlaceEachItemOnANewLine.ToolTipText = FormattingTooltips.DATA_STATEMENTS_PLACE_EACH_COLUMN_ON_SEPARATE_LINE;
            listsControl.PlaceCommaAfterEachItem.ToolTipText = FormattingTooltips.DATA_STATEMENTS_PLACE_EACH_COLUMN_PLACE_COMMA_AFTER_COLUMN_NAMES;
            listsControl.PlaceCommaBeforeEachItem.ToolTipText = FormattingTooltips.DATA_STATEMENTS_PLACE_EACH_COLUMN_PLACE_COMMA_BEFORE_COLUMN_NAMES;
            listsControl.DoNotIndentComma.ToolTipText = FormattingTooltips.DATA_STATEMENTS_PLACE_EACH_COLUMN_DO_NOT_INDENT_COMMA;
        }

        public override void FetchProfile(FormattingOptions fo)
        {
            // Both Options values are replaced while the common events are de-assigned, and the
            // events return only after both are set; OnSettingsChanged then fires once for the
            // whole load.
            DeAssignCommonEvents();

            FormattingOptions = fo;
            parenthesisContol.Options = fo.ParenthesisOptions.Get(ParenthesisTypes.Columns);
            listsControl.Options = fo.ListOptions[ListType.Columns];

            AssignCommonEvents();

            OnSettingsChanged(new EventArgs());
        }

        public override void StoreProfile(ref FormattingOptions fo)
        {
            // Base state is stored first, and then the Columns list and parenthesis entries are
            // replaced with what the controls currently hold.
            base.StoreProfile(ref fo);

            fo.ListOptions.UpdateOptions(ListType.Columns, listsControl.Options);
            fo.ParenthesisOptions.UpdateOptions(ParenthesisTypes.Columns, parenthesisContol.Options);
        }

        protected override void Dispose(bool disposing)
        {
            // components is disposed only when disposing is true and the container was created;
            // base.Dispose handles the rest.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Columns));
            this.listsControl = new SelsaRen.Refactor.Controls.Format.ListsControl();
            this.parenthesisContol = new SelsaRen.Refactor.Controls.Format.ParenthesisContol();
            this.SuspendLayout();
            // 
            // listsControl
            // 
            this.listsControl.BackColor = System.Drawing.Color.White;
            this.listsControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.listsControl.HeaderText = "Column lists";
            this.listsControl.Location = new System.Drawing.Point(0, 0);
            this.listsControl.Name = "listsControl";
            this.listsControl.Options = ((SelsaRen.Common.Formatting.Formatting.ListFormattingOptions)(resources.GetObject("listsControl.Options")));
            this.listsControl.Size = new System.Drawing.Size(330, 175);
            this.listsControl.TabIndex = 409;
            // 
            // parenthesisContol
            // 
            this.parenthesisContol.AutoSize = true;
            this.parenthesisContol.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.parenthesisContol.BackColor = System.Drawing.Color.White;
            this.parenthesisContol.Dock = System.Windows.Forms.DockStyle.Top;
            this.parenthesisContol.HeaderText = "Column and value lists";
            this.parenthesisContol.Location = new System.Drawing.Point(0, 175);
            this.parenthesisContol.Name = "parenthesisContol";
            this.parenthesisContol.Options = ((SelsaRen.Common.Formatting.Formatting.Formatters.Parenthesis.ParenthesisTypeOptions)(resources.GetObject("parenthesisContol.Options")));
            this.parenthesisContol.Padding = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.parenthesisContol.ShowCodeOptions = false;
            this.parenthesisContol.ShowHeader = false;
            this.parenthesisContol.Size = new System.Drawing.Size(330, 272);
            this.parenthesisContol.TabIndex = 410;
            // 
            // Columns
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.parenthesisContol);
            this.Controls.Add(this.listsControl);
            this.Name = "Columns";
            this.Size = new System.Drawing.Size(330, 448);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
