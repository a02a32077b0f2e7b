namespace SelsaRen.Manage.UI.Controls.Options
{
    partial class GeneralOptionsControl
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
            this.lcRoot = new DevExpress.XtraLayout.LayoutControl();
            this.cbFolders = new DevExpress.XtraEditors.ComboBoxEdit();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.ceDefaultFolders = new DevExpress.XtraEditors.CheckEdit();
            this.usageStatistics = new SelsaRen.Common.UI.Controls.TelemetryOptions();
            this.updateOptions = new SelsaRen.Common.Controls.UpdateOptions();
            this.themeChooser = new SelsaRen.Common.UI.Controls.ThemeChooser();
            this.gtCopyright = new SelsaRen.Common.UI.Controls.GroupTitle();
            this.cbCrdSize = new DevExpress.XtraEditors.ComboBoxEdit();
            this.seCrdValue = new DevExpress.XtraEditors.SpinEdit();
            this.ceOnlyIfCRD = new DevExpress.XtraEditors.CheckEdit();
            this.cbArchiveDataPeriod = new DevExpress.XtraEditors.ComboBoxEdit();
            this.seArchiveDataValue = new DevExpress.XtraEditors.SpinEdit();
            this.ceArchiveData = new DevExpress.XtraEditors.CheckEdit();
            this.gtDataRetention = new SelsaRen.Common.UI.Controls.GroupTitle();
            this.ceCreateQuickSnapshot = new DevExpress.XtraEditors.CheckEdit();
            this.ceRunQuickHealthCheck = new DevExpress.XtraEditors.CheckEdit();
            this.gtActionOnRegister = new SelsaRen.Common.UI.Controls.GroupTitle();
            this.ceAuthor = new DevExpress.XtraEditors.CheckEdit();
            this.ceLegal = new DevExpress.XtraEditors.CheckEdit();
            this.ceLink = new DevExpress.XtraEditors.CheckEdit();
            this.ceText = new DevExpress.XtraEditors.CheckEdit();
            this.txtAuthor = new DevExpress.XtraEditors.TextEdit();
            this.txtLegal = new DevExpress.XtraEditors.TextEdit();
            this.txtLink = new DevExpress.XtraEditors.TextEdit();
            this.txtText = new DevExpress.XtraEditors.MemoEdit();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciActionOnRegister = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciQuickHealthCheck = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciSnapshot = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciDataRetention = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciArchiveDataOlder = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciArchiveDataValue = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciArchiveDataPeriod = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lciOnlyIfCRD = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lciCrdValue = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lciCrdSize = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lciCopyright = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem5 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lciAuthor = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciLegal = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciLink = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciText = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciAuthorValue = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciLegalValue = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem7 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lciLinkValue = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciTextValue = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciTheme = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciUpdate = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem8 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem10 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem11 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem6 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem9 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem12 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem13 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.lcRoot)).BeginInit();
            this.lcRoot.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbFolders.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceDefaultFolders.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCrdSize.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.seCrdValue.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceOnlyIfCRD.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbArchiveDataPeriod.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.seArchiveDataValue.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceArchiveData.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceCreateQuickSnapshot.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceRunQuickHealthCheck.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceAuthor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceLegal.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceLink.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceText.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAuthor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLegal.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLink.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtText.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciActionOnRegister)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciQuickHealthCheck)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSnapshot)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciDataRetention)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciArchiveDataOlder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciArchiveDataValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciArchiveDataPeriod)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciOnlyIfCRD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCrdValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCrdSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCopyright)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAuthor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciLegal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciLink)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAuthorValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciLegalValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciLinkValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciTextValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciTheme)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciUpdate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            this.SuspendLayout();
            // 
            // lcRoot
            // 
            this.lcRoot.AllowCustomization = false;
            this.lcRoot.Controls.Add(this.cbFolders);
            this.lcRoot.Controls.Add(this.ceDefaultFolders);
            this.lcRoot.Controls.Add(this.usageStatistics);
            this.lcRoot.Controls.Add(this.updateOptions);
            this.lcRoot.Controls.Add(this.themeChooser);
            this.lcRoot.Controls.Add(this.gtCopyright);
            this.lcRoot.Controls.Add(this.cbCrdSize);
            this.lcRoot.Controls.Add(this.seCrdValue);
            this.lcRoot.Controls.Add(this.ceOnlyIfCRD);
            this.lcRoot.Controls.Add(this.cbArchiveDataPeriod);
            this.lcRoot.Controls.Add(this.seArchiveDataValue);
            this.lcRoot.Controls.Add(this.ceArchiveData);
            this.lcRoot.Controls.Add(this.gtDataRetention);
            this.lcRoot.Controls.Add(this.ceCreateQuickSnapshot);
            this.lcRoot.Controls.Add(this.ceRunQuickHealthCheck);
            this.lcRoot.Controls.Add(this.gtActionOnRegister);
            this.lcRoot.Controls.Add(this.ceAuthor);
            this.lcRoot.Controls.Add(this.ceLegal);
            this.lcRoot.Controls.Add(this.ceLink);
            this.lcRoot.Controls.Add(this.ceText);
            this.lcRoot.Controls.Add(this.txtAuthor);
            this.lcRoot.Controls.Add(this.txtLegal);
            this.lcRoot.Controls.Add(this.txtLink);
            this.lcRoot.Controls.Add(this.txtText);
            this.lcRoot.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcRoot.Location = new System.Drawing.Point(0, 0);
            this.lcRoot.Name = "lcRoot";
            this.lcRoot.Root = this.Root;
            this.lcRoot.Size = new System.Drawing.Size(471, 546);
            this.lcRoot.TabIndex = 0;
            this.lcRoot.Text = "layoutControl1";
            // 
            // cbFolders
            // 
            this.cbFolders.Enabled = false;
            this.cbFolders.Location = new System.Drawing.Point(191, 87);
            this.cbFolders.MenuManager = this.barManager1;
            this.cbFolders.Name = "cbFolders";
            this.cbFolders.Properties.AutoComplete = false;
            this.cbFolders.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbFolders.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbFolders.Size = new System.Drawing.Size(278, 20);
            this.cbFolders.StyleController = this.lcRoot;
            this.cbFolders.TabIndex = 29;
            // 
            // barManager1
            // 
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManager1;
            this.barDockControlTop.Size = new System.Drawing.Size(471, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 546);
            this.barDockControlBottom.Manager = this.barManager1;
            this.barDockControlBottom.Size = new System.Drawing.Size(471, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Manager = this.barManager1;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 546);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(471, 0);
            this.barDockControlRight.Manager = this.barManager1;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 546);
            // 
            // ceDefaultFolders
            // 
            this.ceDefaultFolders.Location = new System.Drawing.Point(22, 87);
            this.ceDefaultFolders.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.ceDefaultFolders.MenuManager = this.barManager1;
            this.ceDefaultFolders.Name = "ceDefaultFolders";
            this.ceDefaultFolders.Properties.Caption = "Add discovered SQL Servers to:";
            this.ceDefaultFolders.Size = new System.Drawing.Size(165, 20);
            this.ceDefaultFolders.StyleController = this.lcRoot;
            this.ceDefaultFolders.TabIndex = 27;
            this.ceDefaultFolders.CheckedChanged += new System.EventHandler(this.ceDefaultFolders_CheckedChanged);
            // 
            // usageStatistics
            // 
            this.usageStatistics.Location = new System.Drawing.Point(2, 488);
            this.usageStatistics.Name = "usageStatistics";
            this.usageStatistics.Size = new System.Drawing.Size(467, 56);
            this.usageStatistics.TabIndex = 26;
            this.usageStatistics.TelemetryOption = null;
            // 
            // updateOptions
            // 
            this.updateOptions.Location = new System.Drawing.Point(2, 432);
            this.updateOptions.Name = "updateOptions";
            this.updateOptions.Size = new System.Drawing.Size(467, 52);
            this.updateOptions.TabIndex = 25;
            this.updateOptions.UpdaterOptions = null;
            // 
            // themeChooser
            // 
            this.themeChooser.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.themeChooser.Location = new System.Drawing.Point(2, 367);
            this.themeChooser.Name = "themeChooser";
            this.themeChooser.Size = new System.Drawing.Size(467, 51);
            this.themeChooser.TabIndex = 24;
            this.themeChooser.ThemeOptions = null;
            // 
            // gtCopyright
            // 
            this.gtCopyright.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.gtCopyright.BottomSpacing = true;
            this.gtCopyright.Image = null;
            this.gtCopyright.Location = new System.Drawing.Point(2, 205);
            this.gtCopyright.Name = "gtCopyright";
            this.gtCopyright.Size = new System.Drawing.Size(445, 42);
            this.gtCopyright.TabIndex = 15;
            this.gtCopyright.Title = "Copyright";
            this.gtCopyright.TopSpacing = true;
            // 
            // cbCrdSize
            // 
            this.cbCrdSize.EditValue = "";
            this.cbCrdSize.Enabled = false;
            this.cbCrdSize.Location = new System.Drawing.Point(251, 181);
            this.cbCrdSize.Name = "cbCrdSize";
            this.cbCrdSize.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbCrdSize.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbCrdSize.Size = new System.Drawing.Size(73, 20);
            this.cbCrdSize.StyleController = this.lcRoot;
            this.cbCrdSize.TabIndex = 14;
            // 
            // seCrdValue
            // 
            this.seCrdValue.EditValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.seCrdValue.Enabled = false;
            this.seCrdValue.Location = new System.Drawing.Point(186, 181);
            this.seCrdValue.Name = "seCrdValue";
            this.seCrdValue.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.seCrdValue.Properties.Mask.EditMask = "n0";
            this.seCrdValue.Properties.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.seCrdValue.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.seCrdValue.Size = new System.Drawing.Size(53, 20);
            this.seCrdValue.StyleController = this.lcRoot;
            this.seCrdValue.TabIndex = 13;
            // 
            // ceOnlyIfCRD
            // 
            this.ceOnlyIfCRD.Location = new System.Drawing.Point(42, 181);
            this.ceOnlyIfCRD.Name = "ceOnlyIfCRD";
            this.ceOnlyIfCRD.Properties.Caption = "Only if CRD is >";
            this.ceOnlyIfCRD.Size = new System.Drawing.Size(127, 20);
            this.ceOnlyIfCRD.StyleController = this.lcRoot;
            this.ceOnlyIfCRD.TabIndex = 12;
            this.ceOnlyIfCRD.CheckedChanged += new System.EventHandler(this.ceOnlyIfCRD_CheckedChanged);
            // 
            // cbArchiveDataPeriod
            // 
            this.cbArchiveDataPeriod.EditValue = "";
            this.cbArchiveDataPeriod.Enabled = false;
            this.cbArchiveDataPeriod.Location = new System.Drawing.Point(252, 157);
            this.cbArchiveDataPeriod.Name = "cbArchiveDataPeriod";
            this.cbArchiveDataPeriod.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbArchiveDataPeriod.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbArchiveDataPeriod.Size = new System.Drawing.Size(73, 20);
            this.cbArchiveDataPeriod.StyleController = this.lcRoot;
            this.cbArchiveDataPeriod.TabIndex = 11;
            // 
            // seArchiveDataValue
            // 
            this.seArchiveDataValue.EditValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.seArchiveDataValue.Enabled = false;
            this.seArchiveDataValue.Location = new System.Drawing.Point(187, 157);
            this.seArchiveDataValue.Name = "seArchiveDataValue";
            this.seArchiveDataValue.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.seArchiveDataValue.Properties.Mask.EditMask = "n0";
            this.seArchiveDataValue.Properties.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.seArchiveDataValue.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.seArchiveDataValue.Size = new System.Drawing.Size(53, 20);
            this.seArchiveDataValue.StyleController = this.lcRoot;
            this.seArchiveDataValue.TabIndex = 10;
            // 
            // ceArchiveData
            // 
            this.ceArchiveData.Location = new System.Drawing.Point(22, 157);
            this.ceArchiveData.Name = "ceArchiveData";
            this.ceArchiveData.Properties.Caption = "Archive data older than:";
            this.ceArchiveData.Size = new System.Drawing.Size(148, 20);
            this.ceArchiveData.StyleController = this.lcRoot;
            this.ceArchiveData.TabIndex = 9;
            this.ceArchiveData.CheckedChanged += new System.EventHandler(this.ceArchiveData_CheckedChanged);
            // 
            // gtDataRetention
            // 
            this.gtDataRetention.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.gtDataRetention.BottomSpacing = true;
            this.gtDataRetention.Image = null;
            this.gtDataRetention.Location = new System.Drawing.Point(2, 111);
            this.gtDataRetention.Name = "gtDataRetention";
            this.gtDataRetention.Size = new System.Drawing.Size(445, 42);
            this.gtDataRetention.TabIndex = 8;
            this.gtDataRetention.Title = "Data retention";
            this.gtDataRetention.TopSpacing = true;
            // 
            // ceCreateQuickSnapshot
            // 
            this.ceCreateQuickSnapshot.Location = new System.Drawing.Point(22, 63);
            this.ceCreateQuickSnapshot.Name = "ceCreateQuickSnapshot";
            this.ceCreateQuickSnapshot.Properties.Caption = "Create quick snapshot";
            this.ceCreateQuickSnapshot.Size = new System.Drawing.Size(139, 20);
            this.ceCreateQuickSnapshot.StyleController = this.lcRoot;
            this.ceCreateQuickSnapshot.TabIndex = 7;
            // 
            // ceRunQuickHealthCheck
            // 
            this.ceRunQuickHealthCheck.EditValue = true;
            this.ceRunQuickHealthCheck.Location = new System.Drawing.Point(22, 39);
            this.ceRunQuickHealthCheck.Name = "ceRunQuickHealthCheck";
            this.ceRunQuickHealthCheck.Properties.Caption = "Run quick health check";
            this.ceRunQuickHealthCheck.Size = new System.Drawing.Size(140, 20);
            this.ceRunQuickHealthCheck.StyleController = this.lcRoot;
            this.ceRunQuickHealthCheck.TabIndex = 5;
            // 
            // gtActionOnRegister
            // 
            this.gtActionOnRegister.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.gtActionOnRegister.BottomSpacing = true;
            this.gtActionOnRegister.Image = null;
            this.gtActionOnRegister.Location = new System.Drawing.Point(2, 2);
            this.gtActionOnRegister.Name = "gtActionOnRegister";
            this.gtActionOnRegister.Size = new System.Drawing.Size(445, 33);
            this.gtActionOnRegister.TabIndex = 4;
            this.gtActionOnRegister.Title = "Action on SQL Server register";
            this.gtActionOnRegister.TopSpacing = false;
            // 
            // ceAuthor
            // 
            this.ceAuthor.Location = new System.Drawing.Point(18, 251);
            this.ceAuthor.Name = "ceAuthor";
            this.ceAuthor.Properties.Caption = "Author:";
            this.ceAuthor.Size = new System.Drawing.Size(64, 20);
            this.ceAuthor.StyleController = this.lcRoot;
            this.ceAuthor.TabIndex = 16;
            this.ceAuthor.CheckedChanged += new System.EventHandler(this.ceAuthor_CheckedChanged);
            // 
            // ceLegal
            // 
            this.ceLegal.Location = new System.Drawing.Point(18, 275);
            this.ceLegal.Name = "ceLegal";
            this.ceLegal.Properties.Caption = "Legal:";
            this.ceLegal.Size = new System.Drawing.Size(57, 20);
            this.ceLegal.StyleController = this.lcRoot;
            this.ceLegal.TabIndex = 17;
            this.ceLegal.CheckedChanged += new System.EventHandler(this.ceLegal_CheckedChanged);
            // 
            // ceLink
            // 
            this.ceLink.Location = new System.Drawing.Point(18, 299);
            this.ceLink.Name = "ceLink";
            this.ceLink.Properties.Caption = "Link:";
            this.ceLink.Size = new System.Drawing.Size(49, 20);
            this.ceLink.StyleController = this.lcRoot;
            this.ceLink.TabIndex = 18;
            this.ceLink.CheckedChanged += new System.EventHandler(this.ceLink_CheckedChanged);
            // 
            // ceText
            // 
            this.ceText.Location = new System.Drawing.Point(18, 323);
            this.ceText.Name = "ceText";
            this.ceText.Properties.Caption = "Text:";
            this.ceText.Size = new System.Drawing.Size(51, 20);
            this.ceText.StyleController = this.lcRoot;
            this.ceText.TabIndex = 19;
            this.ceText.CheckedChanged += new System.EventHandler(this.ceText_CheckedChanged);
            // 
            // txtAuthor
            // 
            this.txtAuthor.EditValue = "[Insert author here]";
            this.txtAuthor.Enabled = false;
            this.txtAuthor.Location = new System.Drawing.Point(189, 251);
            this.txtAuthor.Name = "txtAuthor";
            this.txtAuthor.Size = new System.Drawing.Size(280, 20);
            this.txtAuthor.StyleController = this.lcRoot;
            this.txtAuthor.TabIndex = 20;
            // 
            // txtLegal
            // 
            this.txtLegal.EditValue = "[Insert company here]";
            this.txtLegal.Enabled = false;
            this.txtLegal.Location = new System.Drawing.Point(189, 275);
            this.txtLegal.Name = "txtLegal";
            this.txtLegal.Size = new System.Drawing.Size(280, 20);
            this.txtLegal.StyleController = this.lcRoot;
            this.txtLegal.TabIndex = 21;
            // 
            // txtLink
            // 
            this.txtLink.EditValue = "http://";
            this.txtLink.Enabled = false;
            this.txtLink.Location = new System.Drawing.Point(189, 299);
            this.txtLink.Name = "txtLink";
            this.txtLink.Size = new System.Drawing.Size(280, 20);
            this.txtLink.StyleController = this.lcRoot;
            this.txtLink.TabIndex = 22;
            // 
            // txtText
            // 
            this.txtText.EditValue = "[Insert some comments here]";
            this.txtText.Enabled = false;
            this.txtText.Location = new System.Drawing.Point(189, 323);
            this.txtText.Name = "txtText";
            this.txtText.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.txtText.Size = new System.Drawing.Size(280, 30);
            this.txtText.StyleController = this.lcRoot;
            this.txtText.TabIndex = 23;
            this.txtText.TextChanged += new System.EventHandler(this.txtText_TextChanged);
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciActionOnRegister,
            this.lciQuickHealthCheck,
            this.lciSnapshot,
            this.lciDataRetention,
            this.lciArchiveDataOlder,
            this.lciArchiveDataValue,
            this.lciArchiveDataPeriod,
            this.emptySpaceItem2,
            this.lciOnlyIfCRD,
            this.emptySpaceItem3,
            this.lciCrdValue,
            this.emptySpaceItem4,
            this.lciCrdSize,
            this.emptySpaceItem1,
            this.lciCopyright,
            this.emptySpaceItem5,
            this.lciAuthor,
            this.lciLegal,
            this.lciLink,
            this.lciText,
            this.lciAuthorValue,
            this.lciLegalValue,
            this.emptySpaceItem7,
            this.lciLinkValue,
            this.lciTextValue,
            this.lciTheme,
            this.lciUpdate,
            this.emptySpaceItem8,
            this.emptySpaceItem10,
            this.emptySpaceItem11,
            this.layoutControlItem1,
            this.emptySpaceItem6,
            this.emptySpaceItem9,
            this.emptySpaceItem12,
            this.emptySpaceItem13,
            this.layoutControlItem2,
            this.layoutControlItem4});
            this.Root.Name = "Root";
            this.Root.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.Root.Size = new System.Drawing.Size(471, 546);
            this.Root.TextVisible = false;
            // 
            // lciActionOnRegister
            // 
            this.lciActionOnRegister.Control = this.gtActionOnRegister;
            this.lciActionOnRegister.Location = new System.Drawing.Point(0, 0);
            this.lciActionOnRegister.MaxSize = new System.Drawing.Size(449, 37);
            this.lciActionOnRegister.MinSize = new System.Drawing.Size(449, 37);
            this.lciActionOnRegister.Name = "lciActionOnRegister";
            this.lciActionOnRegister.Size = new System.Drawing.Size(471, 37);
            this.lciActionOnRegister.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciActionOnRegister.TextSize = new System.Drawing.Size(0, 0);
            this.lciActionOnRegister.TextVisible = false;
            // 
            // lciQuickHealthCheck
            // 
            this.lciQuickHealthCheck.Control = this.ceRunQuickHealthCheck;
            this.lciQuickHealthCheck.Location = new System.Drawing.Point(0, 37);
            this.lciQuickHealthCheck.Name = "lciQuickHealthCheck";
            this.lciQuickHealthCheck.Size = new System.Drawing.Size(164, 24);
            this.lciQuickHealthCheck.Spacing = new DevExpress.XtraLayout.Utils.Padding(20, 0, 0, 0);
            this.lciQuickHealthCheck.TextSize = new System.Drawing.Size(0, 0);
            this.lciQuickHealthCheck.TextVisible = false;
            // 
            // lciSnapshot
            // 
            this.lciSnapshot.Control = this.ceCreateQuickSnapshot;
            this.lciSnapshot.Location = new System.Drawing.Point(0, 61);
            this.lciSnapshot.Name = "lciSnapshot";
            this.lciSnapshot.Size = new System.Drawing.Size(163, 24);
            this.lciSnapshot.Spacing = new DevExpress.XtraLayout.Utils.Padding(20, 0, 0, 0);
            this.lciSnapshot.TextSize = new System.Drawing.Size(0, 0);
            this.lciSnapshot.TextVisible = false;
            // 
            // lciDataRetention
            // 
            this.lciDataRetention.Control = this.gtDataRetention;
            this.lciDataRetention.Location = new System.Drawing.Point(0, 109);
            this.lciDataRetention.MaxSize = new System.Drawing.Size(449, 46);
            this.lciDataRetention.MinSize = new System.Drawing.Size(449, 46);
            this.lciDataRetention.Name = "lciDataRetention";
            this.lciDataRetention.Size = new System.Drawing.Size(471, 46);
            this.lciDataRetention.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciDataRetention.TextSize = new System.Drawing.Size(0, 0);
            this.lciDataRetention.TextVisible = false;
            this.lciDataRetention.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // lciArchiveDataOlder
            // 
            this.lciArchiveDataOlder.Control = this.ceArchiveData;
            this.lciArchiveDataOlder.Location = new System.Drawing.Point(0, 155);
            this.lciArchiveDataOlder.Name = "lciArchiveDataOlder";
            this.lciArchiveDataOlder.Size = new System.Drawing.Size(172, 24);
            this.lciArchiveDataOlder.Spacing = new DevExpress.XtraLayout.Utils.Padding(20, 0, 0, 0);
            this.lciArchiveDataOlder.TextSize = new System.Drawing.Size(0, 0);
            this.lciArchiveDataOlder.TextVisible = false;
            this.lciArchiveDataOlder.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // lciArchiveDataValue
            // 
            this.lciArchiveDataValue.Control = this.seArchiveDataValue;
            this.lciArchiveDataValue.Location = new System.Drawing.Point(185, 155);
            this.lciArchiveDataValue.Name = "lciArchiveDataValue";
            this.lciArchiveDataValue.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 10, 2, 2);
            this.lciArchiveDataValue.Size = new System.Drawing.Size(65, 24);
            this.lciArchiveDataValue.TextSize = new System.Drawing.Size(0, 0);
            this.lciArchiveDataValue.TextVisible = false;
            this.lciArchiveDataValue.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // lciArchiveDataPeriod
            // 
            this.lciArchiveDataPeriod.Control = this.cbArchiveDataPeriod;
            this.lciArchiveDataPeriod.Location = new System.Drawing.Point(250, 155);
            this.lciArchiveDataPeriod.Name = "lciArchiveDataPeriod";
            this.lciArchiveDataPeriod.Size = new System.Drawing.Size(77, 24);
            this.lciArchiveDataPeriod.TextSize = new System.Drawing.Size(0, 0);
            this.lciArchiveDataPeriod.TextVisible = false;
            this.lciArchiveDataPeriod.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(327, 155);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(144, 24);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            this.emptySpaceItem2.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // lciOnlyIfCRD
            // 
            this.lciOnlyIfCRD.Control = this.ceOnlyIfCRD;
            this.lciOnlyIfCRD.Location = new System.Drawing.Point(0, 179);
            this.lciOnlyIfCRD.Name = "lciOnlyIfCRD";
            this.lciOnlyIfCRD.Size = new System.Drawing.Size(171, 24);
            this.lciOnlyIfCRD.Spacing = new DevExpress.XtraLayout.Utils.Padding(40, 0, 0, 0);
            this.lciOnlyIfCRD.TextSize = new System.Drawing.Size(0, 0);
            this.lciOnlyIfCRD.TextVisible = false;
            this.lciOnlyIfCRD.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.Location = new System.Drawing.Point(171, 179);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(13, 24);
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            this.emptySpaceItem3.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // lciCrdValue
            // 
            this.lciCrdValue.Control = this.seCrdValue;
            this.lciCrdValue.Location = new System.Drawing.Point(184, 179);
            this.lciCrdValue.Name = "lciCrdValue";
            this.lciCrdValue.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 10, 2, 2);
            this.lciCrdValue.Size = new System.Drawing.Size(65, 24);
            this.lciCrdValue.TextSize = new System.Drawing.Size(0, 0);
            this.lciCrdValue.TextVisible = false;
            this.lciCrdValue.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // emptySpaceItem4
            // 
            this.emptySpaceItem4.AllowHotTrack = false;
            this.emptySpaceItem4.Location = new System.Drawing.Point(16, 345);
            this.emptySpaceItem4.Name = "emptySpaceItem4";
            this.emptySpaceItem4.Size = new System.Drawing.Size(161, 10);
            this.emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciCrdSize
            // 
            this.lciCrdSize.Control = this.cbCrdSize;
            this.lciCrdSize.Location = new System.Drawing.Point(249, 179);
            this.lciCrdSize.Name = "lciCrdSize";
            this.lciCrdSize.Size = new System.Drawing.Size(77, 24);
            this.lciCrdSize.TextSize = new System.Drawing.Size(0, 0);
            this.lciCrdSize.TextVisible = false;
            this.lciCrdSize.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(172, 155);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(13, 24);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            this.emptySpaceItem1.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // lciCopyright
            // 
            this.lciCopyright.Control = this.gtCopyright;
            this.lciCopyright.Location = new System.Drawing.Point(0, 203);
            this.lciCopyright.MaxSize = new System.Drawing.Size(449, 46);
            this.lciCopyright.MinSize = new System.Drawing.Size(449, 46);
            this.lciCopyright.Name = "lciCopyright";
            this.lciCopyright.Size = new System.Drawing.Size(471, 46);
            this.lciCopyright.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciCopyright.TextSize = new System.Drawing.Size(0, 0);
            this.lciCopyright.TextVisible = false;
            // 
            // emptySpaceItem5
            // 
            this.emptySpaceItem5.AllowHotTrack = false;
            this.emptySpaceItem5.Location = new System.Drawing.Point(0, 249);
            this.emptySpaceItem5.Name = "emptySpaceItem5";
            this.emptySpaceItem5.Size = new System.Drawing.Size(16, 106);
            this.emptySpaceItem5.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciAuthor
            // 
            this.lciAuthor.Control = this.ceAuthor;
            this.lciAuthor.Location = new System.Drawing.Point(16, 249);
            this.lciAuthor.Name = "lciAuthor";
            this.lciAuthor.Size = new System.Drawing.Size(68, 24);
            this.lciAuthor.TextSize = new System.Drawing.Size(0, 0);
            this.lciAuthor.TextVisible = false;
            // 
            // lciLegal
            // 
            this.lciLegal.Control = this.ceLegal;
            this.lciLegal.Location = new System.Drawing.Point(16, 273);
            this.lciLegal.Name = "lciLegal";
            this.lciLegal.Size = new System.Drawing.Size(61, 24);
            this.lciLegal.TextSize = new System.Drawing.Size(0, 0);
            this.lciLegal.TextVisible = false;
            // 
            // lciLink
            // 
            this.lciLink.Control = this.ceLink;
            this.lciLink.Location = new System.Drawing.Point(16, 297);
            this.lciLink.Name = "lciLink";
            this.lciLink.Size = new System.Drawing.Size(53, 24);
            this.lciLink.TextSize = new System.Drawing.Size(0, 0);
            this.lciLink.TextVisible = false;
            // 
            // lciText
            // 
            this.lciText.Control = this.ceText;
            this.lciText.Location = new System.Drawing.Point(16, 321);
            this.lciText.Name = "lciText";
            this.lciText.Size = new System.Drawing.Size(55, 24);
            this.lciText.TextSize = new System.Drawing.Size(0, 0);
            this.lciText.TextVisible = false;
            // 
            // lciAuthorValue
            // 
            this.lciAuthorValue.Control = this.txtAuthor;
            this.lciAuthorValue.Location = new System.Drawing.Point(187, 249);
            this.lciAuthorValue.Name = "lciAuthorValue";
            this.lciAuthorValue.Size = new System.Drawing.Size(284, 24);
            this.lciAuthorValue.TextSize = new System.Drawing.Size(0, 0);
            this.lciAuthorValue.TextVisible = false;
            // 
            // lciLegalValue
            // 
            this.lciLegalValue.Control = this.txtLegal;
            this.lciLegalValue.Location = new System.Drawing.Point(187, 273);
            this.lciLegalValue.Name = "lciLegalValue";
            this.lciLegalValue.Size = new System.Drawing.Size(284, 24);
            this.lciLegalValue.TextSize = new System.Drawing.Size(0, 0);
            this.lciLegalValue.TextVisible = false;
            // 
            // emptySpaceItem7
            // 
            this.emptySpaceItem7.AllowHotTrack = false;
            this.emptySpaceItem7.Location = new System.Drawing.Point(177, 249);
            this.emptySpaceItem7.Name = "emptySpaceItem7";
            this.emptySpaceItem7.Size = new System.Drawing.Size(10, 106);
            this.emptySpaceItem7.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciLinkValue
            // 
            this.lciLinkValue.Control = this.txtLink;
            this.lciLinkValue.Location = new System.Drawing.Point(187, 297);
            this.lciLinkValue.Name = "lciLinkValue";
            this.lciLinkValue.Size = new System.Drawing.Size(284, 24);
            this.lciLinkValue.TextSize = new System.Drawing.Size(0, 0);
            this.lciLinkValue.TextVisible = false;
            // 
            // lciTextValue
            // 
            this.lciTextValue.Control = this.txtText;
            this.lciTextValue.Location = new System.Drawing.Point(187, 321);
            this.lciTextValue.Name = "lciTextValue";
            this.lciTextValue.Size = new System.Drawing.Size(284, 34);
            this.lciTextValue.TextSize = new System.Drawing.Size(0, 0);
            this.lciTextValue.TextVisible = false;
            // 
            // lciTheme
            // 
            this.lciTheme.Control = this.themeChooser;
            this.lciTheme.Location = new System.Drawing.Point(0, 355);
            this.lciTheme.Name = "lciTheme";
            this.lciTheme.Size = new System.Drawing.Size(471, 75);
            this.lciTheme.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 10, 10);
            this.lciTheme.TextSize = new System.Drawing.Size(0, 0);
            this.lciTheme.TextVisible = false;
            // 
            // lciUpdate
            // 
            this.lciUpdate.Control = this.updateOptions;
            this.lciUpdate.Location = new System.Drawing.Point(0, 430);
            this.lciUpdate.Name = "lciUpdate";
            this.lciUpdate.Size = new System.Drawing.Size(471, 56);
            this.lciUpdate.TextSize = new System.Drawing.Size(0, 0);
            this.lciUpdate.TextVisible = false;
            // 
            // emptySpaceItem8
            // 
            this.emptySpaceItem8.AllowHotTrack = false;
            this.emptySpaceItem8.Location = new System.Drawing.Point(164, 37);
            this.emptySpaceItem8.Name = "emptySpaceItem8";
            this.emptySpaceItem8.Size = new System.Drawing.Size(307, 24);
            this.emptySpaceItem8.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem10
            // 
            this.emptySpaceItem10.AllowHotTrack = false;
            this.emptySpaceItem10.Location = new System.Drawing.Point(163, 61);
            this.emptySpaceItem10.Name = "emptySpaceItem10";
            this.emptySpaceItem10.Size = new System.Drawing.Size(308, 24);
            this.emptySpaceItem10.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem11
            // 
            this.emptySpaceItem11.AllowHotTrack = false;
            this.emptySpaceItem11.Location = new System.Drawing.Point(326, 179);
            this.emptySpaceItem11.Name = "emptySpaceItem11";
            this.emptySpaceItem11.Size = new System.Drawing.Size(145, 24);
            this.emptySpaceItem11.TextSize = new System.Drawing.Size(0, 0);
            this.emptySpaceItem11.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.usageStatistics;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 486);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(471, 60);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // emptySpaceItem6
            // 
            this.emptySpaceItem6.AllowHotTrack = false;
            this.emptySpaceItem6.Location = new System.Drawing.Point(84, 249);
            this.emptySpaceItem6.Name = "emptySpaceItem6";
            this.emptySpaceItem6.Size = new System.Drawing.Size(93, 24);
            this.emptySpaceItem6.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem9
            // 
            this.emptySpaceItem9.AllowHotTrack = false;
            this.emptySpaceItem9.Location = new System.Drawing.Point(77, 273);
            this.emptySpaceItem9.Name = "emptySpaceItem9";
            this.emptySpaceItem9.Size = new System.Drawing.Size(100, 24);
            this.emptySpaceItem9.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem12
            // 
            this.emptySpaceItem12.AllowHotTrack = false;
            this.emptySpaceItem12.Location = new System.Drawing.Point(69, 297);
            this.emptySpaceItem12.Name = "emptySpaceItem12";
            this.emptySpaceItem12.Size = new System.Drawing.Size(108, 24);
            this.emptySpaceItem12.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem13
            // 
            this.emptySpaceItem13.AllowHotTrack = false;
            this.emptySpaceItem13.Location = new System.Drawing.Point(71, 321);
            this.emptySpaceItem13.Name = "emptySpaceItem13";
            this.emptySpaceItem13.Size = new System.Drawing.Size(106, 24);
            this.emptySpaceItem13.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.ceDefaultFolders;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 85);
            this.layoutControlItem2.MaxSize = new System.Drawing.Size(0, 24);
            this.layoutControlItem2.MinSize = new System.Drawing.Size(1, 1);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(189, 24);
            this.layoutControlItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem2.Spacing = new DevExpress.XtraLayout.Utils.Padding(20, 0, 0, 0);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.cbFolders;
            this.layoutControlItem4.Location = new System.Drawing.Point(189, 85);
            this.layoutControlItem4.MinSize = new System.Drawing.Size(1, 1);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(282, 24);
            this.layoutControlItem4.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem4.TextVisible = false;
            // 
            // GeneralOptionsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lcRoot);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "GeneralOptionsControl";
            this.Size = new System.Drawing.Size(471, 546);
            ((System.ComponentModel.ISupportInitialize)(this.lcRoot)).EndInit();
            this.lcRoot.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbFolders.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceDefaultFolders.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCrdSize.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.seCrdValue.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceOnlyIfCRD.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbArchiveDataPeriod.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.seArchiveDataValue.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceArchiveData.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceCreateQuickSnapshot.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceRunQuickHealthCheck.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceAuthor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceLegal.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceLink.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceText.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAuthor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLegal.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLink.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtText.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciActionOnRegister)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciQuickHealthCheck)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSnapshot)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciDataRetention)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciArchiveDataOlder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciArchiveDataValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciArchiveDataPeriod)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciOnlyIfCRD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCrdValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCrdSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCopyright)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAuthor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciLegal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciLink)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAuthorValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciLegalValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciLinkValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciTextValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciTheme)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciUpdate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private DevExpress.XtraLayout.LayoutControl lcRoot;
        private SelsaRen.Common.UI.Controls.GroupTitle gtCopyright;
        private DevExpress.XtraEditors.ComboBoxEdit cbCrdSize;
        private DevExpress.XtraEditors.SpinEdit seCrdValue;
        private DevExpress.XtraEditors.CheckEdit ceOnlyIfCRD;
        private DevExpress.XtraEditors.ComboBoxEdit cbArchiveDataPeriod;
        private DevExpress.XtraEditors.SpinEdit seArchiveDataValue;
        private DevExpress.XtraEditors.CheckEdit ceArchiveData;
        private SelsaRen.Common.UI.Controls.GroupTitle gtDataRetention;
        private DevExpress.XtraEditors.CheckEdit ceCreateQuickSnapshot;
        private DevExpress.XtraEditors.CheckEdit ceRunQuickHealthCheck;
        private SelsaRen.Common.UI.Controls.GroupTitle gtActionOnRegister;
        private DevExpress.XtraEditors.CheckEdit ceAuthor;
        private DevExpress.XtraEditors.CheckEdit ceLegal;
        private DevExpress.XtraEditors.CheckEdit ceLink;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraLayout.LayoutControlItem lciActionOnRegister;
        private DevExpress.XtraLayout.LayoutControlItem lciQuickHealthCheck;
        private DevExpress.XtraLayout.LayoutControlItem lciSnapshot;
        private DevExpress.XtraLayout.LayoutControlItem lciDataRetention;
        private DevExpress.XtraLayout.LayoutControlItem lciArchiveDataOlder;
        private DevExpress.XtraLayout.LayoutControlItem lciArchiveDataValue;
        private DevExpress.XtraLayout.LayoutControlItem lciArchiveDataPeriod;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.LayoutControlItem lciOnlyIfCRD;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraLayout.LayoutControlItem lciCrdValue;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
        private DevExpress.XtraLayout.LayoutControlItem lciCrdSize;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.LayoutControlItem lciCopyright;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem5;
        private DevExpress.XtraLayout.LayoutControlItem lciAuthor;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem7;
        private DevExpress.XtraLayout.LayoutControlItem lciLegal;
        private DevExpress.XtraLayout.LayoutControlItem lciLink;
        private DevExpress.XtraEditors.CheckEdit ceText;
        private DevExpress.XtraLayout.LayoutControlItem lciText;
        private SelsaRen.Common.Controls.UpdateOptions updateOptions;
        private SelsaRen.Common.UI.Controls.ThemeChooser themeChooser;
        private DevExpress.XtraEditors.TextEdit txtAuthor;
        private DevExpress.XtraEditors.TextEdit txtLegal;
        private DevExpress.XtraEditors.TextEdit txtLink;
        private DevExpress.XtraEditors.MemoEdit txtText;
        private DevExpress.XtraLayout.LayoutControlItem lciAuthorValue;
        private DevExpress.XtraLayout.LayoutControlItem lciLegalValue;
        private DevExpress.XtraLayout.LayoutControlItem lciLinkValue;
        private DevExpress.XtraLayout.LayoutControlItem lciTextValue;
        private DevExpress.XtraLayout.LayoutControlItem lciTheme;
        private DevExpress.XtraLayout.LayoutControlItem lciUpdate;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem8;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem10;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem11;
        private SelsaRen.Common.UI.Controls.TelemetryOptions usageStatistics;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem6;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem9;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem12;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem13;
        private DevExpress.XtraEditors.ComboBoxEdit cbFolders;
        private DevExpress.XtraEditors.CheckEdit ceDefaultFolders;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
    }
}
