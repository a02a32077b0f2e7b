using SelsaRen.Common.Formatting.UI.Controls;
using System.ComponentModel;
using System.Windows.Forms;

namespace SelsaRen.Refactor.Controls.Format
{
    partial class ExpressionPanel
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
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
            this.lblExpressionsOper = new System.Windows.Forms.Label();
            this.chkExpressionsFormat = new SelsaRen.Common.Formatting.UI.Controls.AxCheckBox();
            this.chkExpressionsDontFormatLess = new SelsaRen.Common.Formatting.UI.Controls.AxCheckBoxIntUpDown();
            this.chkExpressionsMoveOpToNewLine = new SelsaRen.Common.Formatting.UI.Controls.AxCheckBox();
            this.rbtExpressionsPlaceAtSamePosition = new SelsaRen.Common.Formatting.UI.Controls.AxRadioButton();
            this.rbtExpressionsIndent = new SelsaRen.Common.Formatting.UI.Controls.AxRadioButtonIntUpDown();
            this.chkExpressionsShowoperationsOnMultipleLines = new SelsaRen.Common.Formatting.UI.Controls.AxCheckBox();
            this.rbtExpressionsPlaceOpBeforeOp = new SelsaRen.Common.Formatting.UI.Controls.AxRadioButton();
            this.rbtExpressionsPlaceOpAfterOp = new SelsaRen.Common.Formatting.UI.Controls.AxRadioButton();
            this.rbtExpressionsPlaceOpOnSeparateLine = new SelsaRen.Common.Formatting.UI.Controls.AxRadioButton();
            this.chkAddSpacesAroundOperators = new SelsaRen.Common.Formatting.UI.Controls.AxCheckBox();
            this.SuspendLayout();
            // 
            // lblExpressionsOper
            // 
            this.lblExpressionsOper.AutoSize = true;
            this.lblExpressionsOper.BackColor = System.Drawing.Color.White;
            this.lblExpressionsOper.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblExpressionsOper.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblExpressionsOper.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.lblExpressionsOper.Location = new System.Drawing.Point(0, 0);
            this.lblExpressionsOper.Margin = new System.Windows.Forms.Padding(1);
            this.lblExpressionsOper.Name = "lblExpressionsOper";
            this.lblExpressionsOper.Padding = new System.Windows.Forms.Padding(0, 0, 0, 4);
            this.lblExpressionsOper.Size = new System.Drawing.Size(87, 25);
            this.lblExpressionsOper.TabIndex = 211;
            this.lblExpressionsOper.Text = "Operations";
            // 
            // chkExpressionsFormat
            // 
            this.chkExpressionsFormat.AutoSize = false;
            this.chkExpressionsFormat.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.chkExpressionsFormat.AxParent = null;
            this.chkExpressionsFormat.BackColor = System.Drawing.Color.White;
            this.chkExpressionsFormat.CheckBoxManualWidth = 116;
            this.chkExpressionsFormat.Checked = false;
            this.chkExpressionsFormat.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkExpressionsFormat.Location = new System.Drawing.Point(0, 25);
            this.chkExpressionsFormat.Margin = new System.Windows.Forms.Padding(1);
            this.chkExpressionsFormat.MaximumSize = new System.Drawing.Size(0, 19);
            this.chkExpressionsFormat.MinimumSize = new System.Drawing.Size(0, 19);
            this.chkExpressionsFormat.Name = "chkExpressionsFormat";
            this.chkExpressionsFormat.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.chkExpressionsFormat.Size = new System.Drawing.Size(382, 19);
            this.chkExpressionsFormat.TabIndex = 212;
            this.chkExpressionsFormat.TextLeft = "Format operations";
            this.chkExpressionsFormat.ToolTipVisible = true;
            // 
            // chkExpressionsDontFormatLess
            // 
            this.chkExpressionsDontFormatLess.AutoSize = false;
            this.chkExpressionsDontFormatLess.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.chkExpressionsDontFormatLess.AxParent = null;
            this.chkExpressionsDontFormatLess.BackColor = System.Drawing.Color.White;
            this.chkExpressionsDontFormatLess.CheckBoxManualWidth = 215;
            this.chkExpressionsDontFormatLess.Checked = false;
            this.chkExpressionsDontFormatLess.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkExpressionsDontFormatLess.IntUpDownWidth = 34;
            this.chkExpressionsDontFormatLess.Location = new System.Drawing.Point(0, 44);
            this.chkExpressionsDontFormatLess.Margin = new System.Windows.Forms.Padding(1);
            this.chkExpressionsDontFormatLess.MaximumSize = new System.Drawing.Size(393, 22);
            this.chkExpressionsDontFormatLess.MinimumSize = new System.Drawing.Size(393, 22);
            this.chkExpressionsDontFormatLess.Name = "chkExpressionsDontFormatLess";
            this.chkExpressionsDontFormatLess.Padding = new System.Windows.Forms.Padding(40, 0, 0, 0);
            this.chkExpressionsDontFormatLess.Size = new System.Drawing.Size(393, 22);
            this.chkExpressionsDontFormatLess.TabIndex = 213;
            this.chkExpressionsDontFormatLess.TextLeft = "Don\'t format operations less than";
            this.chkExpressionsDontFormatLess.TextRight = "characters long";
            this.chkExpressionsDontFormatLess.ToolTipVisible = true;
            this.chkExpressionsDontFormatLess.Value = 4;
            // 
            // chkExpressionsMoveOpToNewLine
            // 
            this.chkExpressionsMoveOpToNewLine.AutoSize = false;
            this.chkExpressionsMoveOpToNewLine.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.chkExpressionsMoveOpToNewLine.AxParent = null;
            this.chkExpressionsMoveOpToNewLine.BackColor = System.Drawing.Color.White;
            this.chkExpressionsMoveOpToNewLine.CheckBoxManualWidth = 173;
            this.chkExpressionsMoveOpToNewLine.Checked = false;
            this.chkExpressionsMoveOpToNewLine.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkExpressionsMoveOpToNewLine.Location = new System.Drawing.Point(0, 66);
            this.chkExpressionsMoveOpToNewLine.Margin = new System.Windows.Forms.Padding(1);
            this.chkExpressionsMoveOpToNewLine.MaximumSize = new System.Drawing.Size(0, 19);
            this.chkExpressionsMoveOpToNewLine.MinimumSize = new System.Drawing.Size(0, 19);
            this.chkExpressionsMoveOpToNewLine.Name = "chkExpressionsMoveOpToNewLine";
            this.chkExpressionsMoveOpToNewLine.Padding = new System.Windows.Forms.Padding(40, 0, 0, 0);
            this.chkExpressionsMoveOpToNewLine.Size = new System.Drawing.Size(382, 19);
            this.chkExpressionsMoveOpToNewLine.TabIndex = 214;
            this.chkExpressionsMoveOpToNewLine.TextLeft = "Move operation to a new line";
            this.chkExpressionsMoveOpToNewLine.ToolTipVisible = true;
            // 
            // rbtExpressionsPlaceAtSamePosition
            // 
            this.rbtExpressionsPlaceAtSamePosition.AutoSize = false;
            this.rbtExpressionsPlaceAtSamePosition.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.rbtExpressionsPlaceAtSamePosition.AxParent = null;
            this.rbtExpressionsPlaceAtSamePosition.BackColor = System.Drawing.Color.White;
            this.rbtExpressionsPlaceAtSamePosition.Checked = false;
            this.rbtExpressionsPlaceAtSamePosition.Dock = System.Windows.Forms.DockStyle.Top;
            this.rbtExpressionsPlaceAtSamePosition.Location = new System.Drawing.Point(0, 85);
            this.rbtExpressionsPlaceAtSamePosition.Margin = new System.Windows.Forms.Padding(1);
            this.rbtExpressionsPlaceAtSamePosition.MaximumSize = new System.Drawing.Size(0, 17);
            this.rbtExpressionsPlaceAtSamePosition.MinimumSize = new System.Drawing.Size(0, 17);
            this.rbtExpressionsPlaceAtSamePosition.Name = "rbtExpressionsPlaceAtSamePosition";
            this.rbtExpressionsPlaceAtSamePosition.Padding = new System.Windows.Forms.Padding(60, 0, 0, 0);
            this.rbtExpressionsPlaceAtSamePosition.Size = new System.Drawing.Size(382, 17);
            this.rbtExpressionsPlaceAtSamePosition.TabIndex = 215;
            this.rbtExpressionsPlaceAtSamePosition.TextLeft = "Place at same position";
            this.rbtExpressionsPlaceAtSamePosition.ToolTipVisible = true;
            // 
            // rbtExpressionsIndent
            // 
            this.rbtExpressionsIndent.AutoSize = false;
            this.rbtExpressionsIndent.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.rbtExpressionsIndent.AxParent = null;
            this.rbtExpressionsIndent.BackColor = System.Drawing.Color.White;
            this.rbtExpressionsIndent.Checked = false;
            this.rbtExpressionsIndent.Dock = System.Windows.Forms.DockStyle.Top;
            this.rbtExpressionsIndent.IntUpDownWidth = 43;
            this.rbtExpressionsIndent.Location = new System.Drawing.Point(0, 102);
            this.rbtExpressionsIndent.Margin = new System.Windows.Forms.Padding(1);
            this.rbtExpressionsIndent.MaximumSize = new System.Drawing.Size(0, 22);
            this.rbtExpressionsIndent.MinimumSize = new System.Drawing.Size(250, 22);
            this.rbtExpressionsIndent.Name = "rbtExpressionsIndent";
            this.rbtExpressionsIndent.Padding = new System.Windows.Forms.Padding(60, 0, 0, 0);
            this.rbtExpressionsIndent.Size = new System.Drawing.Size(382, 22);
            this.rbtExpressionsIndent.TabIndex = 216;
            this.rbtExpressionsIndent.TextLeft = "Indent";
            this.rbtExpressionsIndent.TextRight = "spaces";
            this.rbtExpressionsIndent.ToolTipVisible = true;
            this.rbtExpressionsIndent.Value = 4;
            // 
            // chkExpressionsShowoperationsOnMultipleLines
            // 
            this.chkExpressionsShowoperationsOnMultipleLines.AutoSize = false;
            this.chkExpressionsShowoperationsOnMultipleLines.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.chkExpressionsShowoperationsOnMultipleLines.AxParent = null;
            this.chkExpressionsShowoperationsOnMultipleLines.BackColor = System.Drawing.Color.White;
            this.chkExpressionsShowoperationsOnMultipleLines.CheckBoxManualWidth = 198;
            this.chkExpressionsShowoperationsOnMultipleLines.Checked = false;
            this.chkExpressionsShowoperationsOnMultipleLines.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkExpressionsShowoperationsOnMultipleLines.Location = new System.Drawing.Point(0, 124);
            this.chkExpressionsShowoperationsOnMultipleLines.Margin = new System.Windows.Forms.Padding(1);
            this.chkExpressionsShowoperationsOnMultipleLines.MaximumSize = new System.Drawing.Size(0, 19);
            this.chkExpressionsShowoperationsOnMultipleLines.MinimumSize = new System.Drawing.Size(0, 19);
            this.chkExpressionsShowoperationsOnMultipleLines.Name = "chkExpressionsShowoperationsOnMultipleLines";
            this.chkExpressionsShowoperationsOnMultipleLines.Padding = new System.Windows.Forms.Padding(40, 0, 0, 0);
            this.chkExpressionsShowoperationsOnMultipleLines.Size = new System.Drawing.Size(382, 19);
            this.chkExpressionsShowoperationsOnMultipleLines.TabIndex = 217;
            this.chkExpressionsShowoperationsOnMultipleLines.TextLeft = "Show operations on multiple lines";
            this.chkExpressionsShowoperationsOnMultipleLines.ToolTipVisible = true;
            // 
            // rbtExpressionsPlaceOpBeforeOp
            // 
            this.rbtExpressionsPlaceOpBeforeOp.AutoSize = false;
            this.rbtExpressionsPlaceOpBeforeOp.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.rbtExpressionsPlaceOpBeforeOp.AxParent = null;
            this.rbtExpressionsPlaceOpBeforeOp.BackColor = System.Drawing.Color.White;
            this.rbtExpressionsPlaceOpBeforeOp.Checked = false;
            this.rbtExpressionsPlaceOpBeforeOp.Dock = System.Windows.Forms.DockStyle.Top;
            this.rbtExpressionsPlaceOpBeforeOp.Location = new System.Drawing.Point(0, 143);
            this.rbtExpressionsPlaceOpBeforeOp.Margin = new System.Windows.Forms.Padding(1);
            this.rbtExpressionsPlaceOpBeforeOp.MaximumSize = new System.Drawing.Size(0, 17);
            this.rbtExpressionsPlaceOpBeforeOp.MinimumSize = new System.Drawing.Size(0, 17);
            this.rbtExpressionsPlaceOpBeforeOp.Name = "rbtExpressionsPlaceOpBeforeOp";
            this.rbtExpressionsPlaceOpBeforeOp.Padding = new System.Windows.Forms.Padding(60, 0, 0, 0);
            this.rbtExpressionsPlaceOpBeforeOp.Size = new System.Drawing.Size(382, 17);
            this.rbtExpressionsPlaceOpBeforeOp.TabIndex = 218;
            this.rbtExpressionsPlaceOpBeforeOp.TextLeft = "Place operator before operand";
            this.rbtExpressionsPlaceOpBeforeOp.ToolTipVisible = true;
            // 
            // rbtExpressionsPlaceOpAfterOp
            // 
            this.rbtExpressionsPlaceOpAfterOp.AutoSize = false;
            this.rbtExpressionsPlaceOpAfterOp.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.rbtExpressionsPlaceOpAfterOp.AxParent = null;
            this.rbtExpressionsPlaceOpAfterOp.BackColor = System.Drawing.Color.White;
            this.rbtExpressionsPlaceOpAfterOp.Checked = false;
            this.rbtExpressionsPlaceOpAfterOp.Dock = System.Windows.Forms.DockStyle.Top;
            this.rbtExpressionsPlaceOpAfterOp.Location = new System.Drawing.Point(0, 160);
            this.rbtExpressionsPlaceOpAfterOp.Margin = new System.Windows.Forms.Padding(1);
            this.rbtExpressionsPlaceOpAfterOp.MaximumSize = new System.Drawing.Size(0, 17);
            this.rbtExpressionsPlaceOpAfterOp.MinimumSize = new System.Drawing.Size(0, 17);
            this.rbtExpressionsPlaceOpAfterOp.Name = "rbtExpressionsPlaceOpAfterOp";
            this.rbtExpressionsPlaceOpAfterOp.Padding = new System.Windows.Forms.Padding(60, 0, 0, 0);
            this.rbtExpressionsPlaceOpAfterOp.Size = new System.Drawing.Size(382, 17);
            this.rbtExpressionsPlaceOpAfterOp.TabIndex = 219;
            this.rbtExpressionsPlaceOpAfterOp.TextLeft = "Place operator after operand";
            this.rbtExpressionsPlaceOpAfterOp.ToolTipVisible = true;
            // 
            // rbtExpressionsPlaceOpOnSeparateLine
            // 
            this.rbtExpressionsPlaceOpOnSeparateLine.AutoSize = false;
            this.rbtExpressionsPlaceOpOnSeparateLine.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.rbtExpressionsPlaceOpOnSeparateLine.AxParent = null;
            this.rbtExpressionsPlaceOpOnSeparateLine.BackColor = System.Drawing.Color.White;
            this.rbtExpressionsPlaceOpOnSeparateLine.Checked = false;
            this.rbtExpressionsPlaceOpOnSeparateLine.Dock = System.Windows.Forms.DockStyle.Top;
            this.rbtExpressionsPlaceOpOnSeparateLine.Location = new System.Drawing.Point(0, 177);
            this.rbtExpressionsPlaceOpOnSeparateLine.Margin = new System.Windows.Forms.Padding(1);
            this.rbtExpressionsPlaceOpOnSeparateLine.MaximumSize = new System.Drawing.Size(0, 17);
            this.rbtExpressionsPlaceOpOnSeparateLine.MinimumSize = new System.Drawing.Size(0, 17);
            this.rbtExpressionsPlaceOpOnSeparateLine.Name = "rbtExpressionsPlaceOpOnSeparateLine";
            this.rbtExpressionsPlaceOpOnSeparateLine.Padding = new System.Windows.Forms.Padding(60, 0, 0, 0);
            this.rbtExpressionsPlaceOpOnSeparateLine.Size = new System.Drawing.Size(382, 17);
            this.rbtExpressionsPlaceOpOnSeparateLine.TabIndex = 220;
            this.rbtExpressionsPlaceOpOnSeparateLine.TextLeft = "Place operator on separate line";
            this.rbtExpressionsPlaceOpOnSeparateLine.ToolTipVisible = true;
            // 
            // chkAddSpacesAroundOperators
            // 
            this.chkAddSpacesAroundOperators.AutoSize = false;
            this.chkAddSpacesAroundOperators.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.chkAddSpacesAroundOperators.AxParent = null;
            this.chkAddSpacesAroundOperators.BackColor = System.Drawing.Color.White;
            this.chkAddSpacesAroundOperators.CheckBoxManualWidth = 173;
            this.chkAddSpacesAroundOperators.Checked = false;
            this.chkAddSpacesAroundOperators.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkAddSpacesAroundOperators.Location = new System.Drawing.Point(0, 194);
            this.chkAddSpacesAroundOperators.Margin = new System.Windows.Forms.Padding(1);
            this.chkAddSpacesAroundOperators.MaximumSize = new System.Drawing.Size(0, 19);
            this.chkAddSpacesAroundOperators.MinimumSize = new System.Drawing.Size(0, 19);
            this.chkAddSpacesAroundOperators.Name = "chkAddSpacesAroundOperators";
            this.chkAddSpacesAroundOperators.Padding = new System.Windows.Forms.Padding(40, 0, 0, 0);
            this.chkAddSpacesAroundOperators.Size = new System.Drawing.Size(382, 19);
            this.chkAddSpacesAroundOperators.TabIndex = 221;
            this.chkAddSpacesAroundOperators.TextLeft = "Add spaces around operators";
            this.chkAddSpacesAroundOperators.ToolTipVisible = true;
            this.chkAddSpacesAroundOperators.VisibleChanged += new System.EventHandler(this.ChkAddSpacesAroundOperators_VisibleChanged);
            // 
            // ExpressionPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.chkAddSpacesAroundOperators);
            this.Controls.Add(this.rbtExpressionsPlaceOpOnSeparateLine);
            this.Controls.Add(this.rbtExpressionsPlaceOpAfterOp);
            this.Controls.Add(this.rbtExpressionsPlaceOpBeforeOp);
            this.Controls.Add(this.chkExpressionsShowoperationsOnMultipleLines);
            this.Controls.Add(this.rbtExpressionsIndent);
            this.Controls.Add(this.rbtExpressionsPlaceAtSamePosition);
            this.Controls.Add(this.chkExpressionsMoveOpToNewLine);
            this.Controls.Add(this.chkExpressionsDontFormatLess);
            this.Controls.Add(this.chkExpressionsFormat);
            this.Controls.Add(this.lblExpressionsOper);
            this.Name = "ExpressionPanel";
            this.Size = new System.Drawing.Size(382, 220);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private System.Windows.Forms.Label lblExpressionsOper;
        private SelsaRen.Common.Formatting.UI.Controls.AxCheckBox chkExpressionsFormat;
        private SelsaRen.Common.Formatting.UI.Controls.AxCheckBoxIntUpDown chkExpressionsDontFormatLess;
        private SelsaRen.Common.Formatting.UI.Controls.AxCheckBox chkExpressionsMoveOpToNewLine;
        private SelsaRen.Common.Formatting.UI.Controls.AxRadioButton rbtExpressionsPlaceAtSamePosition;
        private SelsaRen.Common.Formatting.UI.Controls.AxRadioButtonIntUpDown rbtExpressionsIndent;
        private SelsaRen.Common.Formatting.UI.Controls.AxCheckBox chkExpressionsShowoperationsOnMultipleLines;
        private SelsaRen.Common.Formatting.UI.Controls.AxRadioButton rbtExpressionsPlaceOpBeforeOp;
        private SelsaRen.Common.Formatting.UI.Controls.AxRadioButton rbtExpressionsPlaceOpAfterOp;
        private SelsaRen.Common.Formatting.UI.Controls.AxRadioButton rbtExpressionsPlaceOpOnSeparateLine;
        private SelsaRen.Common.Formatting.UI.Controls.AxCheckBox chkAddSpacesAroundOperators;
    }
}
