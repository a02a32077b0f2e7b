using SelsaRen.Common.SourceControl.UI.Controls.Login.Git;

namespace SelsaRen.SourceControl.Presentation.UI.LinkingWizard.Views
{
    partial class GitLoginControl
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
            this.mainLayout = new DevExpress.XtraLayout.LayoutControl();
            this.tabPanel1 = new DevExpress.XtraBars.Navigation.TabPane();
            this.tabSSH = new DevExpress.XtraBars.Navigation.TabNavigationPage();
            this.tabFile = new DevExpress.XtraBars.Navigation.TabNavigationPage();
            this.tabHttps = new DevExpress.XtraBars.Navigation.TabNavigationPage();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.gitLoginSshPage1 = new SelsaRen.Common.SourceControl.UI.Controls.Login.Git.GitLoginSshPage();
            this.gitLoginFilePage1 = new SelsaRen.Common.SourceControl.UI.Controls.Login.Git.GitLoginFilePage();
            this.gitHttpsLoginPage1 = new SelsaRen.Common.SourceControl.UI.Controls.Login.Git.GitHttpsLoginPage();
            ((System.ComponentModel.ISupportInitialize)(this.mainLayout)).BeginInit();
            this.mainLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabPanel1)).BeginInit();
            this.tabPanel1.SuspendLayout();
            this.tabSSH.SuspendLayout();
            this.tabFile.SuspendLayout();
            this.tabHttps.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // mainLayout
            // 
            this.mainLayout.AllowCustomization = false;
            this.mainLayout.Controls.Add(this.tabPanel1);
            this.mainLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainLayout.Location = new System.Drawing.Point(0, 0);
            this.mainLayout.Name = "mainLayout";
            this.mainLayout.Root = this.Root;
            this.mainLayout.Size = new System.Drawing.Size(632, 367);
            this.mainLayout.TabIndex = 0;
            this.mainLayout.Text = "layoutControl1";
            // 
            // tabPanel1
            // 
            this.tabPanel1.Controls.Add(this.tabSSH);
            this.tabPanel1.Controls.Add(this.tabFile);
            this.tabPanel1.Controls.Add(this.tabHttps);
            this.tabPanel1.Location = new System.Drawing.Point(0, 0);
            this.tabPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tabPanel1.Name = "tabPanel1";
            this.tabPanel1.Padding = new System.Windows.Forms.Padding(8, 8, 8, 8);
            this.tabPanel1.Pages.AddRange(new DevExpress.XtraBars.Navigation.NavigationPageBase[] {
            this.tabHttps,
            this.tabSSH,
            this.tabFile});
            this.tabPanel1.RegularSize = new System.Drawing.Size(632, 367);
            this.tabPanel1.SelectedPage = this.tabHttps;
            this.tabPanel1.Size = new System.Drawing.Size(632, 367);
            this.tabPanel1.TabIndex = 4;
            // 
            // tabSSH
            // 
            this.tabSSH.Caption = "SSH";
            this.tabSSH.Controls.Add(this.gitLoginSshPage1);
            this.tabSSH.Name = "tabSSH";
            this.tabSSH.Padding = new System.Windows.Forms.Padding(8, 7, 8, 8);
            this.tabSSH.Size = new System.Drawing.Size(632, 338);
            // 
            // tabFile
            // 
            this.tabFile.Caption = "File";
            this.tabFile.Controls.Add(this.gitLoginFilePage1);
            this.tabFile.Name = "tabFile";
            this.tabFile.Padding = new System.Windows.Forms.Padding(8, 7, 8, 8);
            this.tabFile.Size = new System.Drawing.Size(632, 338);
            // 
            // tabHttps
            // 
            this.tabHttps.Caption = "HTTP(S)";
            this.tabHttps.Controls.Add(this.gitHttpsLoginPage1);
            this.tabHttps.Name = "tabHttps";
            this.tabHttps.Padding = new System.Windows.Forms.Padding(8, 7, 8, 8);
            this.tabHttps.Size = new System.Drawing.Size(632, 338);
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1});
            this.Root.Name = "Root";
            this.Root.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.Root.Size = new System.Drawing.Size(632, 367);
            this.Root.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.tabPanel1;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlItem1.Size = new System.Drawing.Size(632, 367);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // gitLoginSshPage1
            // 
            this.gitLoginSshPage1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gitLoginSshPage1.IsRepositoryMapped = false;
            this.gitLoginSshPage1.Location = new System.Drawing.Point(8, 7);
            this.gitLoginSshPage1.Name = "gitLoginSshPage1";
            this.gitLoginSshPage1.Size = new System.Drawing.Size(616, 323);
            this.gitLoginSshPage1.TabIndex = 0;
            // 
            // gitLoginFilePage1
            // 
            this.gitLoginFilePage1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gitLoginFilePage1.IsRepositoryMapped = false;
            this.gitLoginFilePage1.Location = new System.Drawing.Point(8, 7);
            this.gitLoginFilePage1.Name = "gitLoginFilePage1";
            this.gitLoginFilePage1.Size = new System.Drawing.Size(616, 323);
            this.gitLoginFilePage1.TabIndex = 0;
            // 
            // gitHttpsLoginPage1
            // 
            this.gitHttpsLoginPage1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gitHttpsLoginPage1.FinishButtonClicked = true;
            this.gitHttpsLoginPage1.IsRepositoryMapped = false;
            this.gitHttpsLoginPage1.Location = new System.Drawing.Point(8, 7);
            this.gitHttpsLoginPage1.Name = "gitHttpsLoginPage1";
            this.gitHttpsLoginPage1.Size = new System.Drawing.Size(616, 323);
            this.gitHttpsLoginPage1.TabIndex = 0;
            // 
            // GitLoginControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mainLayout);
            this.Name = "GitLoginControl";
            this.Size = new System.Drawing.Size(632, 367);
            ((System.ComponentModel.ISupportInitialize)(this.mainLayout)).EndInit();
            this.mainLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabPanel1)).EndInit();
            this.tabPanel1.ResumeLayout(false);
            this.tabSSH.ResumeLayout(false);
            this.tabFile.ResumeLayout(false);
            this.tabHttps.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraLayout.LayoutControl mainLayout;
        private DevExpress.XtraBars.Navigation.TabPane tabPanel1;
        private DevExpress.XtraBars.Navigation.TabNavigationPage tabFile;
        private DevExpress.XtraBars.Navigation.TabNavigationPage tabSSH;
        private DevExpress.XtraBars.Navigation.TabNavigationPage tabHttps;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private GitLoginSshPage gitLoginSshPage1;
        private SelsaRen.Common.SourceControl.UI.Controls.Login.Git.GitLoginFilePage gitLoginFilePage1;
        private SelsaRen.Common.SourceControl.UI.Controls.Login.Git.GitHttpsLoginPage gitHttpsLoginPage1;
    }
}
