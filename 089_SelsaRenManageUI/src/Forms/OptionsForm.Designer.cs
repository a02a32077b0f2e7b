namespace SelsaRen.Manage.UI.Forms
{
    partial class OptionsForm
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
            this.lcRoot = new DevExpress.XtraLayout.LayoutControl();
            this.btnLoadMyDefaults = new DevExpress.XtraEditors.SimpleButton();
            this.btnSaveMyDefaults = new DevExpress.XtraEditors.SimpleButton();
            this.navigationFrame = new DevExpress.XtraBars.Navigation.NavigationFrame();
            this.npGeneral = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.generalOptionsControl = new SelsaRen.Manage.UI.Controls.Options.GeneralOptionsControl();
            this.npInventory = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.inventoryOptionsControl1 = new SelsaRen.Manage.UI.Controls.Options.InventoryOptionsControl();
            this.npHealth = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.healthOptionsControl1 = new SelsaRen.Manage.UI.Controls.Options.HealthOptionsControl();
            this.npDocumentation = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.documentationOptionsControl1 = new SelsaRen.Manage.UI.Controls.Options.DocumentationOptionsControl();
            this.accNavigation = new DevExpress.XtraBars.Navigation.AccordionControl();
            this.accElement = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.accGeneral = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.accInventory = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.accHealth = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.accDocumentation = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.btnSelsaRenDefaults = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciAccNavigation = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciNavigationFrame = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lciCancel = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciOk = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciApexDefaults = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.lcRoot)).BeginInit();
            this.lcRoot.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.navigationFrame)).BeginInit();
            this.navigationFrame.SuspendLayout();
            this.npGeneral.SuspendLayout();
            this.npInventory.SuspendLayout();
            this.npHealth.SuspendLayout();
            this.npDocumentation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.accNavigation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAccNavigation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciNavigationFrame)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciOk)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciApexDefaults)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            this.SuspendLayout();
            // 
            // lcRoot
            // 
            this.lcRoot.AllowCustomization = false;
            this.lcRoot.Controls.Add(this.btnLoadMyDefaults);
            this.lcRoot.Controls.Add(this.btnSaveMyDefaults);
            this.lcRoot.Controls.Add(this.navigationFrame);
            this.lcRoot.Controls.Add(this.accNavigation);
            this.lcRoot.Controls.Add(this.btnSelsaRenDefaults);
            this.lcRoot.Controls.Add(this.btnCancel);
            this.lcRoot.Controls.Add(this.btnOk);
            this.lcRoot.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcRoot.Location = new System.Drawing.Point(0, 0);
            this.lcRoot.Name = "lcRoot";
            this.lcRoot.Root = this.Root;
            this.lcRoot.Size = new System.Drawing.Size(652, 690);
            this.lcRoot.TabIndex = 0;
            this.lcRoot.Text = "layoutControl1";
            // 
            // btnLoadMyDefaults
            // 
            this.btnLoadMyDefaults.Location = new System.Drawing.Point(224, 656);
            this.btnLoadMyDefaults.Name = "btnLoadMyDefaults";
            this.btnLoadMyDefaults.Size = new System.Drawing.Size(91, 22);
            this.btnLoadMyDefaults.StyleController = this.lcRoot;
            this.btnLoadMyDefaults.TabIndex = 12;
            this.btnLoadMyDefaults.Text = "Load my defaults";
            this.btnLoadMyDefaults.Click += new System.EventHandler(this.btnLoadMyDefaults_Click);
            // 
            // btnSaveMyDefaults
            // 
            this.btnSaveMyDefaults.Location = new System.Drawing.Point(122, 656);
            this.btnSaveMyDefaults.Name = "btnSaveMyDefaults";
            this.btnSaveMyDefaults.Size = new System.Drawing.Size(92, 22);
            this.btnSaveMyDefaults.StyleController = this.lcRoot;
            this.btnSaveMyDefaults.TabIndex = 11;
            this.btnSaveMyDefaults.Text = "Save my defaults";
            this.btnSaveMyDefaults.Click += new System.EventHandler(this.btnSaveMyDefaults_Click);
            // 
            // navigationFrame
            // 
            this.navigationFrame.AllowTransitionAnimation = DevExpress.Utils.DefaultBoolean.False;
            this.navigationFrame.Controls.Add(this.npGeneral);
            this.navigationFrame.Controls.Add(this.npInventory);
            this.navigationFrame.Controls.Add(this.npHealth);
            this.navigationFrame.Controls.Add(this.npDocumentation);
            this.navigationFrame.Location = new System.Drawing.Point(122, 12);
            this.navigationFrame.Name = "navigationFrame";
            this.navigationFrame.Pages.AddRange(new DevExpress.XtraBars.Navigation.NavigationPageBase[] {
            this.npGeneral,
            this.npInventory,
            this.npHealth,
            this.npDocumentation});
            this.navigationFrame.SelectedPage = this.npInventory;
            this.navigationFrame.Size = new System.Drawing.Size(518, 640);
            this.navigationFrame.TabIndex = 5;
            this.navigationFrame.Text = "navigationFrame1";
            // 
            // npGeneral
            // 
            this.npGeneral.Caption = "npGeneral";
            this.npGeneral.Controls.Add(this.generalOptionsControl);
            this.npGeneral.Name = "npGeneral";
            this.npGeneral.Size = new System.Drawing.Size(518, 640);
            // 
            // generalOptionsControl
            // 
            this.generalOptionsControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.generalOptionsControl.Location = new System.Drawing.Point(0, 0);
            this.generalOptionsControl.Name = "generalOptionsControl";
            this.generalOptionsControl.Size = new System.Drawing.Size(518, 640);
            this.generalOptionsControl.TabIndex = 0;
            // 
            // npInventory
            // 
            this.npInventory.Caption = "npInventory";
            this.npInventory.Controls.Add(this.inventoryOptionsControl1);
            this.npInventory.Name = "npInventory";
            this.npInventory.Size = new System.Drawing.Size(518, 640);
            // 
            // inventoryOptionsControl1
            // 
            this.inventoryOptionsControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.inventoryOptionsControl1.Location = new System.Drawing.Point(0, 0);
            this.inventoryOptionsControl1.Name = "inventoryOptionsControl1";
            this.inventoryOptionsControl1.Size = new System.Drawing.Size(518, 640);
            this.inventoryOptionsControl1.TabIndex = 0;
            // 
            // npHealth
            // 
            this.npHealth.Caption = "npHealth";
            this.npHealth.Controls.Add(this.healthOptionsControl1);
            this.npHealth.Name = "npHealth";
            this.npHealth.Size = new System.Drawing.Size(518, 640);
            // 
            // healthOptionsControl1
            // 
            this.healthOptionsControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.healthOptionsControl1.Location = new System.Drawing.Point(0, 0);
            this.healthOptionsControl1.Name = "healthOptionsControl1";
            this.healthOptionsControl1.Size = new System.Drawing.Size(518, 640);
            this.healthOptionsControl1.TabIndex = 0;
            // 
            // npDocumentation
            // 
            this.npDocumentation.Caption = "npDocumentation";
            this.npDocumentation.Controls.Add(this.documentationOptionsControl1);
            this.npDocumentation.Name = "npDocumentation";
            this.npDocumentation.Size = new System.Drawing.Size(518, 640);
            // 
            // documentationOptionsControl1
            // 
            this.documentationOptionsControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.documentationOptionsControl1.Location = new System.Drawing.Point(0, 0);
            this.documentationOptionsControl1.Name = "documentationOptionsControl1";
            this.documentationOptionsControl1.Size = new System.Drawing.Size(518, 640);
            this.documentationOptionsControl1.TabIndex = 0;
            // 
            // accNavigation
            // 
            this.accNavigation.AllowItemSelection = true;
            this.accNavigation.Elements.AddRange(new DevExpress.XtraBars.Navigation.AccordionControlElement[] {
            this.accElement});
            this.accNavigation.Location = new System.Drawing.Point(12, 12);
            this.accNavigation.Name = "accNavigation";
            this.accNavigation.ScrollBarMode = DevExpress.XtraBars.Navigation.ScrollBarMode.Hidden;
            this.accNavigation.ShowGroupExpandButtons = false;
            this.accNavigation.Size = new System.Drawing.Size(106, 640);
            this.accNavigation.StyleController = this.lcRoot;
            this.accNavigation.TabIndex = 4;
            this.accNavigation.Text = "accordionControl1";
            this.accNavigation.SelectedElementChanged += new DevExpress.XtraBars.Navigation.SelectedElementChangedEventHandler(this.accNavigation_SelectedElementChanged);
            // 
            // accElement
            // 
            this.accElement.Elements.AddRange(new DevExpress.XtraBars.Navigation.AccordionControlElement[] {
            this.accGeneral,
            this.accInventory,
            this.accHealth,
            this.accDocumentation});
            this.accElement.Expanded = true;
            this.accElement.HeaderVisible = false;
            this.accElement.Name = "accElement";
            this.accElement.Text = "Navigation";
            // 
            // accGeneral
            // 
            this.accGeneral.Name = "accGeneral";
            this.accGeneral.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.accGeneral.Text = "General";
            // 
            // accInventory
            // 
            this.accInventory.Name = "accInventory";
            this.accInventory.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.accInventory.Text = "Inventory";
            // 
            // accHealth
            // 
            this.accHealth.Name = "accHealth";
            this.accHealth.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.accHealth.Text = "Health";
            // 
            // accDocumentation
            // 
            this.accDocumentation.Name = "accDocumentation";
            this.accDocumentation.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.accDocumentation.Text = "Documentation";
            // 
            // btnSelsaRenDefaults
            // 
            this.btnSelsaRenDefaults.Location = new System.Drawing.Point(12, 656);
            this.btnSelsaRenDefaults.MinimumSize = new System.Drawing.Size(75, 0);
            this.btnSelsaRenDefaults.Name = "btnSelsaRenDefaults";
            this.btnSelsaRenDefaults.Size = new System.Drawing.Size(100, 22);
            this.btnSelsaRenDefaults.StyleController = this.lcRoot;
            this.btnSelsaRenDefaults.TabIndex = 6;
            this.btnSelsaRenDefaults.Text = "SelsaRen defaults";
            this.btnSelsaRenDefaults.Click += new System.EventHandler(this.BtnSelsaRenDefaults_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(565, 656);
            this.btnCancel.MinimumSize = new System.Drawing.Size(75, 0);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 22);
            this.btnCancel.StyleController = this.lcRoot;
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(487, 656);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(68, 22);
            this.btnOk.StyleController = this.lcRoot;
            this.btnOk.TabIndex = 10;
            this.btnOk.Text = "OK";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciAccNavigation,
            this.lciNavigationFrame,
            this.emptySpaceItem1,
            this.lciCancel,
            this.lciOk,
            this.lciApexDefaults,
            this.layoutControlItem1,
            this.layoutControlItem2});
            this.Root.Name = "Root";
            this.Root.Size = new System.Drawing.Size(652, 690);
            this.Root.TextVisible = false;
            // 
            // lciAccNavigation
            // 
            this.lciAccNavigation.Control = this.accNavigation;
            this.lciAccNavigation.Location = new System.Drawing.Point(0, 0);
            this.lciAccNavigation.Name = "lciAccNavigation";
            this.lciAccNavigation.Size = new System.Drawing.Size(110, 644);
            this.lciAccNavigation.TextSize = new System.Drawing.Size(0, 0);
            this.lciAccNavigation.TextVisible = false;
            // 
            // lciNavigationFrame
            // 
            this.lciNavigationFrame.Control = this.navigationFrame;
            this.lciNavigationFrame.Location = new System.Drawing.Point(110, 0);
            this.lciNavigationFrame.Name = "lciNavigationFrame";
            this.lciNavigationFrame.Size = new System.Drawing.Size(522, 644);
            this.lciNavigationFrame.TextSize = new System.Drawing.Size(0, 0);
            this.lciNavigationFrame.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(307, 644);
            this.emptySpaceItem1.MinSize = new System.Drawing.Size(104, 20);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(168, 26);
            this.emptySpaceItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciCancel
            // 
            this.lciCancel.Control = this.btnCancel;
            this.lciCancel.Location = new System.Drawing.Point(547, 644);
            this.lciCancel.MaxSize = new System.Drawing.Size(85, 26);
            this.lciCancel.MinSize = new System.Drawing.Size(85, 26);
            this.lciCancel.Name = "lciCancel";
            this.lciCancel.Padding = new DevExpress.XtraLayout.Utils.Padding(8, 2, 2, 2);
            this.lciCancel.Size = new System.Drawing.Size(85, 26);
            this.lciCancel.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciCancel.TextSize = new System.Drawing.Size(0, 0);
            this.lciCancel.TextVisible = false;
            // 
            // lciOk
            // 
            this.lciOk.Control = this.btnOk;
            this.lciOk.Location = new System.Drawing.Point(475, 644);
            this.lciOk.MaxSize = new System.Drawing.Size(72, 26);
            this.lciOk.MinSize = new System.Drawing.Size(72, 26);
            this.lciOk.Name = "lciOk";
            this.lciOk.Size = new System.Drawing.Size(72, 26);
            this.lciOk.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciOk.TextSize = new System.Drawing.Size(0, 0);
            this.lciOk.TextVisible = false;
            // 
            // lciApexDefaults
            // 
            this.lciApexDefaults.Control = this.btnSelsaRenDefaults;
            this.lciApexDefaults.Location = new System.Drawing.Point(0, 644);
            this.lciApexDefaults.MaxSize = new System.Drawing.Size(110, 0);
            this.lciApexDefaults.MinSize = new System.Drawing.Size(110, 26);
            this.lciApexDefaults.Name = "lciApexDefaults";
            this.lciApexDefaults.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 8, 2, 2);
            this.lciApexDefaults.Size = new System.Drawing.Size(110, 26);
            this.lciApexDefaults.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciApexDefaults.TextSize = new System.Drawing.Size(0, 0);
            this.lciApexDefaults.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.btnSaveMyDefaults;
            this.layoutControlItem1.Location = new System.Drawing.Point(110, 644);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 8, 2, 2);
            this.layoutControlItem1.Size = new System.Drawing.Size(102, 26);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.btnLoadMyDefaults;
            this.layoutControlItem2.Location = new System.Drawing.Point(212, 644);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(95, 26);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // OptionsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(652, 690);
            this.Controls.Add(this.lcRoot);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.IconOptions.ShowIcon = false;
            this.Name = "OptionsForm";
            this.Text = "Options";
            this.Load += new System.EventHandler(this.OptionsForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.lcRoot)).EndInit();
            this.lcRoot.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.navigationFrame)).EndInit();
            this.navigationFrame.ResumeLayout(false);
            this.npGeneral.ResumeLayout(false);
            this.npInventory.ResumeLayout(false);
            this.npHealth.ResumeLayout(false);
            this.npDocumentation.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.accNavigation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAccNavigation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciNavigationFrame)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciOk)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciApexDefaults)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraLayout.LayoutControl lcRoot;
        private DevExpress.XtraBars.Navigation.NavigationFrame navigationFrame;
        private DevExpress.XtraBars.Navigation.NavigationPage npGeneral;
        private DevExpress.XtraBars.Navigation.NavigationPage npInventory;
        private DevExpress.XtraBars.Navigation.AccordionControl accNavigation;
        private DevExpress.XtraBars.Navigation.AccordionControlElement accElement;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraLayout.LayoutControlItem lciAccNavigation;
        private DevExpress.XtraLayout.LayoutControlItem lciNavigationFrame;
        private DevExpress.XtraBars.Navigation.NavigationPage npHealth;
        private DevExpress.XtraBars.Navigation.NavigationPage npDocumentation;
        private DevExpress.XtraBars.Navigation.AccordionControlElement accGeneral;
        private DevExpress.XtraBars.Navigation.AccordionControlElement accInventory;
        private DevExpress.XtraBars.Navigation.AccordionControlElement accHealth;
        private DevExpress.XtraBars.Navigation.AccordionControlElement accDocumentation;
        private Controls.Options.GeneralOptionsControl generalOptionsControl;
        private Controls.Options.InventoryOptionsControl inventoryOptionsControl1;
        private Controls.Options.HealthOptionsControl healthOptionsControl1;
        private Controls.Options.DocumentationOptionsControl documentationOptionsControl1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraEditors.SimpleButton btnSelsaRenDefaults;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnOk;
        private DevExpress.XtraLayout.LayoutControlItem lciApexDefaults;
        private DevExpress.XtraLayout.LayoutControlItem lciCancel;
        private DevExpress.XtraLayout.LayoutControlItem lciOk;
        private DevExpress.XtraEditors.SimpleButton btnLoadMyDefaults;
        private DevExpress.XtraEditors.SimpleButton btnSaveMyDefaults;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
    }
}
