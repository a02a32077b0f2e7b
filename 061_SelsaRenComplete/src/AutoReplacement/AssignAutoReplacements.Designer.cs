namespace SelsaRen.Complete.AutoReplacement
{
    partial class AssignAutoReplacements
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
            ActiproSoftware.SyntaxEditor.Document document1 = new ActiproSoftware.SyntaxEditor.Document();
            ActiproSoftware.SyntaxEditor.VisualStudio2005SyntaxEditorRenderer visualStudio2005SyntaxEditorRenderer1 = new ActiproSoftware.SyntaxEditor.VisualStudio2005SyntaxEditorRenderer();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.btnCreateUpdate = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.txtReplace = new ActiproSoftware.SyntaxEditor.SyntaxEditor();
            this.lblReplace = new System.Windows.Forms.Label();
            this.txtReplacement = new Janus.Windows.GridEX.EditControls.EditBox();
            this.lblWith = new System.Windows.Forms.Label();
            this.lblLines = new System.Windows.Forms.Label();
            this.lblLinesCount = new System.Windows.Forms.Label();
            this.lblLine = new System.Windows.Forms.Label();
            this.lblLineCount = new System.Windows.Forms.Label();
            this.usrBottomBar.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // usrBottomBar
            // 
            this.usrBottomBar.Controls.Add(this.tableLayoutPanel1);
            this.usrBottomBar.Location = new System.Drawing.Point(3, 414);
            this.usrBottomBar.Padding = new System.Windows.Forms.Padding(8, 5, 8, 3);
            this.usrBottomBar.Size = new System.Drawing.Size(471, 41);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.btnCreateUpdate, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnCancel, 2, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(10, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(455, 33);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // btnCreateUpdate
            // 
            this.btnCreateUpdate.BackColor = System.Drawing.Color.White;
            this.btnCreateUpdate.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
            this.btnCreateUpdate.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(187, 187, 187);
            this.btnCreateUpdate.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(187, 187, 187);
            this.btnCreateUpdate.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.btnCreateUpdate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCreateUpdate.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.btnCreateUpdate.Location = new System.Drawing.Point(296, 3);
            this.btnCreateUpdate.Name = "btnCreateUpdate";
            this.btnCreateUpdate.Size = new System.Drawing.Size(75, 25);
            this.btnCreateUpdate.TabIndex = 0;
            this.btnCreateUpdate.Text = "OK";
            this.btnCreateUpdate.UseVisualStyleBackColor = false;
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.White;
            this.btnCancel.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
            this.btnCancel.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(187, 187, 187);
            this.btnCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(187, 187, 187);
            this.btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.btnCancel.Location = new System.Drawing.Point(377, 3);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.BTNCancelClick);
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 8;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel2.Controls.Add(this.txtReplace, 1, 4);
            this.tableLayoutPanel2.Controls.Add(this.lblReplace, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.txtReplacement, 3, 1);
            this.tableLayoutPanel2.Controls.Add(this.lblWith, 1, 3);
            this.tableLayoutPanel2.Controls.Add(this.lblLines, 1, 5);
            this.tableLayoutPanel2.Controls.Add(this.lblLinesCount, 2, 5);
            this.tableLayoutPanel2.Controls.Add(this.lblLine, 3, 5);
            this.tableLayoutPanel2.Controls.Add(this.lblLineCount, 4, 5);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 50);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 6;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(471, 364);
            this.tableLayoutPanel2.TabIndex = 3;
            this.tableLayoutPanel2.Paint += new System.Windows.Forms.PaintEventHandler(this.tableLayoutPanel2_Paint);
            // 
            // txtReplace
            // 
            this.tableLayoutPanel2.SetColumnSpan(this.txtReplace, 6);
            this.txtReplace.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtReplace.Document = document1;
            this.txtReplace.IndicatorMarginVisible = false;
            this.txtReplace.LineNumberMarginVisible = true;
            this.txtReplace.LineNumberMarginWidth = 17;
            this.txtReplace.Location = new System.Drawing.Point(13, 75);
            this.txtReplace.Name = "txtReplace";
            visualStudio2005SyntaxEditorRenderer1.LineNumberMarginBackgroundFill = new ActiproSoftware.Drawing.SolidColorBackgroundFill(System.Drawing.SystemColors.Control);
            visualStudio2005SyntaxEditorRenderer1.ResetAllPropertiesOnSystemColorChange = false;
            this.txtReplace.Renderer = visualStudio2005SyntaxEditorRenderer1;
            this.txtReplace.ScrollBarType = ActiproSoftware.SyntaxEditor.ScrollBarType.None;
            this.txtReplace.Size = new System.Drawing.Size(445, 266);
            this.txtReplace.SplitType = ActiproSoftware.SyntaxEditor.SyntaxEditorSplitType.None;
            this.txtReplace.TabIndex = 16;
            this.txtReplace.Click += new System.EventHandler(this.txtReplace_Click);
            this.txtReplace.KeyDown += new System.Windows.Forms.KeyEventHandler(this.AssignAutoReplacements_KeyDown);
            this.txtReplace.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtReplace_KeyUp);
            // 
            // lblReplace
            // 
            this.lblReplace.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel2.SetColumnSpan(this.lblReplace, 2);
            this.lblReplace.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lblReplace.Location = new System.Drawing.Point(13, 22);
            this.lblReplace.Margin = new System.Windows.Forms.Padding(3, 7, 3, 0);
            this.lblReplace.Name = "lblReplace";
            this.lblReplace.Size = new System.Drawing.Size(54, 13);
            this.lblReplace.TabIndex = 17;
            this.lblReplace.Text = "Replace:";
            // 
            // txtReplacement
            // 
            this.tableLayoutPanel2.SetColumnSpan(this.txtReplacement, 3);
            this.txtReplacement.ControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.FlatBorderless;
            this.txtReplacement.DisabledBackColor = System.Drawing.Color.FromArgb(246, 246, 246);
            this.txtReplacement.DisabledForeColor = System.Drawing.Color.FromArgb(160, 160, 160);
            this.txtReplacement.FlatBorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
            this.txtReplacement.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.txtReplacement.Location = new System.Drawing.Point(76, 18);
            this.txtReplacement.Name = "txtReplacement";
            this.txtReplacement.Size = new System.Drawing.Size(200, 22);
            this.txtReplacement.TabIndex = 18;
            // 
            // lblWith
            // 
            this.lblWith.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel2.SetColumnSpan(this.lblWith, 2);
            this.lblWith.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lblWith.Location = new System.Drawing.Point(13, 56);
            this.lblWith.Margin = new System.Windows.Forms.Padding(3);
            this.lblWith.Name = "lblWith";
            this.lblWith.Size = new System.Drawing.Size(54, 13);
            this.lblWith.TabIndex = 19;
            this.lblWith.Text = "With:";
            // 
            // lblLines
            // 
            this.lblLines.AutoSize = true;
            this.lblLines.Location = new System.Drawing.Point(13, 344);
            this.lblLines.Name = "lblLines";
            this.lblLines.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.lblLines.Size = new System.Drawing.Size(36, 16);
            this.lblLines.TabIndex = 20;
            this.lblLines.Text = "Lines:";
            // 
            // lblLinesCount
            // 
            this.lblLinesCount.AutoSize = true;
            this.lblLinesCount.Location = new System.Drawing.Point(55, 344);
            this.lblLinesCount.Name = "lblLinesCount";
            this.lblLinesCount.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.lblLinesCount.Size = new System.Drawing.Size(15, 16);
            this.lblLinesCount.TabIndex = 21;
            this.lblLinesCount.Text = "~";
            // 
            // lblLine
            // 
            this.lblLine.AutoSize = true;
            this.lblLine.Location = new System.Drawing.Point(76, 344);
            this.lblLine.Name = "lblLine";
            this.lblLine.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.lblLine.Size = new System.Drawing.Size(31, 16);
            this.lblLine.TabIndex = 22;
            this.lblLine.Text = "Line:";
            // 
            // lblLineCount
            // 
            this.lblLineCount.AutoSize = true;
            this.lblLineCount.Location = new System.Drawing.Point(113, 344);
            this.lblLineCount.Name = "lblLineCount";
            this.lblLineCount.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.lblLineCount.Size = new System.Drawing.Size(15, 16);
            this.lblLineCount.TabIndex = 23;
            this.lblLineCount.Text = "~";
            // 
            // AssignAutoReplacements
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(477, 458);
            this.Controls.Add(this.tableLayoutPanel2);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(477, 458);
            this.Name = "AssignAutoReplacements";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Resizable = true;
            this.ShowHelpButton = true;
            this.Text = "Assign auto-replacements";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.AssignAutoReplacements_KeyDown);
            this.Controls.SetChildIndex(this.usrBottomBar, 0);
            this.Controls.SetChildIndex(this.tableLayoutPanel2, 0);
            this.usrBottomBar.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button btnCreateUpdate;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private ActiproSoftware.SyntaxEditor.SyntaxEditor txtReplace;
        private System.Windows.Forms.Label lblReplace;
        private Janus.Windows.GridEX.EditControls.EditBox txtReplacement;
        private System.Windows.Forms.Label lblWith;
        private System.Windows.Forms.Label lblLines;
        private System.Windows.Forms.Label lblLinesCount;
        private System.Windows.Forms.Label lblLine;
        private System.Windows.Forms.Label lblLineCount;
    }
}
