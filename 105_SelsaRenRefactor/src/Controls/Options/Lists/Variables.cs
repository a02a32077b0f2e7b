/*
 * Binds the Variables entry of a profile's list options to a single ListsControl. FetchProfile
 * gives the control the ListFormattingOptions stored under ListType.Variables with the common
 * handlers detached, then reattaches them and raises OnSettingsChanged. StoreProfile writes the
 * control's options back under the same key after the base implementation runs.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Common.Formatting;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Formatting.Enums;
using Janus.Windows.UI.StatusBar;
using SelsaRen.Refactor.Controls.Format;
using SelsaRen.Refactor.Enums;
using SelsaRen.Refactor.Properties;

namespace SelsaRen.Refactor.Controls.Options.Lists
{
    public class Variables : RefactorSettingsPanel
    {
        private IContainer components;
        private ListsControl listsControl;

        public Variables()
        {
            InitializeComponent();
            SetupTab();
        }

        protected override void SetToolTipsText()
        {
            // Each of the seven list settings gets its VARIABLES_ tooltip text from
            // FormattingTooltips.
            listsControl.FormatLists.ToolTipText = FormattingTooltips.VARIABLES_FORMAT_VARIABLES;
            listsControl.PlaceListOnNewLine.ToolTipText = FormattingTooltips.VARIABLES_PLACE_VARIABLES_ON_NEW_LINE;
            listsControl.AlignWithKeyword.ToolTipText = FormattingTooltips.VARIABLES_PLACE_VARIABLES_ON_NEW_LINE_ALIGN_WITH_KEYWORDS;
            listsControl.Indent.ToolTipText = FormattingTooltips.VARIABLES_PLACE_VARIABLES_ON_NEW_LINE_INDENT_X_SPACES_TABS;
            listsControl.PlaceEachItemOnANewLine.ToolTipText = FormattingTooltips.VARIABLES_PLACE_EACH_VARIABLES_ON_NEW_LINE;
            listsControl.PlaceCommaAfterEachItem.ToolTipText = FormattingTooltips.VARIABLES_PLACE_EACH_VARIABLES_ON_NEW_LINE_PLACE_COMMA_AFTER_EACH_ROW;
            listsControl.PlaceCommaBeforeEachItem.ToolTipText = FormattingTooltips.VARIABLES_PLACE_EACH_VARIABLES_ON_NEW_LINE_PLACE_COMMA_BEFORE_EACH_ROW;
        }

        public override void FetchProfile(FormattingOptions fo)
        {
            DeAssignCommonEvents();

            this.FormattingOptions = fo;

            // Read here with the indexer and written back in StoreProfile through UpdateOptions
            // with the same ListType.Variables key.
            listsControl.Options = fo.ListOptions[ListType.Variables];

            AssignCommonEvents();
            OnSettingsChanged(new EventArgs());
        }

        public override void StoreProfile(ref FormattingOptions fo)
        {
            base.StoreProfile(ref fo);

            fo.ListOptions.UpdateOptions(ListType.Variables, listsControl.Options);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The list control is docked to the top and starts with options deserialized from the form
        /// resources until FetchProfile supplies the profile's own.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Variables));
            this.listsControl = new ListsControl();
            this.SuspendLayout();
            // 
            // listsControl
            // 
            this.listsControl.BackColor = Color.White;
            this.listsControl.Dock = DockStyle.Top;
            this.listsControl.HeaderText = "Variables";
            this.listsControl.Location = new Point(0, 0);
            this.listsControl.Name = "listsControl";
            this.listsControl.Options = ((ListFormattingOptions)(resources.GetObject("listsControl.Options")));
            this.listsControl.Size = new Size(262, 181);
            this.listsControl.TabIndex = 211;
            // 
            // Variables
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.BackColor = Color.White;
            this.Controls.Add(this.listsControl);
            this.Name = "Variables";
            this.Size = new Size(262, 181);
            this.ResumeLayout(false);
        }
    }
}
