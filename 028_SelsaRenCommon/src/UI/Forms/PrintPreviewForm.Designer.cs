namespace SelsaRen.Common.UI.Forms
{
    partial class PrintPreviewForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintPreviewForm));
            this.tlpButtons = new System.Windows.Forms.TableLayoutPanel();
            this.btnClose = new System.Windows.Forms.Button();
            this.ppcMain = new System.Windows.Forms.PrintPreviewControl();
            this.rbnMain = new Janus.Windows.Ribbon.Ribbon();
            this.rtMain = new Janus.Windows.Ribbon.RibbonTab();
            this.ribbonGroup1 = new Janus.Windows.Ribbon.RibbonGroup();
            this.btnPageDown = new Janus.Windows.Ribbon.ButtonCommand();
            this.btnPageUp = new Janus.Windows.Ribbon.ButtonCommand();
            this.rgZoom = new Janus.Windows.Ribbon.RibbonGroup();
            this.btnZoom100 = new Janus.Windows.Ribbon.ButtonCommand();
            this.btnZoomOnePage = new Janus.Windows.Ribbon.ButtonCommand();
            this.btnZoomTwoPages = new Janus.Windows.Ribbon.ButtonCommand();
            this.rgPrint = new Janus.Windows.Ribbon.RibbonGroup();
            this.btnPageSetup = new Janus.Windows.Ribbon.ButtonCommand();
            this.btnPrint = new Janus.Windows.Ribbon.ButtonCommand();
            this.pageSetupDialog = new System.Windows.Forms.PageSetupDialog();
            this.usrBottomBar.SuspendLayout();
            this.tlpButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rbnMain)).BeginInit();
            this.SuspendLayout();
            // 
            // usrBottomBar
            // 
            this.usrBottomBar.AutoSize = true;
            this.usrBottomBar.Controls.Add(this.tlpButtons);
            this.usrBottomBar.Location = new System.Drawing.Point(1, 491);
            this.usrBottomBar.Size = new System.Drawing.Size(588, 41);
            // 
            // tlpButtons
            // 
            this.tlpButtons.AutoSize = true;
            this.tlpButtons.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpButtons.ColumnCount = 2;
            this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpButtons.Controls.Add(this.btnClose, 1, 0);
            this.tlpButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpButtons.Location = new System.Drawing.Point(10, 5);
            this.tlpButtons.Name = "tlpButtons";
            this.tlpButtons.RowCount = 1;
            this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpButtons.Size = new System.Drawing.Size(568, 31);
            this.tlpButtons.TabIndex = 1;
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClose.Location = new System.Drawing.Point(490, 3);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 25);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // ppcMain
            // 
            this.ppcMain.AutoZoom = false;
            this.ppcMain.BackColor = System.Drawing.Color.White;
            this.ppcMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ppcMain.Location = new System.Drawing.Point(1, 129);
            this.ppcMain.Name = "ppcMain";
            this.ppcMain.Size = new System.Drawing.Size(588, 362);
            this.ppcMain.TabIndex = 3;
            this.ppcMain.UseAntiAlias = true;
            this.ppcMain.Zoom = 1D;
            this.ppcMain.StartPageChanged += new System.EventHandler(this.ppcMain_StartPageChanged);
            // 
            // rbnMain
            // 
            this.rbnMain.ControlBoxMenu.SuperTipSettings.ImageListProvider = this.rbnMain.ControlBoxMenu;
            this.rbnMain.EnableGlassEffect = false;
            this.rbnMain.FirstTabOffset = 10;
            this.rbnMain.HandlesTitleBar = false;
            this.rbnMain.Location = new System.Drawing.Point(1, 30);
            this.rbnMain.Name = "rbnMain";
            this.rbnMain.Office2007ColorScheme = Janus.Windows.Ribbon.Office2007ColorScheme.Custom;
            this.rbnMain.Office2007CustomColor = System.Drawing.Color.White;
            this.rbnMain.ShowCaptionBar = false;
            this.rbnMain.ShowControlBoxButton = false;
            this.rbnMain.ShowCustomizeButton = false;
            this.rbnMain.ShowQuickCustomizeMenu = false;
            this.rbnMain.Size = new System.Drawing.Size(588, 99);
            this.rbnMain.SuperTipComponent.AutoPopDelay = 2000;
            this.rbnMain.SuperTipComponent.BackColor = System.Drawing.Color.White;
            this.rbnMain.SuperTipComponent.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbnMain.SuperTipComponent.FooterForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.rbnMain.SuperTipComponent.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.rbnMain.SuperTipComponent.ImageList = null;
            this.rbnMain.TabIndex = 4;
            this.rbnMain.Tabs.AddRange(new Janus.Windows.Ribbon.RibbonTab[] {
            this.rtMain});
            this.rbnMain.TabStripHeight = 0;
            // 
            // rtMain
            // 
            this.rtMain.Groups.AddRange(new Janus.Windows.Ribbon.RibbonGroup[] {
            this.ribbonGroup1,
            this.rgZoom,
            this.rgPrint});
            this.rtMain.Key = "rtMain";
            this.rtMain.Name = "rtMain";
            this.rtMain.Text = "Print preview";
            // 
            // ribbonGroup1
            // 
            this.ribbonGroup1.Commands.AddRange(new Janus.Windows.Ribbon.CommandBase[] {
            this.btnPageDown,
            this.btnPageUp});
            this.ribbonGroup1.DialogButtonSuperTipSettings.ImageListProvider = this.ribbonGroup1;
            this.ribbonGroup1.Key = "ribbonGroup1";
            this.ribbonGroup1.Name = "ribbonGroup1";
            this.ribbonGroup1.SuperTipSettings.ImageListProvider = this.ribbonGroup1;
            this.ribbonGroup1.Text = "Page";
            // 
            // btnPageDown
            // 
            this.btnPageDown.Image = ((System.Drawing.Image)(resources.GetObject("btnPageDown.Image")));
            this.btnPageDown.Key = "btnPageDown";
            this.btnPageDown.Name = "btnPageDown";
            this.btnPageDown.SuperTipSettings.ImageListProvider = this.btnPageDown;
            this.btnPageDown.Text = "Previous";
            this.btnPageDown.Click += new Janus.Windows.Ribbon.CommandEventHandler(this.btnPageDown_Click);
            // 
            // btnPageUp
            // 
            this.btnPageUp.Image = ((System.Drawing.Image)(resources.GetObject("btnPageUp.Image")));
            this.btnPageUp.Key = "btnPageUp";
            this.btnPageUp.Name = "btnPageUp";
            this.btnPageUp.SuperTipSettings.ImageListProvider = this.btnPageUp;
            this.btnPageUp.Text = "Next";
            this.btnPageUp.Click += new Janus.Windows.Ribbon.CommandEventHandler(this.btnPageUp_Click);
            // 
            // rgZoom
            // 
            this.rgZoom.Commands.AddRange(new Janus.Windows.Ribbon.CommandBase[] {
            this.btnZoom100,
            this.btnZoomOnePage,
            this.btnZoomTwoPages});
            this.rgZoom.DialogButtonSuperTipSettings.ImageListProvider = this.rgZoom;
            this.rgZoom.Key = "rgZoom";
            this.rgZoom.Name = "rgZoom";
            this.rgZoom.SuperTipSettings.ImageListProvider = this.rgZoom;
            this.rgZoom.Text = "Zoom";
            // 
            // btnZoom100
            // 
            this.btnZoom100.Checked = true;
            this.btnZoom100.CheckOnClick = true;
            this.btnZoom100.Image = ((System.Drawing.Image)(resources.GetObject("btnZoom100.Image")));
            this.btnZoom100.Key = "btnZoom100";
            this.btnZoom100.Name = "btnZoom100";
            this.btnZoom100.SuperTipSettings.ImageListProvider = this.btnZoom100;
            this.btnZoom100.Text = "100 %";
            this.btnZoom100.Click += new Janus.Windows.Ribbon.CommandEventHandler(this.btnZoom100_Click);
            // 
            // btnZoomOnePage
            // 
            this.btnZoomOnePage.CheckOnClick = true;
            this.btnZoomOnePage.Image = ((System.Drawing.Image)(resources.GetObject("btnZoomOnePage.Image")));
            this.btnZoomOnePage.Key = "btnZoomOnePage";
            this.btnZoomOnePage.Name = "btnZoomOnePage";
            this.btnZoomOnePage.SuperTipSettings.ImageListProvider = this.btnZoomOnePage;
            this.btnZoomOnePage.Text = "One page";
            this.btnZoomOnePage.Click += new Janus.Windows.Ribbon.CommandEventHandler(this.btnZoomOnePage_Click);
            // 
            // btnZoomTwoPages
            // 
            this.btnZoomTwoPages.CheckOnClick = true;
            this.btnZoomTwoPages.Image = ((System.Drawing.Image)(resources.GetObject("btnZoomTwoPages.Image")));
            this.btnZoomTwoPages.Key = "btnZoomTwoPages";
            this.btnZoomTwoPages.Name = "btnZoomTwoPages";
            this.btnZoomTwoPages.SuperTipSettings.ImageListProvider = this.btnZoomTwoPages;
            this.btnZoomTwoPages.Text = "Two pages";
            this.btnZoomTwoPages.Click += new Janus.Windows.Ribbon.CommandEventHandler(this.btnZoomTwoPages_Click);
            // 
            // rgPrint
            // 
            this.rgPrint.Commands.AddRange(new Janus.Windows.Ribbon.CommandBase[] {
            this.btnPageSetup,
            this.btnPrint});
            this.rgPrint.DialogButtonSuperTipSettings.ImageListProvider = this.rgPrint;
            this.rgPrint.Key = "rgPrint";
            this.rgPrint.Name = "rgPrint";
            this.rgPrint.SuperTipSettings.ImageListProvider = this.rgPrint;
            this.rgPrint.Text = "Print";
            // 
            // btnPageSetup
            // 
            this.btnPageSetup.Image = ((System.Drawing.Image)(resources.GetObject("btnPageSetup.Image")));
            this.btnPageSetup.Key = "btnPageSetup";
            this.btnPageSetup.Name = "btnPageSetup";
            this.btnPageSetup.SuperTipSettings.ImageListProvider = this.btnPageSetup;
            this.btnPageSetup.Text = "Page setup";
            this.btnPageSetup.Click += new Janus.Windows.Ribbon.CommandEventHandler(this.btnPageSetup_Click);
            // 
            // btnPrint
            // 
            this.btnPrint.Image = ((System.Drawing.Image)(resources.GetObject("btnPrint.Image")));
            this.btnPrint.Key = "btnPrint";
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.SuperTipSettings.ImageListProvider = this.btnPrint;
            this.btnPrint.Text = "Print";
            this.btnPrint.Click += new Janus.Windows.Ribbon.CommandEventHandler(this.btnPrint_Click);
            // 
            // pageSetupDialog
            // 
            this.pageSetupDialog.EnableMetric = true;
            // 
            // PrintPreviewForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(590, 533);
            this.Controls.Add(this.ppcMain);
            this.Controls.Add(this.rbnMain);
            this.Name = "PrintPreviewForm";
            this.Resizable = true;
            this.ShowHelpButton = false;
            this.ShowImage = false;
            this.ShowMinimizeMaximize = true;
            this.Text = "PrintPreview";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PrintPreview_FormClosing);
            this.Controls.SetChildIndex(this.usrBottomBar, 0);
            this.Controls.SetChildIndex(this.rbnMain, 0);
            this.Controls.SetChildIndex(this.ppcMain, 0);
            this.usrBottomBar.ResumeLayout(false);
            this.usrBottomBar.PerformLayout();
            this.tlpButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rbnMain)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TableLayoutPanel tlpButtons;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.PrintPreviewControl ppcMain;
        private Janus.Windows.Ribbon.Ribbon rbnMain;
        private Janus.Windows.Ribbon.RibbonTab rtMain;
        private Janus.Windows.Ribbon.RibbonGroup ribbonGroup1;
        private Janus.Windows.Ribbon.ButtonCommand btnPageDown;
        private Janus.Windows.Ribbon.ButtonCommand btnPageUp;
        private Janus.Windows.Ribbon.RibbonGroup rgZoom;
        private Janus.Windows.Ribbon.RibbonGroup rgPrint;
        private Janus.Windows.Ribbon.ButtonCommand btnZoom100;
        private Janus.Windows.Ribbon.ButtonCommand btnZoomOnePage;
        private Janus.Windows.Ribbon.ButtonCommand btnZoomTwoPages;
        private Janus.Windows.Ribbon.ButtonCommand btnPageSetup;
        private Janus.Windows.Ribbon.ButtonCommand btnPrint;
        internal System.Windows.Forms.PageSetupDialog pageSetupDialog;
    }
}
