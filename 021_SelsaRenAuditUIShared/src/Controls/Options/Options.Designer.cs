namespace SelsaRen.Audit.UI.Shared.Controls.Options
{
    partial class Options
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.navOptions = new DevExpress.XtraBars.Navigation.AccordionControl();
            this.navItems = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.itemGeneral = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.itemReporting = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.itemEmailConfig = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.itemEmailRecipientList = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.nfOptions = new DevExpress.XtraBars.Navigation.NavigationFrame();
            this.npReporting = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.reportsOptionsControl = new SelsaRen.Audit.UI.Shared.Reports.ReportingSettings();
            this.npEmailConfiguraion = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.emailConfiguration = new SelsaRen.Audit.UI.Shared.Controls.Options.EmailConfiguration();
            this.npEmailRecipientList = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.emailRecipientList = new SelsaRen.Audit.UI.Shared.Controls.Options.EmailRecipientsProfiles();
            this.npGeneral = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.general = new SelsaRen.Audit.UI.Shared.Controls.Options.General();
            ((System.ComponentModel.ISupportInitialize)(this.navOptions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nfOptions)).BeginInit();
            this.nfOptions.SuspendLayout();
            this.npReporting.SuspendLayout();
            this.npEmailConfiguraion.SuspendLayout();
            this.npEmailRecipientList.SuspendLayout();
            this.npGeneral.SuspendLayout();
            this.SuspendLayout();
            // 
            // navOptions
            // 
            this.navOptions.AllowItemSelection = true;
            this.navOptions.Dock = System.Windows.Forms.DockStyle.Left;
            this.navOptions.Elements.AddRange(new DevExpress.XtraBars.Navigation.AccordionControlElement[] {
            this.navItems});
            this.navOptions.Location = new System.Drawing.Point(0, 0);
            this.navOptions.Name = "navOptions";
            this.navOptions.ScrollBarMode = DevExpress.XtraBars.Navigation.ScrollBarMode.Touch;
            this.navOptions.ShowGroupExpandButtons = false;
            this.navOptions.Size = new System.Drawing.Size(114, 584);
            this.navOptions.TabIndex = 9;
            this.navOptions.SelectedElementChanged += new DevExpress.XtraBars.Navigation.SelectedElementChangedEventHandler(this.navOptions_SelectedOptionChanged);
            // 
            // navItems
            // 
            this.navItems.Elements.AddRange(new DevExpress.XtraBars.Navigation.AccordionControlElement[] {
            this.itemGeneral,
            this.itemReporting,
            this.itemEmailConfig,
            this.itemEmailRecipientList});
            this.navItems.Expanded = true;
            this.navItems.HeaderVisible = false;
            this.navItems.Name = "navItems";
            this.navItems.Text = "Group";
            // 
            // itemGeneral
            // 
            this.itemGeneral.HeaderTemplate.AddRange(new DevExpress.XtraBars.Navigation.HeaderElementInfo[] {
            new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.Text, DevExpress.XtraBars.Navigation.HeaderElementAlignment.Left),
            new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.Image, DevExpress.XtraBars.Navigation.HeaderElementAlignment.Left),
            new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.HeaderControl),
            new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.ContextButtons)});
            this.itemGeneral.Name = "itemGeneral";
            this.itemGeneral.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.itemGeneral.Text = "General";
            // 
            // itemReporting
            // 
            this.itemReporting.HeaderTemplate.AddRange(new DevExpress.XtraBars.Navigation.HeaderElementInfo[] {
            new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.Image, DevExpress.XtraBars.Navigation.HeaderElementAlignment.Left),
            new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.Text, DevExpress.XtraBars.Navigation.HeaderElementAlignment.Left),
            new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.HeaderControl),
            new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.ContextButtons)});
            this.itemReporting.Name = "itemReporting";
            this.itemReporting.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.itemReporting.Text = "Reporting";
            // 
            // itemEmailConfig
            // 
            this.itemEmailConfig.HeaderTemplate.AddRange(new DevExpress.XtraBars.Navigation.HeaderElementInfo[] {
            new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.Text, DevExpress.XtraBars.Navigation.HeaderElementAlignment.Left),
            new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.Image, DevExpress.XtraBars.Navigation.HeaderElementAlignment.Left),
            new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.HeaderControl),
            new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.ContextButtons)});
            this.itemEmailConfig.Name = "itemEmailConfig";
            this.itemEmailConfig.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.itemEmailConfig.Text = "Email configuration";
            // 
            // itemEmailRecipientList
            // 
            this.itemEmailRecipientList.HeaderTemplate.AddRange(new DevExpress.XtraBars.Navigation.HeaderElementInfo[] {
            new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.Image, DevExpress.XtraBars.Navigation.HeaderElementAlignment.Left),
            new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.Text, DevExpress.XtraBars.Navigation.HeaderElementAlignment.Left),
            new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.HeaderControl),
            new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.ContextButtons)});
            this.itemEmailRecipientList.Name = "itemEmailRecipientList";
            this.itemEmailRecipientList.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.itemEmailRecipientList.Text = "Email recipient list";
            // 
            // nfOptions
            // 
            this.nfOptions.Controls.Add(this.npReporting);
            this.nfOptions.Controls.Add(this.npEmailConfiguraion);
            this.nfOptions.Controls.Add(this.npEmailRecipientList);
            this.nfOptions.Controls.Add(this.npGeneral);
            this.nfOptions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nfOptions.Location = new System.Drawing.Point(114, 0);
            this.nfOptions.Name = "nfOptions";
            this.nfOptions.Pages.AddRange(new DevExpress.XtraBars.Navigation.NavigationPageBase[] {
            this.npGeneral,
            this.npReporting,
            this.npEmailConfiguraion,
            this.npEmailRecipientList});
            this.nfOptions.SelectedPage = this.npReporting;
            this.nfOptions.Size = new System.Drawing.Size(661, 584);
            this.nfOptions.TabIndex = 10;
            this.nfOptions.TransitionAnimationProperties.FrameInterval = 1000;
            this.nfOptions.SelectedPageChanging += new DevExpress.XtraBars.Navigation.SelectedPageChangingEventHandler(this.nfOptions_SelectedPageChanging);
            // 
            // npReporting
            // 
            this.npReporting.Controls.Add(this.reportsOptionsControl);
            this.npReporting.Name = "npReporting";
            this.npReporting.Size = new System.Drawing.Size(661, 584);
            // 
            // reportsOptionsControl
            // 
            this.reportsOptionsControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.reportsOptionsControl.Location = new System.Drawing.Point(0, 0);
            this.reportsOptionsControl.Name = "reportsOptionsControl";
            this.reportsOptionsControl.Size = new System.Drawing.Size(661, 584);
            this.reportsOptionsControl.TabIndex = 0;
            // 
            // npEmailConfiguraion
            // 
            this.npEmailConfiguraion.Caption = "npEmailConfiguraion";
            this.npEmailConfiguraion.Controls.Add(this.emailConfiguration);
            this.npEmailConfiguraion.Name = "npEmailConfiguraion";
            this.npEmailConfiguraion.Size = new System.Drawing.Size(661, 584);
            // 
            // emailConfiguration
            // 
            this.emailConfiguration.Dock = System.Windows.Forms.DockStyle.Fill;
            this.emailConfiguration.Location = new System.Drawing.Point(0, 0);
            this.emailConfiguration.Name = "emailConfiguration";
            this.emailConfiguration.Size = new System.Drawing.Size(661, 584);
            this.emailConfiguration.TabIndex = 0;
            // 
            // npEmailRecipientList
            // 
            this.npEmailRecipientList.Caption = "npEmailRecipientList";
            this.npEmailRecipientList.Controls.Add(this.emailRecipientList);
            this.npEmailRecipientList.Name = "npEmailRecipientList";
            this.npEmailRecipientList.Size = new System.Drawing.Size(661, 584);
            // 
            // emailRecipientList
            // 
            this.emailRecipientList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.emailRecipientList.Location = new System.Drawing.Point(0, 0);
            this.emailRecipientList.Name = "emailRecipientList";
            this.emailRecipientList.SelectedEmailRecipient = null;
            this.emailRecipientList.Size = new System.Drawing.Size(661, 584);
            this.emailRecipientList.TabIndex = 0;
            this.emailRecipientList.Updated += new System.Action(this.emailRecipientList_Updated);
            // 
            // npGeneral
            // 
            this.npGeneral.Caption = "npGeneral";
            this.npGeneral.Controls.Add(this.general);
            this.npGeneral.Name = "npGeneral";
            this.npGeneral.Size = new System.Drawing.Size(661, 584);
            // 
            // general
            // 
            this.general.Location = new System.Drawing.Point(0, 0);
            this.general.Name = "general";
            this.general.Size = new System.Drawing.Size(598, 584);
            this.general.TabIndex = 0;
            // 
            // Options
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.nfOptions);
            this.Controls.Add(this.navOptions);
            this.Name = "Options";
            this.Size = new System.Drawing.Size(775, 584);
            ((System.ComponentModel.ISupportInitialize)(this.navOptions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nfOptions)).EndInit();
            this.nfOptions.ResumeLayout(false);
            this.npReporting.ResumeLayout(false);
            this.npEmailConfiguraion.ResumeLayout(false);
            this.npEmailRecipientList.ResumeLayout(false);
            this.npGeneral.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraBars.Navigation.AccordionControl navOptions;
        private DevExpress.XtraBars.Navigation.AccordionControlElement navItems;
        private DevExpress.XtraBars.Navigation.AccordionControlElement itemGeneral;
        private DevExpress.XtraBars.Navigation.AccordionControlElement itemReporting;
        private DevExpress.XtraBars.Navigation.AccordionControlElement itemEmailConfig;
        private DevExpress.XtraBars.Navigation.AccordionControlElement itemEmailRecipientList;
        private DevExpress.XtraBars.Navigation.NavigationFrame nfOptions;
        private DevExpress.XtraBars.Navigation.NavigationPage npReporting;
        private DevExpress.XtraBars.Navigation.NavigationPage npEmailConfiguraion;
        private DevExpress.XtraBars.Navigation.NavigationPage npEmailRecipientList;
        private General general;
        private DevExpress.XtraBars.Navigation.NavigationPage npGeneral;
        private EmailConfiguration emailConfiguration;
        private EmailRecipientsProfiles emailRecipientList;
        private Shared.Reports.ReportingSettings reportsOptionsControl;
    }
}
