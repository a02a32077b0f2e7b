namespace SelsaRen.Manage.UI.Controls
{
    partial class HealthControl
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

        private void InitializeComponent()
        {
            this.lcRoot = new DevExpress.XtraLayout.LayoutControl();
            this.splitContainer = new DevExpress.XtraEditors.SplitContainerControl();
            this.gcResults = new DevExpress.XtraGrid.GridControl();
            this.gvResults = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colServer = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcResult = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcSeverity = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcGategory = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDateChecked = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIgnored = new DevExpress.XtraGrid.Columns.GridColumn();
            this.tabControl = new DevExpress.XtraTab.XtraTabControl();
            this.xtpResult = new DevExpress.XtraTab.XtraTabPage();
            this.lcResults = new DevExpress.XtraLayout.LayoutControl();
            this.edtMessageValue = new DevExpress.XtraEditors.MemoEdit();
            this.lblDatabaseValue = new DevExpress.XtraEditors.LabelControl();
            this.lblServerValue = new DevExpress.XtraEditors.LabelControl();
            this.lblProcessedTimeValue = new DevExpress.XtraEditors.LabelControl();
            this.lblDb = new DevExpress.XtraEditors.LabelControl();
            this.lblServer = new DevExpress.XtraEditors.LabelControl();
            this.lblProcessedTime = new DevExpress.XtraEditors.LabelControl();
            this.lblResultValue = new DevExpress.XtraEditors.LabelControl();
            this.lblCategoryValue = new DevExpress.XtraEditors.LabelControl();
            this.lblObjectTypeValue = new DevExpress.XtraEditors.LabelControl();
            this.lblObjectNameValue = new DevExpress.XtraEditors.LabelControl();
            this.lblMessage = new DevExpress.XtraEditors.LabelControl();
            this.lblResult = new DevExpress.XtraEditors.LabelControl();
            this.lblCategory = new DevExpress.XtraEditors.LabelControl();
            this.lblObjectType = new DevExpress.XtraEditors.LabelControl();
            this.lcObjectName = new DevExpress.XtraEditors.LabelControl();
            this.lblRuleNameValue = new DevExpress.XtraEditors.LabelControl();
            this.lblRuleName = new DevExpress.XtraEditors.LabelControl();
            this.lcgResults = new DevExpress.XtraLayout.LayoutControlGroup();
            this.emptySpaceItem59 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem10 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem11 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem65 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem12 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem13 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem14 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem19 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem20 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem21 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciRuleNameValue = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem66 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lcMessageValue = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem62 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem63 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.xtpDescription = new DevExpress.XtraTab.XtraTabPage();
            this.edtDescription = new DevExpress.XtraEditors.MemoEdit();
            this.xtpViolation = new DevExpress.XtraTab.XtraTabPage();
            this.lcVolation = new DevExpress.XtraLayout.LayoutControl();
            this.edtVolationAdvice = new DevExpress.XtraEditors.MemoEdit();
            this.lblVolationAdvice = new DevExpress.XtraEditors.LabelControl();
            this.lblVolationSeverityValue = new DevExpress.XtraEditors.LabelControl();
            this.lblVolationSeverity = new DevExpress.XtraEditors.LabelControl();
            this.lcgVolation = new DevExpress.XtraLayout.LayoutControlGroup();
            this.emptySpaceItem60 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem15 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem61 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem67 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem27 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem28 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem29 = new DevExpress.XtraLayout.LayoutControlItem();
            this.xtpFixSQL = new DevExpress.XtraTab.XtraTabPage();
            this.EditFixSql = new DevExpress.XtraEditors.MemoEdit();
            this.xtpError = new DevExpress.XtraTab.XtraTabPage();
            this.edtError = new DevExpress.XtraEditors.MemoEdit();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciSplitContainer = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup3 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.emptySpaceItem8 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem9 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem11 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem12 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem13 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem14 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem15 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem16 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem17 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem18 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem19 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem21 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem22 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem23 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem24 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem25 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem26 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem27 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem28 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem29 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem30 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem31 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem32 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem33 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem34 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem37 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem36 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem35 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem5 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem6 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem7 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem10 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem20 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem38 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem39 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem40 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem41 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem42 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem43 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem44 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem45 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem46 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem47 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem48 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem49 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem50 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem51 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem52 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem53 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem54 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem55 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem56 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem57 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem58 = new DevExpress.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)(this.lcRoot)).BeginInit();
            this.lcRoot.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcResults)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvResults)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.xtpResult.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lcResults)).BeginInit();
            this.lcResults.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtMessageValue.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgResults)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem59)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem65)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem19)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem20)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem21)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciRuleNameValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem66)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcMessageValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem62)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem63)).BeginInit();
            this.xtpDescription.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtDescription.Properties)).BeginInit();
            this.xtpViolation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lcVolation)).BeginInit();
            this.lcVolation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtVolationAdvice.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgVolation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem60)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem61)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem67)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem27)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem28)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem29)).BeginInit();
            this.xtpFixSQL.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.EditFixSql.Properties)).BeginInit();
            this.xtpError.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtError.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSplitContainer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem18)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem19)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem21)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem22)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem23)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem24)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem25)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem26)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem27)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem28)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem29)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem30)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem31)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem32)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem33)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem34)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem37)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem36)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem35)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem20)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem38)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem39)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem40)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem41)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem42)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem43)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem44)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem45)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem46)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem47)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem48)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem49)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem50)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem51)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem52)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem53)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem54)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem55)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem56)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem57)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem58)).BeginInit();
            this.SuspendLayout();
            // 
            // lcRoot
            // 
            this.lcRoot.Controls.Add(this.splitContainer);
            this.lcRoot.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcRoot.Location = new System.Drawing.Point(0, 0);
            this.lcRoot.Name = "lcRoot";
            this.lcRoot.Root = this.Root;
            this.lcRoot.Size = new System.Drawing.Size(540, 481);
            this.lcRoot.TabIndex = 0;
            this.lcRoot.Text = "layoutControl1";
            // 
            // splitContainer
            // 
            this.splitContainer.Horizontal = false;
            this.splitContainer.Location = new System.Drawing.Point(0, 0);
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Panel1.Controls.Add(this.gcResults);
            this.splitContainer.Panel1.Text = "Panel1";
            this.splitContainer.Panel2.Controls.Add(this.tabControl);
            this.splitContainer.Panel2.Text = "Panel2";
            this.splitContainer.Size = new System.Drawing.Size(540, 481);
            this.splitContainer.SplitterPosition = 244;
            this.splitContainer.TabIndex = 4;
            this.splitContainer.ClientSizeChanged += new System.EventHandler(this.splitContainer_ClientSizeChanged);
            // 
            // gcResults
            // 
            this.gcResults.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcResults.Location = new System.Drawing.Point(0, 0);
            this.gcResults.MainView = this.gvResults;
            this.gcResults.Name = "gcResults";
            this.gcResults.Size = new System.Drawing.Size(540, 244);
            this.gcResults.TabIndex = 1;
            this.gcResults.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvResults});
            this.gcResults.DataSourceChanged += new System.EventHandler(this.gcResults_DataSourceChanged);
            // 
            // gvResults
            // 
            this.gvResults.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colServer,
            this.gcName,
            this.gcDescription,
            this.gcResult,
            this.gcSeverity,
            this.gcGategory,
            this.colDateChecked,
            this.colIgnored});
            this.gvResults.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFullFocus;
            this.gvResults.GridControl = this.gcResults;
            this.gvResults.Name = "gvResults";
            this.gvResults.OptionsCustomization.AllowFilter = false;
            this.gvResults.OptionsCustomization.AllowQuickHideColumns = false;
            this.gvResults.OptionsDetail.EnableMasterViewMode = false;
            this.gvResults.OptionsFilter.AllowFilterEditor = false;
            this.gvResults.OptionsSelection.CheckBoxSelectorColumnWidth = 26;
            this.gvResults.OptionsSelection.MultiSelect = true;
            this.gvResults.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CheckBoxRowSelect;
            this.gvResults.OptionsView.ColumnAutoWidth = false;
            this.gvResults.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            this.gvResults.OptionsView.ShowIndicator = false;
            this.gvResults.ScrollStyle = DevExpress.XtraGrid.Views.Grid.ScrollStyleFlags.None;
            this.gvResults.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gvResults_FocusedRowChanged);
            this.gvResults.PrintInitialize += new DevExpress.XtraGrid.Views.Base.PrintInitializeEventHandler(this.gvResults_PrintInitialize);
            // 
            // colServer
            // 
            this.colServer.Caption = "Server";
            this.colServer.FieldName = "Server";
            this.colServer.MinWidth = 75;
            this.colServer.Name = "colServer";
            this.colServer.OptionsColumn.AllowEdit = false;
            this.colServer.Visible = true;
            this.colServer.VisibleIndex = 3;
            // 
            // gcName
            // 
            this.gcName.AppearanceCell.Options.UseTextOptions = true;
            this.gcName.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.gcName.Caption = "Name";
            this.gcName.FieldName = "Name";
            this.gcName.MinWidth = 200;
            this.gcName.Name = "gcName";
            this.gcName.OptionsColumn.AllowEdit = false;
            this.gcName.Visible = true;
            this.gcName.VisibleIndex = 1;
            this.gcName.Width = 200;
            // 
            // gcDescription
            // 
            this.gcDescription.Caption = "Description";
            this.gcDescription.FieldName = "Description";
            this.gcDescription.MinWidth = 300;
            this.gcDescription.Name = "gcDescription";
            this.gcDescription.OptionsColumn.AllowEdit = false;
            this.gcDescription.Visible = true;
            this.gcDescription.VisibleIndex = 2;
            this.gcDescription.Width = 300;
            // 
            // gcResult
            // 
            this.gcResult.AppearanceCell.Options.UseTextOptions = true;
            this.gcResult.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcResult.AppearanceHeader.Options.UseTextOptions = true;
            this.gcResult.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcResult.Caption = "Result";
            this.gcResult.FieldName = "Result";
            this.gcResult.MinWidth = 75;
            this.gcResult.Name = "gcResult";
            this.gcResult.OptionsColumn.AllowEdit = false;
            this.gcResult.Visible = true;
            this.gcResult.VisibleIndex = 4;
            // 
            // gcSeverity
            // 
            this.gcSeverity.AppearanceCell.Options.UseTextOptions = true;
            this.gcSeverity.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcSeverity.AppearanceHeader.Options.UseTextOptions = true;
            this.gcSeverity.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcSeverity.Caption = "Severity";
            this.gcSeverity.FieldName = "Severity";
            this.gcSeverity.MinWidth = 75;
            this.gcSeverity.Name = "gcSeverity";
            this.gcSeverity.OptionsColumn.AllowEdit = false;
            this.gcSeverity.Visible = true;
            this.gcSeverity.VisibleIndex = 5;
            // 
            // gcGategory
            // 
            this.gcGategory.Caption = "Category";
            this.gcGategory.FieldName = "Category";
            this.gcGategory.MinWidth = 75;
            this.gcGategory.Name = "gcGategory";
            this.gcGategory.OptionsColumn.AllowEdit = false;
            this.gcGategory.Visible = true;
            this.gcGategory.VisibleIndex = 6;
            // 
            // colDateChecked
            // 
            this.colDateChecked.Caption = "Date checked";
            this.colDateChecked.DisplayFormat.FormatString = "g";
            this.colDateChecked.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.colDateChecked.FieldName = "DateCheck";
            this.colDateChecked.MinWidth = 75;
            this.colDateChecked.Name = "colDateChecked";
            this.colDateChecked.OptionsColumn.AllowEdit = false;
            this.colDateChecked.Visible = true;
            this.colDateChecked.VisibleIndex = 7;
            // 
            // colIgnored
            // 
            this.colIgnored.Caption = "Ignored";
            this.colIgnored.FieldName = "Ignored";
            this.colIgnored.MinWidth = 50;
            this.colIgnored.Name = "colIgnored";
            this.colIgnored.OptionsColumn.AllowEdit = false;
            this.colIgnored.Visible = true;
            this.colIgnored.VisibleIndex = 8;
            this.colIgnored.Width = 50;
            // 
            // tabControl
            // 
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedTabPage = this.xtpResult;
            this.tabControl.Size = new System.Drawing.Size(540, 227);
            this.tabControl.TabIndex = 0;
            this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtpResult,
            this.xtpDescription,
            this.xtpViolation,
            this.xtpFixSQL,
            this.xtpError});
            // 
            // xtpResult
            // 
            this.xtpResult.Controls.Add(this.lcResults);
            this.xtpResult.Name = "xtpResult";
            this.xtpResult.Size = new System.Drawing.Size(538, 202);
            this.xtpResult.Text = "Result";
            // 
            // lcResults
            // 
            this.lcResults.Controls.Add(this.edtMessageValue);
            this.lcResults.Controls.Add(this.lblDatabaseValue);
            this.lcResults.Controls.Add(this.lblServerValue);
            this.lcResults.Controls.Add(this.lblProcessedTimeValue);
            this.lcResults.Controls.Add(this.lblDb);
            this.lcResults.Controls.Add(this.lblServer);
            this.lcResults.Controls.Add(this.lblProcessedTime);
            this.lcResults.Controls.Add(this.lblResultValue);
            this.lcResults.Controls.Add(this.lblCategoryValue);
            this.lcResults.Controls.Add(this.lblObjectTypeValue);
            this.lcResults.Controls.Add(this.lblObjectNameValue);
            this.lcResults.Controls.Add(this.lblMessage);
            this.lcResults.Controls.Add(this.lblResult);
            this.lcResults.Controls.Add(this.lblCategory);
            this.lcResults.Controls.Add(this.lblObjectType);
            this.lcResults.Controls.Add(this.lcObjectName);
            this.lcResults.Controls.Add(this.lblRuleNameValue);
            this.lcResults.Controls.Add(this.lblRuleName);
            this.lcResults.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcResults.Location = new System.Drawing.Point(0, 0);
            this.lcResults.Name = "lcResults";
            this.lcResults.Root = this.lcgResults;
            this.lcResults.Size = new System.Drawing.Size(538, 202);
            this.lcResults.TabIndex = 0;
            this.lcResults.Text = "layoutControl1";
            // 
            // edtMessageValue
            // 
            this.edtMessageValue.Location = new System.Drawing.Point(123, 97);
            this.edtMessageValue.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.edtMessageValue.Name = "edtMessageValue";
            this.edtMessageValue.Size = new System.Drawing.Size(416, 76);
            this.edtMessageValue.StyleController = this.lcResults;
            this.edtMessageValue.TabIndex = 25;
            // 
            // lblDatabaseValue
            // 
            this.lblDatabaseValue.Location = new System.Drawing.Point(345, 46);
            this.lblDatabaseValue.Name = "lblDatabaseValue";
            this.lblDatabaseValue.Size = new System.Drawing.Size(90, 13);
            this.lblDatabaseValue.StyleController = this.lcResults;
            this.lblDatabaseValue.TabIndex = 24;
            this.lblDatabaseValue.Text = "<database value>";
            // 
            // lblServerValue
            // 
            this.lblServerValue.Location = new System.Drawing.Point(345, 29);
            this.lblServerValue.Name = "lblServerValue";
            this.lblServerValue.Size = new System.Drawing.Size(47, 13);
            this.lblServerValue.StyleController = this.lcResults;
            this.lblServerValue.TabIndex = 23;
            this.lblServerValue.Text = "<server>";
            // 
            // lblProcessedTimeValue
            // 
            this.lblProcessedTimeValue.Location = new System.Drawing.Point(345, 12);
            this.lblProcessedTimeValue.Name = "lblProcessedTimeValue";
            this.lblProcessedTimeValue.Size = new System.Drawing.Size(88, 13);
            this.lblProcessedTimeValue.StyleController = this.lcResults;
            this.lblProcessedTimeValue.TabIndex = 22;
            this.lblProcessedTimeValue.Text = "<processed time>";
            // 
            // lblDb
            // 
            this.lblDb.Location = new System.Drawing.Point(241, 46);
            this.lblDb.Name = "lblDb";
            this.lblDb.Size = new System.Drawing.Size(50, 13);
            this.lblDb.StyleController = this.lcResults;
            this.lblDb.TabIndex = 17;
            this.lblDb.Text = "Database:";
            // 
            // lblServer
            // 
            this.lblServer.Location = new System.Drawing.Point(241, 29);
            this.lblServer.Name = "lblServer";
            this.lblServer.Size = new System.Drawing.Size(36, 13);
            this.lblServer.StyleController = this.lcResults;
            this.lblServer.TabIndex = 16;
            this.lblServer.Text = "Server:";
            // 
            // lblProcessedTime
            // 
            this.lblProcessedTime.Location = new System.Drawing.Point(241, 12);
            this.lblProcessedTime.Name = "lblProcessedTime";
            this.lblProcessedTime.Size = new System.Drawing.Size(100, 13);
            this.lblProcessedTime.StyleController = this.lcResults;
            this.lblProcessedTime.TabIndex = 15;
            this.lblProcessedTime.Text = "Processed time (ms):";
            // 
            // lblResultValue
            // 
            this.lblResultValue.Location = new System.Drawing.Point(126, 80);
            this.lblResultValue.Name = "lblResultValue";
            this.lblResultValue.Size = new System.Drawing.Size(43, 13);
            this.lblResultValue.StyleController = this.lcResults;
            this.lblResultValue.TabIndex = 14;
            this.lblResultValue.Text = "<result>";
            // 
            // lblCategoryValue
            // 
            this.lblCategoryValue.Location = new System.Drawing.Point(126, 63);
            this.lblCategoryValue.Name = "lblCategoryValue";
            this.lblCategoryValue.Size = new System.Drawing.Size(59, 13);
            this.lblCategoryValue.StyleController = this.lcResults;
            this.lblCategoryValue.TabIndex = 13;
            this.lblCategoryValue.Text = "<category>";
            // 
            // lblObjectTypeValue
            // 
            this.lblObjectTypeValue.Location = new System.Drawing.Point(126, 46);
            this.lblObjectTypeValue.Name = "lblObjectTypeValue";
            this.lblObjectTypeValue.Size = new System.Drawing.Size(71, 13);
            this.lblObjectTypeValue.StyleController = this.lcResults;
            this.lblObjectTypeValue.TabIndex = 12;
            this.lblObjectTypeValue.Text = "<object type>";
            // 
            // lblObjectNameValue
            // 
            this.lblObjectNameValue.Location = new System.Drawing.Point(126, 29);
            this.lblObjectNameValue.Name = "lblObjectNameValue";
            this.lblObjectNameValue.Size = new System.Drawing.Size(75, 13);
            this.lblObjectNameValue.StyleController = this.lcResults;
            this.lblObjectNameValue.TabIndex = 11;
            this.lblObjectNameValue.Text = "<object name>";
            // 
            // lblMessage
            // 
            this.lblMessage.Appearance.Options.UseTextOptions = true;
            this.lblMessage.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblMessage.Location = new System.Drawing.Point(12, 97);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(100, 66);
            this.lblMessage.StyleController = this.lcResults;
            this.lblMessage.TabIndex = 10;
            this.lblMessage.Text = "Message:";
            // 
            // lblResult
            // 
            this.lblResult.Location = new System.Drawing.Point(12, 80);
            this.lblResult.Name = "lblResult";
            this.lblResult.Size = new System.Drawing.Size(100, 13);
            this.lblResult.StyleController = this.lcResults;
            this.lblResult.TabIndex = 9;
            this.lblResult.Text = "Result:";
            // 
            // lblCategory
            // 
            this.lblCategory.Location = new System.Drawing.Point(12, 63);
            this.lblCategory.Name = "lblCategory";
            this.lblCategory.Size = new System.Drawing.Size(100, 13);
            this.lblCategory.StyleController = this.lcResults;
            this.lblCategory.TabIndex = 8;
            this.lblCategory.Text = "Category:";
            // 
            // lblObjectType
            // 
            this.lblObjectType.Location = new System.Drawing.Point(12, 46);
            this.lblObjectType.Name = "lblObjectType";
            this.lblObjectType.Size = new System.Drawing.Size(100, 13);
            this.lblObjectType.StyleController = this.lcResults;
            this.lblObjectType.TabIndex = 7;
            this.lblObjectType.Text = "Object type:";
            // 
            // lcObjectName
            // 
            this.lcObjectName.Location = new System.Drawing.Point(12, 29);
            this.lcObjectName.Name = "lcObjectName";
            this.lcObjectName.Size = new System.Drawing.Size(100, 13);
            this.lcObjectName.StyleController = this.lcResults;
            this.lcObjectName.TabIndex = 6;
            this.lcObjectName.Text = "Object name:";
            // 
            // lblRuleNameValue
            // 
            this.lblRuleNameValue.Location = new System.Drawing.Point(126, 12);
            this.lblRuleNameValue.Name = "lblRuleNameValue";
            this.lblRuleNameValue.Size = new System.Drawing.Size(63, 13);
            this.lblRuleNameValue.StyleController = this.lcResults;
            this.lblRuleNameValue.TabIndex = 5;
            this.lblRuleNameValue.Text = "<rule name>";
            // 
            // lblRuleName
            // 
            this.lblRuleName.Location = new System.Drawing.Point(12, 12);
            this.lblRuleName.Name = "lblRuleName";
            this.lblRuleName.Size = new System.Drawing.Size(100, 13);
            this.lblRuleName.StyleController = this.lcResults;
            this.lblRuleName.TabIndex = 4;
            this.lblRuleName.Text = "Rule name:";
            // 
            // lcgResults
            // 
            this.lcgResults.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.lcgResults.GroupBordersVisible = false;
            this.lcgResults.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.emptySpaceItem59,
            this.layoutControlItem1,
            this.layoutControlItem3,
            this.layoutControlItem4,
            this.layoutControlItem5,
            this.layoutControlItem6,
            this.layoutControlItem7,
            this.layoutControlItem8,
            this.layoutControlItem9,
            this.layoutControlItem10,
            this.layoutControlItem11,
            this.emptySpaceItem65,
            this.layoutControlItem12,
            this.layoutControlItem13,
            this.layoutControlItem14,
            this.layoutControlItem19,
            this.layoutControlItem20,
            this.layoutControlItem21,
            this.lciRuleNameValue,
            this.emptySpaceItem66,
            this.lcMessageValue,
            this.emptySpaceItem62,
            this.emptySpaceItem63});
            this.lcgResults.Name = "lcgResults";
            this.lcgResults.Size = new System.Drawing.Size(551, 185);
            this.lcgResults.TextVisible = false;
            // 
            // emptySpaceItem59
            // 
            this.emptySpaceItem59.AllowHotTrack = false;
            this.emptySpaceItem59.Location = new System.Drawing.Point(104, 0);
            this.emptySpaceItem59.MaxSize = new System.Drawing.Size(10, 164);
            this.emptySpaceItem59.MinSize = new System.Drawing.Size(10, 164);
            this.emptySpaceItem59.Name = "emptySpaceItem59";
            this.emptySpaceItem59.Size = new System.Drawing.Size(10, 165);
            this.emptySpaceItem59.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem59.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.lblRuleName;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.MaxSize = new System.Drawing.Size(104, 17);
            this.layoutControlItem1.MinSize = new System.Drawing.Size(104, 17);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(104, 17);
            this.layoutControlItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.lcObjectName;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 17);
            this.layoutControlItem3.MaxSize = new System.Drawing.Size(104, 17);
            this.layoutControlItem3.MinSize = new System.Drawing.Size(104, 17);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(104, 17);
            this.layoutControlItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.lblObjectType;
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 34);
            this.layoutControlItem4.MaxSize = new System.Drawing.Size(104, 17);
            this.layoutControlItem4.MinSize = new System.Drawing.Size(104, 17);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(104, 17);
            this.layoutControlItem4.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem4.TextVisible = false;
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.lblCategory;
            this.layoutControlItem5.Location = new System.Drawing.Point(0, 51);
            this.layoutControlItem5.MaxSize = new System.Drawing.Size(104, 17);
            this.layoutControlItem5.MinSize = new System.Drawing.Size(104, 17);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Size = new System.Drawing.Size(104, 17);
            this.layoutControlItem5.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem5.TextVisible = false;
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.lblResult;
            this.layoutControlItem6.Location = new System.Drawing.Point(0, 68);
            this.layoutControlItem6.MaxSize = new System.Drawing.Size(104, 17);
            this.layoutControlItem6.MinSize = new System.Drawing.Size(104, 17);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Size = new System.Drawing.Size(104, 17);
            this.layoutControlItem6.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem6.TextVisible = false;
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem7.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.layoutControlItem7.AppearanceItemCaption.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.layoutControlItem7.Control = this.lblMessage;
            this.layoutControlItem7.Location = new System.Drawing.Point(0, 85);
            this.layoutControlItem7.MaxSize = new System.Drawing.Size(104, 70);
            this.layoutControlItem7.MinSize = new System.Drawing.Size(104, 70);
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem7.Size = new System.Drawing.Size(104, 80);
            this.layoutControlItem7.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem7.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem7.TextVisible = false;
            // 
            // layoutControlItem8
            // 
            this.layoutControlItem8.Control = this.lblObjectNameValue;
            this.layoutControlItem8.Location = new System.Drawing.Point(114, 17);
            this.layoutControlItem8.Name = "layoutControlItem8";
            this.layoutControlItem8.Size = new System.Drawing.Size(115, 17);
            this.layoutControlItem8.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem8.TextVisible = false;
            // 
            // layoutControlItem9
            // 
            this.layoutControlItem9.Control = this.lblObjectTypeValue;
            this.layoutControlItem9.Location = new System.Drawing.Point(114, 34);
            this.layoutControlItem9.Name = "layoutControlItem9";
            this.layoutControlItem9.Size = new System.Drawing.Size(115, 17);
            this.layoutControlItem9.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem9.TextVisible = false;
            // 
            // layoutControlItem10
            // 
            this.layoutControlItem10.Control = this.lblCategoryValue;
            this.layoutControlItem10.Location = new System.Drawing.Point(114, 51);
            this.layoutControlItem10.Name = "layoutControlItem10";
            this.layoutControlItem10.Size = new System.Drawing.Size(115, 17);
            this.layoutControlItem10.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem10.TextVisible = false;
            // 
            // layoutControlItem11
            // 
            this.layoutControlItem11.Control = this.lblResultValue;
            this.layoutControlItem11.Location = new System.Drawing.Point(114, 68);
            this.layoutControlItem11.Name = "layoutControlItem11";
            this.layoutControlItem11.Size = new System.Drawing.Size(115, 17);
            this.layoutControlItem11.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem11.TextVisible = false;
            // 
            // emptySpaceItem65
            // 
            this.emptySpaceItem65.AllowHotTrack = false;
            this.emptySpaceItem65.Location = new System.Drawing.Point(333, 75);
            this.emptySpaceItem65.Name = "emptySpaceItem65";
            this.emptySpaceItem65.Size = new System.Drawing.Size(94, 10);
            this.emptySpaceItem65.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem12
            // 
            this.layoutControlItem12.Control = this.lblProcessedTime;
            this.layoutControlItem12.Location = new System.Drawing.Point(229, 0);
            this.layoutControlItem12.Name = "layoutControlItem12";
            this.layoutControlItem12.Size = new System.Drawing.Size(104, 17);
            this.layoutControlItem12.Text = "Processed time (ms):";
            this.layoutControlItem12.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem12.TextVisible = false;
            // 
            // layoutControlItem13
            // 
            this.layoutControlItem13.Control = this.lblServer;
            this.layoutControlItem13.Location = new System.Drawing.Point(229, 17);
            this.layoutControlItem13.Name = "layoutControlItem13";
            this.layoutControlItem13.Size = new System.Drawing.Size(104, 17);
            this.layoutControlItem13.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem13.TextVisible = false;
            // 
            // layoutControlItem14
            // 
            this.layoutControlItem14.Control = this.lblDb;
            this.layoutControlItem14.Location = new System.Drawing.Point(229, 34);
            this.layoutControlItem14.Name = "layoutControlItem14";
            this.layoutControlItem14.Size = new System.Drawing.Size(104, 17);
            this.layoutControlItem14.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem14.TextVisible = false;
            // 
            // layoutControlItem19
            // 
            this.layoutControlItem19.Control = this.lblProcessedTimeValue;
            this.layoutControlItem19.Location = new System.Drawing.Point(333, 0);
            this.layoutControlItem19.Name = "layoutControlItem19";
            this.layoutControlItem19.Size = new System.Drawing.Size(94, 17);
            this.layoutControlItem19.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem19.TextVisible = false;
            // 
            // layoutControlItem20
            // 
            this.layoutControlItem20.Control = this.lblServerValue;
            this.layoutControlItem20.Location = new System.Drawing.Point(333, 17);
            this.layoutControlItem20.Name = "layoutControlItem20";
            this.layoutControlItem20.Size = new System.Drawing.Size(94, 17);
            this.layoutControlItem20.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem20.TextVisible = false;
            // 
            // layoutControlItem21
            // 
            this.layoutControlItem21.Control = this.lblDatabaseValue;
            this.layoutControlItem21.Location = new System.Drawing.Point(333, 34);
            this.layoutControlItem21.Name = "layoutControlItem21";
            this.layoutControlItem21.Size = new System.Drawing.Size(94, 17);
            this.layoutControlItem21.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem21.TextVisible = false;
            // 
            // lciRuleNameValue
            // 
            this.lciRuleNameValue.Control = this.lblRuleNameValue;
            this.lciRuleNameValue.Location = new System.Drawing.Point(114, 0);
            this.lciRuleNameValue.Name = "lciRuleNameValue";
            this.lciRuleNameValue.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 50, 2, 2);
            this.lciRuleNameValue.Size = new System.Drawing.Size(115, 17);
            this.lciRuleNameValue.TextSize = new System.Drawing.Size(0, 0);
            this.lciRuleNameValue.TextVisible = false;
            // 
            // emptySpaceItem66
            // 
            this.emptySpaceItem66.AllowHotTrack = false;
            this.emptySpaceItem66.Location = new System.Drawing.Point(427, 0);
            this.emptySpaceItem66.MinSize = new System.Drawing.Size(104, 24);
            this.emptySpaceItem66.Name = "emptySpaceItem66";
            this.emptySpaceItem66.Size = new System.Drawing.Size(104, 85);
            this.emptySpaceItem66.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem66.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lcMessageValue
            // 
            this.lcMessageValue.Control = this.edtMessageValue;
            this.lcMessageValue.Location = new System.Drawing.Point(114, 85);
            this.lcMessageValue.Name = "lcMessageValue";
            this.lcMessageValue.Padding = new DevExpress.XtraLayout.Utils.Padding(-1, 2, 2, 2);
            this.lcMessageValue.Size = new System.Drawing.Size(417, 80);
            this.lcMessageValue.TextSize = new System.Drawing.Size(0, 0);
            this.lcMessageValue.TextVisible = false;
            // 
            // emptySpaceItem62
            // 
            this.emptySpaceItem62.AllowHotTrack = false;
            this.emptySpaceItem62.Location = new System.Drawing.Point(229, 51);
            this.emptySpaceItem62.Name = "emptySpaceItem62";
            this.emptySpaceItem62.Size = new System.Drawing.Size(104, 34);
            this.emptySpaceItem62.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem63
            // 
            this.emptySpaceItem63.AllowHotTrack = false;
            this.emptySpaceItem63.Location = new System.Drawing.Point(333, 51);
            this.emptySpaceItem63.Name = "emptySpaceItem63";
            this.emptySpaceItem63.Size = new System.Drawing.Size(94, 24);
            this.emptySpaceItem63.TextSize = new System.Drawing.Size(0, 0);
            // 
            // xtpDescription
            // 
            this.xtpDescription.Controls.Add(this.edtDescription);
            this.xtpDescription.Name = "xtpDescription";
            this.xtpDescription.Size = new System.Drawing.Size(538, 202);
            this.xtpDescription.Text = "Description";
            // 
            // edtDescription
            // 
            this.edtDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.edtDescription.Location = new System.Drawing.Point(0, 0);
            this.edtDescription.Name = "edtDescription";
            this.edtDescription.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.edtDescription.Size = new System.Drawing.Size(538, 202);
            this.edtDescription.TabIndex = 0;
            // 
            // xtpViolation
            // 
            this.xtpViolation.Controls.Add(this.lcVolation);
            this.xtpViolation.Name = "xtpViolation";
            this.xtpViolation.Size = new System.Drawing.Size(538, 202);
            this.xtpViolation.Text = "Violation";
            // 
            // lcVolation
            // 
            this.lcVolation.Controls.Add(this.edtVolationAdvice);
            this.lcVolation.Controls.Add(this.lblVolationAdvice);
            this.lcVolation.Controls.Add(this.lblVolationSeverityValue);
            this.lcVolation.Controls.Add(this.lblVolationSeverity);
            this.lcVolation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcVolation.Location = new System.Drawing.Point(0, 0);
            this.lcVolation.Name = "lcVolation";
            this.lcVolation.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1064, 187, 650, 400);
            this.lcVolation.Root = this.lcgVolation;
            this.lcVolation.Size = new System.Drawing.Size(538, 202);
            this.lcVolation.TabIndex = 0;
            this.lcVolation.Text = "layoutControl1";
            // 
            // edtVolationAdvice
            // 
            this.edtVolationAdvice.Location = new System.Drawing.Point(70, 29);
            this.edtVolationAdvice.Name = "edtVolationAdvice";
            this.edtVolationAdvice.Size = new System.Drawing.Size(456, 161);
            this.edtVolationAdvice.StyleController = this.lcVolation;
            this.edtVolationAdvice.TabIndex = 7;
            // 
            // lblVolationAdvice
            // 
            this.lblVolationAdvice.Location = new System.Drawing.Point(12, 29);
            this.lblVolationAdvice.Name = "lblVolationAdvice";
            this.lblVolationAdvice.Size = new System.Drawing.Size(36, 13);
            this.lblVolationAdvice.StyleController = this.lcVolation;
            this.lblVolationAdvice.TabIndex = 6;
            this.lblVolationAdvice.Text = "Advice:";
            // 
            // lblVolationSeverityValue
            // 
            this.lblVolationSeverityValue.Location = new System.Drawing.Point(70, 12);
            this.lblVolationSeverityValue.Name = "lblVolationSeverityValue";
            this.lblVolationSeverityValue.Size = new System.Drawing.Size(55, 13);
            this.lblVolationSeverityValue.StyleController = this.lcVolation;
            this.lblVolationSeverityValue.TabIndex = 5;
            this.lblVolationSeverityValue.Text = "<severity>";
            // 
            // lblVolationSeverity
            // 
            this.lblVolationSeverity.Location = new System.Drawing.Point(12, 12);
            this.lblVolationSeverity.Name = "lblVolationSeverity";
            this.lblVolationSeverity.Size = new System.Drawing.Size(44, 13);
            this.lblVolationSeverity.StyleController = this.lcVolation;
            this.lblVolationSeverity.TabIndex = 4;
            this.lblVolationSeverity.Text = "Severity:";
            // 
            // lcgVolation
            // 
            this.lcgVolation.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.lcgVolation.GroupBordersVisible = false;
            this.lcgVolation.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.emptySpaceItem60,
            this.layoutControlItem15,
            this.emptySpaceItem61,
            this.emptySpaceItem67,
            this.layoutControlItem27,
            this.layoutControlItem28,
            this.layoutControlItem29});
            this.lcgVolation.Name = "Root";
            this.lcgVolation.Size = new System.Drawing.Size(538, 202);
            this.lcgVolation.TextVisible = false;
            // 
            // emptySpaceItem60
            // 
            this.emptySpaceItem60.AllowHotTrack = false;
            this.emptySpaceItem60.Location = new System.Drawing.Point(0, 34);
            this.emptySpaceItem60.Name = "emptySpaceItem60";
            this.emptySpaceItem60.Size = new System.Drawing.Size(58, 148);
            this.emptySpaceItem60.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem15
            // 
            this.layoutControlItem15.Control = this.lblVolationSeverity;
            this.layoutControlItem15.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem15.Name = "layoutControlItem15";
            this.layoutControlItem15.Size = new System.Drawing.Size(48, 17);
            this.layoutControlItem15.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem15.TextVisible = false;
            // 
            // emptySpaceItem61
            // 
            this.emptySpaceItem61.AllowHotTrack = false;
            this.emptySpaceItem61.Location = new System.Drawing.Point(48, 0);
            this.emptySpaceItem61.Name = "emptySpaceItem61";
            this.emptySpaceItem61.Size = new System.Drawing.Size(10, 17);
            this.emptySpaceItem61.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem67
            // 
            this.emptySpaceItem67.AllowHotTrack = false;
            this.emptySpaceItem67.Location = new System.Drawing.Point(117, 0);
            this.emptySpaceItem67.Name = "emptySpaceItem67";
            this.emptySpaceItem67.Size = new System.Drawing.Size(401, 17);
            this.emptySpaceItem67.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem27
            // 
            this.layoutControlItem27.Control = this.lblVolationSeverityValue;
            this.layoutControlItem27.Location = new System.Drawing.Point(58, 0);
            this.layoutControlItem27.Name = "layoutControlItem27";
            this.layoutControlItem27.Size = new System.Drawing.Size(59, 17);
            this.layoutControlItem27.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem27.TextVisible = false;
            // 
            // layoutControlItem28
            // 
            this.layoutControlItem28.Control = this.lblVolationAdvice;
            this.layoutControlItem28.Location = new System.Drawing.Point(0, 17);
            this.layoutControlItem28.Name = "layoutControlItem28";
            this.layoutControlItem28.Size = new System.Drawing.Size(58, 17);
            this.layoutControlItem28.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem28.TextVisible = false;
            // 
            // layoutControlItem29
            // 
            this.layoutControlItem29.Control = this.edtVolationAdvice;
            this.layoutControlItem29.Location = new System.Drawing.Point(58, 17);
            this.layoutControlItem29.Name = "layoutControlItem29";
            this.layoutControlItem29.Size = new System.Drawing.Size(460, 165);
            this.layoutControlItem29.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem29.TextVisible = false;
            // 
            // xtpFixSQL
            // 
            this.xtpFixSQL.Controls.Add(this.EditFixSql);
            this.xtpFixSQL.Name = "xtpFixSQL";
            this.xtpFixSQL.Size = new System.Drawing.Size(538, 202);
            this.xtpFixSQL.Text = "Fix SQL";
            // 
            // EditFixSql
            // 
            this.EditFixSql.Dock = System.Windows.Forms.DockStyle.Fill;
            this.EditFixSql.Location = new System.Drawing.Point(0, 0);
            this.EditFixSql.Name = "EditFixSql";
            this.EditFixSql.Size = new System.Drawing.Size(538, 202);
            this.EditFixSql.TabIndex = 0;
            // 
            // xtpError
            // 
            this.xtpError.Controls.Add(this.edtError);
            this.xtpError.Name = "xtpError";
            this.xtpError.Size = new System.Drawing.Size(538, 202);
            this.xtpError.Text = "Error";
            // 
            // edtError
            // 
            this.edtError.Dock = System.Windows.Forms.DockStyle.Fill;
            this.edtError.Location = new System.Drawing.Point(0, 0);
            this.edtError.Name = "edtError";
            this.edtError.Size = new System.Drawing.Size(538, 202);
            this.edtError.TabIndex = 0;
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciSplitContainer});
            this.Root.Name = "Root";
            this.Root.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.Root.Size = new System.Drawing.Size(540, 481);
            this.Root.TextVisible = false;
            // 
            // lciSplitContainer
            // 
            this.lciSplitContainer.Control = this.splitContainer;
            this.lciSplitContainer.Location = new System.Drawing.Point(0, 0);
            this.lciSplitContainer.Name = "lciSplitContainer";
            this.lciSplitContainer.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lciSplitContainer.Size = new System.Drawing.Size(540, 481);
            this.lciSplitContainer.TextSize = new System.Drawing.Size(0, 0);
            this.lciSplitContainer.TextVisible = false;
            // 
            // layoutControlGroup3
            // 
            this.layoutControlGroup3.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup3.GroupBordersVisible = false;
            this.layoutControlGroup3.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.emptySpaceItem8,
            this.emptySpaceItem9,
            this.emptySpaceItem1,
            this.emptySpaceItem11,
            this.emptySpaceItem12,
            this.emptySpaceItem13,
            this.emptySpaceItem14,
            this.emptySpaceItem15,
            this.emptySpaceItem16,
            this.emptySpaceItem17,
            this.emptySpaceItem18,
            this.emptySpaceItem19,
            this.emptySpaceItem21,
            this.emptySpaceItem22,
            this.emptySpaceItem23,
            this.emptySpaceItem24,
            this.emptySpaceItem25,
            this.emptySpaceItem26,
            this.emptySpaceItem27,
            this.emptySpaceItem28,
            this.emptySpaceItem29,
            this.emptySpaceItem30,
            this.emptySpaceItem31,
            this.emptySpaceItem32,
            this.emptySpaceItem33,
            this.emptySpaceItem34,
            this.emptySpaceItem37,
            this.emptySpaceItem36,
            this.emptySpaceItem35});
            this.layoutControlGroup3.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup3.Name = "Root";
            this.layoutControlGroup3.Size = new System.Drawing.Size(660, 175);
            this.layoutControlGroup3.TextVisible = false;
            // 
            // emptySpaceItem8
            // 
            this.emptySpaceItem8.AllowHotTrack = false;
            this.emptySpaceItem8.Location = new System.Drawing.Point(0, 0);
            this.emptySpaceItem8.MaxSize = new System.Drawing.Size(32, 17);
            this.emptySpaceItem8.MinSize = new System.Drawing.Size(32, 17);
            this.emptySpaceItem8.Name = "emptySpaceItem8";
            this.emptySpaceItem8.Size = new System.Drawing.Size(69, 17);
            this.emptySpaceItem8.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem8.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem9
            // 
            this.emptySpaceItem9.AllowHotTrack = false;
            this.emptySpaceItem9.Location = new System.Drawing.Point(150, 0);
            this.emptySpaceItem9.MaxSize = new System.Drawing.Size(26, 175);
            this.emptySpaceItem9.MinSize = new System.Drawing.Size(26, 175);
            this.emptySpaceItem9.Name = "emptySpaceItem9";
            this.emptySpaceItem9.Size = new System.Drawing.Size(26, 175);
            this.emptySpaceItem9.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem9.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(69, 0);
            this.emptySpaceItem1.MaxSize = new System.Drawing.Size(61, 0);
            this.emptySpaceItem1.MinSize = new System.Drawing.Size(61, 10);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(81, 30);
            this.emptySpaceItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem11
            // 
            this.emptySpaceItem11.AllowHotTrack = false;
            this.emptySpaceItem11.Location = new System.Drawing.Point(0, 17);
            this.emptySpaceItem11.MaxSize = new System.Drawing.Size(21, 17);
            this.emptySpaceItem11.MinSize = new System.Drawing.Size(21, 17);
            this.emptySpaceItem11.Name = "emptySpaceItem11";
            this.emptySpaceItem11.Size = new System.Drawing.Size(69, 17);
            this.emptySpaceItem11.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem11.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem12
            // 
            this.emptySpaceItem12.AllowHotTrack = false;
            this.emptySpaceItem12.Location = new System.Drawing.Point(0, 34);
            this.emptySpaceItem12.MaxSize = new System.Drawing.Size(24, 17);
            this.emptySpaceItem12.MinSize = new System.Drawing.Size(24, 17);
            this.emptySpaceItem12.Name = "emptySpaceItem12";
            this.emptySpaceItem12.Size = new System.Drawing.Size(69, 17);
            this.emptySpaceItem12.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem12.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem13
            // 
            this.emptySpaceItem13.AllowHotTrack = false;
            this.emptySpaceItem13.Location = new System.Drawing.Point(0, 51);
            this.emptySpaceItem13.MaxSize = new System.Drawing.Size(38, 17);
            this.emptySpaceItem13.MinSize = new System.Drawing.Size(38, 17);
            this.emptySpaceItem13.Name = "emptySpaceItem13";
            this.emptySpaceItem13.Size = new System.Drawing.Size(69, 17);
            this.emptySpaceItem13.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem13.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem14
            // 
            this.emptySpaceItem14.AllowHotTrack = false;
            this.emptySpaceItem14.Location = new System.Drawing.Point(0, 68);
            this.emptySpaceItem14.MaxSize = new System.Drawing.Size(53, 17);
            this.emptySpaceItem14.MinSize = new System.Drawing.Size(53, 17);
            this.emptySpaceItem14.Name = "emptySpaceItem14";
            this.emptySpaceItem14.Size = new System.Drawing.Size(69, 17);
            this.emptySpaceItem14.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem14.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem15
            // 
            this.emptySpaceItem15.AllowHotTrack = false;
            this.emptySpaceItem15.Location = new System.Drawing.Point(69, 30);
            this.emptySpaceItem15.MaxSize = new System.Drawing.Size(49, 0);
            this.emptySpaceItem15.MinSize = new System.Drawing.Size(49, 10);
            this.emptySpaceItem15.Name = "emptySpaceItem15";
            this.emptySpaceItem15.Size = new System.Drawing.Size(81, 30);
            this.emptySpaceItem15.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem15.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem16
            // 
            this.emptySpaceItem16.AllowHotTrack = false;
            this.emptySpaceItem16.Location = new System.Drawing.Point(69, 60);
            this.emptySpaceItem16.MaxSize = new System.Drawing.Size(53, 0);
            this.emptySpaceItem16.MinSize = new System.Drawing.Size(53, 10);
            this.emptySpaceItem16.Name = "emptySpaceItem16";
            this.emptySpaceItem16.Size = new System.Drawing.Size(81, 30);
            this.emptySpaceItem16.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem16.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem17
            // 
            this.emptySpaceItem17.AllowHotTrack = false;
            this.emptySpaceItem17.Location = new System.Drawing.Point(69, 90);
            this.emptySpaceItem17.MaxSize = new System.Drawing.Size(65, 0);
            this.emptySpaceItem17.MinSize = new System.Drawing.Size(65, 10);
            this.emptySpaceItem17.Name = "emptySpaceItem17";
            this.emptySpaceItem17.Size = new System.Drawing.Size(81, 30);
            this.emptySpaceItem17.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem17.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem18
            // 
            this.emptySpaceItem18.AllowHotTrack = false;
            this.emptySpaceItem18.Location = new System.Drawing.Point(69, 120);
            this.emptySpaceItem18.MaxSize = new System.Drawing.Size(81, 0);
            this.emptySpaceItem18.MinSize = new System.Drawing.Size(81, 10);
            this.emptySpaceItem18.Name = "emptySpaceItem18";
            this.emptySpaceItem18.Size = new System.Drawing.Size(81, 55);
            this.emptySpaceItem18.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem18.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem19
            // 
            this.emptySpaceItem19.AllowHotTrack = false;
            this.emptySpaceItem19.Location = new System.Drawing.Point(10, 85);
            this.emptySpaceItem19.MaxSize = new System.Drawing.Size(59, 90);
            this.emptySpaceItem19.MinSize = new System.Drawing.Size(59, 90);
            this.emptySpaceItem19.Name = "emptySpaceItem19";
            this.emptySpaceItem19.Size = new System.Drawing.Size(59, 90);
            this.emptySpaceItem19.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem19.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem21
            // 
            this.emptySpaceItem21.AllowHotTrack = false;
            this.emptySpaceItem21.Location = new System.Drawing.Point(278, 0);
            this.emptySpaceItem21.MinSize = new System.Drawing.Size(104, 24);
            this.emptySpaceItem21.Name = "emptySpaceItem21";
            this.emptySpaceItem21.Size = new System.Drawing.Size(382, 175);
            this.emptySpaceItem21.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem21.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem22
            // 
            this.emptySpaceItem22.AllowHotTrack = false;
            this.emptySpaceItem22.Location = new System.Drawing.Point(176, 0);
            this.emptySpaceItem22.MaxSize = new System.Drawing.Size(24, 0);
            this.emptySpaceItem22.MinSize = new System.Drawing.Size(24, 10);
            this.emptySpaceItem22.Name = "emptySpaceItem22";
            this.emptySpaceItem22.Size = new System.Drawing.Size(102, 17);
            this.emptySpaceItem22.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem22.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem23
            // 
            this.emptySpaceItem23.AllowHotTrack = false;
            this.emptySpaceItem23.Location = new System.Drawing.Point(176, 17);
            this.emptySpaceItem23.MaxSize = new System.Drawing.Size(88, 0);
            this.emptySpaceItem23.MinSize = new System.Drawing.Size(88, 10);
            this.emptySpaceItem23.Name = "emptySpaceItem23";
            this.emptySpaceItem23.Size = new System.Drawing.Size(92, 16);
            this.emptySpaceItem23.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem23.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem24
            // 
            this.emptySpaceItem24.AllowHotTrack = false;
            this.emptySpaceItem24.Location = new System.Drawing.Point(176, 33);
            this.emptySpaceItem24.MaxSize = new System.Drawing.Size(74, 0);
            this.emptySpaceItem24.MinSize = new System.Drawing.Size(74, 10);
            this.emptySpaceItem24.Name = "emptySpaceItem24";
            this.emptySpaceItem24.Size = new System.Drawing.Size(92, 17);
            this.emptySpaceItem24.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem24.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem25
            // 
            this.emptySpaceItem25.AllowHotTrack = false;
            this.emptySpaceItem25.Location = new System.Drawing.Point(176, 50);
            this.emptySpaceItem25.MaxSize = new System.Drawing.Size(47, 0);
            this.emptySpaceItem25.MinSize = new System.Drawing.Size(47, 10);
            this.emptySpaceItem25.Name = "emptySpaceItem25";
            this.emptySpaceItem25.Size = new System.Drawing.Size(92, 50);
            this.emptySpaceItem25.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem25.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem26
            // 
            this.emptySpaceItem26.AllowHotTrack = false;
            this.emptySpaceItem26.Location = new System.Drawing.Point(176, 100);
            this.emptySpaceItem26.MaxSize = new System.Drawing.Size(61, 0);
            this.emptySpaceItem26.MinSize = new System.Drawing.Size(61, 10);
            this.emptySpaceItem26.Name = "emptySpaceItem26";
            this.emptySpaceItem26.Size = new System.Drawing.Size(92, 17);
            this.emptySpaceItem26.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem26.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem27
            // 
            this.emptySpaceItem27.AllowHotTrack = false;
            this.emptySpaceItem27.Location = new System.Drawing.Point(176, 117);
            this.emptySpaceItem27.MaxSize = new System.Drawing.Size(58, 0);
            this.emptySpaceItem27.MinSize = new System.Drawing.Size(58, 10);
            this.emptySpaceItem27.Name = "emptySpaceItem27";
            this.emptySpaceItem27.Size = new System.Drawing.Size(92, 28);
            this.emptySpaceItem27.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem27.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem28
            // 
            this.emptySpaceItem28.AllowHotTrack = false;
            this.emptySpaceItem28.Location = new System.Drawing.Point(176, 145);
            this.emptySpaceItem28.MaxSize = new System.Drawing.Size(92, 0);
            this.emptySpaceItem28.MinSize = new System.Drawing.Size(92, 10);
            this.emptySpaceItem28.Name = "emptySpaceItem28";
            this.emptySpaceItem28.Size = new System.Drawing.Size(92, 30);
            this.emptySpaceItem28.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem28.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem29
            // 
            this.emptySpaceItem29.AllowHotTrack = false;
            this.emptySpaceItem29.Location = new System.Drawing.Point(268, 17);
            this.emptySpaceItem29.Name = "emptySpaceItem29";
            this.emptySpaceItem29.Size = new System.Drawing.Size(10, 16);
            this.emptySpaceItem29.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem30
            // 
            this.emptySpaceItem30.AllowHotTrack = false;
            this.emptySpaceItem30.Location = new System.Drawing.Point(268, 33);
            this.emptySpaceItem30.Name = "emptySpaceItem30";
            this.emptySpaceItem30.Size = new System.Drawing.Size(10, 17);
            this.emptySpaceItem30.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem31
            // 
            this.emptySpaceItem31.AllowHotTrack = false;
            this.emptySpaceItem31.Location = new System.Drawing.Point(268, 50);
            this.emptySpaceItem31.Name = "emptySpaceItem31";
            this.emptySpaceItem31.Size = new System.Drawing.Size(10, 50);
            this.emptySpaceItem31.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem32
            // 
            this.emptySpaceItem32.AllowHotTrack = false;
            this.emptySpaceItem32.Location = new System.Drawing.Point(268, 100);
            this.emptySpaceItem32.Name = "emptySpaceItem32";
            this.emptySpaceItem32.Size = new System.Drawing.Size(10, 17);
            this.emptySpaceItem32.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem33
            // 
            this.emptySpaceItem33.AllowHotTrack = false;
            this.emptySpaceItem33.Location = new System.Drawing.Point(268, 117);
            this.emptySpaceItem33.Name = "emptySpaceItem33";
            this.emptySpaceItem33.Size = new System.Drawing.Size(10, 28);
            this.emptySpaceItem33.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem34
            // 
            this.emptySpaceItem34.AllowHotTrack = false;
            this.emptySpaceItem34.Location = new System.Drawing.Point(268, 145);
            this.emptySpaceItem34.Name = "emptySpaceItem34";
            this.emptySpaceItem34.Size = new System.Drawing.Size(10, 10);
            this.emptySpaceItem34.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem37
            // 
            this.emptySpaceItem37.AllowHotTrack = false;
            this.emptySpaceItem37.Location = new System.Drawing.Point(0, 85);
            this.emptySpaceItem37.Name = "emptySpaceItem37";
            this.emptySpaceItem37.Size = new System.Drawing.Size(10, 90);
            this.emptySpaceItem37.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem36
            // 
            this.emptySpaceItem36.AllowHotTrack = false;
            this.emptySpaceItem36.Location = new System.Drawing.Point(268, 165);
            this.emptySpaceItem36.Name = "emptySpaceItem36";
            this.emptySpaceItem36.Size = new System.Drawing.Size(10, 10);
            this.emptySpaceItem36.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem35
            // 
            this.emptySpaceItem35.AllowHotTrack = false;
            this.emptySpaceItem35.Location = new System.Drawing.Point(268, 155);
            this.emptySpaceItem35.Name = "emptySpaceItem35";
            this.emptySpaceItem35.Size = new System.Drawing.Size(10, 10);
            this.emptySpaceItem35.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.emptySpaceItem2,
            this.emptySpaceItem3,
            this.emptySpaceItem4,
            this.emptySpaceItem5,
            this.emptySpaceItem6,
            this.emptySpaceItem7,
            this.emptySpaceItem10,
            this.emptySpaceItem20,
            this.emptySpaceItem38,
            this.emptySpaceItem39,
            this.emptySpaceItem40,
            this.emptySpaceItem41,
            this.emptySpaceItem42,
            this.emptySpaceItem43,
            this.emptySpaceItem44,
            this.emptySpaceItem45,
            this.emptySpaceItem46,
            this.emptySpaceItem47,
            this.emptySpaceItem48,
            this.emptySpaceItem49,
            this.emptySpaceItem50,
            this.emptySpaceItem51,
            this.emptySpaceItem52,
            this.emptySpaceItem53,
            this.emptySpaceItem54,
            this.emptySpaceItem55,
            this.emptySpaceItem56,
            this.emptySpaceItem57,
            this.emptySpaceItem58});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Size = new System.Drawing.Size(660, 175);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(0, 0);
            this.emptySpaceItem2.MaxSize = new System.Drawing.Size(32, 17);
            this.emptySpaceItem2.MinSize = new System.Drawing.Size(32, 17);
            this.emptySpaceItem2.Name = "emptySpaceItem8";
            this.emptySpaceItem2.Size = new System.Drawing.Size(69, 17);
            this.emptySpaceItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.Location = new System.Drawing.Point(150, 0);
            this.emptySpaceItem3.MaxSize = new System.Drawing.Size(26, 175);
            this.emptySpaceItem3.MinSize = new System.Drawing.Size(26, 175);
            this.emptySpaceItem3.Name = "emptySpaceItem9";
            this.emptySpaceItem3.Size = new System.Drawing.Size(26, 175);
            this.emptySpaceItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem4
            // 
            this.emptySpaceItem4.AllowHotTrack = false;
            this.emptySpaceItem4.Location = new System.Drawing.Point(69, 0);
            this.emptySpaceItem4.MaxSize = new System.Drawing.Size(61, 0);
            this.emptySpaceItem4.MinSize = new System.Drawing.Size(61, 10);
            this.emptySpaceItem4.Name = "emptySpaceItem1";
            this.emptySpaceItem4.Size = new System.Drawing.Size(81, 30);
            this.emptySpaceItem4.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem5
            // 
            this.emptySpaceItem5.AllowHotTrack = false;
            this.emptySpaceItem5.Location = new System.Drawing.Point(0, 17);
            this.emptySpaceItem5.MaxSize = new System.Drawing.Size(21, 17);
            this.emptySpaceItem5.MinSize = new System.Drawing.Size(21, 17);
            this.emptySpaceItem5.Name = "emptySpaceItem11";
            this.emptySpaceItem5.Size = new System.Drawing.Size(69, 17);
            this.emptySpaceItem5.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem5.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem6
            // 
            this.emptySpaceItem6.AllowHotTrack = false;
            this.emptySpaceItem6.Location = new System.Drawing.Point(0, 34);
            this.emptySpaceItem6.MaxSize = new System.Drawing.Size(24, 17);
            this.emptySpaceItem6.MinSize = new System.Drawing.Size(24, 17);
            this.emptySpaceItem6.Name = "emptySpaceItem12";
            this.emptySpaceItem6.Size = new System.Drawing.Size(69, 17);
            this.emptySpaceItem6.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem6.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem7
            // 
            this.emptySpaceItem7.AllowHotTrack = false;
            this.emptySpaceItem7.Location = new System.Drawing.Point(0, 51);
            this.emptySpaceItem7.MaxSize = new System.Drawing.Size(38, 17);
            this.emptySpaceItem7.MinSize = new System.Drawing.Size(38, 17);
            this.emptySpaceItem7.Name = "emptySpaceItem13";
            this.emptySpaceItem7.Size = new System.Drawing.Size(69, 17);
            this.emptySpaceItem7.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem7.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem10
            // 
            this.emptySpaceItem10.AllowHotTrack = false;
            this.emptySpaceItem10.Location = new System.Drawing.Point(0, 68);
            this.emptySpaceItem10.MaxSize = new System.Drawing.Size(53, 17);
            this.emptySpaceItem10.MinSize = new System.Drawing.Size(53, 17);
            this.emptySpaceItem10.Name = "emptySpaceItem14";
            this.emptySpaceItem10.Size = new System.Drawing.Size(69, 17);
            this.emptySpaceItem10.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem10.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem20
            // 
            this.emptySpaceItem20.AllowHotTrack = false;
            this.emptySpaceItem20.Location = new System.Drawing.Point(69, 30);
            this.emptySpaceItem20.MaxSize = new System.Drawing.Size(49, 0);
            this.emptySpaceItem20.MinSize = new System.Drawing.Size(49, 10);
            this.emptySpaceItem20.Name = "emptySpaceItem15";
            this.emptySpaceItem20.Size = new System.Drawing.Size(81, 30);
            this.emptySpaceItem20.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem20.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem38
            // 
            this.emptySpaceItem38.AllowHotTrack = false;
            this.emptySpaceItem38.Location = new System.Drawing.Point(69, 60);
            this.emptySpaceItem38.MaxSize = new System.Drawing.Size(53, 0);
            this.emptySpaceItem38.MinSize = new System.Drawing.Size(53, 10);
            this.emptySpaceItem38.Name = "emptySpaceItem16";
            this.emptySpaceItem38.Size = new System.Drawing.Size(81, 30);
            this.emptySpaceItem38.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem38.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem39
            // 
            this.emptySpaceItem39.AllowHotTrack = false;
            this.emptySpaceItem39.Location = new System.Drawing.Point(69, 90);
            this.emptySpaceItem39.MaxSize = new System.Drawing.Size(65, 0);
            this.emptySpaceItem39.MinSize = new System.Drawing.Size(65, 10);
            this.emptySpaceItem39.Name = "emptySpaceItem17";
            this.emptySpaceItem39.Size = new System.Drawing.Size(81, 30);
            this.emptySpaceItem39.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem39.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem40
            // 
            this.emptySpaceItem40.AllowHotTrack = false;
            this.emptySpaceItem40.Location = new System.Drawing.Point(69, 120);
            this.emptySpaceItem40.MaxSize = new System.Drawing.Size(81, 0);
            this.emptySpaceItem40.MinSize = new System.Drawing.Size(81, 10);
            this.emptySpaceItem40.Name = "emptySpaceItem18";
            this.emptySpaceItem40.Size = new System.Drawing.Size(81, 55);
            this.emptySpaceItem40.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem40.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem41
            // 
            this.emptySpaceItem41.AllowHotTrack = false;
            this.emptySpaceItem41.Location = new System.Drawing.Point(10, 85);
            this.emptySpaceItem41.MaxSize = new System.Drawing.Size(59, 90);
            this.emptySpaceItem41.MinSize = new System.Drawing.Size(59, 90);
            this.emptySpaceItem41.Name = "emptySpaceItem19";
            this.emptySpaceItem41.Size = new System.Drawing.Size(59, 90);
            this.emptySpaceItem41.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem41.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem42
            // 
            this.emptySpaceItem42.AllowHotTrack = false;
            this.emptySpaceItem42.Location = new System.Drawing.Point(278, 0);
            this.emptySpaceItem42.MinSize = new System.Drawing.Size(104, 24);
            this.emptySpaceItem42.Name = "emptySpaceItem21";
            this.emptySpaceItem42.Size = new System.Drawing.Size(382, 175);
            this.emptySpaceItem42.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem42.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem43
            // 
            this.emptySpaceItem43.AllowHotTrack = false;
            this.emptySpaceItem43.Location = new System.Drawing.Point(176, 0);
            this.emptySpaceItem43.MaxSize = new System.Drawing.Size(24, 0);
            this.emptySpaceItem43.MinSize = new System.Drawing.Size(24, 10);
            this.emptySpaceItem43.Name = "emptySpaceItem22";
            this.emptySpaceItem43.Size = new System.Drawing.Size(102, 17);
            this.emptySpaceItem43.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem43.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem44
            // 
            this.emptySpaceItem44.AllowHotTrack = false;
            this.emptySpaceItem44.Location = new System.Drawing.Point(176, 17);
            this.emptySpaceItem44.MaxSize = new System.Drawing.Size(88, 0);
            this.emptySpaceItem44.MinSize = new System.Drawing.Size(88, 10);
            this.emptySpaceItem44.Name = "emptySpaceItem23";
            this.emptySpaceItem44.Size = new System.Drawing.Size(92, 16);
            this.emptySpaceItem44.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem44.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem45
            // 
            this.emptySpaceItem45.AllowHotTrack = false;
            this.emptySpaceItem45.Location = new System.Drawing.Point(176, 33);
            this.emptySpaceItem45.MaxSize = new System.Drawing.Size(74, 0);
            this.emptySpaceItem45.MinSize = new System.Drawing.Size(74, 10);
            this.emptySpaceItem45.Name = "emptySpaceItem24";
            this.emptySpaceItem45.Size = new System.Drawing.Size(92, 17);
            this.emptySpaceItem45.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem45.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem46
            // 
            this.emptySpaceItem46.AllowHotTrack = false;
            this.emptySpaceItem46.Location = new System.Drawing.Point(176, 50);
            this.emptySpaceItem46.MaxSize = new System.Drawing.Size(47, 0);
            this.emptySpaceItem46.MinSize = new System.Drawing.Size(47, 10);
            this.emptySpaceItem46.Name = "emptySpaceItem25";
            this.emptySpaceItem46.Size = new System.Drawing.Size(92, 50);
            this.emptySpaceItem46.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem46.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem47
            // 
            this.emptySpaceItem47.AllowHotTrack = false;
            this.emptySpaceItem47.Location = new System.Drawing.Point(176, 100);
            this.emptySpaceItem47.MaxSize = new System.Drawing.Size(61, 0);
            this.emptySpaceItem47.MinSize = new System.Drawing.Size(61, 10);
            this.emptySpaceItem47.Name = "emptySpaceItem26";
            this.emptySpaceItem47.Size = new System.Drawing.Size(92, 17);
            this.emptySpaceItem47.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem47.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem48
            // 
            this.emptySpaceItem48.AllowHotTrack = false;
            this.emptySpaceItem48.Location = new System.Drawing.Point(176, 117);
            this.emptySpaceItem48.MaxSize = new System.Drawing.Size(58, 0);
            this.emptySpaceItem48.MinSize = new System.Drawing.Size(58, 10);
            this.emptySpaceItem48.Name = "emptySpaceItem27";
            this.emptySpaceItem48.Size = new System.Drawing.Size(92, 28);
            this.emptySpaceItem48.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem48.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem49
            // 
            this.emptySpaceItem49.AllowHotTrack = false;
            this.emptySpaceItem49.Location = new System.Drawing.Point(176, 145);
            this.emptySpaceItem49.MaxSize = new System.Drawing.Size(92, 0);
            this.emptySpaceItem49.MinSize = new System.Drawing.Size(92, 10);
            this.emptySpaceItem49.Name = "emptySpaceItem28";
            this.emptySpaceItem49.Size = new System.Drawing.Size(92, 30);
            this.emptySpaceItem49.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem49.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem50
            // 
            this.emptySpaceItem50.AllowHotTrack = false;
            this.emptySpaceItem50.Location = new System.Drawing.Point(268, 17);
            this.emptySpaceItem50.Name = "emptySpaceItem29";
            this.emptySpaceItem50.Size = new System.Drawing.Size(10, 16);
            this.emptySpaceItem50.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem51
            // 
            this.emptySpaceItem51.AllowHotTrack = false;
            this.emptySpaceItem51.Location = new System.Drawing.Point(268, 33);
            this.emptySpaceItem51.Name = "emptySpaceItem30";
            this.emptySpaceItem51.Size = new System.Drawing.Size(10, 17);
            this.emptySpaceItem51.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem52
            // 
            this.emptySpaceItem52.AllowHotTrack = false;
            this.emptySpaceItem52.Location = new System.Drawing.Point(268, 50);
            this.emptySpaceItem52.Name = "emptySpaceItem31";
            this.emptySpaceItem52.Size = new System.Drawing.Size(10, 50);
            this.emptySpaceItem52.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem53
            // 
            this.emptySpaceItem53.AllowHotTrack = false;
            this.emptySpaceItem53.Location = new System.Drawing.Point(268, 100);
            this.emptySpaceItem53.Name = "emptySpaceItem32";
            this.emptySpaceItem53.Size = new System.Drawing.Size(10, 17);
            this.emptySpaceItem53.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem54
            // 
            this.emptySpaceItem54.AllowHotTrack = false;
            this.emptySpaceItem54.Location = new System.Drawing.Point(268, 117);
            this.emptySpaceItem54.Name = "emptySpaceItem33";
            this.emptySpaceItem54.Size = new System.Drawing.Size(10, 28);
            this.emptySpaceItem54.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem55
            // 
            this.emptySpaceItem55.AllowHotTrack = false;
            this.emptySpaceItem55.Location = new System.Drawing.Point(268, 145);
            this.emptySpaceItem55.Name = "emptySpaceItem34";
            this.emptySpaceItem55.Size = new System.Drawing.Size(10, 10);
            this.emptySpaceItem55.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem56
            // 
            this.emptySpaceItem56.AllowHotTrack = false;
            this.emptySpaceItem56.Location = new System.Drawing.Point(0, 85);
            this.emptySpaceItem56.Name = "emptySpaceItem37";
            this.emptySpaceItem56.Size = new System.Drawing.Size(10, 90);
            this.emptySpaceItem56.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem57
            // 
            this.emptySpaceItem57.AllowHotTrack = false;
            this.emptySpaceItem57.Location = new System.Drawing.Point(268, 165);
            this.emptySpaceItem57.Name = "emptySpaceItem36";
            this.emptySpaceItem57.Size = new System.Drawing.Size(10, 10);
            this.emptySpaceItem57.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem58
            // 
            this.emptySpaceItem58.AllowHotTrack = false;
            this.emptySpaceItem58.Location = new System.Drawing.Point(268, 155);
            this.emptySpaceItem58.Name = "emptySpaceItem35";
            this.emptySpaceItem58.Size = new System.Drawing.Size(10, 10);
            this.emptySpaceItem58.TextSize = new System.Drawing.Size(0, 0);
            // 
            // HealthControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lcRoot);
            this.Name = "HealthControl";
            this.Size = new System.Drawing.Size(540, 481);
            ((System.ComponentModel.ISupportInitialize)(this.lcRoot)).EndInit();
            this.lcRoot.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcResults)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvResults)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.xtpResult.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lcResults)).EndInit();
            this.lcResults.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edtMessageValue.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgResults)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem59)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem65)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem19)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem20)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem21)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciRuleNameValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem66)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcMessageValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem62)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem63)).EndInit();
            this.xtpDescription.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edtDescription.Properties)).EndInit();
            this.xtpViolation.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lcVolation)).EndInit();
            this.lcVolation.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edtVolationAdvice.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgVolation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem60)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem61)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem67)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem27)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem28)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem29)).EndInit();
            this.xtpFixSQL.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.EditFixSql.Properties)).EndInit();
            this.xtpError.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edtError.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSplitContainer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem18)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem19)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem21)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem22)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem23)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem24)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem25)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem26)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem27)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem28)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem29)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem30)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem31)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem32)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem33)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem34)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem37)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem36)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem35)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem20)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem38)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem39)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem40)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem41)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem42)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem43)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem44)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem45)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem46)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem47)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem48)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem49)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem50)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem51)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem52)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem53)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem54)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem55)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem56)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem57)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem58)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraLayout.LayoutControl lcRoot;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraEditors.SplitContainerControl splitContainer;
        private DevExpress.XtraLayout.LayoutControlItem lciSplitContainer;
        private DevExpress.XtraTab.XtraTabControl tabControl;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup3;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem8;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem9;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem11;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem12;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem13;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem14;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem15;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem16;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem17;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem18;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem19;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem21;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem22;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem23;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem24;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem25;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem26;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem27;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem28;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem29;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem30;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem31;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem32;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem33;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem34;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem37;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem36;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem35;
        private DevExpress.XtraTab.XtraTabPage xtpResult;
        private DevExpress.XtraTab.XtraTabPage xtpDescription;
        private DevExpress.XtraTab.XtraTabPage xtpViolation;
        private DevExpress.XtraTab.XtraTabPage xtpFixSQL;
        private DevExpress.XtraTab.XtraTabPage xtpError;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem5;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem6;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem7;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem10;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem20;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem38;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem39;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem40;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem41;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem42;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem43;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem44;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem45;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem46;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem47;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem48;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem49;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem50;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem51;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem52;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem53;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem54;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem55;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem56;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem57;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem58;
        private DevExpress.XtraGrid.GridControl gcResults;
        private DevExpress.XtraGrid.Views.Grid.GridView gvResults;
        private DevExpress.XtraGrid.Columns.GridColumn gcName;
        private DevExpress.XtraGrid.Columns.GridColumn gcSeverity;
        private DevExpress.XtraGrid.Columns.GridColumn gcDescription;
        private DevExpress.XtraGrid.Columns.GridColumn gcResult;
        private DevExpress.XtraLayout.LayoutControl lcResults;
        private DevExpress.XtraLayout.LayoutControlGroup lcgResults;
        private DevExpress.XtraEditors.LabelControl lblDatabaseValue;
        private DevExpress.XtraEditors.LabelControl lblServerValue;
        private DevExpress.XtraEditors.LabelControl lblProcessedTimeValue;
        private DevExpress.XtraEditors.LabelControl lblDb;
        private DevExpress.XtraEditors.LabelControl lblServer;
        private DevExpress.XtraEditors.LabelControl lblProcessedTime;
        private DevExpress.XtraEditors.LabelControl lblResultValue;
        private DevExpress.XtraEditors.LabelControl lblCategoryValue;
        private DevExpress.XtraEditors.LabelControl lblObjectTypeValue;
        private DevExpress.XtraEditors.LabelControl lblObjectNameValue;
        private DevExpress.XtraEditors.LabelControl lblMessage;
        private DevExpress.XtraEditors.LabelControl lblResult;
        private DevExpress.XtraEditors.LabelControl lblCategory;
        private DevExpress.XtraEditors.LabelControl lblObjectType;
        private DevExpress.XtraEditors.LabelControl lcObjectName;
        private DevExpress.XtraEditors.LabelControl lblRuleNameValue;
        private DevExpress.XtraEditors.LabelControl lblRuleName;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem59;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem lciRuleNameValue;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem11;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem65;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem12;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem13;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem14;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem19;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem20;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem21;
        private DevExpress.XtraEditors.MemoEdit edtDescription;
        private DevExpress.XtraLayout.LayoutControl lcVolation;
        private DevExpress.XtraLayout.LayoutControlGroup lcgVolation;
        private DevExpress.XtraEditors.LabelControl lblVolationAdvice;
        private DevExpress.XtraEditors.LabelControl lblVolationSeverityValue;
        private DevExpress.XtraEditors.LabelControl lblVolationSeverity;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem60;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem15;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem61;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem67;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem27;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem28;
        private DevExpress.XtraEditors.MemoEdit edtVolationAdvice;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem29;
        private DevExpress.XtraEditors.MemoEdit edtError;
        private DevExpress.XtraGrid.Columns.GridColumn gcGategory;
        private DevExpress.XtraGrid.Columns.GridColumn colServer;
        private DevExpress.XtraGrid.Columns.GridColumn colDateChecked;
        private DevExpress.XtraGrid.Columns.GridColumn colIgnored;
        private DevExpress.XtraEditors.MemoEdit EditFixSql;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem66;
        private DevExpress.XtraEditors.MemoEdit edtMessageValue;
        private DevExpress.XtraLayout.LayoutControlItem lcMessageValue;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem62;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem63;
    }
}
