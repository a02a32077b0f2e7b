namespace SelsaRen.Defrag.UI
{
    partial class ConfigurationWizard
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
            DevExpress.XtraLayout.ColumnDefinition columnDefinition1 = new DevExpress.XtraLayout.ColumnDefinition();
            DevExpress.XtraLayout.RowDefinition rowDefinition1 = new DevExpress.XtraLayout.RowDefinition();
            DevExpress.XtraLayout.RowDefinition rowDefinition2 = new DevExpress.XtraLayout.RowDefinition();
            DevExpress.XtraLayout.RowDefinition rowDefinition3 = new DevExpress.XtraLayout.RowDefinition();
            this.wizardControl1 = new DevExpress.XtraWizard.WizardControl();
            this.welcomeWizardPage1 = new DevExpress.XtraWizard.WelcomeWizardPage();
            this.completionWizardPage1 = new DevExpress.XtraWizard.CompletionWizardPage();
            this.wpConfig = new DevExpress.XtraWizard.WizardPage();
            this.tableLayoutControl2 = new SelsaRen.Defrag.UI.Controls.TableLayoutControl();
            this.progressPanel1 = new DevExpress.XtraWaitForm.ProgressPanel();
            this.agentConnectionControl1 = new SelsaRen.Defrag.UI.Controls.AgentConnectionControl();
            this.sqlConnectionControl1 = new SelsaRen.Defrag.UI.Controls.SqlConnectionControl();
            this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.simpleLabelItem1 = new DevExpress.XtraLayout.SimpleLabelItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.simpleLabelItem2 = new DevExpress.XtraLayout.SimpleLabelItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciProgress = new DevExpress.XtraLayout.LayoutControlItem();
            this.wpInitialization = new DevExpress.XtraWizard.WizardPage();
            this.tableLayoutControl1 = new SelsaRen.Defrag.UI.Controls.TableLayoutControl();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.marqueeProgressBarControl1 = new DevExpress.XtraEditors.MarqueeProgressBarControl();
            this.lblStatus = new DevExpress.XtraEditors.LabelControl();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.wizardControl1)).BeginInit();
            this.wizardControl1.SuspendLayout();
            this.wpConfig.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tableLayoutControl2)).BeginInit();
            this.tableLayoutControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciProgress)).BeginInit();
            this.wpInitialization.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tableLayoutControl1)).BeginInit();
            this.tableLayoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.marqueeProgressBarControl1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // wizardControl1
            // 
            this.wizardControl1.Controls.Add(this.welcomeWizardPage1);
            this.wizardControl1.Controls.Add(this.completionWizardPage1);
            this.wizardControl1.Controls.Add(this.wpConfig);
            this.wizardControl1.Controls.Add(this.wpInitialization);
            this.wizardControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardControl1.FinishText = "Close";
            this.wizardControl1.Location = new System.Drawing.Point(0, 0);
            this.wizardControl1.Name = "wizardControl1";
            this.wizardControl1.Pages.AddRange(new DevExpress.XtraWizard.BaseWizardPage[] {
            this.welcomeWizardPage1,
            this.wpConfig,
            this.wpInitialization,
            this.completionWizardPage1});
            this.wizardControl1.PreviousText = "< Prev";
            this.wizardControl1.Size = new System.Drawing.Size(421, 522);
            this.wizardControl1.SelectedPageChanging += new DevExpress.XtraWizard.WizardPageChangingEventHandler(this.wizardControl1_SelectedPageChanging);
            this.wizardControl1.CancelClick += new System.ComponentModel.CancelEventHandler(this.wizardControl1_CancelClick);
            this.wizardControl1.CustomizeCommandButtons += new DevExpress.XtraWizard.WizardCustomizeCommandButtonsEventHandler(this.wizardControl1_CustomizeCommandButtons);
            // 
            // welcomeWizardPage1
            // 
            this.welcomeWizardPage1.IntroductionText = "This wizard will help you to configure SelsaRen Defrag for the first use";
            this.welcomeWizardPage1.Name = "welcomeWizardPage1";
            this.welcomeWizardPage1.Size = new System.Drawing.Size(204, 366);
            this.welcomeWizardPage1.Text = "Welcome to SelsaRen Defrag";
            // 
            // completionWizardPage1
            // 
            this.completionWizardPage1.AllowBack = false;
            this.completionWizardPage1.AllowCancel = false;
            this.completionWizardPage1.FinishText = "";
            this.completionWizardPage1.Name = "completionWizardPage1";
            this.completionWizardPage1.ProceedText = "Click Close to continue";
            this.completionWizardPage1.Size = new System.Drawing.Size(204, 343);
            this.completionWizardPage1.Text = "Configuration completed successfully";
            // 
            // wpConfig
            // 
            this.wpConfig.CausesValidation = true;
            this.wpConfig.Controls.Add(this.tableLayoutControl2);
            this.wpConfig.DescriptionText = "Create Central repository database and connect to Agent service";
            this.wpConfig.Name = "wpConfig";
            this.wpConfig.Size = new System.Drawing.Size(389, 377);
            this.wpConfig.Text = "Basic configuration";
            this.wpConfig.PageValidating += new DevExpress.XtraWizard.WizardPageValidatingEventHandler(this.wpConfig_PageValidating);
            // 
            // tableLayoutControl2
            // 
            this.tableLayoutControl2.AllowCustomization = false;
            this.tableLayoutControl2.Controls.Add(this.progressPanel1);
            this.tableLayoutControl2.Controls.Add(this.agentConnectionControl1);
            this.tableLayoutControl2.Controls.Add(this.sqlConnectionControl1);
            this.tableLayoutControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutControl2.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutControl2.Name = "tableLayoutControl2";
            this.tableLayoutControl2.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(618, 229, 450, 400);
            this.tableLayoutControl2.Root = this.layoutControlGroup2;
            this.tableLayoutControl2.Size = new System.Drawing.Size(389, 377);
            this.tableLayoutControl2.TabIndex = 3;
            this.tableLayoutControl2.Text = "tableLayoutControl2";
            // 
            // progressPanel1
            // 
            this.progressPanel1.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.progressPanel1.Appearance.Options.UseBackColor = true;
            this.progressPanel1.BarAnimationElementThickness = 2;
            this.progressPanel1.Caption = "Please wait";
            this.progressPanel1.ContentAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.progressPanel1.Description = "Validating ...";
            this.progressPanel1.Location = new System.Drawing.Point(127, 319);
            this.progressPanel1.MaximumSize = new System.Drawing.Size(134, 0);
            this.progressPanel1.MinimumSize = new System.Drawing.Size(134, 0);
            this.progressPanel1.Name = "progressPanel1";
            this.progressPanel1.Size = new System.Drawing.Size(134, 46);
            this.progressPanel1.StyleController = this.tableLayoutControl2;
            this.progressPanel1.TabIndex = 4;
            this.progressPanel1.Text = "progressPanel1";
            // 
            // agentConnectionControl1
            // 
            this.agentConnectionControl1.Location = new System.Drawing.Point(32, 196);
            this.agentConnectionControl1.Name = "agentConnectionControl1";
            this.agentConnectionControl1.NeedsToInstall = false;
            this.agentConnectionControl1.ShowsProgress = false;
            this.agentConnectionControl1.Size = new System.Drawing.Size(345, 119);
            this.agentConnectionControl1.TabIndex = 0;
            // 
            // sqlConnectionControl1
            // 
            this.sqlConnectionControl1.ConnectionString = "Data Source=localhost;Integrated Security=True;User ID=;Password=;Connect Timeout=15;Encrypt=False";
            this.sqlConnectionControl1.DatabaseName = "";
            this.sqlConnectionControl1.Location = new System.Drawing.Point(32, 34);
            this.sqlConnectionControl1.MinimumSize = new System.Drawing.Size(0, 110);
            this.sqlConnectionControl1.Name = "sqlConnectionControl1";
            this.sqlConnectionControl1.RememberPassword = false;
            this.sqlConnectionControl1.ServerName = "localhost";
            this.sqlConnectionControl1.ShowsProgress = false;
            this.sqlConnectionControl1.Size = new System.Drawing.Size(345, 126);
            this.sqlConnectionControl1.TabIndex = 0;
            this.sqlConnectionControl1.ConnectionStringChanged += new System.EventHandler(this.sqlConnectionControl1_ConnectionStringChanged);
            // 
            // layoutControlGroup2
            // 
            this.layoutControlGroup2.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup2.GroupBordersVisible = false;
            this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.simpleLabelItem1,
            this.layoutControlItem2,
            this.simpleLabelItem2,
            this.layoutControlItem3,
            this.lciProgress});
            this.layoutControlGroup2.Name = "Root";
            this.layoutControlGroup2.Size = new System.Drawing.Size(389, 377);
            this.layoutControlGroup2.TextVisible = false;
            // 
            // simpleLabelItem1
            // 
            this.simpleLabelItem1.AllowHotTrack = false;
            this.simpleLabelItem1.AppearanceItemCaption.FontSizeDelta = 3;
            this.simpleLabelItem1.AppearanceItemCaption.Options.UseFont = true;
            this.simpleLabelItem1.Location = new System.Drawing.Point(0, 0);
            this.simpleLabelItem1.Name = "simpleLabelItem1";
            this.simpleLabelItem1.Size = new System.Drawing.Size(369, 22);
            this.simpleLabelItem1.Text = "Central repository database";
            this.simpleLabelItem1.TextSize = new System.Drawing.Size(179, 18);
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.sqlConnectionControl1;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 22);
            this.layoutControlItem2.MinSize = new System.Drawing.Size(185, 110);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Padding = new DevExpress.XtraLayout.Utils.Padding(22, 2, 2, 12);
            this.layoutControlItem2.Size = new System.Drawing.Size(369, 140);
            this.layoutControlItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // simpleLabelItem2
            // 
            this.simpleLabelItem2.AllowHotTrack = false;
            this.simpleLabelItem2.AppearanceItemCaption.FontSizeDelta = 3;
            this.simpleLabelItem2.AppearanceItemCaption.Options.UseFont = true;
            this.simpleLabelItem2.Location = new System.Drawing.Point(0, 162);
            this.simpleLabelItem2.Name = "simpleLabelItem2";
            this.simpleLabelItem2.Size = new System.Drawing.Size(369, 22);
            this.simpleLabelItem2.Text = "SelsaRen Defrag Agent";
            this.simpleLabelItem2.TextSize = new System.Drawing.Size(179, 18);
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.agentConnectionControl1;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 184);
            this.layoutControlItem3.MinSize = new System.Drawing.Size(248, 76);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Padding = new DevExpress.XtraLayout.Utils.Padding(22, 2, 2, 2);
            this.layoutControlItem3.Size = new System.Drawing.Size(369, 123);
            this.layoutControlItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // lciProgress
            // 
            this.lciProgress.Control = this.progressPanel1;
            this.lciProgress.ControlAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.lciProgress.Location = new System.Drawing.Point(0, 307);
            this.lciProgress.MaxSize = new System.Drawing.Size(138, 50);
            this.lciProgress.MinSize = new System.Drawing.Size(138, 20);
            this.lciProgress.Name = "lciProgress";
            this.lciProgress.Size = new System.Drawing.Size(369, 50);
            this.lciProgress.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciProgress.TextSize = new System.Drawing.Size(0, 0);
            this.lciProgress.TextVisible = false;
            this.lciProgress.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // wpInitialization
            // 
            this.wpInitialization.AllowBack = false;
            this.wpInitialization.AllowNext = false;
            this.wpInitialization.Controls.Add(this.tableLayoutControl1);
            this.wpInitialization.DescriptionText = "Wait while configuring the software";
            this.wpInitialization.Name = "wpInitialization";
            this.wpInitialization.Size = new System.Drawing.Size(389, 377);
            this.wpInitialization.Text = "Apply configuration";
            // 
            // tableLayoutControl1
            // 
            this.tableLayoutControl1.AllowCustomization = false;
            this.tableLayoutControl1.Controls.Add(this.panelControl2);
            this.tableLayoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutControl1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutControl1.Name = "tableLayoutControl1";
            this.tableLayoutControl1.Root = this.layoutControlGroup1;
            this.tableLayoutControl1.Size = new System.Drawing.Size(389, 377);
            this.tableLayoutControl1.TabIndex = 1;
            this.tableLayoutControl1.Text = "tableLayoutControl1";
            // 
            // panelControl2
            // 
            this.panelControl2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl2.Controls.Add(this.marqueeProgressBarControl1);
            this.panelControl2.Controls.Add(this.lblStatus);
            this.panelControl2.Location = new System.Drawing.Point(12, 168);
            this.panelControl2.MaximumSize = new System.Drawing.Size(0, 40);
            this.panelControl2.MinimumSize = new System.Drawing.Size(0, 40);
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.Size = new System.Drawing.Size(365, 40);
            this.panelControl2.TabIndex = 0;
            // 
            // marqueeProgressBarControl1
            // 
            this.marqueeProgressBarControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.marqueeProgressBarControl1.EditValue = "";
            this.marqueeProgressBarControl1.Location = new System.Drawing.Point(0, 20);
            this.marqueeProgressBarControl1.Name = "marqueeProgressBarControl1";
            this.marqueeProgressBarControl1.Size = new System.Drawing.Size(365, 20);
            this.marqueeProgressBarControl1.TabIndex = 1;
            // 
            // lblStatus
            // 
            this.lblStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblStatus.Location = new System.Drawing.Point(0, 0);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(58, 13);
            this.lblStatus.TabIndex = 0;
            this.lblStatus.Text = "Preparing...";
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1});
            this.layoutControlGroup1.LayoutMode = DevExpress.XtraLayout.Utils.LayoutMode.Table;
            this.layoutControlGroup1.Name = "Root";
            columnDefinition1.SizeType = System.Windows.Forms.SizeType.Percent;
            columnDefinition1.Width = 100D;
            this.layoutControlGroup1.OptionsTableLayoutGroup.ColumnDefinitions.AddRange(new DevExpress.XtraLayout.ColumnDefinition[] {
            columnDefinition1});
            rowDefinition1.Height = 50D;
            rowDefinition1.SizeType = System.Windows.Forms.SizeType.Percent;
            rowDefinition2.Height = 44D;
            rowDefinition2.SizeType = System.Windows.Forms.SizeType.AutoSize;
            rowDefinition3.Height = 50D;
            rowDefinition3.SizeType = System.Windows.Forms.SizeType.Percent;
            this.layoutControlGroup1.OptionsTableLayoutGroup.RowDefinitions.AddRange(new DevExpress.XtraLayout.RowDefinition[] {
            rowDefinition1,
            rowDefinition2,
            rowDefinition3});
            this.layoutControlGroup1.Size = new System.Drawing.Size(389, 377);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.panelControl2;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 156);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.OptionsTableLayoutItem.RowIndex = 1;
            this.layoutControlItem1.Size = new System.Drawing.Size(369, 44);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // ConfigurationWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(421, 522);
            this.Controls.Add(this.wizardControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConfigurationWizard";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Configuration wizard";
            ((System.ComponentModel.ISupportInitialize)(this.wizardControl1)).EndInit();
            this.wizardControl1.ResumeLayout(false);
            this.wpConfig.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tableLayoutControl2)).EndInit();
            this.tableLayoutControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciProgress)).EndInit();
            this.wpInitialization.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tableLayoutControl1)).EndInit();
            this.tableLayoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            this.panelControl2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.marqueeProgressBarControl1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            this.ResumeLayout(false);
        }

        private DevExpress.XtraWizard.WizardControl wizardControl1;
        private DevExpress.XtraWizard.WelcomeWizardPage welcomeWizardPage1;
        private DevExpress.XtraWizard.CompletionWizardPage completionWizardPage1;
        private DevExpress.XtraWizard.WizardPage wpConfig;
        private SelsaRen.Defrag.UI.Controls.SqlConnectionControl sqlConnectionControl1;
        private DevExpress.XtraWizard.WizardPage wpInitialization;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private DevExpress.XtraEditors.MarqueeProgressBarControl marqueeProgressBarControl1;
        private DevExpress.XtraEditors.LabelControl lblStatus;
        private SelsaRen.Defrag.UI.Controls.AgentConnectionControl agentConnectionControl1;
        private SelsaRen.Defrag.UI.Controls.TableLayoutControl tableLayoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private SelsaRen.Defrag.UI.Controls.TableLayoutControl tableLayoutControl2;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraLayout.SimpleLabelItem simpleLabelItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.SimpleLabelItem simpleLabelItem2;
        private DevExpress.XtraWaitForm.ProgressPanel progressPanel1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem lciProgress;
    }
}
