/*
 * A settings panel that moves the logical-operation formatting options between a FormattingOptions
 * object and two child controls: an expression panel and a parenthesis control. FetchProfile
 * copies values from the options into the controls. It does this between DeAssignCommonEvents and
 * AssignCommonEvents, then raises one settings-changed notification. StoreProfile lets the base
 * class store its generic settings first, then writes the parenthesis options and each expression
 * setting back through the ref parameter. LoadMinMaxForNums sets the allowed ranges of the two
 * numeric inputs.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Printing;

namespace SelsaRen.Refactor.Controls.Options.Expressions
{
	// BEGIN "Logical"
	public class Logical: SelsaRen.Refactor.Controls.Options.RefactorSettingsPanel
	{
		private System.ComponentModel.IContainer components = null;
		private SelsaRen.Refactor.Controls.Format.ExpressionPanel expressionsPanel;
		private SelsaRen.Refactor.Controls.Format.ParenthesisContol parenthesisControl;

		public Logical()
		{
			// Required for Windows Forms object model support.
			//
			InitializeComponent();
			// InitializeComponent must run first, because expressionsPanel and parenthesisControl
			// are null until it creates them.
			SetupTab();
		}

		/// <summary>
		/// Only the expression panel's controls get tooltip texts here, taken from the formatting
		/// tooltip resources; the parenthesis control gets none.
		/// </summary>
		protected override void SetToolTipsText()
		{
			this.expressionsPanel.ChkExpressionsFormat.ToolTipText = SelsaRen.Refactor.Properties.FormattingTooltips.EXPRESSIONS_FORMAT_PARENTHESIS_PLACEMENT_LOGIC;
			this.expressionsPanel.ChkExpressionsDontFormatLess.ToolTipText = SelsaRen.Refactor.Properties.FormattingTooltips.EXPRESSIONS_FORMAT_DONT_FORMAT_OPERATIONS_LESS_THAN_X_CHARACTERS_LONG;
			this.expressionsPanel.ChkExpressionsMoveOpToNewLine.ToolTipText = SelsaRen.Refactor.Properties.FormattingTooltips.EXPRESSIONS_MOVE_OPERATION_TO_NEW_LINE;
			this.expressionsPanel.RbtExpressionsPlaceAtSamePosition.ToolTipText = SelsaRen.Refactor.Properties.FormattingTooltips.EXPRESSIONS_MOVE_OPERATION_PLACE_AT_THE_SAME_POSITION;
			this.expressionsPanel.RbtExpressionsIndent.ToolTipText = SelsaRen.Refactor.Properties.FormattingTooltips.EXPRESSIONS_MOVE_OPERATION_INDENT_X_SPACES_TABS;
			this.expressionsPanel.ChkExpressionsShowoperationsOnMultipleLines.ToolTipText = SelsaRen.Refactor.Properties.FormattingTooltips.EXPRESSIONS_SHOW_OPERATIONS_ON_MULTIPLE_LINES;
			this.expressionsPanel.RbtExpressionsPlaceOpBeforeOp.ToolTipText = SelsaRen.Refactor.Properties.FormattingTooltips.EXPRESSIONS_SHOW_OPERATIONS_PLACE_OPERATOR_BEFORE_OPERAND;
			this.expressionsPanel.RbtExpressionsPlaceOpAfterOp.ToolTipText = SelsaRen.Refactor.Properties.FormattingTooltips.EXPRESSIONS_SHOW_OPERATIONS_PLACE_OPERATOR_AFTER_OPERAND;
			this.expressionsPanel.RbtExpressionsPlaceOpOnSeparateLine.ToolTipText = SelsaRen.Refactor.Properties.FormattingTooltips.EXPRESSIONS_SHOW_OPERATIONS_PLACE_OPERATOR_ON_SEPARATE_LINE;
		}

		public override void FetchProfile(SelsaRen.Common.Formatting.Formatting.FormattingOptions fo)
		{
		    // All control assignments below happen between this call and AssignCommonEvents, and
		    // the settings-changed notification comes only after both.
		    this.DeAssignCommonEvents(null);

		    this.FormattingOptions = fo;

		    // parenthesis
		    this.parenthesisControl.Options = fo.ParenthesisOptions.Get(SelsaRen.Common.Formatting.Formatting.Enums.ParenthesisTypes.Logical);
				
			// expressions
			this.expressionsPanel.RbtExpressionsPlaceOpOnSeparateLine.Checked = (fo.OperationsLogicalShowOnMultipleLinesPositionType == SelsaRen.Common.Formatting.Formatting.Enums.ArithmeticSubsequentOperandsPositionType.PlaceOperatorOnSeparateLine);
			// Each radio button is tested against the enum on its own, so a value matching none of
			// the three members leaves all three unchecked.
			this.expressionsPanel.RbtExpressionsPlaceOpAfterOp.Checked = (fo.OperationsLogicalShowOnMultipleLinesPositionType == SelsaRen.Common.Formatting.Formatting.Enums.ArithmeticSubsequentOperandsPositionType.PlaceOperatorAfterOperand);
			this.expressionsPanel.RbtExpressionsPlaceOpBeforeOp.Checked = (fo.OperationsLogicalShowOnMultipleLinesPositionType == SelsaRen.Common.Formatting.Formatting.Enums.ArithmeticSubsequentOperandsPositionType.PlaceOperatorBeforeOperand);
			this.expressionsPanel.ChkExpressionsShowoperationsOnMultipleLines.Checked = fo.OperationsLogicalShowOnMultipleLines;
			this.expressionsPanel.RbtExpressionsIndent.Value = fo.OperationsLogicalOperationIndent;
			// Fixed checks the indent button and SamePosition checks the same-position button; any
			// other indent type leaves both unchecked.
			this.expressionsPanel.RbtExpressionsIndent.Checked = (fo.OperationsLogicalOperationIndentType == SelsaRen.Common.Formatting.Formatting.Enums.ExpressionFirstOperandIndentType.Fixed);
			this.expressionsPanel.RbtExpressionsPlaceAtSamePosition.Checked = (fo.OperationsLogicalOperationIndentType == SelsaRen.Common.Formatting.Formatting.Enums.ExpressionFirstOperandIndentType.SamePosition);
			this.expressionsPanel.ChkExpressionsMoveOpToNewLine.Checked = fo.OperationsLogicalMoveOperationOnNewLine;
			this.expressionsPanel.ChkExpressionsDontFormatLess.Value = fo.OperationsLogicalExceptCharactersCount;
			this.expressionsPanel.ChkExpressionsDontFormatLess.Checked = fo.OperationsLogicalExceptIfOperationLengthIsLess;
			this.expressionsPanel.ChkExpressionsFormat.Checked = fo.OperationsLogicalFormat;
            AssignCommonEvents(null);

            // Raised once, after the events are reassigned, so the whole load counts as a single
            // change.
            OnSettingsChanged(new EventArgs());
        }

		/// <summary>
		/// The ref parameter is written in place: generic settings go in first, then the
		/// parenthesis and expression fields of this panel.
		/// </summary>
		public override void StoreProfile(ref SelsaRen.Common.Formatting.Formatting.FormattingOptions fo)
		{
			// generic controls (options sets, ...)
			base.StoreProfile(ref fo);

			// parenthesis
		    fo.ParenthesisOptions.UpdateOptions(SelsaRen.Common.Formatting.Formatting.Enums.ParenthesisTypes.Logical, this.parenthesisControl.Options);

            // expressions
            fo.OperationsLogicalFormat = this.expressionsPanel.ChkExpressionsFormat.Checked;
			fo.OperationsLogicalExceptIfOperationLengthIsLess = this.expressionsPanel.ChkExpressionsDontFormatLess.Checked;
			fo.OperationsLogicalExceptCharactersCount = this.expressionsPanel.ChkExpressionsDontFormatLess.Value;
			fo.OperationsLogicalMoveOperationOnNewLine = this.expressionsPanel.ChkExpressionsMoveOpToNewLine.Checked;
			// If neither indent radio button is checked, OperationsLogicalOperationIndentType
			// keeps the value fo already had. The indent count below is stored whichever button is
			// checked.
			if (this.expressionsPanel.RbtExpressionsPlaceAtSamePosition.Checked)
			    fo.OperationsLogicalOperationIndentType = SelsaRen.Common.Formatting.Formatting.Enums.ExpressionFirstOperandIndentType.SamePosition;
			if (this.expressionsPanel.RbtExpressionsIndent.Checked)
			    fo.OperationsLogicalOperationIndentType = SelsaRen.Common.Formatting.Formatting.Enums.ExpressionFirstOperandIndentType.Fixed;
			fo.OperationsLogicalOperationIndent = this.expressionsPanel.RbtExpressionsIndent.Value;
			fo.OperationsLogicalShowOnMultipleLines = this.expressionsPanel.ChkExpressionsShowoperationsOnMultipleLines.Checked;
			// These checks run in order, so if more than one button were checked the last match
			// (separate line) would win. If none is checked, the previous position type stays.
			if (this.expressionsPanel.RbtExpressionsPlaceOpBeforeOp.Checked)
			    fo.OperationsLogicalShowOnMultipleLinesPositionType = SelsaRen.Common.Formatting.Formatting.Enums.ArithmeticSubsequentOperandsPositionType.PlaceOperatorBeforeOperand;
			if (this.expressionsPanel.RbtExpressionsPlaceOpAfterOp.Checked)
			    fo.OperationsLogicalShowOnMultipleLinesPositionType = SelsaRen.Common.Formatting.Formatting.Enums.ArithmeticSubsequentOperandsPositionType.PlaceOperatorAfterOperand;
			if (this.expressionsPanel.RbtExpressionsPlaceOpOnSeparateLine.Checked)
			    fo.OperationsLogicalShowOnMultipleLinesPositionType = SelsaRen.Common.Formatting.Formatting.Enums.ArithmeticSubsequentOperandsPositionType.PlaceOperatorOnSeparateLine;
		}
		/// <summary>
		/// For example, the short-operation exception allows 1 to 160 characters and the fixed
		/// indent allows 0 to 20.
		/// </summary>
		protected override void LoadMinMaxForNums()
		{
            // numeric
            this.expressionsPanel.ChkExpressionsDontFormatLess.Minimum = 1;
			this.expressionsPanel.ChkExpressionsDontFormatLess.Maximum = 160;
			this.expressionsPanel.RbtExpressionsIndent.Minimum = 0;
			this.expressionsPanel.RbtExpressionsIndent.Maximum = 20;
		}

		/// <summary>
		/// Owned components are disposed only on an explicit dispose (disposing true) and only when
		/// the container was created.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

        #region XGenerated Code
        /// <summary>
        /// Both children dock to the top. WinForms docks controls in reverse collection order, so
        /// expressionsPanel (added last) sits at the top and parenthesisControl below it, matching
        /// their locations 0 and 194. The parenthesis options loaded from resources are only an
        /// initial value, which FetchProfile replaces.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Logical));
            this.expressionsPanel = new SelsaRen.Refactor.Controls.Format.ExpressionPanel();
            this.parenthesisControl = new SelsaRen.Refactor.Controls.Format.ParenthesisContol();
            this.SuspendLayout();
            // 
            // expressionsPanel
            // 
            this.expressionsPanel.AutoSize = true;
            this.expressionsPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.expressionsPanel.BackColor = System.Drawing.Color.White;
            this.expressionsPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.expressionsPanel.HeaderText = "Logical operations";
            this.expressionsPanel.Location = new System.Drawing.Point(0, 0);
            this.expressionsPanel.Name = "expressionsPanel";
            this.expressionsPanel.Size = new System.Drawing.Size(383, 194);
            this.expressionsPanel.TabIndex = 3;
            // 
            // parenthesisControl
            // 
            this.parenthesisControl.AutoSize = true;
            this.parenthesisControl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.parenthesisControl.BackColor = System.Drawing.Color.White;
            this.parenthesisControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.parenthesisControl.HeaderText = "Logical expressions";
            this.parenthesisControl.Location = new System.Drawing.Point(0, 194);
            this.parenthesisControl.Name = "parenthesisControl";
            this.parenthesisControl.Options = ((SelsaRen.Common.Formatting.Formatting.Formatters.Parenthesis.ParenthesisTypeOptions)(resources.GetObject("parenthesisControl.Options")));
            this.parenthesisControl.Padding = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.parenthesisControl.ShowCodeOptions = false;
            this.parenthesisControl.ShowHeader = false;
            this.parenthesisControl.Size = new System.Drawing.Size(383, 272);
            this.parenthesisControl.TabIndex = 6;
            // 
            // Logical
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.parenthesisControl);
            this.Controls.Add(this.expressionsPanel);
            this.Name = "Logical";
            this.Size = new System.Drawing.Size(383, 463);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
	// END "Logical"
}
