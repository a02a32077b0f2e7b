namespace SelsaRen.SourceControl.Presentation.History
{
    partial class HistoryForm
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
            this.components = new System.ComponentModel.Container();
            this.mainLayout = new DevExpress.XtraLayout.LayoutControl();
            this.infoTip = new SelsaRen.Common.UI.Controls.InfoTipControl();
            this.axStatusBar = new SelsaRen.SourceControl.Presentation.ObjectSyncForm.FormStatusBar();
            this.btnGet = new DevExpress.XtraEditors.DropDownButton();
            this.popupMenu1 = new DevExpress.XtraBars.PopupMenu(this.components);
            this.btnItemGet = new DevExpress.XtraBars.BarButtonItem();
            this.btnGetChangesetItem = new DevExpress.XtraBars.BarButtonItem();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            this.cmbSouce = new DevExpress.XtraEditors.ComboBoxEdit();
            this.mergeDiffTool1 = new SelsaRen.SourceControlUI.UI.Controls.MergeDiffTool();
            this.gridChangeSetDetails = new DevExpress.XtraGrid.GridControl();
            this.gridChangeSetDetailsView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colVersion = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPath = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAction = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemImageComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
            this.versionsControl = new AllVersionsListCtrl();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            this.splitterItem2 = new DevExpress.XtraLayout.SplitterItem();
            this.splitterItem1 = new DevExpress.XtraLayout.SplitterItem();
            this.layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
            this.changeSetDetailsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.mainLayout)).BeginInit();
            this.mainLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbSouce.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridChangeSetDetails)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridChangeSetDetailsView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.changeSetDetailsBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // mainLayout
            // 
            this.mainLayout.AllowCustomization = false;
            this.mainLayout.Controls.Add(this.infoTip);
            this.mainLayout.Controls.Add(this.axStatusBar);
            this.mainLayout.Controls.Add(this.btnGet);
            this.mainLayout.Controls.Add(this.btnClose);
            this.mainLayout.Controls.Add(this.cmbSouce);
            this.mainLayout.Controls.Add(this.mergeDiffTool1);
            this.mainLayout.Controls.Add(this.gridChangeSetDetails);
            this.mainLayout.Controls.Add(this.versionsControl);
            this.mainLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainLayout.Location = new System.Drawing.Point(0, 0);
            this.mainLayout.Name = "mainLayout";
            this.mainLayout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(886, 141, 650, 400);
            this.mainLayout.Root = this.Root;
            this.mainLayout.Size = new System.Drawing.Size(1202, 621);
            this.mainLayout.TabIndex = 0;
            this.mainLayout.Text = "layoutControl1";
            // 
            // infoTip
            // 
            this.infoTip.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.infoTip.Appearance.Options.UseBackColor = true;
            this.infoTip.Location = new System.Drawing.Point(368, 239);
            this.infoTip.Name = "infoTip";
            this.infoTip.Size = new System.Drawing.Size(20, 20);
            this.infoTip.TabIndex = 11;
            // 
            // axStatusBar
            // 
            this.axStatusBar.Location = new System.Drawing.Point(12, 584);
            this.axStatusBar.MaximumSize = new System.Drawing.Size(0, 25);
            this.axStatusBar.MinimumSize = new System.Drawing.Size(0, 25);
            this.axStatusBar.Name = "axStatusBar";
            this.axStatusBar.Size = new System.Drawing.Size(1178, 25);
            this.axStatusBar.TabIndex = 10;
            // 
            // btnGet
            // 
            this.btnGet.DropDownControl = this.popupMenu1;
            this.btnGet.Location = new System.Drawing.Point(1003, 558);
            this.btnGet.Name = "btnGet";
            this.btnGet.Size = new System.Drawing.Size(100, 22);
            this.btnGet.StyleController = this.mainLayout;
            this.btnGet.TabIndex = 9;
            this.btnGet.Text = "Get";
            this.btnGet.Click += new System.EventHandler(this.OnGetButtonClicked);
            // 
            // popupMenu1
            // 
            this.popupMenu1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnItemGet),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnGetChangesetItem)});
            this.popupMenu1.Manager = this.barManager1;
            this.popupMenu1.Name = "popupMenu1";
            // 
            // btnItemGet
            // 
            this.btnItemGet.Caption = "Get";
            this.btnItemGet.Id = 0;
            this.btnItemGet.Name = "btnItemGet";
            this.btnItemGet.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // btnGetChangesetItem
            // 
            this.btnGetChangesetItem.Caption = "Get changeset";
            this.btnGetChangesetItem.Id = 1;
            this.btnGetChangesetItem.Name = "btnGetChangesetItem";
            this.btnGetChangesetItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnGetChangesetButtonClicked);
            // 
            // barManager1
            // 
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.btnItemGet,
            this.btnGetChangesetItem});
            this.barManager1.MaxItemId = 2;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManager1;
            this.barDockControlTop.Size = new System.Drawing.Size(1202, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 621);
            this.barDockControlBottom.Manager = this.barManager1;
            this.barDockControlBottom.Size = new System.Drawing.Size(1202, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Manager = this.barManager1;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 621);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(1202, 0);
            this.barDockControlRight.Manager = this.barManager1;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 621);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(1115, 558);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 22);
            this.btnClose.StyleController = this.mainLayout;
            this.btnClose.TabIndex = 8;
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.OnClosed);
            // 
            // cmbSouce
            // 
            this.cmbSouce.Location = new System.Drawing.Point(54, 239);
            this.cmbSouce.Name = "cmbSouce";
            this.cmbSouce.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbSouce.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbSouce.Size = new System.Drawing.Size(310, 20);
            this.cmbSouce.StyleController = this.mainLayout;
            this.cmbSouce.TabIndex = 7;
            this.cmbSouce.SelectedValueChanged += new System.EventHandler(this.OnChangeSetForObjectSelected);
            // 
            // mergeDiffTool1
            // 
            this.mergeDiffTool1.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.mergeDiffTool1.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.mergeDiffTool1.Appearance.Options.UseBackColor = true;
            this.mergeDiffTool1.Appearance.Options.UseFont = true;
            this.mergeDiffTool1.Location = new System.Drawing.Point(12, 263);
            this.mergeDiffTool1.Name = "mergeDiffTool1";
            this.mergeDiffTool1.Size = new System.Drawing.Size(1178, 291);
            this.mergeDiffTool1.TabIndex = 6;
            // 
            // gridChangeSetDetails
            // 
            this.gridChangeSetDetails.Location = new System.Drawing.Point(597, 15);
            this.gridChangeSetDetails.MainView = this.gridChangeSetDetailsView;
            this.gridChangeSetDetails.Name = "gridChangeSetDetails";
            this.gridChangeSetDetails.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemImageComboBox1});
            this.gridChangeSetDetails.Size = new System.Drawing.Size(590, 207);
            this.gridChangeSetDetails.TabIndex = 5;
            this.gridChangeSetDetails.ToolTipController = this.toolTipController1;
            this.gridChangeSetDetails.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridChangeSetDetailsView});
            // 
            // gridChangeSetDetailsView
            // 
            this.gridChangeSetDetailsView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colVersion,
            this.colType,
            this.colPath,
            this.colAction});
            this.gridChangeSetDetailsView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gridChangeSetDetailsView.GridControl = this.gridChangeSetDetails;
            this.gridChangeSetDetailsView.Name = "gridChangeSetDetailsView";
            this.gridChangeSetDetailsView.OptionsBehavior.Editable = false;
            this.gridChangeSetDetailsView.OptionsFind.FindPanelLocation = DevExpress.XtraGrid.Views.Grid.GridFindPanelLocation.Panel;
            this.gridChangeSetDetailsView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridChangeSetDetailsView.OptionsView.ShowGroupPanel = false;
            this.gridChangeSetDetailsView.OptionsView.ShowIndicator = false;
            this.gridChangeSetDetailsView.CustomDrawEmptyForeground += new DevExpress.XtraGrid.Views.Base.CustomDrawEventHandler(this.gridChangeSetDetailsView_CustomDrawEmptyForeground);
            // 
            // colVersion
            // 
            this.colVersion.Caption = "Version";
            this.colVersion.FieldName = "Version";
            this.colVersion.Name = "colVersion";
            // 
            // colType
            // 
            this.colType.Caption = "Type";
            this.colType.FieldName = "Type";
            this.colType.Name = "colType";
            this.colType.Visible = true;
            this.colType.VisibleIndex = 0;
            this.colType.Width = 134;
            // 
            // colPath
            // 
            this.colPath.Caption = "Path";
            this.colPath.FieldName = "Path";
            this.colPath.Name = "colPath";
            this.colPath.Visible = true;
            this.colPath.VisibleIndex = 1;
            this.colPath.Width = 135;
            // 
            // colAction
            // 
            this.colAction.Caption = "Action";
            this.colAction.ColumnEdit = this.repositoryItemImageComboBox1;
            this.colAction.FieldName = "Status";
            this.colAction.Name = "colAction";
            this.colAction.OptionsColumn.FixedWidth = true;
            this.colAction.Visible = true;
            this.colAction.VisibleIndex = 2;
            this.colAction.Width = 40;
            // 
            // repositoryItemImageComboBox1
            // 
            this.repositoryItemImageComboBox1.AutoHeight = false;
            this.repositoryItemImageComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemImageComboBox1.Name = "repositoryItemImageComboBox1";
            // 
            // toolTipController1
            // 
            this.toolTipController1.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.ToolTipController1_GetActiveObjectInfo);
            // 
            // versionsControl
            // 
            this.versionsControl.HelpForComparingVersions = null;
            this.versionsControl.IsAll = false;
            this.versionsControl.Location = new System.Drawing.Point(12, 12);
            this.versionsControl.Name = "versionsControl";
            this.versionsControl.Size = new System.Drawing.Size(567, 213);
            this.versionsControl.TabIndex = 4;
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.layoutControlItem4,
            this.emptySpaceItem1,
            this.layoutControlItem5,
            this.layoutControlItem6,
            this.emptySpaceItem2,
            this.layoutControlItem7,
            this.splitterItem2,
            this.splitterItem1,
            this.layoutControlItem8});
            this.Root.Name = "Root";
            this.Root.Size = new System.Drawing.Size(1202, 621);
            this.Root.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.versionsControl;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(571, 217);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.gridChangeSetDetails;
            this.layoutControlItem2.Location = new System.Drawing.Point(581, 0);
            this.layoutControlItem2.MinSize = new System.Drawing.Size(104, 24);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Padding = new DevExpress.XtraLayout.Utils.Padding(6, 5, 5, 5);
            this.layoutControlItem2.Size = new System.Drawing.Size(601, 217);
            this.layoutControlItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.mergeDiffTool1;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 251);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(1182, 295);
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.cmbSouce;
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 227);
            this.layoutControlItem4.MaxSize = new System.Drawing.Size(356, 24);
            this.layoutControlItem4.MinSize = new System.Drawing.Size(356, 24);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(356, 24);
            this.layoutControlItem4.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem4.Text = "Version:";
            this.layoutControlItem4.TextSize = new System.Drawing.Size(39, 13);
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(380, 227);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(802, 24);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.btnClose;
            this.layoutControlItem5.Location = new System.Drawing.Point(1095, 546);
            this.layoutControlItem5.MaxSize = new System.Drawing.Size(87, 26);
            this.layoutControlItem5.MinSize = new System.Drawing.Size(87, 26);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Size = new System.Drawing.Size(87, 26);
            this.layoutControlItem5.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem5.Spacing = new DevExpress.XtraLayout.Utils.Padding(8, 0, 0, 0);
            this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem5.TextVisible = false;
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.btnGet;
            this.layoutControlItem6.Location = new System.Drawing.Point(991, 546);
            this.layoutControlItem6.MaxSize = new System.Drawing.Size(104, 26);
            this.layoutControlItem6.MinSize = new System.Drawing.Size(104, 26);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Size = new System.Drawing.Size(104, 26);
            this.layoutControlItem6.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem6.TextVisible = false;
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(0, 546);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(991, 26);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.Control = this.axStatusBar;
            this.layoutControlItem7.Location = new System.Drawing.Point(0, 572);
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem7.Size = new System.Drawing.Size(1182, 29);
            this.layoutControlItem7.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem7.TextVisible = false;
            // 
            // splitterItem2
            // 
            this.splitterItem2.AllowHotTrack = true;
            this.splitterItem2.Location = new System.Drawing.Point(0, 217);
            this.splitterItem2.Name = "splitterItem2";
            this.splitterItem2.Size = new System.Drawing.Size(1182, 10);
            // 
            // splitterItem1
            // 
            this.splitterItem1.AllowHotTrack = true;
            this.splitterItem1.Location = new System.Drawing.Point(571, 0);
            this.splitterItem1.Name = "splitterItem1";
            this.splitterItem1.Size = new System.Drawing.Size(10, 217);
            // 
            // layoutControlItem8
            // 
            this.layoutControlItem8.Control = this.infoTip;
            this.layoutControlItem8.Location = new System.Drawing.Point(356, 227);
            this.layoutControlItem8.Name = "layoutControlItem8";
            this.layoutControlItem8.Size = new System.Drawing.Size(24, 24);
            this.layoutControlItem8.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem8.TextVisible = false;
            // 
            // changeSetDetailsBindingSource
            // 
            this.changeSetDetailsBindingSource.DataSource = typeof(SelsaRen.Common.SourceControl.Interfaces.NewImplementation.ChangesetDetails);
            // 
            // HistoryForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(1202, 621);
            this.Controls.Add(this.mainLayout);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.HelpButton = true;
            this.IconOptions.ShowIcon = false;
            this.MaximizeBox = false;
            this.MinimumSize = new System.Drawing.Size(1000, 600);
            this.Name = "HistoryForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "HistoryForm";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.ViewAllHistoryFormHelpButtonClicked);
            ((System.ComponentModel.ISupportInitialize)(this.mainLayout)).EndInit();
            this.mainLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbSouce.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridChangeSetDetails)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridChangeSetDetailsView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.changeSetDetailsBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private DevExpress.XtraLayout.LayoutControl mainLayout;
        private DevExpress.XtraGrid.GridControl gridChangeSetDetails;
        private DevExpress.XtraGrid.Views.Grid.GridView gridChangeSetDetailsView;
        private AllVersionsListCtrl versionsControl;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraEditors.ComboBoxEdit cmbSouce;
        private SelsaRen.SourceControlUI.UI.Controls.MergeDiffTool mergeDiffTool1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraGrid.Columns.GridColumn colType;
        private DevExpress.XtraGrid.Columns.GridColumn colPath;
        private DevExpress.XtraGrid.Columns.GridColumn colAction;
        private SelsaRen.SourceControl.Presentation.ObjectSyncForm.FormStatusBar axStatusBar;
        private DevExpress.XtraEditors.DropDownButton btnGet;
        private DevExpress.XtraEditors.SimpleButton btnClose;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraGrid.Columns.GridColumn colVersion;
        private System.Windows.Forms.BindingSource changeSetDetailsBindingSource;
        private DevExpress.XtraBars.PopupMenu popupMenu1;
        private DevExpress.XtraBars.BarButtonItem btnItemGet;
        private DevExpress.XtraBars.BarButtonItem btnGetChangesetItem;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBox1;
        private DevExpress.Utils.ToolTipController toolTipController1;
        private DevExpress.XtraLayout.SplitterItem splitterItem2;
        private DevExpress.XtraLayout.SplitterItem splitterItem1;
        private SelsaRen.Common.UI.Controls.InfoTipControl infoTip;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
    }
}
