namespace SelsaRen.Search.Controls
{
    partial class DatabaseObjectSearchForm  
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.XtraLayout.ColumnDefinition columnDefinition1 = new DevExpress.XtraLayout.ColumnDefinition();
            DevExpress.XtraLayout.RowDefinition rowDefinition1 = new DevExpress.XtraLayout.RowDefinition();
            DevExpress.XtraLayout.RowDefinition rowDefinition3 = new DevExpress.XtraLayout.RowDefinition();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.pnlStatusBar = new DevExpress.XtraBars.Bar();
            this.lblStatus = new DevExpress.XtraBars.BarStaticItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.tlpMain = new DevExpress.XtraLayout.LayoutControl();
            this.pnlSearch = new DevExpress.XtraEditors.PanelControl();
            this.chkIncludeSystemObjectsInfoTip = new InfoTip();
            this.txtEscapeInfoTip = new InfoTip();
            this.chkExactMatchInfoTip = new InfoTip();
            this.chkIncludeObjectBodiesInfoTip = new InfoTip();
            this.chkIncludeObjectNamesInfoTip = new InfoTip();
            this.pbProgress = new System.Windows.Forms.PictureBox();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.pnlHistory = new DevExpress.XtraEditors.PanelControl();
            this.lblInfo = new DevExpress.XtraEditors.LabelControl();
            this.linkLabel1 = new DevExpress.XtraEditors.HyperlinkLabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.btnFindNow = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.cmbSearchText = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cmbServers = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.chkIncludeSystemObjects = new DevExpress.XtraEditors.CheckEdit();
            this.txtEscape = new DevExpress.XtraEditors.TextEdit();
            this.chkObjects = new DevExpress.XtraEditors.CheckEdit();
            this.cmbObjects = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.cmbDatabases = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.chkIncludeObjectNames = new DevExpress.XtraEditors.CheckEdit();
            this.chkIncludeObjectBodies = new DevExpress.XtraEditors.CheckEdit();
            this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
            this.chkExactMatch = new DevExpress.XtraEditors.CheckEdit();
            this.pnlResults = new DevExpress.XtraEditors.PanelControl();
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.grdResults = new DevExpress.XtraGrid.GridControl();
            this.grdResultsView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colObject = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOwner = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDatabase = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOccurrence = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPreview = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colParentObject = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colVisible = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colObjDefinition = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOwnerName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ctxResultsBarManager = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControl1 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl2 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl3 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl4 = new DevExpress.XtraBars.BarDockControl();
            this.cmdNavigateToTheNode = new DevExpress.XtraBars.BarButtonItem();
            this.Rename = new DevExpress.XtraBars.BarButtonItem();
            this.Visual = new DevExpress.XtraBars.BarButtonItem();
            this.mnuCopyCell = new DevExpress.XtraBars.BarButtonItem();
            this.mnuCopyToClipboard = new DevExpress.XtraBars.BarSubItem();
            this.mnuCopyAsXML = new DevExpress.XtraBars.BarButtonItem();
            this.mnuCopyAsCSV = new DevExpress.XtraBars.BarButtonItem();
            this.mnuCopyAsHTML = new DevExpress.XtraBars.BarButtonItem();
            this.mnuCopyAsTabDelimited = new DevExpress.XtraBars.BarButtonItem();
            this.mnuSaveAs = new DevExpress.XtraBars.BarSubItem();
            this.mnuSaveAsXML = new DevExpress.XtraBars.BarButtonItem();
            this.mnuSaveAsCSV = new DevExpress.XtraBars.BarButtonItem();
            this.mnuSaveAsHTML = new DevExpress.XtraBars.BarButtonItem();
            this.cmdExpandAll = new DevExpress.XtraBars.BarButtonItem();
            this.cmdCollapseAll = new DevExpress.XtraBars.BarButtonItem();
            this.Filter = new DevExpress.XtraBars.BarCheckItem();
            this.mnuScriptObject = new DevExpress.XtraBars.BarButtonItem();
            this.pnlQuickSearch = new DevExpress.XtraEditors.PanelControl();
            this.btnNextMatch = new DevExpress.XtraEditors.SimpleButton();
            this.btnPrevMatch = new DevExpress.XtraEditors.SimpleButton();
            this.txtQuickResults = new DevExpress.XtraEditors.TextEdit();
            this.txtQuickSearch = new DevExpress.XtraEditors.TextEdit();
            this.sqlEditor = new SelsaRen.Common.UI.Controls.SqlEditor();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem11 = new DevExpress.XtraLayout.LayoutControlItem();
            this.pnlSearchLCI = new DevExpress.XtraLayout.LayoutControlItem();
            this.ctxResults = new DevExpress.XtraBars.PopupMenu(this.components);
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tlpMain)).BeginInit();
            this.tlpMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlSearch)).BeginInit();
            this.pnlSearch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbProgress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlHistory)).BeginInit();
            this.pnlHistory.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbSearchText.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbServers.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIncludeSystemObjects.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEscape.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkObjects.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbObjects.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbDatabases.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIncludeObjectNames.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIncludeObjectBodies.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkExactMatch.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlResults)).BeginInit();
            this.pnlResults.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdResults)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdResultsView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ctxResultsBarManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlQuickSearch)).BeginInit();
            this.pnlQuickSearch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtQuickResults.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtQuickSearch.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlSearchLCI)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ctxResults)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // barManager1
            // 
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.pnlStatusBar});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.lblStatus});
            this.barManager1.MaxItemId = 2;
            this.barManager1.StatusBar = this.pnlStatusBar;
            // 
            // pnlStatusBar
            // 
            this.pnlStatusBar.BarName = "Status bar";
            this.pnlStatusBar.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
            this.pnlStatusBar.DockCol = 0;
            this.pnlStatusBar.DockRow = 0;
            this.pnlStatusBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
            this.pnlStatusBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.lblStatus)});
            this.pnlStatusBar.OptionsBar.AllowQuickCustomization = false;
            this.pnlStatusBar.OptionsBar.DrawDragBorder = false;
            this.pnlStatusBar.OptionsBar.UseWholeRow = true;
            this.pnlStatusBar.Text = "Status bar";
            // 
            // lblStatus
            // 
            this.lblStatus.Caption = "No connection";
            this.lblStatus.Id = 1;
            this.lblStatus.Name = "lblStatus";
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManager1;
            this.barDockControlTop.Size = new System.Drawing.Size(714, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 438);
            this.barDockControlBottom.Manager = this.barManager1;
            this.barDockControlBottom.Size = new System.Drawing.Size(714, 22);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Manager = this.barManager1;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 438);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(714, 0);
            this.barDockControlRight.Manager = this.barManager1;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 438);
            // 
            // tlpMain
            // 
            this.tlpMain.Controls.Add(this.pnlSearch);
            this.tlpMain.Controls.Add(this.pnlResults);
            this.tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpMain.Location = new System.Drawing.Point(0, 0);
            this.tlpMain.Name = "tlpMain";
            this.tlpMain.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(678, 110, 650, 400);
            this.tlpMain.Root = this.layoutControlGroup1;
            this.tlpMain.Size = new System.Drawing.Size(714, 438);
            this.tlpMain.TabIndex = 4;
            this.tlpMain.Text = "layoutControl1";
            // 
            // pnlSearch
            // 
            this.pnlSearch.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlSearch.Controls.Add(this.chkIncludeSystemObjectsInfoTip);
            this.pnlSearch.Controls.Add(this.txtEscapeInfoTip);
            this.pnlSearch.Controls.Add(this.chkExactMatchInfoTip);
            this.pnlSearch.Controls.Add(this.chkIncludeObjectBodiesInfoTip);
            this.pnlSearch.Controls.Add(this.chkIncludeObjectNamesInfoTip);
            this.pnlSearch.Controls.Add(this.pbProgress);
            this.pnlSearch.Controls.Add(this.labelControl5);
            this.pnlSearch.Controls.Add(this.pnlHistory);
            this.pnlSearch.Controls.Add(this.labelControl4);
            this.pnlSearch.Controls.Add(this.labelControl3);
            this.pnlSearch.Controls.Add(this.labelControl2);
            this.pnlSearch.Controls.Add(this.btnFindNow);
            this.pnlSearch.Controls.Add(this.labelControl1);
            this.pnlSearch.Controls.Add(this.cmbSearchText);
            this.pnlSearch.Controls.Add(this.cmbServers);
            this.pnlSearch.Controls.Add(this.chkIncludeSystemObjects);
            this.pnlSearch.Controls.Add(this.txtEscape);
            this.pnlSearch.Controls.Add(this.chkObjects);
            this.pnlSearch.Controls.Add(this.cmbObjects);
            this.pnlSearch.Controls.Add(this.cmbDatabases);
            this.pnlSearch.Controls.Add(this.chkIncludeObjectNames);
            this.pnlSearch.Controls.Add(this.chkIncludeObjectBodies);
            this.pnlSearch.Controls.Add(this.chkExactMatch);
            this.pnlSearch.Location = new System.Drawing.Point(12, 12);
            this.pnlSearch.Name = "pnlSearch";
            this.pnlSearch.Size = new System.Drawing.Size(692, 194);
            this.pnlSearch.TabIndex = 23;
            // 
            // chkIncludeSystemObjectsInfoTip
            // 
            this.chkIncludeSystemObjectsInfoTip.Location = new System.Drawing.Point(380, 71);
            this.chkIncludeSystemObjectsInfoTip.Name = "chkIncludeSystemObjectsInfoTip";
            this.chkIncludeSystemObjectsInfoTip.Size = new System.Drawing.Size(16, 16);
            this.chkIncludeSystemObjectsInfoTip.TabIndex = 27;
            // 
            // txtEscapeInfoTip
            // 
            this.txtEscapeInfoTip.Location = new System.Drawing.Point(418, 120);
            this.txtEscapeInfoTip.Name = "txtEscapeInfoTip";
            this.txtEscapeInfoTip.Size = new System.Drawing.Size(16, 16);
            this.txtEscapeInfoTip.TabIndex = 27;
            // 
            // chkExactMatchInfoTip
            // 
            this.chkExactMatchInfoTip.Location = new System.Drawing.Point(366, 94);
            this.chkExactMatchInfoTip.Name = "chkExactMatchInfoTip";
            this.chkExactMatchInfoTip.Size = new System.Drawing.Size(16, 16);
            this.chkExactMatchInfoTip.TabIndex = 27;
            // 
            // chkIncludeObjectBodiesInfoTip
            // 
            this.chkIncludeObjectBodiesInfoTip.Location = new System.Drawing.Point(373, 48);
            this.chkIncludeObjectBodiesInfoTip.Name = "chkIncludeObjectBodiesInfoTip";
            this.chkIncludeObjectBodiesInfoTip.Size = new System.Drawing.Size(16, 16);
            this.chkIncludeObjectBodiesInfoTip.TabIndex = 27;
            // 
            // chkIncludeObjectNamesInfoTip
            // 
            this.chkIncludeObjectNamesInfoTip.Location = new System.Drawing.Point(373, 25);
            this.chkIncludeObjectNamesInfoTip.Name = "chkIncludeObjectNamesInfoTip";
            this.chkIncludeObjectNamesInfoTip.Size = new System.Drawing.Size(16, 16);
            this.chkIncludeObjectNamesInfoTip.TabIndex = 27;
            // 
            // pbProgress
            // 
            this.pbProgress.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pbProgress.Image = global::SelsaRen.Search.Properties.Resources.loading2;
            this.pbProgress.Location = new System.Drawing.Point(591, 138);
            this.pbProgress.Name = "pbProgress";
            this.pbProgress.Size = new System.Drawing.Size(16, 16);
            this.pbProgress.TabIndex = 26;
            this.pbProgress.TabStop = false;
            this.pbProgress.Visible = false;
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(286, 121);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(87, 13);
            this.labelControl5.TabIndex = 25;
            this.labelControl5.Text = "Escape character:";
            // 
            // pnlHistory
            // 
            this.pnlHistory.Controls.Add(this.lblInfo);
            this.pnlHistory.Controls.Add(this.linkLabel1);
            this.pnlHistory.Location = new System.Drawing.Point(511, 39);
            this.pnlHistory.Name = "pnlHistory";
            this.pnlHistory.Size = new System.Drawing.Size(95, 45);
            this.pnlHistory.TabIndex = 20;
            this.pnlHistory.Visible = false;
            // 
            // lblInfo
            // 
            this.lblInfo.Location = new System.Drawing.Point(34, 0);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(63, 13);
            this.lblInfo.TabIndex = 1;
            this.lblInfo.Text = "labelControl1";
            // 
            // linkLabel1
            // 
            this.linkLabel1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.linkLabel1.Location = new System.Drawing.Point(34, 10);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(109, 13);
            this.linkLabel1.TabIndex = 0;
            this.linkLabel1.Text = "hyperlinkLabelControl1";
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(0, 142);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(66, 13);
            this.labelControl4.TabIndex = 22;
            this.labelControl4.Text = "Object types:";
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(0, 97);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(50, 13);
            this.labelControl3.TabIndex = 22;
            this.labelControl3.Text = "Database:";
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(0, 52);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(36, 13);
            this.labelControl2.TabIndex = 22;
            this.labelControl2.Text = "Server:";
            // 
            // btnFindNow
            // 
            this.btnFindNow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFindNow.Appearance.Options.UseImage = true;
            this.btnFindNow.AutoWidthInLayoutControl = true;
            this.btnFindNow.Location = new System.Drawing.Point(632, 134);
            this.btnFindNow.Name = "btnFindNow";
            this.btnFindNow.Size = new System.Drawing.Size(75, 23);
            this.btnFindNow.TabIndex = 12;
            this.btnFindNow.Text = "Find";
            this.btnFindNow.Click += new System.EventHandler(this.btnFindNow_Click);
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(0, 7);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(60, 13);
            this.labelControl1.TabIndex = 22;
            this.labelControl1.Text = "Search text:";
            // 
            // cmbSearchText
            // 
            this.cmbSearchText.EditValue = "";
            this.cmbSearchText.Location = new System.Drawing.Point(0, 26);
            this.cmbSearchText.MaximumSize = new System.Drawing.Size(265, 0);
            this.cmbSearchText.MenuManager = this.barManager1;
            this.cmbSearchText.Name = "cmbSearchText";
            this.cmbSearchText.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbSearchText.Size = new System.Drawing.Size(265, 20);
            this.cmbSearchText.TabIndex = 21;
            this.cmbSearchText.Popup += new System.EventHandler(this.cmbSearchText_DropDown);
            this.cmbSearchText.Closed += new DevExpress.XtraEditors.Controls.ClosedEventHandler(this.cmbSearchText_Closed);
            this.cmbSearchText.TextChanged += new System.EventHandler(this.cmbSearchText_TextChanged);
            this.cmbSearchText.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmbSearchText_KeyDown);
            this.cmbSearchText.KeyUp += new System.Windows.Forms.KeyEventHandler(this.cmbSearchText_KeyUp);
            this.cmbSearchText.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.cmbSearchText_PreviewKeyDown);
            this.cmbSearchText.Properties.CaseSensitiveSearch = true;
            // 
            // cmbServers
            // 
            this.cmbServers.Location = new System.Drawing.Point(0, 69);
            this.cmbServers.MenuManager = this.barManager1;
            this.cmbServers.Name = "cmbServers";
            this.cmbServers.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbServers.Size = new System.Drawing.Size(265, 20);
            this.cmbServers.TabIndex = 6;
            this.cmbServers.SelectedValueChanged += new System.EventHandler(this.cmbServers_SelectedValueChanged);
            this.cmbServers.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ComboBoxes_MouseUp);
            // 
            // chkIncludeSystemObjects
            // 
            this.chkIncludeSystemObjects.Location = new System.Drawing.Point(284, 69);
            this.chkIncludeSystemObjects.MenuManager = this.barManager1;
            this.chkIncludeSystemObjects.Name = "chkIncludeSystemObjects";
            this.chkIncludeSystemObjects.Properties.Caption = "System objects";
            this.chkIncludeSystemObjects.Size = new System.Drawing.Size(95, 20);
            this.chkIncludeSystemObjects.TabIndex = 24;
            // 
            // txtEscape
            // 
            this.txtEscape.EditValue = "/";
            this.txtEscape.Location = new System.Drawing.Point(381, 118);
            this.txtEscape.MenuManager = this.barManager1;
            this.txtEscape.Name = "txtEscape";
            this.txtEscape.Size = new System.Drawing.Size(31, 20);
            this.txtEscape.TabIndex = 18;
            // 
            // chkObjects
            // 
            this.chkObjects.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chkObjects.Location = new System.Drawing.Point(617, 161);
            this.chkObjects.MenuManager = this.barManager1;
            this.chkObjects.Name = "chkObjects";
            this.chkObjects.Properties.AutoWidth = true;
            this.chkObjects.Properties.Caption = UNCHECK_ALL_TEXT;
            this.chkObjects.Size = new System.Drawing.Size(76, 20);
            this.chkObjects.TabIndex = 11;
            this.chkObjects.CheckedChanged += new System.EventHandler(this.chkObjects_CheckedChanged);
            // 
            // cmbObjects
            // 
            this.cmbObjects.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbObjects.Location = new System.Drawing.Point(0, 161);
            this.cmbObjects.MenuManager = this.barManager1;
            this.cmbObjects.Name = "cmbObjects";
            this.cmbObjects.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbObjects.Size = new System.Drawing.Size(607, 20);
            this.cmbObjects.TabIndex = 21;
            this.cmbObjects.DrawListBoxItem += new DevExpress.XtraEditors.ListBoxDrawItemEventHandler(this.cmbObjects_DrawListBoxItem);
            // 
            // cmbDatabases
            // 
            this.cmbDatabases.Location = new System.Drawing.Point(0, 114);
            this.cmbDatabases.MenuManager = this.barManager1;
            this.cmbDatabases.Name = "cmbDatabases";
            this.cmbDatabases.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbDatabases.Properties.DrawListBoxItem += new DevExpress.XtraEditors.ListBoxDrawItemEventHandler(this.cmbDatabases_Properties_DrawListBoxItem);
            this.cmbDatabases.Size = new System.Drawing.Size(265, 20);
            this.cmbDatabases.TabIndex = 8;
            this.cmbDatabases.CustomDisplayText += new DevExpress.XtraEditors.Controls.CustomDisplayTextEventHandler(this.CmbDatabases_CustomDisplayText);
            // 
            // chkIncludeObjectNames
            // 
            this.chkIncludeObjectNames.EditValue = true;
            this.chkIncludeObjectNames.Location = new System.Drawing.Point(284, 23);
            this.chkIncludeObjectNames.MenuManager = this.barManager1;
            this.chkIncludeObjectNames.Name = "chkIncludeObjectNames";
            this.chkIncludeObjectNames.Properties.Caption = "&Object names";
            this.chkIncludeObjectNames.Size = new System.Drawing.Size(95, 20);
            this.chkIncludeObjectNames.TabIndex = 14;
            // 
            // chkIncludeObjectBodies
            // 
            this.chkIncludeObjectBodies.EditValue = true;
            this.chkIncludeObjectBodies.Location = new System.Drawing.Point(284, 46);
            this.chkIncludeObjectBodies.MenuManager = this.barManager1;
            this.chkIncludeObjectBodies.Name = "chkIncludeObjectBodies";
            this.chkIncludeObjectBodies.Properties.Caption = "Object bodies";
            this.chkIncludeObjectBodies.Size = new System.Drawing.Size(85, 20);
            this.chkIncludeObjectBodies.TabIndex = 15;
            this.chkIncludeObjectBodies.ToolTipController = this.toolTipController1;
            // 
            // toolTipController1
            // 
            this.toolTipController1.Appearance.Options.UseImage = true;
            // 
            // chkExactMatch
            // 
            this.chkExactMatch.Location = new System.Drawing.Point(284, 92);
            this.chkExactMatch.MenuManager = this.barManager1;
            this.chkExactMatch.Name = "chkExactMatch";
            this.chkExactMatch.Properties.Caption = "Exact match";
            this.chkExactMatch.Size = new System.Drawing.Size(94, 20);
            this.chkExactMatch.TabIndex = 17;
            this.chkExactMatch.ToolTipController = this.toolTipController1;
            // 
            // pnlResults
            // 
            this.pnlResults.Controls.Add(this.splitContainerControl1);
            this.pnlResults.Location = new System.Drawing.Point(12, 212);
            this.pnlResults.Name = "pnlResults";
            this.pnlResults.Size = new System.Drawing.Size(690, 214);
            this.pnlResults.TabIndex = 6;
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl1.Horizontal = false;
            this.splitContainerControl1.Location = new System.Drawing.Point(2, 2);
            this.splitContainerControl1.Name = "splitContainerControl1";
            // 
            // splitContainerControl1.Panel1
            // 
            this.splitContainerControl1.Panel1.Controls.Add(this.grdResults);
            this.splitContainerControl1.Panel1.Text = "Panel1";
            // 
            // splitContainerControl1.Panel2
            // 
            this.splitContainerControl1.Panel2.Controls.Add(this.pnlQuickSearch);
            this.splitContainerControl1.Panel2.Controls.Add(this.sqlEditor);
            this.splitContainerControl1.Panel2.Text = "Panel2";
            this.splitContainerControl1.Size = new System.Drawing.Size(686, 210);
            this.splitContainerControl1.TabIndex = 0;
            this.splitContainerControl1.Text = "splitContainerControl1";
            // 
            // grdResults
            // 
            this.grdResults.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdResults.Location = new System.Drawing.Point(0, 0);
            this.grdResults.MainView = this.grdResultsView;
            this.grdResults.MenuManager = this.ctxResultsBarManager;
            this.grdResults.Name = "grdResults";
            this.grdResults.Size = new System.Drawing.Size(686, 100);
            this.grdResults.TabIndex = 13;
            this.grdResults.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.grdResultsView});
            this.grdResults.MouseUp += new System.Windows.Forms.MouseEventHandler(this.gridResults_MouseUp);
            // 
            // grdResultsView
            // 
            this.grdResultsView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colObject,
            this.colOwner,
            this.colDatabase,
            this.colType,
            this.colOccurrence,
            this.colPreview,
            this.colParentObject,
            this.colVisible,
            this.colObjDefinition,
            this.colOwnerName});
            this.grdResultsView.GridControl = this.grdResults;
            this.grdResultsView.Name = "grdResultsView";
            this.grdResultsView.OptionsView.ShowAutoFilterRow = true;
            this.grdResultsView.OptionsView.ShowGroupPanel = false;
            this.grdResultsView.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.grdResultsView_CustomDrawCell);
            this.grdResultsView.CustomDrawGroupRow += new DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventHandler(this.grdResultsView_CustomDrawGroupRow);
            this.grdResultsView.CustomDrawGroupRowCell += new DevExpress.XtraGrid.Views.Base.RowGroupRowCellEventHandler(this.grdResultsView_CustomDrawGroupRowCell);
            this.grdResultsView.ShowCustomizationForm += new System.EventHandler(this.grdResultsView_ShowCustomizationForm);
            this.grdResultsView.ShownEditor += new System.EventHandler(this.grdResultsView_ShownEditor);
            this.grdResultsView.CustomRowFilter += new DevExpress.XtraGrid.Views.Base.RowFilterEventHandler(this.grdResultsView_CustomRowFilter);
            this.grdResultsView.DoubleClick += new System.EventHandler(this.grdResultsView_DoubleClick);
            // 
            // colObject
            // 
            this.colObject.Caption = "Name";
            this.colObject.FieldName = "Object";
            this.colObject.MinWidth = 224;
            this.colObject.Name = "colObject";
            this.colObject.Visible = true;
            this.colObject.VisibleIndex = 0;
            this.colObject.Width = 224;
            // 
            // colOwner
            // 
            this.colOwner.Caption = "Schema";
            this.colOwner.FieldName = "Owner";
            this.colOwner.MinWidth = 92;
            this.colOwner.Name = "colOwner";
            this.colOwner.Visible = true;
            this.colOwner.VisibleIndex = 1;
            this.colOwner.Width = 92;
            // 
            // colDatabase
            // 
            this.colDatabase.Caption = "Database";
            this.colDatabase.FieldName = "Database";
            this.colDatabase.MinWidth = 92;
            this.colDatabase.Name = "colDatabase";
            this.colDatabase.Visible = true;
            this.colDatabase.VisibleIndex = 2;
            this.colDatabase.Width = 92;
            // 
            // colType
            // 
            this.colType.Caption = "Type";
            this.colType.FieldName = "Type";
            this.colType.MinWidth = 92;
            this.colType.Name = "colType";
            this.colType.Visible = true;
            this.colType.VisibleIndex = 3;
            this.colType.Width = 92;
            // 
            // colOccurrence
            // 
            this.colOccurrence.Caption = "Found in";
            this.colOccurrence.FieldName = "Occurrence";
            this.colOccurrence.MinWidth = 92;
            this.colOccurrence.Name = "colOccurrence";
            this.colOccurrence.Visible = true;
            this.colOccurrence.VisibleIndex = 4;
            this.colOccurrence.Width = 92;
            // 
            // colPreview
            // 
            this.colPreview.Caption = "Preview";
            this.colPreview.FieldName = "Preview";
            this.colPreview.MinWidth = 94;
            this.colPreview.Name = "colPreview";
            this.colPreview.Visible = true;
            this.colPreview.VisibleIndex = 5;
            this.colPreview.Width = 94;
            // 
            // colParentObject
            // 
            this.colParentObject.MinWidth = 87;
            this.colParentObject.Name = "colParentObject";
            this.colParentObject.Width = 87;
            // 
            // colVisible
            // 
            this.colVisible.Caption = "Visible";
            this.colVisible.MinWidth = 87;
            this.colVisible.Name = "colVisible";
            this.colVisible.Width = 87;
            // 
            // colObjDefinition
            // 
            this.colObjDefinition.AppearanceCell.Options.UseTextOptions = true;
            this.colObjDefinition.AppearanceCell.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
            this.colObjDefinition.Caption = "Object definition";
            this.colObjDefinition.FieldName = "ObjDefinition";
            this.colObjDefinition.MinWidth = 87;
            this.colObjDefinition.Name = "colObjDefinition";
            this.colObjDefinition.Visible = true;
            this.colObjDefinition.VisibleIndex = 6;
            this.colObjDefinition.Width = 87;
            // 
            // colOwnerName
            // 
            this.colOwnerName.AppearanceCell.Options.UseTextOptions = true;
            this.colOwnerName.AppearanceCell.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
            this.colOwnerName.Caption = "Owner name";
            this.colOwnerName.FieldName = "OwnerName";
            this.colOwnerName.MinWidth = 87;
            this.colOwnerName.Name = "colOwnerName";
            this.colOwnerName.Width = 87;
            // 
            // ctxResultsBarManager
            // 
            this.ctxResultsBarManager.DockControls.Add(this.barDockControl1);
            this.ctxResultsBarManager.DockControls.Add(this.barDockControl2);
            this.ctxResultsBarManager.DockControls.Add(this.barDockControl3);
            this.ctxResultsBarManager.DockControls.Add(this.barDockControl4);
            this.ctxResultsBarManager.Form = this;
            this.ctxResultsBarManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.cmdNavigateToTheNode,
            this.Rename,
            this.Visual,
            this.mnuCopyCell,
            this.mnuCopyToClipboard,
            this.mnuSaveAs,
            this.cmdExpandAll,
            this.cmdCollapseAll,
            this.Filter,
            this.mnuCopyAsXML,
            this.mnuCopyAsCSV,
            this.mnuCopyAsHTML,
            this.mnuCopyAsTabDelimited,
            this.mnuSaveAsXML,
            this.mnuSaveAsCSV,
            this.mnuSaveAsHTML,
            this.mnuScriptObject});
            this.ctxResultsBarManager.MaxItemId = 25;
            // 
            // barDockControl1
            // 
            this.barDockControl1.CausesValidation = false;
            this.barDockControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControl1.Location = new System.Drawing.Point(0, 0);
            this.barDockControl1.Manager = this.ctxResultsBarManager;
            this.barDockControl1.Size = new System.Drawing.Size(714, 0);
            // 
            // barDockControl2
            // 
            this.barDockControl2.CausesValidation = false;
            this.barDockControl2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControl2.Location = new System.Drawing.Point(0, 460);
            this.barDockControl2.Manager = this.ctxResultsBarManager;
            this.barDockControl2.Size = new System.Drawing.Size(714, 0);
            // 
            // barDockControl3
            // 
            this.barDockControl3.CausesValidation = false;
            this.barDockControl3.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControl3.Location = new System.Drawing.Point(0, 0);
            this.barDockControl3.Manager = this.ctxResultsBarManager;
            this.barDockControl3.Size = new System.Drawing.Size(0, 460);
            // 
            // barDockControl4
            // 
            this.barDockControl4.CausesValidation = false;
            this.barDockControl4.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControl4.Location = new System.Drawing.Point(714, 0);
            this.barDockControl4.Manager = this.ctxResultsBarManager;
            this.barDockControl4.Size = new System.Drawing.Size(0, 460);
            // 
            // cmdNavigateToTheNode
            // 
            this.cmdNavigateToTheNode.Caption = "Navigate to object explorer node";
            this.cmdNavigateToTheNode.Id = 8;
            this.cmdNavigateToTheNode.Name = "cmdNavigateToTheNode";
            this.cmdNavigateToTheNode.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.cmdNavigateToTheNode_ItemClick);
            // 
            // Rename
            // 
            this.Rename.Caption = "Safe rename...";
            this.Rename.Id = 9;
            this.Rename.Name = "Rename";
            this.Rename.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.Rename_ItemClick);
            // 
            // Visual
            // 
            this.Visual.Caption = "Visual dependencies";
            this.Visual.Id = 10;
            this.Visual.Name = "Visual";
            this.Visual.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.Visual_ItemClick);
            // 
            // mnuCopyCell
            // 
            this.mnuCopyCell.Caption = "Copy cell";
            this.mnuCopyCell.Id = 11;
            this.mnuCopyCell.Name = "mnuCopyCell";
            this.mnuCopyCell.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuCopyCell_ItemClick);
            // 
            // mnuCopyToClipboard
            // 
            this.mnuCopyToClipboard.Caption = "Copy to clipboard as";
            this.mnuCopyToClipboard.Id = 12;
            this.mnuCopyToClipboard.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuCopyAsXML),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuCopyAsCSV),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.Caption, this.mnuCopyAsHTML, "HTML"),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuCopyAsTabDelimited)});
            this.mnuCopyToClipboard.Name = "mnuCopyToClipboard";
            // 
            // mnuCopyAsXML
            // 
            this.mnuCopyAsXML.Caption = "XML";
            this.mnuCopyAsXML.Id = 17;
            this.mnuCopyAsXML.Name = "mnuCopyAsXML";
            this.mnuCopyAsXML.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuCopyAsXML_ItemClick);
            // 
            // mnuCopyAsCSV
            // 
            this.mnuCopyAsCSV.Caption = "CSV";
            this.mnuCopyAsCSV.Id = 18;
            this.mnuCopyAsCSV.Name = "mnuCopyAsCSV";
            this.mnuCopyAsCSV.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuCopyAsCSV_ItemClick);
            // 
            // mnuCopyAsHTML
            // 
            this.mnuCopyAsHTML.Caption = "Html";
            this.mnuCopyAsHTML.Id = 19;
            this.mnuCopyAsHTML.Name = "mnuCopyAsHTML";
            this.mnuCopyAsHTML.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuCopyAsHTML_ItemClick);
            // 
            // mnuCopyAsTabDelimited
            // 
            this.mnuCopyAsTabDelimited.Caption = "Copy as tab delimited (Excel)";
            this.mnuCopyAsTabDelimited.Id = 20;
            this.mnuCopyAsTabDelimited.Name = "mnuCopyAsTabDelimited";
            this.mnuCopyAsTabDelimited.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuCopyAsTabDelimited_ItemClick);
            // 
            // mnuSaveAs
            // 
            this.mnuSaveAs.Caption = "Save results as";
            this.mnuSaveAs.Id = 13;
            this.mnuSaveAs.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuSaveAsXML),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuSaveAsCSV),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuSaveAsHTML)});
            this.mnuSaveAs.Name = "mnuSaveAs";
            // 
            // mnuSaveAsXML
            // 
            this.mnuSaveAsXML.Caption = "XML";
            this.mnuSaveAsXML.Id = 21;
            this.mnuSaveAsXML.Name = "mnuSaveAsXML";
            this.mnuSaveAsXML.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuSaveAsXML_ItemClick);
            // 
            // mnuSaveAsCSV
            // 
            this.mnuSaveAsCSV.Caption = "CSV";
            this.mnuSaveAsCSV.Id = 22;
            this.mnuSaveAsCSV.Name = "mnuSaveAsCSV";
            this.mnuSaveAsCSV.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuSaveAsCSV_ItemClick);
            // 
            // mnuSaveAsHTML
            // 
            this.mnuSaveAsHTML.Caption = "HTML";
            this.mnuSaveAsHTML.Id = 23;
            this.mnuSaveAsHTML.Name = "mnuSaveAsHTML";
            this.mnuSaveAsHTML.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuSaveAsHTML_ItemClick);
            // 
            // cmdExpandAll
            // 
            this.cmdExpandAll.Caption = "Expand All";
            this.cmdExpandAll.Id = 14;
            this.cmdExpandAll.Name = "cmdExpandAll";
            this.cmdExpandAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.cmdExpandAll_ItemClick);
            // 
            // cmdCollapseAll
            // 
            this.cmdCollapseAll.Caption = "Collapse all";
            this.cmdCollapseAll.Id = 15;
            this.cmdCollapseAll.Name = "cmdCollapseAll";
            this.cmdCollapseAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.cmdCollapseAll_ItemClick);
            // 
            // Filter
            // 
            this.Filter.Caption = "Filter row";
            this.Filter.Id = 16;
            this.Filter.Name = "Filter";
            this.Filter.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.Filter_CheckedChanged);
            // 
            // mnuScriptObject
            // 
            this.mnuScriptObject.Caption = "&Script object";
            this.mnuScriptObject.Id = 24;
            this.mnuScriptObject.Name = "mnuScriptObject";
            // 
            // pnlQuickSearch
            // 
            this.pnlQuickSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlQuickSearch.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.pnlQuickSearch.Controls.Add(this.btnNextMatch);
            this.pnlQuickSearch.Controls.Add(this.btnPrevMatch);
            this.pnlQuickSearch.Controls.Add(this.txtQuickResults);
            this.pnlQuickSearch.Controls.Add(this.txtQuickSearch);
            this.pnlQuickSearch.Location = new System.Drawing.Point(400, 0);
            this.pnlQuickSearch.Margin = new System.Windows.Forms.Padding(0);
            this.pnlQuickSearch.Name = "pnlQuickSearch";
            this.pnlQuickSearch.Size = new System.Drawing.Size(262, 21);
            this.pnlQuickSearch.TabIndex = 226;
            // 
            // btnNextMatch
            // 
            this.btnNextMatch.Appearance.Options.UseImage = true;
            this.btnNextMatch.Location = new System.Drawing.Point(240, 0);
            this.btnNextMatch.Margin = new System.Windows.Forms.Padding(0);
            this.btnNextMatch.Name = "btnNextMatch";
            this.btnNextMatch.Size = new System.Drawing.Size(20, 20);
            this.btnNextMatch.TabIndex = 3;
            this.btnNextMatch.Click += new System.EventHandler(this.BtnNextMatch_Click);
            // 
            // btnPrevMatch
            // 
            this.btnPrevMatch.Appearance.Options.UseImage = true;
            this.btnPrevMatch.Location = new System.Drawing.Point(220, 0);
            this.btnPrevMatch.Margin = new System.Windows.Forms.Padding(0);
            this.btnPrevMatch.Name = "btnPrevMatch";
            this.btnPrevMatch.Size = new System.Drawing.Size(20, 20);
            this.btnPrevMatch.TabIndex = 2;
            this.btnPrevMatch.Click += new System.EventHandler(this.BtnPrevMatch_Click);
            // 
            // txtQuickResults
            // 
            this.txtQuickResults.EditValue = "0/0";
            this.txtQuickResults.Location = new System.Drawing.Point(170, 0);
            this.txtQuickResults.Margin = new System.Windows.Forms.Padding(0);
            this.txtQuickResults.MenuManager = this.barManager1;
            this.txtQuickResults.Name = "txtQuickResults";
            this.txtQuickResults.Properties.Appearance.Options.UseTextOptions = true;
            this.txtQuickResults.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.txtQuickResults.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.txtQuickResults.Properties.ReadOnly = true;
            this.txtQuickResults.Properties.UseReadOnlyAppearance = false;
            this.txtQuickResults.Size = new System.Drawing.Size(50, 18);
            this.txtQuickResults.TabIndex = 1;
            // 
            // txtQuickSearch
            // 
            this.txtQuickSearch.Location = new System.Drawing.Point(1, 0);
            this.txtQuickSearch.Margin = new System.Windows.Forms.Padding(0);
            this.txtQuickSearch.MenuManager = this.barManager1;
            this.txtQuickSearch.Name = "txtQuickSearch";
            this.txtQuickSearch.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.txtQuickSearch.Size = new System.Drawing.Size(170, 18);
            this.txtQuickSearch.TabIndex = 0;
            this.txtQuickSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtQuickSearch_KeyDown);
            // 
            // sqlEditor
            // 
            this.sqlEditor.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(236)))), ((int)(((byte)(239)))));
            this.sqlEditor.Appearance.Options.UseBackColor = true;
            this.sqlEditor.AutoScroll = true;
            this.sqlEditor.CurrentLine = 0;
            this.sqlEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sqlEditor.File = null;
            this.sqlEditor.LineNumbers = false;
            this.sqlEditor.Location = new System.Drawing.Point(0, 0);
            this.sqlEditor.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.sqlEditor.Name = "sqlEditor";
            this.sqlEditor.ReadOnly = true;
            this.sqlEditor.Size = new System.Drawing.Size(686, 100);
            this.sqlEditor.SqlEditorScrollBarType = SelsaRen.Common.UI.Controls.SqlEditorScrollBarType.Horizontal;
            this.sqlEditor.TabIndex = 225;
            this.sqlEditor.Zoom = 0;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem11,
            this.pnlSearchLCI});
            this.layoutControlGroup1.LayoutMode = DevExpress.XtraLayout.Utils.LayoutMode.Table;
            this.layoutControlGroup1.Name = "Root";
            columnDefinition1.SizeType = System.Windows.Forms.SizeType.AutoSize;
            columnDefinition1.Width = 694D;
            this.layoutControlGroup1.OptionsTableLayoutGroup.ColumnDefinitions.AddRange(new DevExpress.XtraLayout.ColumnDefinition[] {
            columnDefinition1});
            rowDefinition1.Height = 200D;
            rowDefinition1.SizeType = System.Windows.Forms.SizeType.Absolute;
            rowDefinition3.Height = 100D;
            rowDefinition3.SizeType = System.Windows.Forms.SizeType.Percent;
            this.layoutControlGroup1.OptionsTableLayoutGroup.RowDefinitions.AddRange(new DevExpress.XtraLayout.RowDefinition[] {
            rowDefinition1,
            rowDefinition3});
            this.layoutControlGroup1.Size = new System.Drawing.Size(714, 438);
            // 
            // layoutControlItem11
            // 
            this.layoutControlItem11.Control = this.pnlResults;
            this.layoutControlItem11.Location = new System.Drawing.Point(0, 200);
            this.layoutControlItem11.Name = "layoutControlItem11";
            this.layoutControlItem11.OptionsTableLayoutItem.RowIndex = 1;
            this.layoutControlItem11.Size = new System.Drawing.Size(694, 218);
            this.layoutControlItem11.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem11.TextVisible = false;
            // 
            // pnlSearchLCI
            // 
            this.pnlSearchLCI.Control = this.pnlSearch;
            this.pnlSearchLCI.Location = new System.Drawing.Point(0, 0);
            this.pnlSearchLCI.Name = "pnlSearchLCI";
            this.pnlSearchLCI.Size = new System.Drawing.Size(694, 200);
            this.pnlSearchLCI.TextSize = new System.Drawing.Size(0, 0);
            this.pnlSearchLCI.TextVisible = false;
            // 
            // ctxResults
            // 
            this.ctxResults.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.cmdNavigateToTheNode, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.Rename, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.Visual),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuCopyCell, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuCopyToClipboard),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuSaveAs, true),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.Caption, this.cmdExpandAll, "Expand all", true),
            new DevExpress.XtraBars.LinkPersistInfo(this.cmdCollapseAll),
            new DevExpress.XtraBars.LinkPersistInfo(this.Filter, true),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.Caption, this.mnuScriptObject, "&Script object")});
            this.ctxResults.Manager = this.ctxResultsBarManager;
            this.ctxResults.Name = "ctxResults";
            // 
            // layoutControl1
            // 
            this.layoutControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.layoutControl1.Location = new System.Drawing.Point(430, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.Root;
            this.layoutControl1.Size = new System.Drawing.Size(240, 20);
            this.layoutControl1.TabIndex = 230;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.emptySpaceItem1});
            this.Root.Name = "Root";
            this.Root.Size = new System.Drawing.Size(223, 30);
            this.Root.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 0);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(203, 10);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // DatabaseObjectSearchForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tlpMain);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Controls.Add(this.barDockControl3);
            this.Controls.Add(this.barDockControl4);
            this.Controls.Add(this.barDockControl2);
            this.Controls.Add(this.barDockControl1);
            this.MinimumSize = new System.Drawing.Size(631, 414);
            this.Name = "DatabaseObjectSearchForm";
            this.Size = new System.Drawing.Size(714, 460);
            this.Resize += new System.EventHandler(this.DatabaseObjectSearchForm_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tlpMain)).EndInit();
            this.tlpMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlSearch)).EndInit();
            this.pnlSearch.ResumeLayout(false);
            this.pnlSearch.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbProgress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlHistory)).EndInit();
            this.pnlHistory.ResumeLayout(false);
            this.pnlHistory.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbSearchText.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbServers.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIncludeSystemObjects.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEscape.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkObjects.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbObjects.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbDatabases.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIncludeObjectNames.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIncludeObjectBodies.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkExactMatch.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlResults)).EndInit();
            this.pnlResults.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdResults)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdResultsView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ctxResultsBarManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlQuickSearch)).EndInit();
            this.pnlQuickSearch.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtQuickResults.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtQuickSearch.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlSearchLCI)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ctxResults)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
