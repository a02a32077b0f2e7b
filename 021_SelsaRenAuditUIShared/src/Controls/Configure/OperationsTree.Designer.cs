using SelsaRen.Audit.UI.Shared.Properties;

namespace SelsaRen.Audit.UI.Shared.Controls.Configure
{
    partial class OperationsTree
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
            this.tlMain = new DevExpress.XtraTreeList.TreeList();
            this.colCaption = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.bmMain = new DevExpress.XtraBars.BarManager();
            this.barTop = new DevExpress.XtraBars.Bar();
            this.btnExpandAll = new DevExpress.XtraBars.BarButtonItem();
            this.sbdToolbar = new DevExpress.XtraBars.StandaloneBarDockControl();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.lcMain = new DevExpress.XtraLayout.LayoutControl();
            this.gtTitle = new SelsaRen.Common.UI.Controls.GroupTitle();
            this.lcgMain = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciToolbar = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciOperations = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciTitle = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.tlMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bmMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcMain)).BeginInit();
            this.lcMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lcgMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciToolbar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciOperations)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciTitle)).BeginInit();
            this.SuspendLayout();
            // 
            // tlMain
            // 
            this.tlMain.ActiveFilterEnabled = false;
            this.tlMain.BestFitVisibleOnly = true;
            this.tlMain.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colCaption});
            this.tlMain.Cursor = System.Windows.Forms.Cursors.Default;
            this.tlMain.DataMember = "Children";
            this.tlMain.KeyFieldName = "Operation";
            this.tlMain.Location = new System.Drawing.Point(2, 59);
            this.tlMain.Name = "tlMain";
            this.tlMain.OptionsBehavior.AllowExpandOnDblClick = false;
            this.tlMain.OptionsBehavior.AllowRecursiveNodeChecking = true;
            this.tlMain.OptionsBehavior.ShowToolTips = false;
            this.tlMain.OptionsClipboard.AllowCopy = DevExpress.Utils.DefaultBoolean.False;
            this.tlMain.OptionsCustomization.AllowBandMoving = false;
            this.tlMain.OptionsCustomization.AllowBandResizing = false;
            this.tlMain.OptionsCustomization.AllowColumnMoving = false;
            this.tlMain.OptionsCustomization.AllowColumnResizing = false;
            this.tlMain.OptionsCustomization.AllowQuickHideColumns = false;
            this.tlMain.OptionsCustomization.ShowBandsInCustomizationForm = false;
            this.tlMain.OptionsFilter.AllowFilterEditor = false;
            this.tlMain.OptionsMenu.EnableColumnMenu = false;
            this.tlMain.OptionsMenu.EnableFooterMenu = false;
            this.tlMain.OptionsMenu.ShowAutoFilterRowItem = false;
            this.tlMain.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.tlMain.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.tlMain.OptionsSelection.MultiSelect = true;
            this.tlMain.OptionsView.FocusRectStyle = DevExpress.XtraTreeList.DrawFocusRectStyle.None;
            this.tlMain.OptionsView.ShowCheckBoxes = true;
            this.tlMain.OptionsView.ShowColumns = false;
            this.tlMain.OptionsView.ShowHorzLines = false;
            this.tlMain.OptionsView.ShowIndicator = false;
            this.tlMain.OptionsView.ShowPreview = true;
            this.tlMain.OptionsView.ShowVertLines = false;
            this.tlMain.ParentFieldName = "";
            this.tlMain.ShowButtonMode = DevExpress.XtraTreeList.ShowButtonModeEnum.ShowForFocusedRow;
            this.tlMain.Size = new System.Drawing.Size(330, 292);
            this.tlMain.TabIndex = 0;
            this.tlMain.AfterExpand += new DevExpress.XtraTreeList.NodeEventHandler(this.tlMain_AfterExpand);
            this.tlMain.AfterCollapse += new DevExpress.XtraTreeList.NodeEventHandler(this.tlMain_AfterCollapse);
            this.tlMain.AfterCheckNode += new DevExpress.XtraTreeList.NodeEventHandler(this.tlMain_AfterCheckNode);
            // 
            // colCaption
            // 
            this.colCaption.Caption = "Name";
            this.colCaption.FieldName = "Caption";
            this.colCaption.MinWidth = 52;
            this.colCaption.Name = "colCaption";
            this.colCaption.OptionsColumn.AllowEdit = false;
            this.colCaption.OptionsColumn.AllowSort = false;
            this.colCaption.Visible = true;
            this.colCaption.VisibleIndex = 0;
            this.colCaption.Width = 600;
            // 
            // bmMain
            // 
            this.bmMain.AllowCustomization = false;
            this.bmMain.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.barTop});
            this.bmMain.DockControls.Add(this.barDockControlTop);
            this.bmMain.DockControls.Add(this.barDockControlBottom);
            this.bmMain.DockControls.Add(this.barDockControlLeft);
            this.bmMain.DockControls.Add(this.barDockControlRight);
            this.bmMain.DockControls.Add(this.sbdToolbar);
            this.bmMain.Form = this;
            this.bmMain.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.btnExpandAll});
            this.bmMain.MaxItemId = 2;
            // 
            // barTop
            // 
            this.barTop.BarName = "Tools";
            this.barTop.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Standalone;
            this.barTop.DockCol = 0;
            this.barTop.DockRow = 0;
            this.barTop.DockStyle = DevExpress.XtraBars.BarDockStyle.Standalone;
            this.barTop.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnExpandAll, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph)});
            this.barTop.OptionsBar.AllowQuickCustomization = false;
            this.barTop.OptionsBar.DisableClose = true;
            this.barTop.OptionsBar.DisableCustomization = true;
            this.barTop.OptionsBar.DrawBorder = false;
            this.barTop.OptionsBar.DrawDragBorder = false;
            this.barTop.OptionsBar.UseWholeRow = true;
            this.barTop.StandaloneBarDockControl = this.sbdToolbar;
            this.barTop.Text = "Tools";
            // 
            // btnExpandAll
            // 
            this.btnExpandAll.Caption = "Expand all";
            this.btnExpandAll.Id = 0;
            this.btnExpandAll.ImageOptions.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Expand_all_16;
            this.btnExpandAll.Name = "btnExpandAll";
            this.btnExpandAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnExpandAll_ItemClick);
            // 
            // sbdToolbar
            // 
            this.sbdToolbar.CausesValidation = false;
            this.sbdToolbar.Location = new System.Drawing.Point(0, 28);
            this.sbdToolbar.Manager = this.bmMain;
            this.sbdToolbar.Name = "sbdToolbar";
            this.sbdToolbar.Size = new System.Drawing.Size(334, 31);
            this.sbdToolbar.Text = "standaloneBarDockControl1";
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.bmMain;
            this.barDockControlTop.Size = new System.Drawing.Size(334, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 351);
            this.barDockControlBottom.Manager = this.bmMain;
            this.barDockControlBottom.Size = new System.Drawing.Size(334, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Manager = this.bmMain;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 351);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(334, 0);
            this.barDockControlRight.Manager = this.bmMain;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 351);
            // 
            // lcMain
            // 
            this.lcMain.AllowCustomization = false;
            this.lcMain.Controls.Add(this.gtTitle);
            this.lcMain.Controls.Add(this.tlMain);
            this.lcMain.Controls.Add(this.sbdToolbar);
            this.lcMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcMain.Location = new System.Drawing.Point(0, 0);
            this.lcMain.Name = "lcMain";
            this.lcMain.Root = this.lcgMain;
            this.lcMain.Size = new System.Drawing.Size(334, 351);
            this.lcMain.TabIndex = 6;
            this.lcMain.Text = "layoutControl1";
            // 
            // gtTitle
            // 
            this.gtTitle.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.gtTitle.BottomSpacing = false;
            this.gtTitle.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Operation_16;
            this.gtTitle.Location = new System.Drawing.Point(2, 2);
            this.gtTitle.Name = "gtTitle";
            this.gtTitle.Size = new System.Drawing.Size(330, 24);
            this.gtTitle.TabIndex = 6;
            this.gtTitle.Title = "Operations";
            this.gtTitle.TopSpacing = false;
            // 
            // lcgMain
            // 
            this.lcgMain.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.lcgMain.GroupBordersVisible = false;
            this.lcgMain.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciToolbar,
            this.lciOperations,
            this.lciTitle});
            this.lcgMain.Location = new System.Drawing.Point(0, 0);
            this.lcgMain.Name = "lcgMain";
            this.lcgMain.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lcgMain.Size = new System.Drawing.Size(334, 351);
            this.lcgMain.TextVisible = false;
            // 
            // lciToolbar
            // 
            this.lciToolbar.Control = this.sbdToolbar;
            this.lciToolbar.Location = new System.Drawing.Point(0, 28);
            this.lciToolbar.Name = "lciToolbar";
            this.lciToolbar.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lciToolbar.Size = new System.Drawing.Size(334, 31);
            this.lciToolbar.TextSize = new System.Drawing.Size(0, 0);
            this.lciToolbar.TextVisible = false;
            // 
            // lciOperations
            // 
            this.lciOperations.Control = this.tlMain;
            this.lciOperations.Location = new System.Drawing.Point(0, 59);
            this.lciOperations.Name = "lciOperations";
            this.lciOperations.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 0, 0);
            this.lciOperations.Size = new System.Drawing.Size(334, 292);
            this.lciOperations.TextSize = new System.Drawing.Size(0, 0);
            this.lciOperations.TextVisible = false;
            // 
            // lciTitle
            // 
            this.lciTitle.Control = this.gtTitle;
            this.lciTitle.Location = new System.Drawing.Point(0, 0);
            this.lciTitle.MaxSize = new System.Drawing.Size(0, 28);
            this.lciTitle.MinSize = new System.Drawing.Size(78, 28);
            this.lciTitle.Name = "lciTitle";
            this.lciTitle.Size = new System.Drawing.Size(334, 28);
            this.lciTitle.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciTitle.TextSize = new System.Drawing.Size(0, 0);
            this.lciTitle.TextVisible = false;
            // 
            // OperationsTree
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lcMain);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "OperationsTree";
            this.Size = new System.Drawing.Size(334, 351);
            ((System.ComponentModel.ISupportInitialize)(this.tlMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bmMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcMain)).EndInit();
            this.lcMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lcgMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciToolbar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciOperations)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciTitle)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraTreeList.TreeList tlMain;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colCaption;
        private DevExpress.XtraBars.BarManager bmMain;
        private DevExpress.XtraBars.Bar barTop;
        private DevExpress.XtraBars.BarButtonItem btnExpandAll;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.StandaloneBarDockControl sbdToolbar;
        private DevExpress.XtraLayout.LayoutControl lcMain;
        private SelsaRen.Common.UI.Controls.GroupTitle gtTitle;
        private DevExpress.XtraLayout.LayoutControlGroup lcgMain;
        private DevExpress.XtraLayout.LayoutControlItem lciToolbar;
        private DevExpress.XtraLayout.LayoutControlItem lciOperations;
        private DevExpress.XtraLayout.LayoutControlItem lciTitle;
    }
}
