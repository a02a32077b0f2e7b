namespace SelsaRen.Common.SourceControl.UI.NewImplementation.LinkingWizard.Views
{
    partial class SubversionLoginControl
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
            this.subversionLoginHttpPage1 = new SelsaRen.Common.SourceControl.UI.Controls.Login.Subversion.SubversionLoginHttpPage();
            this.tabFile = new DevExpress.XtraBars.Navigation.TabNavigationPage();
            this.subversionLoginFilePage1 = new SelsaRen.Common.SourceControl.UI.Controls.Login.Subversion.SubversionLoginFilePage();
            ((System.ComponentModel.ISupportInitialize)(this.tabPane1)).BeginInit();
            this.tabPane1.SuspendLayout();
            this.tabHttps.SuspendLayout();
            this.tabFile.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabPane1
            // 
            this.tabPane1.Controls.Add(this.tabHttps);
            this.tabPane1.Controls.Add(this.tabFile);
            this.tabPane1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPane1.Location = new System.Drawing.Point(0, 0);
            this.tabPane1.Name = "tabPane1";
            this.tabPane1.Pages.AddRange(new DevExpress.XtraBars.Navigation.NavigationPageBase[] {
            this.tabHttps,
            this.tabFile});
            this.tabPane1.RegularSize = new System.Drawing.Size(632, 367);
            this.tabPane1.SelectedPage = this.tabHttps;
            this.tabPane1.Size = new System.Drawing.Size(632, 367);
            this.tabPane1.TabIndex = 0;
            this.tabPane1.Text = "tabPane1";
            // 
            // tabHttps
            // 
            this.tabHttps.Caption = "HTTP(S)";
            this.tabHttps.Controls.Add(this.subversionLoginHttpPage1);
            this.tabHttps.Name = "tabHttps";
            this.tabHttps.Padding = new System.Windows.Forms.Padding(8, 7, 8, 8);
            this.tabHttps.Size = new System.Drawing.Size(632, 338);
            // 
            // subversionLoginHttpPage1
            // 
            this.subversionLoginHttpPage1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.subversionLoginHttpPage1.Location = new System.Drawing.Point(8, 7);
            this.subversionLoginHttpPage1.Name = "subversionLoginHttpPage1";
            this.subversionLoginHttpPage1.Size = new System.Drawing.Size(616, 323);
            this.subversionLoginHttpPage1.TabIndex = 0;
            // 
            // tabFile
            // 
            this.tabFile.Caption = "File";
            this.tabFile.Controls.Add(this.subversionLoginFilePage1);
            this.tabFile.Name = "tabFile";
            this.tabFile.Padding = new System.Windows.Forms.Padding(8, 7, 8, 8);
            this.tabFile.Size = new System.Drawing.Size(632, 338);
            // 
            // subversionLoginFilePage1
            // 
            this.subversionLoginFilePage1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.subversionLoginFilePage1.Location = new System.Drawing.Point(8, 7);
            this.subversionLoginFilePage1.Name = "subversionLoginFilePage1";
            this.subversionLoginFilePage1.Size = new System.Drawing.Size(616, 323);
            this.subversionLoginFilePage1.TabIndex = 0;
            // 
            // SubversionLoginControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabPane1);
            this.Name = "SubversionLoginControl";
            this.Size = new System.Drawing.Size(632, 367);
            ((System.ComponentModel.ISupportInitialize)(this.tabPane1)).EndInit();
            this.tabPane1.ResumeLayout(false);
            this.tabHttps.ResumeLayout(false);
            this.tabFile.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraBars.Navigation.TabPane tabPane1;
        private DevExpress.XtraBars.Navigation.TabNavigationPage tabHttps;
        private DevExpress.XtraBars.Navigation.TabNavigationPage tabFile;
        private SelsaRen.Common.SourceControl.UI.Controls.Login.Subversion.SubversionLoginHttpPage subversionLoginHttpPage1;
        private SelsaRen.Common.SourceControl.UI.Controls.Login.Subversion.SubversionLoginFilePage subversionLoginFilePage1;
    }
}
