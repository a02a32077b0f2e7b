/*
 * Provides an options tab for parameter lists that pairs a ListsControlDX for ListType.Parameters
 * with a ParenthesisContolDX for ParenthesisTypes.Procedure, stacked in a DevExpress
 * LayoutControl. The constructor builds the layout and then sets the info tips on the list
 * control. LoadOptions detaches common events from both editors, pushes the two option sets in,
 * reattaches the events and raises OnSettingsChanged once. SaveOptions writes both sets back into
 * the same FormattingOptions under the same keys. The Load handler limits the list control's size
 * on screens narrower than 3800 pixels.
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
    /// Parameters user control
    /// </summary>
    public class ParametersDX : OptionsTab
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Root layout host, docked to fill the tab; it holds both editors and positions them
        /// through the items of layoutControlGroup1.
        /// </summary>
        private LayoutControl ParametersDXlayoutControl1ConvertedLayout;
        private LayoutControlGroup layoutControlGroup1;
        private ParenthesisContolDX parenthesisContol;
        private LayoutControlItem layoutControlItem2;
        private ListsControlDX listsControl;
        private LayoutControlItem layoutControlItem1;
        /// <summary>
        /// Occupies the right-hand column from x 330 to 662, beside the two stacked editor items.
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

        public ParametersDX()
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
            listsControl.FormatListsInfoTip.SetTooltip(null, FormattingTooltips.SCHEMA_STATEMENTS_FORMAT_PARAMETER_LISTS);
            listsControl.PlaceListOnNewLineInfoTip.SetTooltip(null, FormattingTooltips.SCHEMA_STATEMENTS_PLACE_PARAMETERS_ON_NEW_LINE);
            listsControl.IndentInfoTip.SetTooltip(null, FormattingTooltips.SCHEMA_STATEMENTS_PLACE_PARAMETERS_INDENT_X_SPACES_TABS);
            listsControl.AlignWithKeywordInfoTip.SetTooltip(null, FormattingTooltips.SCHEMA_STATEMENTS_PLACE_PARAMETERS_ALIGN_WITH_KEYWORD);
            listsControl.PlaceEachItemOnANewLineInfoTip.SetTooltip(null, FormattingTooltips.SCHEMA_STATEMENTS_PLACE_EACH_PARAMETER_ON_NEW_LINE);
            listsControl.PlaceCommaAfterEachItemInfoTip.SetTooltip(null, FormattingTooltips.SCHEMA_STATEMENTS_PLACE_EACH_PARAMETER_PLACE_COMMA_AFTER_LIST_ITEMS);
            listsControl.PlaceCommaBeforeEachItemInfoTip.SetTooltip(null, FormattingTooltips.SCHEMA_STATEMENTS_PLACE_EACH_PARAMETER_PLACE_COMMA_BEFORE_LIST_ITEMS);
            listsControl.DoNotIndentCommaInfoTip.SetTooltip(null, FormattingTooltips.SCHEMA_STATEMENTS_PLACE_EACH_PARAMETER_DO_NOT_INDENT_COMMA);
        }

        /// <summary>
        /// Loads options.
        /// </summary>
        /// <param name="fo">The Formatting options.</param>
        public void LoadOptions(FormattingOptions fo)
        {
            //Remove events
            DeAssignCommonEvents(listsControl.Controls[0]);
            // Both editors are detached here and reattached below in the same order, so the pair
            // of calls brackets the whole options assignment.
            DeAssignCommonEvents(parenthesisContol.Controls[0]);

            //Load options
            FormattingOptions = fo;

            #region List options

            //List
            listsControl.Options = fo.ListOptions[Enums.ListType.Parameters];

            #endregion

            #region Parenthesis options

            //Parenthesis
            parenthesisContol.Options = fo.ParenthesisOptions[Enums.ParenthesisTypes.Procedure];

            #endregion

            //Add events
            AssignCommonEvents(listsControl.Controls[0]);
            AssignCommonEvents(parenthesisContol.Controls[0]);

            //On settings changed
            OnSettingsChanged(new System.EventArgs());
        }

        /// <summary>
        /// Saves options.
        /// </summary>
        /// <param name="fo">The Formatting options.</param>
        public void SaveOptions(ref FormattingOptions fo)
        {
            // List and parenthesis settings are written as two separate entries of the same fo,
            // under the keys LoadOptions reads from.
            fo.ListOptions.UpdateOptions(Enums.ListType.Parameters, listsControl.Options);
            fo.ParenthesisOptions.UpdateOptions(Enums.ParenthesisTypes.Procedure, parenthesisContol.Options);
        }

        private void ParametersDX_Load(object sender, System.EventArgs e)
        {
            // This is the full bounds width of the primary screen in pixels, not of the monitor
            // showing the tab.
            int visibleScreenWidth = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;

            //if display size below 3K (3840x2160) tune lists size
            if (visibleScreenWidth < 3800)
            {
                // 326x226 equals the MinimumSize set in InitializeComponent, so below 3800 pixels
                // the list is held at exactly that size; on wider screens no maximum is set and it
                // can grow.
                listsControl.MaximumSize = new System.Drawing.Size(326, 226);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on an explicit Dispose call and only if one exists;
            // base.Dispose runs in both cases.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The list item sits at (0,0) as 330x228: its 326x226 control plus 2-pixel left, right and
        /// top padding. The parenthesis item sits directly below at y 228 as 330x354, its 352-pixel
        /// control plus 2-pixel bottom padding, so the two add up to the 582-pixel group height.
        /// BeginInit/EndInit and Suspend/ResumeLayout bracket the setup so it is applied in one
        /// pass, and the Load handler is wired at the end.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ParametersDX));
            ParametersDXlayoutControl1ConvertedLayout = new LayoutControl();
            listsControl = new ListsControlDX();
            parenthesisContol = new ParenthesisContolDX();
            layoutControlGroup1 = new LayoutControlGroup();
            layoutControlItem2 = new LayoutControlItem();
            layoutControlItem1 = new LayoutControlItem();
            emptySpaceItem1 = new EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)ParametersDXlayoutControl1ConvertedLayout).BeginInit();
            ParametersDXlayoutControl1ConvertedLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem1).BeginInit();
            SuspendLayout();
            // 
            // ParametersDXlayoutControl1ConvertedLayout
            // 
            ParametersDXlayoutControl1ConvertedLayout.Controls.Add(listsControl);
            ParametersDXlayoutControl1ConvertedLayout.Controls.Add(parenthesisContol);
            ParametersDXlayoutControl1ConvertedLayout.AllowCustomization = false;
            ParametersDXlayoutControl1ConvertedLayout.Dock = DockStyle.Fill;
            ParametersDXlayoutControl1ConvertedLayout.Location = new System.Drawing.Point(0, 0);
            ParametersDXlayoutControl1ConvertedLayout.Name = "ParametersDXlayoutControl1ConvertedLayout";
            ParametersDXlayoutControl1ConvertedLayout.OptionsView.UseParentAutoScaleFactor = true;
            ParametersDXlayoutControl1ConvertedLayout.Root = layoutControlGroup1;
            ParametersDXlayoutControl1ConvertedLayout.Size = new System.Drawing.Size(679, 450);
            ParametersDXlayoutControl1ConvertedLayout.TabIndex = 1;
            // 
            // listsControl
            // 
            listsControl.HeaderText = "Parameters";
            listsControl.Location = new System.Drawing.Point(2, -130);
            listsControl.Margin = new Padding(3, 4, 3, 4);
            listsControl.MinimumSize = new System.Drawing.Size(326, 226);
            listsControl.Name = "listsControl";
            listsControl.Size = new System.Drawing.Size(326, 226);
            listsControl.TabIndex = 6;
            // 
            // parenthesisContol
            // 
            parenthesisContol.HeaderText = "Parenthesis placement";
            parenthesisContol.Location = new System.Drawing.Point(2, 96);
            parenthesisContol.Margin = new Padding(3, 4, 3, 4);
            parenthesisContol.MinimumSize = new System.Drawing.Size(326, 352);
            parenthesisContol.Name = "parenthesisContol";
            parenthesisContol.ShowCodeOptions = false;
            parenthesisContol.ShowHeader = false;
            parenthesisContol.Size = new System.Drawing.Size(326, 352);
            parenthesisContol.TabIndex = 5;
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] { layoutControlItem2, layoutControlItem1, emptySpaceItem1 });
            layoutControlGroup1.Name = "layoutControlGroup1";
            layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            layoutControlGroup1.Size = new System.Drawing.Size(662, 582);
            layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.Control = parenthesisContol;
            layoutControlItem2.Location = new System.Drawing.Point(0, 228);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 0, 2);
            layoutControlItem2.Size = new System.Drawing.Size(330, 354);
            layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = listsControl;
            layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 0);
            layoutControlItem1.Size = new System.Drawing.Size(330, 228);
            layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem1.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            emptySpaceItem1.AllowHotTrack = false;
            emptySpaceItem1.Location = new System.Drawing.Point(330, 0);
            emptySpaceItem1.Name = "emptySpaceItem1";
            emptySpaceItem1.Size = new System.Drawing.Size(332, 582);
            emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // ParametersDX
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            Controls.Add(ParametersDXlayoutControl1ConvertedLayout);
            Name = "ParametersDX";
            Size = new System.Drawing.Size(679, 450);
            Load += new EventHandler(ParametersDX_Load);
            ((System.ComponentModel.ISupportInitialize)ParametersDXlayoutControl1ConvertedLayout).EndInit();
            ParametersDXlayoutControl1ConvertedLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem1).EndInit();
            ResumeLayout(false);
        }
    }
}
