namespace SelsaRen.Common.DependencyExplorer.UI.Dialogs
{
    partial class OptionDialog
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.navigation = new DevExpress.XtraBars.Navigation.AccordionControl();
            this.accordionControlElement2 = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.GeneralMenu = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.LayoutMenu = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.ExportMenu = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.navigationFrame = new DevExpress.XtraBars.Navigation.NavigationFrame();
            this.pageGeneralOptions = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.generalOptions = new SelsaRen.Common.DependencyExplorer.View.Controls.Options.GeneralOptions();
            this.pageLayoutOptions = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.layoutOptions = new SelsaRen.Common.DependencyExplorer.View.Controls.Options.LayoutOptions();
            this.pageExportOptions = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.exportOptions = new SelsaRen.Common.DependencyExplorer.View.Controls.Options.ExportOptions();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.btnDefaults = new DevExpress.XtraEditors.SimpleButton();
            this.accordionControlSeparator1 = new DevExpress.XtraBars.Navigation.AccordionControlSeparator();
            ((System.ComponentModel.ISupportInitialize)(this.navigation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.navigationFrame)).BeginInit();
            this.navigationFrame.SuspendLayout();
            this.pageGeneralOptions.SuspendLayout();
            this.pageLayoutOptions.SuspendLayout();
            this.pageExportOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(410, 447);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(325, 447);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "OK";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // navigation
            // 
            this.navigation.AllowItemSelection = true;
            this.navigation.AnimationType = DevExpress.XtraBars.Navigation.AnimationType.Office2016;
            this.navigation.Elements.AddRange(new DevExpress.XtraBars.Navigation.AccordionControlElement[] {
            this.accordionControlElement2});
            this.navigation.Location = new System.Drawing.Point(12, 12);
            this.navigation.Name = "navigation";
            this.navigation.ScrollBarMode = DevExpress.XtraBars.Navigation.ScrollBarMode.Hidden;
            this.navigation.Size = new System.Drawing.Size(112, 166);
            this.navigation.TabIndex = 5;
            this.navigation.SelectedElementChanged += new DevExpress.XtraBars.Navigation.SelectedElementChangedEventHandler(this.navigation_SelectedElementChanged);
            // 
            // accordionControlElement2
            // 
            this.accordionControlElement2.Elements.AddRange(new DevExpress.XtraBars.Navigation.AccordionControlElement[] {
            this.GeneralMenu,
            this.LayoutMenu,
            this.ExportMenu});
            this.accordionControlElement2.Expanded = true;
            this.accordionControlElement2.HeaderVisible = false;
            this.accordionControlElement2.Name = "accordionControlElement2";
            this.accordionControlElement2.Text = "Element2";
            // 
            // GeneralMenu
            // 
            this.GeneralMenu.HeaderTemplate.AddRange(new DevExpress.XtraBars.Navigation.HeaderElementInfo[] {
            new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.Text),
            new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.Image),
            new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.HeaderControl),
            new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.ContextButtons)});
            this.GeneralMenu.Name = "GeneralMenu";
            this.GeneralMenu.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.GeneralMenu.Text = "General";
            // 
            // LayoutMenu
            // 
            this.LayoutMenu.HeaderTemplate.AddRange(new DevExpress.XtraBars.Navigation.HeaderElementInfo[] {
            new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.Text),
            new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.Image),
            new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.HeaderControl),
            new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.ContextButtons)});
            this.LayoutMenu.Name = "LayoutMenu";
            this.LayoutMenu.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.LayoutMenu.Text = "Style";
            // 
            // ExportMenu
            // 
            this.ExportMenu.HeaderTemplate.AddRange(new DevExpress.XtraBars.Navigation.HeaderElementInfo[] {
            new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.Text),
            new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.Image),
            new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.HeaderControl),
            new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.ContextButtons)});
            this.ExportMenu.Name = "ExportMenu";
            this.ExportMenu.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.ExportMenu.Text = "Export";
            // 
            // navigationFrame
            // 
            this.navigationFrame.Controls.Add(this.pageGeneralOptions);
            this.navigationFrame.Controls.Add(this.pageLayoutOptions);
            this.navigationFrame.Controls.Add(this.pageExportOptions);
            this.navigationFrame.Location = new System.Drawing.Point(122, 10);
            this.navigationFrame.Name = "navigationFrame";
            this.navigationFrame.Pages.AddRange(new DevExpress.XtraBars.Navigation.NavigationPageBase[] {
            this.pageGeneralOptions,
            this.pageLayoutOptions,
            this.pageExportOptions});
            this.navigationFrame.SelectedPage = this.pageGeneralOptions;
            this.navigationFrame.Size = new System.Drawing.Size(363, 423);
            this.navigationFrame.TabIndex = 6;
            this.navigationFrame.Text = "navigationFrame1";
            // 
            // pageGeneralOptions
            // 
            this.pageGeneralOptions.Caption = "pageGeneralOptions";
            this.pageGeneralOptions.Controls.Add(this.generalOptions);
            this.pageGeneralOptions.Name = "pageGeneralOptions";
            this.pageGeneralOptions.Size = new System.Drawing.Size(363, 423);
            // 
            // generalOptions
            // 
            this.generalOptions.DependencyDepth = 1;
            this.generalOptions.IncludeSystemObjects = false;
            this.generalOptions.Location = new System.Drawing.Point(0, 0);
            this.generalOptions.Name = "generalOptions";
            this.generalOptions.Size = new System.Drawing.Size(359, 420);
            this.generalOptions.TabIndex = 0;
            this.generalOptions.ThemeOptions = null;
            // 
            // pageLayoutOptions
            // 
            this.pageLayoutOptions.Caption = "pageLayoutOptions";
            this.pageLayoutOptions.Controls.Add(this.layoutOptions);
            this.pageLayoutOptions.Name = "pageLayoutOptions";
            this.pageLayoutOptions.Size = new System.Drawing.Size(363, 423);
            // 
            // layoutOptions
            // 
            this.layoutOptions.ColumnDatatype = false;
            this.layoutOptions.ColumnKey = false;
            this.layoutOptions.ColumnNullable = false;
            this.layoutOptions.ColumnNullableTxt = "N";
            this.layoutOptions.HeaderBold = false;
            this.layoutOptions.HeaderIncludeSchema = false;
            this.layoutOptions.HeaderNameOnlyBold = false;
            this.layoutOptions.HeaderSeparator = false;
            this.layoutOptions.KeyAK = false;
            this.layoutOptions.KeyFK = false;
            this.layoutOptions.KeyIcons = false;
            this.layoutOptions.KeyPK = false;
            this.layoutOptions.KeyPKSeparator = false;
            this.layoutOptions.KeyTrimmedSides = false;
            this.layoutOptions.Location = new System.Drawing.Point(0, -4);
            this.layoutOptions.Name = "layoutOptions";
            this.layoutOptions.SelectedIndex = -1;
            this.layoutOptions.Size = new System.Drawing.Size(363, 436);
            this.layoutOptions.SyntaxDatatypes = false;
            this.layoutOptions.SyntaxKeys = false;
            this.layoutOptions.TabIndex = 0;
            // 
            // pageExportOptions
            // 
            this.pageExportOptions.Controls.Add(this.exportOptions);
            this.pageExportOptions.Name = "pageExportOptions";
            this.pageExportOptions.Size = new System.Drawing.Size(363, 423);
            // 
            // exportOptions
            // 
            this.exportOptions.AlignCenter = false;
            this.exportOptions.AlignLeft = false;
            this.exportOptions.AlignRight = false;
            this.exportOptions.Author = "";
            this.exportOptions.AuthorOptional = false;
            this.exportOptions.Bold = false;
            this.exportOptions.DateAndTimeOptional = false;
            this.exportOptions.DateTimeFormat = "";
            this.exportOptions.DateTimePosition = "";
            this.exportOptions.HeaderFooterPosition = "";
            this.exportOptions.HeaderFooterText = "";
            this.exportOptions.HeaderOptional = System.Windows.Forms.CheckState.Unchecked;
            this.exportOptions.ImgPath = "";
            this.exportOptions.ImgPosition = "";
            this.exportOptions.Italic = false;
            this.exportOptions.Legal = "";
            this.exportOptions.LegalOptional = false;
            this.exportOptions.Location = new System.Drawing.Point(0, 0);
            this.exportOptions.Name = "exportOptions";
            this.exportOptions.SelectedColor = System.Drawing.Color.Black;
            this.exportOptions.SelectedFont = "";
            this.exportOptions.SelectedFontSize = 7;
            this.exportOptions.Size = new System.Drawing.Size(363, 408);
            this.exportOptions.TabIndex = 0;
            this.exportOptions.Underline = false;
            this.exportOptions.Watermark = "";
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.Font = new System.Drawing.Font("Tahoma", 11F);
            this.labelControl1.Appearance.Options.UseFont = true;
            this.labelControl1.Location = new System.Drawing.Point(19, 7);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(31, 18);
            this.labelControl1.TabIndex = 3;
            this.labelControl1.Text = "Style";
            // 
            // labelControl2
            // 
            this.labelControl2.Appearance.Font = new System.Drawing.Font("Tahoma", 11F);
            this.labelControl2.Appearance.Options.UseFont = true;
            this.labelControl2.Location = new System.Drawing.Point(10, 86);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(64, 18);
            this.labelControl2.TabIndex = 4;
            this.labelControl2.Text = "Advanced";
            // 
            // btnDefaults
            // 
            this.btnDefaults.Location = new System.Drawing.Point(10, 447);
            this.btnDefaults.Name = "btnDefaults";
            this.btnDefaults.Size = new System.Drawing.Size(75, 23);
            this.btnDefaults.TabIndex = 7;
            this.btnDefaults.Text = "Defaults";
            this.btnDefaults.Click += new System.EventHandler(this.btnDefaults_Click);
            // 
            // accordionControlSeparator1
            // 
            this.accordionControlSeparator1.Name = "accordionControlSeparator1";
            // 
            // OptionDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(495, 480);
            this.Controls.Add(this.navigationFrame);
            this.Controls.Add(this.btnDefaults);
            this.Controls.Add(this.navigation);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OptionDialog";
            this.Padding = new System.Windows.Forms.Padding(10);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Options";
            this.Load += new System.EventHandler(this.OptionDialog_Load);
            ((System.ComponentModel.ISupportInitialize)(this.navigation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.navigationFrame)).EndInit();
            this.navigationFrame.ResumeLayout(false);
            this.pageGeneralOptions.ResumeLayout(false);
            this.pageLayoutOptions.ResumeLayout(false);
            this.pageExportOptions.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnOk;
        private DevExpress.XtraBars.Navigation.AccordionControl navigation;
        private DevExpress.XtraBars.Navigation.AccordionControlElement accordionControlElement2;
        private DevExpress.XtraBars.Navigation.AccordionControlElement GeneralMenu;
        private DevExpress.XtraBars.Navigation.AccordionControlElement LayoutMenu;
        private DevExpress.XtraBars.Navigation.AccordionControlElement ExportMenu;
        private DevExpress.XtraBars.Navigation.NavigationFrame navigationFrame;
        private DevExpress.XtraBars.Navigation.NavigationPage pageGeneralOptions;
        private DevExpress.XtraBars.Navigation.NavigationPage pageLayoutOptions;
        private DevExpress.XtraBars.Navigation.NavigationPage pageExportOptions;
        private SelsaRen.Common.DependencyExplorer.View.Controls.Options.GeneralOptions generalOptions;
        private SelsaRen.Common.DependencyExplorer.View.Controls.Options.LayoutOptions layoutOptions;
        private SelsaRen.Common.DependencyExplorer.View.Controls.Options.ExportOptions exportOptions;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.SimpleButton btnDefaults;
        private DevExpress.XtraBars.Navigation.AccordionControlSeparator accordionControlSeparator1;
    }
}
