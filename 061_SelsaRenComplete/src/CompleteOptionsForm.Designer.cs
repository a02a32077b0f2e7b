#region ReSharper warnings
// ReSharper disable ArrangeThisQualifier
// ReSharper disable CheckNamespace
// ReSharper disable PartialMethodWithSinglePart
// ReSharper disable UseNameofExpression
// ReSharper disable PublicConstructorInAbstractClass
// ReSharper disable ImplicitlyCapturedClosure
// ReSharper disable FieldCanBeMadeReadOnly.Local
// ReSharper disable InconsistentNaming
// ReSharper disable RedundantNameQualifier
// ReSharper disable RedundantOverridenMember
#endregion

using SelsaRen.Common.Formatting.UI.Controls;
using SelsaRen.Common.Metro;
using Janus.Windows.EditControls;
using Janus.Windows.GridEX;
using Janus.Windows.UI.Tab;
using SelsaRen.Complete.Autocomplete;
namespace SelsaRen.Complete
{
    /// <summary>
    /// Form that is used to edit formattting options
    /// </summary>
    [System.CLSCompliant(false)]
    public partial class CompleteOptionsForm
        : SelsaRen.Common.Metro.MetroForm
    {
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.btnDefaults = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnImport = new System.Windows.Forms.Button();
            this.btnExport = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.contextMenuAliases = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.contextMenuAliasesRemove = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuTabColoring = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.contextMenuTabColoringRemove = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuAlerts = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.contextMenuAlertsAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuAlertsEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuAlertsRemove = new System.Windows.Forms.ToolStripMenuItem();
            this.bindingSourceAliases = new System.Windows.Forms.BindingSource(this.components);
            this.dataSet1 = new System.Data.DataSet();
            this.globalAliases = new System.Data.DataTable();
            this.dataColumnServerAliases = new System.Data.DataColumn();
            this.dataColumndbAliases = new System.Data.DataColumn();
            this.dataColumnObjectAliases = new System.Data.DataColumn();
            this.dataColumnAliasAliases = new System.Data.DataColumn();
            this.cache = new System.Data.DataTable();
            this.server = new System.Data.DataColumn();
            this.database = new System.Data.DataColumn();
            this.dataColumn1 = new System.Data.DataColumn();
            this.snippet = new System.Data.DataTable();
            this.dataColumnNameSnippet = new System.Data.DataColumn();
            this.dataColumnDescriptionSnippet = new System.Data.DataColumn();
            this.dataColumnTextSnippet = new System.Data.DataColumn();
            this.globalColoring = new System.Data.DataTable();
            this.dataColumnServerColoring = new System.Data.DataColumn();
            this.dataColumnDatabaseColoring = new System.Data.DataColumn();
            this.dataColumnEnvironmentColoring = new System.Data.DataColumn();
            this.dataColumnColorColoring = new System.Data.DataColumn();
            this.globalEnvironments = new System.Data.DataTable();
            this.dataColumnEnvironmentName = new System.Data.DataColumn();
            this.dataColumnColor = new System.Data.DataColumn();
            this.alert = new System.Data.DataTable();
            this.dataColumnNameAlert = new System.Data.DataColumn();
            this.dataColumnDescriptionAlert = new System.Data.DataColumn();
            this.dataColumn2 = new System.Data.DataColumn();
            this.contextMenuCache = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.contextCacheRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.contextCacheUnload = new System.Windows.Forms.ToolStripMenuItem();
            this.bindingSourceCache = new System.Windows.Forms.BindingSource(this.components);
            this.bindingSourceSnippets = new System.Windows.Forms.BindingSource(this.components);
            this.snippetDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.descriptionDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.textDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.serverDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.databaseDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.objectCountDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.serverDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataBaseDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.objectDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.aliasDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tooltipFormattingOptions = new System.Windows.Forms.ToolTip(this.components);
            this.errorProviderEmptyFields = new System.Windows.Forms.ErrorProvider(this.components);
            this.tblLayPnlButtons = new System.Windows.Forms.TableLayoutPanel();
            this.tblLayPnlCommandBar = new System.Windows.Forms.TableLayoutPanel();
            this.mbtAlerts = new SelsaRen.Common.Metro.AxMetroButton();
            this.mbtCrud = new SelsaRen.Common.Metro.AxMetroButton();
            this.tlpCrud = new System.Windows.Forms.TableLayoutPanel();
            this.mbtSelect = new SelsaRen.Common.Metro.AxMetroButton();
            this.mbtInsert = new SelsaRen.Common.Metro.AxMetroButton();
            this.mbtUpdate = new SelsaRen.Common.Metro.AxMetroButton();
            this.mbtDelete = new SelsaRen.Common.Metro.AxMetroButton();
            this.mbtTabNavigation = new SelsaRen.Common.Metro.AxMetroButton();
            this.mbtExecutedQueries = new SelsaRen.Common.Metro.AxMetroButton();
            this.mbtShortcuts = new SelsaRen.Common.Metro.AxMetroButton();
            this.mbtSnippets = new SelsaRen.Common.Metro.AxMetroButton();
            this.mbtSchemaCache = new SelsaRen.Common.Metro.AxMetroButton();
            this.mbtAliases = new SelsaRen.Common.Metro.AxMetroButton();
            this.mbtHints = new SelsaRen.Common.Metro.AxMetroButton();
            this.btnInserts = new SelsaRen.Common.Metro.AxMetroButton();
            this.mbtGeneral = new SelsaRen.Common.Metro.AxMetroButton();
            this.mbtTabColoring = new SelsaRen.Common.Metro.AxMetroButton();
            this.uiCheckBox1 = new Janus.Windows.EditControls.UICheckBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.contextMenuSnippets = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.contextSnippetsSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.contextSnippetsCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.bindingSourceColoring = new System.Windows.Forms.BindingSource(this.components);
            this.bindingSourceAlerts = new System.Windows.Forms.BindingSource(this.components);
            this.tabsFormattingOptions = new SelsaRen.Common.Formatting.UI.Controls.TablessControl();
            this.tabGeneral = new System.Windows.Forms.TabPage();
            this.pgGeneral = new SelsaRen.Complete.Tabs.General();
            this.tabSelect = new System.Windows.Forms.TabPage();
            this.pgSelect = new SelsaRen.Complete.Tabs.Crud();
            this.tabInsert = new System.Windows.Forms.TabPage();
            this.pgInsert = new SelsaRen.Complete.Tabs.Crud();
            this.tabUpdate = new System.Windows.Forms.TabPage();
            this.pgUpdate = new SelsaRen.Complete.Tabs.Crud();
            this.tabDelete = new System.Windows.Forms.TabPage();
            this.pgDelete = new SelsaRen.Complete.Tabs.Crud();
            this.tabInserts = new System.Windows.Forms.TabPage();
            this.pgInserts = new SelsaRen.Complete.Tabs.Inserts();
            this.tabHints = new System.Windows.Forms.TabPage();
            this.panelComments = new System.Windows.Forms.Panel();
            this.pgHints = new SelsaRen.Complete.Tabs.Hints();
            this.tabAliases = new System.Windows.Forms.TabPage();
            this.tlpAlias = new System.Windows.Forms.TableLayoutPanel();
            this.labelServerAliases = new System.Windows.Forms.Label();
            this.labelDbAliases = new System.Windows.Forms.Label();
            this.lblObjectNameAlias = new System.Windows.Forms.Label();
            this.lblAliasName = new System.Windows.Forms.Label();
            this.dataGridAliases = new Janus.Windows.GridEX.GridEX();
            this.cbServerAliases = new Janus.Windows.EditControls.UIComboBox();
            this.cbDbAliases = new Janus.Windows.EditControls.UIComboBox();
            this.txtBoxObjectName = new Janus.Windows.GridEX.EditControls.EditBox();
            this.txtBoxAliasName = new Janus.Windows.GridEX.EditControls.EditBox();
            this.btnSave = new SelsaRen.Common.Metro.AxMetroButton();
            this.btnRemove = new SelsaRen.Common.Metro.AxMetroButton();
            this.btnAdd = new SelsaRen.Common.Metro.AxMetroButton();
            this.tabSchemaCache = new System.Windows.Forms.TabPage();
            this.tlpSchema = new System.Windows.Forms.TableLayoutPanel();
            this.dataGridCache = new Janus.Windows.GridEX.GridEX();
            this.btnUnload = new SelsaRen.Common.Metro.AxMetroButton();
            this.cbServerCache = new Janus.Windows.EditControls.UIComboBox();
            this.lblSrvSchemaCache = new System.Windows.Forms.Label();
            this.btnRefresh = new SelsaRen.Common.Metro.AxMetroButton();
            this.tabSnippets = new System.Windows.Forms.TabPage();
            this.splSnippets = new System.Windows.Forms.SplitContainer();
            this.tlpSnippetsUp = new System.Windows.Forms.TableLayoutPanel();
            this.axMetroButton3 = new SelsaRen.Common.Metro.AxMetroButton();
            this.axMetroButton2 = new SelsaRen.Common.Metro.AxMetroButton();
            this.dataGridSnippets = new Janus.Windows.GridEX.GridEX();
            this.axMetroButton1 = new SelsaRen.Common.Metro.AxMetroButton();
            this.axMetroButton5 = new SelsaRen.Common.Metro.AxMetroButton();
            this.axMetroButton4 = new SelsaRen.Common.Metro.AxMetroButton();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lblLines = new System.Windows.Forms.Label();
            this.lblLineCount = new System.Windows.Forms.Label();
            this.lblLinesCount = new System.Windows.Forms.Label();
            this.lblLine = new System.Windows.Forms.Label();
            this.textBoxSnippetText = new ActiproSoftware.SyntaxEditor.SyntaxEditor();
            this.tabShortcuts = new System.Windows.Forms.TabPage();
            this.pnlShortcuts = new System.Windows.Forms.Panel();
            this.tlpShortcuts = new System.Windows.Forms.TableLayoutPanel();
            this.chkEnableAutoComplete = new Janus.Windows.EditControls.UICheckBox();
            this.txtEnableAutoComplete = new Janus.Windows.GridEX.EditControls.EditBox();
            this.chkEnableAutoRep = new Janus.Windows.EditControls.UICheckBox();
            this.txtEnableAutoRep = new Janus.Windows.GridEX.EditControls.EditBox();
            this.chkCodeStructure = new Janus.Windows.EditControls.UICheckBox();
            this.txtCodeStructure = new Janus.Windows.GridEX.EditControls.EditBox();
            this.chkCreateSnippet = new Janus.Windows.EditControls.UICheckBox();
            this.txtCreateSnippet = new Janus.Windows.GridEX.EditControls.EditBox();
            this.chkExecutedQueries = new Janus.Windows.EditControls.UICheckBox();
            this.txtExecutedQueries = new Janus.Windows.GridEX.EditControls.EditBox();
            this.chkGoToObject = new Janus.Windows.EditControls.UICheckBox();
            this.txtGoToObject = new Janus.Windows.GridEX.EditControls.EditBox();
            this.chkInsertSnippet = new Janus.Windows.EditControls.UICheckBox();
            this.txtInsertSnippet = new Janus.Windows.GridEX.EditControls.EditBox();
            this.chkManageAutoRep = new Janus.Windows.EditControls.UICheckBox();
            this.txtManageAutoRep = new Janus.Windows.GridEX.EditControls.EditBox();
            this.chkManageSnippets = new Janus.Windows.EditControls.UICheckBox();
            this.txtManageSnippets = new Janus.Windows.GridEX.EditControls.EditBox();
            this.chkRefreshCache = new Janus.Windows.EditControls.UICheckBox();
            this.txtRefreshCache = new Janus.Windows.GridEX.EditControls.EditBox();
            this.btnResetSsmsToDefaultShortcuts = new System.Windows.Forms.Button();
            this.txtTestMode = new Janus.Windows.GridEX.EditControls.EditBox();
            this.chkTabNavigation = new Janus.Windows.EditControls.UICheckBox();
            this.chkTestMode = new Janus.Windows.EditControls.UICheckBox();
            this.chkSearchResultsGrid = new Janus.Windows.EditControls.UICheckBox();
            this.txtTabNavigation = new Janus.Windows.GridEX.EditControls.EditBox();
            this.txtSearchResultsGrid = new Janus.Windows.GridEX.EditControls.EditBox();
            this.tabExecutedQueries = new System.Windows.Forms.TabPage();
            this.cbDefaultPeriod = new SelsaRen.Common.Formatting.UI.Controls.AxLabelComboBox();
            this.numericMaxNumOfLines = new SelsaRen.Common.Formatting.UI.Controls.AxLabelIntUpDown();
            this.txtExecutedQueriesLogFolder = new SelsaRen.Common.Formatting.UI.Controls.AxOpenBox();
            this.checkLogExecQueries = new SelsaRen.Common.Formatting.UI.Controls.AxCheckBox();
            this.pnlExecQueries = new System.Windows.Forms.Panel();
            this.tabTabNavigation = new System.Windows.Forms.TabPage();
            this.axRdBtnRestoreLastSession = new System.Windows.Forms.RadioButton();
            this.axRdBtnRestorePredefinedTabs = new System.Windows.Forms.RadioButton();
            this.chkRestoreWorkspaceOnStartup = new SelsaRen.Common.Formatting.UI.Controls.AxCheckBox();
            this.chkSaveBlankQueries = new SelsaRen.Common.Formatting.UI.Controls.AxCheckBox();
            this.chkRecoverSessionAfterCrash = new SelsaRen.Common.Formatting.UI.Controls.AxCheckBox();
            this.numericRecentTabsPeriod = new SelsaRen.Common.Formatting.UI.Controls.AxLabelIntUpDown();
            this.numericTabStoringTimeInterval = new SelsaRen.Common.Formatting.UI.Controls.AxLabelIntUpDown();
            this.txtTabNavigationLogFolder = new SelsaRen.Common.Formatting.UI.Controls.AxOpenBox();
            this.checkEnableTabNavigation = new SelsaRen.Common.Formatting.UI.Controls.AxCheckBox();
            this.pnlTabNav = new System.Windows.Forms.Panel();
            this.tabTabColoring = new System.Windows.Forms.TabPage();
            this.tlpColoringSets = new System.Windows.Forms.TableLayoutPanel();
            this.btnSaveColoring = new SelsaRen.Common.Metro.AxMetroButton();
            this.labelServersColoring = new System.Windows.Forms.Label();
            this.labelDatabasesColoring = new System.Windows.Forms.Label();
            this.labelEnvironmentColoring = new System.Windows.Forms.Label();
            this.dataGridColoring = new Janus.Windows.GridEX.GridEX();
            this.btnAddColoring = new SelsaRen.Common.Metro.AxMetroButton();
            this.btnDeleteColoring = new SelsaRen.Common.Metro.AxMetroButton();
            this.cbServersColoring = new Janus.Windows.EditControls.UIComboBox();
            this.cbDatabasesColoring = new Janus.Windows.EditControls.UIComboBox();
            this.cbEnvironmentColoring = new Janus.Windows.EditControls.UIComboBox();
            this.btnEditEnvironmentColoring = new SelsaRen.Common.Metro.AxMetroButton();
            this.tabAlert = new System.Windows.Forms.TabPage();
            this.tlpAlertsUp = new System.Windows.Forms.TableLayoutPanel();
            this.btnAlertsDelete = new SelsaRen.Common.Metro.AxMetroButton();
            this.btnAlertsEdit = new SelsaRen.Common.Metro.AxMetroButton();
            this.dataGridAlerts = new Janus.Windows.GridEX.GridEX();
            this.btnAlertsNew = new SelsaRen.Common.Metro.AxMetroButton();
            this.btnAlertsExport = new SelsaRen.Common.Metro.AxMetroButton();
            this.btnAlertsImport = new SelsaRen.Common.Metro.AxMetroButton();
            this.usrBottomBar.SuspendLayout();
            this.contextMenuAliases.SuspendLayout();
            this.contextMenuTabColoring.SuspendLayout();
            this.contextMenuAlerts.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceAliases)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.globalAliases)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cache)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.snippet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.globalColoring)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.globalEnvironments)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.alert)).BeginInit();
            this.contextMenuCache.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceCache)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceSnippets)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderEmptyFields)).BeginInit();
            this.tblLayPnlButtons.SuspendLayout();
            this.tblLayPnlCommandBar.SuspendLayout();
            this.tlpCrud.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.contextMenuSnippets.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceColoring)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceAlerts)).BeginInit();
            this.tabsFormattingOptions.SuspendLayout();
            this.tabGeneral.SuspendLayout();
            this.tabSelect.SuspendLayout();
            this.tabInsert.SuspendLayout();
            this.tabUpdate.SuspendLayout();
            this.tabDelete.SuspendLayout();
            this.tabInserts.SuspendLayout();
            this.tabHints.SuspendLayout();
            this.panelComments.SuspendLayout();
            this.tabAliases.SuspendLayout();
            this.tlpAlias.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridAliases)).BeginInit();
            this.tabSchemaCache.SuspendLayout();
            this.tlpSchema.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridCache)).BeginInit();
            this.tabSnippets.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splSnippets)).BeginInit();
            this.splSnippets.Panel1.SuspendLayout();
            this.splSnippets.Panel2.SuspendLayout();
            this.splSnippets.SuspendLayout();
            this.tlpSnippetsUp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridSnippets)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.tabShortcuts.SuspendLayout();
            this.pnlShortcuts.SuspendLayout();
            this.tlpShortcuts.SuspendLayout();
            this.tabExecutedQueries.SuspendLayout();
            this.tabTabNavigation.SuspendLayout();
            this.tabTabColoring.SuspendLayout();
            this.tlpColoringSets.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridColoring)).BeginInit();
            this.tabAlert.SuspendLayout();
            this.tlpAlertsUp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridAlerts)).BeginInit();
            this.SuspendLayout();
            // 
            // usrBottomBar
            // 
            this.usrBottomBar.AutoSize = true;
            this.usrBottomBar.Controls.Add(this.tblLayPnlButtons);
            this.usrBottomBar.Location = new System.Drawing.Point(1, 583);
            this.usrBottomBar.Size = new System.Drawing.Size(798, 41);
            // 
            // btnDefaults
            // 
            this.btnDefaults.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDefaults.BackColor = System.Drawing.Color.White;
            this.btnDefaults.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(171)))), ((int)(((byte)(171)))), ((int)(((byte)(171)))));
            this.btnDefaults.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.btnDefaults.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(223)))), ((int)(((byte)(223)))));
            this.btnDefaults.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDefaults.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.btnDefaults.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.btnDefaults.Location = new System.Drawing.Point(3, 3);
            this.btnDefaults.MinimumSize = new System.Drawing.Size(56, 25);
            this.btnDefaults.Name = "btnDefaults";
            this.btnDefaults.Size = new System.Drawing.Size(75, 25);
            this.btnDefaults.TabIndex = 602;
            this.btnDefaults.Text = "Defaults";
            this.btnDefaults.UseVisualStyleBackColor = false;
            this.btnDefaults.Click += new System.EventHandler(this.ButtonDefaultsClick);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.BackColor = System.Drawing.Color.White;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(171)))), ((int)(((byte)(171)))), ((int)(((byte)(171)))));
            this.btnCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(223)))), ((int)(((byte)(223)))));
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.btnCancel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.btnCancel.Location = new System.Drawing.Point(700, 3);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 606;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            // 
            // btnImport
            // 
            this.btnImport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnImport.BackColor = System.Drawing.Color.White;
            this.btnImport.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(171)))), ((int)(((byte)(171)))), ((int)(((byte)(171)))));
            this.btnImport.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.btnImport.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(223)))), ((int)(((byte)(223)))));
            this.btnImport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnImport.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.btnImport.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.btnImport.Location = new System.Drawing.Point(84, 3);
            this.btnImport.MinimumSize = new System.Drawing.Size(75, 25);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(75, 25);
            this.btnImport.TabIndex = 603;
            this.btnImport.Text = "Import...";
            this.btnImport.UseVisualStyleBackColor = false;
            this.btnImport.Click += new System.EventHandler(this.ButtonImportClick);
            // 
            // btnExport
            // 
            this.btnExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnExport.BackColor = System.Drawing.Color.White;
            this.btnExport.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(171)))), ((int)(((byte)(171)))), ((int)(((byte)(171)))));
            this.btnExport.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.btnExport.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(223)))), ((int)(((byte)(223)))));
            this.btnExport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExport.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.btnExport.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.btnExport.Location = new System.Drawing.Point(165, 3);
            this.btnExport.MinimumSize = new System.Drawing.Size(75, 25);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(75, 25);
            this.btnExport.TabIndex = 604;
            this.btnExport.Text = "Export...";
            this.btnExport.UseVisualStyleBackColor = false;
            this.btnExport.Click += new System.EventHandler(this.ButtonExportClick);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.BackColor = System.Drawing.Color.White;
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(171)))), ((int)(((byte)(171)))), ((int)(((byte)(171)))));
            this.btnOK.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.btnOK.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(223)))), ((int)(((byte)(223)))));
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOK.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.btnOK.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.btnOK.Location = new System.Drawing.Point(619, 3);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 25);
            this.btnOK.TabIndex = 605;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = false;
            // 
            // contextMenuAliases
            // 
            this.contextMenuAliases.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contextMenuAliasesRemove});
            this.contextMenuAliases.Name = "contextMenuAliases";
            this.contextMenuAliases.Size = new System.Drawing.Size(108, 26);
            this.contextMenuAliases.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.ContextMenuAliasesItemClicked);
            // 
            // contextMenuAliasesRemove
            // 
            this.contextMenuAliasesRemove.Name = "contextMenuAliasesRemove";
            this.contextMenuAliasesRemove.Size = new System.Drawing.Size(107, 22);
            this.contextMenuAliasesRemove.Text = "Delete";
            // 
            // contextMenuTabColoring
            // 
            this.contextMenuTabColoring.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contextMenuTabColoringRemove});
            this.contextMenuTabColoring.Name = "contextMenuTabColoring";
            this.contextMenuTabColoring.Size = new System.Drawing.Size(108, 26);
            this.contextMenuTabColoring.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.ContextMenuTabColoringItemClicked);
            // 
            // contextMenuTabColoringRemove
            // 
            this.contextMenuTabColoringRemove.Name = "contextMenuTabColoringRemove";
            this.contextMenuTabColoringRemove.Size = new System.Drawing.Size(107, 22);
            this.contextMenuTabColoringRemove.Text = "Delete";
            // 
            // contextMenuAlerts
            // 
            this.contextMenuAlerts.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contextMenuAlertsAdd,
            this.contextMenuAlertsEdit,
            this.contextMenuAlertsRemove});
            this.contextMenuAlerts.Name = "contextMenuAlerts";
            this.contextMenuAlerts.Size = new System.Drawing.Size(108, 70);
            this.contextMenuAlerts.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.ContextMenuAlertsItemClicked);
            // 
            // contextMenuAlertsAdd
            // 
            this.contextMenuAlertsAdd.Name = "contextMenuAlertsAdd";
            this.contextMenuAlertsAdd.Size = new System.Drawing.Size(107, 22);
            this.contextMenuAlertsAdd.Text = "New...";
            // 
            // contextMenuAlertsEdit
            // 
            this.contextMenuAlertsEdit.Name = "contextMenuAlertsEdit";
            this.contextMenuAlertsEdit.Size = new System.Drawing.Size(107, 22);
            this.contextMenuAlertsEdit.Text = "Edit...";
            // 
            // contextMenuAlertsRemove
            // 
            this.contextMenuAlertsRemove.Name = "contextMenuAlertsRemove";
            this.contextMenuAlertsRemove.Size = new System.Drawing.Size(107, 22);
            this.contextMenuAlertsRemove.Text = "Delete";
            // 
            // bindingSourceAliases
            // 
            this.bindingSourceAliases.DataMember = "GlobalAliases";
            this.bindingSourceAliases.DataSource = this.dataSet1;
            // 
            // dataSet1
            // 
            this.dataSet1.DataSetName = "NewDataSet";
            this.dataSet1.Tables.AddRange(new System.Data.DataTable[] {
            this.globalAliases,
            this.cache,
            this.snippet,
            this.globalColoring,
            this.globalEnvironments,
            this.alert});
            // 
            // GlobalAliases
            // 
            this.globalAliases.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumnServerAliases,
            this.dataColumndbAliases,
            this.dataColumnObjectAliases,
            this.dataColumnAliasAliases});
            this.globalAliases.TableName = "GlobalAliases";
            // 
            // dataColumnServerAliases
            // 
            this.dataColumnServerAliases.ColumnName = "Server";
            this.dataColumnServerAliases.DefaultValue = "";
            // 
            // dataColumndbAliases
            // 
            this.dataColumndbAliases.ColumnName = "DataBase";
            this.dataColumndbAliases.DefaultValue = "";
            // 
            // dataColumnObjectAliases
            // 
            this.dataColumnObjectAliases.Caption = "Object Reference";
            this.dataColumnObjectAliases.ColumnName = "Object";
            this.dataColumnObjectAliases.DefaultValue = "";
            // 
            // dataColumnAliasAliases
            // 
            this.dataColumnAliasAliases.ColumnName = "Alias";
            this.dataColumnAliasAliases.DefaultValue = "";
            // 
            // Cache
            // 
            this.cache.Columns.AddRange(new System.Data.DataColumn[] {
            this.server,
            this.database,
            this.dataColumn1});
            this.cache.TableName = "Cache";
            // 
            // server
            // 
            this.server.ColumnName = "Server";
            this.server.DefaultValue = "";
            // 
            // database
            // 
            this.database.ColumnName = "Database";
            this.database.DefaultValue = "";
            // 
            // dataColumn1
            // 
            this.dataColumn1.Caption = "Number of Objects";
            this.dataColumn1.ColumnName = "ObjectCount";
            this.dataColumn1.DefaultValue = "";
            // 
            // Snippet
            // 
            this.snippet.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumnNameSnippet,
            this.dataColumnDescriptionSnippet,
            this.dataColumnTextSnippet});
            this.snippet.TableName = "Snippet";
            // 
            // dataColumnNameSnippet
            // 
            this.dataColumnNameSnippet.ColumnName = "Snippet";
            // 
            // dataColumnDescriptionSnippet
            // 
            this.dataColumnDescriptionSnippet.ColumnName = "Description";
            // 
            // dataColumnTextSnippet
            // 
            this.dataColumnTextSnippet.ColumnName = "Text";
            // 
            // globalColoring
            // 
            this.globalColoring.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumnServerColoring,
            this.dataColumnDatabaseColoring,
            this.dataColumnEnvironmentColoring,
            this.dataColumnColorColoring});
            this.globalColoring.TableName = "GlobalColoring";
            // 
            // dataColumnServerColoring
            // 
            this.dataColumnServerColoring.ColumnName = "Server";
            // 
            // dataColumnDatabaseColoring
            // 
            this.dataColumnDatabaseColoring.ColumnName = "Database";
            // 
            // dataColumnEnvironmentColoring
            // 
            this.dataColumnEnvironmentColoring.ColumnName = "Environment";
            // 
            // dataColumnColorColoring
            // 
            this.dataColumnColorColoring.ColumnName = "Color";
            this.dataColumnColorColoring.DataType = typeof(int);
            // 
            // globalEnvironments
            // 
            this.globalEnvironments.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumnEnvironmentName,
            this.dataColumnColor});
            this.globalEnvironments.TableName = "GlobalEnvironments";
            // 
            // dataColumnEnvironmentName
            // 
            this.dataColumnEnvironmentName.ColumnName = "Name";
            // 
            // dataColumnColor
            // 
            this.dataColumnColor.ColumnName = "Color";
            this.dataColumnColor.DataType = typeof(int);
            // 
            // Alert
            // 
            this.alert.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumnNameAlert,
            this.dataColumnDescriptionAlert,
            this.dataColumn2});
            this.alert.TableName = "Alert";
            // 
            // dataColumnNameAlert
            // 
            this.dataColumnNameAlert.Caption = "Alert";
            this.dataColumnNameAlert.ColumnName = "Alert";
            // 
            // dataColumnDescriptionAlert
            // 
            this.dataColumnDescriptionAlert.Caption = "Description";
            this.dataColumnDescriptionAlert.ColumnName = "Description";
            // 
            // dataColumn2
            // 
            this.dataColumn2.Caption = "Enabled";
            this.dataColumn2.ColumnName = "Enabled";
            this.dataColumn2.DataType = typeof(bool);
            // 
            // contextMenuCache
            // 
            this.contextMenuCache.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contextCacheRefresh,
            this.contextCacheUnload});
            this.contextMenuCache.Name = "contextMenuCache";
            this.contextMenuCache.Size = new System.Drawing.Size(107, 48);
            this.contextMenuCache.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.ContextMenuCacheItemClicked);
            // 
            // contextCacheRefresh
            // 
            this.contextCacheRefresh.BackColor = System.Drawing.Color.Transparent;
            this.contextCacheRefresh.ForeColor = System.Drawing.SystemColors.ControlText;
            this.contextCacheRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.contextCacheRefresh.Name = "contextCacheRefresh";
            this.contextCacheRefresh.ShowShortcutKeys = false;
            this.contextCacheRefresh.Size = new System.Drawing.Size(106, 22);
            this.contextCacheRefresh.Text = "Refresh";
            // 
            // contextCacheUnload
            // 
            this.contextCacheUnload.Name = "contextCacheUnload";
            this.contextCacheUnload.ShowShortcutKeys = false;
            this.contextCacheUnload.Size = new System.Drawing.Size(106, 22);
            this.contextCacheUnload.Text = "Clear";
            // 
            // bindingSourceCache
            // 
            this.bindingSourceCache.DataMember = "Cache";
            this.bindingSourceCache.DataSource = this.dataSet1;
            // 
            // bindingSourceSnippets
            // 
            this.bindingSourceSnippets.DataMember = "Snippet";
            this.bindingSourceSnippets.DataSource = this.dataSet1;
            // 
            // snippetDataGridViewTextBoxColumn
            // 
            this.snippetDataGridViewTextBoxColumn.DataPropertyName = "Snippet";
            this.snippetDataGridViewTextBoxColumn.FillWeight = 50.76142F;
            this.snippetDataGridViewTextBoxColumn.HeaderText = "Snippet";
            this.snippetDataGridViewTextBoxColumn.Name = "snippetDataGridViewTextBoxColumn";
            this.snippetDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // descriptionDataGridViewTextBoxColumn
            // 
            this.descriptionDataGridViewTextBoxColumn.DataPropertyName = "Description";
            this.descriptionDataGridViewTextBoxColumn.FillWeight = 149.2386F;
            this.descriptionDataGridViewTextBoxColumn.HeaderText = "Description";
            this.descriptionDataGridViewTextBoxColumn.Name = "descriptionDataGridViewTextBoxColumn";
            this.descriptionDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // textDataGridViewTextBoxColumn
            // 
            this.textDataGridViewTextBoxColumn.DataPropertyName = "Text";
            this.textDataGridViewTextBoxColumn.HeaderText = "Text";
            this.textDataGridViewTextBoxColumn.Name = "textDataGridViewTextBoxColumn";
            this.textDataGridViewTextBoxColumn.ReadOnly = true;
            this.textDataGridViewTextBoxColumn.Visible = false;
            // 
            // serverDataGridViewTextBoxColumn1
            // 
            this.serverDataGridViewTextBoxColumn1.DataPropertyName = "Server";
            this.serverDataGridViewTextBoxColumn1.HeaderText = "Server";
            this.serverDataGridViewTextBoxColumn1.Name = "serverDataGridViewTextBoxColumn1";
            this.serverDataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            // databaseDataGridViewTextBoxColumn1
            // 
            this.databaseDataGridViewTextBoxColumn1.DataPropertyName = "Database";
            this.databaseDataGridViewTextBoxColumn1.HeaderText = "Database";
            this.databaseDataGridViewTextBoxColumn1.Name = "databaseDataGridViewTextBoxColumn1";
            this.databaseDataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            // objectCountDataGridViewTextBoxColumn
            // 
            this.objectCountDataGridViewTextBoxColumn.DataPropertyName = "ObjectCount";
            this.objectCountDataGridViewTextBoxColumn.HeaderText = "Objects";
            this.objectCountDataGridViewTextBoxColumn.Name = "objectCountDataGridViewTextBoxColumn";
            this.objectCountDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // serverDataGridViewTextBoxColumn
            // 
            this.serverDataGridViewTextBoxColumn.DataPropertyName = "Server";
            this.serverDataGridViewTextBoxColumn.HeaderText = "Server";
            this.serverDataGridViewTextBoxColumn.Name = "serverDataGridViewTextBoxColumn";
            // 
            // dataBaseDataGridViewTextBoxColumn
            // 
            this.dataBaseDataGridViewTextBoxColumn.DataPropertyName = "DataBase";
            this.dataBaseDataGridViewTextBoxColumn.HeaderText = "Database";
            this.dataBaseDataGridViewTextBoxColumn.Name = "dataBaseDataGridViewTextBoxColumn";
            // 
            // objectDataGridViewTextBoxColumn
            // 
            this.objectDataGridViewTextBoxColumn.DataPropertyName = "Object";
            this.objectDataGridViewTextBoxColumn.HeaderText = "Object Reference";
            this.objectDataGridViewTextBoxColumn.Name = "objectDataGridViewTextBoxColumn";
            // 
            // aliasDataGridViewTextBoxColumn
            // 
            this.aliasDataGridViewTextBoxColumn.DataPropertyName = "Alias";
            this.aliasDataGridViewTextBoxColumn.HeaderText = "Alias";
            this.aliasDataGridViewTextBoxColumn.Name = "aliasDataGridViewTextBoxColumn";
            // 
            // tooltipFormattingOptions
            // 
            this.tooltipFormattingOptions.BackColor = System.Drawing.Color.White;
            // 
            // errorProviderEmptyFields
            // 
            this.errorProviderEmptyFields.ContainerControl = this;
            // 
            // tblLayPnlButtons
            // 
            this.tblLayPnlButtons.AutoSize = true;
            this.tblLayPnlButtons.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tblLayPnlButtons.ColumnCount = 6;
            this.tblLayPnlButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tblLayPnlButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tblLayPnlButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tblLayPnlButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblLayPnlButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tblLayPnlButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tblLayPnlButtons.Controls.Add(this.btnDefaults, 0, 0);
            this.tblLayPnlButtons.Controls.Add(this.btnExport, 3, 0);
            this.tblLayPnlButtons.Controls.Add(this.btnImport, 2, 0);
            this.tblLayPnlButtons.Controls.Add(this.btnCancel, 5, 0);
            this.tblLayPnlButtons.Controls.Add(this.btnOK, 4, 0);
            this.tblLayPnlButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblLayPnlButtons.Location = new System.Drawing.Point(10, 5);
            this.tblLayPnlButtons.Name = "tblLayPnlButtons";
            this.tblLayPnlButtons.RowCount = 1;
            this.tblLayPnlButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblLayPnlButtons.Size = new System.Drawing.Size(778, 31);
            this.tblLayPnlButtons.TabIndex = 0;
            // 
            // tblLayPnlCommandBar
            // 
            this.tblLayPnlCommandBar.ColumnCount = 2;
            this.tblLayPnlCommandBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 6F));
            this.tblLayPnlCommandBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblLayPnlCommandBar.Controls.Add(this.mbtAlerts, 1, 10);
            this.tblLayPnlCommandBar.Controls.Add(this.mbtCrud, 1, 1);
            this.tblLayPnlCommandBar.Controls.Add(this.tlpCrud, 1, 2);
            this.tblLayPnlCommandBar.Controls.Add(this.mbtTabNavigation, 1, 11);
            this.tblLayPnlCommandBar.Controls.Add(this.mbtExecutedQueries, 1, 9);
            this.tblLayPnlCommandBar.Controls.Add(this.mbtShortcuts, 1, 8);
            this.tblLayPnlCommandBar.Controls.Add(this.mbtSnippets, 1, 7);
            this.tblLayPnlCommandBar.Controls.Add(this.mbtSchemaCache, 1, 6);
            this.tblLayPnlCommandBar.Controls.Add(this.mbtAliases, 1, 5);
            this.tblLayPnlCommandBar.Controls.Add(this.mbtHints, 1, 4);
            this.tblLayPnlCommandBar.Controls.Add(this.btnInserts, 1, 3);
            this.tblLayPnlCommandBar.Controls.Add(this.mbtGeneral, 1, 0);
            this.tblLayPnlCommandBar.Controls.Add(this.mbtTabColoring, 1, 12);
            this.tblLayPnlCommandBar.Dock = System.Windows.Forms.DockStyle.Left;
            this.tblLayPnlCommandBar.Location = new System.Drawing.Point(1, 48);
            this.tblLayPnlCommandBar.Name = "tblLayPnlCommandBar";
            this.tblLayPnlCommandBar.RowCount = 15;
            this.tblLayPnlCommandBar.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblLayPnlCommandBar.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblLayPnlCommandBar.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblLayPnlCommandBar.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblLayPnlCommandBar.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblLayPnlCommandBar.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblLayPnlCommandBar.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblLayPnlCommandBar.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblLayPnlCommandBar.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblLayPnlCommandBar.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblLayPnlCommandBar.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblLayPnlCommandBar.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblLayPnlCommandBar.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblLayPnlCommandBar.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblLayPnlCommandBar.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tblLayPnlCommandBar.Size = new System.Drawing.Size(169, 535);
            this.tblLayPnlCommandBar.TabIndex = 446;
            // 
            // mbtAlerts
            // 
            this.mbtAlerts.AutoSize = false;
            this.mbtAlerts.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.mbtAlerts.BackColor = System.Drawing.Color.Transparent;
            this.mbtAlerts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mbtAlerts.Location = new System.Drawing.Point(12, 429);
            this.mbtAlerts.Margin = new System.Windows.Forms.Padding(6, 0, 0, 0);
            this.mbtAlerts.Name = "mbtAlerts";
            this.mbtAlerts.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.mbtAlerts.ShowImage = true;
            this.mbtAlerts.Size = new System.Drawing.Size(157, 33);
            this.mbtAlerts.TabIndex = 12;
            this.mbtAlerts.Tag = "Alerts";
            this.mbtAlerts.Text = "Execution alerts";
            this.mbtAlerts.ToolTip = null;
            this.mbtAlerts.Click += new System.EventHandler(this.MbtGeneralClick);
            // 
            // mbtCrud
            // 
            this.mbtCrud.AutoSize = false;
            this.mbtCrud.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.mbtCrud.BackColor = System.Drawing.Color.Transparent;
            this.mbtCrud.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mbtCrud.Location = new System.Drawing.Point(12, 33);
            this.mbtCrud.Margin = new System.Windows.Forms.Padding(6, 0, 0, 0);
            this.mbtCrud.Name = "mbtCrud";
            this.mbtCrud.Padding = new System.Windows.Forms.Padding(18, 0, 0, 0);
            this.mbtCrud.ReducedSpacing = true;
            this.mbtCrud.ShowImage = true;
            this.mbtCrud.Size = new System.Drawing.Size(157, 33);
            this.mbtCrud.TabIndex = 1;
            this.mbtCrud.Tag = "Crud";
            this.mbtCrud.Text = "CRUD";
            this.mbtCrud.ToolTip = null;
            this.mbtCrud.Click += new System.EventHandler(this.MbtGeneralClick);
            // 
            // tlpCrud
            // 
            this.tlpCrud.AutoSize = true;
            this.tlpCrud.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpCrud.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 143F));
            this.tlpCrud.Controls.Add(this.mbtSelect, 1, 0);
            this.tlpCrud.Controls.Add(this.mbtInsert, 1, 1);
            this.tlpCrud.Controls.Add(this.mbtUpdate, 1, 2);
            this.tlpCrud.Controls.Add(this.mbtDelete, 1, 3);
            this.tlpCrud.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpCrud.Location = new System.Drawing.Point(6, 66);
            this.tlpCrud.Margin = new System.Windows.Forms.Padding(0);
            this.tlpCrud.Name = "tlpCrud";
            this.tlpCrud.RowCount = 3;
            this.tlpCrud.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpCrud.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpCrud.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpCrud.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpCrud.Size = new System.Drawing.Size(163, 132);
            this.tlpCrud.TabIndex = 2;
            this.tlpCrud.Visible = false;
            // 
            // mbtSelect
            // 
            this.mbtSelect.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.mbtSelect.BackColor = System.Drawing.Color.Transparent;
            this.mbtSelect.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mbtSelect.Location = new System.Drawing.Point(20, 0);
            this.mbtSelect.MinimumSize = new System.Drawing.Size(106, 33);
            this.mbtSelect.Name = "mbtSelect";
            this.mbtSelect.ShowImage = true;
            this.mbtSelect.Size = new System.Drawing.Size(143, 33);
            this.mbtSelect.TabIndex = 0;
            this.mbtSelect.Tag = "Select";
            this.mbtSelect.Text = "Select";
            this.mbtSelect.ToolTip = null;
            this.mbtSelect.Click += new System.EventHandler(this.MbtGeneralClick);
            // 
            // mbtInsert
            // 
            this.mbtInsert.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.mbtInsert.BackColor = System.Drawing.Color.Transparent;
            this.mbtInsert.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mbtInsert.Location = new System.Drawing.Point(20, 33);
            this.mbtInsert.MinimumSize = new System.Drawing.Size(106, 33);
            this.mbtInsert.Name = "mbtInsert";
            this.mbtInsert.ShowImage = true;
            this.mbtInsert.Size = new System.Drawing.Size(143, 33);
            this.mbtInsert.TabIndex = 0;
            this.mbtInsert.Tag = "Insert";
            this.mbtInsert.Text = "Insert";
            this.mbtInsert.ToolTip = null;
            this.mbtInsert.Click += new System.EventHandler(this.MbtGeneralClick);
            // 
            // mbtUpdate
            // 
            this.mbtUpdate.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.mbtUpdate.BackColor = System.Drawing.Color.Transparent;
            this.mbtUpdate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mbtUpdate.Location = new System.Drawing.Point(20, 66);
            this.mbtUpdate.MinimumSize = new System.Drawing.Size(106, 33);
            this.mbtUpdate.Name = "mbtUpdate";
            this.mbtUpdate.ShowImage = true;
            this.mbtUpdate.Size = new System.Drawing.Size(143, 33);
            this.mbtUpdate.TabIndex = 0;
            this.mbtUpdate.Tag = "Update";
            this.mbtUpdate.Text = "Update";
            this.mbtUpdate.ToolTip = null;
            this.mbtUpdate.Click += new System.EventHandler(this.MbtGeneralClick);
            // 
            // mbtDelete
            // 
            this.mbtDelete.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.mbtDelete.BackColor = System.Drawing.Color.Transparent;
            this.mbtDelete.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mbtDelete.Location = new System.Drawing.Point(20, 99);
            this.mbtDelete.MinimumSize = new System.Drawing.Size(106, 33);
            this.mbtDelete.Name = "mbtDelete";
            this.mbtDelete.ShowImage = true;
            this.mbtDelete.Size = new System.Drawing.Size(143, 33);
            this.mbtDelete.TabIndex = 0;
            this.mbtDelete.Tag = "Delete";
            this.mbtDelete.Text = "Delete";
            this.mbtDelete.ToolTip = null;
            this.mbtDelete.Click += new System.EventHandler(this.MbtGeneralClick);
            // 
            // mbtTabNavigation
            // 
            this.mbtTabNavigation.AutoSize = false;
            this.mbtTabNavigation.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.mbtTabNavigation.BackColor = System.Drawing.Color.Transparent;
            this.mbtTabNavigation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mbtTabNavigation.Location = new System.Drawing.Point(12, 462);
            this.mbtTabNavigation.Margin = new System.Windows.Forms.Padding(6, 0, 0, 0);
            this.mbtTabNavigation.Name = "mbtTabNavigation";
            this.mbtTabNavigation.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.mbtTabNavigation.ShowImage = true;
            this.mbtTabNavigation.Size = new System.Drawing.Size(157, 33);
            this.mbtTabNavigation.TabIndex = 9;
            this.mbtTabNavigation.Tag = "TabNavigation";
            this.mbtTabNavigation.Text = "Tab navigation";
            this.mbtTabNavigation.ToolTip = null;
            this.mbtTabNavigation.Click += new System.EventHandler(this.MbtGeneralClick);
            // 
            // mbtExecutedQueries
            // 
            this.mbtExecutedQueries.AutoSize = false;
            this.mbtExecutedQueries.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.mbtExecutedQueries.BackColor = System.Drawing.Color.Transparent;
            this.mbtExecutedQueries.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mbtExecutedQueries.Location = new System.Drawing.Point(12, 396);
            this.mbtExecutedQueries.Margin = new System.Windows.Forms.Padding(6, 0, 0, 0);
            this.mbtExecutedQueries.Name = "mbtExecutedQueries";
            this.mbtExecutedQueries.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.mbtExecutedQueries.ShowImage = true;
            this.mbtExecutedQueries.Size = new System.Drawing.Size(157, 33);
            this.mbtExecutedQueries.TabIndex = 8;
            this.mbtExecutedQueries.Tag = "ExecutedQueries";
            this.mbtExecutedQueries.Text = "Executed queries";
            this.mbtExecutedQueries.ToolTip = null;
            this.mbtExecutedQueries.Click += new System.EventHandler(this.MbtGeneralClick);
            // 
            // mbtShortcuts
            // 
            this.mbtShortcuts.AutoSize = false;
            this.mbtShortcuts.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.mbtShortcuts.BackColor = System.Drawing.Color.Transparent;
            this.mbtShortcuts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mbtShortcuts.Location = new System.Drawing.Point(12, 363);
            this.mbtShortcuts.Margin = new System.Windows.Forms.Padding(6, 0, 0, 0);
            this.mbtShortcuts.Name = "mbtShortcuts";
            this.mbtShortcuts.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.mbtShortcuts.ShowImage = true;
            this.mbtShortcuts.Size = new System.Drawing.Size(157, 33);
            this.mbtShortcuts.TabIndex = 7;
            this.mbtShortcuts.Tag = "Shortcuts";
            this.mbtShortcuts.Text = "Shortcuts";
            this.mbtShortcuts.ToolTip = null;
            this.mbtShortcuts.Click += new System.EventHandler(this.MbtGeneralClick);
            // 
            // mbtSnippets
            // 
            this.mbtSnippets.AutoSize = false;
            this.mbtSnippets.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.mbtSnippets.BackColor = System.Drawing.Color.Transparent;
            this.mbtSnippets.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mbtSnippets.Location = new System.Drawing.Point(12, 330);
            this.mbtSnippets.Margin = new System.Windows.Forms.Padding(6, 0, 0, 0);
            this.mbtSnippets.Name = "mbtSnippets";
            this.mbtSnippets.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.mbtSnippets.ShowImage = true;
            this.mbtSnippets.Size = new System.Drawing.Size(157, 33);
            this.mbtSnippets.TabIndex = 6;
            this.mbtSnippets.Tag = "Snippets";
            this.mbtSnippets.Text = "Snippets";
            this.mbtSnippets.ToolTip = null;
            this.mbtSnippets.Click += new System.EventHandler(this.MbtGeneralClick);
            // 
            // mbtSchemaCache
            // 
            this.mbtSchemaCache.AutoSize = false;
            this.mbtSchemaCache.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.mbtSchemaCache.BackColor = System.Drawing.Color.Transparent;
            this.mbtSchemaCache.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mbtSchemaCache.Location = new System.Drawing.Point(12, 297);
            this.mbtSchemaCache.Margin = new System.Windows.Forms.Padding(6, 0, 0, 0);
            this.mbtSchemaCache.Name = "mbtSchemaCache";
            this.mbtSchemaCache.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.mbtSchemaCache.ShowImage = true;
            this.mbtSchemaCache.Size = new System.Drawing.Size(157, 33);
            this.mbtSchemaCache.TabIndex = 5;
            this.mbtSchemaCache.Tag = "SchemaCache";
            this.mbtSchemaCache.Text = "Schema cache";
            this.mbtSchemaCache.ToolTip = null;
            this.mbtSchemaCache.Click += new System.EventHandler(this.MbtGeneralClick);
            // 
            // mbtAliases
            // 
            this.mbtAliases.AutoSize = false;
            this.mbtAliases.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.mbtAliases.BackColor = System.Drawing.Color.Transparent;
            this.mbtAliases.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mbtAliases.Location = new System.Drawing.Point(12, 264);
            this.mbtAliases.Margin = new System.Windows.Forms.Padding(6, 0, 0, 0);
            this.mbtAliases.Name = "mbtAliases";
            this.mbtAliases.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.mbtAliases.ShowImage = true;
            this.mbtAliases.Size = new System.Drawing.Size(157, 33);
            this.mbtAliases.TabIndex = 4;
            this.mbtAliases.Tag = "Aliases";
            this.mbtAliases.Text = "Aliases";
            this.mbtAliases.ToolTip = null;
            this.mbtAliases.Click += new System.EventHandler(this.MbtGeneralClick);
            // 
            // mbtHints
            // 
            this.mbtHints.AutoSize = false;
            this.mbtHints.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.mbtHints.BackColor = System.Drawing.Color.Transparent;
            this.mbtHints.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mbtHints.Location = new System.Drawing.Point(12, 231);
            this.mbtHints.Margin = new System.Windows.Forms.Padding(6, 0, 0, 0);
            this.mbtHints.Name = "mbtHints";
            this.mbtHints.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.mbtHints.ShowImage = true;
            this.mbtHints.Size = new System.Drawing.Size(157, 33);
            this.mbtHints.TabIndex = 3;
            this.mbtHints.Tag = "Hints";
            this.mbtHints.Text = "Hints";
            this.mbtHints.ToolTip = null;
            this.mbtHints.Click += new System.EventHandler(this.MbtGeneralClick);
            // 
            // btnInserts
            // 
            this.btnInserts.AutoSize = false;
            this.btnInserts.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnInserts.BackColor = System.Drawing.Color.Transparent;
            this.btnInserts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnInserts.Location = new System.Drawing.Point(12, 198);
            this.btnInserts.Margin = new System.Windows.Forms.Padding(6, 0, 0, 0);
            this.btnInserts.Name = "btnInserts";
            this.btnInserts.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.btnInserts.ShowImage = true;
            this.btnInserts.Size = new System.Drawing.Size(157, 33);
            this.btnInserts.TabIndex = 2;
            this.btnInserts.Tag = "Inserts";
            this.btnInserts.Text = "Inserts";
            this.btnInserts.ToolTip = null;
            this.btnInserts.Click += new System.EventHandler(this.MbtGeneralClick);
            // 
            // mbtGeneral
            // 
            this.mbtGeneral.AutoSize = false;
            this.mbtGeneral.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.mbtGeneral.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(213)))), ((int)(((byte)(242)))));
            this.mbtGeneral.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mbtGeneral.IsSelected = true;
            this.mbtGeneral.Location = new System.Drawing.Point(12, 0);
            this.mbtGeneral.Margin = new System.Windows.Forms.Padding(6, 0, 0, 0);
            this.mbtGeneral.Name = "mbtGeneral";
            this.mbtGeneral.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.mbtGeneral.ShowImage = true;
            this.mbtGeneral.Size = new System.Drawing.Size(157, 33);
            this.mbtGeneral.TabIndex = 0;
            this.mbtGeneral.Tag = "General";
            this.mbtGeneral.Text = "General";
            this.mbtGeneral.ToolTip = null;
            this.mbtGeneral.Click += new System.EventHandler(this.MbtGeneralClick);
            // 
            // mbtTabColoring
            // 
            this.mbtTabColoring.AutoSize = false;
            this.mbtTabColoring.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            InitializeComponentPart2();
            InitializeComponentPart3();
            InitializeComponentPart4();
            InitializeComponentPart5();
        }
    }
}
