namespace SelsaRen.Audit.UI.Reports
{
    partial class ReportsForm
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
            DevExpress.XtraSplashScreen.SplashScreenManager splashScreenManager1 = new DevExpress.XtraSplashScreen.SplashScreenManager(this, typeof(global::SelsaRen.Audit.UI.Shared.Forms.SplashScreen), true, true, true);
            this.rbnMain = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.bbiOptions = new DevExpress.XtraBars.BarButtonItem();
            this.bbiCrdConnections = new DevExpress.XtraBars.BarButtonItem();
            this.rpHome = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroup1 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup2 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.reports = new SelsaRen.Audit.UI.Shared.Reports.Reports();
            this.initializeCommunicationControl = new SelsaRen.Audit.UI.Shared.Controls.InitializeCommunicationControl();
            ((System.ComponentModel.ISupportInitialize)(this.rbnMain)).BeginInit();
            this.SuspendLayout();
            // 
            // rbnMain
            // 
            this.rbnMain.AllowMinimizeRibbon = false;
            this.rbnMain.ExpandCollapseItem.Id = 0;
            this.rbnMain.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.rbnMain.ExpandCollapseItem,
            this.bbiOptions,
            this.bbiCrdConnections});
            this.rbnMain.Location = new System.Drawing.Point(0, 0);
            this.rbnMain.MaxItemId = 4;
            this.rbnMain.Name = "rbnMain";
            this.rbnMain.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.rpHome});
            this.rbnMain.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonControlStyle.Office2013;
            this.rbnMain.ShowApplicationButton = DevExpress.Utils.DefaultBoolean.True;
            this.rbnMain.ShowCategoryInCaption = false;
            this.rbnMain.ShowExpandCollapseButton = DevExpress.Utils.DefaultBoolean.True;
            this.rbnMain.ShowQatLocationSelector = false;
            this.rbnMain.ShowToolbarCustomizeItem = false;
            this.rbnMain.Size = new System.Drawing.Size(1346, 143);
            this.rbnMain.Toolbar.ShowCustomizeItem = false;
            // 
            // bbiOptions
            // 
            this.bbiOptions.Caption = "Options";
            this.bbiOptions.Id = 2;
            this.bbiOptions.ImageOptions.LargeImage = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Tools_32;
            this.bbiOptions.Name = "bbiOptions";
            this.bbiOptions.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiOptions_ItemClick);
            // 
            // bbiCrdConnections
            // 
            this.bbiCrdConnections.Caption = "Connection";
            this.bbiCrdConnections.Id = 3;
            this.bbiCrdConnections.ImageOptions.LargeImage = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Server_central_32;
            this.bbiCrdConnections.Name = "bbiCrdConnections";
            this.bbiCrdConnections.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiCrdConnections_ItemClick);
            // 
            // rpHome
            // 
            this.rpHome.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroup1,
            this.ribbonPageGroup2});
            this.rpHome.Name = "rpHome";
            this.rpHome.Text = "Home";
            // 
            // ribbonPageGroup1
            // 
            this.ribbonPageGroup1.AllowMinimize = false;
            this.ribbonPageGroup1.ItemLinks.Add(this.bbiOptions);
            this.ribbonPageGroup1.Name = "ribbonPageGroup1";
            this.ribbonPageGroup1.ShowCaptionButton = false;
            this.ribbonPageGroup1.Text = "Tools";
            // 
            // ribbonPageGroup2
            // 
            this.ribbonPageGroup2.AllowMinimize = false;
            this.ribbonPageGroup2.AllowTextClipping = false;
            this.ribbonPageGroup2.ItemLinks.Add(this.bbiCrdConnections);
            this.ribbonPageGroup2.Name = "ribbonPageGroup2";
            this.ribbonPageGroup2.ShowCaptionButton = false;
            this.ribbonPageGroup2.Text = "Central repository";
            // 
            // reports
            // 
            this.reports.Dock = System.Windows.Forms.DockStyle.Fill;
            this.reports.Location = new System.Drawing.Point(0, 143);
            this.reports.Name = "reports";
            this.reports.ProgressUpdate = null;
            this.reports.Size = new System.Drawing.Size(1346, 574);
            this.reports.TabIndex = 0;
            // 
            // initializeCommunicationControl
            // 
            this.initializeCommunicationControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.initializeCommunicationControl.Location = new System.Drawing.Point(0, 143);
            this.initializeCommunicationControl.Name = "initializeCommunicationControl";
            this.initializeCommunicationControl.Size = new System.Drawing.Size(1346, 574);
            this.initializeCommunicationControl.TabIndex = 7;
            // 
            // ReportsForm
            // 
            this.AllowFormGlass = DevExpress.Utils.DefaultBoolean.True;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1346, 717);
            this.Controls.Add(this.reports);
            this.Controls.Add(this.initializeCommunicationControl);
            this.Controls.Add(this.rbnMain);
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(1356, 722);
            this.Name = "ReportsForm";
            this.Ribbon = this.rbnMain;
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SelsaRen Audit Reports";
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.ReportsForm_HelpRequested);
            ((System.ComponentModel.ISupportInitialize)(this.rbnMain)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private DevExpress.XtraBars.Ribbon.RibbonControl rbnMain;
        private DevExpress.XtraBars.Ribbon.RibbonPage rpHome;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup1;
        private Shared.Reports.Reports reports;
        private DevExpress.XtraBars.BarButtonItem bbiOptions;
        private Shared.Controls.InitializeCommunicationControl initializeCommunicationControl;
        private DevExpress.XtraBars.BarButtonItem bbiCrdConnections;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup2;
    }
}
