namespace SelsaRen.Common.Editor
{
    partial class FindForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FindForm));
            this.btnFindNext = new System.Windows.Forms.Button();
            this.btnMarkAll = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.findEditBox = new Janus.Windows.GridEX.EditControls.EditBox();
            this.matchCaseCheckBox = new Janus.Windows.EditControls.UICheckBox();
            this.matchWholeWordCheckBox = new Janus.Windows.EditControls.UICheckBox();
            this.searchUpCheckBox = new Janus.Windows.EditControls.UICheckBox();
            this.tlpButtons = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.regexCheckBox = new Janus.Windows.EditControls.UICheckBox();
            this.waitPictureBox = new System.Windows.Forms.PictureBox();
            this.usrBottomBar.SuspendLayout();
            this.tlpButtons.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.waitPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // usrBottomBar
            // 
            this.usrBottomBar.AutoSize = true;
            this.usrBottomBar.Controls.Add(this.tlpButtons);
            this.usrBottomBar.Location = new System.Drawing.Point(1, 216);
            this.usrBottomBar.Size = new System.Drawing.Size(358, 41);
            // 
            // btnFindNext
            // 
            this.btnFindNext.BackColor = System.Drawing.Color.White;
            this.btnFindNext.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnFindNext.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
            this.btnFindNext.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(187, 187, 187);
            this.btnFindNext.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.btnFindNext.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFindNext.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.btnFindNext.Location = new System.Drawing.Point(3, 3);
            this.btnFindNext.Name = "btnFindNext";
            this.btnFindNext.Size = new System.Drawing.Size(91, 25);
            this.btnFindNext.TabIndex = 7;
            this.btnFindNext.Text = "Find next";
            this.btnFindNext.UseVisualStyleBackColor = false;
            this.btnFindNext.Click += new System.EventHandler(this.btnFindNext_Click);
            // 
            // btnMarkAll
            // 
            this.btnMarkAll.BackColor = System.Drawing.Color.White;
            this.btnMarkAll.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnMarkAll.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
            this.btnMarkAll.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(187, 187, 187);
            this.btnMarkAll.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.btnMarkAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMarkAll.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.btnMarkAll.Location = new System.Drawing.Point(100, 3);
            this.btnMarkAll.Name = "btnMarkAll";
            this.btnMarkAll.Size = new System.Drawing.Size(75, 25);
            this.btnMarkAll.TabIndex = 10;
            this.btnMarkAll.Text = "Mark all";
            this.btnMarkAll.UseVisualStyleBackColor = false;
            this.btnMarkAll.Visible = false;
            this.btnMarkAll.Click += new System.EventHandler(this.btnMarkAll_Click);
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.Color.White;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnClose.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
            this.btnClose.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(187, 187, 187);
            this.btnClose.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClose.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.btnClose.Location = new System.Drawing.Point(259, 3);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(76, 25);
            this.btnClose.TabIndex = 11;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // findEditBox
            // 
            this.findEditBox.ControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.FlatBorderless;
            this.findEditBox.DisabledBackColor = System.Drawing.Color.FromArgb(246, 246, 246);
            this.findEditBox.DisabledForeColor = System.Drawing.Color.FromArgb(160, 160, 160);
            this.findEditBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.findEditBox.FlatBorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
            this.findEditBox.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.findEditBox.Location = new System.Drawing.Point(13, 26);
            this.findEditBox.Name = "findEditBox";
            this.findEditBox.Size = new System.Drawing.Size(312, 22);
            this.findEditBox.TabIndex = 1;
            this.findEditBox.TextChanged += new System.EventHandler(this.FindEditBox_TextChanged);
            // 
            // matchCaseCheckBox
            // 
            this.matchCaseCheckBox.AutoSize = true;
            this.matchCaseCheckBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.matchCaseCheckBox.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.matchCaseCheckBox.Location = new System.Drawing.Point(23, 64);
            this.matchCaseCheckBox.Margin = new System.Windows.Forms.Padding(13, 13, 3, 3);
            this.matchCaseCheckBox.Name = "matchCaseCheckBox";
            this.matchCaseCheckBox.ShowFocusRectangle = false;
            this.matchCaseCheckBox.Size = new System.Drawing.Size(302, 19);
            this.matchCaseCheckBox.TabIndex = 4;
            this.matchCaseCheckBox.Text = "Match case";
            this.matchCaseCheckBox.UseThemes = false;
            this.matchCaseCheckBox.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // matchWholeWordCheckBox
            // 
            this.matchWholeWordCheckBox.AutoSize = true;
            this.matchWholeWordCheckBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.matchWholeWordCheckBox.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.matchWholeWordCheckBox.Location = new System.Drawing.Point(23, 89);
            this.matchWholeWordCheckBox.Margin = new System.Windows.Forms.Padding(13, 3, 3, 3);
            this.matchWholeWordCheckBox.Name = "matchWholeWordCheckBox";
            this.matchWholeWordCheckBox.ShowFocusRectangle = false;
            this.matchWholeWordCheckBox.Size = new System.Drawing.Size(302, 19);
            this.matchWholeWordCheckBox.TabIndex = 5;
            this.matchWholeWordCheckBox.Text = "Match whole word";
            this.matchWholeWordCheckBox.UseThemes = false;
            this.matchWholeWordCheckBox.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // searchUpCheckBox
            // 
            this.searchUpCheckBox.AutoSize = true;
            this.searchUpCheckBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.searchUpCheckBox.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.searchUpCheckBox.Location = new System.Drawing.Point(23, 139);
            this.searchUpCheckBox.Margin = new System.Windows.Forms.Padding(13, 3, 3, 3);
            this.searchUpCheckBox.Name = "searchUpCheckBox";
            this.searchUpCheckBox.ShowFocusRectangle = false;
            this.searchUpCheckBox.Size = new System.Drawing.Size(302, 16);
            this.searchUpCheckBox.TabIndex = 6;
            this.searchUpCheckBox.Text = "Search up";
            this.searchUpCheckBox.UseThemes = false;
            this.searchUpCheckBox.Visible = false;
            this.searchUpCheckBox.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // tlpButtons
            // 
            this.tlpButtons.AutoSize = true;
            this.tlpButtons.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpButtons.ColumnCount = 3;
            this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpButtons.Controls.Add(this.btnFindNext, 0, 0);
            this.tlpButtons.Controls.Add(this.btnMarkAll, 1, 0);
            this.tlpButtons.Controls.Add(this.btnClose, 2, 0);
            this.tlpButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpButtons.Location = new System.Drawing.Point(10, 5);
            this.tlpButtons.Name = "tlpButtons";
            this.tlpButtons.RowCount = 1;
            this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpButtons.Size = new System.Drawing.Size(338, 31);
            this.tlpButtons.TabIndex = 0;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.matchCaseCheckBox, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.matchWholeWordCheckBox, 0, 3);
            this.tableLayoutPanel2.Controls.Add(this.regexCheckBox, 0, 4);
            this.tableLayoutPanel2.Controls.Add(this.searchUpCheckBox, 0, 5);
            this.tableLayoutPanel2.Controls.Add(this.findEditBox, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.waitPictureBox, 1, 1);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(1, 48);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.Padding = new System.Windows.Forms.Padding(10);
            this.tableLayoutPanel2.RowCount = 6;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(358, 168);
            this.tableLayoutPanel2.TabIndex = 12;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel2.SetColumnSpan(this.label1, 2);
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.label1.Location = new System.Drawing.Point(13, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(332, 13);
            this.label1.TabIndex = 16;
            this.label1.Text = "Find:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // regexCheckBox
            // 
            this.regexCheckBox.AutoSize = true;
            this.regexCheckBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.regexCheckBox.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.regexCheckBox.Location = new System.Drawing.Point(23, 114);
            this.regexCheckBox.Margin = new System.Windows.Forms.Padding(13, 3, 3, 3);
            this.regexCheckBox.Name = "regexCheckBox";
            this.regexCheckBox.ShowFocusRectangle = false;
            this.regexCheckBox.Size = new System.Drawing.Size(302, 19);
            this.regexCheckBox.TabIndex = 7;
            this.regexCheckBox.Text = "Regex";
            this.regexCheckBox.UseThemes = false;
            this.regexCheckBox.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // waitPictureBox
            // 
            this.waitPictureBox.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.waitPictureBox.BackColor = System.Drawing.Color.Transparent;
            this.waitPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("waitPictureBox.Image")));
            this.waitPictureBox.Location = new System.Drawing.Point(330, 29);
            this.waitPictureBox.Margin = new System.Windows.Forms.Padding(0);
            this.waitPictureBox.Name = "waitPictureBox";
            this.waitPictureBox.Size = new System.Drawing.Size(16, 16);
            this.waitPictureBox.TabIndex = 15;
            this.waitPictureBox.TabStop = false;
            this.waitPictureBox.Visible = false;
            // 
            // FindForm
            // 
            this.AcceptButton = this.btnFindNext;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(360, 258);
            this.Controls.Add(this.tableLayoutPanel2);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FindForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Find";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FindForm_FormClosing);
            this.Controls.SetChildIndex(this.usrBottomBar, 0);
            this.Controls.SetChildIndex(this.tableLayoutPanel2, 0);
            this.usrBottomBar.ResumeLayout(false);
            this.usrBottomBar.PerformLayout();
            this.tlpButtons.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.waitPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnFindNext;
        private System.Windows.Forms.Button btnMarkAll;
        private System.Windows.Forms.Button btnClose;
        private Janus.Windows.GridEX.EditControls.EditBox findEditBox;
        private Janus.Windows.EditControls.UICheckBox matchCaseCheckBox;
        private Janus.Windows.EditControls.UICheckBox matchWholeWordCheckBox;
        private Janus.Windows.EditControls.UICheckBox searchUpCheckBox;
        private System.Windows.Forms.TableLayoutPanel tlpButtons;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private Janus.Windows.EditControls.UICheckBox regexCheckBox;
        private System.Windows.Forms.PictureBox waitPictureBox;
        private System.Windows.Forms.Label label1;
    }
}
