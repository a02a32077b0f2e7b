/*
 * An options tab for arithmetic-expression formatting that copies settings between a
 * FormattingOptions object and two embedded panels: an expression panel and a parenthesis control.
 * LoadOptions calls DeAssignCommonEvents on the first child of each panel, fills the check boxes,
 * radio buttons and spin editors from the options, calls AssignCommonEvents again and raises
 * OnSettingsChanged once. SaveOptions reads the same controls back into the object the caller
 * passes. The constructor builds the layout and sets the tooltips, and the Load handler caps the
 * expression panel's size on narrower screens.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Refactor.Controls.Generic;
using DevExpress.Utils;
using DevExpress.XtraLayout;
using FormattingOptions = SelsaRen.Common.Formatting.Formatting.FormattingOptions;
namespace SelsaRen.Refactor.Controls.Options.Expressions
{
    /// <summary>
    /// Derives from OptionsTab, which supplies the inherited AssignCommonEvents,
    /// DeAssignCommonEvents and OnSettingsChanged used below.
    /// </summary>
    public class ArithmeticDX : OptionsTab
    {
        #region Designer

        /// <summary>
        /// Disposed in Dispose only when non-null; InitializeComponent never assigns it.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Docked to fill the tab; it hosts both panels through layoutControlGroup1.
        /// </summary>
        private LayoutControl ArithmeticDXlayoutControl1ConvertedLayout;
        private LayoutControlGroup layoutControlGroup1;
        private SelsaRen.Refactor.Controls.Format.ParenthesisContolDX parenthesisControl;
        private SelsaRen.Refactor.Controls.Format.ExpressionPanelDX expressionsPanel;
        private LayoutControlItem layoutControlItem1;
        private LayoutControlItem layoutControlItem2;
        private EmptySpaceItem emptySpaceItem1;

        #endregion


        public ArithmeticDX()
        {
            // Must run before SetToolTipsText, because expressionsPanel stays null until
            // InitializeComponent creates it.
            InitializeComponent();
            SetToolTipsText();
        }

        /// <summary>
        /// Starts as a new instance so it is never null before LoadOptions replaces it with the
        /// caller's object; SaveOptions writes to its parameter instead.
        /// </summary>
        private FormattingOptions FormattingOptions { get; set; } = new FormattingOptions();

        /// <summary>
        /// Attaches a text from FormattingTooltips to each info-tip of the expression panel,
        /// passing null as the first argument each time.
        /// </summary>
        protected void SetToolTipsText()
        {
            expressionsPanel
                .ChkExpressionsFormatInfoTip.SetTooltip(null, SelsaRen.Refactor.Properties.FormattingTooltips
                    .EXPRESSIONS_FORMAT_PARENTHESIS_PLACEMENT_ARITH);
            expressionsPanel
                .ChkExpressionsDontFormatLessInfoTip.SetTooltip(null,
                    SelsaRen.Refactor.Properties.FormattingTooltips
                        .EXPRESSIONS_FORMAT_DONT_FORMAT_OPERATIONS_LESS_THAN_X_CHARACTERS_LONG);

            expressionsPanel
                .ChkExpressionsMoveOpToNewLineInfoTip.SetTooltip(null, SelsaRen.Refactor.Properties.FormattingTooltips
                    .EXPRESSIONS_MOVE_OPERATION_TO_NEW_LINE);

            expressionsPanel
                .RbtExpressionsPlaceAtSamePositionInfoTip.SetTooltip(null, SelsaRen.Refactor.Properties.FormattingTooltips
                    .EXPRESSIONS_MOVE_OPERATION_PLACE_AT_THE_SAME_POSITION);

            expressionsPanel
                .ChkAddSpaceAroundOperatorsInfoTip.SetTooltip(null, SelsaRen.Refactor.Properties.FormattingTooltips
                    .GENERAL_ADD_SPACES_AROUND_ARITHMETIC_OPERATORS);
            expressionsPanel
                .RbtExpressionsIndentInfoTip.SetTooltip(null, SelsaRen.Refactor.Properties.FormattingTooltips
                    .EXPRESSIONS_MOVE_OPERATION_INDENT_X_SPACES_TABS);
            expressionsPanel
                .ChkExpressionsShowoperationsOnMultipleLinesInfoTip.SetTooltip(null,
                    SelsaRen.Refactor.Properties.FormattingTooltips
                        .EXPRESSIONS_SHOW_OPERATIONS_ON_MULTIPLE_LINES);
            expressionsPanel
                .RbtExpressionsPlaceOpBeforeOpInfoTip.SetTooltip(null, SelsaRen.Refactor.Properties.FormattingTooltips
                    .EXPRESSIONS_SHOW_OPERATIONS_PLACE_OPERATOR_BEFORE_OPERAND);
            expressionsPanel
                .RbtExpressionsPlaceOpAfterOpInfoTip.SetTooltip(null, SelsaRen.Refactor.Properties.FormattingTooltips
                    .EXPRESSIONS_SHOW_OPERATIONS_PLACE_OPERATOR_AFTER_OPERAND);

            expressionsPanel
                .RbtExpressionsPlaceOpOnSeparateLineInfoTip.SetTooltip(null,
                    SelsaRen.Refactor.Properties.FormattingTooltips
                        .EXPRESSIONS_SHOW_OPERATIONS_PLACE_OPERATOR_ON_SEPARATE_LINE);
        }

        public void LoadOptions(FormattingOptions fo)
        {
            // Detaching here and reattaching after the last assignment means the control changes
            // made in between happen without those events attached.
            DeAssignCommonEvents(expressionsPanel.Controls[0]);
            DeAssignCommonEvents(parenthesisControl.Controls[0]);
            FormattingOptions = fo;
            // Takes the ARITHMETIC entry from the shared parenthesis options, so other parenthesis
            // types in the same collection are left untouched.
            parenthesisControl.Options = fo.ParenthesisOptions.Get(SelsaRen.Common.Formatting.Formatting.Enums.ParenthesisTypes
                    .ARITHMETIC);
            expressionsPanel.ChkAddSpaceAroundOperators.Checked = fo.ExpressionsAddSpacesAroundArithmeticOperators;
            // Each of the three position radio buttons is compared with the same enum value, so at
            // most one is checked; a value matching none of them leaves all three unchecked.
            expressionsPanel.RbtExpressionsPlaceOpOnSeparateLine.Checked =
                fo.OperationsArithmeticShowOnMultipleLinesPositionType ==
                SelsaRen.Common.Formatting.Formatting.Enums.ArithmeticSubsequentOperandsPositionType
                    .ON_SEPARATE_LINE;
            expressionsPanel.RbtExpressionsPlaceOpAfterOp.Checked =
                fo.OperationsArithmeticShowOnMultipleLinesPositionType ==
                SelsaRen.Common.Formatting.Formatting.Enums.ArithmeticSubsequentOperandsPositionType.AFTER_OPEROR;
            expressionsPanel.RbtExpressionsPlaceOpBeforeOp.Checked =
                fo.OperationsArithmeticShowOnMultipleLinesPositionType ==
                SelsaRen.Common.Formatting.Formatting.Enums.ArithmeticSubsequentOperandsPositionType.BEFORE_OPERATOR;
            expressionsPanel.ChkExpressionsShowoperationsOnMultipleLines.Checked =
                fo.OperationsArithmeticShowOnMultipleLines;
            expressionsPanel.SpinEditExpressionsIndent.Value = fo.OperationsArithmeticOperationIndent;
            // The indent-type pair works the same way: INDENT_SPACES checks this button,
            // PLACE_AT_SAME_POSITION checks the next, and any other value checks neither.
            expressionsPanel.RbtExpressionsIndent.Checked = fo.OperationsArithmeticOperationIndentType ==
                                                            SelsaRen.Common.Formatting.Formatting.Enums
                                                                .ExpressionFirstOperandIndentType.INDENT_SPACES;
            expressionsPanel.RbtExpressionsPlaceAtSamePosition.Checked = fo.OperationsArithmeticOperationIndentType ==
                                                                         SelsaRen.Common.Formatting.Formatting.Enums
                                                                             .ExpressionFirstOperandIndentType
                                                                             .PLACE_AT_SAME_POSITION;
            expressionsPanel.ChkExpressionsMoveOpToNewLine.Checked = fo.OperationsArithmeticMoveOperationOnNewLine;
            expressionsPanel.SpinEditExpressionsDontFormatLess.Value =
                fo.OperationsArithmeticExceptCharactersCount;
            expressionsPanel.ChkExpressionsDontFormatLess.Checked =
                fo.OperationsArithmeticExceptIfOperationLengthIsLess;
            expressionsPanel.ChkExpressionsFormat.Checked = fo.OperationsArithmeticFormat;
            AssignCommonEvents(expressionsPanel.Controls[0]);
            AssignCommonEvents(parenthesisControl.Controls[0]);
            // One notification for the whole load replaces the per-control notifications that were
            // suppressed above.
            OnSettingsChanged(new EventArgs());
        }

        /// <summary>
        /// Mutates the passed object in place; the ref modifier is not needed for that, since the
        /// reference itself is never reassigned.
        /// </summary>
        public void SaveOptions(ref FormattingOptions fo)
        {
            // Writes back only the ARITHMETIC parenthesis entry, mirroring the Get in LoadOptions.
            fo.ParenthesisOptions.UpdateOptions(SelsaRen.Common.Formatting.Formatting.Enums.ParenthesisTypes.ARITHMETIC,
                parenthesisControl.Options);
            fo.OperationsArithmeticFormat = expressionsPanel.ChkExpressionsFormat.Checked;
            fo.OperationsArithmeticExceptIfOperationLengthIsLess =
                expressionsPanel.ChkExpressionsDontFormatLess.Checked;
            // SpinEdit values are decimal; the explicit cast truncates toward zero, so 12.9 is
            // stored as 12.
            fo.OperationsArithmeticExceptCharactersCount = (int) expressionsPanel.SpinEditExpressionsDontFormatLess.Value;
            fo.OperationsArithmeticMoveOperationOnNewLine = expressionsPanel.ChkExpressionsMoveOpToNewLine.Checked;
            // If neither indent radio button is checked, the existing indent type is kept; if both
            // were checked, the second test wins and INDENT_SPACES is stored.
            if (expressionsPanel.RbtExpressionsPlaceAtSamePosition.Checked)
            {
                fo.OperationsArithmeticOperationIndentType =
                    SelsaRen.Common.Formatting.Formatting.Enums.ExpressionFirstOperandIndentType.PLACE_AT_SAME_POSITION;
            }

            if (expressionsPanel.RbtExpressionsIndent.Checked)
            {
                fo.OperationsArithmeticOperationIndentType =
                    SelsaRen.Common.Formatting.Formatting.Enums.ExpressionFirstOperandIndentType.INDENT_SPACES;
            }

            fo.OperationsArithmeticOperationIndent = (int) expressionsPanel.SpinEditExpressionsIndent.Value;

            fo.OperationsArithmeticShowOnMultipleLines = expressionsPanel.ChkExpressionsShowoperationsOnMultipleLines.Checked;
            // These three tests run in sequence, so the last checked button wins: with BeforeOp
            // and OnSeparateLine both checked, ON_SEPARATE_LINE is stored. With none checked, the
            // old value remains.
            if (expressionsPanel.RbtExpressionsPlaceOpBeforeOp.Checked)
            {
                fo.OperationsArithmeticShowOnMultipleLinesPositionType =
                    SelsaRen.Common.Formatting.Formatting.Enums.ArithmeticSubsequentOperandsPositionType
                        .BEFORE_OPERATOR;
            }

            if (expressionsPanel.RbtExpressionsPlaceOpAfterOp.Checked)
            {
                fo.OperationsArithmeticShowOnMultipleLinesPositionType =
                    SelsaRen.Common.Formatting.Formatting.Enums.ArithmeticSubsequentOperandsPositionType
                        .AFTER_OPEROR;
            }

            if (expressionsPanel.RbtExpressionsPlaceOpOnSeparateLine.Checked)
            {
                fo.OperationsArithmeticShowOnMultipleLinesPositionType =
                    SelsaRen.Common.Formatting.Formatting.Enums.ArithmeticSubsequentOperandsPositionType.ON_SEPARATE_LINE;
            }

            fo.ExpressionsAddSpacesAroundArithmeticOperators = expressionsPanel.ChkAddSpaceAroundOperators.Checked;
        }

        /// <summary>
        /// Bounds the "don't format shorter than" count to 1–160 characters and the indent to 0–20.
        /// </summary>
        protected void LoadMinMaxForNums()
        {
            expressionsPanel.SpinEditExpressionsDontFormatLess.Properties.MinValue = 1;
            expressionsPanel.SpinEditExpressionsDontFormatLess.Properties.MaxValue = 160;
            expressionsPanel.SpinEditExpressionsIndent.Properties.MinValue = 0;
            expressionsPanel.SpinEditExpressionsIndent.Properties.MaxValue = 20;
        }

        /// <summary>
        /// Subscribed in InitializeComponent. On a primary screen 1920 pixels wide, the panel's
        /// maximum becomes 368×272, equal to its designed minimum, so it cannot grow; at 3800
        /// pixels or more no cap is set.
        /// </summary>
        private void ArithmeticDX_Load(object sender, EventArgs e)
        {
            if (Screen.PrimaryScreen.Bounds.Width < 3800)
            {
                expressionsPanel.MaximumSize = new Size(368, 272);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Releases the designer container only on an explicit dispose; the base class handles
            // the rest.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Places the expression panel at the top, the parenthesis control below it at y 275 and a
        /// 59-pixel empty item to their right spanning the 628-pixel group. The BeginInit and
        /// SuspendLayout calls are paired with the EndInit and ResumeLayout calls at the end, so
        /// layout runs once all properties are set.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(ArithmeticDX));
            this.ArithmeticDXlayoutControl1ConvertedLayout = new DevExpress.XtraLayout.LayoutControl();
            this.parenthesisControl = new SelsaRen.Refactor.Controls.Format.ParenthesisContolDX();
            this.expressionsPanel = new SelsaRen.Refactor.Controls.Format.ExpressionPanelDX();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)(this.ArithmeticDXlayoutControl1ConvertedLayout)).BeginInit();
            this.ArithmeticDXlayoutControl1ConvertedLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // ArithmeticDXlayoutControl1ConvertedLayout
            // 
            this.ArithmeticDXlayoutControl1ConvertedLayout.AllowCustomization = false;
            this.ArithmeticDXlayoutControl1ConvertedLayout.Controls.Add(this.parenthesisControl);
            this.ArithmeticDXlayoutControl1ConvertedLayout.Controls.Add(this.expressionsPanel);
            this.ArithmeticDXlayoutControl1ConvertedLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ArithmeticDXlayoutControl1ConvertedLayout.Location = new System.Drawing.Point(0, 0);
            this.ArithmeticDXlayoutControl1ConvertedLayout.Name = "ArithmeticDXlayoutControl1ConvertedLayout";
            this.ArithmeticDXlayoutControl1ConvertedLayout.OptionsView.UseParentAutoScaleFactor = true;
            this.ArithmeticDXlayoutControl1ConvertedLayout.Root = this.layoutControlGroup1;
            this.ArithmeticDXlayoutControl1ConvertedLayout.Size = new System.Drawing.Size(451, 482);
            this.ArithmeticDXlayoutControl1ConvertedLayout.TabIndex = 1;
            // 
            // parenthesisControl
            // 
            this.parenthesisControl.HeaderText = "Parenthesis placement";
            this.parenthesisControl.Location = new System.Drawing.Point(3, 275);
            this.parenthesisControl.Margin = new System.Windows.Forms.Padding(3, 0, 3, 4);
            this.parenthesisControl.MinimumSize = new System.Drawing.Size(369, 352);
            this.parenthesisControl.Name = "parenthesisControl";
            this.parenthesisControl.ShowCodeOptions = false;
            this.parenthesisControl.ShowHeader = false;
            this.parenthesisControl.Size = new System.Drawing.Size(369, 352);
            this.parenthesisControl.TabIndex = 5;
            // 
            // expressionsPanel
            // 
            this.expressionsPanel.HeaderText = "Arithmetic operations";
            this.expressionsPanel.Location = new System.Drawing.Point(3, 3);
            this.expressionsPanel.Margin = new System.Windows.Forms.Padding(0);
            this.expressionsPanel.MinimumSize = new System.Drawing.Size(368, 272);
            this.expressionsPanel.Name = "expressionsPanel";
            this.expressionsPanel.Size = new System.Drawing.Size(368, 272);
            this.expressionsPanel.TabIndex = 4;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem2,
            this.emptySpaceItem1});
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(434, 628);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.expressionsPanel;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Padding = new DevExpress.XtraLayout.Utils.Padding(3, 3, 3, 0);
            this.layoutControlItem1.Size = new System.Drawing.Size(375, 273);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.parenthesisControl;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 275);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Padding = new DevExpress.XtraLayout.Utils.Padding(3, 3, 0, 3);
            this.layoutControlItem2.Size = new System.Drawing.Size(375, 355);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(375, 0);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(59, 628);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // ArithmeticDX
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.ArithmeticDXlayoutControl1ConvertedLayout);
            this.Name = "ArithmeticDX";
            this.Size = new System.Drawing.Size(451, 482);
            this.Load += new System.EventHandler(this.ArithmeticDX_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ArithmeticDXlayoutControl1ConvertedLayout)).EndInit();
            this.ArithmeticDXlayoutControl1ConvertedLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
