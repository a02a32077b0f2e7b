namespace SelsaRen.SourceControlUI.UI.Forms
{
    partial class DatabaseForFrameworkForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private DevExpress.XtraEditors.SimpleButton btnOK;
        private SelsaRen.Common.SourceControl.UI.Controls.SpecifyFoDatabaseControl ctrlFoDatabase;
        private DevExpress.XtraEditors.LabelControl lblInfoMessage;
        private DevExpress.XtraLayout.LayoutControl lcBtn;
        private DevExpress.XtraLayout.LayoutControlGroup lcgBtn;
        private DevExpress.XtraLayout.LayoutControlItem lciBtnOk;
        private DevExpress.XtraLayout.EmptySpaceItem esiBtn;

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

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.lcBtn = new DevExpress.XtraLayout.LayoutControl();
            this.lcgBtn = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciBtnOk = new DevExpress.XtraLayout.LayoutControlItem();
            this.esiBtn = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lblInfoMessage = new DevExpress.XtraEditors.LabelControl();
            this.ctrlFoDatabase = new SelsaRen.Common.SourceControl.UI.Controls.SpecifyFoDatabaseControl();
            ((System.ComponentModel.ISupportInitialize)(this.lcBtn)).BeginInit();
            this.lcBtn.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lcgBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciBtnOk)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.esiBtn)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(316, 12);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 22);
            this.btnOK.StyleController = this.lcBtn;
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.BtnOkClick);
            // 
            // lcBtn
            // 
            this.lcBtn.AllowCustomization = false;
            this.lcBtn.Controls.Add(this.btnOK);
            this.lcBtn.Location = new System.Drawing.Point(-1, 115);
            this.lcBtn.Name = "lcBtn";
            this.lcBtn.Root = this.lcgBtn;
            this.lcBtn.Size = new System.Drawing.Size(403, 46);
            this.lcBtn.TabIndex = 7;
            this.lcBtn.Text = "layoutControl1";
            // 
            // lcgBtn
            // 
            this.lcgBtn.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.lcgBtn.GroupBordersVisible = false;
            this.lcgBtn.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciBtnOk,
            this.esiBtn});
            this.lcgBtn.Location = new System.Drawing.Point(0, 0);
            this.lcgBtn.Name = "lcgBtn";
            this.lcgBtn.Size = new System.Drawing.Size(403, 46);
            this.lcgBtn.TextVisible = false;
            // 
            // lciBtnOk
            // 
            this.lciBtnOk.Control = this.btnOK;
            this.lciBtnOk.Location = new System.Drawing.Point(304, 0);
            this.lciBtnOk.MaxSize = new System.Drawing.Size(79, 0);
            this.lciBtnOk.MinSize = new System.Drawing.Size(79, 26);
            this.lciBtnOk.Name = "lciBtnOk";
            this.lciBtnOk.Size = new System.Drawing.Size(79, 26);
            this.lciBtnOk.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciBtnOk.TextSize = new System.Drawing.Size(0, 0);
            this.lciBtnOk.TextVisible = false;
            // 
            // esiBtn
            // 
            this.esiBtn.AllowHotTrack = false;
            this.esiBtn.Location = new System.Drawing.Point(0, 0);
            this.esiBtn.Name = "esiBtn";
            this.esiBtn.Size = new System.Drawing.Size(304, 26);
            this.esiBtn.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lblInfoMessage
            // 
            this.lblInfoMessage.Location = new System.Drawing.Point(12, 21);
            this.lblInfoMessage.Name = "lblInfoMessage";
            this.lblInfoMessage.Size = new System.Drawing.Size(172, 13);
            this.lblInfoMessage.TabIndex = 6;
            this.lblInfoMessage.Text = "Framework objects will be upgraded";
            // 
            // ctrlFoDatabase
            // 
            this.ctrlFoDatabase.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ctrlFoDatabase.CurrentDatabases = null;
            this.ctrlFoDatabase.FrameworkTooltip = null;
            this.ctrlFoDatabase.Location = new System.Drawing.Point(3, 49);
            this.ctrlFoDatabase.Name = "ctrlFoDatabase";
            this.ctrlFoDatabase.Padding = new System.Windows.Forms.Padding(5, 6, 0, 0);
            this.ctrlFoDatabase.Size = new System.Drawing.Size(400, 29);
            this.ctrlFoDatabase.TabIndex = 5;
            // 
            // DatabaseForFrameworkForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(402, 159);
            this.Controls.Add(this.lcBtn);
            this.Controls.Add(this.lblInfoMessage);
            this.Controls.Add(this.ctrlFoDatabase);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DatabaseForFrameworkForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SelsaRen Source Control";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DatabaseForFrameworkFormFormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.lcBtn)).EndInit();
            this.lcBtn.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lcgBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciBtnOk)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.esiBtn)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
