namespace SelsaRen.DiffEngine.UI.Controls
{
    partial class ScriptHeaderOption
    {
        /// <summary> Clean up any resources being used. </summary>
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

        /// <summary> Required method for Designer support - do not modify the contents of this method with the code editor. </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.chkLegal = new DevExpress.XtraEditors.CheckEdit();
            this.chkAuthor = new DevExpress.XtraEditors.CheckEdit();
            this.axInfoTipHeader = new SelsaRen.DiffEngine.UI.Controls.InfoTipControl();
            this.chkHeader = new DevExpress.XtraEditors.CheckEdit();
            this.axInfoTipDateTime = new SelsaRen.DiffEngine.UI.Controls.InfoTipControl();
            this.chkDateTime = new DevExpress.XtraEditors.CheckEdit();
            this.edtLegal = new DevExpress.XtraEditors.TextEdit();
            this.edtAuthor = new DevExpress.XtraEditors.TextEdit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkLegal.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAuthor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkHeader.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDateTime.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtLegal.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtAuthor.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.chkLegal);
            this.panel1.Controls.Add(this.chkAuthor);
            this.panel1.Controls.Add(this.axInfoTipHeader);
            this.panel1.Controls.Add(this.chkHeader);
            this.panel1.Controls.Add(this.axInfoTipDateTime);
            this.panel1.Controls.Add(this.chkDateTime);
            this.panel1.Controls.Add(this.edtLegal);
            this.panel1.Controls.Add(this.edtAuthor);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(441, 97);
            this.panel1.TabIndex = 0;
            // 
            // chkLegal
            // 
            this.chkLegal.Location = new System.Drawing.Point(21, 73);
            this.chkLegal.Name = "chkLegal";
            this.chkLegal.Properties.AutoWidth = true;
            this.chkLegal.Properties.Caption = "Legal:";
            this.chkLegal.Size = new System.Drawing.Size(51, 19);
            this.chkLegal.TabIndex = 4;
            this.chkLegal.CheckedChanged += new System.EventHandler(this.checkEdit_CheckedChanged);
            // 
            // chkAuthor
            // 
            this.chkAuthor.Location = new System.Drawing.Point(21, 24);
            this.chkAuthor.Name = "chkAuthor";
            this.chkAuthor.Properties.AutoWidth = true;
            this.chkAuthor.Properties.Caption = "Author:";
            this.chkAuthor.Size = new System.Drawing.Size(59, 19);
            this.chkAuthor.TabIndex = 1;
            this.chkAuthor.CheckedChanged += new System.EventHandler(this.checkEdit_CheckedChanged);
            // 
            // axInfoTipHeader
            // 
            this.axInfoTipHeader.Cursor = System.Windows.Forms.Cursors.Default;
            this.axInfoTipHeader.Location = new System.Drawing.Point(63, 3);
            this.axInfoTipHeader.Name = "axInfoTipHeader";
            this.axInfoTipHeader.Size = new System.Drawing.Size(16, 16);
            this.axInfoTipHeader.TabIndex = 21;
            this.axInfoTipHeader.TooltipText = null;
            this.axInfoTipHeader.TooltipTitle = null;
            // 
            // chkHeader
            // 
            this.chkHeader.Location = new System.Drawing.Point(1, 1);
            this.chkHeader.Margin = new System.Windows.Forms.Padding(1, 3, 3, 3);
            this.chkHeader.Name = "chkHeader";
            this.chkHeader.Properties.AutoWidth = true;
            this.chkHeader.Properties.Caption = "Header";
            this.chkHeader.Size = new System.Drawing.Size(57, 19);
            this.chkHeader.TabIndex = 0;
            this.chkHeader.CheckedChanged += new System.EventHandler(this.chkHeader_CheckedChanged);
            // 
            // axInfoTipDateTime
            // 
            this.axInfoTipDateTime.Cursor = System.Windows.Forms.Cursors.Default;
            this.axInfoTipDateTime.Location = new System.Drawing.Point(115, 50);
            this.axInfoTipDateTime.Name = "axInfoTipDateTime";
            this.axInfoTipDateTime.Size = new System.Drawing.Size(16, 16);
            this.axInfoTipDateTime.TabIndex = 19;
            this.axInfoTipDateTime.TooltipText = null;
            this.axInfoTipDateTime.TooltipTitle = null;
            // 
            // chkDateTime
            // 
            this.chkDateTime.Location = new System.Drawing.Point(21, 48);
            this.chkDateTime.Name = "chkDateTime";
            this.chkDateTime.Properties.AutoWidth = true;
            this.chkDateTime.Properties.Caption = "Date and time";
            this.chkDateTime.Size = new System.Drawing.Size(89, 19);
            this.chkDateTime.TabIndex = 3;
            this.chkDateTime.CheckedChanged += new System.EventHandler(this.checkEdit_CheckedChanged);
            // 
            // edtLegal
            // 
            this.edtLegal.Location = new System.Drawing.Point(87, 73);
            this.edtLegal.Name = "edtLegal";
            this.edtLegal.Size = new System.Drawing.Size(333, 20);
            this.edtLegal.TabIndex = 5;
            this.edtLegal.KeyUp += new System.Windows.Forms.KeyEventHandler(this.edtLegal_KeyUp);
            // 
            // edtAuthor
            // 
            this.edtAuthor.Location = new System.Drawing.Point(87, 25);
            this.edtAuthor.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
            this.edtAuthor.Name = "edtAuthor";
            this.edtAuthor.Size = new System.Drawing.Size(333, 20);
            this.edtAuthor.TabIndex = 2;
            // 
            // ScriptHeaderOption
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.panel1);
            this.Name = "axScriptHeaderOption";
            this.Size = new System.Drawing.Size(441, 97);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkLegal.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAuthor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkHeader.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDateTime.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtLegal.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtAuthor.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private DevExpress.XtraEditors.CheckEdit chkLegal;
        private DevExpress.XtraEditors.CheckEdit chkAuthor;
        private SelsaRen.DiffEngine.UI.Controls.InfoTipControl axInfoTipHeader;
        private DevExpress.XtraEditors.CheckEdit chkHeader;
        private SelsaRen.DiffEngine.UI.Controls.InfoTipControl axInfoTipDateTime;
        private DevExpress.XtraEditors.CheckEdit chkDateTime;
        private DevExpress.XtraEditors.TextEdit edtLegal;
        private DevExpress.XtraEditors.TextEdit edtAuthor;
    }
}
