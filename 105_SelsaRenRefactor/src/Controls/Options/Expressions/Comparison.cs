/*
 * Maps the comparison-operation settings of a formatting profile onto an ExpressionPanel and a
 * ParenthesisContol keyed by ParenthesisTypes.Comparison. Loading fills every control from
 * FormattingOptions with the common handlers detached, reattaches them, and raises
 * OnSettingsChanged once. Saving reverses the mapping into the OperationsComparison* fields and
 * ExpressionsAddSpacesAroundComparisonOperators. The operator position reuses the
 * ArithmeticSubsequentOperandsPositionType enum, and the indent type lives in
 * OperationsComparisonMoveOperationOnNewLineType.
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
    public class Comparison : RefactorSettingsPanel
    {
        private IContainer components;
        private ExpressionPanel expressionsPanel;
        private ParenthesisContol parenthesisControl;

	    public Comparison()
        {
            InitializeComponent();
            SetupTab();
        }

        protected override void SetToolTipsText()
        {
            // The format and space-around-operators tooltips use comparison-specific texts; the
            // other eight reuse the generic expression texts.
            expressionsPanel.ChkExpressionsFormat.ToolTipText = FormattingTooltips.EXPRESSIONS_FORMAT_PARENTHESIS_PLACEMENT_COMP;
            expressionsPanel.ChkExpressionsDontFormatLess.ToolTipText = FormattingTooltips.EXPRESSIONS_FORMAT_DONT_FORMAT_OPERATIONS_LESS_THAN_X_CHARACTERS_LONG;
            expressionsPanel.ChkExpressionsMoveOpToNewLine.ToolTipText = FormattingTooltips.EXPRESSIONS_MOVE_OPERATION_TO_NEW_LINE;
            expressionsPanel.RbtExpressionsPlaceAtSamePosition.ToolTipText = FormattingTooltips.EXPRESSIONS_MOVE_OPERATION_PLACE_AT_THE_SAME_POSITION;
            expressionsPanel.ChkAddSpaceAroundOperators.ToolTipText = FormattingTooltips.GENERAL_ADD_SPACES_AROUND_COMPARISON_OPERATORS;
            expressionsPanel.RbtExpressionsIndent.ToolTipText = FormattingTooltips.EXPRESSIONS_MOVE_OPERATION_INDENT_X_SPACES_TABS;
            expressionsPanel.ChkExpressionsShowoperationsOnMultipleLines.ToolTipText = FormattingTooltips.EXPRESSIONS_SHOW_OPERATIONS_ON_MULTIPLE_LINES;
            expressionsPanel.RbtExpressionsPlaceOpBeforeOp.ToolTipText = FormattingTooltips.EXPRESSIONS_SHOW_OPERATIONS_PLACE_OPERATOR_BEFORE_OPERAND;
            expressionsPanel.RbtExpressionsPlaceOpAfterOp.ToolTipText = FormattingTooltips.EXPRESSIONS_SHOW_OPERATIONS_PLACE_OPERATOR_AFTER_OPERAND;
            expressionsPanel.RbtExpressionsPlaceOpOnSeparateLine.ToolTipText = FormattingTooltips.EXPRESSIONS_SHOW_OPERATIONS_PLACE_OPERATOR_ON_SEPARATE_LINE;
        }

        public override void FetchProfile(FormattingOptions fo)
        {
            // Handlers are detached for the whole load and reattached only after the last control
            // is set, then one OnSettingsChanged reports the result.
            DeAssignCommonEvents();

            this.FormattingOptions = fo;

            // Uses the same ParenthesisTypes.Comparison key that StoreProfile writes back with
            // UpdateOptions; this overrides the resource default set in InitializeComponent.
            this.parenthesisControl.Options = fo.ParenthesisOptions.Get(ParenthesisTypes.Comparison);

            expressionsPanel.ChkAddSpaceAroundOperators.Checked = fo.ExpressionsAddSpacesAroundComparisonOperators;

            // The three radio buttons are set by comparing one stored value.
            // PlaceOperatorBeforeOperand checks only the before-operand button; an unrecognised
            // value checks none.
            expressionsPanel.RbtExpressionsPlaceOpOnSeparateLine.Checked = fo.OperationsComparisonShowOnMultipleLinesPositionType == ArithmeticSubsequentOperandsPositionType.PlaceOperatorOnSeparateLine;
            expressionsPanel.RbtExpressionsPlaceOpAfterOp.Checked = fo.OperationsComparisonShowOnMultipleLinesPositionType == ArithmeticSubsequentOperandsPositionType.PlaceOperatorAfterOperand;
            expressionsPanel.RbtExpressionsPlaceOpBeforeOp.Checked = fo.OperationsComparisonShowOnMultipleLinesPositionType == ArithmeticSubsequentOperandsPositionType.PlaceOperatorBeforeOperand;
            expressionsPanel.ChkExpressionsShowoperationsOnMultipleLines.Checked = fo.OperationsComparisonShowOnMultipleLines;

            // The numeric indent is loaded whether the stored indent type is Fixed or
            // SamePosition.
            expressionsPanel.RbtExpressionsIndent.Value = fo.OperationsComparisonOperationIndent;
            // The indent type for comparisons is read from
            // OperationsComparisonMoveOperationOnNewLineType, not from a field named for indent.
            expressionsPanel.RbtExpressionsIndent.Checked = fo.OperationsComparisonMoveOperationOnNewLineType == ExpressionFirstOperandIndentType.Fixed;
            expressionsPanel.RbtExpressionsPlaceAtSamePosition.Checked = fo.OperationsComparisonMoveOperationOnNewLineType == ExpressionFirstOperandIndentType.SamePosition;

            expressionsPanel.ChkExpressionsMoveOpToNewLine.Checked = fo.OperationsComparisonMoveOperationOnNewLine;
            // The threshold number is loaded independently of its checkbox state.
            expressionsPanel.ChkExpressionsDontFormatLess.Value = fo.OperationsComparisonExceptCharactersCount;
            expressionsPanel.ChkExpressionsDontFormatLess.Checked = fo.OperationsComparisonExceptIfOperationLengthIsLess;
            
            expressionsPanel.ChkExpressionsFormat.Checked = fo.OperationsComparisonFormat;

            AssignCommonEvents();
            OnSettingsChanged(new EventArgs());
        }

        public override void StoreProfile(ref FormattingOptions fo)
        {
            // Base storing happens before these fields are written, so the assignments below come
            // after it.
            base.StoreProfile(ref fo);

            fo.ParenthesisOptions.UpdateOptions(ParenthesisTypes.Comparison, this.parenthesisControl.Options);

            fo.OperationsComparisonFormat = expressionsPanel.ChkExpressionsFormat.Checked;
            fo.OperationsComparisonExceptIfOperationLengthIsLess = expressionsPanel.ChkExpressionsDontFormatLess.Checked;
            // The count is written even when the exception checkbox is cleared, preserving it for
            // the next load.
            fo.OperationsComparisonExceptCharactersCount = expressionsPanel.ChkExpressionsDontFormatLess.Value;
            fo.OperationsComparisonMoveOperationOnNewLine = expressionsPanel.ChkExpressionsMoveOpToNewLine.Checked;

            // Two separate ifs select the indent type. If neither radio is checked, the value
            // already in fo remains; if both were, Fixed, assigned last, would stand.
            if (expressionsPanel.RbtExpressionsPlaceAtSamePosition.Checked)
            {
                fo.OperationsComparisonMoveOperationOnNewLineType = ExpressionFirstOperandIndentType.SamePosition;
            }

            if (expressionsPanel.RbtExpressionsIndent.Checked)
            {
                fo.OperationsComparisonMoveOperationOnNewLineType = ExpressionFirstOperandIndentType.Fixed;
            }

            fo.OperationsComparisonOperationIndent = expressionsPanel.RbtExpressionsIndent.Value;
            fo.OperationsComparisonShowOnMultipleLines = expressionsPanel.ChkExpressionsShowoperationsOnMultipleLines.Checked;

            // The last checked placement button wins, in before, after, separate-line order; with
            // none checked the previous position type is left unchanged.
            if (expressionsPanel.RbtExpressionsPlaceOpBeforeOp.Checked)
            {
                fo.OperationsComparisonShowOnMultipleLinesPositionType = ArithmeticSubsequentOperandsPositionType.PlaceOperatorBeforeOperand;
            }

            if (expressionsPanel.RbtExpressionsPlaceOpAfterOp.Checked)
            {
                fo.OperationsComparisonShowOnMultipleLinesPositionType = ArithmeticSubsequentOperandsPositionType.PlaceOperatorAfterOperand;
            }

            if (expressionsPanel.RbtExpressionsPlaceOpOnSeparateLine.Checked)
            {
                fo.OperationsComparisonShowOnMultipleLinesPositionType = ArithmeticSubsequentOperandsPositionType.PlaceOperatorOnSeparateLine;
            }

            fo.ExpressionsAddSpacesAroundComparisonOperators = expressionsPanel.ChkAddSpaceAroundOperators.Checked;
        }

        /// <summary>
        /// The threshold input accepts 1 through 160 characters and the indent input 0 through 20.
        /// </summary>
        protected override void LoadMinMaxForNums()
        {
            expressionsPanel.ChkExpressionsDontFormatLess.Minimum = 1;
            expressionsPanel.ChkExpressionsDontFormatLess.Maximum = 160;

            expressionsPanel.RbtExpressionsIndent.Minimum = 0;
            expressionsPanel.RbtExpressionsIndent.Maximum = 20;
        }

        protected override void Dispose(bool disposing)
        {
            // components is released only on explicit disposal, when disposing is true, before the
            // base class disposes.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// WinForms docks top-docked controls in reverse collection order, so expressionsPanel,
        /// added after parenthesisControl, appears above it at y 0, with parenthesisControl
        /// starting at y 213.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Comparison));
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
            this.expressionsPanel.HeaderText = "Comparison operations";
            this.expressionsPanel.Location = new Point(0, 0);
            this.expressionsPanel.Name = "expressionsPanel";
            this.expressionsPanel.ShowAddSpaceAroundOperators = true;
            this.expressionsPanel.Size = new Size(383, 213);
            this.expressionsPanel.TabIndex = 2;
            // 
            // parenthesisControl
            // 
            this.parenthesisControl.AutoSize = true;
            this.parenthesisControl.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.parenthesisControl.BackColor = Color.White;
            this.parenthesisControl.Dock = DockStyle.Top;
            this.parenthesisControl.HeaderText = "Comparison expressions";
            this.parenthesisControl.Location = new Point(0, 213);
            this.parenthesisControl.Name = "parenthesisControl";
            this.parenthesisControl.Options = ((ParenthesisTypeOptions)(resources.GetObject("parenthesisControl.Options")));
            this.parenthesisControl.Padding = new Padding(0, 0, 0, 10);
            this.parenthesisControl.ShowCodeOptions = false;
            this.parenthesisControl.ShowHeader = false;
            this.parenthesisControl.Size = new Size(383, 272);
            this.parenthesisControl.TabIndex = 7;
            // 
            // Comparison
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.parenthesisControl);
            this.Controls.Add(this.expressionsPanel);
            this.Name = "Comparison";
            this.Size = new Size(383, 482);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
