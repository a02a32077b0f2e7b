namespace SelsaRen.Manage.UI.Controls
{
    partial class ScanControl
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
            this.components = new System.ComponentModel.Container();
            this.lcRoot = new DevExpress.XtraLayout.LayoutControl();
            this.btnSaveDisplay = new DevExpress.XtraEditors.SimpleButton();
            this.cmbCredentials = new DevExpress.XtraEditors.ComboBoxEdit();
            this.tePortTo = new DevExpress.XtraEditors.SpinEdit();
            this.tePortFrom = new DevExpress.XtraEditors.SpinEdit();
            this.chOther = new DevExpress.XtraEditors.CheckEdit();
            this.lblInclude = new DevExpress.XtraEditors.LabelControl();
            this.ceSSRSFilter = new DevExpress.XtraEditors.CheckEdit();
            this.ceSSISFilter = new DevExpress.XtraEditors.CheckEdit();
            this.ceSSASFilter = new DevExpress.XtraEditors.CheckEdit();
            this.cbSsrpMethod = new DevExpress.XtraEditors.CheckEdit();
            this.cbScmMethod = new DevExpress.XtraEditors.CheckEdit();
            this.cbWmiMethod = new DevExpress.XtraEditors.CheckEdit();
            this.cePort = new DevExpress.XtraEditors.CheckEdit();
            this.cbDomain = new DevExpress.XtraEditors.CheckEdit();
            this.teDomainName = new DevExpress.XtraEditors.TextEdit();
            this.teUser = new DevExpress.XtraEditors.TextEdit();
            this.tePassword = new DevExpress.XtraEditors.TextEdit();
            this.ceIP = new DevExpress.XtraEditors.CheckEdit();
            this.teIPFrom = new DevExpress.XtraEditors.TextEdit();
            this.teIPTo = new DevExpress.XtraEditors.TextEdit();
            this.ceSQLServerFilter = new DevExpress.XtraEditors.CheckEdit();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciCbDomain = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lciDomainName = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciDomainUser = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lciPassword = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem5 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lciIpScan = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciIpFrom = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem7 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lcpiIpTo = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciCePort = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem9 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lciWmiMethod = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciScmMethod = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciCeSsrpMethod = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem8 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciSQLServer = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciSSASFilter = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciSSISFilter = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciSSRSFilter = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem13 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem14 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lclPortFrom = new DevExpress.XtraLayout.LayoutControlItem();
            this.lclPortTo = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem15 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem10 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem11 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem12 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem16 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem17 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem18 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem19 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem6 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            ((System.ComponentModel.ISupportInitialize)(this.lcRoot)).BeginInit();
            this.lcRoot.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbCredentials.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tePortTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tePortFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chOther.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceSSRSFilter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceSSISFilter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceSSASFilter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbSsrpMethod.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbScmMethod.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbWmiMethod.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cePort.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbDomain.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teDomainName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teUser.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tePassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceIP.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teIPFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teIPTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceSQLServerFilter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCbDomain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciDomainName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciDomainUser)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciPassword)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciIpScan)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciIpFrom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcpiIpTo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCePort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciWmiMethod)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciScmMethod)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCeSsrpMethod)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSQLServer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSSASFilter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSSISFilter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSSRSFilter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lclPortFrom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lclPortTo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem18)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem19)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // lcRoot
            // 
            this.lcRoot.Controls.Add(this.btnSaveDisplay);
            this.lcRoot.Controls.Add(this.cmbCredentials);
            this.lcRoot.Controls.Add(this.tePortTo);
            this.lcRoot.Controls.Add(this.tePortFrom);
            this.lcRoot.Controls.Add(this.chOther);
            this.lcRoot.Controls.Add(this.lblInclude);
            this.lcRoot.Controls.Add(this.ceSSRSFilter);
            this.lcRoot.Controls.Add(this.ceSSISFilter);
            this.lcRoot.Controls.Add(this.ceSSASFilter);
            this.lcRoot.Controls.Add(this.cbSsrpMethod);
            this.lcRoot.Controls.Add(this.cbScmMethod);
            this.lcRoot.Controls.Add(this.cbWmiMethod);
            this.lcRoot.Controls.Add(this.cePort);
            this.lcRoot.Controls.Add(this.cbDomain);
            this.lcRoot.Controls.Add(this.teDomainName);
            this.lcRoot.Controls.Add(this.teUser);
            this.lcRoot.Controls.Add(this.tePassword);
            this.lcRoot.Controls.Add(this.ceIP);
            this.lcRoot.Controls.Add(this.teIPFrom);
            this.lcRoot.Controls.Add(this.teIPTo);
            this.lcRoot.Controls.Add(this.ceSQLServerFilter);
            this.lcRoot.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcRoot.Location = new System.Drawing.Point(0, 0);
            this.lcRoot.Name = "lcRoot";
            this.lcRoot.Root = this.Root;
            this.lcRoot.Size = new System.Drawing.Size(404, 410);
            this.lcRoot.TabIndex = 0;
            this.lcRoot.Text = "layoutControl1";
            // 
            // btnSaveDisplay
            // 
            this.btnSaveDisplay.Location = new System.Drawing.Point(352, 86);
            this.btnSaveDisplay.Name = "btnSaveDisplay";
            this.btnSaveDisplay.Size = new System.Drawing.Size(50, 20);
            this.btnSaveDisplay.StyleController = this.lcRoot;
            this.btnSaveDisplay.TabIndex = 30;
            this.btnSaveDisplay.Text = "Save";
            this.btnSaveDisplay.Click += new System.EventHandler(this.btnSaveDisplay_Click);
            // 
            // cmbCredentials
            // 
            this.cmbCredentials.Location = new System.Drawing.Point(119, 86);
            this.cmbCredentials.Name = "cmbCredentials";
            this.cmbCredentials.Properties.AutoComplete = false;
            this.cmbCredentials.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbCredentials.Size = new System.Drawing.Size(229, 20);
            this.cmbCredentials.StyleController = this.lcRoot;
            this.cmbCredentials.TabIndex = 29;
            this.cmbCredentials.SelectedValueChanged += new System.EventHandler(this.cmbCredentials_SelectedValueChanged);
            // 
            // tePortTo
            // 
            this.tePortTo.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tePortTo.Location = new System.Drawing.Point(243, 290);
            this.tePortTo.Name = "tePortTo";
            this.tePortTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.tePortTo.Properties.IsFloatValue = false;
            this.tePortTo.Properties.Mask.EditMask = "([0-9]{1,4}|[1-5][0-9]{4}|6[0-4][0-9]{3}|65[0-4][0-9]{2}|655[0-2][0-9]|6553[0-5])";
            this.tePortTo.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.tePortTo.Properties.MaxValue = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.tePortTo.Size = new System.Drawing.Size(105, 20);
            this.tePortTo.StyleController = this.lcRoot;
            this.tePortTo.TabIndex = 28;
            // 
            // tePortFrom
            // 
            this.tePortFrom.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tePortFrom.Location = new System.Drawing.Point(109, 290);
            this.tePortFrom.Name = "tePortFrom";
            this.tePortFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.tePortFrom.Properties.IsFloatValue = false;
            this.tePortFrom.Properties.Mask.EditMask = "([0-9]{1,4}|[1-5][0-9]{4}|6[0-4][0-9]{3}|65[0-4][0-9]{2}|655[0-2][0-9]|6553[0-5])";
            this.tePortFrom.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.tePortFrom.Properties.MaxValue = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.tePortFrom.Size = new System.Drawing.Size(85, 20);
            this.tePortFrom.StyleController = this.lcRoot;
            this.tePortFrom.TabIndex = 27;
            // 
            // chOther
            // 
            this.chOther.Location = new System.Drawing.Point(12, 196);
            this.chOther.Name = "chOther";
            this.chOther.Properties.Caption = "Other:";
            this.chOther.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.Radio;
            this.chOther.Properties.RadioGroupIndex = 1;
            this.chOther.Size = new System.Drawing.Size(65, 20);
            this.chOther.StyleController = this.lcRoot;
            this.chOther.TabIndex = 26;
            this.chOther.TabStop = false;
            this.chOther.CheckedChanged += new System.EventHandler(this.chOther_CheckedChanged);
            // 
            // lblInclude
            // 
            this.lblInclude.Location = new System.Drawing.Point(12, 2);
            this.lblInclude.Name = "lblInclude";
            this.lblInclude.Size = new System.Drawing.Size(58, 20);
            this.lblInclude.StyleController = this.lcRoot;
            this.lblInclude.TabIndex = 25;
            this.lblInclude.Text = "Include:";
            // 
            // ceSSRSFilter
            // 
            this.ceSSRSFilter.Location = new System.Drawing.Point(216, 26);
            this.ceSSRSFilter.Name = "ceSSRSFilter";
            this.ceSSRSFilter.Properties.Caption = "SSRS";
            this.ceSSRSFilter.Size = new System.Drawing.Size(48, 20);
            this.ceSSRSFilter.StyleController = this.lcRoot;
            this.ceSSRSFilter.TabIndex = 24;
            // 
            // ceSSISFilter
            // 
            this.ceSSISFilter.Location = new System.Drawing.Point(167, 26);
            this.ceSSISFilter.Name = "ceSSISFilter";
            this.ceSSISFilter.Properties.Caption = "SSIS";
            this.ceSSISFilter.Size = new System.Drawing.Size(45, 20);
            this.ceSSISFilter.StyleController = this.lcRoot;
            this.ceSSISFilter.TabIndex = 23;
            // 
            // ceSSASFilter
            // 
            this.ceSSASFilter.Location = new System.Drawing.Point(114, 26);
            this.ceSSASFilter.Name = "ceSSASFilter";
            this.ceSSASFilter.Properties.Caption = "SSAS";
            this.ceSSASFilter.Size = new System.Drawing.Size(49, 20);
            this.ceSSASFilter.StyleController = this.lcRoot;
            this.ceSSASFilter.TabIndex = 22;
            // 
            // cbSsrpMethod
            // 
            this.cbSsrpMethod.Location = new System.Drawing.Point(34, 372);
            this.cbSsrpMethod.Name = "cbSsrpMethod";
            this.cbSsrpMethod.Properties.Caption = "SSRP - SQL Server Resolution Protocol";
            this.cbSsrpMethod.Size = new System.Drawing.Size(368, 20);
            this.cbSsrpMethod.StyleController = this.lcRoot;
            this.cbSsrpMethod.TabIndex = 19;
            // 
            // cbScmMethod
            // 
            this.cbScmMethod.Location = new System.Drawing.Point(34, 348);
            this.cbScmMethod.Name = "cbScmMethod";
            this.cbScmMethod.Properties.Caption = "SCM - Service Control Manager";
            this.cbScmMethod.Size = new System.Drawing.Size(368, 20);
            this.cbScmMethod.StyleController = this.lcRoot;
            this.cbScmMethod.TabIndex = 18;
            // 
            // cbWmiMethod
            // 
            this.cbWmiMethod.Location = new System.Drawing.Point(34, 324);
            this.cbWmiMethod.Name = "cbWmiMethod";
            this.cbWmiMethod.Properties.Caption = "WMI - Windows Management Instrumentation";
            this.cbWmiMethod.Size = new System.Drawing.Size(368, 20);
            this.cbWmiMethod.StyleController = this.lcRoot;
            this.cbWmiMethod.TabIndex = 17;
            // 
            // cePort
            // 
            this.cePort.AutoSizeInLayoutControl = true;
            this.cePort.Location = new System.Drawing.Point(54, 267);
            this.cePort.Name = "cePort";
            this.cePort.Properties.Caption = "Port";
            this.cePort.Size = new System.Drawing.Size(51, 20);
            this.cePort.StyleController = this.lcRoot;
            this.cePort.TabIndex = 13;
            this.cePort.CheckedChanged += new System.EventHandler(this.cePort_CheckedChanged);
            // 
            // cbDomain
            // 
            this.cbDomain.EditValue = true;
            this.cbDomain.Location = new System.Drawing.Point(12, 62);
            this.cbDomain.Name = "cbDomain";
            this.cbDomain.Properties.Caption = "Domain:";
            this.cbDomain.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.Radio;
            this.cbDomain.Properties.RadioGroupIndex = 1;
            this.cbDomain.Size = new System.Drawing.Size(66, 20);
            this.cbDomain.StyleController = this.lcRoot;
            this.cbDomain.TabIndex = 5;
            this.cbDomain.CheckedChanged += new System.EventHandler(this.cbDomain_CheckedChanged);
            // 
            // teDomainName
            // 
            this.teDomainName.Location = new System.Drawing.Point(119, 112);
            this.teDomainName.Name = "teDomainName";
            this.teDomainName.Properties.Mask.EditMask = "(([0-9]|[1-9][0-9]|1[0-9]{2}|2[0-4][0-9]|25[0-5])\\.){3}([0-9]|[1-9][0-9]|1[0-9]{2}|2[0-4][0-9]|25[0-5])";
            this.teDomainName.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.teDomainName.Size = new System.Drawing.Size(229, 20);
            this.teDomainName.StyleController = this.lcRoot;
            this.teDomainName.TabIndex = 6;
            // 
            // teUser
            // 
            this.teUser.Location = new System.Drawing.Point(119, 136);
            this.teUser.Name = "teUser";
            this.teUser.Size = new System.Drawing.Size(229, 20);
            this.teUser.StyleController = this.lcRoot;
            this.teUser.TabIndex = 7;
            // 
            // tePassword
            // 
            this.tePassword.Location = new System.Drawing.Point(119, 160);
            this.tePassword.Name = "tePassword";
            this.tePassword.Properties.PasswordChar = '*';
            this.tePassword.Size = new System.Drawing.Size(229, 20);
            this.tePassword.StyleController = this.lcRoot;
            this.tePassword.TabIndex = 8;
            // 
            // ceIP
            // 
            this.ceIP.Location = new System.Drawing.Point(34, 220);
            this.ceIP.Name = "ceIP";
            this.ceIP.Properties.Caption = "IP";
            this.ceIP.Size = new System.Drawing.Size(43, 20);
            this.ceIP.StyleController = this.lcRoot;
            this.ceIP.TabIndex = 10;
            this.ceIP.CheckedChanged += new System.EventHandler(this.ceIP_CheckedChanged);
            // 
            // teIPFrom
            // 
            this.teIPFrom.Location = new System.Drawing.Point(89, 243);
            this.teIPFrom.Name = "teIPFrom";
            this.teIPFrom.Properties.Mask.EditMask = "(([0-9]|[1-9][0-9]|1[0-9]{2}|2[0-4][0-9]|25[0-5])\\.){3}([0-9]|[1-9][0-9]|1[0-9]{2}|2[0-4][0-9]|25[0-5])";
            this.teIPFrom.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.teIPFrom.Size = new System.Drawing.Size(105, 20);
            this.teIPFrom.StyleController = this.lcRoot;
            this.teIPFrom.TabIndex = 11;
            // 
            // teIPTo
            // 
            this.teIPTo.Location = new System.Drawing.Point(241, 243);
            this.teIPTo.Name = "teIPTo";
            this.teIPTo.Properties.Mask.EditMask = "(([0-9]|[1-9][0-9]|1[0-9]{2}|2[0-4][0-9]|25[0-5])\\.){3}([0-9]|[1-9][0-9]|1[0-9]{2}|2[0-4][0-9]|25[0-5])";
            this.teIPTo.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.teIPTo.Size = new System.Drawing.Size(107, 20);
            this.teIPTo.StyleController = this.lcRoot;
            this.teIPTo.TabIndex = 12;
            // 
            // ceSQLServerFilter
            // 
            this.ceSQLServerFilter.EditValue = true;
            this.ceSQLServerFilter.Location = new System.Drawing.Point(34, 26);
            this.ceSQLServerFilter.Name = "ceSQLServerFilter";
            this.ceSQLServerFilter.Properties.Caption = "SQL Server";
            this.ceSQLServerFilter.Size = new System.Drawing.Size(76, 20);
            this.ceSQLServerFilter.StyleController = this.lcRoot;
            this.ceSQLServerFilter.TabIndex = 21;
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciCbDomain,
            this.emptySpaceItem1,
            this.lciDomainName,
            this.lciDomainUser,
            this.emptySpaceItem4,
            this.lciPassword,
            this.emptySpaceItem5,
            this.lciIpScan,
            this.lciIpFrom,
            this.emptySpaceItem7,
            this.lcpiIpTo,
            this.lciCePort,
            this.emptySpaceItem9,
            this.lciWmiMethod,
            this.lciScmMethod,
            this.lciCeSsrpMethod,
            this.emptySpaceItem8,
            this.layoutControlItem1,
            this.lciSQLServer,
            this.lciSSASFilter,
            this.lciSSISFilter,
            this.lciSSRSFilter,
            this.emptySpaceItem13,
            this.layoutControlItem3,
            this.emptySpaceItem14,
            this.lclPortFrom,
            this.lclPortTo,
            this.layoutControlItem5,
            this.emptySpaceItem15,
            this.layoutControlItem6,
            this.emptySpaceItem2,
            this.emptySpaceItem3,
            this.emptySpaceItem10,
            this.emptySpaceItem11,
            this.emptySpaceItem12,
            this.emptySpaceItem16,
            this.emptySpaceItem17,
            this.emptySpaceItem18,
            this.emptySpaceItem19});
            this.Root.Name = "Root";
            this.Root.OptionsItemText.TextToControlDistance = 10;
            this.Root.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.Root.Size = new System.Drawing.Size(404, 410);
            this.Root.TextVisible = false;
            // 
            // lciCbDomain
            // 
            this.lciCbDomain.Control = this.cbDomain;
            this.lciCbDomain.Location = new System.Drawing.Point(0, 60);
            this.lciCbDomain.MinSize = new System.Drawing.Size(1, 1);
            this.lciCbDomain.Name = "lciCbDomain";
            this.lciCbDomain.Size = new System.Drawing.Size(80, 24);
            this.lciCbDomain.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciCbDomain.Spacing = new DevExpress.XtraLayout.Utils.Padding(10, 0, 0, 0);
            this.lciCbDomain.TextSize = new System.Drawing.Size(0, 0);
            this.lciCbDomain.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 396);
            this.emptySpaceItem1.MinSize = new System.Drawing.Size(1, 1);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(404, 14);
            this.emptySpaceItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciDomainName
            // 
            this.lciDomainName.Control = this.teDomainName;
            this.lciDomainName.Location = new System.Drawing.Point(0, 110);
            this.lciDomainName.MinSize = new System.Drawing.Size(1, 1);
            this.lciDomainName.Name = "lciDomainName";
            this.lciDomainName.Size = new System.Drawing.Size(350, 24);
            this.lciDomainName.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciDomainName.Spacing = new DevExpress.XtraLayout.Utils.Padding(40, 0, 0, 0);
            this.lciDomainName.Text = "DNS server:";
            this.lciDomainName.TextSize = new System.Drawing.Size(67, 13);
            // 
            // lciDomainUser
            // 
            this.lciDomainUser.Control = this.teUser;
            this.lciDomainUser.Location = new System.Drawing.Point(0, 134);
            this.lciDomainUser.MinSize = new System.Drawing.Size(1, 1);
            this.lciDomainUser.Name = "lciDomainUser";
            this.lciDomainUser.Size = new System.Drawing.Size(350, 24);
            this.lciDomainUser.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciDomainUser.Spacing = new DevExpress.XtraLayout.Utils.Padding(40, 0, 0, 0);
            this.lciDomainUser.Text = "User:";
            this.lciDomainUser.TextSize = new System.Drawing.Size(67, 13);
            // 
            // emptySpaceItem4
            // 
            this.emptySpaceItem4.AllowHotTrack = false;
            this.emptySpaceItem4.Location = new System.Drawing.Point(350, 134);
            this.emptySpaceItem4.MinSize = new System.Drawing.Size(1, 1);
            this.emptySpaceItem4.Name = "emptySpaceItem4";
            this.emptySpaceItem4.Size = new System.Drawing.Size(54, 24);
            this.emptySpaceItem4.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciPassword
            // 
            this.lciPassword.Control = this.tePassword;
            this.lciPassword.Location = new System.Drawing.Point(0, 158);
            this.lciPassword.MinSize = new System.Drawing.Size(1, 1);
            this.lciPassword.Name = "lciPassword";
            this.lciPassword.Size = new System.Drawing.Size(350, 24);
            this.lciPassword.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciPassword.Spacing = new DevExpress.XtraLayout.Utils.Padding(40, 0, 0, 0);
            this.lciPassword.Text = "Password:";
            this.lciPassword.TextSize = new System.Drawing.Size(67, 13);
            // 
            // emptySpaceItem5
            // 
            this.emptySpaceItem5.AllowHotTrack = false;
            this.emptySpaceItem5.Location = new System.Drawing.Point(350, 158);
            this.emptySpaceItem5.MinSize = new System.Drawing.Size(1, 1);
            this.emptySpaceItem5.Name = "emptySpaceItem5";
            this.emptySpaceItem5.Size = new System.Drawing.Size(54, 24);
            this.emptySpaceItem5.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem5.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciIpScan
            // 
            this.lciIpScan.Control = this.ceIP;
            this.lciIpScan.Location = new System.Drawing.Point(0, 218);
            this.lciIpScan.MinSize = new System.Drawing.Size(1, 1);
            this.lciIpScan.Name = "lciIpScan";
            this.lciIpScan.Padding = new DevExpress.XtraLayout.Utils.Padding(14, 2, 2, 2);
            this.lciIpScan.Size = new System.Drawing.Size(79, 23);
            this.lciIpScan.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciIpScan.Spacing = new DevExpress.XtraLayout.Utils.Padding(20, 0, 0, 0);
            this.lciIpScan.TextSize = new System.Drawing.Size(0, 0);
            this.lciIpScan.TextVisible = false;
            // 
            // lciIpFrom
            // 
            this.lciIpFrom.Control = this.teIPFrom;
            this.lciIpFrom.Location = new System.Drawing.Point(52, 241);
            this.lciIpFrom.MinSize = new System.Drawing.Size(1, 1);
            this.lciIpFrom.Name = "lciIpFrom";
            this.lciIpFrom.Size = new System.Drawing.Size(144, 24);
            this.lciIpFrom.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciIpFrom.Text = "From:";
            this.lciIpFrom.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.lciIpFrom.TextSize = new System.Drawing.Size(30, 13);
            this.lciIpFrom.TextToControlDistance = 5;
            // 
            // emptySpaceItem7
            // 
            this.emptySpaceItem7.AllowHotTrack = false;
            this.emptySpaceItem7.Location = new System.Drawing.Point(350, 241);
            this.emptySpaceItem7.MinSize = new System.Drawing.Size(1, 1);
            this.emptySpaceItem7.Name = "emptySpaceItem7";
            this.emptySpaceItem7.Size = new System.Drawing.Size(54, 24);
            this.emptySpaceItem7.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem7.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lcpiIpTo
            // 
            this.lcpiIpTo.Control = this.teIPTo;
            this.lcpiIpTo.Location = new System.Drawing.Point(196, 241);
            this.lcpiIpTo.MinSize = new System.Drawing.Size(1, 1);
            this.lcpiIpTo.Name = "lcpiIpTo";
            this.lcpiIpTo.Padding = new DevExpress.XtraLayout.Utils.Padding(20, 2, 2, 2);
            this.lcpiIpTo.Size = new System.Drawing.Size(154, 24);
            this.lcpiIpTo.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lcpiIpTo.Text = "To:";
            this.lcpiIpTo.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.lcpiIpTo.TextSize = new System.Drawing.Size(20, 13);
            this.lcpiIpTo.TextToControlDistance = 5;
            // 
            // lciCePort
            // 
            this.lciCePort.Control = this.cePort;
            this.lciCePort.Location = new System.Drawing.Point(52, 265);
            this.lciCePort.MinSize = new System.Drawing.Size(1, 1);
            this.lciCePort.Name = "lciCePort";
            this.lciCePort.Size = new System.Drawing.Size(55, 23);
            this.lciCePort.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciCePort.TextSize = new System.Drawing.Size(0, 0);
            this.lciCePort.TextVisible = false;
            // 
            // emptySpaceItem9
            // 
            this.emptySpaceItem9.AllowHotTrack = false;
            this.emptySpaceItem9.Location = new System.Drawing.Point(107, 265);
            this.emptySpaceItem9.MinSize = new System.Drawing.Size(1, 1);
            this.emptySpaceItem9.Name = "emptySpaceItem9";
            this.emptySpaceItem9.Size = new System.Drawing.Size(297, 23);
            this.emptySpaceItem9.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem9.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciWmiMethod
            // 
            this.lciWmiMethod.Control = this.cbWmiMethod;
            this.lciWmiMethod.Location = new System.Drawing.Point(0, 324);
            this.lciWmiMethod.MinSize = new System.Drawing.Size(1, 1);
            this.lciWmiMethod.Name = "lciWmiMethod";
            this.lciWmiMethod.Padding = new DevExpress.XtraLayout.Utils.Padding(14, 2, 0, 2);
            this.lciWmiMethod.Size = new System.Drawing.Size(404, 24);
            this.lciWmiMethod.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciWmiMethod.Spacing = new DevExpress.XtraLayout.Utils.Padding(20, 0, 0, 0);
            this.lciWmiMethod.TextSize = new System.Drawing.Size(0, 0);
            this.lciWmiMethod.TextVisible = false;
            // 
            // lciScmMethod
            // 
            this.lciScmMethod.Control = this.cbScmMethod;
            this.lciScmMethod.Location = new System.Drawing.Point(0, 348);
            this.lciScmMethod.MinSize = new System.Drawing.Size(1, 1);
            this.lciScmMethod.Name = "lciScmMethod";
            this.lciScmMethod.Padding = new DevExpress.XtraLayout.Utils.Padding(14, 2, 0, 2);
            this.lciScmMethod.Size = new System.Drawing.Size(404, 24);
            this.lciScmMethod.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciScmMethod.Spacing = new DevExpress.XtraLayout.Utils.Padding(20, 0, 0, 0);
            this.lciScmMethod.TextSize = new System.Drawing.Size(0, 0);
            this.lciScmMethod.TextVisible = false;
            // 
            // lciCeSsrpMethod
            // 
            this.lciCeSsrpMethod.Control = this.cbSsrpMethod;
            this.lciCeSsrpMethod.Location = new System.Drawing.Point(0, 372);
            this.lciCeSsrpMethod.MinSize = new System.Drawing.Size(1, 1);
            this.lciCeSsrpMethod.Name = "lciCeSsrpMethod";
            this.lciCeSsrpMethod.Padding = new DevExpress.XtraLayout.Utils.Padding(14, 2, 0, 2);
            this.lciCeSsrpMethod.Size = new System.Drawing.Size(404, 24);
            this.lciCeSsrpMethod.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciCeSsrpMethod.Spacing = new DevExpress.XtraLayout.Utils.Padding(20, 0, 0, 0);
            this.lciCeSsrpMethod.TextSize = new System.Drawing.Size(0, 0);
            this.lciCeSsrpMethod.TextVisible = false;
            // 
            // emptySpaceItem8
            // 
            this.emptySpaceItem8.AllowHotTrack = false;
            this.emptySpaceItem8.Location = new System.Drawing.Point(79, 218);
            this.emptySpaceItem8.MinSize = new System.Drawing.Size(1, 1);
            this.emptySpaceItem8.Name = "emptySpaceItem8";
            this.emptySpaceItem8.Size = new System.Drawing.Size(325, 23);
            this.emptySpaceItem8.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem8.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.lblInclude;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.MinSize = new System.Drawing.Size(1, 1);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(72, 24);
            this.layoutControlItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem1.Spacing = new DevExpress.XtraLayout.Utils.Padding(10, 0, 0, 0);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // lciSQLServer
            // 
            this.lciSQLServer.Control = this.ceSQLServerFilter;
            this.lciSQLServer.Location = new System.Drawing.Point(0, 24);
            this.lciSQLServer.MinSize = new System.Drawing.Size(1, 1);
            this.lciSQLServer.Name = "lciSQLServer";
            this.lciSQLServer.Padding = new DevExpress.XtraLayout.Utils.Padding(14, 2, 2, 2);
            this.lciSQLServer.Size = new System.Drawing.Size(112, 24);
            this.lciSQLServer.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciSQLServer.Spacing = new DevExpress.XtraLayout.Utils.Padding(20, 0, 0, 0);
            this.lciSQLServer.TextSize = new System.Drawing.Size(0, 0);
            this.lciSQLServer.TextVisible = false;
            // 
            // lciSSASFilter
            // 
            this.lciSSASFilter.Control = this.ceSSASFilter;
            this.lciSSASFilter.Location = new System.Drawing.Point(112, 24);
            this.lciSSASFilter.MinSize = new System.Drawing.Size(1, 1);
            this.lciSSASFilter.Name = "lciSSASFilter";
            this.lciSSASFilter.Size = new System.Drawing.Size(53, 24);
            this.lciSSASFilter.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciSSASFilter.TextSize = new System.Drawing.Size(0, 0);
            this.lciSSASFilter.TextVisible = false;
            // 
            // lciSSISFilter
            // 
            this.lciSSISFilter.Control = this.ceSSISFilter;
            this.lciSSISFilter.Location = new System.Drawing.Point(165, 24);
            this.lciSSISFilter.MinSize = new System.Drawing.Size(1, 1);
            this.lciSSISFilter.Name = "lciSSISFilter";
            this.lciSSISFilter.Size = new System.Drawing.Size(49, 24);
            this.lciSSISFilter.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciSSISFilter.TextSize = new System.Drawing.Size(0, 0);
            this.lciSSISFilter.TextVisible = false;
            // 
            // lciSSRSFilter
            // 
            this.lciSSRSFilter.Control = this.ceSSRSFilter;
            this.lciSSRSFilter.Location = new System.Drawing.Point(214, 24);
            this.lciSSRSFilter.MinSize = new System.Drawing.Size(1, 1);
            this.lciSSRSFilter.Name = "lciSSRSFilter";
            this.lciSSRSFilter.Size = new System.Drawing.Size(52, 24);
            this.lciSSRSFilter.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciSSRSFilter.TextSize = new System.Drawing.Size(0, 0);
            this.lciSSRSFilter.TextVisible = false;
            // 
            // emptySpaceItem13
            // 
            this.emptySpaceItem13.AllowHotTrack = false;
            this.emptySpaceItem13.Location = new System.Drawing.Point(266, 24);
            this.emptySpaceItem13.MinSize = new System.Drawing.Size(1, 1);
            this.emptySpaceItem13.Name = "emptySpaceItem13";
            this.emptySpaceItem13.Size = new System.Drawing.Size(138, 24);
            this.emptySpaceItem13.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem13.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.chOther;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 194);
            this.layoutControlItem3.MinSize = new System.Drawing.Size(1, 1);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(79, 24);
            this.layoutControlItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem3.Spacing = new DevExpress.XtraLayout.Utils.Padding(10, 0, 0, 0);
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // emptySpaceItem14
            // 
            this.emptySpaceItem14.AllowHotTrack = false;
            this.emptySpaceItem14.Location = new System.Drawing.Point(350, 288);
            this.emptySpaceItem14.MinSize = new System.Drawing.Size(1, 1);
            this.emptySpaceItem14.Name = "emptySpaceItem14";
            this.emptySpaceItem14.Size = new System.Drawing.Size(54, 24);
            this.emptySpaceItem14.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem14.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lclPortFrom
            // 
            this.lclPortFrom.Control = this.tePortFrom;
            this.lclPortFrom.Location = new System.Drawing.Point(72, 288);
            this.lclPortFrom.MinSize = new System.Drawing.Size(1, 1);
            this.lclPortFrom.Name = "lclPortFrom";
            this.lclPortFrom.Size = new System.Drawing.Size(124, 24);
            this.lclPortFrom.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lclPortFrom.Text = "From:";
            this.lclPortFrom.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.lclPortFrom.TextSize = new System.Drawing.Size(30, 13);
            this.lclPortFrom.TextToControlDistance = 5;
            // 
            // lclPortTo
            // 
            this.lclPortTo.Control = this.tePortTo;
            this.lclPortTo.Location = new System.Drawing.Point(196, 288);
            this.lclPortTo.MinSize = new System.Drawing.Size(1, 1);
            this.lclPortTo.Name = "lclPortTo";
            this.lclPortTo.Size = new System.Drawing.Size(154, 24);
            this.lclPortTo.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lclPortTo.Spacing = new DevExpress.XtraLayout.Utils.Padding(20, 0, 0, 0);
            this.lclPortTo.Text = "To:";
            this.lclPortTo.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.lclPortTo.TextSize = new System.Drawing.Size(20, 13);
            this.lclPortTo.TextToControlDistance = 5;
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.cmbCredentials;
            this.layoutControlItem5.Location = new System.Drawing.Point(0, 84);
            this.layoutControlItem5.MinSize = new System.Drawing.Size(1, 1);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Size = new System.Drawing.Size(350, 26);
            this.layoutControlItem5.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem5.Spacing = new DevExpress.XtraLayout.Utils.Padding(40, 0, 0, 0);
            this.layoutControlItem5.Text = "Display name:";
            this.layoutControlItem5.TextSize = new System.Drawing.Size(67, 13);
            // 
            // emptySpaceItem15
            // 
            this.emptySpaceItem15.AllowHotTrack = false;
            this.emptySpaceItem15.Location = new System.Drawing.Point(350, 108);
            this.emptySpaceItem15.MinSize = new System.Drawing.Size(1, 1);
            this.emptySpaceItem15.Name = "emptySpaceItem15";
            this.emptySpaceItem15.Size = new System.Drawing.Size(54, 26);
            this.emptySpaceItem15.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem15.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.btnSaveDisplay;
            this.layoutControlItem6.Location = new System.Drawing.Point(350, 84);
            this.layoutControlItem6.MinSize = new System.Drawing.Size(1, 1);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Size = new System.Drawing.Size(54, 24);
            this.layoutControlItem6.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem6.TextVisible = false;
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(0, 241);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(52, 24);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.Location = new System.Drawing.Point(80, 60);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(324, 24);
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem10
            // 
            this.emptySpaceItem10.AllowHotTrack = false;
            this.emptySpaceItem10.Location = new System.Drawing.Point(72, 0);
            this.emptySpaceItem10.Name = "emptySpaceItem10";
            this.emptySpaceItem10.Size = new System.Drawing.Size(332, 24);
            this.emptySpaceItem10.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem11
            // 
            this.emptySpaceItem11.AllowHotTrack = false;
            this.emptySpaceItem11.Location = new System.Drawing.Point(79, 194);
            this.emptySpaceItem11.Name = "emptySpaceItem11";
            this.emptySpaceItem11.Size = new System.Drawing.Size(325, 24);
            this.emptySpaceItem11.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem12
            // 
            this.emptySpaceItem12.AllowHotTrack = false;
            this.emptySpaceItem12.Location = new System.Drawing.Point(0, 265);
            this.emptySpaceItem12.Name = "emptySpaceItem12";
            this.emptySpaceItem12.Size = new System.Drawing.Size(52, 23);
            this.emptySpaceItem12.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem16
            // 
            this.emptySpaceItem16.AllowHotTrack = false;
            this.emptySpaceItem16.Location = new System.Drawing.Point(0, 288);
            this.emptySpaceItem16.Name = "emptySpaceItem16";
            this.emptySpaceItem16.Size = new System.Drawing.Size(72, 24);
            this.emptySpaceItem16.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem17
            // 
            this.emptySpaceItem17.AllowHotTrack = false;
            this.emptySpaceItem17.Location = new System.Drawing.Point(0, 48);
            this.emptySpaceItem17.MaxSize = new System.Drawing.Size(0, 12);
            this.emptySpaceItem17.MinSize = new System.Drawing.Size(10, 12);
            this.emptySpaceItem17.Name = "emptySpaceItem17";
            this.emptySpaceItem17.Size = new System.Drawing.Size(404, 12);
            this.emptySpaceItem17.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem17.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem18
            // 
            this.emptySpaceItem18.AllowHotTrack = false;
            this.emptySpaceItem18.Location = new System.Drawing.Point(0, 182);
            this.emptySpaceItem18.MaxSize = new System.Drawing.Size(0, 12);
            this.emptySpaceItem18.MinSize = new System.Drawing.Size(10, 12);
            this.emptySpaceItem18.Name = "emptySpaceItem18";
            this.emptySpaceItem18.Size = new System.Drawing.Size(404, 12);
            this.emptySpaceItem18.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem18.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem19
            // 
            this.emptySpaceItem19.AllowHotTrack = false;
            this.emptySpaceItem19.Location = new System.Drawing.Point(0, 312);
            this.emptySpaceItem19.MaxSize = new System.Drawing.Size(0, 12);
            this.emptySpaceItem19.MinSize = new System.Drawing.Size(10, 12);
            this.emptySpaceItem19.Name = "emptySpaceItem19";
            this.emptySpaceItem19.Size = new System.Drawing.Size(404, 12);
            this.emptySpaceItem19.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem19.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem6
            // 
            this.emptySpaceItem6.AllowHotTrack = false;
            this.emptySpaceItem6.Location = new System.Drawing.Point(0, 0);
            this.emptySpaceItem6.Name = "emptySpaceItem6";
            this.emptySpaceItem6.Size = new System.Drawing.Size(0, 0);
            this.emptySpaceItem6.TextSize = new System.Drawing.Size(0, 0);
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
            this.barDockControlTop.Size = new System.Drawing.Size(404, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 410);
            this.barDockControlBottom.Manager = this.barManager1;
            this.barDockControlBottom.Size = new System.Drawing.Size(404, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Manager = this.barManager1;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 410);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(404, 0);
            this.barDockControlRight.Manager = this.barManager1;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 410);
            // 
            // ScanControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lcRoot);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "ScanControl";
            this.Size = new System.Drawing.Size(404, 410);
            ((System.ComponentModel.ISupportInitialize)(this.lcRoot)).EndInit();
            this.lcRoot.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cmbCredentials.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tePortTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tePortFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chOther.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceSSRSFilter.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceSSISFilter.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceSSASFilter.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbSsrpMethod.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbScmMethod.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbWmiMethod.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cePort.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbDomain.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teDomainName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teUser.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tePassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceIP.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teIPFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teIPTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceSQLServerFilter.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCbDomain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciDomainName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciDomainUser)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciPassword)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciIpScan)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciIpFrom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcpiIpTo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCePort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciWmiMethod)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciScmMethod)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCeSsrpMethod)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSQLServer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSSASFilter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSSISFilter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSSRSFilter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lclPortFrom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lclPortTo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem18)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem19)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraLayout.LayoutControl lcRoot;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraEditors.CheckEdit cbDomain;
        private DevExpress.XtraLayout.LayoutControlItem lciCbDomain;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraEditors.TextEdit teDomainName;
        private DevExpress.XtraEditors.TextEdit teUser;
        private DevExpress.XtraEditors.TextEdit tePassword;
        private DevExpress.XtraLayout.LayoutControlItem lciDomainName;
        private DevExpress.XtraLayout.LayoutControlItem lciDomainUser;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
        private DevExpress.XtraLayout.LayoutControlItem lciPassword;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem5;
        private DevExpress.XtraEditors.CheckEdit ceIP;
        private DevExpress.XtraEditors.TextEdit teIPFrom;
        private DevExpress.XtraLayout.LayoutControlItem lciIpScan;
        private DevExpress.XtraLayout.LayoutControlItem lciIpFrom;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem7;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem6;
        private DevExpress.XtraEditors.TextEdit teIPTo;
        private DevExpress.XtraLayout.LayoutControlItem lcpiIpTo;
        private DevExpress.XtraEditors.CheckEdit cbWmiMethod;
        private DevExpress.XtraEditors.CheckEdit cePort;
        private DevExpress.XtraLayout.LayoutControlItem lciCePort;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem9;
        private DevExpress.XtraLayout.LayoutControlItem lciWmiMethod;
        private DevExpress.XtraEditors.CheckEdit cbSsrpMethod;
        private DevExpress.XtraEditors.CheckEdit cbScmMethod;
        private DevExpress.XtraLayout.LayoutControlItem lciScmMethod;
        private DevExpress.XtraLayout.LayoutControlItem lciCeSsrpMethod;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem8;
        private DevExpress.XtraEditors.CheckEdit ceSSASFilter;
        private DevExpress.XtraEditors.CheckEdit ceSQLServerFilter;
        private DevExpress.XtraLayout.LayoutControlItem lciSQLServer;
        private DevExpress.XtraLayout.LayoutControlItem lciSSASFilter;
        private DevExpress.XtraEditors.CheckEdit ceSSRSFilter;
        private DevExpress.XtraEditors.CheckEdit ceSSISFilter;
        private DevExpress.XtraLayout.LayoutControlItem lciSSISFilter;
        private DevExpress.XtraLayout.LayoutControlItem lciSSRSFilter;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem13;
        private DevExpress.XtraEditors.CheckEdit chOther;
        private DevExpress.XtraEditors.LabelControl lblInclude;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraEditors.SpinEdit tePortTo;
        private DevExpress.XtraEditors.SpinEdit tePortFrom;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem14;
        private DevExpress.XtraLayout.LayoutControlItem lclPortFrom;
        private DevExpress.XtraLayout.LayoutControlItem lclPortTo;
        private DevExpress.XtraEditors.ComboBoxEdit cmbCredentials;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraEditors.SimpleButton btnSaveDisplay;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem15;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem10;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem11;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem12;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem16;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem17;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem18;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem19;
    }
}
