using SelsaRen.Common.SourceControl.UI.Controls.Login.Mercurial;

namespace SelsaRen.Common.SourceControl.UI.NewImplementation.LinkingWizard.Views
{
    partial class MercurialLoginControl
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
            this.tabPane1 = new DevExpress.XtraBars.Navigation.TabPane();
            this.tabHttps = new DevExpress.XtraBars.Navigation.TabNavigationPage();
            this.tabSsh = new DevExpress.XtraBars.Navigation.TabNavigationPage();
            this.tabFile = new DevExpress.XtraBars.Navigation.TabNavigationPage();
            this.mercurialLoginHttpPage1 = new MercurialLoginHttpPage();
            this.mercurialLoginSshPage1 = new MercurialLoginSshPage();
            this.mercurialLoginFilePage1 = new MercurialLoginFilePage();
            ((System.ComponentModel.ISupportInitialize)(this.tabPane1)).BeginInit();
            this.tabPane1.SuspendLayout();
            this.tabHttps.SuspendLayout();
            this.tabSsh.SuspendLayout();
            this.tabFile.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabPane1
            // 
            this.tabPane1.Controls.Add(this.tabHttps);
            this.tabPane1.Controls.Add(this.tabSsh);
            this.tabPane1.Controls.Add(this.tabFile);
            this.tabPane1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPane1.Location = new System.Drawing.Point(0, 0);
            this.tabPane1.Name = "tabPane1";
            this.tabPane1.Pages.AddRange(new DevExpress.XtraBars.Navigation.NavigationPageBase[] {
            this.tabHttps,
            this.tabSsh,
            this.tabFile});
            this.tabPane1.RegularSize = new System.Drawing.Size(632, 367);
            this.tabPane1.SelectedPage = this.tabHttps;
            this.tabPane1.Size = new System.Drawing.Size(632, 367);
            this.tabPane1.TabIndex = 0;
            this.tabPane1.Text = "SSH";
            // 
            // tabHttps
            // 
            this.tabHttps.Caption = "HTTP(S)";
            this.tabHttps.Controls.Add(this.mercurialLoginHttpPage1);
            this.tabHttps.Name = "tabHttps";
            this.tabHttps.Padding = new System.Windows.Forms.Padding(8, 7, 8, 8);
            this.tabHttps.Size = new System.Drawing.Size(632, 338);
            // 
            // tabSsh
            // 
            this.tabSsh.Caption = "SSH";
            this.tabSsh.Controls.Add(this.mercurialLoginSshPage1);
            this.tabSsh.Name = "tabSsh";
            this.tabSsh.Padding = new System.Windows.Forms.Padding(8, 7, 8, 8);
            this.tabSsh.Size = new System.Drawing.Size(632, 338);
            // 
            // tabFile
            // 
            this.tabFile.Caption = "File";
            this.tabFile.Controls.Add(this.mercurialLoginFilePage1);
            this.tabFile.Name = "tabFile";
            this.tabFile.Padding = new System.Windows.Forms.Padding(8, 7, 8, 8);
            this.tabFile.Size = new System.Drawing.Size(632, 338);
            // 
            // mercurialLoginHttpPage1
            // 
            this.mercurialLoginHttpPage1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mercurialLoginHttpPage1.Location = new System.Drawing.Point(8, 7);
            this.mercurialLoginHttpPage1.Name = "mercurialLoginHttpPage1";
            this.mercurialLoginHttpPage1.Size = new System.Drawing.Size(616, 323);
            this.mercurialLoginHttpPage1.TabIndex = 0;
            // 
            // mercurialLoginSshPage1
            // 
            this.mercurialLoginSshPage1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mercurialLoginSshPage1.Location = new System.Drawing.Point(8, 7);
            this.mercurialLoginSshPage1.Name = "mercurialLoginSshPage1";
            this.mercurialLoginSshPage1.Size = new System.Drawing.Size(616, 323);
            this.mercurialLoginSshPage1.TabIndex = 0;
            // 
            // mercurialLoginFilePage1
            // 
            this.mercurialLoginFilePage1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mercurialLoginFilePage1.Location = new System.Drawing.Point(8, 7);
            this.mercurialLoginFilePage1.Name = "mercurialLoginFilePage1";
            this.mercurialLoginFilePage1.Size = new System.Drawing.Size(616, 323);
            this.mercurialLoginFilePage1.TabIndex = 0;
            // 
            // MercurialLoginControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabPane1);
            this.Name = "MercurialLoginControl";
            this.Size = new System.Drawing.Size(632, 367);
            ((System.ComponentModel.ISupportInitialize)(this.tabPane1)).EndInit();
            this.tabPane1.ResumeLayout(false);
            this.tabHttps.ResumeLayout(false);
            this.tabSsh.ResumeLayout(false);
            this.tabFile.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraBars.Navigation.TabPane tabPane1;
        private DevExpress.XtraBars.Navigation.TabNavigationPage tabHttps;
        private DevExpress.XtraBars.Navigation.TabNavigationPage tabSsh;
        private DevExpress.XtraBars.Navigation.TabNavigationPage tabFile;
        private MercurialLoginHttpPage mercurialLoginHttpPage1;
        private MercurialLoginSshPage mercurialLoginSshPage1;
        private MercurialLoginFilePage mercurialLoginFilePage1;
    }
}
