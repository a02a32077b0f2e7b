namespace SelsaRen.Refactor.Controls.Options
{
    partial class Comments
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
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
            this.lblCommentsCommentRemoval = new System.Windows.Forms.Label();
            this.lblCommentsCommentType = new System.Windows.Forms.Label();
            this.lblCommentsCom = new System.Windows.Forms.Label();
            this.chkCommentsFormatComments = new SelsaRen.Common.Formatting.UI.Controls.AxCheckBox();
            this.lblCommentsBlockComments = new System.Windows.Forms.Label();
            this.chkCommentsInsertEmptyLineBeforeBlockComments = new SelsaRen.Common.Formatting.UI.Controls.AxCheckBox();
            this.chkCommentsInsertEmptyLineAfterBlockComments = new SelsaRen.Common.Formatting.UI.Controls.AxCheckBox();
            this.chkCommentsAddBorderAboveBlockComments = new SelsaRen.Common.Formatting.UI.Controls.AxCheckBoxEditBox();
            this.chkCommentsAddBorderBelowBlockComments = new SelsaRen.Common.Formatting.UI.Controls.AxCheckBoxEditBox();
            this.chkCommentsEnforceCommentType = new SelsaRen.Common.Formatting.UI.Controls.AxCheckBox();
            this.rbtCommentschangeAllcommentsToBlockComments = new SelsaRen.Common.Formatting.UI.Controls.AxRadioButton();
            this.rbtCommentschangeAllCommentsToLineComments = new SelsaRen.Common.Formatting.UI.Controls.AxRadioButton();
            this.chkCommentsRemoveAllBlockComments = new SelsaRen.Common.Formatting.UI.Controls.AxCheckBox();
            this.chkCommentsRemoveAllLineComments = new SelsaRen.Common.Formatting.UI.Controls.AxCheckBox();
            this.SuspendLayout();
            // 
            // lblCommentsCommentRemoval
            // 
            this.lblCommentsCommentRemoval.AutoSize = true;
            this.lblCommentsCommentRemoval.BackColor = System.Drawing.Color.Transparent;
            this.lblCommentsCommentRemoval.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblCommentsCommentRemoval.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCommentsCommentRemoval.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.lblCommentsCommentRemoval.Location = new System.Drawing.Point(0, 257);
            this.lblCommentsCommentRemoval.Margin = new System.Windows.Forms.Padding(1);
            this.lblCommentsCommentRemoval.Name = "lblCommentsCommentRemoval";
            this.lblCommentsCommentRemoval.Padding = new System.Windows.Forms.Padding(20, 10, 0, 4);
            this.lblCommentsCommentRemoval.Size = new System.Drawing.Size(160, 35);
            this.lblCommentsCommentRemoval.TabIndex = 210;
            this.lblCommentsCommentRemoval.Text = "Comment removal";
            // 
            // lblCommentsCommentType
            // 
            this.lblCommentsCommentType.AutoSize = true;
            this.lblCommentsCommentType.BackColor = System.Drawing.Color.Transparent;
            this.lblCommentsCommentType.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblCommentsCommentType.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCommentsCommentType.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.lblCommentsCommentType.Location = new System.Drawing.Point(0, 169);
            this.lblCommentsCommentType.Margin = new System.Windows.Forms.Padding(1);
            this.lblCommentsCommentType.Name = "lblCommentsCommentType";
            this.lblCommentsCommentType.Padding = new System.Windows.Forms.Padding(20, 10, 0, 4);
            this.lblCommentsCommentType.Size = new System.Drawing.Size(133, 35);
            this.lblCommentsCommentType.TabIndex = 210;
            this.lblCommentsCommentType.Text = "Comment type";
            // 
            // lblCommentsCom
            // 
            this.lblCommentsCom.AutoSize = true;
            this.lblCommentsCom.BackColor = System.Drawing.Color.Transparent;
            this.lblCommentsCom.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblCommentsCom.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCommentsCom.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.lblCommentsCom.Location = new System.Drawing.Point(0, 0);
            this.lblCommentsCom.Margin = new System.Windows.Forms.Padding(1);
            this.lblCommentsCom.Name = "lblCommentsCom";
            this.lblCommentsCom.Padding = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.lblCommentsCom.Size = new System.Drawing.Size(86, 31);
            this.lblCommentsCom.TabIndex = 210;
            this.lblCommentsCom.Text = "Comments";
            // 
            // chkCommentsFormatComments
            // 
            this.chkCommentsFormatComments.AutoSize = false;
            this.chkCommentsFormatComments.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.chkCommentsFormatComments.AxParent = null;
            this.chkCommentsFormatComments.BackColor = System.Drawing.Color.White;
            this.chkCommentsFormatComments.CheckBoxManualWidth = 112;
            this.chkCommentsFormatComments.Checked = false;
            this.chkCommentsFormatComments.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkCommentsFormatComments.Location = new System.Drawing.Point(0, 31);
            this.chkCommentsFormatComments.Margin = new System.Windows.Forms.Padding(1);
            this.chkCommentsFormatComments.MaximumSize = new System.Drawing.Size(0, 19);
            this.chkCommentsFormatComments.MinimumSize = new System.Drawing.Size(0, 19);
            this.chkCommentsFormatComments.Name = "chkCommentsFormatComments";
            this.chkCommentsFormatComments.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.chkCommentsFormatComments.Size = new System.Drawing.Size(348, 19);
            this.chkCommentsFormatComments.TabIndex = 211;
            this.chkCommentsFormatComments.TextLeft = "Format comments";
            this.chkCommentsFormatComments.ToolTipVisible = true;
            // 
            // lblCommentsBlockComments
            // 
            this.lblCommentsBlockComments.AutoSize = true;
            this.lblCommentsBlockComments.BackColor = System.Drawing.Color.Transparent;
            this.lblCommentsBlockComments.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblCommentsBlockComments.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCommentsBlockComments.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.lblCommentsBlockComments.Location = new System.Drawing.Point(0, 50);
            this.lblCommentsBlockComments.Margin = new System.Windows.Forms.Padding(1);
            this.lblCommentsBlockComments.Name = "lblCommentsBlockComments";
            this.lblCommentsBlockComments.Padding = new System.Windows.Forms.Padding(20, 10, 0, 4);
            this.lblCommentsBlockComments.Size = new System.Drawing.Size(144, 35);
            this.lblCommentsBlockComments.TabIndex = 210;
            this.lblCommentsBlockComments.Text = "Block comments";
            // 
            // chkCommentsInsertEmptyLineBeforeBlockComments
            // 
            this.chkCommentsInsertEmptyLineBeforeBlockComments.AutoSize = false;
            this.chkCommentsInsertEmptyLineBeforeBlockComments.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.chkCommentsInsertEmptyLineBeforeBlockComments.AxParent = null;
            this.chkCommentsInsertEmptyLineBeforeBlockComments.BackColor = System.Drawing.Color.White;
            this.chkCommentsInsertEmptyLineBeforeBlockComments.CheckBoxManualWidth = 229;
            this.chkCommentsInsertEmptyLineBeforeBlockComments.Checked = false;
            this.chkCommentsInsertEmptyLineBeforeBlockComments.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkCommentsInsertEmptyLineBeforeBlockComments.Location = new System.Drawing.Point(0, 85);
            this.chkCommentsInsertEmptyLineBeforeBlockComments.Margin = new System.Windows.Forms.Padding(1);
            this.chkCommentsInsertEmptyLineBeforeBlockComments.MaximumSize = new System.Drawing.Size(0, 19);
            this.chkCommentsInsertEmptyLineBeforeBlockComments.MinimumSize = new System.Drawing.Size(0, 19);
            this.chkCommentsInsertEmptyLineBeforeBlockComments.Name = "chkCommentsInsertEmptyLineBeforeBlockComments";
            this.chkCommentsInsertEmptyLineBeforeBlockComments.Padding = new System.Windows.Forms.Padding(40, 0, 0, 0);
            this.chkCommentsInsertEmptyLineBeforeBlockComments.Size = new System.Drawing.Size(348, 19);
            this.chkCommentsInsertEmptyLineBeforeBlockComments.TabIndex = 212;
            this.chkCommentsInsertEmptyLineBeforeBlockComments.TextLeft = "Insert empty line before block comments";
            this.chkCommentsInsertEmptyLineBeforeBlockComments.ToolTipVisible = true;
            // 
            // chkCommentsInsertEmptyLineAfterBlockComments
            // 
            this.chkCommentsInsertEmptyLineAfterBlockComments.AutoSize = false;
            this.chkCommentsInsertEmptyLineAfterBlockComments.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.chkCommentsInsertEmptyLineAfterBlockComments.AxParent = null;
            this.chkCommentsInsertEmptyLineAfterBlockComments.BackColor = System.Drawing.Color.White;
            this.chkCommentsInsertEmptyLineAfterBlockComments.CheckBoxManualWidth = 219;
            this.chkCommentsInsertEmptyLineAfterBlockComments.Checked = false;
            this.chkCommentsInsertEmptyLineAfterBlockComments.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkCommentsInsertEmptyLineAfterBlockComments.Location = new System.Drawing.Point(0, 104);
            this.chkCommentsInsertEmptyLineAfterBlockComments.Margin = new System.Windows.Forms.Padding(1);
            this.chkCommentsInsertEmptyLineAfterBlockComments.MaximumSize = new System.Drawing.Size(0, 19);
            this.chkCommentsInsertEmptyLineAfterBlockComments.MinimumSize = new System.Drawing.Size(0, 19);
            this.chkCommentsInsertEmptyLineAfterBlockComments.Name = "chkCommentsInsertEmptyLineAfterBlockComments";
            this.chkCommentsInsertEmptyLineAfterBlockComments.Padding = new System.Windows.Forms.Padding(40, 0, 0, 0);
            this.chkCommentsInsertEmptyLineAfterBlockComments.Size = new System.Drawing.Size(348, 19);
            this.chkCommentsInsertEmptyLineAfterBlockComments.TabIndex = 213;
            this.chkCommentsInsertEmptyLineAfterBlockComments.TextLeft = "Insert empty line after block comments";
            this.chkCommentsInsertEmptyLineAfterBlockComments.ToolTipVisible = true;
            // 
            // chkCommentsAddBorderAboveBlockComments
            // 
            this.chkCommentsAddBorderAboveBlockComments.AutoSize = false;
            this.chkCommentsAddBorderAboveBlockComments.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.chkCommentsAddBorderAboveBlockComments.AxParent = null;
            this.chkCommentsAddBorderAboveBlockComments.BackColor = System.Drawing.Color.White;
            this.chkCommentsAddBorderAboveBlockComments.CheckBoxManualWidth = 232;
            this.chkCommentsAddBorderAboveBlockComments.Checked = false;
            this.chkCommentsAddBorderAboveBlockComments.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkCommentsAddBorderAboveBlockComments.Location = new System.Drawing.Point(0, 123);
            this.chkCommentsAddBorderAboveBlockComments.Margin = new System.Windows.Forms.Padding(1);
            this.chkCommentsAddBorderAboveBlockComments.MaximumSize = new System.Drawing.Size(338, 23);
            this.chkCommentsAddBorderAboveBlockComments.MinimumSize = new System.Drawing.Size(338, 23);
            this.chkCommentsAddBorderAboveBlockComments.Name = "chkCommentsAddBorderAboveBlockComments";
            this.chkCommentsAddBorderAboveBlockComments.Padding = new System.Windows.Forms.Padding(40, 0, 0, 1);
            this.chkCommentsAddBorderAboveBlockComments.Size = new System.Drawing.Size(338, 23);
            this.chkCommentsAddBorderAboveBlockComments.TabIndex = 214;
            this.chkCommentsAddBorderAboveBlockComments.TextLeft = "Add border above block comments using";
            this.chkCommentsAddBorderAboveBlockComments.TextRight = "";
            this.chkCommentsAddBorderAboveBlockComments.ToolTipVisible = true;
            // 
            // chkCommentsAddBorderBelowBlockComments
            // 
            this.chkCommentsAddBorderBelowBlockComments.AutoSize = false;
            this.chkCommentsAddBorderBelowBlockComments.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.chkCommentsAddBorderBelowBlockComments.AxParent = null;
            this.chkCommentsAddBorderBelowBlockComments.BackColor = System.Drawing.Color.White;
            this.chkCommentsAddBorderBelowBlockComments.CheckBoxManualWidth = 233;
            this.chkCommentsAddBorderBelowBlockComments.Checked = false;
            this.chkCommentsAddBorderBelowBlockComments.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkCommentsAddBorderBelowBlockComments.Location = new System.Drawing.Point(0, 146);
            this.chkCommentsAddBorderBelowBlockComments.Margin = new System.Windows.Forms.Padding(1);
            this.chkCommentsAddBorderBelowBlockComments.MaximumSize = new System.Drawing.Size(339, 23);
            this.chkCommentsAddBorderBelowBlockComments.MinimumSize = new System.Drawing.Size(339, 23);
            this.chkCommentsAddBorderBelowBlockComments.Name = "chkCommentsAddBorderBelowBlockComments";
            this.chkCommentsAddBorderBelowBlockComments.Padding = new System.Windows.Forms.Padding(40, 1, 0, 0);
            this.chkCommentsAddBorderBelowBlockComments.Size = new System.Drawing.Size(339, 23);
            this.chkCommentsAddBorderBelowBlockComments.TabIndex = 215;
            this.chkCommentsAddBorderBelowBlockComments.TextLeft = "Add border below block comments using";
            this.chkCommentsAddBorderBelowBlockComments.TextRight = "";
            this.chkCommentsAddBorderBelowBlockComments.ToolTipVisible = true;
            // 
            // chkCommentsEnforceCommentType
            // 
            this.chkCommentsEnforceCommentType.AutoSize = false;
            this.chkCommentsEnforceCommentType.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.chkCommentsEnforceCommentType.AxParent = null;
            this.chkCommentsEnforceCommentType.BackColor = System.Drawing.Color.White;
            this.chkCommentsEnforceCommentType.CheckBoxManualWidth = 135;
            this.chkCommentsEnforceCommentType.Checked = false;
            this.chkCommentsEnforceCommentType.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkCommentsEnforceCommentType.Location = new System.Drawing.Point(0, 204);
            this.chkCommentsEnforceCommentType.Margin = new System.Windows.Forms.Padding(1);
            this.chkCommentsEnforceCommentType.MaximumSize = new System.Drawing.Size(0, 19);
            this.chkCommentsEnforceCommentType.MinimumSize = new System.Drawing.Size(0, 19);
            this.chkCommentsEnforceCommentType.Name = "chkCommentsEnforceCommentType";
            this.chkCommentsEnforceCommentType.Padding = new System.Windows.Forms.Padding(40, 0, 0, 0);
            this.chkCommentsEnforceCommentType.Size = new System.Drawing.Size(348, 19);
            this.chkCommentsEnforceCommentType.TabIndex = 216;
            this.chkCommentsEnforceCommentType.TextLeft = "Enforce comment type";
            this.chkCommentsEnforceCommentType.ToolTipVisible = true;
            // 
            // rbtCommentschangeAllcommentsToBlockComments
            // 
            this.rbtCommentschangeAllcommentsToBlockComments.AutoSize = false;
            this.rbtCommentschangeAllcommentsToBlockComments.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.rbtCommentschangeAllcommentsToBlockComments.AxParent = null;
            this.rbtCommentschangeAllcommentsToBlockComments.BackColor = System.Drawing.Color.White;
            this.rbtCommentschangeAllcommentsToBlockComments.Checked = false;
            this.rbtCommentschangeAllcommentsToBlockComments.Dock = System.Windows.Forms.DockStyle.Top;
            this.rbtCommentschangeAllcommentsToBlockComments.Location = new System.Drawing.Point(0, 223);
            this.rbtCommentschangeAllcommentsToBlockComments.Margin = new System.Windows.Forms.Padding(1);
            this.rbtCommentschangeAllcommentsToBlockComments.MaximumSize = new System.Drawing.Size(0, 17);
            this.rbtCommentschangeAllcommentsToBlockComments.MinimumSize = new System.Drawing.Size(0, 17);
            this.rbtCommentschangeAllcommentsToBlockComments.Name = "rbtCommentschangeAllcommentsToBlockComments";
            this.rbtCommentschangeAllcommentsToBlockComments.Padding = new System.Windows.Forms.Padding(60, 0, 0, 0);
            this.rbtCommentschangeAllcommentsToBlockComments.Size = new System.Drawing.Size(348, 17);
            this.rbtCommentschangeAllcommentsToBlockComments.TabIndex = 217;
            this.rbtCommentschangeAllcommentsToBlockComments.TextLeft = "Change all comments to block comments";
            this.rbtCommentschangeAllcommentsToBlockComments.ToolTipVisible = true;
            // 
            // rbtCommentschangeAllCommentsToLineComments
            // 
            this.rbtCommentschangeAllCommentsToLineComments.AutoSize = false;
            this.rbtCommentschangeAllCommentsToLineComments.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.rbtCommentschangeAllCommentsToLineComments.AxParent = null;
            this.rbtCommentschangeAllCommentsToLineComments.BackColor = System.Drawing.Color.White;
            this.rbtCommentschangeAllCommentsToLineComments.Checked = false;
            this.rbtCommentschangeAllCommentsToLineComments.Dock = System.Windows.Forms.DockStyle.Top;
            this.rbtCommentschangeAllCommentsToLineComments.Location = new System.Drawing.Point(0, 240);
            this.rbtCommentschangeAllCommentsToLineComments.Margin = new System.Windows.Forms.Padding(1);
            this.rbtCommentschangeAllCommentsToLineComments.MaximumSize = new System.Drawing.Size(0, 17);
            this.rbtCommentschangeAllCommentsToLineComments.MinimumSize = new System.Drawing.Size(0, 17);
            this.rbtCommentschangeAllCommentsToLineComments.Name = "rbtCommentschangeAllCommentsToLineComments";
            this.rbtCommentschangeAllCommentsToLineComments.Padding = new System.Windows.Forms.Padding(60, 0, 0, 0);
            this.rbtCommentschangeAllCommentsToLineComments.Size = new System.Drawing.Size(348, 17);
            this.rbtCommentschangeAllCommentsToLineComments.TabIndex = 218;
            this.rbtCommentschangeAllCommentsToLineComments.TextLeft = "Change all comments to line comments";
            this.rbtCommentschangeAllCommentsToLineComments.ToolTipVisible = true;
            // 
            // chkCommentsRemoveAllBlockComments
            // 
            this.chkCommentsRemoveAllBlockComments.AutoSize = false;
            this.chkCommentsRemoveAllBlockComments.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.chkCommentsRemoveAllBlockComments.AxParent = null;
            this.chkCommentsRemoveAllBlockComments.BackColor = System.Drawing.Color.White;
            this.chkCommentsRemoveAllBlockComments.CheckBoxManualWidth = 162;
            this.chkCommentsRemoveAllBlockComments.Checked = false;
            this.chkCommentsRemoveAllBlockComments.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkCommentsRemoveAllBlockComments.Location = new System.Drawing.Point(0, 292);
            this.chkCommentsRemoveAllBlockComments.Margin = new System.Windows.Forms.Padding(1);
            this.chkCommentsRemoveAllBlockComments.MaximumSize = new System.Drawing.Size(0, 19);
            this.chkCommentsRemoveAllBlockComments.MinimumSize = new System.Drawing.Size(0, 19);
            this.chkCommentsRemoveAllBlockComments.Name = "chkCommentsRemoveAllBlockComments";
            this.chkCommentsRemoveAllBlockComments.Padding = new System.Windows.Forms.Padding(40, 0, 0, 0);
            this.chkCommentsRemoveAllBlockComments.Size = new System.Drawing.Size(348, 19);
            this.chkCommentsRemoveAllBlockComments.TabIndex = 219;
            this.chkCommentsRemoveAllBlockComments.TextLeft = "Remove all block comments";
            this.chkCommentsRemoveAllBlockComments.ToolTipVisible = true;
            // 
            // chkCommentsRemoveAllLineComments
            // 
            this.chkCommentsRemoveAllLineComments.AutoSize = false;
            this.chkCommentsRemoveAllLineComments.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.chkCommentsRemoveAllLineComments.AxParent = null;
            this.chkCommentsRemoveAllLineComments.BackColor = System.Drawing.Color.White;
            this.chkCommentsRemoveAllLineComments.CheckBoxManualWidth = 153;
            this.chkCommentsRemoveAllLineComments.Checked = false;
            this.chkCommentsRemoveAllLineComments.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkCommentsRemoveAllLineComments.Location = new System.Drawing.Point(0, 311);
            this.chkCommentsRemoveAllLineComments.Margin = new System.Windows.Forms.Padding(1);
            this.chkCommentsRemoveAllLineComments.MaximumSize = new System.Drawing.Size(0, 19);
            this.chkCommentsRemoveAllLineComments.MinimumSize = new System.Drawing.Size(0, 19);
            this.chkCommentsRemoveAllLineComments.Name = "chkCommentsRemoveAllLineComments";
            this.chkCommentsRemoveAllLineComments.Padding = new System.Windows.Forms.Padding(40, 0, 0, 0);
            this.chkCommentsRemoveAllLineComments.Size = new System.Drawing.Size(348, 19);
            this.chkCommentsRemoveAllLineComments.TabIndex = 220;
            this.chkCommentsRemoveAllLineComments.TextLeft = "Remove all line comments";
            this.chkCommentsRemoveAllLineComments.ToolTipVisible = true;
            // 
            // Comments
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.chkCommentsRemoveAllLineComments);
            this.Controls.Add(this.chkCommentsRemoveAllBlockComments);
            this.Controls.Add(this.lblCommentsCommentRemoval);
            this.Controls.Add(this.rbtCommentschangeAllCommentsToLineComments);
            this.Controls.Add(this.rbtCommentschangeAllcommentsToBlockComments);
            this.Controls.Add(this.chkCommentsEnforceCommentType);
            this.Controls.Add(this.lblCommentsCommentType);
            this.Controls.Add(this.chkCommentsAddBorderBelowBlockComments);
            this.Controls.Add(this.chkCommentsAddBorderAboveBlockComments);
            this.Controls.Add(this.chkCommentsInsertEmptyLineAfterBlockComments);
            this.Controls.Add(this.chkCommentsInsertEmptyLineBeforeBlockComments);
            this.Controls.Add(this.lblCommentsBlockComments);
            this.Controls.Add(this.chkCommentsFormatComments);
            this.Controls.Add(this.lblCommentsCom);
            this.Name = "Comments";
            this.Size = new System.Drawing.Size(348, 341);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblCommentsCommentRemoval;
        private System.Windows.Forms.Label lblCommentsCommentType;
        private System.Windows.Forms.Label lblCommentsCom;
        private SelsaRen.Common.Formatting.UI.Controls.AxCheckBox chkCommentsFormatComments;
        private System.Windows.Forms.Label lblCommentsBlockComments;
        private SelsaRen.Common.Formatting.UI.Controls.AxCheckBox chkCommentsInsertEmptyLineBeforeBlockComments;
        private SelsaRen.Common.Formatting.UI.Controls.AxCheckBox chkCommentsInsertEmptyLineAfterBlockComments;
        private SelsaRen.Common.Formatting.UI.Controls.AxCheckBoxEditBox chkCommentsAddBorderAboveBlockComments;
        private SelsaRen.Common.Formatting.UI.Controls.AxCheckBoxEditBox chkCommentsAddBorderBelowBlockComments;
        private SelsaRen.Common.Formatting.UI.Controls.AxCheckBox chkCommentsEnforceCommentType;
        private SelsaRen.Common.Formatting.UI.Controls.AxRadioButton rbtCommentschangeAllcommentsToBlockComments;
        private SelsaRen.Common.Formatting.UI.Controls.AxRadioButton rbtCommentschangeAllCommentsToLineComments;
        private SelsaRen.Common.Formatting.UI.Controls.AxCheckBox chkCommentsRemoveAllBlockComments;
        private SelsaRen.Common.Formatting.UI.Controls.AxCheckBox chkCommentsRemoveAllLineComments;



    }
}
