namespace SelsaRen.Manage.UI.Controls.Options
{
    partial class InventoryOptionsControl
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
            this.lcRoot = new DevExpress.XtraLayout.LayoutControl();
            this.ceCheckForUpdatesAt = new DevExpress.XtraEditors.CheckEdit();
            this.gtUpdateSQLServerVersion = new SelsaRen.Common.UI.Controls.GroupTitle();
            this.btnCheckNow = new DevExpress.XtraEditors.SimpleButton();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciUpdateSqlVersion = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lciCheckForUpdates = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciCheckNow = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)(this.lcRoot)).BeginInit();
            this.lcRoot.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ceCheckForUpdatesAt.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciUpdateSqlVersion)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCheckForUpdates)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCheckNow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            this.SuspendLayout();
            // 
            // lcRoot
            // 
            this.lcRoot.AllowCustomization = false;
            this.lcRoot.Controls.Add(this.ceCheckForUpdatesAt);
            this.lcRoot.Controls.Add(this.gtUpdateSQLServerVersion);
            this.lcRoot.Controls.Add(this.btnCheckNow);
            this.lcRoot.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcRoot.Location = new System.Drawing.Point(0, 0);
            this.lcRoot.Name = "lcRoot";
            this.lcRoot.Root = this.Root;
            this.lcRoot.Size = new System.Drawing.Size(385, 465);
            this.lcRoot.TabIndex = 0;
            this.lcRoot.Text = "layoutControl1";
            // 
            // ceCheckForUpdatesAt
            // 
            this.ceCheckForUpdatesAt.Location = new System.Drawing.Point(22, 39);
            this.ceCheckForUpdatesAt.Name = "ceCheckForUpdatesAt";
            this.ceCheckForUpdatesAt.Properties.Caption = "Check for updates at startup ";
            this.ceCheckForUpdatesAt.Size = new System.Drawing.Size(165, 20);
            this.ceCheckForUpdatesAt.StyleController = this.lcRoot;
            this.ceCheckForUpdatesAt.TabIndex = 5;
            // 
            // gtUpdateSQLServerVersion
            // 
            this.gtUpdateSQLServerVersion.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.gtUpdateSQLServerVersion.BottomSpacing = true;
            this.gtUpdateSQLServerVersion.Image = null;
            this.gtUpdateSQLServerVersion.Location = new System.Drawing.Point(2, 2);
            this.gtUpdateSQLServerVersion.Name = "gtUpdateSQLServerVersion";
            this.gtUpdateSQLServerVersion.Size = new System.Drawing.Size(381, 33);
            this.gtUpdateSQLServerVersion.TabIndex = 4;
            this.gtUpdateSQLServerVersion.Title = "Update SQL Server version list";
            this.gtUpdateSQLServerVersion.TopSpacing = false;
            // 
            // btnCheckNow
            // 
            this.btnCheckNow.Location = new System.Drawing.Point(42, 63);
            this.btnCheckNow.MinimumSize = new System.Drawing.Size(75, 0);
            this.btnCheckNow.Name = "btnCheckNow";
            this.btnCheckNow.Size = new System.Drawing.Size(76, 22);
            this.btnCheckNow.StyleController = this.lcRoot;
            this.btnCheckNow.TabIndex = 6;
            this.btnCheckNow.Text = "Check now";
            this.btnCheckNow.Click += new System.EventHandler(this.btnCheckNow_Click);
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciUpdateSqlVersion,
            this.emptySpaceItem1,
            this.lciCheckForUpdates,
            this.lciCheckNow,
            this.emptySpaceItem2,
            this.emptySpaceItem3});
            this.Root.Name = "Root";
            this.Root.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.Root.Size = new System.Drawing.Size(385, 465);
            this.Root.TextVisible = false;
            // 
            // lciUpdateSqlVersion
            // 
            this.lciUpdateSqlVersion.Control = this.gtUpdateSQLServerVersion;
            this.lciUpdateSqlVersion.Location = new System.Drawing.Point(0, 0);
            this.lciUpdateSqlVersion.MaxSize = new System.Drawing.Size(0, 37);
            this.lciUpdateSqlVersion.MinSize = new System.Drawing.Size(205, 37);
            this.lciUpdateSqlVersion.Name = "lciUpdateSqlVersion";
            this.lciUpdateSqlVersion.Size = new System.Drawing.Size(385, 37);
            this.lciUpdateSqlVersion.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciUpdateSqlVersion.TextSize = new System.Drawing.Size(0, 0);
            this.lciUpdateSqlVersion.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 87);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(385, 378);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciCheckForUpdates
            // 
            this.lciCheckForUpdates.Control = this.ceCheckForUpdatesAt;
            this.lciCheckForUpdates.Location = new System.Drawing.Point(0, 37);
            this.lciCheckForUpdates.Name = "lciCheckForUpdates";
            this.lciCheckForUpdates.Size = new System.Drawing.Size(189, 24);
            this.lciCheckForUpdates.Spacing = new DevExpress.XtraLayout.Utils.Padding(20, 0, 0, 0);
            this.lciCheckForUpdates.TextSize = new System.Drawing.Size(0, 0);
            this.lciCheckForUpdates.TextVisible = false;
            // 
            // lciCheckNow
            // 
            this.lciCheckNow.Control = this.btnCheckNow;
            this.lciCheckNow.Location = new System.Drawing.Point(0, 61);
            this.lciCheckNow.Name = "lciCheckNow";
            this.lciCheckNow.Size = new System.Drawing.Size(120, 26);
            this.lciCheckNow.Spacing = new DevExpress.XtraLayout.Utils.Padding(40, 0, 0, 0);
            this.lciCheckNow.TextSize = new System.Drawing.Size(0, 0);
            this.lciCheckNow.TextVisible = false;
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(120, 61);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(265, 26);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.Location = new System.Drawing.Point(189, 37);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(196, 24);
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // InventoryOptionsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lcRoot);
            this.Name = "InventoryOptionsControl";
            this.Size = new System.Drawing.Size(385, 465);
            ((System.ComponentModel.ISupportInitialize)(this.lcRoot)).EndInit();
            this.lcRoot.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ceCheckForUpdatesAt.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciUpdateSqlVersion)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCheckForUpdates)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCheckNow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraLayout.LayoutControl lcRoot;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private Common.UI.Controls.GroupTitle gtUpdateSQLServerVersion;
        private DevExpress.XtraLayout.LayoutControlItem lciUpdateSqlVersion;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraEditors.CheckEdit ceCheckForUpdatesAt;
        private DevExpress.XtraLayout.LayoutControlItem lciCheckForUpdates;
        private DevExpress.XtraEditors.SimpleButton btnCheckNow;
        private DevExpress.XtraLayout.LayoutControlItem lciCheckNow;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
    }
}
