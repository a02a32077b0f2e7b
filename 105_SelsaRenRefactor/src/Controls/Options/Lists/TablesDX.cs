/*
 * Provides an options tab for table lists (ListType.Tables) that hosts one ListsControlDX inside a
 * DevExpress LayoutControl. The constructor builds the layout and then assigns the info tips, so
 * listsControl must exist before SetToolTipsText runs. LoadOptions detaches the base tab's common
 * events from the list control's first child, assigns the Tables options, reattaches the events
 * and raises OnSettingsChanged once. SaveOptions writes the edited options back into the given
 * FormattingOptions under the same Tables key.
 */
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Refactor.Controls.Format;
using SelsaRen.Refactor.Properties;
using DevExpress.XtraLayout;
using System;
using System.Windows.Forms;

namespace SelsaRen.Refactor.Controls.Options.Lists
{
    /// <summary>
    /// Tables user control
    /// </summary>
    public class TablesDX : OptionsTab
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Root layout host docked to fill the tab; layoutControlGroup1 is its root group and
        /// places the list control.
        /// </summary>
        private LayoutControl TablesDXlayoutControl1ConvertedLayout;
        private LayoutControlGroup layoutControlGroup1;
        private ListsControlDX listsControl;
        private LayoutControlItem layoutControlItem1;
        /// <summary>
        /// Fills x 302 to 409 to the right of the list item, so the two items span the full
        /// 409-pixel group width.
        /// </summary>
        private EmptySpaceItem emptySpaceItem1;

        /// <summary>
        /// Gets the formatting options.
        /// </summary>
        /// <value> The formatting options.</value>
        private FormattingOptions FormattingOptions
        {
            get { return new FormattingOptions(); }
            set { }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TablesDX"/> class.
        /// </summary>
        public TablesDX()
        {
            // InitializeComponent must run first, because SetToolTipsText dereferences
            // listsControl and its info-tip members.
            InitializeComponent();

            //Initialize tool tip
            SetToolTipsText();
        }

        /// <summary>
        /// Load tool tip texts.
        /// </summary>
        protected void SetToolTipsText()
        {
            // Each info tip of the list control gets its text from the FormattingTooltips resource
            // class, one SetTooltip call per tip.
            listsControl.FormatListsInfoTip.SetTooltip(null, FormattingTooltips.DATA_STATEMENTS_FROM_LIST);
            listsControl.PlaceListOnNewLineInfoTip.SetTooltip(null, FormattingTooltips.DATA_STATEMENTS_FROM_PLACE_ITEM_LIST_ON_NEW_LINE);
            listsControl.AlignWithKeywordInfoTip.SetTooltip(null, FormattingTooltips.DATA_STATEMENTS_FROM_PLACE_ITEM_LIST_ALIGN_WITH_KEYWORD);
            listsControl.IndentInfoTip.SetTooltip(null, FormattingTooltips.DATA_STATEMENTS_FROM_PLACE_ITEM_LIST_INDENT_X_SPACES_TABS);
            listsControl.PlaceEachItemOnANewLineInfoTip.SetTooltip(null, FormattingTooltips.DATA_STATEMENTS_FROM_PLACE_EACH_ITEM_ON_SEPARATE_LINE);
            listsControl.PlaceCommaAfterEachItemInfoTip.SetTooltip(null, FormattingTooltips.DATA_STATEMENTS_FROM_PLACE_EACH_ITEM_PLACE_COMMA_AFTER_ITEM);
            listsControl.PlaceCommaBeforeEachItemInfoTip.SetTooltip(null, FormattingTooltips.DATA_STATEMENTS_FROM_PLACE_EACH_ITEM_PLACE_COMMA_BEFORE_ITEM);
            listsControl.DoNotIndentCommaInfoTip.SetTooltip(null, FormattingTooltips.DATA_STATEMENTS_PLACE_EACH_COLUMN_DO_NOT_INDENT_COMMA);
        }

        /// <summary>
        /// Loads options.
        /// </summary>
        /// <param name="fo">The Formatting options.</param>
        public void LoadOptions(FormattingOptions fo)
        {
            //Remove events
            DeAssignCommonEvents(listsControl.Controls[0]);

            //Load options
            FormattingOptions = fo;

            #region List options

            //List
            listsControl.Options = fo.ListOptions[Enums.ListType.Tables];

            #endregion

            //Add events
            AssignCommonEvents(listsControl.Controls[0]);

            //On settings changed
            OnSettingsChanged(new System.EventArgs());
        }

        /// <summary>
        /// Saves options.
        /// </summary>
        /// <param name="fo">The Formatting options.</param>
        public void SaveOptions(ref FormattingOptions fo)
        {
            // fo is changed through its ListOptions and never reassigned, even though it is passed
            // by ref.
            fo.ListOptions.UpdateOptions(Enums.ListType.Tables, listsControl.Options);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent creates the container here, so a disposing call releases it
            // before the base control is disposed.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The list item at (0,0) is 302x237, and the empty space item takes the remaining 107
        /// pixels, matching the 409x237 group and tab size. BeginInit/EndInit and
        /// Suspend/ResumeLayout bracket the setup so it is applied in one pass.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TablesDX));
            TablesDXlayoutControl1ConvertedLayout = new LayoutControl();
            listsControl = new ListsControlDX();
            layoutControlGroup1 = new LayoutControlGroup();
            layoutControlItem1 = new LayoutControlItem();
            emptySpaceItem1 = new EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)TablesDXlayoutControl1ConvertedLayout).BeginInit();
            TablesDXlayoutControl1ConvertedLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem1).BeginInit();
            SuspendLayout();
            // 
            // TablesDXlayoutControl1ConvertedLayout
            // 
            TablesDXlayoutControl1ConvertedLayout.Controls.Add(listsControl);
            TablesDXlayoutControl1ConvertedLayout.AllowCustomization = false;
            TablesDXlayoutControl1ConvertedLayout.Dock = DockStyle.Fill;
            TablesDXlayoutControl1ConvertedLayout.Location = new System.Drawing.Point(0, 0);
            TablesDXlayoutControl1ConvertedLayout.Name = "TablesDXlayoutControl1ConvertedLayout";
            TablesDXlayoutControl1ConvertedLayout.OptionsView.UseParentAutoScaleFactor = true;
            TablesDXlayoutControl1ConvertedLayout.Root = layoutControlGroup1;
            TablesDXlayoutControl1ConvertedLayout.Size = new System.Drawing.Size(409, 237);
            TablesDXlayoutControl1ConvertedLayout.TabIndex = 1;
            // 
            // listsControl
            // 
            listsControl.HeaderText = "Table lists";
            listsControl.Location = new System.Drawing.Point(2, 2);
            listsControl.Margin = new Padding(3, 4, 3, 4);
            listsControl.Name = "listsControl";
            listsControl.Size = new System.Drawing.Size(298, 233);
            listsControl.TabIndex = 4;
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] { layoutControlItem1, emptySpaceItem1 });
            layoutControlGroup1.Name = "layoutControlGroup1";
            layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            layoutControlGroup1.Size = new System.Drawing.Size(409, 237);
            layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = listsControl;
            layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Size = new System.Drawing.Size(302, 237);
            layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem1.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            emptySpaceItem1.AllowHotTrack = false;
            emptySpaceItem1.Location = new System.Drawing.Point(302, 0);
            emptySpaceItem1.Name = "emptySpaceItem1";
            emptySpaceItem1.Size = new System.Drawing.Size(107, 237);
            emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // TablesDX
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            Controls.Add(TablesDXlayoutControl1ConvertedLayout);
            Name = "TablesDX";
            Size = new System.Drawing.Size(409, 237);
            ((System.ComponentModel.ISupportInitialize)TablesDXlayoutControl1ConvertedLayout).EndInit();
            TablesDXlayoutControl1ConvertedLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem1).EndInit();
            ResumeLayout(false);
        }
    }
}
