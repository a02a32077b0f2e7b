/*
 * Copies the comparison-operator formatting settings between a FormattingOptions object and two
 * child panels, one for expression layout and one for parenthesis placement. The constructor
 * builds the designer controls, then sets tooltips and spin-edit ranges on the expressions panel.
 * LoadOptions detaches the common event handlers, writes every setting into the controls,
 * reattaches the handlers and raises a single settings-changed event. SaveOptions reads the same
 * controls back into the options object. On load, the expressions panel's maximum size is capped
 * when the primary screen is narrower than a set width.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Formatting.Enums;
using SelsaRen.Refactor.Controls.Format;
using SelsaRen.Refactor.Properties;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace SelsaRen.Refactor.Controls.Options.Expressions
{
    /// <summary>
    /// Represents the UI element used for Comparison formatting options 
    /// </summary>
    public partial class ComparisonDX : OptionsTab
    {
        /// <summary>
        /// Formatting options object
        /// </summary>
        private FormattingOptions FormattingOptions { get; set; }

        public ComparisonDX()
        {
            // Must run first: the two calls below reach into expressionsPanel, which only exists
            // after the designer code has created it.
            InitializeComponent();
            SetToolTipsText();
            // Ranges are set once here, so they are already in place before LoadOptions assigns
            // any spin-edit value.
            LoadMinMaxForNums();
        }

        /// <summary>
        /// Sets tooltips for specific controls
        /// </summary>
        protected void SetToolTipsText()
        {
            //Expressions
            expressionsPanel.ChkExpressionsFormatInfoTip.SetTooltip(null, FormattingTooltips.EXPRESSIONS_FORMAT_PARENTHESIS_PLACEMENT_COMP);
            expressionsPanel.ChkExpressionsDontFormatLessInfoTip.SetTooltip(null, FormattingTooltips.EXPRESSIONS_FORMAT_DONT_FORMAT_OPERATIONS_LESS_THAN_X_CHARACTERS_LONG);
            expressionsPanel.ChkExpressionsMoveOpToNewLineInfoTip.SetTooltip(null, FormattingTooltips.EXPRESSIONS_MOVE_OPERATION_TO_NEW_LINE);
            expressionsPanel.RbtExpressionsPlaceAtSamePositionInfoTip.SetTooltip(null, FormattingTooltips.EXPRESSIONS_MOVE_OPERATION_PLACE_AT_THE_SAME_POSITION);
            expressionsPanel.ChkAddSpaceAroundOperatorsInfoTip.SetTooltip(null, FormattingTooltips.GENERAL_ADD_SPACES_AROUND_COMPARISON_OPERATORS);
            expressionsPanel.RbtExpressionsIndentInfoTip.SetTooltip(null, FormattingTooltips.EXPRESSIONS_MOVE_OPERATION_INDENT_X_SPACES_TABS);
            expressionsPanel.ChkExpressionsShowoperationsOnMultipleLinesInfoTip.SetTooltip(null, FormattingTooltips.EXPRESSIONS_SHOW_OPERATIONS_ON_MULTIPLE_LINES);
            expressionsPanel.RbtExpressionsPlaceOpBeforeOpInfoTip.SetTooltip(null, FormattingTooltips.EXPRESSIONS_SHOW_OPERATIONS_PLACE_OPERATOR_BEFORE_OPERAND);
            expressionsPanel.RbtExpressionsPlaceOpAfterOpInfoTip.SetTooltip(null, FormattingTooltips.EXPRESSIONS_SHOW_OPERATIONS_PLACE_OPERATOR_AFTER_OPERAND);
            expressionsPanel.RbtExpressionsPlaceOpOnSeparateLineInfoTip.SetTooltip(null, FormattingTooltips.EXPRESSIONS_SHOW_OPERATIONS_PLACE_OPERATOR_ON_SEPARATE_LINE);
        }

        /// <summary>
        /// Loads options for object specific formatting
        /// </summary>
        /// <param name="fo">Formatting options object</param>
        public void LoadOptions(FormattingOptions fo)
        {
            //Deassign and reassign common events
            DeAssignCommonEvents(expressionsPanel.Controls[0]);
            // Only the first child control of each panel is detached. This keeps the many
            // programmatic Checked and Value assignments below from each firing the common
            // handlers.
            DeAssignCommonEvents(parenthesisControl.Controls[0]);

            // Keeps the object passed in. SaveOptions does not use it and writes to its own
            // argument instead.
            FormattingOptions = fo;

            //Parenthesis
            parenthesisControl.Options = fo.ParenthesisOptions.Get(ParenthesisTypes.Comparison);

            //Expressions
            expressionsPanel.ChkAddSpaceAroundOperators.Checked = fo.ExpressionsAddSpacesAroundComparisonOperators;
            // Each of the three radio buttons compares against one enum value, so at most one is
            // checked. For example, AfterOperand checks only RbtExpressionsPlaceOpAfterOp, and a
            // value outside the three leaves all of them unchecked.
            expressionsPanel.RbtExpressionsPlaceOpOnSeparateLine.Checked = fo.OperationsComparisonShowOnMultipleLinesPositionType == ArithmeticSubsequentOperandsPositionType.OnNewLine;
            expressionsPanel.RbtExpressionsPlaceOpAfterOp.Checked = fo.OperationsComparisonShowOnMultipleLinesPositionType == ArithmeticSubsequentOperandsPositionType.AfterOperand;
            expressionsPanel.RbtExpressionsPlaceOpBeforeOp.Checked = fo.OperationsComparisonShowOnMultipleLinesPositionType == ArithmeticSubsequentOperandsPositionType.BeforeOperand;
            expressionsPanel.ChkExpressionsShowoperationsOnMultipleLines.Checked = fo.OperationsComparisonShowOnMultipleLines;
            // The incoming value is shown in a spin edit whose range LoadMinMaxForNums set to 0
            // through 20.
            expressionsPanel.SpinEditExpressionsIndent.Value = fo.OperationsComparisonOperationIndent;
            expressionsPanel.RbtExpressionsIndent.Checked = fo.OperationsComparisonMoveOperationOnNewLineType == ExpressionFirstOperandIndentType.Indent;
            expressionsPanel.RbtExpressionsPlaceAtSamePosition.Checked = fo.OperationsComparisonMoveOperationOnNewLineType == ExpressionFirstOperandIndentType.SamePosition;
            expressionsPanel.ChkExpressionsMoveOpToNewLine.Checked = fo.OperationsComparisonMoveOperationOnNewLine;
            expressionsPanel.SpinEditExpressionsDontFormatLess.Value = fo.OperationsComparisonExceptCharactersCount;
            expressionsPanel.ChkExpressionsDontFormatLess.Checked = fo.OperationsComparisonExceptIfOperationLengthIsLess;
            expressionsPanel.ChkExpressionsFormat.Checked = fo.OperationsComparisonFormat;

            //Reassign common events
            AssignCommonEvents(expressionsPanel.Controls[0]);
            // Reattached only after every control holds its loaded value, so the single
            // OnSettingsChanged call below is the one change notification for the whole load.
            AssignCommonEvents(parenthesisControl.Controls[0]);

            //Trigger setting change event
            OnSettingsChanged(new EventArgs());
        }

        /// <summary>
        /// Saves options for object specific formatting
        /// </summary>
        /// <param name="fo">Formatting options object</param>
        public void SaveOptions(ref FormattingOptions fo)
        {
            //Parenthesis
            fo.ParenthesisOptions.UpdateOptions(ParenthesisTypes.Comparison, parenthesisControl.Options);
            // Parenthesis settings are stored per ParenthesisTypes key, so only the Comparison
            // entry is replaced.
            fo.OperationsComparisonFormat = expressionsPanel.ChkExpressionsFormat.Checked;
            fo.OperationsComparisonExceptIfOperationLengthIsLess = expressionsPanel.ChkExpressionsDontFormatLess.Checked;
            // The spin edit's decimal value is truncated to int. Its range of at least 1 comes
            // from LoadMinMaxForNums.
            fo.OperationsComparisonExceptCharactersCount = (int)expressionsPanel.SpinEditExpressionsDontFormatLess.Value;
            fo.OperationsComparisonMoveOperationOnNewLine = expressionsPanel.ChkExpressionsMoveOpToNewLine.Checked;
            // If neither radio button is checked, fo keeps its previous value. If both were
            // checked, Indent wins because it is assigned last.
            if (expressionsPanel.RbtExpressionsPlaceAtSamePosition.Checked)
            {
                fo.OperationsComparisonMoveOperationOnNewLineType = ExpressionFirstOperandIndentType.SamePosition;
            }
            if (expressionsPanel.RbtExpressionsIndent.Checked)
            {
                fo.OperationsComparisonMoveOperationOnNewLineType = ExpressionFirstOperandIndentType.Indent;
            }

            fo.OperationsComparisonOperationIndent = (int)expressionsPanel.SpinEditExpressionsIndent.Value;
            fo.OperationsComparisonShowOnMultipleLines = expressionsPanel.ChkExpressionsShowoperationsOnMultipleLines.Checked;

            // Same pattern as above. Each later check overrides an earlier one, and when none is
            // checked the existing position type in fo is left unchanged.
            if (expressionsPanel.RbtExpressionsPlaceOpBeforeOp.Checked)
            {
                fo.OperationsComparisonShowOnMultipleLinesPositionType = ArithmeticSubsequentOperandsPositionType.BeforeOperand;
            }
            if (expressionsPanel.RbtExpressionsPlaceOpAfterOp.Checked)
            {
                fo.OperationsComparisonShowOnMultipleLinesPositionType = ArithmeticSubsequentOperandsPositionType.AfterOperand;
            }
            if (expressionsPanel.RbtExpressionsPlaceOpOnSeparateLine.Checked)
            {
                fo.OperationsComparisonShowOnMultipleLinesPositionType = ArithmeticSubsequentOperandsPositionType.OnNewLine;
            }

            fo.ExpressionsAddSpacesAroundComparisonOperators = expressionsPanel.ChkAddSpaceAroundOperators.Checked;
        }

        /// <summary>
        /// Sets maximum and minimum numeric values
        /// </summary>
        protected void LoadMinMaxForNums()
        {
            // The "don't format if shorter than" count can't go below one character.
            expressionsPanel.SpinEditExpressionsDontFormatLess.Properties.MinValue = 1;
            expressionsPanel.SpinEditExpressionsDontFormatLess.Properties.MaxValue = 0xA0;

            // The indent spin edit accepts 0 through 20, so the int cast in SaveOptions stays
            // within that range.
            expressionsPanel.SpinEditExpressionsIndent.Properties.MinValue = 0;
            expressionsPanel.SpinEditExpressionsIndent.Properties.MaxValue = 20;
        }

        private void ComparisonDX_Load(object sender, EventArgs e)
        {
            // Only the primary screen's width is tested, not the screen the control is actually
            // shown on.
            if (Screen.PrimaryScreen.Bounds.Width < 3800)
            {
                // 368×272 equals the panel's designer minimum size, so on these screens the
                // expressions panel can't grow beyond its designed size.
                expressionsPanel.MaximumSize = new Size(368, 272);
            }
        }
    }
}
