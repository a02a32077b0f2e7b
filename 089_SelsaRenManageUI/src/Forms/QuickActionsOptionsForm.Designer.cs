namespace SelsaRen.Manage.UI.Forms
{
    partial class QuickActionsOptionsForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QuickActionsOptionsForm));
            this.lcRoot = new DevExpress.XtraLayout.LayoutControl();
            this.btnSelsaRenDefault = new DevExpress.XtraEditors.SimpleButton();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.navigationFrame = new DevExpress.XtraBars.Navigation.NavigationFrame();
            this.npQScan = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.scanControl = new SelsaRen.Manage.UI.Controls.ScanControl();
            this.npQHealthCheck = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.quickHealthCheckDefaultsControl = new SelsaRen.Manage.UI.Controls.Defaults.QuickHealthCheckDefaultsControl();
            this.npQSnapshot = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.quickSnapshotDefaultsControl = new SelsaRen.Manage.UI.Controls.Defaults.QuickSnapshotDefaultsControl();
            this.npQCompare = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.quickCompareDefaultsControl = new SelsaRen.Manage.UI.Controls.Defaults.QuickCompareDefaultsControl();
            this.npQDocument = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.quickDocumentDefaultsControl = new SelsaRen.Manage.UI.Controls.Defaults.QuickDocumentDefaultsControl();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.accNavigation = new DevExpress.XtraBars.Navigation.AccordionControl();
            this.accElement = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.accQScan = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.accQHealthCheck = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.accQCompare = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.accQSnapshot = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.accQDocument = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciAccNavigation = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciNavigation = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lciCancel = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciOk = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciApexDefault = new DevExpress.XtraLayout.LayoutControlItem();
            this.accordionControlElement1 = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.accordionControlElement2 = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.axVariablesFilename = new SelsaRen.Common.UI.Controls.AxVariables();
            ((System.ComponentModel.ISupportInitialize)(this.lcRoot)).BeginInit();
            this.lcRoot.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.navigationFrame)).BeginInit();
            this.navigationFrame.SuspendLayout();
            this.npQScan.SuspendLayout();
            this.npQHealthCheck.SuspendLayout();
            this.npQSnapshot.SuspendLayout();
            this.npQCompare.SuspendLayout();
            this.npQDocument.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.accNavigation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAccNavigation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciNavigation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciOk)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciApexDefault)).BeginInit();
            this.SuspendLayout();
            // 
            // lcRoot
            // 
            this.lcRoot.AllowCustomization = false;
            this.lcRoot.Controls.Add(this.btnSelsaRenDefault);
            this.lcRoot.Controls.Add(this.btnOk);
            this.lcRoot.Controls.Add(this.btnCancel);
            this.lcRoot.Controls.Add(this.navigationFrame);
            this.lcRoot.Controls.Add(this.accNavigation);
            this.lcRoot.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcRoot.Location = new System.Drawing.Point(0, 0);
            this.lcRoot.Name = "lcRoot";
            this.lcRoot.Root = this.Root;
            this.lcRoot.Size = new System.Drawing.Size(544, 530);
            this.lcRoot.TabIndex = 0;
            this.lcRoot.Text = "layoutControl1";
            // 
            // btnSelsaRenDefault
            // 
            this.btnSelsaRenDefault.Location = new System.Drawing.Point(2, 480);
            this.btnSelsaRenDefault.MinimumSize = new System.Drawing.Size(75, 0);
            this.btnSelsaRenDefault.Name = "btnSelsaRenDefault";
            this.btnSelsaRenDefault.Size = new System.Drawing.Size(98, 22);
            this.btnSelsaRenDefault.StyleController = this.lcRoot;
            this.btnSelsaRenDefault.TabIndex = 9;
            this.btnSelsaRenDefault.Text = "SelsaRen defaults";
            this.btnSelsaRenDefault.Click += new System.EventHandler(this.BtnSelsaRenDefault_Click);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(382, 506);
            this.btnOk.MinimumSize = new System.Drawing.Size(75, 0);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 22);
            this.btnOk.StyleController = this.lcRoot;
            this.btnOk.TabIndex = 8;
            this.btnOk.Text = "OK";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(467, 506);
            this.btnCancel.MinimumSize = new System.Drawing.Size(75, 0);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 22);
            this.btnCancel.StyleController = this.lcRoot;
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // navigationFrame
            // 
            this.navigationFrame.AllowTransitionAnimation = DevExpress.Utils.DefaultBoolean.True;
            this.navigationFrame.Controls.Add(this.npQScan);
            this.navigationFrame.Controls.Add(this.npQHealthCheck);
            this.navigationFrame.Controls.Add(this.npQSnapshot);
            this.navigationFrame.Controls.Add(this.npQCompare);
            this.navigationFrame.Controls.Add(this.npQDocument);
            this.navigationFrame.Location = new System.Drawing.Point(129, 2);
            this.navigationFrame.Name = "navigationFrame";
            this.navigationFrame.Pages.AddRange(new DevExpress.XtraBars.Navigation.NavigationPageBase[] {
            this.npQScan,
            this.npQHealthCheck,
            this.npQCompare,
            this.npQDocument,
            this.npQSnapshot});
            this.navigationFrame.SelectedPage = this.npQHealthCheck;
            this.navigationFrame.Size = new System.Drawing.Size(413, 474);
            this.navigationFrame.TabIndex = 6;
            this.navigationFrame.Text = "navigationFrame1";
            // 
            // npQScan
            // 
            this.npQScan.Caption = "npQScan";
            this.npQScan.Controls.Add(this.scanControl);
            this.npQScan.Name = "npQScan";
            this.npQScan.Size = new System.Drawing.Size(413, 474);
            // 
            // scanControl
            // 
            this.scanControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scanControl.Location = new System.Drawing.Point(0, 0);
            this.scanControl.Name = "scanControl";
            this.scanControl.Size = new System.Drawing.Size(413, 474);
            this.scanControl.TabIndex = 0;
            // 
            // npQHealthCheck
            // 
            this.npQHealthCheck.Caption = "npQHealthCheck";
            this.npQHealthCheck.Controls.Add(this.quickHealthCheckDefaultsControl);
            this.npQHealthCheck.Name = "npQHealthCheck";
            this.npQHealthCheck.Size = new System.Drawing.Size(413, 474);
            // 
            // quickHealthCheckDefaultsControl
            // 
            this.quickHealthCheckDefaultsControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.quickHealthCheckDefaultsControl.Location = new System.Drawing.Point(0, 0);
            this.quickHealthCheckDefaultsControl.Name = "quickHealthCheckDefaultsControl";
            this.quickHealthCheckDefaultsControl.Size = new System.Drawing.Size(413, 474);
            this.quickHealthCheckDefaultsControl.TabIndex = 0;
            // 
            // npQSnapshot
            // 
            this.npQSnapshot.Caption = "npQSnapshot";
            this.npQSnapshot.Controls.Add(this.quickSnapshotDefaultsControl);
            this.npQSnapshot.Name = "npQSnapshot";
            this.npQSnapshot.Size = new System.Drawing.Size(413, 474);
            // 
            // quickSnapshotDefaultsControl
            // 
            this.quickSnapshotDefaultsControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.quickSnapshotDefaultsControl.Location = new System.Drawing.Point(0, 0);
            this.quickSnapshotDefaultsControl.Name = "quickSnapshotDefaultsControl";
            this.quickSnapshotDefaultsControl.Size = new System.Drawing.Size(413, 474);
            this.quickSnapshotDefaultsControl.TabIndex = 0;
            // 
            // npQCompare
            // 
            this.npQCompare.Caption = "npQCompare";
            this.npQCompare.Controls.Add(this.quickCompareDefaultsControl);
            this.npQCompare.Name = "npQCompare";
            this.npQCompare.Size = new System.Drawing.Size(413, 474);
            // 
            // quickCompareDefaultsControl
            // 
            this.quickCompareDefaultsControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.quickCompareDefaultsControl.Location = new System.Drawing.Point(0, 0);
            this.quickCompareDefaultsControl.Name = "quickCompareDefaultsControl";
            this.quickCompareDefaultsControl.Size = new System.Drawing.Size(413, 474);
            this.quickCompareDefaultsControl.TabIndex = 1;
            // 
            // npQDocument
            // 
            this.npQDocument.Caption = "npQDocument";
            this.npQDocument.Controls.Add(this.layoutControl1);
            this.npQDocument.FireScrollEventOnMouseWheel = true;
            this.npQDocument.Name = "npQDocument";
            this.npQDocument.Size = new System.Drawing.Size(413, 474);
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.quickDocumentDefaultsControl);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new System.Drawing.Size(413, 474);
            this.layoutControl1.TabIndex = 2;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // quickDocumentDefaultsControl
            // 
            this.quickDocumentDefaultsControl.Location = new System.Drawing.Point(2, 2);
            this.quickDocumentDefaultsControl.Name = "quickDocumentDefaultsControl";
            this.quickDocumentDefaultsControl.Size = new System.Drawing.Size(409, 470);
            this.quickDocumentDefaultsControl.TabIndex = 1;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1});
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(413, 474);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.quickDocumentDefaultsControl;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(413, 474);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // accNavigation
            // 
            this.accNavigation.AllowItemSelection = true;
            this.accNavigation.Elements.AddRange(new DevExpress.XtraBars.Navigation.AccordionControlElement[] {
            this.accElement});
            this.accNavigation.Location = new System.Drawing.Point(2, 2);
            this.accNavigation.MinimumSize = new System.Drawing.Size(120, 0);
            this.accNavigation.Name = "accNavigation";
            this.accNavigation.ScrollBarMode = DevExpress.XtraBars.Navigation.ScrollBarMode.ShowHoverScrollBar;
            this.accNavigation.ShowGroupExpandButtons = false;
            this.accNavigation.Size = new System.Drawing.Size(123, 474);
            this.accNavigation.StyleController = this.lcRoot;
            this.accNavigation.TabIndex = 5;
            this.accNavigation.Text = "accordionControl1";
            this.accNavigation.SelectedElementChanged += new DevExpress.XtraBars.Navigation.SelectedElementChangedEventHandler(this.accNavigation_SelectedElementChanged);
            // 
            // accElement
            // 
            this.accElement.Elements.AddRange(new DevExpress.XtraBars.Navigation.AccordionControlElement[] {
            this.accQScan,
            this.accQHealthCheck,
            this.accQCompare,
            this.accQSnapshot,
            this.accQDocument});
            this.accElement.Expanded = true;
            this.accElement.HeaderVisible = false;
            this.accElement.Name = "accElement";
            this.accElement.Text = "Navigation";
            // 
            // accQScan
            // 
            this.accQScan.Name = "accQScan";
            this.accQScan.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.accQScan.Text = "Scan";
            // 
            // accQHealthCheck
            // 
            this.accQHealthCheck.Name = "accQHealthCheck";
            this.accQHealthCheck.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.accQHealthCheck.Text = "Health check";
            // 
            // accQCompare
            // 
            this.accQCompare.Name = "accQCompare";
            this.accQCompare.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.accQCompare.Text = "Compare";
            // 
            // accQSnapshot
            // 
            this.accQSnapshot.Name = "accQSnapshot";
            this.accQSnapshot.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.accQSnapshot.Text = "Snapshot";
            // 
            // accQDocument
            // 
            this.accQDocument.Name = "accQDocument";
            this.accQDocument.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.accQDocument.Text = "Document";
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciAccNavigation,
            this.lciNavigation,
            this.emptySpaceItem1,
            this.emptySpaceItem2,
            this.lciCancel,
            this.lciOk,
            this.lciApexDefault});
            this.Root.Name = "Root";
            this.Root.Padding = new DevExpress.XtraLayout.Utils.Padding(10, 10, 10, 10);
            this.Root.Size = new System.Drawing.Size(544, 530);
            this.Root.TextVisible = false;
            // 
            // lciAccNavigation
            // 
            this.lciAccNavigation.Control = this.accNavigation;
            this.lciAccNavigation.Location = new System.Drawing.Point(0, 0);
            this.lciAccNavigation.Name = "lciAccNavigation";
            this.lciAccNavigation.Size = new System.Drawing.Size(127, 478);
            this.lciAccNavigation.TextSize = new System.Drawing.Size(0, 0);
            this.lciAccNavigation.TextVisible = false;
            // 
            // lciNavigation
            // 
            this.lciNavigation.Control = this.navigationFrame;
            this.lciNavigation.Location = new System.Drawing.Point(127, 0);
            this.lciNavigation.Name = "lciNavigation";
            this.lciNavigation.Size = new System.Drawing.Size(417, 478);
            this.lciNavigation.TextSize = new System.Drawing.Size(0, 0);
            this.lciNavigation.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 504);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(380, 26);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(102, 478);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(442, 26);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciCancel
            // 
            this.lciCancel.Control = this.btnCancel;
            this.lciCancel.Location = new System.Drawing.Point(465, 504);
            this.lciCancel.MaxSize = new System.Drawing.Size(79, 26);
            this.lciCancel.MinSize = new System.Drawing.Size(79, 26);
            this.lciCancel.Name = "lciCancel";
            this.lciCancel.Size = new System.Drawing.Size(79, 26);
            this.lciCancel.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciCancel.TextSize = new System.Drawing.Size(0, 0);
            this.lciCancel.TextVisible = false;
            // 
            // lciOk
            // 
            this.lciOk.Control = this.btnOk;
            this.lciOk.Location = new System.Drawing.Point(380, 504);
            this.lciOk.MaxSize = new System.Drawing.Size(85, 26);
            this.lciOk.MinSize = new System.Drawing.Size(85, 26);
            this.lciOk.Name = "lciOk";
            this.lciOk.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 8, 2, 2);
            this.lciOk.Size = new System.Drawing.Size(85, 26);
            this.lciOk.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciOk.TextSize = new System.Drawing.Size(0, 0);
            this.lciOk.TextVisible = false;
            // 
            // lciApexDefault
            // 
            this.lciApexDefault.Control = this.btnSelsaRenDefault;
            this.lciApexDefault.Location = new System.Drawing.Point(0, 478);
            this.lciApexDefault.Name = "lciApexDefault";
            this.lciApexDefault.Size = new System.Drawing.Size(102, 26);
            this.lciApexDefault.TextSize = new System.Drawing.Size(0, 0);
            this.lciApexDefault.TextVisible = false;
            // 
            // accordionControlElement1
            // 
            this.accordionControlElement1.Elements.AddRange(new DevExpress.XtraBars.Navigation.AccordionControlElement[] {
            this.accordionControlElement2});
            this.accordionControlElement1.Name = "accordionControlElement1";
            this.accordionControlElement1.Text = "Element1";
            // 
            // accordionControlElement2
            // 
            this.accordionControlElement2.Name = "accordionControlElement2";
            this.accordionControlElement2.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.accordionControlElement2.Text = "Element2";
            // 
            // axVariablesFilename
            // 
            this.axVariablesFilename.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.axVariablesFilename.Location = new System.Drawing.Point(102, 157);
            this.axVariablesFilename.Name = "axVariablesFilename";
            this.axVariablesFilename.Size = new System.Drawing.Size(337, 97);
            this.axVariablesFilename.TabIndex = 10;
            // 
            // QuickActionsOptionsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(544, 530);
            this.Controls.Add(this.lcRoot);
            this.IconOptions.ShowIcon = false;
            this.Name = "QuickActionsOptionsForm";
            this.Text = "Quick action settings";
            this.Load += new System.EventHandler(this.DefaultsForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.lcRoot)).EndInit();
            this.lcRoot.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.navigationFrame)).EndInit();
            this.navigationFrame.ResumeLayout(false);
            this.npQScan.ResumeLayout(false);
            this.npQHealthCheck.ResumeLayout(false);
            this.npQSnapshot.ResumeLayout(false);
            this.npQCompare.ResumeLayout(false);
            this.npQDocument.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.accNavigation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAccNavigation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciNavigation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciOk)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciApexDefault)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private DevExpress.XtraBars.Navigation.AccordionControlElement accordionControlElement1;
        private DevExpress.XtraBars.Navigation.AccordionControlElement accordionControlElement2;
        private DevExpress.XtraLayout.LayoutControl lcRoot;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraBars.Navigation.NavigationFrame navigationFrame;
        private DevExpress.XtraLayout.LayoutControlItem lciNavigation;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private SelsaRen.Manage.UI.Controls.ScanControl scanControl;
        private DevExpress.XtraBars.Navigation.NavigationPage npQScan;
        private DevExpress.XtraBars.Navigation.NavigationPage npQHealthCheck;
        private DevExpress.XtraBars.Navigation.NavigationPage npQCompare;
        private DevExpress.XtraBars.Navigation.NavigationPage npQDocument;
        private DevExpress.XtraEditors.SimpleButton btnOk;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraLayout.LayoutControlItem lciCancel;
        private DevExpress.XtraLayout.LayoutControlItem lciOk;
        private DevExpress.XtraBars.Navigation.AccordionControl accNavigation;
        private DevExpress.XtraBars.Navigation.AccordionControlElement accElement;
        private DevExpress.XtraBars.Navigation.AccordionControlElement accQScan;
        private DevExpress.XtraBars.Navigation.AccordionControlElement accQHealthCheck;
        private DevExpress.XtraBars.Navigation.AccordionControlElement accQCompare;
        private DevExpress.XtraBars.Navigation.AccordionControlElement accQDocument;
        private DevExpress.XtraLayout.LayoutControlItem lciAccNavigation;
        private DevExpress.XtraBars.Navigation.AccordionControlElement accQSnapshot;
        private DevExpress.XtraBars.Navigation.NavigationPage npQSnapshot;
        private DevExpress.XtraEditors.SimpleButton btnSelsaRenDefault;
        private DevExpress.XtraLayout.LayoutControlItem lciApexDefault;
        private SelsaRen.Common.UI.Controls.AxVariables axVariablesFilename;
        private SelsaRen.Manage.UI.Controls.Defaults.QuickDocumentDefaultsControl quickDocumentDefaultsControl;
        private SelsaRen.Manage.UI.Controls.Defaults.QuickCompareDefaultsControl quickCompareDefaultsControl;
        private SelsaRen.Manage.UI.Controls.Defaults.QuickHealthCheckDefaultsControl quickHealthCheckDefaultsControl;
        private SelsaRen.Manage.UI.Controls.Defaults.QuickSnapshotDefaultsControl quickSnapshotDefaultsControl;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
    }
}
