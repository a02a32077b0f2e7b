using SelsaRen.Audit.UI.Shared.Classes.ViewModel;

namespace SelsaRen.Audit.UI.Shared.Forms.AdvancedFilter
{
    partial class CheckListForm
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
            this.lcMain = new DevExpress.XtraLayout.LayoutControl();
            this.chlMain = new SelsaRen.Audit.UI.Shared.Controls.Configure.CheckList();
            this.tlServers = new SelsaRen.Audit.UI.Shared.Controls.ServersTree.ServersTree();
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.lcgMain = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciOk = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciCancel = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciServers = new DevExpress.XtraLayout.LayoutControlItem();
            this.esBottom = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lciMain = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)(this.lcMain)).BeginInit();
            this.lcMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lcgMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciOk)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciServers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.esBottom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // lcMain
            // 
            this.lcMain.AllowCustomization = false;
            this.lcMain.Controls.Add(this.chlMain);
            this.lcMain.Controls.Add(this.tlServers);
            this.lcMain.Controls.Add(this.btnClose);
            this.lcMain.Controls.Add(this.btnOk);
            this.lcMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcMain.Location = new System.Drawing.Point(0, 0);
            this.lcMain.Name = "lcMain";
            this.lcMain.Root = this.lcgMain;
            this.lcMain.Size = new System.Drawing.Size(628, 521);
            this.lcMain.TabIndex = 1;
            this.lcMain.Text = "layoutControl1";
            // 
            // chlMain
            // 
            this.chlMain.IsDatabasesInList = false;
            this.chlMain.ItemsImage = null;
            this.chlMain.Location = new System.Drawing.Point(313, 5);
            this.chlMain.Name = "chlMain";
            this.chlMain.ShowAdd = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            this.chlMain.ShowSearch = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            this.chlMain.ShowSelectionColumn = true;
            this.chlMain.ShowSelectionRadioButtons = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            this.chlMain.ShowTitle = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            this.chlMain.Size = new System.Drawing.Size(312, 475);
            this.chlMain.TabIndex = 7;
            this.chlMain.Title = "Title";
            this.chlMain.TitleImage = null;
            this.chlMain.Exception += new System.Action<System.Exception, string>(this.chlMain_Exception);
            this.chlMain.SettingsChanged += new System.Action(this.chlMain_SettingsChanged);
            // 
            // tlServers
            // 
            this.tlServers.Border = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.tlServers.ControlMode = SelsaRen.Audit.UI.Shared.Controls.ServersTree.ServersTree.ServersMode.Simple;
            this.tlServers.Location = new System.Drawing.Point(5, 5);
            this.tlServers.Name = "tlServers";
            this.tlServers.ShowAddDatabase = false;
            this.tlServers.ShowAddServer = false;
            this.tlServers.ShowAllServers = false;
            this.tlServers.ShowCentralInstance = false;
            this.tlServers.ShowControlButtons = false;
            this.tlServers.ShowDatabases = false;
            this.tlServers.ShowServerStatus = false;
            this.tlServers.ShowToolbar = false;
            this.tlServers.Size = new System.Drawing.Size(304, 475);
            this.tlServers.TabIndex = 6;
            this.tlServers.ItemClick += new System.Action<ServersTreeItemWrapper>(this.tlServers_ItemClick);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(543, 494);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(80, 22);
            this.btnClose.StyleController = this.lcMain;
            this.btnClose.TabIndex = 5;
            this.btnClose.Text = "Cancel";
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(459, 494);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(80, 22);
            this.btnOk.StyleController = this.lcMain;
            this.btnOk.TabIndex = 4;
            this.btnOk.Text = "OK";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // lcgMain
            // 
            this.lcgMain.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.lcgMain.GroupBordersVisible = false;
            this.lcgMain.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciOk,
            this.lciCancel,
            this.lciServers,
            this.esBottom,
            this.lciMain,
            this.emptySpaceItem1});
            this.lcgMain.Location = new System.Drawing.Point(0, 0);
            this.lcgMain.Name = "Root";
            this.lcgMain.Padding = new DevExpress.XtraLayout.Utils.Padding(3, 3, 3, 3);
            this.lcgMain.Size = new System.Drawing.Size(628, 521);
            this.lcgMain.TextVisible = false;
            // 
            // lciOk
            // 
            this.lciOk.Control = this.btnOk;
            this.lciOk.Location = new System.Drawing.Point(454, 489);
            this.lciOk.MaxSize = new System.Drawing.Size(84, 26);
            this.lciOk.MinSize = new System.Drawing.Size(84, 26);
            this.lciOk.Name = "lciOk";
            this.lciOk.Size = new System.Drawing.Size(84, 26);
            this.lciOk.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciOk.TextSize = new System.Drawing.Size(0, 0);
            this.lciOk.TextVisible = false;
            // 
            // lciCancel
            // 
            this.lciCancel.Control = this.btnClose;
            this.lciCancel.Location = new System.Drawing.Point(538, 489);
            this.lciCancel.MaxSize = new System.Drawing.Size(84, 26);
            this.lciCancel.MinSize = new System.Drawing.Size(84, 26);
            this.lciCancel.Name = "lciCancel";
            this.lciCancel.Size = new System.Drawing.Size(84, 26);
            this.lciCancel.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciCancel.TextSize = new System.Drawing.Size(0, 0);
            this.lciCancel.TextVisible = false;
            // 
            // lciServers
            // 
            this.lciServers.Control = this.tlServers;
            this.lciServers.Location = new System.Drawing.Point(0, 0);
            this.lciServers.MaxSize = new System.Drawing.Size(308, 0);
            this.lciServers.MinSize = new System.Drawing.Size(308, 5);
            this.lciServers.Name = "lciServers";
            this.lciServers.Size = new System.Drawing.Size(308, 479);
            this.lciServers.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciServers.TextSize = new System.Drawing.Size(0, 0);
            this.lciServers.TextVisible = false;
            // 
            // esBottom
            // 
            this.esBottom.AllowHotTrack = false;
            this.esBottom.Location = new System.Drawing.Point(0, 489);
            this.esBottom.Name = "esBottom";
            this.esBottom.Size = new System.Drawing.Size(454, 26);
            this.esBottom.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciMain
            // 
            this.lciMain.Control = this.chlMain;
            this.lciMain.Location = new System.Drawing.Point(308, 0);
            this.lciMain.Name = "lciMain";
            this.lciMain.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 0, 2, 2);
            this.lciMain.Size = new System.Drawing.Size(314, 479);
            this.lciMain.TextSize = new System.Drawing.Size(0, 0);
            this.lciMain.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 479);
            this.emptySpaceItem1.MaxSize = new System.Drawing.Size(0, 10);
            this.emptySpaceItem1.MinSize = new System.Drawing.Size(10, 10);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(622, 10);
            this.emptySpaceItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // CheckListForm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(628, 521);
            this.Controls.Add(this.lcMain);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(630, 553);
            this.Name = "CheckListForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Applications";
            this.Shown += new System.EventHandler(this.CheckListForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.lcMain)).EndInit();
            this.lcMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lcgMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciOk)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciServers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.esBottom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraLayout.LayoutControl lcMain;
        private Controls.ServersTree.ServersTree tlServers;
        private DevExpress.XtraEditors.SimpleButton btnClose;
        private DevExpress.XtraEditors.SimpleButton btnOk;
        private DevExpress.XtraLayout.LayoutControlGroup lcgMain;
        private DevExpress.XtraLayout.LayoutControlItem lciOk;
        private DevExpress.XtraLayout.LayoutControlItem lciCancel;
        private DevExpress.XtraLayout.LayoutControlItem lciServers;
        private DevExpress.XtraLayout.EmptySpaceItem esBottom;
        private Controls.Configure.CheckList chlMain;
        private DevExpress.XtraLayout.LayoutControlItem lciMain;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
       
    }
}
