using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.SourceControlTool.Options
{
    public partial class OptionsDialogForm
    {
        private void InitializeComponent()
        {
            layoutControlMain = new DevExpress.XtraLayout.LayoutControl();
            acMain = new DevExpress.XtraBars.Navigation.AccordionControl();
            acGroup = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            acGeneral = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            acObjectFilteringGroup = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            acLocalFiltering = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            acGlobalFiltering = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            acActionCenter = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            acScriptOptions = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            acAdministration = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            acImportConnections = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            acShortcuts = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            navigationFrame = new DevExpress.XtraBars.Navigation.NavigationFrame();
            npGeneral = new DevExpress.XtraBars.Navigation.NavigationPage();
            layoutControlCheckInPolicy = new DevExpress.XtraLayout.LayoutControl();
            pbTooltipPolicyChecking = new SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.axInfoTip();
            cbDatabasesPolicy = new DevExpress.XtraEditors.ComboBoxEdit();
            cbPolicyChecking = new DevExpress.XtraEditors.CheckEdit();
            lbSelectDB = new DevExpress.XtraEditors.LabelControl();
            lbServerPolicy = new DevExpress.XtraEditors.LabelControl();
            cmbServerPolicy = new DevExpress.XtraEditors.ComboBoxEdit();
            layoutControlGroup4 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem25 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem18 = new DevExpress.XtraLayout.EmptySpaceItem();
            layoutControlItem28 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem19 = new DevExpress.XtraLayout.EmptySpaceItem();
            emptySpaceItem20 = new DevExpress.XtraLayout.EmptySpaceItem();
            layoutControlItem29 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem30 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem21 = new DevExpress.XtraLayout.EmptySpaceItem();
            emptySpaceItem22 = new DevExpress.XtraLayout.EmptySpaceItem();
            layoutControlItem31 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem32 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem23 = new DevExpress.XtraLayout.EmptySpaceItem();
            pnlPolicy = new System.Windows.Forms.Panel();
            lbPolicy = new DevExpress.XtraEditors.LabelControl();
            layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            layoutControl3 = new DevExpress.XtraLayout.LayoutControl();
            pbRepoWorkingCopy = new SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.axInfoTip();
            btnBrowse = new DevExpress.XtraEditors.SimpleButton();
            lblRepoWorkingCopy = new DevExpress.XtraEditors.LabelControl();
            txtRepoWorkingCopy = new DevExpress.XtraEditors.TextEdit();
            layoutControlGroup3 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem22 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem23 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem21 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem24 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem12 = new DevExpress.XtraLayout.EmptySpaceItem();
            emptySpaceItem17 = new DevExpress.XtraLayout.EmptySpaceItem();
            pbLabelsNumber = new SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.axInfoTip();
            layoutControl2 = new DevExpress.XtraLayout.LayoutControl();
            pbPoliciesWarning = new SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.axInfoTip();
            lblPoliciesWarning = new DevExpress.XtraEditors.LabelControl();
            cbPoliciesWarning = new DevExpress.XtraEditors.ComboBoxEdit();
            pbWarnAboutPendChanges = new SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.axInfoTip();
            lblWarnAboutPendChanges = new DevExpress.XtraEditors.LabelControl();
            cbWarnAboutPendChanges = new DevExpress.XtraEditors.ComboBoxEdit();
            layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem15 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem16 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem17 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem9 = new DevExpress.XtraLayout.EmptySpaceItem();
            layoutControlItem18 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem19 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem20 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem10 = new DevExpress.XtraLayout.EmptySpaceItem();
            emptySpaceItem8 = new DevExpress.XtraLayout.EmptySpaceItem();
            emptySpaceItem11 = new DevExpress.XtraLayout.EmptySpaceItem();
            numLabelsNumber = new DevExpress.XtraEditors.SpinEdit();
            pbHistoryChangesetsNumber = new SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.axInfoTip();
            lblLabelsNumber = new DevExpress.XtraEditors.LabelControl();
            numHistoryChangesetsNumber = new DevExpress.XtraEditors.SpinEdit();
            pbObjectCheckUpInterval = new SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.axInfoTip();
            numObjectCheckUpInterval = new DevExpress.XtraEditors.SpinEdit();
            lblHistoryChangesetsNumber = new DevExpress.XtraEditors.LabelControl();
            lblObjectCheckUpInterval = new DevExpress.XtraEditors.LabelControl();
            layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
            layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem10 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem11 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem5 = new DevExpress.XtraLayout.EmptySpaceItem();
            emptySpaceItem6 = new DevExpress.XtraLayout.EmptySpaceItem();
            layoutControlItem12 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem13 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem14 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            emptySpaceItem7 = new DevExpress.XtraLayout.EmptySpaceItem();
            emptySpaceItem13 = new DevExpress.XtraLayout.EmptySpaceItem();
            emptySpaceItem14 = new DevExpress.XtraLayout.EmptySpaceItem();
            layoutControlItem26 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem15 = new DevExpress.XtraLayout.EmptySpaceItem();
            layoutControlItem27 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem16 = new DevExpress.XtraLayout.EmptySpaceItem();
            tlpSyncEngine = new System.Windows.Forms.TableLayoutPanel();
            cbUseAlternativeEngine = new DevExpress.XtraEditors.CheckEdit();
            pbUseAlternativeEngine = new SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.axInfoTip();
            pnlBehavior = new System.Windows.Forms.Panel();
            lblBehavior = new DevExpress.XtraEditors.LabelControl();
            npGlobalFiltering = new DevExpress.XtraBars.Navigation.NavigationPage();
            connectionGlobal = new SelsaRen.SourceControlTool.Options.Controls.Connection();
            pnlGlobalConnection = new System.Windows.Forms.Panel();
            lblGlobalConnections = new DevExpress.XtraEditors.LabelControl();
            globalObjectFilterOptions = new SelsaRen.Common.SourceControl.UI.Controls.GlobalObjectFilter();
            npFiltering = new DevExpress.XtraBars.Navigation.NavigationPage();
            pnlObjectFilteringConnection = new System.Windows.Forms.Panel();
            lblConnectionObjectFiltering = new DevExpress.XtraEditors.LabelControl();
            objectFilterOptions = new SelsaRen.Common.SourceControl.UI.Controls.ObjectFilter();
            npAction = new DevExpress.XtraBars.Navigation.NavigationPage();
            layoutControlCustomScriptDatabase = new DevExpress.XtraLayout.LayoutControl();
            pbDatabasesCustomScripts = new SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.axInfoTip();
            cbDatabasesCustomScripts = new DevExpress.XtraEditors.ComboBoxEdit();
            lblDatabaseCustomScripts = new DevExpress.XtraEditors.LabelControl();
            layoutControlGroup10 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem48 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem49 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem50 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem35 = new DevExpress.XtraLayout.EmptySpaceItem();
            emptySpaceItem36 = new DevExpress.XtraLayout.EmptySpaceItem();
            layoutControl6 = new DevExpress.XtraLayout.LayoutControl();
            pbServersCustomScripts = new SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.axInfoTip();
            cmbServersCustomScripts = new DevExpress.XtraEditors.ComboBoxEdit();
            lblServersCustomScripts = new DevExpress.XtraEditors.LabelControl();
            layoutControlGroup7 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem45 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem46 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem33 = new DevExpress.XtraLayout.EmptySpaceItem();
            layoutControlItem47 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem34 = new DevExpress.XtraLayout.EmptySpaceItem();
            tlpWarningNoLinkedDB = new System.Windows.Forms.TableLayoutPanel();
            pbWarningNoLinkedDB = new DevExpress.XtraEditors.PictureEdit();
            lblWarningNoLinkedDB = new DevExpress.XtraEditors.LabelControl();
            pnlCustomScripts = new System.Windows.Forms.Panel();
            lblCustomScripts = new DevExpress.XtraEditors.LabelControl();
            tlpCustomSctiptLocation = new System.Windows.Forms.TableLayoutPanel();
            lblCustomFolderLocation = new DevExpress.XtraEditors.LabelControl();
            txtFolderLocation = new DevExpress.XtraEditors.TextEdit();
            pbCustomScriptsFolderLocation = new SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.axInfoTip();
            btnBrowseForLocation = new DevExpress.XtraEditors.SimpleButton();
            btnClearCustomScriptsPath = new DevExpress.XtraEditors.SimpleButton();
            tlpDifferences = new System.Windows.Forms.TableLayoutPanel();
            cbDifferences = new DevExpress.XtraEditors.CheckEdit();
            pbDifferences = new SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.axInfoTip();
            pnlComparison = new System.Windows.Forms.Panel();
            lblStaticDataComp = new DevExpress.XtraEditors.LabelControl();
            tlpRequireComment = new System.Windows.Forms.TableLayoutPanel();
            cbRequireComment = new DevExpress.XtraEditors.CheckEdit();
            pbRequireComment = new SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.axInfoTip();
            tlpCommentBlock = new System.Windows.Forms.TableLayoutPanel();
            cbCommentBlock = new DevExpress.XtraEditors.CheckEdit();
            pbCommentBlock = new SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.axInfoTip();
            pnlMerge = new System.Windows.Forms.Panel();
            lblMerge = new DevExpress.XtraEditors.LabelControl();
            pnlCommentOptions = new System.Windows.Forms.Panel();
            lblCommentOptions = new DevExpress.XtraEditors.LabelControl();
            tlpDifferencesOptions = new System.Windows.Forms.TableLayoutPanel();
            lblDifferencesOptions = new DevExpress.XtraEditors.LabelControl();
            pbDifferencesOptions = new SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.axInfoTip();
            cmbDifferencesOptions = new DevExpress.XtraEditors.ComboBoxEdit();
            tlpDefaultTool = new System.Windows.Forms.TableLayoutPanel();
            lblDefaultTool = new DevExpress.XtraEditors.LabelControl();
            pbDefaultTool = new SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.axInfoTip();
            cmbDefaultTool = new DevExpress.XtraEditors.ComboBoxEdit();
            npComparison = new DevExpress.XtraBars.Navigation.NavigationPage();
            layoutControl7 = new DevExpress.XtraLayout.LayoutControl();
            pbDatabaseIgnore = new SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.axInfoTip();
            lblDatabaseIgnore = new DevExpress.XtraEditors.LabelControl();
            cmbDatabaseScriptOptionsTab = new DevExpress.XtraEditors.ComboBoxEdit();
            pbServerIgnore = new SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.axInfoTip();
            cmbServersIgnoreTab = new DevExpress.XtraEditors.ComboBoxEdit();
            lblServerIgnore = new DevExpress.XtraEditors.LabelControl();
            layoutControlGroup8 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem51 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem52 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem37 = new DevExpress.XtraLayout.EmptySpaceItem();
            emptySpaceItem38 = new DevExpress.XtraLayout.EmptySpaceItem();
            layoutControlItem53 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem54 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem55 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem39 = new DevExpress.XtraLayout.EmptySpaceItem();
            emptySpaceItem40 = new DevExpress.XtraLayout.EmptySpaceItem();
            layoutControlItem56 = new DevExpress.XtraLayout.LayoutControlItem();
            pnlConnectionIgnore = new System.Windows.Forms.Panel();
            lblConnectionIgnore = new DevExpress.XtraEditors.LabelControl();
            comparisonOptions = new SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptionsControl();
            npConnections = new DevExpress.XtraBars.Navigation.NavigationPage();
            pnlImportConnectionsTitle = new System.Windows.Forms.Panel();
            lblConnections = new DevExpress.XtraEditors.LabelControl();
            pnlImportConnections = new System.Windows.Forms.Panel();
            pnlCredentials = new System.Windows.Forms.Panel();
            gridDatabases = new DevExpress.XtraGrid.GridControl();
            gridViewDatabases = new DevExpress.XtraGrid.Views.Grid.GridView();
            gridColumnDatabase = new DevExpress.XtraGrid.Columns.GridColumn();
            imagedComboBox = new SelsaRen.Common.SourceControl.UI.Controls.RepositoryItemImagedComboBoxEdit();
            gridColumnServer = new DevExpress.XtraGrid.Columns.GridColumn();
            pnlLinkDatabases = new System.Windows.Forms.Panel();
            btnLink = new DevExpress.XtraEditors.SimpleButton();
            lblCredentials = new DevExpress.XtraEditors.LabelControl();
            lblUser = new DevExpress.XtraEditors.LabelControl();
            tlpWithoutCreds = new System.Windows.Forms.TableLayoutPanel();
            cbWithoutCreds = new DevExpress.XtraEditors.CheckEdit();
            lblPass = new DevExpress.XtraEditors.LabelControl();
            txtUsername = new DevExpress.XtraEditors.TextEdit();
            txtPassword = new DevExpress.XtraEditors.TextEdit();
            lblSelectDatabases = new DevExpress.XtraEditors.LabelControl();
            tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            lblExternalOptionFile = new DevExpress.XtraEditors.LabelControl();
            txtExternalOptions = new DevExpress.XtraEditors.TextEdit();
            btnBrowseExternalOptions = new DevExpress.XtraEditors.SimpleButton();
            pbExternalConnections = new SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.axInfoTip();
            npAdmin = new DevExpress.XtraBars.Navigation.NavigationPage();
            layoutControl8 = new DevExpress.XtraLayout.LayoutControl();
            pbDatabases = new SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.axInfoTip();
            lblDatabases = new DevExpress.XtraEditors.LabelControl();
            cmbDatabaseAdminTab = new DevExpress.XtraEditors.ComboBoxEdit();
            pbServers = new SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.axInfoTip();
            lblServers = new DevExpress.XtraEditors.LabelControl();
            cmbServersAdminTab = new DevExpress.XtraEditors.ComboBoxEdit();
            layoutControlGroup9 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem57 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem58 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem41 = new DevExpress.XtraLayout.EmptySpaceItem();
            emptySpaceItem42 = new DevExpress.XtraLayout.EmptySpaceItem();
            layoutControlItem59 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem60 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem61 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem62 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem43 = new DevExpress.XtraLayout.EmptySpaceItem();
            emptySpaceItem44 = new DevExpress.XtraLayout.EmptySpaceItem();
            tlpCommitOtherChanges = new System.Windows.Forms.TableLayoutPanel();
            cbCommitOtherChanges = new DevExpress.XtraEditors.CheckEdit();
            pbCommitOtherChanges = new SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.axInfoTip();
            pnlMisc = new System.Windows.Forms.Panel();
            lblMisc = new DevExpress.XtraEditors.LabelControl();
            tlpLogEnabled = new System.Windows.Forms.TableLayoutPanel();
            cbLogEnabled = new DevExpress.XtraEditors.CheckEdit();
            pbLogEnabled = new SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.axInfoTip();
            tlpRestrictive = new System.Windows.Forms.TableLayoutPanel();
            cbRestrictive = new DevExpress.XtraEditors.CheckEdit();
            pbRestrictiveIcon = new DevExpress.XtraEditors.PictureEdit();
            lblRestrictiveCaption = new DevExpress.XtraEditors.LabelControl();
            pbRestrictive = new SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.axInfoTip();
            tlpPermissive = new System.Windows.Forms.TableLayoutPanel();
            cbPermissive = new DevExpress.XtraEditors.CheckEdit();
            pbPermissiveIcon = new DevExpress.XtraEditors.PictureEdit();
            lblPermissiveCaption = new DevExpress.XtraEditors.LabelControl();
            pbPermissive = new SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.axInfoTip();
            tlpOptional = new System.Windows.Forms.TableLayoutPanel();
            cbOptional = new DevExpress.XtraEditors.CheckEdit();
            pbOptionalIcon = new DevExpress.XtraEditors.PictureEdit();
            lblOptionalCaption = new DevExpress.XtraEditors.LabelControl();
            pbOptional = new SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.axInfoTip();
            pnlPolicies = new System.Windows.Forms.Panel();
            lblPolicies = new DevExpress.XtraEditors.LabelControl();
            pnlConnection = new System.Windows.Forms.Panel();
            lblConnection = new DevExpress.XtraEditors.LabelControl();
            npShortcuts = new DevExpress.XtraBars.Navigation.NavigationPage();
            shortcuts = new SelsaRen.SourceControlTool.Options.Controls.Shortcuts();
            pnlShortcuts = new System.Windows.Forms.Panel();
            lblShortcuts = new DevExpress.XtraEditors.LabelControl();
            layoutControlGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            btnCancel = new DevExpress.XtraEditors.SimpleButton();
            emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            btnOK = new DevExpress.XtraEditors.SimpleButton();
            layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            btnDefault = new DevExpress.XtraEditors.SimpleButton();
            tblLayPnlBtns = new System.Windows.Forms.TableLayoutPanel();
            connectionLocal = new SelsaRen.SourceControlTool.Options.Controls.Connection();
            ((System.ComponentModel.ISupportInitialize)(layoutControlMain)).BeginInit();
            layoutControlMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(acMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(navigationFrame)).BeginInit();
            navigationFrame.SuspendLayout();
            npGeneral.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(layoutControlCheckInPolicy)).BeginInit();
            layoutControlCheckInPolicy.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(cbDatabasesPolicy.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cbPolicyChecking.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cmbServerPolicy.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlGroup4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem25)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem18)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem28)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem19)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem20)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem29)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem30)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem21)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem22)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem31)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem32)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem23)).BeginInit();
            pnlPolicy.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(layoutControl1)).BeginInit();
            layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(layoutControl3)).BeginInit();
            layoutControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(txtRepoWorkingCopy.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlGroup3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem22)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem23)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem21)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem24)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControl2)).BeginInit();
            layoutControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(cbPoliciesWarning.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cbWarnAboutPendChanges.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem18)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem19)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem20)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(numLabelsNumber.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(numHistoryChangesetsNumber.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(numObjectCheckUpInterval.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem26)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem27)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem16)).BeginInit();
            tlpSyncEngine.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(cbUseAlternativeEngine.Properties)).BeginInit();
            pnlBehavior.SuspendLayout();
            npGlobalFiltering.SuspendLayout();
            pnlGlobalConnection.SuspendLayout();
            npFiltering.SuspendLayout();
            pnlObjectFilteringConnection.SuspendLayout();
            npAction.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(layoutControlCustomScriptDatabase)).BeginInit();
            layoutControlCustomScriptDatabase.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(cbDatabasesCustomScripts.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlGroup10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem48)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem49)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem50)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem35)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem36)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControl6)).BeginInit();
            layoutControl6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(cmbServersCustomScripts.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlGroup7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem45)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem46)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem33)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem47)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem34)).BeginInit();
            tlpWarningNoLinkedDB.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(pbWarningNoLinkedDB.Properties)).BeginInit();
            pnlCustomScripts.SuspendLayout();
            tlpCustomSctiptLocation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(txtFolderLocation.Properties)).BeginInit();
            tlpDifferences.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(cbDifferences.Properties)).BeginInit();
            pnlComparison.SuspendLayout();
            tlpRequireComment.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(cbRequireComment.Properties)).BeginInit();
            tlpCommentBlock.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(cbCommentBlock.Properties)).BeginInit();
            pnlMerge.SuspendLayout();
            pnlCommentOptions.SuspendLayout();
            tlpDifferencesOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(cmbDifferencesOptions.Properties)).BeginInit();
            tlpDefaultTool.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(cmbDefaultTool.Properties)).BeginInit();
            npComparison.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(layoutControl7)).BeginInit();
            layoutControl7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(cmbDatabaseScriptOptionsTab.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cmbServersIgnoreTab.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlGroup8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem51)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem52)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem37)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem38)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem53)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem54)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem55)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem39)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem40)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem56)).BeginInit();
            pnlConnectionIgnore.SuspendLayout();
            npConnections.SuspendLayout();
            pnlImportConnectionsTitle.SuspendLayout();
            pnlImportConnections.SuspendLayout();
            pnlCredentials.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(gridDatabases)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(gridViewDatabases)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(imagedComboBox)).BeginInit();
            pnlLinkDatabases.SuspendLayout();
            tlpWithoutCreds.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(cbWithoutCreds.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtUsername.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtPassword.Properties)).BeginInit();
            tableLayoutPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(txtExternalOptions.Properties)).BeginInit();
            npAdmin.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(layoutControl8)).BeginInit();
            layoutControl8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(cmbDatabaseAdminTab.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cmbServersAdminTab.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlGroup9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem57)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem58)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem41)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem42)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem59)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem60)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem61)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem62)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem43)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem44)).BeginInit();
            tlpCommitOtherChanges.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(cbCommitOtherChanges.Properties)).BeginInit();
            pnlMisc.SuspendLayout();
            tlpLogEnabled.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(cbLogEnabled.Properties)).BeginInit();
            tlpRestrictive.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(cbRestrictive.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pbRestrictiveIcon.Properties)).BeginInit();
            tlpPermissive.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(cbPermissive.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pbPermissiveIcon.Properties)).BeginInit();
            tlpOptional.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(cbOptional.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pbOptionalIcon.Properties)).BeginInit();
            pnlPolicies.SuspendLayout();
            pnlConnection.SuspendLayout();
            npShortcuts.SuspendLayout();
            pnlShortcuts.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(layoutControlGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem3)).BeginInit();
            this.tblLayPnlBtns.SuspendLayout();
            this.SuspendLayout();
            // 
            // layoutControlMain
            // 
            layoutControlMain.AllowCustomization = false;
            layoutControlMain.Controls.Add(acMain);
            layoutControlMain.Controls.Add(navigationFrame);
            layoutControlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            layoutControlMain.Location = new System.Drawing.Point(5, 5);
            layoutControlMain.Name = "layoutControlMain";
            layoutControlMain.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(732, 88, 673, 519);
            layoutControlMain.OptionsView.ItemBorderColor = System.Drawing.Color.Transparent;
            layoutControlMain.Root = layoutControlGroup;
            layoutControlMain.Size = new System.Drawing.Size(735, 635);
            layoutControlMain.TabIndex = 0;
            layoutControlMain.Text = "layoutControlMain";
            // 
            // acMain
            // 
            acMain.AllowItemSelection = true;
            acMain.Cursor = System.Windows.Forms.Cursors.Default;
            acMain.Elements.AddRange(new DevExpress.XtraBars.Navigation.AccordionControlElement[] {    acGroup});
            acMain.Location = new System.Drawing.Point(2, 4);
            acMain.Name = "acMain";
            acMain.ScrollBarMode = DevExpress.XtraBars.Navigation.ScrollBarMode.Auto;
            acMain.Size = new System.Drawing.Size(145, 580);
            acMain.StyleController = layoutControlMain;
            acMain.TabIndex = 4;
            // 
            // acGroup
            // 
            acGroup.Elements.AddRange(new DevExpress.XtraBars.Navigation.AccordionControlElement[] {
            acGeneral,
            acObjectFilteringGroup,
            acActionCenter,
            acScriptOptions,
            acAdministration,
            acImportConnections,
            acShortcuts});
            acGroup.Expanded = true;
            acGroup.HeaderTemplate.AddRange(new DevExpress.XtraBars.Navigation.HeaderElementInfo[] {
            new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.ContextButtons),
            new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.HeaderControl),
            new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.Text),
            new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.Image)});
            acGroup.HeaderVisible = false;
            acGroup.Name = "acGroup";
            acGroup.Text = "Group";
            // 
            // acGeneral
            // 
            acGeneral.Name = "acGeneral";
            acGeneral.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            acGeneral.Text = "General";
            acGeneral.Click += MbtGeneralClick;
            // 
            // acObjectFilteringGroup
            // 
            acObjectFilteringGroup.Elements.AddRange(new DevExpress.XtraBars.Navigation.AccordionControlElement[] {
            acLocalFiltering,
            acGlobalFiltering});
            acObjectFilteringGroup.Name = "acObjectFilteringGroup";
            acObjectFilteringGroup.Text = "Object filtering";
            // 
            // acLocalFiltering
            // 
            acLocalFiltering.Name = "acLocalFiltering";
            acLocalFiltering.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            acLocalFiltering.Text = "Local settings";
            acLocalFiltering.Click += TlpObjectFilteringClick;
            // 
            // acGlobalFiltering
            // 
            acGlobalFiltering.Name = "acGlobalFiltering";
            acGlobalFiltering.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            acGlobalFiltering.Text = "Global settings";
            acGlobalFiltering.Click += TlpObjectFilteringClick;
            // 
            // acActionCenter
            // 
            acActionCenter.Name = "acActionCenter";
            acActionCenter.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            acActionCenter.Text = "Action center";
            acActionCenter.Click += MbtGeneralClick;
            // 
            // acScriptOptions
            // 
            acScriptOptions.Name = "acScriptOptions";
            acScriptOptions.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            acScriptOptions.Text = "Script options";
            acScriptOptions.Click += MbtGeneralClick;
            // 
            // acAdministration
            // 
            acAdministration.Name = "acAdministration";
            acAdministration.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            acAdministration.Text = "Administration";
            acAdministration.Click += MbtGeneralClick;
            // 
            // acImportConnections
            // 
            acImportConnections.Name = "acImportConnections";
            acImportConnections.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            acImportConnections.Text = "Connections";
            acImportConnections.Click += MbtGeneralClick;
            // 
            // acShortcuts
            // 
            acShortcuts.Name = "acShortcuts";
            acShortcuts.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            acShortcuts.Text = "Shortcuts";
            acShortcuts.Click += MbtGeneralClick;
            // 
            // navigationFrame
            // 
            navigationFrame.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            navigationFrame.Controls.Add(npGeneral);
            navigationFrame.Controls.Add(npGlobalFiltering);
            navigationFrame.Controls.Add(npFiltering);
            navigationFrame.Controls.Add(npAction);
            navigationFrame.Controls.Add(npComparison);
            navigationFrame.Controls.Add(npConnections);
            navigationFrame.Controls.Add(npAdmin);
            navigationFrame.Controls.Add(npShortcuts);
            navigationFrame.Location = new System.Drawing.Point(151, 5);
            navigationFrame.Name = "navigationFrame";
            navigationFrame.Pages.AddRange(new DevExpress.XtraBars.Navigation.NavigationPageBase[] {
            npGeneral,
            npGlobalFiltering,
            npFiltering,
            npAction,
            npComparison,
            npConnections,
            npAdmin,
            npShortcuts});
            navigationFrame.SelectedPage = npGeneral;
            navigationFrame.Size = new System.Drawing.Size(582, 579);
            navigationFrame.TabIndex = 1;
            navigationFrame.TransitionAnimationProperties.FrameCount = 50;
            // 
            // npGeneral
            // 
            npGeneral.AutoScroll = true;
            npGeneral.Caption = "npGeneral";
            npGeneral.Controls.Add(layoutControlCheckInPolicy);
            npGeneral.Controls.Add(pnlPolicy);
            npGeneral.Controls.Add(layoutControl1);
            npGeneral.Controls.Add(tlpSyncEngine);
            npGeneral.Controls.Add(pnlBehavior);
            npGeneral.Name = "npGeneral";
            npGeneral.Padding = new System.Windows.Forms.Padding(8);
            npGeneral.Size = new System.Drawing.Size(582, 579);
            npGeneral.TabStop = true;
            // 
            // layoutControlCheckInPolicy
            // 
            layoutControlCheckInPolicy.AllowCustomization = false;
            layoutControlCheckInPolicy.Controls.Add(this.pbTooltipPolicyChecking);
            layoutControlCheckInPolicy.Controls.Add(this.cbDatabasesPolicy);
            layoutControlCheckInPolicy.Controls.Add(this.cbPolicyChecking);
            layoutControlCheckInPolicy.Controls.Add(this.lbSelectDB);
            layoutControlCheckInPolicy.Controls.Add(this.lbServerPolicy);
            layoutControlCheckInPolicy.Controls.Add(this.cmbServerPolicy);
            layoutControlCheckInPolicy.Location = new System.Drawing.Point(30, 288);
            layoutControlCheckInPolicy.Name = "layoutControlCheckInPolicy";
            layoutControlCheckInPolicy.Root = layoutControlGroup4;
            layoutControlCheckInPolicy.Size = new System.Drawing.Size(505, 72);
            layoutControlCheckInPolicy.TabIndex = 32;
            layoutControlCheckInPolicy.Text = "layoutControl4";
            // 
            // pbTooltipPolicyChecking
            // 
            this.pbTooltipPolicyChecking.BackColor = System.Drawing.Color.Transparent;
            this.pbTooltipPolicyChecking.ControlSize = Common.SourceControl.UI.Controls.ComparisonOptions.axInfoTip.TipSize.Small;
            this.pbTooltipPolicyChecking.Cursor = System.Windows.Forms.Cursors.Default;
            this.pbTooltipPolicyChecking.Description = "";
            this.pbTooltipPolicyChecking.HeaderText = "";
            this.pbTooltipPolicyChecking.Location = new System.Drawing.Point(311, 50);
            this.pbTooltipPolicyChecking.Name = "pbTooltipPolicyChecking";
            this.pbTooltipPolicyChecking.Size = new System.Drawing.Size(100, 20);
            this.pbTooltipPolicyChecking.TabIndex = 1;
            // 
            // cbDatabasesPolicy
            // 
            this.cbDatabasesPolicy.Location = new System.Drawing.Point(76, 26);
            this.cbDatabasesPolicy.Margin = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.cbDatabasesPolicy.Name = "cbDatabasesPolicy";
            this.cbDatabasesPolicy.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbDatabasesPolicy.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbDatabasesPolicy.Size = new System.Drawing.Size(231, 20);
            this.cbDatabasesPolicy.StyleController = this.layoutControlCheckInPolicy;
            this.cbDatabasesPolicy.TabIndex = 254;
            this.cbDatabasesPolicy.SelectedIndexChanged += this.CbPolicySelectedDatabaseChanged;
            // 
            // cbPolicyChecking
            // 
            this.cbPolicyChecking.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.cbPolicyChecking.Location = new System.Drawing.Point(221, 50);
            this.cbPolicyChecking.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.cbPolicyChecking.Name = "cbPolicyChecking";
            this.cbPolicyChecking.Properties.Caption = "Apply policies";
            this.cbPolicyChecking.Size = new System.Drawing.Size(86, 19);
            this.cbPolicyChecking.StyleController = this.layoutControlCheckInPolicy;
            this.cbPolicyChecking.TabIndex = 0;
            this.cbPolicyChecking.CheckedChanged += this.CbPolicyCheckedChanged;
            // 
            // lbSelectDB
            // 
            this.lbSelectDB.Location = new System.Drawing.Point(2, 26);
            this.lbSelectDB.Name = "lbSelectDB";
            this.lbSelectDB.Padding = new System.Windows.Forms.Padding(0, 2, 3, 3);
            this.lbSelectDB.Size = new System.Drawing.Size(53, 18);
            this.lbSelectDB.StyleController = this.layoutControlCheckInPolicy;
            this.lbSelectDB.TabIndex = 255;
            this.lbSelectDB.Text = "Database:";
            // 
            // lbServerPolicy
            // 
            this.lbServerPolicy.Location = new System.Drawing.Point(2, 2);
            this.lbServerPolicy.Name = "lbServerPolicy";
            this.lbServerPolicy.Padding = new System.Windows.Forms.Padding(0, 2, 3, 3);
            this.lbServerPolicy.Size = new System.Drawing.Size(39, 18);
            this.lbServerPolicy.StyleController = this.layoutControlCheckInPolicy;
            this.lbServerPolicy.TabIndex = 256;
            this.lbServerPolicy.Text = "Server:";
            // 
            // cmbServerPolicy
            // 
            this.cmbServerPolicy.Location = new System.Drawing.Point(76, 2);
            this.cmbServerPolicy.Margin = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.cmbServerPolicy.Name = "cmbServerPolicy";
            this.cmbServerPolicy.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbServerPolicy.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbServerPolicy.Size = new System.Drawing.Size(231, 20);
            this.cmbServerPolicy.StyleController = this.layoutControlCheckInPolicy;
            this.cmbServerPolicy.TabIndex = 257;
            this.cmbServerPolicy.SelectedIndexChanged += this.CmbServersPolicySelectedItemChanged;
            // 
            // layoutControlGroup4
            // 
            layoutControlGroup4.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutControlGroup4.GroupBordersVisible = false;
            this.layoutControlGroup4.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            layoutControlItem25,
            emptySpaceItem18,
            layoutControlItem28,
            emptySpaceItem19,
            emptySpaceItem20,
            layoutControlItem29,
            layoutControlItem30,
            emptySpaceItem21,
            emptySpaceItem22,
            layoutControlItem31,
            layoutControlItem32,
            emptySpaceItem23});
            layoutControlGroup4.Location = new System.Drawing.Point(0, 0);
            layoutControlGroup4.Name = "layoutControlGroup4";
            layoutControlGroup4.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            layoutControlGroup4.Size = new System.Drawing.Size(505, 72);
            layoutControlGroup4.TextVisible = false;
            // 
            // layoutControlItem25
            // 
            layoutControlItem25.Control = lbServerPolicy;
            layoutControlItem25.Location = new System.Drawing.Point(0, 0);
            layoutControlItem25.Name = "layoutControlItem25";
            layoutControlItem25.Size = new System.Drawing.Size(43, 24);
            layoutControlItem25.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem25.TextVisible = false;
            // 
            // emptySpaceItem18
            // 
            emptySpaceItem18.AllowHotTrack = false;
            emptySpaceItem18.Location = new System.Drawing.Point(0, 48);
            emptySpaceItem18.Name = "emptySpaceItem18";
            emptySpaceItem18.Size = new System.Drawing.Size(219, 24);
            emptySpaceItem18.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem28
            // 
            layoutControlItem28.Control = cmbServerPolicy;
            layoutControlItem28.Location = new System.Drawing.Point(74, 0);
            layoutControlItem28.Name = "layoutControlItem28";
            layoutControlItem28.Size = new System.Drawing.Size(235, 24);
            layoutControlItem28.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem28.TextVisible = false;
            // 
            // emptySpaceItem19
            // 
            emptySpaceItem19.AllowHotTrack = false;
            emptySpaceItem19.Location = new System.Drawing.Point(309, 0);
            emptySpaceItem19.Name = "emptySpaceItem19";
            emptySpaceItem19.Size = new System.Drawing.Size(196, 24);
            emptySpaceItem19.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem20
            // 
            emptySpaceItem20.AllowHotTrack = false;
            emptySpaceItem20.Location = new System.Drawing.Point(43, 0);
            emptySpaceItem20.Name = "emptySpaceItem20";
            emptySpaceItem20.Size = new System.Drawing.Size(31, 24);
            emptySpaceItem20.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem29
            // 
            layoutControlItem29.Control = lbSelectDB;
            layoutControlItem29.Location = new System.Drawing.Point(0, 24);
            layoutControlItem29.Name = "layoutControlItem29";
            layoutControlItem29.Size = new System.Drawing.Size(57, 24);
            layoutControlItem29.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem29.TextVisible = false;
            // 
            // layoutControlItem30
            // 
            layoutControlItem30.Control = cbDatabasesPolicy;
            layoutControlItem30.Location = new System.Drawing.Point(74, 24);
            layoutControlItem30.Name = "layoutControlItem30";
            layoutControlItem30.Size = new System.Drawing.Size(235, 24);
            layoutControlItem30.TextSize = new System.Drawing.Size(0, 0);
            InitializeComponentPart2();
            InitializeComponentPart3();
            InitializeComponentPart4();
            InitializeComponentPart5();
        }
    }
}
