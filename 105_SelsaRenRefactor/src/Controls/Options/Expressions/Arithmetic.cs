/*
 * Binds the arithmetic-operation settings of a formatting profile to an options page. The page
 * holds an ExpressionPanel for line breaking, indent and operator spacing, and a ParenthesisContol
 * for arithmetic parenthesis settings. FetchProfile copies FormattingOptions values into the
 * controls with the common handlers detached, then reattaches them and raises one
 * OnSettingsChanged. StoreProfile writes the controls back into the same fields and the same
 * parenthesis key.
 */
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Formatting.Enums;
using SelsaRen.Common.Formatting.Formatting.Formatters.Parenthesis;
using SelsaRen.Refactor.Controls.Format;
using SelsaRen.Refactor.Enums;
using SelsaRen.Refactor.Enums.RefactoringStyle;
using SelsaRen.Refactor.Properties;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SelsaRen.Refactor.Controls.Options.Expressions
{
    public class Arithmetic : RefactorSettingsPanel
    {
        private IContainer components;
        private ExpressionPanel expressionsPanel;
        private ParenthesisContol parenthesisControl;

        public Arithmetic()
        {            
            InitializeComponent();
            SetupTab();
        }

        protected override void SetToolTipsText()
        {
            // All tooltip texts come from FormattingTooltips. Only the format and
            // space-around-operators entries are arithmetic-specific; the rest are the shared
            // expression texts.
            expressionsPanel.ChkExpressionsFormat.ToolTipText = FormattingTooltips.EXPRESSIONS_FORMAT_PARENTHESIS_PLACEMENT_ARITH;
            expressionsPanel.ChkExpressionsDontFormatLess.ToolTipText = FormattingTooltips.EXPRESSIONS_FORMAT_DONT_FORMAT_OPERATIONS_LESS_THAN_X_CHARACTERS_LONG;
            expressionsPanel.ChkExpressionsMoveOpToNewLine.ToolTipText = FormattingTooltips.EXPRESSIONS_MOVE_OPERATION_TO_NEW_LINE;
            expressionsPanel.RbtExpressionsPlaceAtSamePosition.ToolTipText = FormattingTooltips.EXPRESSIONS_MOVE_OPERATION_PLACE_AT_THE_SAME_POSITION;
            expressionsPanel.ChkAddSpaceAroundOperators.ToolTipText = FormattingTooltips.GENERAL_ADD_SPACES_AROUND_ARITHMETIC_OPERATORS;
            expressionsPanel.RbtExpressionsIndent.ToolTipText = FormattingTooltips.EXPRESSIONS_MOVE_OPERATION_INDENT_X_SPACES_TABS;
            expressionsPanel.ChkExpressionsShowoperationsOnMultipleLines.ToolTipText = FormattingTooltips.EXPRESSIONS_SHOW_OPERATIONS_ON_MULTIPLE_LINES;
            expressionsPanel.RbtExpressionsPlaceOpBeforeOp.ToolTipText = FormattingTooltips.EXPRESSIONS_SHOW_OPERATIONS_PLACE_OPERATOR_BEFORE_OPERAND;
            expressionsPanel.RbtExpressionsPlaceOpAfterOp.ToolTipText = FormattingTooltips.EXPRESSIONS_SHOW_OPERATIONS_PLACE_OPERATOR_AFTER_OPERAND;
            expressionsPanel.RbtExpressionsPlaceOpOnSeparateLine.ToolTipText = FormattingTooltips.EXPRESSIONS_SHOW_OPERATIONS_PLACE_OPERATOR_ON_SEPARATE_LINE;
        }

        public override void FetchProfile(FormattingOptions fo)
        {
            // Handlers stay detached until every control has been filled. AssignCommonEvents then
            // reattaches them and a single OnSettingsChanged call follows.
            DeAssignCommonEvents();

            // The profile object is kept on the panel as well as being copied into the controls.
            this.FormattingOptions = fo;

            // Looked up by ParenthesisTypes.Arithmetic, the key StoreProfile passes to
            // UpdateOptions; this replaces the resource-loaded default from InitializeComponent.
            this.parenthesisControl.Options = fo.ParenthesisOptions.Get(ParenthesisTypes.Arithmetic);

            expressionsPanel.ChkAddSpaceAroundOperators.Checked = fo.ExpressionsAddSpacesAroundArithmeticOperators;

            // Each radio button is set from an equality test on the stored enum.
            // PlaceOperatorAfterOperand checks only the after-operand button and clears the other
            // two; a value matching none of the three leaves all three unchecked.
            expressionsPanel.RbtExpressionsPlaceOpOnSeparateLine.Checked = fo.OperationsArithmeticShowOnMultipleLinesPositionType == ArithmeticSubsequentOperandsPositionType.PlaceOperatorOnSeparateLine;
            expressionsPanel.RbtExpressionsPlaceOpAfterOp.Checked = fo.OperationsArithmeticShowOnMultipleLinesPositionType == ArithmeticSubsequentOperandsPositionType.PlaceOperatorAfterOperand;
            expressionsPanel.RbtExpressionsPlaceOpBeforeOp.Checked = fo.OperationsArithmeticShowOnMultipleLinesPositionType == ArithmeticSubsequentOperandsPositionType.PlaceOperatorBeforeOperand;
            expressionsPanel.ChkExpressionsShowoperationsOnMultipleLines.Checked = fo.OperationsArithmeticShowOnMultipleLines;

            // The indent count is loaded even when same-position is the selected type, so the
            // saved number is kept in the input.
            expressionsPanel.RbtExpressionsIndent.Value = fo.OperationsArithmeticOperationIndent;
            expressionsPanel.RbtExpressionsIndent.Checked = fo.OperationsArithmeticOperationIndentType == ExpressionFirstOperandIndentType.Fixed;
            expressionsPanel.RbtExpressionsPlaceAtSamePosition.Checked = fo.OperationsArithmeticOperationIndentType == ExpressionFirstOperandIndentType.SamePosition;

            expressionsPanel.ChkExpressionsMoveOpToNewLine.Checked = fo.OperationsArithmeticMoveOperationOnNewLine;
            // Like the indent, the character threshold is loaded regardless of whether its
            // checkbox is on.
            expressionsPanel.ChkExpressionsDontFormatLess.Value = fo.OperationsArithmeticExceptCharactersCount;
            expressionsPanel.ChkExpressionsDontFormatLess.Checked = fo.OperationsArithmeticExceptIfOperationLengthIsLess;
            
            expressionsPanel.ChkExpressionsFormat.Checked = fo.OperationsArithmeticFormat;

            AssignCommonEvents();
            OnSettingsChanged(new EventArgs());
        }

        public override void StoreProfile(ref FormattingOptions fo)
        {
            // The base implementation runs first, so the assignments below come after whatever it
            // writes into fo.
            base.StoreProfile(ref fo);

            fo.ParenthesisOptions.UpdateOptions(ParenthesisTypes.Arithmetic, this.parenthesisControl.Options);

            fo.OperationsArithmeticFormat = expressionsPanel.ChkExpressionsFormat.Checked;
            fo.OperationsArithmeticExceptIfOperationLengthIsLess = expressionsPanel.ChkExpressionsDontFormatLess.Checked;
            // The threshold is saved even when the checkbox is off, so the number survives to the
            // next load.
            fo.OperationsArithmeticExceptCharactersCount = expressionsPanel.ChkExpressionsDontFormatLess.Value;
            fo.OperationsArithmeticMoveOperationOnNewLine = expressionsPanel.ChkExpressionsMoveOpToNewLine.Checked;

            // These are independent ifs. With neither button checked the field keeps the value fo
            // already had, and if both were checked the later Fixed assignment would win.
            if (expressionsPanel.RbtExpressionsPlaceAtSamePosition.Checked)
            {
                fo.OperationsArithmeticOperationIndentType = ExpressionFirstOperandIndentType.SamePosition;
            }

            if (expressionsPanel.RbtExpressionsIndent.Checked)
            {
                fo.OperationsArithmeticOperationIndentType = ExpressionFirstOperandIndentType.Fixed;
            }

            fo.OperationsArithmeticOperationIndent = expressionsPanel.RbtExpressionsIndent.Value;
            fo.OperationsArithmeticShowOnMultipleLines = expressionsPanel.ChkExpressionsShowoperationsOnMultipleLines.Checked;

            // Same pattern for operator placement: the last checked button in before, after,
            // separate-line order decides, and with none checked the old value stays.
            if (expressionsPanel.RbtExpressionsPlaceOpBeforeOp.Checked)
            {
                fo.OperationsArithmeticShowOnMultipleLinesPositionType = ArithmeticSubsequentOperandsPositionType.PlaceOperatorBeforeOperand;
            }

            if (expressionsPanel.RbtExpressionsPlaceOpAfterOp.Checked)
            {
                fo.OperationsArithmeticShowOnMultipleLinesPositionType = ArithmeticSubsequentOperandsPositionType.PlaceOperatorAfterOperand;
            }

            if (expressionsPanel.RbtExpressionsPlaceOpOnSeparateLine.Checked)
            {
                fo.OperationsArithmeticShowOnMultipleLinesPositionType = ArithmeticSubsequentOperandsPositionType.PlaceOperatorOnSeparateLine;
            }

            fo.ExpressionsAddSpacesAroundArithmeticOperators = expressionsPanel.ChkAddSpaceAroundOperators.Checked;
        }

        /// <summary>
        /// Bounds the character threshold input to 1 through 160 and the fixed indent to 0 through
        /// 20.
        /// </summary>
        protected override void LoadMinMaxForNums()
        {
            expressionsPanel.ChkExpressionsDontFormatLess.Minimum = 1;
            expressionsPanel.ChkExpressionsDontFormatLess.Maximum = 160;

            expressionsPanel.RbtExpressionsIndent.Minimum = 0;
            expressionsPanel.RbtExpressionsIndent.Maximum = 20;
        }

        /// <summary>
        /// Releases components only when disposing is true, then lets the base class release its
        /// own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both children dock to the top. WinForms docks in reverse Controls order, so
        /// expressionsPanel, added last, takes the top 213 pixels and parenthesisControl sits below
        /// it at y 213.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Arithmetic));
            this.expressionsPanel = new ExpressionPanel();
            this.parenthesisControl = new ParenthesisContol();
            this.SuspendLayout();
            // 
            // expressionsPanel
            // 
            this.expressionsPanel.AutoSize = true;
            this.expressionsPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.expressionsPanel.BackColor = Color.White;
            this.expressionsPanel.Dock = DockStyle.Top;
            this.expressionsPanel.HeaderText = "Arithmetic operations";
            this.expressionsPanel.Location = new Point(0, 0);
            this.expressionsPanel.Name = "expressionsPanel";
            this.expressionsPanel.ShowAddSpaceAroundOperators = true;
            this.expressionsPanel.Size = new Size(383, 213);
            this.expressionsPanel.TabIndex = 1;
            // 
            // parenthesisControl
            // 
            this.parenthesisControl.AutoSize = true;
            this.parenthesisControl.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.parenthesisControl.BackColor = Color.White;
            this.parenthesisControl.Dock = DockStyle.Top;
            this.parenthesisControl.HeaderText = "Arithmetic expressions";
            this.parenthesisControl.Location = new Point(0, 213);
            this.parenthesisControl.Name = "parenthesisControl";
            this.parenthesisControl.Options = ((ParenthesisTypeOptions)(resources.GetObject("parenthesisControl.Options")));
            this.parenthesisControl.Padding = new Padding(0, 0, 0, 10);
            this.parenthesisControl.ShowCodeOptions = false;
            this.parenthesisControl.ShowHeader = false;
            this.parenthesisControl.Size = new Size(383, 272);
            this.parenthesisControl.TabIndex = 5;
            // 
            // Arithmetic
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.parenthesisControl);
            this.Controls.Add(this.expressionsPanel);
            this.Name = "Arithmetic";
            this.Size = new Size(383, 482);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
