namespace SelsaRen.Audit.UI.Shared.Controls.Configure
{
    partial class Summary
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tlMain = new DevExpress.XtraTreeList.TreeList();
            this.colName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.riText = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
            this.ttcTooltip = new DevExpress.Utils.ToolTipController(this.components);
            this.bmMain = new DevExpress.XtraBars.BarManager(this.components);
            this.barTop = new DevExpress.XtraBars.Bar();
            this.btnFind = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            ((System.ComponentModel.ISupportInitialize)(this.tlMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bmMain)).BeginInit();
            this.SuspendLayout();
            // 
            // tlMain
            // 
            this.tlMain.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.tlMain.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colName});
            this.tlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlMain.Location = new System.Drawing.Point(0, 31);
            this.tlMain.Margin = new System.Windows.Forms.Padding(0);
            this.tlMain.Name = "tlMain";
            this.tlMain.OptionsBehavior.AllowExpandOnDblClick = false;
            this.tlMain.OptionsBehavior.AutoNodeHeight = false;
            this.tlMain.OptionsBehavior.Editable = false;
            this.tlMain.OptionsFind.FindDelay = 200;
            this.tlMain.OptionsFind.FindMode = DevExpress.XtraTreeList.FindMode.Always;
            this.tlMain.OptionsFind.ShowClearButton = false;
            this.tlMain.OptionsFind.ShowCloseButton = false;
            this.tlMain.OptionsFind.ShowFindButton = false;
            this.tlMain.OptionsLayout.AddNewColumns = false;
            this.tlMain.OptionsMenu.EnableColumnMenu = false;
            this.tlMain.OptionsMenu.EnableFooterMenu = false;
            this.tlMain.OptionsMenu.ShowAutoFilterRowItem = false;
            this.tlMain.OptionsMenu.ShowConditionalFormattingItem = true;
            this.tlMain.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.tlMain.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.tlMain.OptionsView.FocusRectStyle = DevExpress.XtraTreeList.DrawFocusRectStyle.None;
            this.tlMain.OptionsView.ShowBandsMode = DevExpress.Utils.DefaultBoolean.False;
            this.tlMain.OptionsView.ShowColumns = false;
            this.tlMain.OptionsView.ShowHorzLines = false;
            this.tlMain.OptionsView.ShowIndicator = false;
            this.tlMain.OptionsView.ShowRoot = false;
            this.tlMain.OptionsView.ShowVertLines = false;
            this.tlMain.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.riText});
            this.tlMain.Size = new System.Drawing.Size(287, 284);
            this.tlMain.TabIndex = 6;
            this.tlMain.ToolTipController = this.ttcTooltip;
            this.tlMain.GetStateImage += new DevExpress.XtraTreeList.GetStateImageEventHandler(this.tlMain_GetStateImage);
            this.tlMain.CustomNodeCellEdit += new DevExpress.XtraTreeList.GetCustomNodeCellEditEventHandler(this.tlMain_CustomNodeCellEdit);
            this.tlMain.NodeCellStyle += new DevExpress.XtraTreeList.GetCustomNodeCellStyleEventHandler(this.tlMain_NodeCellStyle);
            this.tlMain.GetNodeDisplayValue += new DevExpress.XtraTreeList.GetNodeDisplayValueEventHandler(this.tlMain_GetNodeDisplayValue);
            this.tlMain.CalcNodeHeight += new DevExpress.XtraTreeList.CalcNodeHeightEventHandler(this.tlMain_CalcNodeHeight);
            this.tlMain.CustomDrawNodeCell += new DevExpress.XtraTreeList.CustomDrawNodeCellEventHandler(this.tlMain_CustomDrawNodeCell);
            // 
            // colName
            // 
            this.colName.Caption = "Filter";
            this.colName.FieldName = "Caption";
            this.colName.MinWidth = 34;
            this.colName.Name = "colName";
            this.colName.OptionsColumn.AllowEdit = false;
            this.colName.Visible = true;
            this.colName.VisibleIndex = 0;
            // 
            // riText
            // 
            this.riText.Name = "riText";
            // 
            // ttcTooltip
            // 
            this.ttcTooltip.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.ttcTooltip_GetActiveObjectInfo);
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
            this.bmMain.Form = this;
            this.bmMain.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.btnFind});
            this.bmMain.MaxItemId = 1;
            this.bmMain.HighlightedLinkChanged += new DevExpress.XtraBars.HighlightedLinkChangedEventHandler(this.bmMain_HighlightedLinkChanged);
            this.bmMain.EditorKeyDown += new System.Windows.Forms.KeyEventHandler(this.Summary_KeyDown);
            // 
            // barTop
            // 
            this.barTop.BarName = "Tools";
            this.barTop.DockCol = 0;
            this.barTop.DockRow = 0;
            this.barTop.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.barTop.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnFind)});
            this.barTop.OptionsBar.AllowQuickCustomization = false;
            this.barTop.OptionsBar.AutoPopupMode = DevExpress.XtraBars.BarAutoPopupMode.OnlyMenu;
            this.barTop.OptionsBar.DisableClose = true;
            this.barTop.OptionsBar.DisableCustomization = true;
            this.barTop.OptionsBar.DrawBorder = false;
            this.barTop.OptionsBar.DrawDragBorder = false;
            this.barTop.OptionsBar.UseWholeRow = true;
            this.barTop.Text = "Tools";
            // 
            // btnFind
            // 
            this.btnFind.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.btnFind.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.btnFind.Id = 0;
            this.btnFind.ImageOptions.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Find_16;
            this.btnFind.Name = "btnFind";
            this.btnFind.DownChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.btnFind_DownChanged);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.bmMain;
            this.barDockControlTop.Size = new System.Drawing.Size(287, 31);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 315);
            this.barDockControlBottom.Manager = this.bmMain;
            this.barDockControlBottom.Size = new System.Drawing.Size(287, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 31);
            this.barDockControlLeft.Manager = this.bmMain;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 284);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(287, 31);
            this.barDockControlRight.Manager = this.bmMain;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 284);
            // 
            // Summary
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tlMain);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "Summary";
            this.Size = new System.Drawing.Size(287, 315);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Summary_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.tlMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bmMain)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraTreeList.TreeList tlMain;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colName;
        private DevExpress.XtraBars.BarManager bmMain;
        private DevExpress.XtraBars.Bar barTop;
        private DevExpress.XtraBars.BarButtonItem btnFind;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.Utils.ToolTipController ttcTooltip;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit riText;
    }
}
