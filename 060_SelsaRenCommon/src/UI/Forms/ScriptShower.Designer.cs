namespace SelsaRen.Common.UI.Forms
{
    partial class ScriptShower
    {
        private System.ComponentModel.IContainer components;
        private SelsaRen.Common.UI.Controls.SqlEditor sqlEditor;
        private DevExpress.XtraBars.Ribbon.RibbonControl rbnMain;
        private DevExpress.XtraBars.BarButtonItem btnSave;
        private DevExpress.XtraBars.BarButtonItem btnExecute;
        private DevExpress.XtraBars.BarButtonItem btnCheckSyntax;
        private DevExpress.XtraBars.BarButtonItem btnUndo;
        private DevExpress.XtraBars.BarButtonItem btnRedo;
        private DevExpress.XtraBars.BarButtonItem btnCut;
        private DevExpress.XtraBars.BarButtonItem btnCopy;
        private DevExpress.XtraBars.BarButtonItem btnPaste;
        private DevExpress.XtraBars.BarButtonItem btnFind;
        private DevExpress.XtraBars.BarButtonItem btnGoTo;
        private DevExpress.XtraBars.BarButtonItem btnReplace;
        private DevExpress.XtraBars.BarButtonItem btnLineNumbers;
        private DevExpress.XtraBars.Ribbon.RibbonPage tpEditor;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup pgFile;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup pgSQL;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rgEdit;
        private DevExpress.XtraBars.BarStaticItem lblMachineName;
        private DevExpress.XtraBars.BarStaticItem lblDatabase;
        private DevExpress.XtraBars.BarStaticItem lblUser;
        private DevExpress.XtraBars.BarStaticItem lblLine;
        private DevExpress.XtraBars.Ribbon.RibbonStatusBar ribbonStatusBar;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rgView;
        private DevExpress.XtraBars.PopupMenu pmSaveAs;
        private DevExpress.XtraBars.BarButtonItem btnSaveAs;
        private DevExpress.XtraBars.BarEditItem txtCurrentLine;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit riteLineNumber;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEdit2;
        private DevExpress.XtraBars.Docking.DockManager dmMain;
        private DevExpress.XtraBars.Docking.DockPanel dpFind;
        private DevExpress.XtraBars.Docking.ControlContainer dpcFind;
        private DevExpress.XtraBars.Docking.DockPanel dockPanel1;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel1_Container;
        private DevExpress.XtraBars.Docking.DockPanel dpMessages;
        private DevExpress.XtraBars.Docking.ControlContainer dpcMessages;
        private DevExpress.XtraBars.Docking.AutoHideContainer hideContainerBottom;
        private DevExpress.XtraBars.Docking.DockPanel dpReplace;
        private DevExpress.XtraBars.Docking.ControlContainer dpcReplace;
        private DevExpress.XtraBars.BarButtonItem btnMessages;
        private DevExpress.XtraBars.BarButtonItem btnConnect;
        private DevExpress.XtraBars.BarButtonItem btnCancelExecution;
        private DevExpress.XtraRichEdit.RichEditControl rtbMessages;
        private DevExpress.XtraBars.Docking.DockPanel findReplaceContainer;
        private DevExpress.XtraBars.Docking.AutoHideContainer hideContainerRight;
        private DevExpress.XtraBars.BarButtonItem btnWordWrap;
        private SelsaRen.Common.UI.Controls.SqlEditorFind sqlEditorFind1;
        private SelsaRen.Common.UI.Controls.SqlEditorReplace sqlEditorReplace1;
        private DevExpress.XtraBars.BarAndDockingController barAndDockingController;
        private DevExpress.Utils.ToolTipController toolTipController;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem2 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.SuperToolTip superToolTip3 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem3 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.SuperToolTip superToolTip4 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem4 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.SuperToolTip superToolTip5 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem5 = new DevExpress.Utils.ToolTipTitleItem();
            this.sqlEditor = new SelsaRen.Common.UI.Controls.SqlEditor();
            this.rbnMain = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.barAndDockingController = new DevExpress.XtraBars.BarAndDockingController(this.components);
            this.btnSave = new DevExpress.XtraBars.BarButtonItem();
            this.pmSaveAs = new DevExpress.XtraBars.PopupMenu(this.components);
            this.btnSaveAs = new DevExpress.XtraBars.BarButtonItem();
            this.btnExecute = new DevExpress.XtraBars.BarButtonItem();
            this.btnCheckSyntax = new DevExpress.XtraBars.BarButtonItem();
            this.btnUndo = new DevExpress.XtraBars.BarButtonItem();
            this.btnRedo = new DevExpress.XtraBars.BarButtonItem();
            this.btnCut = new DevExpress.XtraBars.BarButtonItem();
            this.btnCopy = new DevExpress.XtraBars.BarButtonItem();
            this.btnPaste = new DevExpress.XtraBars.BarButtonItem();
            this.btnFind = new DevExpress.XtraBars.BarButtonItem();
            this.btnGoTo = new DevExpress.XtraBars.BarButtonItem();
            this.btnReplace = new DevExpress.XtraBars.BarButtonItem();
            this.btnLineNumbers = new DevExpress.XtraBars.BarButtonItem();
            this.lblMachineName = new DevExpress.XtraBars.BarStaticItem();
            this.lblDatabase = new DevExpress.XtraBars.BarStaticItem();
            this.lblUser = new DevExpress.XtraBars.BarStaticItem();
            this.lblLine = new DevExpress.XtraBars.BarStaticItem();
            this.txtCurrentLine = new DevExpress.XtraBars.BarEditItem();
            this.riteLineNumber = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.btnMessages = new DevExpress.XtraBars.BarButtonItem();
            this.btnConnect = new DevExpress.XtraBars.BarButtonItem();
            this.btnCancelExecution = new DevExpress.XtraBars.BarButtonItem();
            this.btnWordWrap = new DevExpress.XtraBars.BarButtonItem();
            this.tpEditor = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.pgFile = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.pgSQL = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rgEdit = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rgView = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.repositoryItemButtonEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.repositoryItemButtonEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.ribbonStatusBar = new DevExpress.XtraBars.Ribbon.RibbonStatusBar();
            this.toolTipController = new DevExpress.Utils.ToolTipController(this.components);
            this.dmMain = new DevExpress.XtraBars.Docking.DockManager(this.components);
            this.hideContainerBottom = new DevExpress.XtraBars.Docking.AutoHideContainer();
            this.dpMessages = new DevExpress.XtraBars.Docking.DockPanel();
            this.dpcMessages = new DevExpress.XtraBars.Docking.ControlContainer();
            this.rtbMessages = new DevExpress.XtraRichEdit.RichEditControl();
            this.hideContainerRight = new DevExpress.XtraBars.Docking.AutoHideContainer();
            this.findReplaceContainer = new DevExpress.XtraBars.Docking.DockPanel();
            this.dpFind = new DevExpress.XtraBars.Docking.DockPanel();
            this.dpcFind = new DevExpress.XtraBars.Docking.ControlContainer();
            this.sqlEditorFind1 = new SelsaRen.Common.UI.Controls.SqlEditorFind();
            this.dpReplace = new DevExpress.XtraBars.Docking.DockPanel();
            this.dpcReplace = new DevExpress.XtraBars.Docking.ControlContainer();
            this.sqlEditorReplace1 = new SelsaRen.Common.UI.Controls.SqlEditorReplace();
            this.dockPanel1 = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel1_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            ((System.ComponentModel.ISupportInitialize)(this.rbnMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pmSaveAs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riteLineNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dmMain)).BeginInit();
            this.hideContainerBottom.SuspendLayout();
            this.dpMessages.SuspendLayout();
            this.dpcMessages.SuspendLayout();
            this.hideContainerRight.SuspendLayout();
            this.findReplaceContainer.SuspendLayout();
            this.dpFind.SuspendLayout();
            this.dpcFind.SuspendLayout();
            this.dpReplace.SuspendLayout();
            this.dpcReplace.SuspendLayout();
            this.dockPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // sqlEditor
            // 
            this.sqlEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sqlEditor.EnableContextMenu = false;
            this.sqlEditor.File = null;
            this.sqlEditor.LineNumbers = false;
            this.sqlEditor.Location = new System.Drawing.Point(0, 132);
            this.sqlEditor.MarkCurrentLine = true;
            this.sqlEditor.Name = "sqlEditor";
            this.sqlEditor.Size = new System.Drawing.Size(1007, 455);
            this.sqlEditor.SqlEditorScrollBarType = SelsaRen.Common.UI.Controls.SqlEditorScrollBarType.ForcedVertical;
            this.sqlEditor.TabIndex = 5;
            this.sqlEditor.WordWrap = true;
            this.sqlEditor.CurrentLineChanged += new System.EventHandler(this.sqlEditor_CurrentLineChanged);
            this.sqlEditor.LineCountChanged += new System.EventHandler(this.TotalLinesCountChanged);
            this.sqlEditor.ScriptChanged += new System.EventHandler(this.OnTextChanged);
            this.sqlEditor.UndoRedoChanged += new System.EventHandler(this.UndoRedoChanged);
            // 
            // rbnMain
            // 
            this.rbnMain.Controller = this.barAndDockingController;
            this.rbnMain.ExpandCollapseItem.Id = 0;
            this.rbnMain.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.rbnMain.ExpandCollapseItem,
            this.btnSave,
            this.btnExecute,
            this.btnCheckSyntax,
            this.btnUndo,
            this.btnRedo,
            this.btnCut,
            this.btnCopy,
            this.btnPaste,
            this.btnFind,
            this.btnGoTo,
            this.btnReplace,
            this.btnLineNumbers,
            this.lblMachineName,
            this.lblDatabase,
            this.lblUser,
            this.lblLine,
            this.btnSaveAs,
            this.txtCurrentLine,
            this.btnMessages,
            this.btnConnect,
            this.btnCancelExecution,
            this.btnWordWrap,
            this.rbnMain.SearchEditItem});
            this.rbnMain.Location = new System.Drawing.Point(0, 0);
            this.rbnMain.MaxItemId = 11;
            this.rbnMain.Name = "rbnMain";
            this.rbnMain.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.tpEditor});
            this.rbnMain.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.riteLineNumber,
            this.repositoryItemButtonEdit1,
            this.repositoryItemButtonEdit2});
            this.rbnMain.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonControlStyle.Office2013;
            this.rbnMain.ShowApplicationButton = DevExpress.Utils.DefaultBoolean.False;
            this.rbnMain.ShowDisplayOptionsMenuButton = DevExpress.Utils.DefaultBoolean.False;
            this.rbnMain.ShowPageHeadersMode = DevExpress.XtraBars.Ribbon.ShowPageHeadersMode.Hide;
            this.rbnMain.Size = new System.Drawing.Size(1028, 132);
            this.rbnMain.StatusBar = this.ribbonStatusBar;
            this.rbnMain.ToolbarLocation = DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbarLocation.Hidden;
            this.rbnMain.ToolTipController = this.toolTipController;
            this.rbnMain.ShowCustomizationMenu += new DevExpress.XtraBars.Ribbon.RibbonCustomizationMenuEventHandler(this.DisableRibbonMenu);
            // 
            // barAndDockingController
            // 
            this.barAndDockingController.PropertiesBar.ScaleIcons = false;
            this.barAndDockingController.PropertiesDocking.ViewStyle = DevExpress.XtraBars.Docking2010.Views.DockingViewStyle.Light;
            // 
            // btnSave
            // 
            this.btnSave.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.btnSave.Caption = "Save";
            this.btnSave.DropDownControl = this.pmSaveAs;
            this.btnSave.Id = 1;
            this.btnSave.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S));
            this.btnSave.Name = "btnSave";
            this.btnSave.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnSave.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnSave);
            // 
            // pmSaveAs
            // 
            this.pmSaveAs.ItemLinks.Add(this.btnSaveAs);
            this.pmSaveAs.MenuDrawMode = DevExpress.XtraBars.MenuDrawMode.SmallImagesText;
            this.pmSaveAs.Name = "pmSaveAs";
            this.pmSaveAs.Ribbon = this.rbnMain;
            // 
            // btnSaveAs
            // 
            this.btnSaveAs.Caption = "Save as";
            this.btnSaveAs.Id = 1;
            this.btnSaveAs.Name = "btnSaveAs";
            this.btnSaveAs.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnSaveAs.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnSaveAs);
            // 
            // btnExecute
            // 
            this.btnExecute.Caption = "Execute";
            this.btnExecute.Id = 3;
            this.btnExecute.ItemShortcut = new DevExpress.XtraBars.BarShortcut(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Alt) | System.Windows.Forms.Keys.X));
            this.btnExecute.Name = "btnExecute";
            this.btnExecute.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnExecute.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnExecute);
            // 
            // btnCheckSyntax
            // 
            this.btnCheckSyntax.Caption = "Check syntax";
            this.btnCheckSyntax.Id = 4;
            this.btnCheckSyntax.ItemShortcut = new DevExpress.XtraBars.BarShortcut(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Alt) | System.Windows.Forms.Keys.S));
            this.btnCheckSyntax.Name = "btnCheckSyntax";
            this.btnCheckSyntax.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnCheckSyntax.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnCheckSyntax);
            // 
            // btnUndo
            // 
            this.btnUndo.Caption = "Undo";
            this.btnUndo.Id = 5;
            this.btnUndo.Name = "btnUndo";
            this.btnUndo.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            toolTipTitleItem1.Text = "Undo (Ctrl + Z)";
            superToolTip1.Items.Add(toolTipTitleItem1);
            this.btnUndo.SuperTip = superToolTip1;
            this.btnUndo.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnUndo);
            // 
            // btnRedo
            // 
            this.btnRedo.Caption = "Redo";
            this.btnRedo.Id = 6;
            this.btnRedo.Name = "btnRedo";
            this.btnRedo.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            toolTipTitleItem2.Text = "Redo (Ctrl + Y)";
            superToolTip2.Items.Add(toolTipTitleItem2);
            this.btnRedo.SuperTip = superToolTip2;
            this.btnRedo.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnRedo);
            // 
            // btnCut
            // 
            this.btnCut.Caption = "Cut";
            this.btnCut.Id = 7;
            this.btnCut.Name = "btnCut";
            this.btnCut.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            toolTipTitleItem3.Text = "Cut (Ctrl + X)";
            superToolTip3.Items.Add(toolTipTitleItem3);
            this.btnCut.SuperTip = superToolTip3;
            this.btnCut.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnCut);
            // 
            // btnCopy
            // 
            this.btnCopy.Caption = "Copy";
            this.btnCopy.Id = 8;
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            toolTipTitleItem4.Text = "Copy (Ctrl + C)";
            superToolTip4.Items.Add(toolTipTitleItem4);
            this.btnCopy.SuperTip = superToolTip4;
            this.btnCopy.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnCopy);
            // 
            // btnPaste
            // 
            this.btnPaste.Caption = "Paste";
            this.btnPaste.Id = 9;
            this.btnPaste.Name = "btnPaste";
            this.btnPaste.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            toolTipTitleItem5.Text = "Paste (Ctrl + V)";
            superToolTip5.Items.Add(toolTipTitleItem5);
            this.btnPaste.SuperTip = superToolTip5;
            this.btnPaste.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnPaste);
            // 
            // btnFind
            // 
            this.btnFind.Caption = "Find";
            this.btnFind.Id = 13;
            this.btnFind.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F));
            this.btnFind.Name = "btnFind";
            this.btnFind.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnFind.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnFind);
            // 
            // btnGoTo
            // 
            this.btnGoTo.Caption = "Go to";
            this.btnGoTo.Id = 16;
            this.btnGoTo.Name = "btnGoTo";
            // 
            // btnReplace
            // 
            this.btnReplace.Caption = "Replace";
            this.btnReplace.Id = 17;
            this.btnReplace.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.H));
            this.btnReplace.Name = "btnReplace";
            this.btnReplace.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnReplace.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnReplace);
            // 
            // btnLineNumbers
            // 
            this.btnLineNumbers.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.btnLineNumbers.Caption = "Line numbers";
            this.btnLineNumbers.Down = true;
            this.btnLineNumbers.Id = 18;
            this.btnLineNumbers.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N));
            this.btnLineNumbers.Name = "btnLineNumbers";
            this.btnLineNumbers.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnLineNumbers.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnLineNumbers);
            // 
            // lblMachineName
            // 
            this.lblMachineName.Caption = "Machine name";
            this.lblMachineName.Id = 19;
            this.lblMachineName.Name = "lblMachineName";
            // 
            // lblDatabase
            // 
            this.lblDatabase.Caption = "Server database";
            this.lblDatabase.Id = 20;
            this.lblDatabase.Name = "lblDatabase";
            // 
            // lblUser
            // 
            this.lblUser.Caption = "User";
            this.lblUser.Id = 21;
            this.lblUser.Name = "lblUser";
            // 
            // lblLine
            // 
            this.lblLine.Caption = "Line:";
            this.lblLine.Id = 23;
            this.lblLine.Name = "lblLine";
            this.lblLine.Width = 33;
            // 
            // txtCurrentLine
            // 
            this.txtCurrentLine.Caption = "/ 0";
            this.txtCurrentLine.CaptionAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.txtCurrentLine.Edit = this.riteLineNumber;
            this.txtCurrentLine.Id = 2;
            this.txtCurrentLine.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.G));
            this.txtCurrentLine.Name = "txtCurrentLine";
            // 
            // riteLineNumber
            // 
            this.riteLineNumber.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.riteLineNumber.Appearance.Options.UseFont = true;
            this.riteLineNumber.Appearance.Options.UseTextOptions = true;
            this.riteLineNumber.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.riteLineNumber.AutoHeight = false;
            this.riteLineNumber.DisplayFormat.FormatString = "{0}";
            this.riteLineNumber.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.riteLineNumber.EditFormat.FormatString = "{0}";
            this.riteLineNumber.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.riteLineNumber.Name = "riteLineNumber";
            // 
            // btnMessages
            // 
            this.btnMessages.Caption = "Messages";
            this.btnMessages.Id = 7;
            this.btnMessages.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.M));
            this.btnMessages.Name = "btnMessages";
            this.btnMessages.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnMessages.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnMessages);
            // 
            // btnConnect
            // 
            this.btnConnect.Caption = "Connect";
            this.btnConnect.Id = 8;
            this.btnConnect.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Q));
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnConnect.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnConnect);
            // 
            // btnCancelExecution
            // 
            this.btnCancelExecution.Caption = "Cancel execution";
            this.btnCancelExecution.Id = 9;
            this.btnCancelExecution.ItemShortcut = new DevExpress.XtraBars.BarShortcut(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Alt) | System.Windows.Forms.Keys.C));
            this.btnCancelExecution.Name = "btnCancelExecution";
            this.btnCancelExecution.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnCancelExecution.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // btnWordWrap
            // 
            this.btnWordWrap.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.btnWordWrap.Caption = "Word wrap";
            this.btnWordWrap.Down = true;
            this.btnWordWrap.Id = 10;
            this.btnWordWrap.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.W));
            this.btnWordWrap.Name = "btnWordWrap";
            this.btnWordWrap.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnWordWrap.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnWordWrap);
            // 
            // tpEditor
            // 
            this.tpEditor.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.pgFile,
            this.pgSQL,
            this.rgEdit,
            this.rgView});
            this.tpEditor.Name = "tpEditor";
            this.tpEditor.Text = "Editor";
            // 
            // pgFile
            // 
            this.pgFile.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.pgFile.ItemLinks.Add(this.btnSave);
            this.pgFile.Name = "pgFile";
            this.pgFile.Text = "File";
            // 
            // pgSQL
            // 
            this.pgSQL.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.pgSQL.ItemLinks.Add(this.btnExecute);
            this.pgSQL.ItemLinks.Add(this.btnCancelExecution);
            this.pgSQL.ItemLinks.Add(this.btnCheckSyntax);
            this.pgSQL.ItemLinks.Add(this.btnConnect);
            this.pgSQL.Name = "pgSQL";
            this.pgSQL.Text = "SQL";
            // 
            // rgEdit
            // 
            this.rgEdit.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.rgEdit.ItemLinks.Add(this.btnUndo);
            this.rgEdit.ItemLinks.Add(this.btnRedo);
            this.rgEdit.ItemLinks.Add(this.btnCut);
            this.rgEdit.ItemLinks.Add(this.btnCopy);
            this.rgEdit.ItemLinks.Add(this.btnPaste);
            this.rgEdit.Name = "rgEdit";
            this.rgEdit.Text = "Edit";
            // 
            // rgView
            // 
            this.rgView.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.rgView.ItemLinks.Add(this.btnMessages);
            this.rgView.ItemLinks.Add(this.btnFind);
            this.rgView.ItemLinks.Add(this.btnReplace);
            this.rgView.ItemLinks.Add(this.btnWordWrap);
            this.rgView.ItemLinks.Add(this.btnLineNumbers);
            this.rgView.Name = "rgView";
            this.rgView.Text = "View";
            // 
            // repositoryItemButtonEdit1
            // 
            this.repositoryItemButtonEdit1.AutoHeight = false;
            this.repositoryItemButtonEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemButtonEdit1.Name = "repositoryItemButtonEdit1";
            // 
            // repositoryItemButtonEdit2
            // 
            this.repositoryItemButtonEdit2.AutoHeight = false;
            this.repositoryItemButtonEdit2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemButtonEdit2.Name = "repositoryItemButtonEdit2";
            // 
            // ribbonStatusBar
            // 
            this.ribbonStatusBar.ItemLinks.Add(this.lblMachineName);
            this.ribbonStatusBar.ItemLinks.Add(this.lblDatabase);
            this.ribbonStatusBar.ItemLinks.Add(this.lblUser);
            this.ribbonStatusBar.ItemLinks.Add(this.lblLine);
            this.ribbonStatusBar.ItemLinks.Add(this.txtCurrentLine);
            this.ribbonStatusBar.Location = new System.Drawing.Point(0, 608);
            this.ribbonStatusBar.Name = "ribbonStatusBar";
            this.ribbonStatusBar.Ribbon = this.rbnMain;
            this.ribbonStatusBar.Size = new System.Drawing.Size(1028, 24);
            // 
            // toolTipController
            // 
            this.toolTipController.AppearanceTitle.Options.UseFont = true;
            // 
            // dmMain
            // 
            this.dmMain.AutoHideContainers.AddRange(new DevExpress.XtraBars.Docking.AutoHideContainer[] {
            this.hideContainerBottom,
            this.hideContainerRight});
            this.dmMain.Controller = this.barAndDockingController;
            this.dmMain.Form = this;
            this.dmMain.HiddenPanels.AddRange(new DevExpress.XtraBars.Docking.DockPanel[] {
            this.dockPanel1});
            this.dmMain.TopZIndexControls.AddRange(new string[] {
            "DevExpress.XtraBars.BarDockControl",
            "DevExpress.XtraBars.StandaloneBarDockControl",
            "System.Windows.Forms.StatusBar",
            "System.Windows.Forms.MenuStrip",
            "System.Windows.Forms.StatusStrip",
            "DevExpress.XtraBars.Ribbon.RibbonStatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonControl",
            "DevExpress.XtraBars.Navigation.OfficeNavigationBar",
            "DevExpress.XtraBars.Navigation.TileNavPane"});
            // 
            // hideContainerBottom
            // 
            this.hideContainerBottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.hideContainerBottom.Controls.Add(this.dpMessages);
            this.hideContainerBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.hideContainerBottom.Location = new System.Drawing.Point(0, 587);
            this.hideContainerBottom.Name = "hideContainerBottom";
            this.hideContainerBottom.Size = new System.Drawing.Size(1007, 21);
            // 
            // dpMessages
            // 
            this.dpMessages.Controls.Add(this.dpcMessages);
            this.dpMessages.Dock = DevExpress.XtraBars.Docking.DockingStyle.Bottom;
            this.dpMessages.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.dpMessages.ID = new System.Guid("02f27778-ae15-42e2-826f-b341bc44c932");
            this.dpMessages.Location = new System.Drawing.Point(0, 0);
            this.dpMessages.Name = "dpMessages";
            this.dpMessages.OriginalSize = new System.Drawing.Size(200, 220);
            this.dpMessages.SavedDock = DevExpress.XtraBars.Docking.DockingStyle.Bottom;
            this.dpMessages.SavedIndex = 0;
            this.dpMessages.Size = new System.Drawing.Size(1009, 220);
            this.dpMessages.Text = "Messages";
            this.dpMessages.Visibility = DevExpress.XtraBars.Docking.DockVisibility.AutoHide;
            // 
            // dpcMessages
            // 
            this.dpcMessages.Controls.Add(this.rtbMessages);
            this.dpcMessages.Location = new System.Drawing.Point(4, 23);
            this.dpcMessages.Name = "dpcMessages";
            this.dpcMessages.Size = new System.Drawing.Size(1001, 193);
            this.dpcMessages.TabIndex = 0;
            // 
            // rtbMessages
            // 
            this.rtbMessages.AcceptsEscape = false;
            this.rtbMessages.AcceptsReturn = false;
            this.rtbMessages.AcceptsTab = false;
            this.rtbMessages.ActiveViewType = DevExpress.XtraRichEdit.RichEditViewType.Simple;
            this.rtbMessages.Appearance.Text.Options.UseTextOptions = true;
            this.rtbMessages.Appearance.Text.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.rtbMessages.Appearance.Text.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.rtbMessages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtbMessages.LayoutUnit = DevExpress.XtraRichEdit.DocumentLayoutUnit.Pixel;
            this.rtbMessages.Location = new System.Drawing.Point(0, 0);
            this.rtbMessages.MenuManager = this.rbnMain;
            this.rtbMessages.Name = "rtbMessages";
            this.rtbMessages.Options.SpellChecker.AutoDetectDocumentCulture = false;
            this.rtbMessages.Options.TableOptions.GridLines = DevExpress.XtraRichEdit.RichEditTableGridLinesVisibility.Hidden;
            this.rtbMessages.Options.VerticalRuler.Visibility = DevExpress.XtraRichEdit.RichEditRulerVisibility.Hidden;
            this.rtbMessages.Options.VerticalScrollbar.Visibility = DevExpress.XtraRichEdit.RichEditScrollbarVisibility.Visible;
            this.rtbMessages.ReadOnly = true;
            this.rtbMessages.Size = new System.Drawing.Size(1001, 193);
            this.rtbMessages.TabIndex = 5;
            this.rtbMessages.Views.SimpleView.Padding = new System.Windows.Forms.Padding(3, 2, 0, 0);
            // 
            // hideContainerRight
            // 
            this.hideContainerRight.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.hideContainerRight.Controls.Add(this.findReplaceContainer);
            this.hideContainerRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.hideContainerRight.Location = new System.Drawing.Point(1007, 132);
            this.hideContainerRight.Name = "hideContainerRight";
            this.hideContainerRight.Size = new System.Drawing.Size(21, 476);
            // 
            // findReplaceContainer
            // 
            this.findReplaceContainer.ActiveChild = this.dpFind;
            this.findReplaceContainer.Controls.Add(this.dpFind);
            this.findReplaceContainer.Controls.Add(this.dpReplace);
            this.findReplaceContainer.Dock = DevExpress.XtraBars.Docking.DockingStyle.Right;
            this.findReplaceContainer.FloatVertical = true;
            this.findReplaceContainer.ID = new System.Guid("6dcec0b5-89d3-4bbf-b959-b97bc833fec4");
            this.findReplaceContainer.Location = new System.Drawing.Point(0, 0);
            this.findReplaceContainer.Name = "findReplaceContainer";
            this.findReplaceContainer.OriginalSize = new System.Drawing.Size(284, 200);
            this.findReplaceContainer.SavedDock = DevExpress.XtraBars.Docking.DockingStyle.Right;
            this.findReplaceContainer.SavedIndex = 0;
            this.findReplaceContainer.Size = new System.Drawing.Size(284, 448);
            this.findReplaceContainer.Tabbed = true;
            this.findReplaceContainer.Text = "panelContainer1";
            this.findReplaceContainer.Visibility = DevExpress.XtraBars.Docking.DockVisibility.AutoHide;
            // 
            // dpFind
            // 
            this.dpFind.Controls.Add(this.dpcFind);
            this.dpFind.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dpFind.FloatVertical = true;
            this.dpFind.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.dpFind.ID = new System.Guid("4268088b-120d-4dee-9b95-82c6ca97899b");
            this.dpFind.Location = new System.Drawing.Point(4, 25);
            this.dpFind.Name = "dpFind";
            this.dpFind.OriginalSize = new System.Drawing.Size(276, 433);
            this.dpFind.Size = new System.Drawing.Size(277, 420);
            this.dpFind.Text = "Find";
            // 
            // dpcFind
            // 
            this.dpcFind.Controls.Add(this.sqlEditorFind1);
            this.dpcFind.Location = new System.Drawing.Point(0, 0);
            this.dpcFind.Name = "dpcFind";
            this.dpcFind.Size = new System.Drawing.Size(277, 420);
            this.dpcFind.TabIndex = 0;
            // 
            // sqlEditorFind1
            // 
            this.sqlEditorFind1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.sqlEditorFind1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sqlEditorFind1.Location = new System.Drawing.Point(0, 0);
            this.sqlEditorFind1.Name = "sqlEditorFind1";
            this.sqlEditorFind1.Size = new System.Drawing.Size(277, 420);
            this.sqlEditorFind1.SqlEditor = this.sqlEditor;
            this.sqlEditorFind1.TabIndex = 0;
            // 
            // dpReplace
            // 
            this.dpReplace.Controls.Add(this.dpcReplace);
            this.dpReplace.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dpReplace.FloatVertical = true;
            this.dpReplace.ID = new System.Guid("f717c990-fab7-4612-8869-d714524a778f");
            this.dpReplace.Location = new System.Drawing.Point(4, 25);
            this.dpReplace.Name = "dpReplace";
            this.dpReplace.OriginalSize = new System.Drawing.Size(276, 433);
            this.dpReplace.Padding = new System.Windows.Forms.Padding(10, 10, 10, 0);
            this.dpReplace.Size = new System.Drawing.Size(277, 420);
            this.dpReplace.Text = "Replace";
            // 
            // dpcReplace
            // 
            this.dpcReplace.Controls.Add(this.sqlEditorReplace1);
            this.dpcReplace.Location = new System.Drawing.Point(0, 0);
            this.dpcReplace.Name = "dpcReplace";
            this.dpcReplace.Size = new System.Drawing.Size(277, 420);
            this.dpcReplace.TabIndex = 0;
            // 
            // sqlEditorReplace1
            // 
            this.sqlEditorReplace1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.sqlEditorReplace1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sqlEditorReplace1.Location = new System.Drawing.Point(0, 0);
            this.sqlEditorReplace1.Name = "sqlEditorReplace1";
            this.sqlEditorReplace1.Size = new System.Drawing.Size(277, 420);
            this.sqlEditorReplace1.SqlEditor = this.sqlEditor;
            this.sqlEditorReplace1.TabIndex = 0;
            // 
            // dockPanel1
            // 
            this.dockPanel1.Controls.Add(this.dockPanel1_Container);
            this.dockPanel1.Dock = DevExpress.XtraBars.Docking.DockingStyle.Right;
            this.dockPanel1.ID = new System.Guid("fd8c08d8-ae59-443b-86b4-07df10489e43");
            this.dockPanel1.Location = new System.Drawing.Point(0, 0);
            this.dockPanel1.Name = "dockPanel1";
            this.dockPanel1.OriginalSize = new System.Drawing.Size(200, 200);
            this.dockPanel1.SavedDock = DevExpress.XtraBars.Docking.DockingStyle.Right;
            this.dockPanel1.SavedIndex = 0;
            this.dockPanel1.Size = new System.Drawing.Size(200, 346);
            this.dockPanel1.Text = "dockPanel1";
            this.dockPanel1.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;
            // 
            // dockPanel1_Container
            // 
            this.dockPanel1_Container.Location = new System.Drawing.Point(4, 23);
            this.dockPanel1_Container.Name = "dockPanel1_Container";
            this.dockPanel1_Container.Size = new System.Drawing.Size(192, 319);
            this.dockPanel1_Container.TabIndex = 0;
            // 
            // ScriptShower
            // 
            this.AllowDrop = true;
            this.AllowFormGlass = DevExpress.Utils.DefaultBoolean.True;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(1028, 632);
            this.Controls.Add(this.sqlEditor);
            this.Controls.Add(this.hideContainerBottom);
            this.Controls.Add(this.hideContainerRight);
            this.Controls.Add(this.ribbonStatusBar);
            this.Controls.Add(this.rbnMain);
            this.IconOptions.ShowIcon = false;
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(840, 500);
            this.Name = "ScriptShower";
            this.Ribbon = this.rbnMain;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.StatusBar = this.ribbonStatusBar;
            this.Text = "Results";
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.ScriptShower_HelpRequested);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ScriptShower_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.rbnMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pmSaveAs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riteLineNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dmMain)).EndInit();
            this.hideContainerBottom.ResumeLayout(false);
            this.dpMessages.ResumeLayout(false);
            this.dpcMessages.ResumeLayout(false);
            this.hideContainerRight.ResumeLayout(false);
            this.findReplaceContainer.ResumeLayout(false);
            this.dpFind.ResumeLayout(false);
            this.dpcFind.ResumeLayout(false);
            this.dpReplace.ResumeLayout(false);
            this.dpcReplace.ResumeLayout(false);
            this.dockPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
