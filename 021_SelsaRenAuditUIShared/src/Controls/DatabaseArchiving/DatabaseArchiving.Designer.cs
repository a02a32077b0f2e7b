namespace SelsaRen.Audit.UI.Shared.Controls.DatabaseArchiving
{
    partial class DatabaseArchiving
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
            this.lcDatabaseArchiving = new DevExpress.XtraLayout.LayoutControl();
            this.pbArchivingProgressBar = new SelsaRen.Common.UI.Controls.InlineProgress();
            this.lblArchivingInfo2 = new DevExpress.XtraEditors.LabelControl();
            this.lcgDatabaseArchiving = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciArchivingProgress = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcgMain = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciArchivingInfo2 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.lcDatabaseArchiving)).BeginInit();
            this.lcDatabaseArchiving.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lcgDatabaseArchiving)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciArchivingProgress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciArchivingInfo2)).BeginInit();
            this.SuspendLayout();
            // 
            // lcDatabaseArchiving
            // 
            this.lcDatabaseArchiving.AllowCustomization = false;
            this.lcDatabaseArchiving.Controls.Add(this.pbArchivingProgressBar);
            this.lcDatabaseArchiving.Controls.Add(this.lblArchivingInfo2);
            this.lcDatabaseArchiving.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcDatabaseArchiving.Location = new System.Drawing.Point(10, 10);
            this.lcDatabaseArchiving.Name = "lcDatabaseArchiving";
            this.lcDatabaseArchiving.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(319, 207, 517, 350);
            this.lcDatabaseArchiving.Root = this.lcgDatabaseArchiving;
            this.lcDatabaseArchiving.Size = new System.Drawing.Size(552, 182);
            this.lcDatabaseArchiving.TabIndex = 0;
            this.lcDatabaseArchiving.Text = "layoutControl1";
            // 
            // pbArchivingProgressBar
            // 
            this.pbArchivingProgressBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.pbArchivingProgressBar.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pbArchivingProgressBar.Location = new System.Drawing.Point(2, 60);
            this.pbArchivingProgressBar.Name = "pbArchivingProgressBar";
            this.pbArchivingProgressBar.Padding = new System.Windows.Forms.Padding(150, 5, 0, 0);
            this.pbArchivingProgressBar.Size = new System.Drawing.Size(548, 120);
            this.pbArchivingProgressBar.TabIndex = 25;
            this.pbArchivingProgressBar.Visible = false;
            // 
            // lblArchivingInfo2
            // 
            this.lblArchivingInfo2.Appearance.Font = new System.Drawing.Font("Tahoma", 9F);
            this.lblArchivingInfo2.Appearance.Options.UseFont = true;
            this.lblArchivingInfo2.Location = new System.Drawing.Point(43, 0);
            this.lblArchivingInfo2.Name = "lblArchivingInfo2";
            this.lblArchivingInfo2.Size = new System.Drawing.Size(509, 58);
            this.lblArchivingInfo2.StyleController = this.lcDatabaseArchiving;
            this.lblArchivingInfo2.TabIndex = 24;
            this.lblArchivingInfo2.Text = "The archiving process takes place on the server that hosts the repository databas" +
    "e.\r\n\r\nIt cannot be undone or canceled and might take a while to finish once it " +
    "has started";
            // 
            // lcgDatabaseArchiving
            // 
            this.lcgDatabaseArchiving.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.lcgDatabaseArchiving.GroupBordersVisible = false;
            this.lcgDatabaseArchiving.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciArchivingProgress,
            this.lcgMain});
            this.lcgDatabaseArchiving.Location = new System.Drawing.Point(0, 0);
            this.lcgDatabaseArchiving.Name = "lcgDatabaseArchiving";
            this.lcgDatabaseArchiving.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lcgDatabaseArchiving.Size = new System.Drawing.Size(552, 182);
            this.lcgDatabaseArchiving.TextVisible = false;
            // 
            // lciArchivingProgress
            // 
            this.lciArchivingProgress.Control = this.pbArchivingProgressBar;
            this.lciArchivingProgress.ControlAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.lciArchivingProgress.FillControlToClientArea = false;
            this.lciArchivingProgress.Location = new System.Drawing.Point(0, 58);
            this.lciArchivingProgress.Name = "lciArchivingProgress";
            this.lciArchivingProgress.Size = new System.Drawing.Size(552, 124);
            this.lciArchivingProgress.TextSize = new System.Drawing.Size(0, 0);
            this.lciArchivingProgress.TextVisible = false;
            this.lciArchivingProgress.TrimClientAreaToControl = false;
            this.lciArchivingProgress.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // lcgMain
            // 
            this.lcgMain.GroupBordersVisible = false;
            this.lcgMain.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciArchivingInfo2});
            this.lcgMain.Location = new System.Drawing.Point(0, 0);
            this.lcgMain.Name = "lcgMain";
            this.lcgMain.Size = new System.Drawing.Size(552, 58);
            // 
            // lciArchivingInfo2
            // 
            this.lciArchivingInfo2.Control = this.lblArchivingInfo2;
            this.lciArchivingInfo2.CustomizationFormText = "layoutControlItem2";
            this.lciArchivingInfo2.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Information_32;
            this.lciArchivingInfo2.Location = new System.Drawing.Point(0, 0);
            this.lciArchivingInfo2.MinSize = new System.Drawing.Size(508, 42);
            this.lciArchivingInfo2.Name = "lciArchivingInfo2";
            this.lciArchivingInfo2.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lciArchivingInfo2.Size = new System.Drawing.Size(552, 58);
            this.lciArchivingInfo2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciArchivingInfo2.Text = " ";
            this.lciArchivingInfo2.TextSize = new System.Drawing.Size(40, 32);
            // 
            // DatabaseArchiving
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lcDatabaseArchiving);
            this.Name = "DatabaseArchiving";
            this.Padding = new System.Windows.Forms.Padding(10);
            this.Size = new System.Drawing.Size(572, 202);
            ((System.ComponentModel.ISupportInitialize)(this.lcDatabaseArchiving)).EndInit();
            this.lcDatabaseArchiving.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lcgDatabaseArchiving)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciArchivingProgress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciArchivingInfo2)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraLayout.LayoutControl lcDatabaseArchiving;
        private DevExpress.XtraLayout.LayoutControlGroup lcgDatabaseArchiving;
        private SelsaRen.Common.UI.Controls.InlineProgress pbArchivingProgressBar;
        private DevExpress.XtraLayout.LayoutControlItem lciArchivingProgress;
        private DevExpress.XtraLayout.LayoutControlGroup lcgMain;
        private DevExpress.XtraEditors.LabelControl lblArchivingInfo2;
        private DevExpress.XtraLayout.LayoutControlItem lciArchivingInfo2;
    }
}
