namespace SelsaRen.Common.UI.Controls
{
    partial class SqlEditorReplace
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.btnClear = new DevExpress.XtraEditors.SimpleButton();
            this.btnFindNext = new DevExpress.XtraEditors.SimpleButton();
            this.txtFindR = new DevExpress.XtraEditors.TextEdit();
            this.txtReplace = new DevExpress.XtraEditors.TextEdit();
            this.chkMatchCaseR = new DevExpress.XtraEditors.CheckEdit();
            this.chkWholeWordR = new DevExpress.XtraEditors.CheckEdit();
            this.chkWordStartR = new DevExpress.XtraEditors.CheckEdit();
            this.chkUseRegularExpressionsR = new DevExpress.XtraEditors.CheckEdit();
            this.btnReplaceAll = new DevExpress.XtraEditors.SimpleButton();
            this.btnReplace = new DevExpress.XtraEditors.SimpleButton();
            this.tlpMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtFindR.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtReplace.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkMatchCaseR.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkWholeWordR.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkWordStartR.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUseRegularExpressionsR.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // tlpMain
            // 
            this.tlpMain.ColumnCount = 2;
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 106F));
            this.tlpMain.Controls.Add(this.btnClear, 0, 8);
            this.tlpMain.Controls.Add(this.btnFindNext, 0, 7);
            this.tlpMain.Controls.Add(this.txtFindR, 0, 0);
            this.tlpMain.Controls.Add(this.txtReplace, 0, 1);
            this.tlpMain.Controls.Add(this.chkMatchCaseR, 0, 2);
            this.tlpMain.Controls.Add(this.chkWholeWordR, 0, 3);
            this.tlpMain.Controls.Add(this.chkWordStartR, 0, 4);
            this.tlpMain.Controls.Add(this.chkUseRegularExpressionsR, 0, 5);
            this.tlpMain.Controls.Add(this.btnReplaceAll, 1, 8);
            this.tlpMain.Controls.Add(this.btnReplace, 1, 7);
            this.tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpMain.Location = new System.Drawing.Point(0, 0);
            this.tlpMain.Margin = new System.Windows.Forms.Padding(0);
            this.tlpMain.Name = "tlpMain";
            this.tlpMain.Padding = new System.Windows.Forms.Padding(10, 10, 10, 0);
            this.tlpMain.RowCount = 10;
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpMain.Size = new System.Drawing.Size(313, 479);
            this.tlpMain.TabIndex = 3;
            // 
            // btnClear
            // 
            this.btnClear.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnClear.Location = new System.Drawing.Point(94, 204);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(100, 23);
            this.btnClear.TabIndex = 8;
            this.btnClear.Text = "Clear";
            this.btnClear.Click += new System.EventHandler(this.OnClear);
            // 
            // btnFindNext
            // 
            this.btnFindNext.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnFindNext.Location = new System.Drawing.Point(94, 175);
            this.btnFindNext.Name = "btnFindNext";
            this.btnFindNext.Size = new System.Drawing.Size(100, 23);
            this.btnFindNext.TabIndex = 6;
            this.btnFindNext.Text = "Find next";
            this.btnFindNext.Click += new System.EventHandler(this.OnFindNext);
            // 
            // txtFindR
            // 
            this.txtFindR.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tlpMain.SetColumnSpan(this.txtFindR, 2);
            this.txtFindR.Location = new System.Drawing.Point(13, 13);
            this.txtFindR.Name = "txtFindR";
            this.txtFindR.Properties.NullValuePrompt = "Find what";
            this.txtFindR.Size = new System.Drawing.Size(287, 20);
            this.txtFindR.TabIndex = 0;
            this.txtFindR.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnReplaceKeyDown);
            // 
            // txtReplace
            // 
            this.txtReplace.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tlpMain.SetColumnSpan(this.txtReplace, 2);
            this.txtReplace.Location = new System.Drawing.Point(13, 39);
            this.txtReplace.Name = "txtReplace";
            this.txtReplace.Properties.NullValuePrompt = "Replace with";
            this.txtReplace.Size = new System.Drawing.Size(287, 20);
            this.txtReplace.TabIndex = 1;
            this.txtReplace.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnReplaceKeyDown);
            // 
            // chkMatchCaseR
            // 
            this.chkMatchCaseR.AutoSizeInLayoutControl = true;
            this.tlpMain.SetColumnSpan(this.chkMatchCaseR, 2);
            this.chkMatchCaseR.Dock = System.Windows.Forms.DockStyle.Left;
            this.chkMatchCaseR.Location = new System.Drawing.Point(23, 65);
            this.chkMatchCaseR.Margin = new System.Windows.Forms.Padding(13, 3, 3, 3);
            this.chkMatchCaseR.Name = "chkMatchCaseR";
            this.chkMatchCaseR.Properties.Caption = "Match case";
            this.chkMatchCaseR.Size = new System.Drawing.Size(79, 19);
            this.chkMatchCaseR.TabIndex = 2;
            // 
            // chkWholeWordR
            // 
            this.tlpMain.SetColumnSpan(this.chkWholeWordR, 2);
            this.chkWholeWordR.Dock = System.Windows.Forms.DockStyle.Left;
            this.chkWholeWordR.Location = new System.Drawing.Point(23, 90);
            this.chkWholeWordR.Margin = new System.Windows.Forms.Padding(13, 3, 3, 3);
            this.chkWholeWordR.Name = "chkWholeWordR";
            this.chkWholeWordR.Properties.Caption = "Whole word";
            this.chkWholeWordR.Size = new System.Drawing.Size(79, 19);
            this.chkWholeWordR.TabIndex = 3;
            // 
            // chkWordStartR
            // 
            this.chkWordStartR.AutoSizeInLayoutControl = true;
            this.tlpMain.SetColumnSpan(this.chkWordStartR, 2);
            this.chkWordStartR.Dock = System.Windows.Forms.DockStyle.Left;
            this.chkWordStartR.Location = new System.Drawing.Point(23, 115);
            this.chkWordStartR.Margin = new System.Windows.Forms.Padding(13, 3, 3, 3);
            this.chkWordStartR.Name = "chkWordStartR";
            this.chkWordStartR.Properties.Caption = "Word start";
            this.chkWordStartR.Size = new System.Drawing.Size(79, 19);
            this.chkWordStartR.TabIndex = 4;
            // 
            // chkUseRegularExpressionsR
            // 
            this.chkUseRegularExpressionsR.AutoSizeInLayoutControl = true;
            this.tlpMain.SetColumnSpan(this.chkUseRegularExpressionsR, 2);
            this.chkUseRegularExpressionsR.Dock = System.Windows.Forms.DockStyle.Left;
            this.chkUseRegularExpressionsR.Location = new System.Drawing.Point(23, 140);
            this.chkUseRegularExpressionsR.Margin = new System.Windows.Forms.Padding(13, 3, 3, 3);
            this.chkUseRegularExpressionsR.Name = "chkUseRegularExpressionsR";
            this.chkUseRegularExpressionsR.Properties.Caption = "Use regular expressions";
            this.chkUseRegularExpressionsR.Size = new System.Drawing.Size(145, 19);
            this.chkUseRegularExpressionsR.TabIndex = 5;
            // 
            // btnReplaceAll
            // 
            this.btnReplaceAll.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnReplaceAll.Location = new System.Drawing.Point(200, 204);
            this.btnReplaceAll.Name = "btnReplaceAll";
            this.btnReplaceAll.Size = new System.Drawing.Size(100, 23);
            this.btnReplaceAll.TabIndex = 9;
            this.btnReplaceAll.Text = "Replace all";
            this.btnReplaceAll.Click += new System.EventHandler(this.OnReplaceAll);
            // 
            // btnReplace
            // 
            this.btnReplace.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnReplace.Location = new System.Drawing.Point(200, 175);
            this.btnReplace.Name = "btnReplace";
            this.btnReplace.Size = new System.Drawing.Size(100, 23);
            this.btnReplace.TabIndex = 7;
            this.btnReplace.Text = "Replace";
            this.btnReplace.Click += new System.EventHandler(this.OnReplace);
            // 
            // SqlEditorReplace
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.tlpMain);
            this.Name = "SqlEditorReplace";
            this.Size = new System.Drawing.Size(313, 479);
            this.tlpMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtFindR.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtReplace.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkMatchCaseR.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkWholeWordR.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkWordStartR.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUseRegularExpressionsR.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TableLayoutPanel tlpMain;
        private DevExpress.XtraEditors.SimpleButton btnClear;
        private DevExpress.XtraEditors.SimpleButton btnFindNext;
        private DevExpress.XtraEditors.TextEdit txtFindR;
        private DevExpress.XtraEditors.TextEdit txtReplace;
        private DevExpress.XtraEditors.CheckEdit chkMatchCaseR;
        private DevExpress.XtraEditors.CheckEdit chkWholeWordR;
        private DevExpress.XtraEditors.CheckEdit chkWordStartR;
        private DevExpress.XtraEditors.CheckEdit chkUseRegularExpressionsR;
        private DevExpress.XtraEditors.SimpleButton btnReplaceAll;
        private DevExpress.XtraEditors.SimpleButton btnReplace;
    }
}
