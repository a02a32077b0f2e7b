namespace SelsaRen.Audit.UI.Shared.Forms.AdvancedFilter
{
    partial class ObjectsForm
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
            this.chlObjects = new SelsaRen.Audit.UI.Shared.Controls.Configure.Objects();
            this.chlDatabases = new SelsaRen.Audit.UI.Shared.Controls.Configure.CheckList();
            this.tlServers = new SelsaRen.Audit.UI.Shared.Controls.ServersTree.ServersTree();
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.lcgMain = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciOk = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciClose = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciServers = new DevExpress.XtraLayout.LayoutControlItem();
            this.esBottom = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lciDatabases = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciObjects = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)(this.lcMain)).BeginInit();
            this.lcMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lcgMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciOk)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciClose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciServers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.esBottom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciDatabases)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciObjects)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // lcMain
            // 
            this.lcMain.AllowCustomization = false;
            this.lcMain.Controls.Add(this.chlObjects);
            this.lcMain.Controls.Add(this.chlDatabases);
            this.lcMain.Controls.Add(this.tlServers);
            this.lcMain.Controls.Add(this.btnClose);
            this.lcMain.Controls.Add(this.btnOk);
            this.lcMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcMain.Location = new System.Drawing.Point(0, 0);
            this.lcMain.Name = "lcMain";
            this.lcMain.Root = this.lcgMain;
            this.lcMain.Size = new System.Drawing.Size(1084, 521);
            this.lcMain.TabIndex = 1;
            this.lcMain.Text = "layoutControl1";
            // 
            // chlObjects
            // 
            this.chlObjects.Location = new System.Drawing.Point(514, 3);
            this.chlObjects.Name = "chlObjects";
            this.chlObjects.ShowSelectionRadioButtons = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            this.chlObjects.ShowTitle = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            this.chlObjects.Size = new System.Drawing.Size(567, 476);
            this.chlObjects.TabIndex = 8;
            this.chlObjects.Exception += new System.Action<System.Exception, string>(this.chlObjects_Exception);
            this.chlObjects.SettingsChanged += new System.Action(this.chlObjects_SettingsChanged);
            // 
            // chlDatabases
            // 
            this.chlDatabases.IsDatabasesInList = true;
            this.chlDatabases.ItemsImage = null;
            this.chlDatabases.Location = new System.Drawing.Point(313, 3);
            this.chlDatabases.Name = "chlDatabases";
            this.chlDatabases.ShowAdd = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            this.chlDatabases.ShowSearch = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            this.chlDatabases.ShowSelectionColumn = false;
            this.chlDatabases.ShowSelectionRadioButtons = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            this.chlDatabases.ShowTitle = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            this.chlDatabases.Size = new System.Drawing.Size(197, 477);
            this.chlDatabases.TabIndex = 7;
            this.chlDatabases.Title = "Database";
            this.chlDatabases.TitleImage = null;
            this.chlDatabases.ItemClick += new System.Action<SelsaRen.Audit.UI.Shared.Controls.Configure.CheckList.CheckListItem>(this.chlDatabases_ItemClick);
            // 
            // tlServers
            // 
            this.tlServers.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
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
            this.tlServers.Size = new System.Drawing.Size(304, 474);
            this.tlServers.TabIndex = 6;
            this.tlServers.ItemClick += new System.Action<SelsaRen.Audit.UI.Shared.Classes.ViewModel.ServersTreeItemWrapper>(this.tlServers_ItemClick);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(999, 494);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(80, 22);
            this.btnClose.StyleController = this.lcMain;
            this.btnClose.TabIndex = 5;
            this.btnClose.Text = "Cancel";
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(915, 494);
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
            this.lciClose,
            this.lciServers,
            this.esBottom,
            this.lciDatabases,
            this.lciObjects,
            this.emptySpaceItem1});
            this.lcgMain.Location = new System.Drawing.Point(0, 0);
            this.lcgMain.Name = "Root";
            this.lcgMain.Padding = new DevExpress.XtraLayout.Utils.Padding(3, 3, 3, 3);
            this.lcgMain.Size = new System.Drawing.Size(1084, 521);
            this.lcgMain.TextVisible = false;
            // 
            // lciOk
            // 
            this.lciOk.Control = this.btnOk;
            this.lciOk.Location = new System.Drawing.Point(910, 489);
            this.lciOk.MaxSize = new System.Drawing.Size(84, 26);
            this.lciOk.MinSize = new System.Drawing.Size(84, 26);
            this.lciOk.Name = "lciOk";
            this.lciOk.Size = new System.Drawing.Size(84, 26);
            this.lciOk.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciOk.TextSize = new System.Drawing.Size(0, 0);
            this.lciOk.TextVisible = false;
            // 
            // lciClose
            // 
            this.lciClose.Control = this.btnClose;
            this.lciClose.Location = new System.Drawing.Point(994, 489);
            this.lciClose.MaxSize = new System.Drawing.Size(84, 26);
            this.lciClose.MinSize = new System.Drawing.Size(84, 26);
            this.lciClose.Name = "lciClose";
            this.lciClose.Size = new System.Drawing.Size(84, 26);
            this.lciClose.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciClose.TextSize = new System.Drawing.Size(0, 0);
            this.lciClose.TextVisible = false;
            // 
            // lciServers
            // 
            this.lciServers.Control = this.tlServers;
            this.lciServers.Location = new System.Drawing.Point(0, 0);
            this.lciServers.MaxSize = new System.Drawing.Size(308, 0);
            this.lciServers.MinSize = new System.Drawing.Size(308, 6);
            this.lciServers.Name = "lciServers";
            this.lciServers.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 3);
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
            this.esBottom.Size = new System.Drawing.Size(910, 26);
            this.esBottom.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciDatabases
            // 
            this.lciDatabases.Control = this.chlDatabases;
            this.lciDatabases.Location = new System.Drawing.Point(308, 0);
            this.lciDatabases.MaxSize = new System.Drawing.Size(201, 0);
            this.lciDatabases.MinSize = new System.Drawing.Size(201, 5);
            this.lciDatabases.Name = "lciDatabases";
            this.lciDatabases.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 0, 2);
            this.lciDatabases.Size = new System.Drawing.Size(201, 479);
            this.lciDatabases.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciDatabases.TextSize = new System.Drawing.Size(0, 0);
            this.lciDatabases.TextVisible = false;
            // 
            // lciObjects
            // 
            this.lciObjects.Control = this.chlObjects;
            this.lciObjects.Location = new System.Drawing.Point(509, 0);
            this.lciObjects.MinSize = new System.Drawing.Size(5, 5);
            this.lciObjects.Name = "lciObjects";
            this.lciObjects.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 0, 0, 3);
            this.lciObjects.Size = new System.Drawing.Size(569, 479);
            this.lciObjects.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciObjects.TextSize = new System.Drawing.Size(0, 0);
            this.lciObjects.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 479);
            this.emptySpaceItem1.MaxSize = new System.Drawing.Size(0, 10);
            this.emptySpaceItem1.MinSize = new System.Drawing.Size(10, 10);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(1078, 10);
            this.emptySpaceItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // ObjectsForm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(1084, 521);
            this.Controls.Add(this.lcMain);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(792, 553);
            this.Name = "ObjectsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Objects";
            ((System.ComponentModel.ISupportInitialize)(this.lcMain)).EndInit();
            this.lcMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lcgMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciOk)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciClose)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciServers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.esBottom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciDatabases)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciObjects)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraLayout.LayoutControl lcMain;
        private SelsaRen.Audit.UI.Shared.Controls.ServersTree.ServersTree tlServers;
        private DevExpress.XtraEditors.SimpleButton btnClose;
        private DevExpress.XtraEditors.SimpleButton btnOk;
        private DevExpress.XtraLayout.LayoutControlGroup lcgMain;
        private DevExpress.XtraLayout.LayoutControlItem lciOk;
        private DevExpress.XtraLayout.LayoutControlItem lciClose;
        private DevExpress.XtraLayout.LayoutControlItem lciServers;
        private DevExpress.XtraLayout.EmptySpaceItem esBottom;
        private SelsaRen.Audit.UI.Shared.Controls.Configure.CheckList chlDatabases;
        private DevExpress.XtraLayout.LayoutControlItem lciDatabases;
        private SelsaRen.Audit.UI.Shared.Controls.Configure.Objects chlObjects;
        private DevExpress.XtraLayout.LayoutControlItem lciObjects;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
    }
}
