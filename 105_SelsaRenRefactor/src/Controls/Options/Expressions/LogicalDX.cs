/*
 * Copies logical-operation formatting settings by hand between a FormattingOptions object and two
 * child controls: an expressions panel of checkboxes, radio buttons and spin edits, and a
 * parenthesis control. The constructor builds the controls, then sets tooltips and spin-edit
 * ranges. LoadOptions fills the controls between calls to DeAssignCommonEvents and
 * AssignCommonEvents, then raises OnSettingsChanged once. SaveOptions reads the same controls back
 * into the options. When the tab loads, the panel's maximum size is adjusted to the primary
 * screen's width.
 */
namespace SelsaRen.Refactor.Controls.Options.Expressions
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using SelsaRen.Common.Formatting.Formatting;
    using Properties;

    /// <inheritdoc />
    /// <summary>
    /// Logical settings
    /// </summary>
    public partial class LogicalDX : OptionsTab
    {
      /// <summary>
      /// Init
      /// </summary>
      public LogicalDX()
      {
        // InitializeComponent must run first, because the two calls after it dereference
        // expressionsPanel, which is null until it is created here.
        InitializeComponent();
        SetToolTipsText();
        LoadMinMaxForNums();
      }

      private FormattingOptions FormattingOptions
      {
        get { return new FormattingOptions(); }
        set { }
      }

      /// <summary>
      /// Puts help text from FormattingTooltips on the info-tip element beside each checkbox and
      /// radio button of the expressions panel, passing null as the first argument each time.
      /// </summary>
      protected void SetToolTipsText()
      {
        expressionsPanel.ChkExpressionsFormatInfoTip.SetTooltip(null, FormattingTooltips.EXPRESSIONS_FORMAT_PARENTHESIS_PLACEMENT_LOGIC);
        expressionsPanel.ChkExpressionsDontFormatLessInfoTip.SetTooltip(null, FormattingTooltips.EXPRESSIONS_FORMAT_DONT_FORMAT_OPERATIONS_LESS_THAN_X_CHARACTERS_LONG);
        expressionsPanel.ChkExpressionsMoveOpToNewLineInfoTip.SetTooltip(null, FormattingTooltips.EXPRESSIONS_MOVE_OPERATION_TO_NEW_LINE);
        expressionsPanel.RbtExpressionsPlaceAtSamePositionInfoTip.SetTooltip(null, FormattingTooltips.EXPRESSIONS_MOVE_OPERATION_PLACE_AT_THE_SAME_POSITION);
        expressionsPanel.RbtExpressionsIndentInfoTip.SetTooltip(null, FormattingTooltips.EXPRESSIONS_MOVE_OPERATION_INDENT_X_SPACES_TABS);
        expressionsPanel.ChkExpressionsShowoperationsOnMultipleLinesInfoTip.SetTooltip(null, FormattingTooltips.EXPRESSIONS_SHOW_OPERATIONS_ON_MULTIPLE_LINES);
        expressionsPanel.RbtExpressionsPlaceOpBeforeOpInfoTip.SetTooltip(null, FormattingTooltips.EXPRESSIONS_SHOW_OPERATIONS_PLACE_OPERATOR_BEFORE_OPERAND);
        expressionsPanel.RbtExpressionsPlaceOpAfterOpInfoTip.SetTooltip(null, FormattingTooltips.EXPRESSIONS_SHOW_OPERATIONS_PLACE_OPERATOR_AFTER_OPERAND);
        expressionsPanel.RbtExpressionsPlaceOpOnSeparateLineInfoTip.SetTooltip(null, FormattingTooltips.EXPRESSIONS_SHOW_OPERATIONS_PLACE_OPERATOR_ON_SEPARATE_LINE);
      }

      /// <inheritdoc />
      /// <summary>
      /// Loads control settings from <see cref="T:SelsaRen.Common.Formatting.Formatting.FormattingOptions" />
      /// </summary>
      /// <param name="fo"><see cref="T:SelsaRen.Common.Formatting.Formatting.FormattingOptions" /> with required configuration</param>
      public void LoadOptions(FormattingOptions fo)
      {
        // Controls[0] expects each child control to have at least one control of its own; an empty
        // Controls collection throws ArgumentOutOfRangeException here.
        DeAssignCommonEvents(expressionsPanel.Controls[0]);
        DeAssignCommonEvents(parenthesisControl.Controls[0]);

        FormattingOptions = fo;

        // Parenthesis settings for logical expressions are kept under the OTHER parenthesis type,
        // and SaveOptions writes them back under the same key.
        parenthesisControl.Options = fo.ParenthesisOptions.Get(Enums.ParenthesisTypes.OTHER);

        // Each radio button is checked only when the stored enum matches it, so at most one of the
        // three is checked. A value matching none leaves all three unchecked.
        expressionsPanel.RbtExpressionsPlaceOpOnSeparateLine.Checked = fo.OperationsLogicalShowOnMultipleLinesPositionType == Enums.ArithmeticSubsequentOperandsPositionType.OP_ON_SEPARATE_LINE;
        expressionsPanel.RbtExpressionsPlaceOpAfterOp.Checked = fo.OperationsLogicalShowOnMultipleLinesPositionType == Enums.ArithmeticSubsequentOperandsPositionType.OP_AFTER_OPERAND;
        expressionsPanel.RbtExpressionsPlaceOpBeforeOp.Checked = fo.OperationsLogicalShowOnMultipleLinesPositionType == Enums.ArithmeticSubsequentOperandsPositionType.OP_BEFORE_OPERAND;

        expressionsPanel.ChkExpressionsShowoperationsOnMultipleLines.Checked = fo.OperationsLogicalShowOnMultipleLines;
        expressionsPanel.SpinEditExpressionsIndent.Value = fo.OperationsLogicalOperationIndent;
        // These two indent radio buttons follow the same match rule as the position buttons above.
        expressionsPanel.RbtExpressionsIndent.Checked = fo.OperationsLogicalOperationIndentType == Enums.ExpressionFirstOperandIndentType.INDENT_X_SPACES_TABS;
        expressionsPanel.RbtExpressionsPlaceAtSamePosition.Checked = fo.OperationsLogicalOperationIndentType == Enums.ExpressionFirstOperandIndentType.PLACE_AT_THE_SAME_POSITION;
        expressionsPanel.ChkExpressionsMoveOpToNewLine.Checked = fo.OperationsLogicalMoveOperationOnNewLine;
        expressionsPanel.SpinEditExpressionsDontFormatLess.Value = fo.OperationsLogicalExceptCharactersCount;
        expressionsPanel.ChkExpressionsDontFormatLess.Checked = fo.OperationsLogicalExceptIfOperationLengthIsLess;
        expressionsPanel.ChkExpressionsFormat.Checked = fo.OperationsLogicalFormat;

        AssignCommonEvents(expressionsPanel.Controls[0]);
        AssignCommonEvents(parenthesisControl.Controls[0]);
        // Raised once, after the events are attached again, so listeners see the whole loaded
        // state in a single notification.
        OnSettingsChanged(new EventArgs());
      }

      /// <inheritdoc />
      /// <summary>
      /// Saves control settings in <see cref="T:SelsaRen.Common.Formatting.Formatting.FormattingOptions" />
      /// </summary>
      /// <param name="fo"><see cref="T:SelsaRen.Common.Formatting.Formatting.FormattingOptions" /> that will be populated</param>
      public void SaveOptions(ref FormattingOptions fo)
      {
        fo.ParenthesisOptions.UpdateOptions(Enums.ParenthesisTypes.OTHER,parenthesisControl.Options);
      
        fo.OperationsLogicalFormat = expressionsPanel.ChkExpressionsFormat.Checked;
        fo.OperationsLogicalExceptIfOperationLengthIsLess = expressionsPanel.ChkExpressionsDontFormatLess.Checked;
        // The decimal-to-int cast truncates any fraction, so a spin value of 12.7 would be stored
        // as 12.
        fo.OperationsLogicalExceptCharactersCount = (int) expressionsPanel.SpinEditExpressionsDontFormatLess.Value;
        fo.OperationsLogicalMoveOperationOnNewLine = expressionsPanel.ChkExpressionsMoveOpToNewLine.Checked;

        // These are separate ifs, not else-if. If neither radio button is checked, the indent type
        // already in fo is kept; if both were checked, the later check wins and
        // INDENT_X_SPACES_TABS is stored.
        if (expressionsPanel.RbtExpressionsPlaceAtSamePosition.Checked)
        {
          fo.OperationsLogicalOperationIndentType = Enums.ExpressionFirstOperandIndentType.PLACE_AT_THE_SAME_POSITION;
        }

        if (expressionsPanel.RbtExpressionsIndent.Checked)
        {
          fo.OperationsLogicalOperationIndentType = Enums.ExpressionFirstOperandIndentType.INDENT_X_SPACES_TABS;
        }

        fo.OperationsLogicalOperationIndent = (int) expressionsPanel.SpinEditExpressionsIndent.Value;
        fo.OperationsLogicalShowOnMultipleLines = expressionsPanel.ChkExpressionsShowoperationsOnMultipleLines.Checked;

        // The same rule applies to the three position buttons: the last checked one wins, and if
        // none is checked the existing value stays.
        if (expressionsPanel.RbtExpressionsPlaceOpBeforeOp.Checked)
        {
          fo.OperationsLogicalShowOnMultipleLinesPositionType = Enums.ArithmeticSubsequentOperandsPositionType.OP_BEFORE_OPERAND;
        }

        if (expressionsPanel.RbtExpressionsPlaceOpAfterOp.Checked)
        {
          fo.OperationsLogicalShowOnMultipleLinesPositionType = Enums.ArithmeticSubsequentOperandsPositionType.OP_AFTER_OPERAND;
        }

        if (expressionsPanel.RbtExpressionsPlaceOpOnSeparateLine.Checked)
        {
          fo.OperationsLogicalShowOnMultipleLinesPositionType = Enums.ArithmeticSubsequentOperandsPositionType.OP_ON_SEPARATE_LINE;
        }
      }


      /// <summary>
      /// Limits the "don't format if shorter than" count to 1 through 160 characters and the indent
      /// to 0 through 20. The constructor calls this before any LoadOptions call assigns values.
      /// </summary>
      protected void LoadMinMaxForNums()
      {
        expressionsPanel.SpinEditExpressionsDontFormatLess.Properties. MinValue = new decimal(1);
        expressionsPanel.SpinEditExpressionsDontFormatLess.Properties.MaxValue = new decimal(160);
        expressionsPanel.SpinEditExpressionsIndent.Properties.MinValue = new decimal(0);
        expressionsPanel.SpinEditExpressionsIndent.Properties.MaxValue = new decimal(20);
      }

      /// <summary>
      /// This handler is attached to Load in InitializeComponent. It reads the primary screen, not
      /// the screen that shows the control. On a 1920-pixel-wide screen the panel's maximum size
      /// becomes 368×272; at 3800 pixels or wider it keeps the designer's 382×246.
      /// </summary>
      private void LogicalDX_Load(object sender, EventArgs e)
      {
        if (Screen.PrimaryScreen.Bounds.Width < 3800)
        {
          expressionsPanel.MaximumSize = new Size(368, 272);
        }
      }
    }
}
